namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// A member of OrderControlNew that the plan panel (UCPlan) reads.
    /// </summary>
    public partial class OrderControlNew
    {
        // The tick whose last traded price the window's price watermark shows (a Tick, as the
        // window's PopulateOrder takes); UCPlan reads its LTP when no order price is entered and
        // checks it for null. Nothing sets it, so it stays null.
        public DataModel.Tick LTPwaterMark;
    }
}
