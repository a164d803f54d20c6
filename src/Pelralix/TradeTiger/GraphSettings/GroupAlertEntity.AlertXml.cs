namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// The values of a chart alert that its save fills beside the message fields
    /// (TradeTigerClient.SaveAlertToXML): trade type and side, quantity, rate, status, market type
    /// and the rest. They are kept on the entity and are not part of the '$' message.
    /// </summary>
    public partial class GroupAlertEntity
    {
        /// <summary>The trade type of the alert (Constants.TRADETYPE).</summary>
        public string TradeType { get; set; }
        /// <summary>Whether the alert is active ("1").</summary>
        public string ActivityFlag { get; set; }
        /// <summary>The CRCD code of the alert (Constants.CRCD).</summary>
        public string CRCD { get; set; }
        /// <summary>The exchange type of the alert.</summary>
        public string ExchangeType { get; set; }
        /// <summary>The buy or sell side of the alert, by its market type group.</summary>
        public string BuySell { get; set; }
        /// <summary>The alert behaviour, kept in the quantity field.</summary>
        public string Qty { get; set; }
        /// <summary>The alert price.</summary>
        public string Rate { get; set; }
        /// <summary>The action status of the alert (empty until it acts).</summary>
        public string ActionStatus { get; set; }
        /// <summary>The time of the action status (empty until it acts).</summary>
        public string ActionStatusDateTime { get; set; }
        /// <summary>The scrip name of the alert.</summary>
        public string SecStatus { get; set; }
        /// <summary>The price type of the alert (Constants.PRICETYPE).</summary>
        public string CurrentPrice { get; set; }
        /// <summary>The product of the alert (empty for a chart alert).</summary>
        public string Product { get; set; }
        /// <summary>The exchange of the alert, which decides its buy or sell group.</summary>
        public string MktType { get; set; }
    }
}
