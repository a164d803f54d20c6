namespace Pelralix.TradeTiger.TS.MutualFund
{
    /// <summary>
    /// The scheme's group from its master, which the MF report sets on each SIP row it lists.
    /// </summary>
    public partial class SIPOrderReportResponce
    {
        public string Group { get; set; }
    }
}
