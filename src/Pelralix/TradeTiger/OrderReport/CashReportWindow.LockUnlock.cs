using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        /// <summary>Hides the report while the terminal is locked (TradeTigerClient.DisplayRptOnLockUnlock).</summary>
        public void HideReport()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Shows the report again after unlock (TradeTigerClient.DisplayRptOnLockUnlock); the argument is unused.</summary>
        public void ShowReport(object arg)
        {
            Visibility = Visibility.Visible;
        }
    }
}
