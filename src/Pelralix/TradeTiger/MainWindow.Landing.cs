using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the advance option chain and mutual fund watch openers (CreateAdvanceOptionChainToolWindow,
    /// CreateMFMarketWatchWindow) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The message keys of the refusal that the advance option chain and the portfolio greeks watch show when the
        /// option chain module is not granted to the user (the text and the title of the message box).
        /// </summary>
        private static class eOYFeatureAccess
        {
            internal const string kFeatureAccessStatus = "kFeatureAccessStatus";
            internal const string kClient = "kClient";
        }

        /// <summary>
        /// The GotFocus handler of the watch tool windows (market watch, mutual fund watch, option chains): the focused
        /// tool window's name becomes the last focused tool window.
        /// </summary>
        private void ToolWndMarketWatch_GotFocus(object sender, RoutedEventArgs e)
        {
            ToolWindow window = sender as ToolWindow;
            if (window != null)
                Constants.LastFocusedToolWindow = window.Name;
        }
    }
}
