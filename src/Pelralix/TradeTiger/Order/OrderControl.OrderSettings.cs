namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The price-change tick settings of the order window, which the ribbon's Order Settings item reads to seed the
    /// order settings window (MainWindow.aml SOrderSettings_Click).
    /// </summary>
    public partial class OrderControl
    {
        /// <summary>Whether the price-change tick is applied to the order price.</summary>
        public bool ApplyPriceChangeTick { get; set; }

        /// <summary>The number of price-change ticks allowed.</summary>
        public int AllowedPriceChangeTickCount { get; set; }
    }
}
