using System.Windows;

namespace Pelralix.TradeTiger.MarketWatch
{
    public static partial class ApplicationData
    {
        /// <summary>
        /// The program's main window, which the scan-rule lookups of a cover-order status message are given as owner
        /// (FeedServerExchanges.UpdateCoverOrderStatus).
        /// </summary>
        public static Window FoMainWindow
        {
            get { return Application.Current.MainWindow; }
        }
    }
}
