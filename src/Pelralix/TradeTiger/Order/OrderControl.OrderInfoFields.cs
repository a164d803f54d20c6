namespace Pelralix.TradeTiger.Order
{
    using Pelralix.TradeTiger.Global;

    /// <summary>
    /// Fields of OrderControl that SetOrderInfo sets and the order window's checks read; each has
    /// the type its uses give.
    /// </summary>
    public partial class OrderControl
    {
        // The order the window was opened for: SetOrderInfo stores it before FormOrderControlData
        // fills the control from it; the risk checks compare its OrderType.
        private OrderInfo _orderInfo;

        // Lowered by SetOrderInfo when an order is handed to the window.
        private bool NoSel;
    }
}
