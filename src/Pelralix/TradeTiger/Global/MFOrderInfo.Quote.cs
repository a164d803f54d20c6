namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The focused scheme's quote that the mutual fund market watch copies into an order when the
    /// order window opens from it (MFMarketWatchControl.FetchOrderInfo), cell by cell as the grid
    /// shows it.
    /// </summary>
    public partial class MFOrderInfo
    {
        public string ExchTypeName { get; set; }
        public string ScripCode { get; set; }
        public string Scheme { get; set; }
        public double WeekNo { get; set; }
        public double DayHigh { get; set; }
        public double DayLow { get; set; }
        public double PERatio { get; set; }
        public double Week52High { get; set; }
        public double Week52Low { get; set; }
        public double AveragePrice { get; set; }
        public string PrevoiusClose { get; set; }
        public string UnallotedQty { get; set; }
        public double BEDate { get; set; }
        public double ReurnsData { get; set; }
        public double OpenPrice { get; set; }
        public double ClosePrice { get; set; }
        public string LotSize { get; set; }
        public string FultureBasis { get; set; }
        public string UnallotedAmt { get; set; }
        public string MarketType { get; set; }
    }
}
