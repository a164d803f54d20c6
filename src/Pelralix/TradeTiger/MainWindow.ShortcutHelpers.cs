namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The panel names, message texts and option-chain action names that the keyboard shortcuts (MainWindow_PreviewKeyDown) compare
        /// and show where Constants holds no name of the same meaning: each is valued by its own name, as Global's Constants
        /// values the names it holds. OptionChainDepthAction is the action that the option chain's hot key
        /// (UCOptionChainCntrl.ExecuteHotKey) opens a depth for.
        /// </summary>
        private static class Strings
        {
            internal const string WndAddPortfolioScrip = "WndAddPortfolioScrip";
            internal const string WndAddScrip = "WndAddScrip";
            internal const string WndChart = "WndChart";
            internal const string WndFnO = "WndFnO";
            internal const string WndGlobalMarketWatch = "WndGlobalMarketWatch";
            internal const string WndPortfolio = "WndPortfolio";
            internal const string WndScanner = "WndScanner";
            internal const string GMW_EMPTY_MSG = "GMW_EMPTY_MSG";
            internal const string GMW_TITLE = "GMW_TITLE";
            internal const string NETWORK_UNAVAILABLE_MSG = "NETWORK_UNAVAILABLE_MSG";
            internal const string OptionChainDepthAction = "marketdepth";
            internal const string OptionChainGraphAction = "OptionChainGraphAction";
            internal const string OptionSheetExchange = "OptionSheetExchange";
            internal const string ChartExchange = "ChartExchange";
        }

        /// <summary>
        /// The scrip search list that Ctrl+L and the Search shortcut (MainWindow_PreviewKeyDown) close and open: the smart search window, which
        /// the log-in opens (StartSession) and so loads.
        /// </summary>
        private System.Windows.Window ComboLbxScripList
        {
            get { return Pelralix.TradeTiger.SmartSearch.SmartSearchWindow.Instance; }
        }

        /// <summary>
        /// Closes the scrip search list: the smart search window is collapsed, as the shortcuts test (a hidden window
        /// that is not collapsed would count as open).
        /// </summary>
        private void CloseScripComboLbxList(object sender, System.Windows.RoutedEventArgs e)
        {
            ComboLbxScripList.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Opens the scrip search list (shows the smart search window over the main window). The first time, the
        /// search's add-to-watch action is handed to the focused market watch (FeedServerExchanges.AddScrip), the hook the
        /// client's search window start (TradeTigerClient.InitializeSmartSearchWindow) sets among others whose targets no
        /// file holds.
        /// </summary>
        private void OpenScripComboLbxList(object sender, System.Windows.RoutedEventArgs e)
        {
            if (ComboLbxScripList.Owner == null)
            {
                ComboLbxScripList.Owner = this;
                Pelralix.TradeTiger.SmartSearch.SSUtility.OnAddToMarketWatch = items =>
                    TradeTigerClient.Reference.FeedServerExchanges.AddScrip(items, true, Global.Constants.TTModules.SmartSearch);
            }
            ComboLbxScripList.Show();
        }

        /// <summary>
        /// Whether a market watch scrip is there for the scrip windows (depth, quote, option chain ...) that the
        /// shortcuts open: the last focused market watch is in the client's collection and has a selected row.
        /// </summary>
        private bool IsMarketWatchScripVisible()
        {
            return TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(Global.Constants.LastFocusedMarketWatch)
                && TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Global.Constants.LastFocusedMarketWatch].SelectedMWItem != null;
        }

        /// <summary>
        /// The shortcuts that were redirected to the advance order window, with their key events, newest on top.
        /// </summary>
        private readonly System.Collections.Generic.Stack<System.Collections.Generic.KeyValuePair<Global.Constants.ActionName, System.Windows.Input.KeyEventArgs>> shortcutStack =
            new System.Collections.Generic.Stack<System.Collections.Generic.KeyValuePair<Global.Constants.ActionName, System.Windows.Input.KeyEventArgs>>();

        /// <summary>Keeps a shortcut redirected to the advance order window, with its key event.</summary>
        private void PushOntoStack(Global.Constants.ActionName action, System.Windows.Input.KeyEventArgs e)
        {
            shortcutStack.Push(new System.Collections.Generic.KeyValuePair<Global.Constants.ActionName, System.Windows.Input.KeyEventArgs>(action, e));
        }

        /// <summary>
        /// The titles of the Daring Info Kit and Derivative Digest links (DaringInfoKit_Click, DerivativeDigest_Click): each is
        /// valued by its own name.
        /// </summary>
        private static class StrRes
        {
            internal const string DAILY_DIGEST = "DAILY_DIGEST";
            internal const string DERIVATIVE_DIGEST = "DERIVATIVE_DIGEST";
        }

        /// <summary>
        /// Closes the last focused market watch (the watch-list close key): its tool window in the dock site,
        /// as the window's own close button does.
        /// </summary>
        private void CloseMarketWatch_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            if (dockSiteMain.ToolWindows.ToolWindowExists(Pelralix.TradeTiger.Global.Constants.LastFocusedMarketWatch))
                dockSiteMain.ToolWindows[Pelralix.TradeTiger.Global.Constants.LastFocusedMarketWatch].Close();
        }
    }
}
