namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Fields of OrderControlNew that its members read; each has the type its uses give.
    /// </summary>
    public partial class OrderControlNew
    {
        // The order the window shows and sends: NewOrderControl sets it from the order it opens
        // with; the window's members read its exchange, scrip, side, quantity and prices (the
        // obfuscated members through UCEB; some versions name it Orderx, OrderObj or OrderBean).
        public OrderServices.IOrder CurrentOrder;

        // The PropertyChanged handler list: the event's add/remove (OrderControlNew.PropertyChanged)
        // swap it and another version's I(name) raises it.
        private System.ComponentModel.PropertyChangedEventHandler bw;

        // Set while the control puts its own values back (a reset); UCPlan's plan-type handler returns
        // at once while it is set, and clears it after recalculating.
        public bool OnReset;
    }
}
