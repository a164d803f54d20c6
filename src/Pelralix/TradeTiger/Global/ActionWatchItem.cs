namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// One action-watch update from the feed: the scrip, the time, and whether it made a new high
    /// or low (DataType "H" or "L").
    /// </summary>
    public class ActionWatchItem
    {
        public string Exchange { get; set; }
        public string Exhcange { get; set; }
        public ulong ExchangeCode { get; set; }
        public string Symbol { get; set; }
        public string ScripName { get; set; }
        public string InstrumentName { get; set; }
        public string ScripToken { get; set; }
        public int ScripCode { get; set; }
        public int Token { get; set; }
        public string SecurityStatus { get; set; }
        public byte[] Payload { get; set; }
        public string DateTime { get; set; }
        public string DataType { get; set; }
        public float OpenTradePrice { get; set; }
        public float HighTradePrice { get; set; }
        public double TotalBuyRate { get; set; }
        public double TotalSellRate { get; set; }
        public double ATPTime { get; set; }
        public string ActionValue { get; set; }
        public string key { get; set; }
    }
}
