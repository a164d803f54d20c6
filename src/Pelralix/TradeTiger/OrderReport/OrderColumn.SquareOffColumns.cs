namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The order report columns that SqOffAtMarket reads from the selected row (and, for a partner
    /// order, from the cash order report). Like Expand, each is a key inside the program and
    /// holds its own name.
    /// </summary>
    public static partial class OrderColumn
    {
        public const string Exchange = "Exchange";
        public const string AdvOrderType = "AdvOrderType";
        public const string ScripCode = "ScripCode";
        public const string TradedQty = "TradedQty";
        public const string OrderCurrentStatus = "OrderCurrentStatus";
        public const string OrderTrackingStatus = "OrderTrackingStatus";
        public const string ScripName = "ScripName";
        public const string Channel = "Channel";
        public const string MessageType = "MessageType";
        public const string SntTime = "SntTime";
        public const string RecordedBy = "RecordedBy";
        public const string PendingQty = "PendingQty";
        public const string Price = "Price";
        public const string InstIdentifier = "InstIdentifier";
        public const string OrderNo = "OrderNo";
        public const string PartnerOrderNo = "PartnerOrderNo";
        public const string MarketType = "MarketType";
        public const string DisclosedQty = "DisclosedQty";
        public const string Strategy = "Strategy";
        public const string TrigPrice = "TrigPrice";
        public const string GroupName = "GroupName";
        public const string Validity = "Validity";
        public const string ValidityDate = "ValidityDate";
    }
}
