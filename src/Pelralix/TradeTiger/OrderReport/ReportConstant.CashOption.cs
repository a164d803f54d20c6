namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Column names and the default exchange that the cash report window's options
    /// (CashReportWindow.ProcessReportOption) read from the report rows: the columns are named as the
    /// rows' own columns ("Exchange" as read beside them), the cash exchange is NSE.
    /// </summary>
    public static class ReportConstant
    {
        public const string ColExchange = "Exchange";
        public const string ColClientCode = "ClientCode";
        public const string CashExchange = "NSE";
    }
}
