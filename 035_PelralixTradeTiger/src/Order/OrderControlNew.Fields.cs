namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Fields of OrderControlNew that its pieces read and that no piece declares; each has the type
    /// its uses give.
    /// </summary>
    public partial class OrderControlNew
    {
        // The order the window shows and sends: NewOrderControl sets it from the order it opens
        // with; the pieces read its exchange, scrip, side, quantity and prices (the obfuscated
        // pieces through UCEB; some pieces name it Orderx, OrderObj or OrderBean).
        public OrderServices.IOrder CurrentOrder;

        // The PropertyChanged handler list: the event's add/remove (OrderControlNew.13.PropertyChanged.cs)
        // swap it and .13's I(name) raises it.
        private System.ComponentModel.PropertyChangedEventHandler bw;

        // Set while the control puts its own values back (a reset); UCPlan's plan-type handler returns
        // at once while it is set, and clears it after recalculating.
        public bool OnReset;
    }
}
