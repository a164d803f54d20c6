using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// Refreshes the shown report after the trading server changed the report of the type for the scrip
        /// (TradeTigerClient.RefreshReports, for the selected report tab): the order grids are bound to the order book's table
        /// for an order book report (ShowOrderWise), the trade link's cash reports are bound where the window shows them
        /// (ShowCashReport), and the window is drawn again from its bound data.
        /// </summary>
        public void GetReportType(ReportsName reportType, string scripInformation)
        {
            if (IsOrderBookReport(reportType))
                ShowOrderWise(false);
            ShowCashReport(reportType);
            InvalidateVisual();
        }
    }
}
