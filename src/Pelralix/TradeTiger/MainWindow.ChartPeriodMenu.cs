namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Threading;
    using Global;

    /// <summary>
    /// Members of the main window that its other members read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// for IsMultiExeRunning
        /// </summary>
        static bool IsMultiExeRunning = false;

        /// <summary>
        /// close fialg
        /// </summary>
        internal bool canExit = true;

        /// <summary>
        /// Market Watch List.
        /// </summary>
        List<string> localMktWatchList = new List<string>();

        /// <summary>
        /// Market Watch List.
        /// </summary>
        public List<string> LocalMktWatchList
        {
            get { return localMktWatchList; }
            set { localMktWatchList = value; }
        }

        /// <summary>
        /// List of Editable scrips
        /// </summary>
        List<string> lstEditableMktWatch = new List<string>();

        /// <summary>
        /// List of Editable scrips
        /// </summary>
        List<string> LstEditableMktWatch
        {
            get { return lstEditableMktWatch; }
            set { lstEditableMktWatch = value; }
        }

        /// <summary>
        /// ModeDisplay is use to Change Market Status Display in UI
        /// </summary>
        /// <param name="mode">Mode Name</param>
        /// <param name="tooltip">Tooltip of Mode</param>
        /// <param name="color">Satus Color</param>
        public void ModeDisplay(string mode, string tooltip, Brush color)
        {
            // Same pattern as above: calls off the UI thread queue the update and return at once.
            // Only calls on the UI thread have their errors caught here.
            if (lblMarketMode.Dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dispatcherOperation = lblMarketMode.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    lblMarketMode.Content = mode;
                    lblMarketMode.Background = color;
                    lblMarketMode.ToolTip = tooltip;
                }));
            }
            else
            {
                try
                {
                    lblMarketMode.Content = mode;
                    lblMarketMode.Background = color;
                    lblMarketMode.ToolTip = tooltip;

                }
                catch (Exception  )
                {
                    Constants.Logger.LogInfo("Error in ModeDisplay" );
                }

            }
        }
    }
}

namespace Pelralix.TradeTiger
{
    using System;
    using System.IO;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using ActiproSoftware.Windows.Controls.Docking;
    using Global;
    using Links;

    /// <summary>
    /// Handlers and helpers that other MainWindow members wire or call: InitializeContextMenuEvents wires the market-watch
    /// and strategy-watch menu handlers; the chart menus wire the candlestick, study, period and format items; the browser
    /// panes hide their script errors and wire their key filter (HideScriptErrors, BrowserFrame_PreviewKeyDown);
    /// MainWindow_PreviewKeyDown calls the news and corporate-action link handlers; the title bar's set-up wires the
    /// minimise button; MainWindow.ReloadTabsPosition sets the bracket order menus' visibility; the News tab's handlers
    /// fill the macro and IPO news panels.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// No handler body, so this menu item does nothing.
        /// </summary>
        private void mnuTrailingSL_Click(object sender, RoutedEventArgs e)
        {
        }

        private void mnuWPFChartCandleStickPattern_Click(object sender, RoutedEventArgs e)
        {
        }

        #region HideScriptErrors
        public void HideScriptErrors(WebBrowser wb, bool Hide)
        {
            try
            {
                // Reaches the COM browser held in a non-public field of the WPF WebBrowser; if the
                // field is not there, the method returns without any change.
                System.Reflection.FieldInfo fiComWebBrowser = typeof(WebBrowser).GetField("_axIWebBrowser2", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic);
                if (fiComWebBrowser == null)
                {
                    return;
                }

                object objComWebBrowser = fiComWebBrowser.GetValue(wb);
                if (objComWebBrowser == null)
                {
                    // The COM object is only created once the control has loaded, so the call is
                    // retried from the Loaded event. Each such retry attaches one more handler, so
                    // calling this several times before load runs it several times.
                    wb.Loaded += new System.Windows.RoutedEventHandler((s, e) => HideScriptErrors(wb, Hide));
                    return;
                }
                // Setting Silent on the COM browser turns script error dialogs off (true) or back
                // on (false).
                object objResult = objComWebBrowser.GetType().InvokeMember("Silent", System.Reflection.BindingFlags.SetProperty, null, objComWebBrowser, new object[] { Hide });

            }
            catch (Exception ex)
            {
                Constants.Logger.Error(ex.ToString());
            }
        }
        #endregion

        private void mnuItemSaveToFileStgy_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].SaveMarketWatchToByteFile();
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        private void mnuItemSaveStgyScripList_Click(object sender, RoutedEventArgs e)
        {
            // This lookup is outside the try block, so a missing key escapes the handler uncaught.
            string strStgyDisplayName = TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].StrategyWatchDisplayName;
            try
            {
                // The tab is renamed only when the watch holds at least one item and has a display
                // name.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].StrategyWatchItems.Count > 0)
                {
                    if (!string.IsNullOrEmpty(strStgyDisplayName))
                    {
                        ToolWindow toolStrategySaveToWindow = dockSiteMain.ToolWindows.FirstOrDefault(ToolwindowGUID => ToolwindowGUID.Name == Constants.LastFocusedStgyMarketWatch);

                        if (toolStrategySaveToWindow != null)
                        {
                            toolStrategySaveToWindow.Caption = Path.GetFileNameWithoutExtension(strStgyDisplayName);
                            toolStrategySaveToWindow.Title = Path.GetFileNameWithoutExtension(strStgyDisplayName);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.WriteErrorLog(Logger.Logger.GetCurrentMethod().ToString(), ex);
            }
        }

        private void mnuWPFChartROC_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartSTOC_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartRSI_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartLogScale_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartAdjustCorpAction_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartFormatChart_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartRefreshChart_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPolyLine_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodCustom_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod5Day_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodIntraday_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod60_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod30_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod15M_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod10_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod5_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod3_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod1_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriod0_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodYearly_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodHalfYearly_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodQuarterly_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodMonthly_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodWeekly_Click(object sender, RoutedEventArgs e)
        {

        }

        private void mnuWPFChartPeriodDaily_Click(object sender, RoutedEventArgs e)
        {

        }

        private void CorporateAction_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenLinkInNewWindow(this, WebLinks.LinkCorporate, "Corporate Action", WebLinks.OpenSecure);
        }

        private void News_Click(object sender, RoutedEventArgs e)
        {
        }

        private void SetBracketOrderMenuVisibility(Visibility visibility)
        {
            contextMenu.mnuBracketOrder.Visibility = visibility;
            contextMenu.mnuBracketOrderSell.Visibility = visibility;
            contextMenu.mnuBktTSLOrderBuy.Visibility = visibility;
            contextMenu.mnuBktTSLOrderSell.Visibility = visibility;
        }

        public ToolWindow ToolWndMACRO, ToolWndIPO;

        private void btnMinimize_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Minimising goes through WindowState because the custom title bar replaces the
                // system caption buttons.
                this.WindowState = WindowState.Minimized;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.CustomMessageBox.TradeTigerMessageBox.Show(ex.ToString());
            }
        }

        /// <summary>
        /// Ctrl+L is swallowed inside the browser frame so it does not reach the hosted page. All
        /// other keys pass through.
        /// </summary>
        private void BrowserFrame_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (ModifierKeys.Control == Keyboard.Modifiers)
            {
                if (Key.L == e.Key)
                {
                    e.Handled = true;
                }
            }
        }
    }
}
