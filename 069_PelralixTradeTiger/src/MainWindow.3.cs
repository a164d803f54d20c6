namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Themes;
    using DevExpress.Xpf.Core;
    using Microsoft.Win32;
    using Microsoft.Web.WebView2.Core;
    using Microsoft.Web.WebView2.WinForms;
    using Pelralix.TradeTiger;
    using Pelralix.TradeTiger.Chart;
    using Pelralix.TradeTiger.CustomMessageBox;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.MarketWatch;
    using Pelralix.TradeTiger.MFMarketWatch;
    using Pelralix.TradeTiger.Order;
    using Pelralix.TradeTiger.Ticker;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.TraderLibrary;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Security.Cryptography;
    using System.ServiceModel.Channels;
    using System.Text;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Markup;
    using System.Windows.Media.Media3D;
    using System.Windows.Controls.Primitives;
    using System.Windows.Controls;
    using FeedStructures;
    using Order;
    using Constants = Pelralix.TradeTiger.Global.Constants;
    using Pelralix.TradeTiger.Login;

    public partial class MainWindow : Window
    {
        #region Properties

        public LoginNew UnLockWindow
        {
            get { return ip; }
            set { ip = value; }
        }

        /// <summary>
        /// Represents the method that will handle data request event
        /// </summary>
        public static event OnDataRequestHandler OnDataRequest
        {
            // Lock-free add: the combined delegate is stored only if jh still holds the value it
            // was built from. If another thread changed jh in between, the loop retries against
            // the new value, so no subscriber is lost.
            add
            {
                OnDataRequestHandler requestHandler;
                OnDataRequestHandler objValue = jh;
                do
                {
                    requestHandler = objValue;
                    OnDataRequestHandler handler3 = (OnDataRequestHandler) Delegate.Combine(requestHandler, value);
                    objValue = Interlocked.CompareExchange<OnDataRequestHandler>(ref jh, handler3, requestHandler);
                }
                while (objValue != requestHandler);
            }
            // Lock-free remove, using the same compare-and-retry loop as add, so concurrent add
            // and remove calls cannot overwrite each other.
            remove
            {
                OnDataRequestHandler requestHandler;
                OnDataRequestHandler objValue = jh;
                do
                {
                    requestHandler = objValue;
                    OnDataRequestHandler handler3 = (OnDataRequestHandler)Delegate.Remove(requestHandler, value);
                    objValue = Interlocked.CompareExchange<OnDataRequestHandler>(ref jh, handler3, requestHandler);
                }
                while (objValue != requestHandler);
            }
        }
        #endregion

        /// <summary>
        /// Starts the remote-support tool. It runs the tool only if the package hash matches the
        /// expected value, the package extracts, the executable exists and no instance is already
        /// running.
        /// </summary>
        private void TTRemoteSupport_Click(object sender, RoutedEventArgs e)
        {
            try
            {

                string str = string.Empty;
                XZipClass zipClassObject = new XZipClass();
                // Any executable left from an earlier run is deleted first, so a file that exists
                // after extraction came from the package checked below.
                if (File.Exists(ij))
                {

                    File.Delete(ij);

                }
                using (MD5 md5 = MD5.Create())
                {
                    using (FileStream stream2 = File.OpenRead(ik))
                    {
                        // The MD5 digest bytes are turned into a string with the default ANSI
                        // encoding, because the expected value in Constants is held in that same
                        // form. Changing the encoding here changes the string and the check will
                        // always fail.
                        str = Encoding.Default.GetString(md5.ComputeHash(stream2));
                    }
                }
                // The package is extracted only when the hash matches. On a mismatch the user gets
                // an error message and nothing is extracted.
                if (Constants.ReomtezipEncde.Equals(str))
                {
                    if (zipClassObject.ExtractZipFile(Path.GetDirectoryName(ij) + "\\RemoteSupport.zip", Constants.FolderPath, string.Empty, "RemoteSupport"))
                    {
                        if (File.Exists(ij))
                        {
                            using (Stream st = File.Open(ij, System.IO.FileMode.Open, System.IO.FileAccess.Read))
                            {
                                // Checking by process name stops a second instance from starting
                                // while one is already running.
                                Process[] RunningInstancesResult = Process.GetProcessesByName("TRRemoteSupport");
                                if (RunningInstancesResult == null || RunningInstancesResult.Length == 0)
                                {
                                    var process = new Process();
                                    process.StartInfo.FileName = $@"{Constants.FolderPath}\remoteSupport\TRRemoteSupport.exe";
                                    // EnableRaisingEvents must be set before Start, or Exited is
                                    // never raised and the extracted executable is not removed.
                                    process.EnableRaisingEvents = true;
                                    process.Exited += new EventHandler(process_Exited);
                                    bool result = process.Start();

                                }
                            }
                        }
                    }
                }
                else
                {
                    CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBoxNew.Show("Something went wrong. Please Contact to support@helpdesk.example");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }

        }
        /// <summary>
        /// Runs when the support tool exits. It deletes the extracted executable so that it exists
        /// on disk only while the tool runs.
        /// </summary>
        void process_Exited(object sender, System.EventArgs e)
        {
            try
            {
                if (File.Exists(ij))
                {
                    File.Delete(ij);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        private void CloneSelectedScrip()
        {
            try
            {
                CloneScrip.ButtonCloneScrip_Click(this, null, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }
        /// <summary>
        /// Swaps the window-control button style to match the ribbon state: one style while the
        /// ribbon is minimised, the transparent style otherwise.
        /// </summary>
        private void ribbon1_SizeChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                if (ribbonMain.IsMinimized)
                {
                    akl.Style = FindResource("WindowControlButtonStyle") as Style;
                }
                else if (!ribbonMain.IsMinimized)
                {
                    akl.Style = FindResource("MainWindowTransparentStyle") as Style;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }
        public void btnNewChart_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                #region Container Marketwatch Selected Item
                // The selection is taken from the last focused market watch. This lookup throws if
                // that key is not in the collection, and the catch below then ends the click with
                // no chart.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    it = TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].SelectedMWItem;
                }

                // With no usable selection (null item, or a blank exchange or scrip code), a fixed
                // NSE scrip is charted instead, so a chart always opens.
                if (it == null || (string.IsNullOrWhiteSpace(it.Exchange) || string.IsNullOrWhiteSpace(it.ScripCode)))
                {
                    it = new MarketWatchItem()
                    {
                        Exchange = "NSE",
                        ScripCode = "12285"
                    };
                }

                #endregion
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {

                    WindowsFunction.Instance.CreateGraphWindow(TradeTigerClient.Reference, it.Exchange, it.ScripCode, true, false, false, false, null, null);
                }
                else
                {
                    // With no market watch open, the exchange and scrip come from the default
                    // graph key, not from the fallback item above.
                    Pelralix.TradeTiger.Global.GraphKey graphKey = new Pelralix.TradeTiger.Global.GraphKey();
                    SetDefaultGraphKey(graphKey);
                    WindowsFunction.Instance.CreateGraphWindow(TradeTigerClient.Reference, graphKey.Exchange, graphKey.ScripCode, true, false, false, false, null, null);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex);
            }
        }

        /// <summary>
        /// Update the current selected exchange Segment
        /// </summary>
        private void UpdateCurrentExchangeSegment()
        {
            try
            {
                UpdateStatusBar(true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex);
            }
        }
        #region [ Ignite Window Creation]
        /// <summary>
        /// Ignite Call For Generate Window
        /// </summary>
        public void CreateIgniteCallGenerationToolWindow(string toolWndKey, Tuple<IgniteCall, Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                // Only one call-generation dialog exists at a time. It is reused while open, and
                // the Closed handler clears il so the next call builds a fresh one.
                if (il == null)
                {
                    il = new DXWindow();
                    il.Owner = this;
                    if (TradeTigerClient.Reference.IgnCallGenerate == null)
                        TradeTigerClient.Reference.InitIgniteCallGenerate();
                    il.Content = TradeTigerClient.Reference.IgnCallGenerate;
                    il.SizeToContent = SizeToContent.WidthAndHeight;
                    il.WindowStyle = WindowStyle.ToolWindow;
                    il.ShowInTaskbar = false;
                    il.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    il.KeyDown += docWindow_KeyDown;
                    il.Closed += (sen, ee) =>
                    {
                        il = null;
                    };

                }
                // Only the buy and sell codes set a title. Any other code leaves the title the
                // reused dialog already has.
                switch (inParams.Item2)
                {
                    case Constants.TradeRequestTranCode.IgniteBuyOrderRequest:
                        il.Title = "IGNITE BUY";
                        break;
                    case Constants.TradeRequestTranCode.IgniteSellOrderRequest:
                        il.Title = "IGNITE SELL";
                        break;
                }
                // LoadData runs on every call, so a reused dialog shows the new call's data.
                TradeTigerClient.Reference.IgnCallGenerate.LoadData(inParams);
                il.Show();

            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error while creating ignite call", ex);
            }
        }
        /// <summary>
        /// Ignite HitList Generation WIndow
        /// </summary>
        public void CreateIgniteHitListGenToolWindow(string toolWndKey, Tuple<IgniteHitList, Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                if (TradeTigerClient.Reference.UcIgniteHitListGenerate == null)
                {
                    TradeTigerClient.Reference.InitializeIgniteHitListGenerate();
                }
                /* Check whether the tool window is already open; if yes then it will not open up another window. */
                if (!this.dockSiteMain.FloatingWindows.Contains(toolWndKey))
                {
                    im = new ToolWindow();
                    im.Content = TradeTigerClient.Reference.UcIgniteHitListGenerate;
                    im.CanClose = true;
                    im.CanActivate = true;
                    im.CanAutoHide = true;
                    im.CanDockAsDocument = true;
                    im.CanDockAsTabbedDocument = false;
                    im.CanDockInDocumentHost = false;
                    im.CanDockInToolHost = true;
                    im.CanMove = true;
                    im.Key = toolWndKey;
                    im.Caption = toolWndKey;
                    // The window is added to FloatingWindows after it is activated. The sizing
                    // behaviour is set after it is added.
                    im.Activate();
                    this.dockSiteMain.FloatingWindows.Add(im);
                    im.FloatSizingBehavior = FloatSizingBehavior.WidthAndHeight;
                }
                else
                {
                    im = dockSiteMain.FloatingWindows[toolWndKey];
                    im.Content = TradeTigerClient.Reference.UcIgniteHitListGenerate;
                }
                switch (inParams.Item2)
                {
                    case Constants.TradeRequestTranCode.IgniteHitListGene:
                        im.Title = "Ignite HitList Generation";
                        break;
                    case Constants.TradeRequestTranCode.IgniteHitListModify:
                        im.Title = "Ignite HitList Modification";
                        break;
                }
                TradeTigerClient.Reference.UcIgniteHitListGenerate.LoadData(inParams);
                im.Show();
            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error while creating ignite hitlist generation window", ex);
            }
        }

        #endregion
        void rbVersion_Click(object sender, RoutedEventArgs e)
        {
            BrowserUtil.GotoWebLink(this, Links.WebLinks.LnkVersion, string.Empty, Links.WebLinks.OpenNewWindow);
        }

        void rbContactUs_Click(object sender, RoutedEventArgs e)
        {
            BrowserUtil.GotoWebLink(this, Links.WebLinks.LnkContactUs, string.Empty, Links.WebLinks.OpenNewWindow);
        }

        private void rbScannerNew_Click(object sender, RoutedEventArgs e)
        {
            LaunchScanner();
        }

        private void LaunchScanner()
        {
            // The mentor object is created on first use. The scanner opens in non-mentor mode.
            if (TradeTigerClient.Reference.MentorObject == null)
            {
                TradeTigerClient.Reference.InitializeMentor();
            }
            TradeTigerClient.Reference.MentorObject.IsMentor = false;

            Login.MiniPanel3.ShowIgnScannerStats(this, UIStringResources.mnuScannerKey, false, false, null, false);
            // WriteModulesOpened and WriteModulesClosed bracket the focus call, so the modules are
            // recorded around it.
            AlphaScreenModuleHelper.WriteModulesOpened(TradeTigerClient.Reference.MentorObject);
            bool blnResult = RibbonUtility.SetFocusToolWindow(this, UIStringResources.mnuScannerKey, true);
            AlphaScreenModuleHelper.WriteModulesClosed(TradeTigerClient.Reference.MentorObject);
        }

        private void rbMenuEdit_Click(object sender, RoutedEventArgs e)
        {
            MenuEdit_Click(e);

        }

        private void MenuEdit_Click(RoutedEventArgs e)
        {
            // End-of-day tool windows are closed before the scanner opens in edit mode.
            WindowsFunction.Instance.CloseAllToolWindow(TradeTigerClient.Reference, Constants.AlphaScreenModules.EODC, false);

            if (TradeTigerClient.Reference.MentorObject == null)
            {
                TradeTigerClient.Reference.InitializeMentor();
            }
            TradeTigerClient.Reference.MentorObject.IsMentor = false;

            Login.MiniPanel3.ShowIgnScannerStats(this, UIStringResources.mnuScannerKey, false, false, null, false);

            AlphaScreenModuleHelper.WriteModulesOpened(TradeTigerClient.Reference.MentorObject);

            bool blnResult = RibbonUtility.SetFocusToolWindow(this, UIStringResources.mnuScannerKey, true);
            AlphaScreenModuleHelper.WriteModulesClosed(TradeTigerClient.Reference.MentorObject);

            // Marks the event handled so the ribbon does not route it further.
            e.Handled = true;
        }

        private void rbMentor_Click(object sender, RoutedEventArgs e)
        {
            if (TradeTigerClient.Reference.MentorObject == null)
            {
                TradeTigerClient.Reference.InitializeMentor();
            }
            // IsMentor is set before InitializeMentor is called again. Moving this line changes
            // what that call sees.
            TradeTigerClient.Reference.MentorObject.IsMentor = true;

            TradeTigerClient.Reference.InitializeMentor();
            // The fourth argument is true here, unlike in the scanner and edit-mode paths, which
            // pass false.
            Login.MiniPanel3.ShowIgnScannerStats(this, UIStringResources.mnuScannerKey, false, true, null, false);

            AlphaScreenModuleHelper.WriteModulesOpened(TradeTigerClient.Reference.MentorObject);
            bool blnResult = RibbonUtility.SetFocusToolWindow(this, UIStringResources.mnuScannerKey, true);
        }

        private void DynamicOneClickFilters_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string screenerName = string.Empty;
                Microsoft.Windows.Controls.Ribbon.RibbonSplitButton quickAccessItem = sender as Microsoft.Windows.Controls.Ribbon.RibbonSplitButton;

                if (quickAccessItem == null)
                    return;

                // A null event argument means sender is used as the screener name itself.
                // Otherwise the name comes from the ribbon button label.
                if (e != null)
                {
                    screenerName = quickAccessItem.Label;
                }
                else
                {
                    screenerName = (string)sender;
                }

                // TWDOCF is post-incremented, so every screener window gets a new key: "TWDOC_0",
                // then "TWDOC_1", and so on.
                string twKey = "TWDOC_" + Constants.TWDOCF++;
                ToolWindow docw = WindowsFunction.Instance.CreateDOCFWindow(this, twKey, screenerName, null, false, null, string.Empty, null);
                Constants.FocusedDOCFView = twKey;
                bool blnResult = RibbonUtility.SetFocusToolWindow(this, twKey, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error while creating default screener doc window", ex);
            }
        }


        /// <summary>
        /// Link the graph by scrip to corrosponding graphs
        /// </summary>
        /// <param name="Exchange">Exchange</param>
        /// <param name="ScripCode">Scrip Code</param>
        public void LinkGraphByScrip(string Exchange, string ScripCode)
        {
            try
            {
                // Linking is skipped entirely when the registry shows this layout type is loaded.
                if (Convert.ToString(HelperSRWB.GetValueFromRegistery((Microsoft.Win32.Registry.CurrentUser), "TTLayoutLoaded")) == Constants.TT2019pro)
                {
                    return;
                }

                // The last linked exchange and scrip are kept in jd and je.
                jd = Exchange;
                je = ScripCode;
                _log.Debug("Entering Search Exchange = " + Exchange + " " + ScripCode);
                var matchingOpenGraph = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Where(graph => graph.Value.OpenedStatus).Select(graph => graph.Key);

                // First throws when no graph is open. The catch below then logs the error, and no
                // graph is reloaded or focused.
                string firstOpenGraphKey = matchingOpenGraph.ToList().First();

                foreach (KeyValuePair<string, GraphContainer> graph in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection)
                {
                    // A graph is reloaded when either its exchange or its scrip code matches; both
                    // do not need to match.
                    if ((graph.Value.GraphKey.Exchange == Exchange) || (graph.Value.GraphKey.ScripCode == ScripCode))
                    {
                        WindowsFunction.Instance.LoadGraphData(TradeTigerClient.Reference, Exchange, ScripCode, false, graph.Key, graph.Value.GraphKey, graph.Value.ChartDataInfo, false, false, false, "Link Graph By Scrip", false, false, null, false);
                    }
                }

                // Focus goes to the first open graph found, not necessarily one that was reloaded.
                bool blnResult = RibbonUtility.SetFocusToolWindow(this, firstOpenGraphKey, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write("Error on Link Graph By Scrip : " + Logger.Logger.GetExceptionDetails(ex));
            }
        }

        private void CloseWindow()
        {
            try
            {
                WindowsFunction.Instance.CloseWindow(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        /// <summary>
        /// Opens the ticker window for the given segment
        /// </summary>
        /// <param name="segment">Ticker segment</param>
        private static void OpenTickerWindow(Constants.Segement segment)
        {
            try
            {
                // Any existing ticker is closed and replaced, so only one ticker window exists at
                // a time.
                if (TradeTigerClient.Reference.TickerWindow != null)
                {
                    TradeTigerClient.Reference.TickerWindow.Close();
                    TradeTigerClient.Reference.TickerWindow = null;
                }
                TradeTigerClient.Reference.TickerWindow = new TickerWindow();
                TradeTigerClient.Reference.TickerWindow.Owner = System.Windows.Application.Current.MainWindow;
                TradeTigerClient.Reference.TickerWindow.OnAlwaysOnTopTicker += new TickerWindow.AlwaysOnTopTickerHandler(OnAlwaysOnTopTicker);
                TradeTigerClient.Reference.TickerWindow.Segment = segment;
                // Ticker scrips are filled only when at least one market watch exists; otherwise
                // the ticker starts without scrips.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                {
                    TradeTigerClient.Reference.TickerWindow.TickerScrips = TradeTigerClient.Reference.GetTickerScrips(segment);
                }
            }
            catch (ThreadAbortException ex)
            {
                Logger.Logger.Write("Error while opening ticker window : " + Logger.Logger.GetExceptionDetails(ex));
            }
            catch (ThreadInterruptedException ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            catch (ThreadStateException ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        /// <summary>
        /// The ticker's always-on-top option is applied to the application's main window.
        /// </summary>
        private static void OnAlwaysOnTopTicker(bool isOnTop)
        {
            System.Windows.Application.Current.MainWindow.Topmost = isOnTop;
        }

        /// <summary>
        /// Method to open MWB Window
        /// </summary>
        public void CreateBlankMarketWatchWindow()
        {
            try
            {
                // Uses the current index without incrementing it, so repeated calls give the same
                // caption.
                string caption = IgniteColumnsCaption.Get(IgniteColumns.MarketWatch) + "_" + MarketWatchIndex.ToString();
                MarketWatchControl newMW = WindowsFunction.Instance.CreateMarketWatch(this, caption, true, null, null, false, false, false, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }

        /// <summary>
        /// Method to create bull bear marketwatch
        /// </summary>
        /// <param name="caption">MarketWatch Caption</param>
        public MarketWatchControl CreateBullBearMarketWatchWindow(string caption, string toolWndKey, bool isColumnVisibilitySet)
        {
            try
            {
                // The key is marked as last focused before the window is created or found, so
                // later selection lookups use it.
                Constants.LastFocusedMarketWatch = toolWndKey;
                // An existing window with this key is focused and returned instead of a duplicate
                // being created.
                if (!this.dockSiteMain.FloatingWindows.Contains(toolWndKey))
                { 
                    return WindowsFunction.Instance.CreateMarketWatch(this, toolWndKey, caption, isColumnVisibilitySet, false, null, null, false, false, false);
                }
                bool blnResult = RibbonUtility.SetFocusToolWindow(this, toolWndKey, true);
                return TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[toolWndKey];
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Method to create blank marketwatch control
        /// </summary>
        public MarketWatchControl CreateBlankMarketWatchWindow(string caption, bool isColumnVisibilitySet, IEnumerable<MarketWatchItem> scripList = null, string layoutName = null, bool isViaShortCut = false, bool isPredefined = false, bool isImportScrip = false, bool iscloudMarketWatch=false)
        {
            try
            {
                string key = null;

                // Cloud and normal market watches have separate counters. The key is built before
                // the counter is incremented, so with index 3 the key ends in "_3" and the next
                // window gets "_4".
                if (iscloudMarketWatch)
                {
                    key = IgniteColumnsCaption.Get(IgniteColumns.CMarketWatchKey) + "_" + CMarketWatchIndex.ToString();
                    #region
                    Constants.LastFocusedMarketWatch = key;
                    #endregion
                    CMarketWatchIndex++;
                }
                else
                {
                    key = IgniteColumnsCaption.Get(IgniteColumns.MarketWatchKey) + "_" + MarketWatchIndex.ToString();
                    #region
                    Constants.LastFocusedMarketWatch = key;
                    #endregion
                    MarketWatchIndex++;
                }
                return WindowsFunction.Instance.CreateMarketWatch(this, key, caption, isColumnVisibilitySet, false, scripList, layoutName, isViaShortCut, isPredefined, isImportScrip);
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Method to create blank mw with IS open
        /// </summary>
        /// <param name="caption">mw Name</param>
        /// <returns>mw control</returns>
        public MarketWatchControl CreateBlankMarketWatchWindowRpt(string caption, bool isColumnVisibilitySet)
        {
            try
            {
                // The key comes from the caption with spaces removed: "Top Gainers" gives
                // "..._TopGainers". The same caption therefore always gives the same key.
                string key = IgniteColumnsCaption.Get(IgniteColumns.MarketWatchKey) + "_" + caption.Replace(" ", "");
                #region
                Constants.LastFocusedMarketWatch = key;
                #endregion
                return WindowsFunction.Instance.CreateMarketWatch(this, key, caption, isColumnVisibilitySet, false, null, null, false, false, false);                
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Method used to create the MarketWatch for Option Chain
        /// </summary>
        /// <param name="key">MarketWatch Key</param>
        /// <param name="caption">MarketWatch Caption</param>
        /// <returns>MarketWatch Created</returns>
        public MarketWatchControl CreateMarketWatchForOptionChain(string key, string caption, bool isColumnVisibilitySet, bool IsLayout)
        {
            // Builds and wires an option-chain market watch but does not host it in any window;
            // the caller must place it.
            try
            {
                MarketWatchControl MW = new MarketWatchControl();
                if (isColumnVisibilitySet)
                {
                    MW.OptionChainSetMarketWatch();
                }

                MW.MouseUpOnMarketWatch += MW_MouseUpOnMarketWatch;
                MW.OnMarketWatchBulkScripRemoved += MW_OnScripAddedAfterSortingHanlder;

                MW.OnSingleScripRemoved += MW_OnSingleScripRemoved;
                MW.OnMarketWatchScripOut += MW_OnMarketWatchScripOut;
                MW.OnSaveScripList += MW_OnSaveScripList;
                MW.OnAfterAddScripToMarketWatch += MW_OnAfterAddScripToMarketWatch;//For Opotion
                MW.OnKeyPressedOnMarketWatch += MW_OnKeyPressedOnMarketWatch;
                MW.OnScripListSaved += MW_OnScripListSaved;
                MW.LoadLayoutEvent += MW_LoadLayoutEvent;
                MW.SaveLayoutEvent += MW_SaveLayoutEvent;
                MW.EnableDisableOnMarketWatch += MW_EnableDisableOnMarketWatch;
                // KeyonMarketWatch shares its handler with OnMarketWatchScripOut.
                MW.KeyonMarketWatch += MW_OnMarketWatchScripOut;
                MW.OnScripAddedAfterSortingEvent += MW_OnScripAddedAfterSortingEvent; //corrosponding windows issue after sorting
                MW.OnGetRelatedNews += MW_OnGetRelatedNews; //For Option Chain News related
                MW.Caption = caption;
                MW.grdView.ContextMenu = contextMenu.cmMarketWatch;
                // All three name properties take the key, so lookups by tool window or by market
                // watch name resolve to this control.
                Constants.LastFocusedMarketWatch = key;
                MW.OnExcelOrderPlaced += MW_OnExcelOrderPlaced;
                MW.ToolWindowKey = key;
                MW.MWName = key;
                MW.DiffMWName = key;


                UtilitySubscription.Instance.Unsubscription(this, false);


                return MW;
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
            return null;
        }

        /// <summary>
        /// Update the scrip to market watch mapping for the given scrips
        /// </summary>
        /// <param name="predefinedScrips">predefined Scrips List</param>
        /// <param name="MW">MW Control</param>
        private void MW_OnScripAddedAfterSortingHanlder(List<MarketWatchItem> predefinedScrips, MarketWatchControl MW)
        {
            try
            {

                // currentExchange is set only by the cases below. An exchange that matches none of
                // them keeps the value from the previous scrip.
                FeedExchange currentExchange = null;

                foreach (MarketWatchItem marketWatchScrip in predefinedScrips)
                {
                    switch (marketWatchScrip.Exchange)
                    {
                        case NSEOptionChain.ExchangeKey:
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.NCExchange;
                            break;

                        case BSEOptionChain.ExchangeKey:
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.BCExchange;
                            break;

                        case "NFX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.NFExchange;
                            break;

                        case "RNG":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.RNExchange;
                            break;

                        case "BFX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.BFExchange;
                            break;

                        case "MCX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.MXExchange;
                            break;

                        case "RMG":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.RMExchange;
                            break;

                        case "NCX":
                            currentExchange = TradeTigerClient.Reference.FeedServerExchanges.NXExchange;
                            break;
                    }

                    if (currentExchange != null)
                    {
                        if (currentExchange.ScripInMarketWatch.ContainsKey(marketWatchScrip.ScripCode))
                        {
                           bool sorted =  currentExchange.ScripInMarketWatch[marketWatchScrip.ScripCode].Contains(MW.MWName);
                           // An entry is removed only once its list of market watches is empty.
                           // Entries still used by other windows stay.
                           if (currentExchange.ScripInMarketWatch[marketWatchScrip.ScripCode].Count == 0)
                            {
                               bool removed = currentExchange.ScripInMarketWatch.Remove(marketWatchScrip.ScripCode);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Write(ex.StackTrace);
            }
        }
    }
}
