using System.Collections.Generic;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The column names that the header message of the commodity limit statement and of the
    /// UL-wise margin report carries; MXLimitstatement and NFULWiseMargin size and name each row by
    /// them; null until a header has come.
    /// </summary>
    public static class ReportsManager
    {
        public static List<string> MXLimitStatementReports { get; private set; }

        public static string[] NFULWisereports { get; private set; }

        public static void SetMXLimitStatementReports(List<string> columns)
        {
            MXLimitStatementReports = new List<string>(columns);
        }

        public static void SetNFULWiseReports(List<string> columns)
        {
            NFULWisereports = columns.ToArray();
        }
    }
}
