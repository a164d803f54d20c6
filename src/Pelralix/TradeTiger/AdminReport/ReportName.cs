namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Leading parts of the names of the grid layout files RptUtility saves under the layout folder;
    /// they are keys of the program's own files, so each holds its own name.
    /// </summary>
    public static class ReportName
    {
        public const string LayoutNSEAPI = "LayoutNSEAPI";
        public const string LayoutSummaryReport = "LayoutSummaryReport";
        public const string LayoutTradeDetailReport = "LayoutTradeDetailReport";
        public const string LayoutDeri = "LayoutDeri";
        public const string LayoutTradeDetailReportDeri = "LayoutTradeDetailReportDeri";
    }
}
