namespace Pelralix.TradeTiger.BulkOrder
{
    // What the API bulk-order window (TTAPIBulkOrder) marks on a basket it pushes: the pushed
    // flag and the segment status of the user's type. Neither goes into ToString.
    public partial class BulkOrderRequestCommodity
    {
        public string tag { get; set; }
        public string Segment { get; set; }
    }
}
