namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The scheme's exchange scrip code (AUC), ISIN, group and its comma-separated rating and plan
    /// text (MorningStar, whose third field is the plan option), as the MF report reads them.
    /// </summary>
    public partial class MFMaster
    {
        public string AUC { get; set; }
        public string ISIN { get; set; }
        public string Group { get; set; }
        public string MorningStar { get; set; }
    }
}
