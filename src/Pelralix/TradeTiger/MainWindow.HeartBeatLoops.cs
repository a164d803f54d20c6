/*
 * Main-window event handlers open web links, helper files, chart menus, alert windows and order
 * windows, and two background threads send heartbeats to the trading and feed servers.
 * StartHeartBeatTS and StartHeartBeatFS create each thread if its field is null and start it. The
 * loop then sleeps, builds a heartbeat code and sends it to the primary connection and, when
 * connected, the secondary. If the session or network checks fail, the loop calls the failure
 * handler instead. StopHeartBeatTS and StopHeartBeatFS abort the thread and clear the field, so
 * the next Start call builds a new thread. Order handlers find the key of the selected dock window
 * and pass it on with fixed order settings.
 */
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
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {

        private void rbtnOTA_Click(object sender, RoutedEventArgs e)
        {
            // Opens a fixed web link with a title and an empty last argument, as the other link
            // handlers in this class do.
            WebLinks.OpenWebLink(this, WebLinks.LinkOTAMicrosite, "Open Trading Academy", "");
        }

        private void mnuSpVideo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkSpVideo, "SP VIDEO", "");
        }

        private void mnuChartDateRange_Click(object sender, RoutedEventArgs e)
        {
            // With no recently opened graph the click does nothing. If the key is missing from
            // DicGraphCollection, the dictionary indexer throws KeyNotFoundException.
            if (string.IsNullOrEmpty(Constants.RecentlyOpenedGraph) == false)
            {
                // Iris charts do not take a date range, so the user gets an information message
                // and the chart's own handler is never called.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].GraphKey.GraphDataType == Constants.GraphDataType.Iris)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(Resource_Chart.ChartMsgBox_DateRange_StatusMsg, Title_Resource.InformationMsgWindowTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                // Passes null sender and arguments to the chart's date-range menu handler, so that
                // handler must not rely on either.
                TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].mnuGraph_DateRange_Click(null, null);
            }
        }

        private void btnIndicators_DropDownOpened(object sender, EventArgs e)
        {
            if (string.IsNullOrEmpty(Constants.RecentlyOpenedGraph) == false)
            {
                GraphContainer chart = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];

                // For Iris and Admin data, IL and JL are collapsed. Every other data type makes
                // them visible again, because the setting persists from whichever chart was last
                // used.
                if ((chart.GraphKey.GraphDataType == Constants.GraphDataType.Iris) || (chart.GraphKey.GraphDataType == Constants.GraphDataType.Admin))
                {
                    IL.Visibility = Visibility.Collapsed;
                    JL.Visibility = Visibility.Collapsed;
                }
                else
                {
                    IL.Visibility = Visibility.Visible;
                    JL.Visibility = Visibility.Visible;
                }

                // The menu is rebuilt from scratch on every open, so items never pile up across
                // openings.
                mbtnIndicators.Items.Clear();

                // Clears the study-in-process flag on the chart's study form before new study
                // items are offered.
                chart.ofrmStudy.StudyInProcess = false;

                int i = 0;
                List<string> lstStudies = new List<string>();

                // Study names are copied out of the dictionary keys so they can be sorted.
                // Dictionary order is not alphabetical.
                foreach (string key in WinFormChartConstant.LstStudies.Keys)
                {
                    lstStudies.Add(key);
                }

                lstStudies.Sort();

                foreach (string key in lstStudies)
                {
                    RibbonMenuItem item = new RibbonMenuItem();
                    // The header is "(&", the index, ") " and the study name, which makes the index
                    // the access key. Only indexes 0 to 9 give single-key access.
                    item.Header = "(&" + i + ") " + key;
                    item.Name = key;
                    // Every study item shares one click handler. The handler can tell the items
                    // apart by Name, which holds the study name, or by Tag, which holds the sorted
                    // index.
                    item.Click += mnuWPFChartMovingAvg_Click;
                    item.Tag = i;
                    int j = mbtnIndicators.Items.Add(item);
                    i++;
                }
            }
        }

        private void grpShortCuts_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Records the user action before the settings window is opened or brought forward.
                GlobalMethods.UsedByAction(this, Resource_UserSettings.useraction_UserSettingOpen_ShortCuts_param);
                bool ans = GlobalMethods.ManageWindowState(this, Resource_UserSettings.useraction_UserSettingOpen_ShortCuts_param, true);
                // The shortcuts tab is focused only after ManageWindowState has run for the
                // settings window. Any exception along the way is logged rather than shown.
                bool bRes = Reference.UserSettingsWindow.tiShortcuts.Focus();
            }
            catch (Exception ex)
            {
                TTLogger.Log(ExceptionUtility.FormatException(ex));
            }
        }

        private void RBCapGainRpts_Click(object sender, RoutedEventArgs e)
        {
            // A locked terminal needs the lock check first. Auto-logged-in users must pass the
            // profile lock window, and other users get a wait message and stop there.
            if (Constants.IsTerminalLocked)
            {
                if (Constants.IsAutoLoggedIn)
                {
                    bool inputResult = ShowProfileLockWindow(Resource_UserLock.usraction_showballoon);
                    if (inputResult == false)
                        return;
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(Resource_UserLock.Please_Wait, Title_Resource.InformationMsgWindowTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }
            }


            // Clients with advance orders enabled are told to log off and back in. Other clients
            // and all dealers need LogOnExeNotRunningWindow to return a window. Any other user
            // type skips these checks.
            switch (Constants.MyUser)
            {
                case Constants.User.Client:
                    if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("You are already logged in, please log off from the terminal and Kindly (re) login to avail this service.", "Capital Gain Reports", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return;
                    }
                    else
                    {
                        if (GlobalMethods.LogOnExeNotRunningWindow() == null)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Login ID has not been activated in this terminal. Take a login and to avail this service.", Title_Resource.InformationMsgWindowTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            return;
                        }
                    }
                    break;
                case Constants.User.Dealer:
                    if (GlobalMethods.LogOnExeNotRunningWindow() == null)
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show("Login ID has not been activated in this terminal. Take a login and to avail this service.", Title_Resource.InformationMsgWindowTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return;
                    }
                    break;
            }
            // The login's proxy value is URL-escaped into the query string. A null value becomes
            // an empty string, so the link is still built.
            WebLinks.OpenWebLink(this, "http://capg.tradingportal.example/?cid=" + Uri.EscapeDataString(TTUserProxiesHelper.GetUserProxies(Constants.LoginID) ?? string.Empty), Resource_CapitalGain.titleName, WebLinks.OpenSecure);
        }

        private void rmiSamplePlans_Click(object sender, RoutedEventArgs e)
        {
            // Shows the warning window, then opens the file on a thread-pool thread so the UI
            // thread is not blocked. The queueing result is not checked.
            GlobalMethods.ShowCompanyExeWarningWindow();
            bool result1 = ThreadPool.QueueUserWorkItem(delegate
                {
                    // The path is the samples folder, a backslash and the resource file name.
                    OpenExeFile(string.Concat(FoldersPath.Reference.PATH_Samples, @"\" + Resource_Exe.RBSamplePlansFilename));
                });
        }

        private void rmiBlankTemplates_Click(object sender, RoutedEventArgs e)
        {
            GlobalMethods.ShowCompanyExeWarningWindow();
            bool result1 = ThreadPool.QueueUserWorkItem(delegate
                {
                    // Same pattern as sample plans, but the path uses the templates folder and the
                    // blank-templates file name.
                    OpenExeFile(string.Concat(FoldersPath.Reference.TemplatesFolderPath, @"\" + Resource_Exe.RBBlankTemplatesFileName));
                });
        }

        private void rmiLessonFromPros_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkIgniteLessonfromPros, "", "");
        }

        public void InitializeAlertWindow(string[] data)
        {
            try
            {
                // BeginInvoke queues the work on the UI thread and returns at once. The
                // surrounding catch therefore only covers the queueing; exceptions thrown inside
                // the delegate are not caught here.
                Dispatcher.BeginInvoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
                {
                    // A null result from CreateAlertWidows means the delegate does nothing.
                    AlertWindow wndAlertWindow = DialogManagerAlert.CreateAlertWidows(this);
                  
                    if (wndAlertWindow != null)
                    {
                        // A non-null result from UpdateViewResult ends the work before the
                        // Activated handler is attached and before sizing and showing.
                        if (wndAlertWindow.UpdateViewResult(data) != null)
                        {
                            return;
                        }

                        wndAlertWindow.Activated += wndAlertWindow_Activated;

                        // The window is shown hidden first so it gets its actual size. It is then
                        // sized and revealed, which avoids a visible jump.
                        wndAlertWindow.Visibility = Visibility.Hidden;
                        wndAlertWindow.Show();
                        // Bounds are at least 725 by 420 and sit at the bottom-right of the work
                        // area. Example: an actual width of 600 and a height of 500 give a width
                        // of 725, a height of 500 and a left edge of WorkArea.Right minus 725.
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

        private void wndAlertWindow_Activated(object sender, EventArgs e)
        {
            // The cast assumes only AlertWindow instances raise this event; any other sender type
            // throws InvalidCastException.
            gu = (AlertWindow)sender;
        }

        private void rmiOTCoreStrategyRev_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LnkIgniteOTAStragReview, "", "");
        }

        private void rmiATTLiveSession_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LnkIgniteATTLiveSession, "", "");
        }

        private void rmiViewRecordedClass_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LnkIgniteViewRecordedClassRoom, "", "");
        }

        private void rmiOtaRefMaterial_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LnkIgniteOTARefMaterial, "", "");
        }
        private void chkIsControlEnvironment_Click(object sender, RoutedEventArgs e)
        {
            // Casting IsChecked to bool throws InvalidOperationException if the check box is ever
            // in its null state.
            OrderServices.IgniteUtility.Reference.controlEnvironMent = (bool)chkIsControlEnvironment.IsChecked;
        }

        public void StartHeartBeatTS()
        {
            try
            {
                // A null field means no thread exists, or the last one was stopped. An aborted
                // thread cannot be restarted, so a new one is created here.
                if (tHeartBeatTS == null)
                {
                    tHeartBeatTS = new Thread(HeartBeatTSLoop);
                }

                // As a background thread, the heartbeat does not keep the process alive when the
                // main window closes.
                tHeartBeatTS.IsBackground = true;

                // Start is skipped only when the thread is exactly background and sleeping. In any
                // other started state, Start throws ThreadStateException, which is logged below.
                if (tHeartBeatTS.ThreadState != (System.Threading.ThreadState.Background | System.Threading.ThreadState.WaitSleepJoin))
                {
                    TTLogger.Log("Before Start tHeartBeatTS");
                    tHeartBeatTS.Start();
                }
            }
            catch (ThreadAbortException)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatTS() ThreadAbortException");
            }
            catch (ThreadStateException)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatTS() ThreadStateException");
            }
            catch (OutOfMemoryException ex)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatTS() OutOfMemoryException> " + ExceptionUtility.FormatException(ex));
            }
            catch (Exception ex)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatTS() Exception> " + ExceptionUtility.FormatException(ex));
            }
        }
        public void StartHeartBeatFS()
        {
            try
            {
                if (tHeartBeatFS == null)
                {
                    tHeartBeatFS = new Thread(HeartBeatFSLoop);
                }
                tHeartBeatFS.IsBackground = true;
                // Same state test as the trading-server starter: an already sleeping heartbeat
                // thread is left alone.
                if (tHeartBeatFS.ThreadState != (System.Threading.ThreadState.Background | System.Threading.ThreadState.WaitSleepJoin))
                {
                    tHeartBeatFS.Start();
                }
            }
            catch (ThreadAbortException)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatFS() ThreadAbortException");
            }
            catch (ThreadStateException)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatFS() ThreadStateException");
            }
            catch (OutOfMemoryException ex)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatFS() OutOfMemoryException> " + ExceptionUtility.FormatException(ex));
            }
            catch (Exception ex)
            {
                TTLogger.Log("[Exception Log] StartHeartBeatFS() Exception> " + ExceptionUtility.FormatException(ex));
            }
        }
        public void StopHeartBeatTS()
        {
            try
            {
                if (tHeartBeatTS != null)
                {
                    // Abort raises ThreadAbortException inside the loop thread, where the loop's
                    // outer catch logs it.
                    tHeartBeatTS.Abort();
                }
            }
            catch (ThreadAbortException)
            {
                TTLogger.Log("[Exception Log] StopHeartBeatTS() ThreadAbortException");
            }
            catch (Exception ex)
            {
                TTLogger.AdminClickLog("[Exception Log] StopHeartBeatTS() Exception", ex);
            }
            finally
            {
                // The field is cleared even if Abort threw, so StartHeartBeatTS always builds a
                // fresh thread afterwards.
                if (tHeartBeatTS != null)
                {
                    tHeartBeatTS = null;
                }
            }
        }
        public void StopHeartBeatFS()
        {
            try
            {
                if (tHeartBeatFS != null)
                {
                    tHeartBeatFS.Abort();
                }
            }
            catch (ThreadAbortException)
            {
                TTLogger.Log("[Exception Log] StopHeartBeatFS() ThreadAbortException");
            }
            catch (Exception ex)
            {
                TTLogger.AdminClickLog("[Exception Log] StopHeartBeatFS() Exception", ex);
            }
            finally
            {
                // Clearing the field lets StartHeartBeatFS create a new thread, since an aborted
                // one cannot be started again.
                if (tHeartBeatFS != null)
                {
                    tHeartBeatFS = null;
                }
            }
        }

        private void HeartBeatTSLoop()
        {
            try
            {
                // The loop runs until the thread is aborted. The inner catch logs ordinary
                // exceptions and moves on to the next cycle. ThreadAbortException is raised again
                // after each catch block, so it ends the loop and reaches the outer catch.
                while (true)
                {
                    try
                    {
                        // The counter is in seconds. Example: a CounterTSHeartBeatTime of 30
                        // sleeps 30,000 ms before each heartbeat.
                        Thread.Sleep(1000 * Constants.CounterTSHeartBeatTime);
                        string HB = GetHeartBeatCodeTS();

                        // Sends only when the session flag, the primary socket, the network flag
                        // and a session ID of zero or more all hold. A null primary client counts
                        // as disconnected.
                        if (Constants.IsTSSessionConnected && TradeTigerClient.Reference.TradingServer.PrimSClient?.Connected == true && Constants.IsNetworkAvailable && Constants.SessionID > -1)
                        {
                            TradeTigerClient.Reference.TradingServer.SendToPrimary(HB);
                            TTLogger.Log("TS primary heartbeat sending " + Constants.IsTSSessionConnected);
                            if (TradeTigerClient.Reference.TradingServer.SecSClient?.Connected == true)
                            {                                   
                                // The secondary server gets the same code plus an extra suffix,
                                // and only when its own socket is connected.
                                TradeTigerClient.Reference.TradingServer.SendToSecondary(HB + "9\x02");
                                TTLogger.Log("TS secondary heartbeat sending " + Constants.IsTSSessionConnected);
                            }
                        }
                        else
                        {
                            // The failure handler is called again on every cycle for as long as
                            // the checks keep failing.
                            OnTSHeartBeatFailed();
                        }
                    }
                    catch (Exception ex)
                    {
                        TTLogger.Log("[Exception Log] HeartBeatTSLoop() Exception" + ExceptionUtility.FormatException(ex));
                    }
                  
                }
            }
            catch (ThreadAbortException)
            {
                TTLogger.Log("[Exception Log] HeartBeatTSLoop() ThreadAbortException");
            }
        }
        private void HeartBeatFSLoop()
        {
            try
            {
                while (true)
                {
                    try
                    {
                        // The feed heartbeat uses its own counter in seconds, so the feed and
                        // trading-server intervals can differ.
                        Thread.Sleep(1000 * Constants.CounterFSHeartBeatTime);
                        string HB = GetHeartBeatCodeFS();

                        // Unlike the trading-server loop, this test has no session ID check. It
                        // also reads PrimClient without a null guard, so a null client throws and
                        // is logged by the inner catch.
                        if (Constants.IsTSSessionConnected && TradeTigerClient.Reference.FeedServer.PrimClient.IsConnected && Constants.IsNetworkAvailable)
                        {
                            TradeTigerClient.Reference.FeedServer.PrimClient.SendRequest(HB);
                            TTLogger.Log("FS primary heartbeat sending " + Constants.IsTSSessionConnected);
                            if (TradeTigerClient.Reference.FeedServer.SecClient.IsConnected)
                            {
                                // A 100 ms pause separates the primary and secondary sends. The
                                // secondary gets the same code with no suffix.
                                Thread.Sleep(100);
                                TradeTigerClient.Reference.FeedServer.SecClient.SendRequest(HB);
                                TTLogger.Log("FS secondary heartbeat sending " + Constants.IsTSSessionConnected);
                            }
                        }
                        else
                        {
                            OnFSHeartBeatFailed();
                        }
                    }
                    catch (Exception ex)
                    {                       
                        TTLogger.Log("[Exception Log] HeartBeatFSLoop() Exception" + ExceptionUtility.FormatException(ex));
                    }
                }
            }
            catch (ThreadAbortException)
            {
                TTLogger.Log("[Exception Log] HeartBeatFSLoop() ThreadAbortException");
            }
        }

        private void rmiIgniteSell_Click(object sender, RoutedEventArgs e) // Ignite Sell
        {
            // The new order control takes a buy/sell side and an IgOrderType. The older path calls
            // the overload that takes only an OrderTradeType.
            if (Constants.IsNewOrderControl)
            {
                CallPlaceOrder(Pelralix.TradeTiger.Global.BuySellType.Sell, Pelralix.TradeTiger.Global.Constants.IgOrderType.OTAOTC);
            }
            else
            {
                CallPlaceOrder(Pelralix.TradeTiger.Global.Constants.OrderTradeType.OTAOTC);
            }
        }

        /// <summary>
        /// Used for Call Place Order
        /// </summary>
        /// <param name="buySellType">1 --> Sell ; 0 --> Buy</param>
        /// <param name="igOrderType">3,4(3 - OTC;4 - OTA)</param>
        private void CallPlaceOrder(Pelralix.TradeTiger.Global.BuySellType buySellType, Pelralix.TradeTiger.Global.Constants.IgOrderType igOrderType)
        {
            // The window key comes from the selected docked tab. Failing that, it comes from a
            // selected floating window, stored in SelectedKey. Failing both, it comes from a
            // selected tool window. If several are selected, the last one in the loop wins.
            string WindowKeyName = string.Empty;
            string SelectedKey = string.Empty;
            if (dockSiteMain.SelectedTabWindow != null)
            {
                WindowKeyName = dockSiteMain.SelectedTabWindow.GetKey();
            }
            if (WindowKeyName.Length == 0)
            {
                foreach (ToolWindow nextObject in dockSiteMain.FloatingWindows)
                {
                    if (nextObject.IsSelected == true)
                    {
                        SelectedKey = nextObject.GetKey();
                    }

                }
            }
            // Example: no tab is selected and floating window X is selected. WindowKeyName stays
            // empty, SelectedKey becomes X, and this tool-window search is skipped.
            if (SelectedKey.Length == 0 && WindowKeyName.Length == 0)
            {
                foreach (ToolWindow item in dockSiteMain.ToolWindows)
                {
                    if (item.IsSelected == true)
                    {
                        WindowKeyName = item.GetKey();
                    }
                }
            }

            // The order always opens as a fresh margin order with the Ignite flag set. The side
            // and order type come from the caller.
            OpenOrderWindowFromShortCutNew(WindowKeyName, SelectedKey, false, buySellType, igOrderType, Pelralix.TradeTiger.Global.AdvOrderType.FRESH, Pelralix.TradeTiger.Global.ProductType.MARGIN, isIgnite: true);
        }

        private void rmiIgniteBuy_Click(object sender, RoutedEventArgs e) // Ignite Buy
        {
            // Buy passes OTC on the new control. The older path uses the OTC trade type.
            if (Constants.IsNewOrderControl)
            {
                CallPlaceOrder(Pelralix.TradeTiger.Global.BuySellType.Buy, Pelralix.TradeTiger.Global.Constants.IgOrderType.OTC);
            }
            else
            {
                CallPlaceOrder(Pelralix.TradeTiger.Global.Constants.OrderTradeType.OTC);
            }
        }

    }
}
