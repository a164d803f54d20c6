using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindow : UserControl
    {
        /// <summary>
        /// Refreshes the shown report after the trading server changed the report of the type for the scrip
        /// (TradeTigerClient.RefreshReports, for the selected report tab): the grid is bound again to its report's rows.
        /// </summary>
        public void GetReportType(ReportsName reportType, string scripInformation)
        {
            BindReport();
        }
    }
}
