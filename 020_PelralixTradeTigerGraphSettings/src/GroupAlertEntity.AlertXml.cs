namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// The values of a chart alert that its save fills beside the message fields
    /// (TradeTigerClient.SaveAlertToXML): trade type and side, quantity, rate, status, market type
    /// and the rest. They are kept on the entity and are not part of the '$' message.
    /// </summary>
    public partial class GroupAlertEntity
    {
        public string TradeType { get; set; }
        public string ActivityFlag { get; set; }
        public string CRCD { get; set; }
        public string ExchangeType { get; set; }
        public string BuySell { get; set; }
        public string Qty { get; set; }
        public string Rate { get; set; }
        public string ActionStatus { get; set; }
        public string ActionStatusDateTime { get; set; }
        public string SecStatus { get; set; }
        public string CurrentPrice { get; set; }
        public string Product { get; set; }
        public string MktType { get; set; }
    }
}
