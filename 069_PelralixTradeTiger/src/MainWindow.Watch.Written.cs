using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the add-scrip pane's opener (CreateAddScripToolWindow, MainWindow.Watch.2.cs), its picks' handler
    /// (TradeTigerClient.AddScripControl_OnAddScrip) and the ribbon's Save and Load scrip list handlers (MainWindow.Watch.58.cs) read and that no piece declares, written from their calls.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Places a tool window at that point (its top-left margin) with that size; the add-scrip pane is sized and placed
        /// near the screen's centre this way before it is shown.
        /// </summary>
        private void ResizeControlToFitMargins(FrameworkElement control, Point location, Size size)
        {
            control.Margin = new Thickness(location.X, location.Y, 0, 0);
            control.Width = size.Width;
            control.Height = size.Height;
        }

        /// <summary>
        /// Whether the add-scrip pane's sender (its OpenFrom) is a kind of market watch that AddScrip_Click opens the pane for
        /// (DisplayMarketWatch: the custom, local and global watches and the plain market watch).
        /// </summary>
        internal static bool IsMarketWatchKind(string openFrom)
        {
            return openFrom == ResourceMessage.CustomMW || openFrom == ResourceMessage.MarketWatchMyTrader || openFrom == ResourceMessage.GlobalMW || openFrom == Constants.MarketWatch;
        }

        /// <summary>
        /// Shows a tool window that was added collapsed and activates it; true when it is then open.
        /// </summary>
        private bool ActivateForm(ToolWindow toolWindow)
        {
            toolWindow.Visibility = Visibility.Visible;
            toolWindow.Activate();
            return toolWindow.IsOpen;
        }

        /// <summary>
        /// The ribbon's scrip list actions on the focused market watch (Constants.LastFocusedMarketWatch).
        /// </summary>
        private static class UtilityFunctions
        {
            /// <summary>Saves the focused market watch's scrip list (MarketWatchControl.ScripListSave).</summary>
            public static void SaveMarketWatchScrip(MainWindow window, object sender)
            {
                MarketWatchControl marketWatch = GetFocusedMarketWatch();
                if (marketWatch != null)
                    marketWatch.ScripListSave();
            }

            /// <summary>Loads a scrip list into the focused market watch (MarketWatchControl.ScripListLoad).</summary>
            public static void LoadMarketWatchScrip(MainWindow window)
            {
                MarketWatchControl marketWatch = GetFocusedMarketWatch();
                if (marketWatch != null)
                    marketWatch.ScripListLoad();
            }

            /// <summary>The market watch last focused, or null when none is open under that key.</summary>
            private static MarketWatchControl GetFocusedMarketWatch()
            {
                MarketWatchControl marketWatch;
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch);
                return marketWatch;
            }
        }
    }
}
