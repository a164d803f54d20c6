namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The order input of the new order window, which the ribbon's Order Settings item reads to seed the order
    /// settings window (MainWindow.aml SOrderSettings_Click).
    /// </summary>
    public partial class OrderControlNew
    {
        /// <summary>The window's order input: its price-change tick settings.</summary>
        public OrderInput eOrderInput { get; } = new OrderInput();

        /// <summary>The price-change tick settings of the new order window's input.</summary>
        public class OrderInput
        {
            /// <summary>Whether the price-change tick is selected (applied to the order price).</summary>
            public bool PriceChangeTickSelected { get; set; }

            /// <summary>The number of price-change ticks allowed.</summary>
            public int AllowedPriceChangeTickCount { get; set; }
        }
    }
}
