using System.Windows;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindow
    {
        /// <summary>Hides the report while the terminal is locked (TradeTigerClient.RefreshReportWindows).</summary>
        public void HideReport()
        {
            Visibility = Visibility.Collapsed;
        }

        /// <summary>Shows the report again once the terminal is unlocked; the filter is not read (the callers pass null).</summary>
        public void ShowReport(object filter)
        {
            Visibility = Visibility.Visible;
        }
    }
}
