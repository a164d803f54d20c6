namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// What the MF report copies into an order from the report row and the scheme's master when it
    /// opens a modify, SIP, switch or redeem order: the scheme's ISIN, group and plan (its exchange
    /// scrip code is one of the quote's members), the row's order, instalments and units, and the
    /// NAV it shows.
    /// </summary>
    public partial class MFOrderInfo
    {
        public string ISIN { get; set; }
        public string Group { get; set; }
        public string Exchange { get; set; }
        public string MorningStar { get; set; }
        public string SchemePlanOption { get; set; }
        public string OrderNumber { get; set; }
        public string StpEndDate { get; set; }
        public string Period { get; set; }
        public double BalanceInstallments { get; set; }
        public double HoldingUnits { get; set; }
        public double FolioUnits { get; set; }
        public double NAV { get; set; }
    }
}
