using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq.Expressions;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.Windows.Controls;
using static Pelralix.TradeTiger.Global.Constants;
using Image = System.Windows.Controls.Image;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Re-routes the session after a load-balancer check. Unless the balancer advises
        /// STAYSIGNEDIN, it logs the user off in place and sends them back to the server selection
        /// screen. Any exception is logged and swallowed, so a caller cannot tell whether the
        /// switch happened.
        /// </summary>
        public void ReconnectLDTrade()
        {
            try
            {
                // Broker ID comes from the saved login details for the current user. If there is
                // no entry for that user, an empty broker ID is sent to the load balancer instead
                // of throwing.
                Dictionary<string, TTConnectionInfo.CIspData> ispList = Spider.LoadBalanceCommon.SpiLogDetails();
                string ldBrokerID;
                if (!ispList.ContainsKey(Constants.UserID))
                    ldBrokerID = string.Empty;
                else
                    ldBrokerID = ispList[Constants.UserID].BrokerID;

                string basketName = TCPWinNumericControl.Reference.txtBasket.Text;

                // An empty basket textbox falls back to the default basket for the LD login, so
                // the load balancer instance is always keyed by a non-empty name.
                if (string.IsNullOrEmpty(basketName))
                {
                    basketName = IntroValidation.GetDefaultBasketName(Constants.LDLoginID);
                }

                Tuple<List<ProxySet>, LoadBalancerResponse> tuple = LoadBalancer.GetInstance(basketName).GetLdServerList(ldBrokerID);
                // Both a response and the LD-available flag are needed to trust the advice. If
                // either is missing, control drops to the final else branch, which forces server
                // selection the same way.
                if (tuple.Item2 != null && Constants.IsLDAvailable)
                {
                    // Any advice other than STAYSIGNEDIN forces a fresh server choice. Auto
                    // selection is cleared first, so the auto-connect call below runs as a
                    // user-driven connect.
                    if (tuple.Item2.Advice != nameof(Constants.LoadBalanceActions.STAYSIGNEDIN))
                    {
                        Constants.IsAutoServerSelection = false;
                        // StaySignedInLogOff and the screen switch touch WPF controls, so they
                        // must run on this window's dispatcher. When called from a socket or
                        // worker thread, the work is queued instead of run inline.
                        if (this.Dispatcher != Dispatcher.CurrentDispatcher)
                        {
                            // Need to ensure we dispatch on the UI thread

                            this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                            {
                                StaySignedInLogOff();
                                // The intro view model populates TTClientInitialSettings. It must
                                // run before SetServer and ConnectToAllServers, which read those
                                // settings.
                                if (TradeTigerClient.Reference.TTClientInitialSettings == null)
                                    MainWindow.Reference.IntroViewModel();
                                Ticker.Ticker.SetServer(TradeTigerClient.Reference.TTClientInitialSettings);
                                Ticker.Ticker.ConnectToAllServers(TradeTigerClient.Reference.TTClientInitialSettings, false);
                                bool b = XamlHelper.ShowControl(this, "ServerSelection", true);
                                GeneralEvents.Reference.WriteLog(Constants.NEWLINE + $"Swtiching to ServerSelection Screen (From Landing) for UserID: {Constants.UserID}");
                                LayoutLoader.NextTabBtnText("Connect");
                                // The "User_Action" argument differs from the empty string used on
                                // the UI-thread path. ServerSelectionHome may branch on it, so
                                // keep the two values distinct when editing either path.
                                ServerSelection.ServerSelectionHome.Reference.btnAutoConnectButtonClicked("User_Action");
                            }));
                        }
                        else
                        {
                            StaySignedInLogOff();

                            if (TradeTigerClient.Reference.TTClientInitialSettings == null)
                                MainWindow.Reference.IntroViewModel();
                            Ticker.Ticker.SetServer(TradeTigerClient.Reference.TTClientInitialSettings);
                            Ticker.Ticker.ConnectToAllServers(TradeTigerClient.Reference.TTClientInitialSettings, false);
                            bool b = XamlHelper.ShowControl(this, "ServerSelection", true);
                            GeneralEvents.Reference.WriteLog("Swtiching to ServerSelection Screen (From Landing)");
                            LayoutLoader.NextTabBtnText("Connect");
                            ServerSelection.ServerSelectionHome.Reference.btnAutoConnectButtonClicked("");
                        }
                    }
                    else
                    {
                        // With STAYSIGNEDIN advice, the session is kept. Only the primary socket
                        // is re-opened if it has dropped, and no log-off or screen change happens.
                        bool isStaySignInValid = IntroValidation.ValidateStaySignIn(Constants.UserID, (Constants.BestServer)LoadBalanceServerConstants.LDServer);
                        if (!SpiderSocket.Instance.PrimSClient.IsConnected)
                        {
                            // Reconnects using the basket tied to the user ID, not the basketName
                            // resolved above.
                            SpiderSocket.Instance.connectSpiderServers(IntroValidation.GetBasketName(Constants.UserID));
                        }
                    }
                }
                else
                {
                    // The load balancer gave no answer or LD is unavailable. The user is still
                    // logged off and sent to server selection, here tagged "LDInfo_UnAvailable".
                    Constants.IsAutoServerSelection = false;
                    if (this.Dispatcher != Dispatcher.CurrentDispatcher)
                    {
                        // Need to ensure we dispatch on the UI thread

                        this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            StaySignedInLogOff();
                            if (TradeTigerClient.Reference.TTClientInitialSettings == null)
                                MainWindow.Reference.IntroViewModel();
                            Ticker.Ticker.SetServer(TradeTigerClient.Reference.TTClientInitialSettings);
                            Ticker.Ticker.ConnectToAllServers(TradeTigerClient.Reference.TTClientInitialSettings, false);
                            bool b = XamlHelper.ShowControl(this, "ServerSelection", true);
                            LayoutLoader.NextTabBtnText("Connect");
                            GeneralEvents.Reference.WriteLog(Constants.NEWLINE + $"Swtiching to ServerSelection Screen (From Landing) for UserID: {Constants.UserID}");
                            // Intro desktop size is set to 110 by 1200 only on this queued path,
                            // before the auto-connect call that may show it.
                            UCIntroDesktop4._controlHeight = 110;
                            UCIntroDesktop4._controlWidth = 1200;
                            ServerSelection.ServerSelectionHome.Reference.btnAutoConnectButtonClicked("LDInfo_UnAvailable");
                        }));
                    }
                    else
                    {
                        StaySignedInLogOff();

                        if (TradeTigerClient.Reference.TTClientInitialSettings == null)
                            MainWindow.Reference.IntroViewModel();
                        // Unlike the other three paths, this one does not call Ticker.SetServer
                        // before ConnectToAllServers.
                        Ticker.Ticker.ConnectToAllServers(TradeTigerClient.Reference.TTClientInitialSettings, false);
                        bool b = XamlHelper.ShowControl(this, "ServerSelection", true);
                        LayoutLoader.NextTabBtnText("Connect");
                        ServerSelection.ServerSelectionHome.Reference.btnAutoConnectButtonClicked("");
                        GeneralEvents.Reference.WriteLog("Swtiching to ServerSelection Screen (From Landing)");
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("HandleLDFeasinilty() in MainWindow UserID:" + Constants.UserID + " ErrMsg:" + ex.ToString());
            }
        }

        /// <summary>
        /// Tears down the signed-in session without closing the app. It resets module state and
        /// flags, disconnects the sockets, queues the web log-off and a layout/theme save, then
        /// exits the app objects. isFromAbrupt is not read here. Any exception is logged by message
        /// and stack, and the remaining steps are skipped.
        /// </summary>
        public void StaySignedInLogOff(bool isFromAbrupt = false)
        {
            try
            {
                // Set first so that handlers fired by the teardown below can see that a
                // stay-signed-in log-off is in progress.
                TradeTigerClient.Reference.IsStayLoggedOff = true;
                GeneralEvents.Reference.WriteLog("Staysigned in Logoff started");
                // Nugget data is sent before the socket instruments are removed and the TT server
                // is disconnected further down. Moving this send later would run it after those
                // teardown steps.
                Global.SpiderSocket.Instance.SendNuggetData(TradeTigerClient.Reference);
                IsItFromHome = true;
                AppHelper.StayLoggedOffEquity(this);
                EquityHelper.StayLoggedOff(this, false);
                EditStrategyWindow.DeleteTempFiles();
                XceedMenuHelper.RestoreFolder(MainWindow.Reference);
                // The request flags below are cleared so the next login sends these downloads and
                // requests again instead of treating them as already done.
                Constants.IsDynaReq = false;
                DashBoardHelper.StayLoggedOff(TradeTigerClient.Reference);
                AdvancedMarketSummaryControl.Reset();
                AdvancedOptionChain.Reset(CorporateActionHolder.lstCADerived);
                Constants.IsATCDataDownloaded = false;
                Constants.IsStockViewDeltaDownloaded = false;
                Constants.IsProcessStockViewRequest = false;
                Constants.IgniteReq = false;
                Constants.IsAlertReqSent = false;
                Constants.IsCAReqSent = false;
                Constants.IsControlledTradesRights = false;
                NewsandEventsHelper.StayLoggedOff(TradeTigerClient.Reference);
                LoadBalancer.SendDisconnectDetailsToLD(MainWindow.Reference, false, true);
                // Unsubscribing instruments needs the network, so it is skipped when offline. The
                // TT server disconnect below still runs.
                if (Constants.IsNetworkAvailable)
                {
                    SpiderSocket.Instance.RemoveAllInstruments(TradeTigerClient.Reference, false);
                }
                if (TradeTigerClient.Reference.TTServer != null)
                {
                    SpiderSocket.Instance.DisconnectTTServer(TradeTigerClient.Reference.TTServer);
                }
                // The dynamic report control reference is dropped here. The handler subscription
                // means OnDynaReq will handle later OnDynamicReq events.
                if (oDynamicRptControl != null)
                {
                    EventBasedCommunication.OnDynamicReq += new OnDynamicReqHandler(OnDynaReq);
                    oDynamicRptControl = null;
                }
                // ClearReconnect uses a blocking Dispatcher.Invoke. Run from a worker thread, this
                // log-off waits here until the UI thread has cleared the reconnect state.
                ClearReconnect();
                Constants.IsTopbarReqSent = false;

                // A hidden WebBrowser hits the web log-off page on the UI thread. The operation is
                // only queued, so it runs after this method returns if called on the UI thread.
                DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(
                       new Action(() =>
                       {

                           WebBrowser web = new WebBrowser();

                           Uri uri = new Uri("https://investor.example/Logoff.aspx");

                           web.Navigate(uri);
                           web.Visibility = Visibility.Collapsed;
                       }));

                // Despite the name, this delegate saves the persisted layout and theme. It is
                // queued to the dispatcher, so when this method runs on the UI thread it executes
                // after ExitApp below. Its failures are logged and do not affect the log-off.
                ThreadStart toolBarInitiationStart = new ThreadStart(delegate
                {
                    try
                    {
                        bool isPersistLayoutSaved = false, isThemeSaved = false;
                        // The layout is only saved over an existing file. If the file is missing,
                        // a trace entry is written and the save is skipped.
                        if (File.Exists(DataWareHouseHelper.PersistLayoutPath))
                        {
                            isPersistLayoutSaved = LayoutHelper.SavePersistLayout();
                        }
                        else
                        {
                            GeneralEvents.Reference.WriteLog(Constants.NEWLINE + "Failed to save Persist Layout while Staysigned in Logoff for UserID :" + Constants.UserID + " due to File does not exist");
                        }
                        // Only the first theme module is saved. An empty list is logged rather
                        // than indexed, which would throw.
                        if (GlobalData.Instance.ThemeAlphaModuleList.Count > 0)
                        {
                            isThemeSaved = ThemeHelper.SaveTheme(GlobalData.Instance.ThemeAlphaModuleList[0]);
                        }
                        else
                        {
                            GeneralEvents.Reference.WriteLog(Constants.NEWLINE + "Failed to save Theme while Staysigned in Logoff for UserID :" + Constants.UserID + " due to Theme Alpha List is Empty");
                        }
                        GeneralEvents.Reference.WriteLog(Constants.NEWLINE + "Stay signed in PersistLayoutSaved : " + isPersistLayoutSaved + ", ThemeSaved : " + isThemeSaved);
                    }
                    catch (Exception GTE)
                    {
                        GeneralEvents.Reference.WriteExceptionLog(GTE.ToString());
                    }
                });
                _ = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, toolBarInitiationStart);
                bool exitRes = PelralixObjects.Reference.ExitApp();
                // Timed ignite popups are cleared and the distributor is nulled, so the next login
                // starts without popups carried over from this session.
                if (TradeTigerClient.Reference.ignitePopupDistributor != null)
                {
                    IgnitePopupCommon.ClearTimedIgniteInstancesDuringLogOff(TradeTigerClient.Reference.ignitePopupDistributor);
                    TradeTigerClient.Reference.ignitePopupDistributor = null;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("StaySignedInLogOff in MainWindow ErrMsg:" + ex.Message + " StackTrace:" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Runs ClearReconnectAction synchronously on the UI thread and logs any failure, so the
        /// log-off continues.
        /// </summary>
        private void ClearReconnect()
        {
            try
            {
                Reference.Dispatcher.Invoke(ClearReconnectAction);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog(ex);
            }
        }

        /// <summary>
        /// One ribbon menu item is added per alpha module, in dictionary order. The module type is
        /// stored in Tag, which the click handler parses back.
        /// </summary>
        private void SetAlphaMenus()
        {
            try
            {
                foreach (KeyValuePair<string, Module> moduleItem in AlphaScreenData.DicModules)
                {
                    RibbonMenuItem menu = new RibbonMenuItem();
                    menu.Header = moduleItem.Key;
                    menu.Tag = moduleItem.Value.ModuleType;
                    menu.Click += rbAlphaMenu_Click;
                    int pos = yk.Items.Add(menu);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("SetAlphaMenus() in MainWindow ErrMsg:" + ex.Message + " StackTrace:" + ex.StackTrace);
            }
        }

        private void rbAlphaMenu_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (sender is RibbonMenuItem)
                {
                    // Enum.Parse throws if Tag does not name an AlphaScreenModules value. That
                    // exception is logged, and the module is not loaded.
                    AlphaScreenModules moduleType = (AlphaScreenModules)Enum.Parse(typeof(AlphaScreenModules), ((RibbonMenuItem)sender).Tag.ToString());
                    LayoutLoader.LoadModule(TradeTigerClient.Reference, moduleType, true);

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("rbAlphaMenu_Click() in MainWindow ErrMsg:" + ex.Message + " StackTrace:" + ex.StackTrace);
            }
        }

        public void ResetLayoutCombo()
        {
            try
            {
                // Rebuilds the layout menu from LayoutConfig.XML. Failures are logged, and the
                // menu is left as it was.
                LayoutHelper.PopulateLayOutCombo(mh, "LayoutConfig.XML");
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("Issue while pupulating layout menu in Main Window " + ex.ToString());
            }
        }

        /// <summary>
        /// When separate report windows are turned off for the user, every report shares one
        /// window: the derivatives window if isDerivative is set, otherwise the cash window.
        /// Otherwise the window is chosen by report type. An unmapped type or an exception returns
        /// null, so callers must check for null.
        /// </summary>
        public ToolWindow GetReportWindow(ReportsName reportType, bool isDerivative)
        {
            try
            {
                if (!TradeTigerClient.Reference.BlockUserActions.ShowSeparateReportsWnd)
                {
                    if (isDerivative)
                        return ToolWndAllDerivativesReport;
                    else
                        return ToolWndAllCashReport;
                }

                switch (reportType)
                {
                    case ReportsName.Obligationreport:
                        return ToolWndCashObligationReport;
                    case ReportsName.InterTransferreport:
                        return ToolWndDPDetailsRepoert;
                    case ReportsName.SRCdslReport:
                        return ToolWndSRDetailsReport;
                    case ReportsName.EMFCdslReport:
                        return ToolWndEMFDetailsReport;
                    case ReportsName.EMFDpReport:
                        return ToolWndEMFToDPDetailsReport;
                    case ReportsName.DpReport:
                        return ToolWndCashDPSRReport;
                    case ReportsName.DailyLimitStatement:
                        return ToolWndIntradayLmtReport;
                    case ReportsName.LimitStatement:
                        return ToolWndLimitSmtReport;
                    case ReportsName.TradeBook:
                        return ToolWndCashNetPosReport;
                    case ReportsName.OrderBook:
                        return ToolWndCashOrderReport;
                    case ReportsName.ShareObligationReport:
                        return ToolWndShareObligationReport;
                    case ReportsName.UnsettledPosition:
                        return ToolWndUnsettledPosReport;
                    case ReportsName.Derivative:
                        return ToolWndDeriOrderReport;
                    case ReportsName.TurnOver:
                        return ToolWndTurnOverReport;
                    case ReportsName.UlWise:
                        return ToolWndULWiseReport;
                    case ReportsName.ExcerciseAssign:
                        return ToolWndExcerciseAssignReport;
                    case ReportsName.Currency:
                        return ToolWndcurrencyLimitstmtReport;
                    case ReportsName.PositionAnalysis:
                        return ToolWndPositionAnalysisReport;
                    case ReportsName.Commodity:
                        return ToolWndCommLimitReport;
                }

                return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("GetReportWindow() in MainWindow ErrMsg:" + ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// The scanner module is loaded and the position sizing is reset to non-mentor defaults
        /// before the window opens. The top bar then shows those settings.
        /// </summary>
        private void RunNewScanner()
        {
            try
            {
                LayoutLoader.LoadModule(TradeTigerClient.Reference, AlphaScreenModules.NewScanner, false);
                if (TradeTigerClient.Reference.ScanPositionSizing == null)
                    TradeTigerClient.Reference.ScanPositionSizing = new IgniteScanner.Models.ScanPositionSizing();
                TradeTigerClient.Reference.ScanPositionSizing.IsMentor = false;
                PositionSizingHelper.GetDefaultPSValuesForScannerWnd(TradeTigerClient.Reference.ScanPositionSizing);
                MarketWatch.MarketWatchScanHelpers.OpenScannerWnd(this, Constants.IGNITE_SCANNER, false, false, null, false);
                XamlHelper.ShowControl(this, Constants.IGNITE_SCANNER, true);
                ScannerTopBarHelper.ShowCurrentSettings(TradeTigerClient.Reference.ScanPositionSizing);
            }
            catch (Exception ex)
            {
                Logger.Logger.GetInstance.WriteLog("RunNewScan() in MainWindow ErrMsg:" + ex.ToString());
            }
        }
    }
}
