using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>The filter the admin report reloads with after unlock: none.</summary>
        public static readonly object DefaultFilter = null;

        /// <summary>Hides the report while the terminal is locked (TradeTigerClient.DisplayRptOnLockUnlock).</summary>
        public void HideReport()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Shows the report again after unlock (TradeTigerClient.DisplayRptOnLockUnlock); the arguments are unused.</summary>
        public void LoadReport(object sender, object filter)
        {
            Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Shows the loaded report again (after unlock, TradeTigerClient.DisplayRptOnLockUnlock, or when the window is
        /// opened again) and brings it up to date: a report that was asked for is asked for again (btnGetLatest_Click).
        /// </summary>
        public void RefreshReport()
        {
            Visibility = Visibility.Visible;
            if (!string.IsNullOrEmpty(ReportRequestID))
                btnGetLatest_Click(this, new RoutedEventArgs());
        }
    }
}
