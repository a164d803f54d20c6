using System.Windows;

namespace Pelralix.TradeTiger.GraphSettings
{
    public partial class ChartSettingsNew
    {
        /// <summary>
        /// The retracement and Fibonacci series texts being entered in the series panels; the
        /// panels' Cancel buttons clear them with the text boxes (btnRetSeriesCancel_Click, btnFibSeriesCancel_Click).
        /// </summary>
        private string RetsList = "";
        private string FibonacciList = "";

        /// <summary>
        /// Hides the rl tab when the window opens: it is shown only for the settings pages that
        /// need it (SetSettingTabVisibility's "Volume Break Out" and "Open Interest Breaker",
        /// EnableTabVisibility when it is the requested tab), and is otherwise left as it was.
        /// </summary>
        private void TabItemHide()
        {
            rl.Visibility = Visibility.Collapsed;
        }
    }
}
