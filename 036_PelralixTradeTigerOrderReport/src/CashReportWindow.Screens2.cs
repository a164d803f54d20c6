using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// Refreshes the shown report after the trading server changed the report of the type for the scrip
        /// (TradeTigerClient.RefreshReports, for the selected report tab): the window is drawn again from its bound data.
        /// </summary>
        public void GetReportType(ReportsName reportType, string scripInformation)
        {
            InvalidateVisual();
        }
    }
}
