using ActiproSoftware.Windows.Controls.Docking;
using FeedStructures;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.ViewModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.MarketDepth;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.Remoting.Proxies;
using System.ServiceModel;
using System.Security.Policy;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using System.Timers;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.PriceAlert;
using System.Management;
using Timer = System.Timers.Timer;
using System.CodeDom.Compiler;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        public void ReconnectLDFeed()
        {
            try
            {
                Dictionary<string, TTConnectionInfo.CIspData> ispDictionary = TTConnectionInfo.TTConnectionInfo.GetCIspData();
                // The ISP code is sent to the load balancer only when valid ISP data exists for
                // the active server. Otherwise an empty code is sent.
                string ispCode = TTConnectionInfo.TTConnectionInfo.IsValidCIspData(ispDictionary, TTConnectionInfo.TTConnectionInfo.ConvertActiveServer(Constants.UserCategory))
                    ? TTConnectionInfo.TTConnectionInfo.GetCIspIndiaIndices(TTConnectionInfo.TTConnectionInfo.GetCIspData(ispDictionary, TTConnectionInfo.TTConnectionInfo.ConvertActiveServer(Constants.UserCategory)))
                    : string.Empty;

                string loginId = Constants.LoginID;
                // When no session login id is set, the id falls back to the one stored under
                // Constants.LDLoginID. That id is then used to get the user category for the load
                // balancer request.
                if (string.IsNullOrEmpty(loginId))
                {
                    loginId = TTInfo.ReadLdLoginId(Constants.LDLoginID);
                }

                Tuple<List<ProxySet>, LoadBalancerResponse> loadBalancerGetProxy = TTConnectionInfo.TTConnectionInfo.LoadBalancerGetProxy(TTConnectionInfo.TTConnectionInfo.GetUserCategory(loginId), ispCode);
                if (loadBalancerGetProxy.Item2 != null && Constants.IsLDAvailable)
                {
                    // ErrorTTIV0701 turns off automatic server selection and switches the feed to
                    // the path below instead of connecting through the load balancer.
                    if (TTConnectionInfo.TTConnectionInfo.ResponceCode(loadBalancerGetProxy.Item2) == Error_flags.ErrorTTIV0701)
                    {
                        Constants.IsAutoServerSelection = false;
                        // The code below touches windows, so a call from a worker thread posts the
                        // whole method back to the UI thread and returns. The repeat call asks the
                        // load balancer again rather than reusing this response.
                        if (Dispatcher.Thread != Thread.CurrentThread)
                        {
                            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                            {
                                ReconnectLDFeed();
                            }));
                            return;
                        }

                        GlobalMethods.ShowFeedConflictOrSessionExpireWindow(this, false);
                        // InitializeFeed goes through DataCenter.Reference1, so constructing
                        // OrderBookMainWindow is done only to have it populated. Without it, the
                        // next line throws a NullReferenceException, which the outer catch only
                        // logs.
                        if (Global.DataCenter.Reference1 == null)
                        {
                            new OrderBookMainWindow(this, null, null);  // To initialize Orderbook Main dictionary
                        }

                        Global.DataCenter.Reference1.InitializeFeed(false);
                        TTLogger.Log(Resource_MarketWatch.MessgeLDMode);
                        TTLogger.updateLogAndPIHeader(this, Resource_Login.LB_DisplayMessage1_Content, Resource_Login.LB_DisplayMessage2_Content, Constants.WelcomeMessage);
                        bool PlayAwakssuccess = GlobalMethods.ManageWindowState(this, Constants.AudioFeedConnect, true);

                    }
                    else
                    {
                        // isTBTAvailable is read here but not used in this branch.
                        bool isTBTAvailable = LoadBalancerHelper.GetLDModeIndicator(Constants.UserCategory, Constants.BestServer.Exchange);

                        // Connects only when no primary client is present, so repeat reconnect
                        // calls do not open a second connection.
                        if (!LDConnectionHelper.IsLDPresent(LDConnectionHelper.Reference.PrimClient))
                        {
                            LDConnectionHelper.Reference.Connect(TTConnectionInfo.TTConnectionInfo.LoadBalancerGetDomain(Constants.UserCategory));
                        }
                    }
                }
                else
                {
                    // Having no load balancer response, or LD being unavailable, also turns off
                    // automatic server selection. The conflict window and log entry appear only
                    // when LD is available.
                    Constants.IsAutoServerSelection = false;
                    if (Constants.IsLDAvailable)
                    {
                        GlobalMethods.ShowFeedConflictOrSessionExpireWindow(this, false);
                        TTLogger.Log(Resource_Login.EXMSG_Login_LB_GetListofProxyFailed);
                    }
                }

            }
            catch (Exception ex)
            {
                TTLogger.Log("MainWindow.xaml.cs ReconnectLDFeed : " + Constants.LoginID + " > " + ExceptionUtility.FormatException(ex));
            }
        }

        public void AbruptDissconnection(bool IsValidDisconnect = false)
        {
            try
            {
                // Does nothing unless a TS session is connected, so calling it again after a
                // disconnect has no effect.
                if (Constants.IsTSSessionConnected)
                {
                    Constants.IsValidDisconnection = IsValidDisconnect;
                    if (Constants.objTradeTigerTSConnect != null)
                    {
                        // This flag is set before the timers are stopped so the TS connection
                        // stops sending heartbeats on its own side too.
                        Constants.objTradeTigerTSConnect.ObjSecTcpTS.StopHeartBeat = true;
                    }
                    // SessionID -1 marks that the disconnect was already handled. Setting it first
                    // makes the stock board hide and terminal unlock run once, and it also makes
                    // HeartBeatTSLoop skip sending.
                    if (Constants.SessionID != -1)
                    {
                        Constants.SessionID = -1;
                        if (!TradeTigerClient.Reference.IsStayLoggedOff)
                        {
                            StockBoard.StockBoardHelper.Reference.HideStockBoardWindow(this, true);
                        }
                        UsersLockHandler.UnLockTerminal(Reference.rmiLockTerminal, false, true);
                    }
                    TimerTSHeartBeat.Stop();
                    TimerFSHeartBeat.Stop();
                    // The counters are reset along with the stopped timers so that the next
                    // connection starts counting feed heartbeat misses from zero.
                    TimerTSHeartBeat.IsEnabled = false;
                    TimerFSHeartBeat.IsEnabled = false;
                    Constants.CounterFSHeartBeat = 0;

                    CounterFSDisconnected = 0;
                }
            }
            catch (Exception ex)
            {
                TTLogger.Log(ExceptionUtility.FormatException(ex));
            }
        }

        public void InitializeTriggerWindowInfo(string[] data)
        {
            if (TriggerInfoWindow.Reference != null)
            {
                // Clears the old static reference before a new trigger window is created. The
                // previous window itself is not closed here.
                TriggerInfoWindow.Reference = null;
            }

            wndTriggerWindow = new TriggerInfoWindow();
            wndTriggerWindow.Owner = this;
            wndTriggerWindow.OnViewAlert += ViewAlertTriggerWindow;
            // The timer is given the number of triggered items in data.
            wndTriggerWindow.UpdateTimer(data.Length);
            wndTriggerWindow.Show();
        }

        /// <summary>
        /// View Alert Event Handler
        /// </summary>
        private void ViewAlertTriggerWindow()
        {
            GlobalMethods.UsedByAction(this, Resource_Alert.action_view_alert_toolbar);
            bool ans = GlobalMethods.ManageWindowState(this, Resource_Alert.action_view_alert_toolbar, true);
        }

        public void InitializeAlertWindowInfo(string[] data)
        {
            try
            {
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    AlertWindow wndAlertWindow = DialogManagerAlert.CreateAlertWidows(this);
                    
                    if (wndAlertWindow != null)
                    {
                        if (wndAlertWindow.UpdateViewResult(data) != null)
                        {
                            return;
                        }

                        wndAlertWindow.Visibility = Visibility.Hidden;
                        wndAlertWindow.Show();
                        // Same placement as in InitializeAlertWindow: at least 725 by 420,
                        // anchored to the bottom-right of the work area.
                        wndAlertWindow.InitialRestoreBounds = new Rect((int)SystemParameters.WorkArea.Right - Math.Max(wndAlertWindow.ActualWidth, 725), (int)SystemParameters.WorkArea.Bottom - Math.Max(wndAlertWindow.ActualHeight, 420), Math.Max(wndAlertWindow.ActualWidth, 725), Math.Max(wndAlertWindow.ActualHeight, 420));
                        wndAlertWindow.Height = Math.Max(wndAlertWindow.ActualHeight, 420);
                        wndAlertWindow.Width = Math.Max(wndAlertWindow.ActualWidth, 725);
                        wndAlertWindow.SnapsToDevicePixels = true;
                        wndAlertWindow.Visibility = Visibility.Visible;
                    }
                }));
            }
            catch (Exception ex)
            {
                TTLogger.Log(ExceptionUtility.FormatException(ex));
            }
        }

        private void EditPriceAlertSave(Constants.ViewDetail e, string tradingSymbol, string exchange,string comment)
        {
            // Add_watchlist opens the watchlist window and then passes it the stock. Add_order
            // places the order directly. Any other value does nothing.
            if (e == Constants.ViewDetail.Add_watchlist)
            {
                GlobalMethods.UsedByAction(this, Global.Resource.watchList_add_action);
                bool ans = GlobalMethods.ManageWindowState(this, Global.Resource.watchList_add_action, true);

                TradeTigerClient.Reference.ucATViewConfirm.UpdateSelectedStockForWatchlist(tradingSymbol, exchange,comment);
            }
            else if (e == Constants.ViewDetail.Add_order)
            {
                Order.OrderEnter.Reference.PlaceOrder(tradingSymbol, exchange, true, false, false, false);
            }
        }
    }
}
