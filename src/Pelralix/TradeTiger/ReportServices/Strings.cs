namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Texts the unsettled position report reads: the header and field markers, the empty-cell
    /// text and the log labels. Dot is "." as its name says, the rest
    /// hold their own names.
    /// </summary>
    public static class Strings
    {
        public const string align_right = "align_right";
        public const string dot = ".";
        public const string m_Exception = "m_Exception";
        public const string m_RecordNotFound = "m_RecordNotFound";
        public const string m_Scrip_Code = "m_Scrip_Code";
    }
}
