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

        internal void ShowAddScripWindow()
        {
            try
            {
                AddScripWindow = new AddScripControl();
                AddScripWindow.OnCloseAddScrip += new AddScripControl.OnCloseAddScripHandler(AddScripControl_OnCloseAddScrip);
                AddScripWindow.OnAddScrip += new AddScripControl.OnAddScripHandler(AddScripControl_OnAddScrip);
                AddScripWindow.OnRefreshAddScrip += new AddScripControl.OnRefreshAddScripHandler(UpdateAddScrip);
                AddScripWindow.OnLogger += new AddScripControl.OnLoggerHandler(OpenResearchWindow);
                AddScripWindow.OnForceClose += new Action(OnAddScripFormClosed);
                AddScripWindow.OnAddScripMB += new AddScripControl.OnAddScripMBHandler(AddScripWindow_OnAddScripMB);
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
    }
}
