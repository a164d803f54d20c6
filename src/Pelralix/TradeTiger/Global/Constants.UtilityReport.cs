namespace Pelralix.TradeTiger.Global
{
    public partial class Constants
    {
        /// <summary>
        /// The argument a report view's refresh takes to show only the last (one trailing) row set:
        /// "1".
        /// </summary>
        public static string OnlyOneTrailingData()
        {
            return "1";
        }

        /// <summary>
        /// The reply packet as the utility report (DP or EMF, by reportType) parses it: the packet
        /// as it came, whose reply code names the report.
        /// </summary>
        public static string[] FormatUtilityReport(ReportType reportType, string[] data)
        {
            return data;
        }
    }
}
