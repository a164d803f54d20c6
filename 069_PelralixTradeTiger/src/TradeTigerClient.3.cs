using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.Login;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.OrderReport;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Button = System.Windows.Controls.Button;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using Cursors = System.Windows.Input.Cursors;
using DataFormats = System.Windows.DataFormats;
using DataGridView = System.Windows.Forms.DataGridView;
using DragEventArgs = System.Windows.DragEventArgs;
using DragEventHandler = System.Windows.DragEventHandler;
using Hashtable = System.Collections.Hashtable;
using ListView = System.Windows.Controls.ListView;
using MenuItem = System.Windows.Controls.MenuItem;
using MessageBox = System.Windows.MessageBox;
using RadioButton = System.Windows.Controls.RadioButton;
using TabControl = System.Windows.Controls.TabControl;
using HWND = System.IntPtr;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MarketDepth;
using System.Net.Sockets;
using Pelralix.TradeTiger.TradeHunter;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Main sealed class for communicating with server and notifying UI
    /// about changes in data, and receiving feedback from UI to ensure 
    /// everything is in sync.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Detaches the level-watch handlers and drops the window reference so a later open starts
        /// fresh without double-firing events.
        /// </summary>
        public void UnsubscribeLevelWatchEvents()
        {
            try
            {
                LevelWatchVM.OpenChartFromTradeHunterLevelWatchCallback -= OnOpenChartFromTHLevelWatch;
                LevelWatchPopupDistributer.OnOpenUserSettings -= OnOpenUserSettingsFromLevelWatch;
                LevelWatchVM.TradeHunterOrderPlaceCallback -= LevelWatch_OnPlaceOrder;
                if (tradehunterLevelWatch != null)
                {
                    tradehunterLevelWatch = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Error occured during CloseLevelWatch TradeTiger Client ", ex);
            }
        }
        /// <summary>
        /// True only when the module is subscribed and the user also passes the master check for
        /// that module. Any error counts as false.
        /// </summary>
        public bool IsTradeHunterUser()
        {
            try
            {
                if (UserInfo.IsModuleSubscribed(UserInfo.DicModule, Constants.eAccessModule.TENBA))
                {                  
                    if (UserInfo.IsFXMasterUser(UserInfo.DicModule, Constants.eAccessModule.TENBA))
                    {
                        Logger.Logger.LogWrite("SubscribeModule: TradeHunter");
                       return true;
                    }
                }
                Logger.Logger.LogWrite("SubscribeModule: TradeHunter can't be");
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
            return false;
        }
        internal void CreateLevelWatch()
        {
            try
            {
                if (IsTradeHunterUser())
                {                    
                    TradeHunterUtil.ShowLevelWatch();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Error in CreateLevelWatch in TradeTiger client", ex);
            }
        }
        #region Level Watch

        private void OnOpenChartFromTHLevelWatch(Pelralix.TradeTiger.TradeHunter.THCallDetails arg1, Constants.eAccessModule arg2)
        {
            try
            {
                if (arg1 != null)
                {
                    // Holding Ctrl while opening asks for a new chart pane in place of the focused
                    // one.
                    bool isCtrlKey = Keyboard.Modifiers == ModifierKeys.Control ? true : false;
                    // Maps the level-watch exchange code to the segment name the chart routine
                    // expects. An unknown code gives an empty segment.
                    string seg = (arg1.Exchange == "NC" ? "NSE Cash" : arg1.Exchange == "NF" ? "NSE FO" : arg1.Exchange == "BC" ? "BSE Cash" : arg1.Exchange == "BF" ? "BSE FO" : arg1.Exchange == "MX" ? "MCX" : arg1.Exchange == "D" ? "NSE Currency" : "");
                    string token = arg1.Token.ToString();
                    // Charts open only when chart display is enabled in the settings; otherwise
                    // the event is ignored.
                    if (AtsSettings.Instance.ShowChart)
                        OpenOrCloseGraph_Main(this, seg, token, isCtrlKey, false, false, false, null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Error occured during OnOpenChartFromTHLevelWatch ", ex);
            }
        }

        private void SubscribeFundamentalData(bool subscribeStatus, List<MarketWatchItem> mwData)
        {
            List<MarketWatchItem> tempData = SetUnsubscribeRequests(FeedServerExchanges, mwData, subscribeStatus, TTModules.TradeHunter);
        }

        private void SubscribeFundamentalData(bool subscribeStatus, MarketWatchItem mwItem)
        {
            bool result = SetUnsubscribeRequests(FeedServerExchanges, mwItem, subscribeStatus, TTModules.TradeHunter);
        }

        internal void CreateDATRScanner()
        {
            try
            {
                // Reuses the existing scanner window so only one is ever shown.
                if (thDatrScanner == null)
                {
                    thDatrScanner = new Pelralix.TradeTiger.TradeHunter.DATRScanner();
                }
                thDatrScanner.Show();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Error in CreateDATRScanner in TradeTiger client", ex);
            }
        }

        internal void CreateRohitScanner()
        {
            try
            {
                // Scanner events are wired only when the scanner is first created, so repeat calls
                // do not add duplicate handlers.
                if (RohitScanner == null)
                {
                    RohitScanner = new RohitScanner();
                    RohitScanner.OnSetAsTopBarReq += new RohitScanner.OnSetAsTopBarHandler(RohitScanner_OnSetAsTopBar);
                    RohitScanner.OnOptionChain += new RohitScanner.OnOptionChainHandler(RohitScanner_OnOptionChain);
                    RohitScanner.OnMarketDepthOpen += new RohitScanner.OnMktDepthHandler(RohitScanner_OnMktDepth);
                    RohitScanner.OnViewGraph += new RohitScanner.OnViewGraphHandler(RohitScanner_OnViewGraph);
                    RohitScanner.OnAddAlert += new RohitScanner.OnAddAlertHandler(RohitScanner_OnAddAlert);
                    RohitScanner.OnHeatMap += new RohitScanner.OnHeatMapHandler(RohitScanner_OnHeatMap);
                    RohitScanner.OnAddToChartBook += new RohitScanner.OnAddToChartBookHandler(RohitScanner_OnAddToChartBook);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Error in CreateRohitScanner in TradeTiger client", ex);
            }
        }

        private void RohitScanner_OnTopBarMessage(string message, string exchange, string uniqueKey)
        {
            try
            {
                string reqId = string.Empty;
                reqId = uniqueKey;
                // Records the request id on the cash exchange it belongs to, so replies can be
                // matched to the current request. Other exchanges are not tracked, and the message
                // is sent either way.
                if ( exchange != null)
                {
                    if (exchange == Constants.ExchangeNSE_CASH)
                    {
                        FeedServerExchanges.NCExchange.CurrentRSreqId = reqId;
                    }
                    else if (exchange == Constants.ExchangeBSE_CASH)
                    {
                        FeedServerExchanges.BCExchange.CurrentRSreqId = reqId;
                    }
                   
                }

                TTMessagesHandler.Instance.SendMBMessage(message, false);

            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("RohitScanner_OnSetAsTopBar error :", ex);
            }
        }

        private void SetUnsubscribeRequests(bool subscribeStatus, List<MarketWatchItem> mwData)
        {
            List<MarketWatchItem> tempData = SetUnsubscribeRequests(FeedServerExchanges, mwData, subscribeStatus, TTModules.RohitScanner);

        }

        /// <summary>
        /// Opens a chart for a level-break scrip, tagged "LevelBreak" and passed the scanner rows.
        /// The fourth argument tells the chart routine whether to open a new pane.
        /// </summary>
        private void OpenContractForLevelBreak(object sender, string exchange, string token, List<MarketWatchItem> data)
        {
            int count = 0;
            bool isMdOpen = true;
            try
            {

                // Scans open charts for the first one whose content is a graph container and marks
                // it as the last focused chart. Only one chart is taken because the loop breaks
                // after the first match.
                foreach (GraphContainer container in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values)
                {
                    GraphBaseContainer content = null;
                    // The container is a Windows Forms control, so its Content is read on the
                    // thread that owns it when called from another thread.
                    if (container.InvokeRequired)
                    {
                        object result = container.Invoke(new MethodInvoker(delegate
                        {
                            content = container.Content as GraphBaseContainer;
                        }));
                    }
                    else
                    {
                        content = container.Content as GraphBaseContainer;
                    }
                    if (content != null)
                    {
                        ToolWindow tw = (ToolWindow)container.Parent;
                        // A container not yet docked in a tool window has no pane name to look up,
                        // so the scan stops here and count stays zero.
                        if (tw == null)
                            break;
                        Constants.RecentlyOpenedGraph = DockingHelpers.GetToolWindowPaneName(tw);
                        try
                        {
                            // The pane name is used as the key into the chart collection; a
                            // missing key is logged and the scan still counts this chart as found.
                            TradeTigerClient.Reference.LastFocusChart = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.LogWrite("Error occured during ChartContractSelectionChange:" + ex.ToString());
                        }
                        count++;
                        break;
                    }

                }

                if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count == 0)
                {
                    isMdOpen = true;
                }
                else if (count == 0)
                {
                    isMdOpen = true;
                }
                else
                    isMdOpen = false;

                // Repeats the empty-collection case, so an empty chart collection always yields a
                // new pane whatever the earlier branches set.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count == 0)
                    isMdOpen = true;
                if (AtsSettings.Instance.ShowChart)
                    OpenOrCloseGraph_Main(this, exchange, token, isMdOpen, false, false, false, "LevelBreak", data);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Error occured during ChartContractSelectionChange:" + ex);
            }

        }

        private void RohitScanner_OnHeatMap(string exchange, List<MarketWatchItem> data)
        {
            try
            {
                MainWindow window = MainWindow.Reference;
                // Each heat map gets its own request id from a shared counter, e.g. "HeatMap_0",
                // then "HeatMap_1", so open heat maps do not share feed requests.
                string requestId = "HeatMap_" + FeedServerExchanges.HeatmapCount++;
                window.SenseHub(requestId, exchange, data, 0, null);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("RohitScanner_OnHeatMap error:", ex);
            }
        }

        private void RohitScanner_OnAddAlert(MarketWatchItem item)
        {
            try
            {
                MarketWatchVO vo = null;
                string qty = string.Empty;
                // Each segment has its own symbol cache; a segment not listed here leaves vo null.
                string exchange = item.Segment;
                if (exchange != null)
                {
                    if (exchange == Constants.ExchangeNSE_CASH)
                    {
                       bool response = FeedServerExchanges.NCExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeNSE_FO)
                    {
                       bool response = FeedServerExchanges.NFExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeBSE_CASH)
                    {
                      bool response = FeedServerExchanges.BCExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeBSE_FO)
                    {
                      bool response = FeedServerExchanges.BFExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeMCX)
                    {
                      bool response = FeedServerExchanges.MXExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeNSE_CUR)
                    {
                      bool response = FeedServerExchanges.NXExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeRBI)
                    {
                       bool response = FeedServerExchanges.RNExchange.GetSymbol(item.Token, out vo);
                    }
                    else if (exchange == Constants.ExchangeMCXSX)
                    {
                       bool response = FeedServerExchanges.RMExchange.GetSymbol(item.Token, out vo);
                    }
                }

                if (vo != null)
                {
                    // The last traded price is passed through the 24-hour check before use as the
                    // alert price.
                    float ltp = LTPIfLessThanHoursin24Hr(vo.Ltp);
                    qty = ltp.ToString();
                    // A price that truncates to zero counts as having no usable quote, so a
                    // circuit quantity request is sent to the trading server. The alert still
                    // opens with the zero price.
                    if (Convert.ToInt32(Convert.ToDouble(qty)) == 0)
                    {
                        Tick tick = RequestTSAndReceiveFeed(this, item.Segment, item.Token, RequestTranCode.CircuitQuantityBook);
                    }
                }
                else
                {
                    Tick tick = RequestTSAndReceiveFeed(this, item.Segment, item.Token, RequestTranCode.CircuitQuantityBook);
                }

                VoiceHelper.SpeakText(MainWindow.Reference, "Alert Trade", null, false);
                bool status = VoiceHelper.CheckSpeechConfigValue(MainWindow.Reference, "Alert Trade", true);

                // The alert window is filled after the voice prompt, with the segment, token,
                // display name and the price text found above, which may be empty.
                RICAlertWindow.SetScrip(item.Segment, item.Token, item.DisplayName);
                RICAlertWindow.SetPrice(qty);
            }

            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        private void RohitScanner_OnViewGraph(MarketWatchItem item)
        {
            try
            {
                GraphKey passKey = new Global.GraphKey();
                passKey.Segment = item.Segment;
                passKey.Token = item.Token;
                passKey.TimeFrame = "DAY";
                // The chart is opened only when both segment and token are set; the day time frame
                // is set on the key but not passed on.
                if (!string.IsNullOrEmpty(passKey.Segment))
                {
                    if (!string.IsNullOrEmpty(passKey.Token))
                        OpenOrCloseGraph_Main(this, passKey.Segment, passKey.Token, false, false, false, false, null, null);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScanner_OnViewGraph), ex);
            }
        }

        private void RohitScanner_OnMktDepth(MarketWatchItem item)
        {
            try
            {
                MarketDepthHandler(this, item.Segment, item.Token, false, null, TTModules.RohitScanner);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScanner_OnMktDepth), ex);
            }
        }

        private void RohitScanner_OnOptionChain(Pelralix.TradeTiger.Global.OptionChainInfo item)
        {
            try
            {
                MarketWatchVO marketwatchVO = null;
                string exchange = item.ScripSegment;
                if (exchange != null)
                {
                    // Only NSE cash scrips get their last price filled in; for other segments the
                    // option chain opens with the price item already has.
                    if (exchange == Constants.ExchangeNSE_CASH)
                    {
                       bool response = FeedServerExchanges.NCExchange.GetSymbol(item.ScripToken, out marketwatchVO);

                    }
                }

                if (marketwatchVO != null)
                {
                    item.LastPrice = LTPIfLessThanHoursin24Hr(marketwatchVO.Ltp);
                }
                MainWindow.Reference.OpenAdvanceOptionChain(item);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex.ToString());
            }
        }

        private void RohitScanner_OnSetAsTopBar(MarketWatchItem item)
        {
            try
            {
                MainWindow.Reference.SetAsTopBar(item);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScanner_OnSetAsTopBar) + ex);
            }
        }
        #endregion
        public void RohitScannerBusinessObjects_OnTradeOrderConfiramtion(string message)
        {
            try
            {
                TTMessagesHandler.SendMBMessage(message, TradeTigerClient.Reference.RohitScanner);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(nameof(RohitScannerBusinessObjects_OnTradeOrderConfiramtion) + ex);
            }
        }
        public bool IsFromAddStudy
        { get; set; }

     
        public TradingServerExchanges TradingServerExchanges
        {
            get { return _objTradingServerExchange; }
            private set { _objTradingServerExchange = value; }
        }
        public MFHideUnHideControl MFHideUnHideWindow
        {
            get { return mfMarketWatchHideUnHideControl; }
            set { mfMarketWatchHideUnHideControl = value; }
        }
        public AdvanceMarketSummary AdvMarketSummaryWindow
        {
            get { return advanceMarketSummaryControl; }
            set { advanceMarketSummaryControl = value; }
        }
        public ScannerConditionDetWnd ScannerCondition
        {
            get { return igniteScannerConditionDetWnd; }
            set { igniteScannerConditionDetWnd = value; }
        }
        public MentorReport IgniteMentorReport
        {
            get { return _mentorRptWindow; }
            set { _mentorRptWindow = value; }
        }
        public MentorModel IgnitwMentorMeodel
        {
            get { return MentorModel.Reference; }
        }
        public CustomerInformation CustomerInfo
        {
            get { return clientObject; }
            set { clientObject = value; }
        }

        public OrderControl OrderWindow
        {
            get { return ordWindow; }
            private set { ordWindow = value; }
        }
        public OrderControlNew OrderWindowNew
        {
            get { return _orderControlNew; }
            private set { _orderControlNew = value; }
        }
        public TickerWindow TickerWindow
        {
            get { return tickWindow; }
            set { tickWindow = value; }
        }
        public ToolWindow WebBrowserWindow
        {
            get { return toolWindow; }
            set { toolWindow = value; }
        }
        public int SecFSReconnectCount
        { get; set; }
        public int SecTSReconnectCount
        { get; set; }
        public bool IsLoggedIn
        { get; set; }

        public bool IsMsgrLoggedIn
        { get; set; }

        public string TradingServerDisconnectStatus
        { get; set; }

        public ConcurrentDictionary<string, List<TTModules>> MarketDepthHolder
        { get; private set; }
        /// <summary>
        /// Exchanges are built first, then the feed server, then the depth holder, then the trading
        /// server. A failure partway is logged and leaves the later members null.
        /// </summary>
        internal void InitApp()
        {
            try
            {
                InitFeedServerExchanges();
                FeedServer = new FeedServer();
                MarketDepthHolder = new ConcurrentDictionary<string, List<TTModules>>();
                TradingServer = new TradingServer();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        internal void InitCustomerData()
        {
            CustomerInfo = new CustomerInformation();
            IgniteMentorReport = new MentorReport();
        }
        /// <summary>
        /// Every exchange starts with its initial check flag set so the first feed response from
        /// each exchange is treated as the initial one.
        /// </summary>
        internal void InitFeedServerExchanges()
        {
            try
            {
                FeedServerExchanges = new FeedServerExchanges();
                FeedServerExchanges.NCFSInitialCheck = true;
                FeedServerExchanges.NFFSInitialCheck = true;
                FeedServerExchanges.BCFSInitialCheck = true;
                FeedServerExchanges.BFFSInitialCheck = true;
                FeedServerExchanges.MXFSInitialCheck = true;
                FeedServerExchanges.NXFSInitialCheck = true;
                FeedServerExchanges.RNFSInitialCheck = true;
                FeedServerExchanges.RMFSInitialCheck = true;
                FeedServerExchanges.CDFSInitialCheck = true;
                TradingServerExchanges = new TradingServerExchanges();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        internal void UpdateAppWindows()
        {
            try
            {
                if (!Constants.IsNewOrderControl)
                {
                    if (OrderWindowNew == null)
                    {
                        ShowOrderWindow();
                    }
                }
                ShowUpdateMessageWindow();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(Pelralix.TradeTiger.MarketWatch.CharacterConversions.GetExceptionMessage(ex));
            }
        }

        /// <summary>
        /// Each collection is created only if absent, so existing open windows are kept. The market
        /// watch tabs load afterwards at Send priority on the UI thread.
        /// </summary>
        private void InitializeAppComponents()
        {
            try
            {
                if (FeedServerExchanges.DicMFMarketWatchCollection == null)
                {
                    FeedServerExchanges.DicMFMarketWatchCollection = new Dictionary<string, MFMarketWatchContainer>();
                }
                if (FeedServerExchanges.DicMarketWatchCollection == null)
                    FeedServerExchanges.DicMarketWatchCollection = new Dictionary<string, MarketWatchContainer>();
                if (FeedServerExchanges.DicMarketDepthCollection == null)
                    FeedServerExchanges.DicMarketDepthCollection = new Dictionary<string, MarketDepthContainer>();
                if (FeedServerExchanges.DicStgyMarketWatchCollection == null)
                    FeedServerExchanges.DicStgyMarketWatchCollection = new Dictionary<string, StgyMarketWatchContainer>();
                if (FeedServerExchanges.DicAdvOptionChainCollection == null)
                    FeedServerExchanges.DicAdvOptionChainCollection = new Dictionary<string, AdvanceOptionChain>();
                if (FeedServerExchanges.DicPortFGreeksWatchCollection == null)
                    FeedServerExchanges.DicPortFGreeksWatchCollection = new Dictionary<string, PortfolioGreeksWatchContainer>();
                if (FeedServerExchanges.DicStgyMarketDepthCollection == null)
                    FeedServerExchanges.DicStgyMarketDepthCollection = new Dictionary<string, MarketDepthContainer>();
                DispatcherOperationStatus done = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Send, new ThreadStart(LoadMarketWatchTabs)).Status;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        private void LoadLocalData()
        {
            try
            {
                // Price depth data is loaded at Background priority so it runs after pending UI
                // work.
                DispatcherOperation operation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Background, new ThreadStart(LoadLocalDataPriceDepth));
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        private void OpenResearchWindow(string code)
        {
            Utility.StartIE(MainWindow.Reference, Utility.GetResearchURL(code), "Research", Links.WebLinks.OpenSecure);
        }
        /// <summary>
        /// Admin analysts get the alerts page keyed by admin info for the code. Otherwise an
        /// enabled alert opens the edit page and a disabled one the plain alerts page.
        /// </summary>
        private void OpenAlerts(string code, bool IsEnabled, string analystRole = null)
        {
            if (!string.IsNullOrEmpty(analystRole))
            {
                if (analystRole == Constants.AnalystRole.Admin)
                {
                    AdminUserInfo objAdminUserInfo = MessageBoardControl.GetAdminUserInfo(code);
                    Utility.StartIE(MainWindow.Reference, Utility.GetAlertsURL(code, objAdminUserInfo != null ? objAdminUserInfo.InfoForChecksum : null).ToString(), "Alerts", Links.WebLinks.OpenSecure);
                    return;
                }
            }
            if (IsEnabled)
            {
                Utility.StartIE(MainWindow.Reference, Utility.GetAlertsEditURL(new string[] { code }), "Alerts", Links.WebLinks.OpenSecure);
                return;
            }
            Utility.StartIE(MainWindow.Reference, Utility.GetAlertsURL(new string[] { code }), "Alerts", Links.WebLinks.OpenSecure);
        }
        internal void ShowAddScripWindow()
        {
            try
            {
                AddScripWindow = new AddScripControl();
                AddScripWindow.OnCloseAddScrip += new AddScripControl.OnCloseAddScripHandler(AddScripControl_OnCloseAddScrip);
                AddScripWindow.OnAddScrip += new AddScripControl.OnAddScripHandler(AddScripControl_OnAddScrip);
                AddScripWindow.OnRefreshAddScrip += new AddScripControl.OnRefreshAddScripHandler(RefreshAddScripWindow);
                AddScripWindow.OnLogger += new AddScripControl.OnLoggerHandler(OpenResearchWindow);
                AddScripWindow.OnForceClose += new Action(OnAddScripFormClosed);
                AddScripWindow.OnAddScripMB += new AddScripControl.OnAddScripMBHandler(AddScripWindow_OnAddScripMB);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        private void AddScripWindow_OnAddScripMB(string userId, string message)
        {
            try
            {
                MainWindow.Reference.MessageBoard.Add("AddScrip " + userId + ": " + message);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        internal void OpenSimulatorScripSelectionWindow()
        {
            ImportScripList = new Pelralix.TradeTiger.Tools.Import();
            ImportScripList.OnImportScrip += new Pelralix.TradeTiger.Tools.Import.OnImportScripHandler(AddScripControl_OnImportScrip);
        }
        internal void ShowWelcomeScreen()
        {
            // Called off the UI thread, it runs the welcome screen update there synchronously and
            // returns without building a new screen.
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                object objWindow = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(UpdateWelcomeScreen));
                return;
            }
            SimWelcomeScrn = new WelcomeScreen();
            SimWelcomeScrn.OnSimulatorAddScripWnd += new WelcomeScreen.OnSimulatorAddScripWnd(AddStudyFromToolboardMenu);
            SimWelcomeScrn.OnCCBRequestHandler += new WelcomeScreen.OnCCBRequestHandler(OnCCBRequestHandler);
        }
        private void OnCCBRequestHandler(Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode tRequestCode, string withData)
        {
            try
            {
                TradingServerExchanges.CreateAndSendCCBRequestData(withData, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }
        private void AddStudyFromToolboardMenu(object objnew)
        {
            MainWindow.Reference.ShowToolboardStatus("Add Study", null, false);
            OpenToolboardWindow("AddStudy");
        }
    }
}
