namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// What the MF report works out for a position row from the scheme's ticks, apart from the
    /// reply's fields: the NAV the row came with, the last tick's time and the unrealised profit or
    /// loss of the current value over the net amount.
    /// </summary>
    public partial class PositionReportResponse
    {
        public double PreviousNAV { get; set; }
        public string MargeLoss { get; set; }
        public double UnRealisePL { get; set; }
    }
}
