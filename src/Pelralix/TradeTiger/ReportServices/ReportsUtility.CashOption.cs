using System.Data;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Report lookups that the cash report window's options (CashReportWindow's option handlers) ask for.
    /// </summary>
    public partial class ReportsUtility
    {
        /// <summary>The report's data table (its rows' exchanges and scrips), as the report service keeps it.</summary>
        public static DataTable GetReportScrips(ReportsName reportName)
        {
            return RequestUtilityNew.ObjRequestUtilityNew.UpdateDataSource(reportName);
        }

        /// <summary>Whether the scrip stands in the scrip masters of its exchange.</summary>
        public static bool IsScripAvailable(string exchange, string scripCode)
        {
            return MarketData.FetchScrip(exchange, scripCode) != null;
        }
    }
}
