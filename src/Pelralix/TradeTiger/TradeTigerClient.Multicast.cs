/*
 * Handles multicast setup and teardown, asynchronous report requests, the idle-logout check, link
 * opening and the add-scrip and compare-chart windows for the client. For an MF admin, a
 * pipe-delimited report response is parsed and, when its access code matches, turned into a URL
 * that is sent on the order connection. InitializeMulticastForFeedServer and
 * InitializeDNTMulticast each set a shared memory size, the shared memory name and a NIC address
 * on cj and ck respectively before calling StartMulticast, and DisconnectMCast disposes both. A
 * report request goes to a net.tcp service, and the client, request, proxy factory and report name
 * travel as async state to EndReportProcess, which downloads the result or marks the report
 * failed, and then closes the factory.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.Sockets;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.MCastRawSocket;
using Pelralix.RawSocket;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.MessageBoard;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;

using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.GraphSettings;
using FeedStructures;
using Constants = Pelralix.TradeTiger.Global.Constants;
using Pelralix.TradeTiger.MFOrderReport;
using System.ServiceModel;
using ReportServices;
using ReportRequest = ReportServices.ReportRequest;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region MCast

        /// <summary>
        /// Handles the MF report response received over the multicast channel
        /// </summary>
        private void OnMFReportDataIn(object sender, DataInEventArgs e)
        {
            // Every failure, including an IndexOutOfRangeException when a part has no '=', is
            // logged and swallowed, so the caller never sees an exception.
            try
            {
                Logger.Logger.WriteToLogInfo("MF Report Name AsyncCompleted " + e.Text);
                string request = string.Empty;
                request = e.Text.ToString();
                // Only MF admin users act on the response; for any other user type the text is
                // only logged.
                if (Ref.LoggedInUserType == Constants.UserType.MFADMIN)
                {
                    Logger.Logger.WriteToLogInfo("MF Report Responce from webservice");
                    string _strBuf = request;
                    string[] arrReport = _strBuf.Split(new char[] { '|' });
                    // An upper bound of 1 means exactly two pipe-separated parts, e.g.
                    // "RC=123|MSG=code" gives "RC=123" and "MSG=code"; any other count is ignored.
                    if (arrReport.GetUpperBound(0) == 1)
                    {
                        string[] arrSplit1 = arrReport[0].Split(new char[] { '=' });
                        string[] arrSplit2 = arrReport[1].Split(new char[] { '=' });

                        // The first part must be keyed RC and the second MSG; the MSG value is
                        // compared to the MF access code with both sides trimmed, while the RC
                        // value is used untrimmed.
                        if (arrSplit1[0].Trim().Equals("RC"))
                        {
                            if (arrSplit2[0].Trim().Equals("MSG"))
                            {
                                Logger.Logger.WriteToLogInfo("MF Report" + arrSplit1[1]);
                                if (arrSplit2[1].Trim().Equals(Constants.MFAccessCode.Trim()))
                                {
                                    // The RC value fills placeholder {0} of MFReportUrlFormat,
                                    // e.g. 123 from "RC=123".
                                    string strUrl = string.Format(this.MFReportUrlFormat, arrSplit1[1]);
                                    try
                                    {
                                        // The request is sent only while both the order and feed
                                        // primary clients are connected; otherwise a reconnect is
                                        // started and this response is dropped, not queued for
                                        // later.
                                        if (this.OrderConnection.PrimSClient.Connected && this.FeedConnection.PrimClient.Connected)
                                        {
                                            MainWindow.Reference.CustId = arrSplit1[0];
                                            this.OrderConnection.SendRequest(strUrl, false);
                                            Logger.Logger.WriteToLogInfo("MF Report request sent");
                                        }
                                        else
                                        {
                                            Logger.Logger.WriteToLogInfo("MF Report request not sent, server not connected");
                                            this.ReconnectServers();
                                        }
                                    }
                                    catch (SocketException ex)
                                    {
                                        Logger.Logger.WriteToLogInfo(ex.GetFullException());
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Logger.WriteToLogInfo(ex.GetFullException());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }

        /// <summary>
        /// To Initialize MCast for Feed Server
        /// </summary>
        public void InitializeMulticastForFeedServer()
        {
            try
            {
                if (Constants.feedServerConfig.NICAddress != null)
                {
                    if (Constants.feedServerConfig.NICAddress.Length > 0)
                    {
                        // The shared memory length comes from the feed server config, unlike the
                        // DNT channel, which uses a fixed 6000.
                        cj.SetSharedMemorySize(Constants.feedServerConfig.SharedMemoryLength);

                        cj.SetData(Constants.MCast.SharedMemoryName);

                        cj.SetNICAddress(Constants.feedServerConfig.NICAddress);

                        cj.StartMulticast();

                        Trace.WriteLine(Constants.MCast.MCastStatusMessage);

                        Logger.Logger.WriteToLogInfo("PRIME Multicast initialization successful");
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure goes only to trace and the log; no status is shown in the UI, unlike
                // the DNT initializer.
                Trace.WriteLine("Failed to Multicast for PRIMETABLE.");
                Logger.Logger.WriteToLogInfo("PRIME Multicast initialization Failed " + ex.GetFullException());
            }
        }

        /// <summary>
        /// To Initialize the MCast for do not trade(DNT)
        /// </summary>
        public void InitializeDNTMulticast()
        {
            try
            {
                // Dispatcher.Invoke runs InjectDependencies on the main window's UI thread and
                // blocks until it finishes, so it completes before ck is configured.
                Object trd = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.InjectDependencies));

                // The NIC address here is the multicast IP constant, and the rejoin flag is set;
                // the feed-server setup sets neither.
                ck.SetSharedMemorySize(6000);
                ck.SetData(Constants.MCast.SharedMemoryName);
                ck.SetNICAddress(Constants.MCast.MCAST_MULTICAST_IP);
                ck.SetRejoinFlag(true);
                ck.StartMulticast();
                // The status indicator turns green only after every step succeeds, and red in the
                // catch, whichever step threw.
                UIUtilities.SetMCastStatus("DNT Multicast Connected", Brushes.Green);
                Logger.Logger.WriteToLogInfo("DNT Multicast initialization successful");
            }
            catch (Exception ex)
            {
                UIUtilities.SetMCastStatus("DNT Multicast Not Connected", Brushes.Red);
                Logger.Logger.WriteToLogInfo("DNT Multicast initialization Failed " + ex.GetFullException());
            }
        }

        /// <summary>
        /// To Disconnect Mcast
        /// </summary>
        public void DisconnectMCast()
        {
            try
            {
                // Each object is disposed only if non-null; because both share one try block, an
                // exception while disposing cj leaves ck undisposed.
                if (this.cj != null)
                {
                    cj.Dispose();
                }
                if (this.ck != null)
                {
                    ck.Dispose();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }
        #endregion MCast

        public void SetAdvanceControlsVisibility(bool status)
        {
            MainWindow.Reference.SetAdvanceControlsVisibility(status);
        }

        #region Report

        /// <summary>
        /// Request to the service to execute the request
        /// </summary>
        private void RequestToExecuteReport(Pelralix.TradeTiger.Global.ReportsName rptName, ReportRequest request)
        {
            try
            {
                Logger.Logger.WriteToLogInfo("Hosted by Feed server Ni card : " + Constants.feedServerConfig.ServerIPAddress + ":" + Constants.TSWebServicePort.ToString());
                string serviceUri = "net.tcp://";
                serviceUri += (Constants.feedServerConfig.ServerIPAddress + ":" + Constants.TSWebServicePort.ToString() + "/MFWebService.svc");

                // A new proxy factory is built for each request from the named binding
                // configuration; it is closed in EndReportProcess, not here.
                var factory = new ProxyFactory<IDynRptServiceNew>("NetTcpBinding_IDynRptServiceNew", new EndpointAddress(serviceUri));
                IDynRptServiceNew client = factory.Create();
                // BeginExecuteRequest returns at once, and the tuple passed as async state lets
                // the static callback finish the call, report failure by name and close the
                // factory.
                var result = client.BeginExecuteRequest(request, new AsyncCallback(EndReportProcess), Tuple.Create(client, request, factory, rptName));
            }
            catch (FaultException<ErrorInfo> ex)
            {
                // Failures while building the proxy or starting the call mark the report failed
                // but, unlike failures in the callback, do not open the report window.
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
                Pelralix.TradeTiger.ReportServices.ReportsUtility.ReportFailed(rptName);
            }
            catch (FaultException ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
                Pelralix.TradeTiger.ReportServices.ReportsUtility.ReportFailed(rptName);
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
                Pelralix.TradeTiger.ReportServices.ReportsUtility.ReportFailed(rptName);
            }
        }

        /// <summary>
        /// Unpacks the tuple from AsyncState, ends the service call and hands the result string to
        /// the dynamic report manager's DownLoadReport; factory and rptName are declared before the
        /// try so the catch and finally blocks can use them.
        /// </summary>
        private static void EndReportProcess(IAsyncResult result)
        {
            ProxyFactory<IDynRptServiceNew> factory = null;
            Pelralix.TradeTiger.Global.ReportsName rptName = default(Pelralix.TradeTiger.Global.ReportsName);
            try
            {
                var args = result.AsyncState as Tuple<IDynRptServiceNew, ReportRequest, ProxyFactory<IDynRptServiceNew>, Pelralix.TradeTiger.Global.ReportsName>;
                // A state that is not this exact tuple type is skipped silently: no download and
                // no failure report.
                if (args != null)
                {
                    IDynRptServiceNew client = args.Item1;
                    ReportRequest request = args.Item2;
                    factory = args.Item3;
                    rptName = args.Item4;

                    if (client != null)
                    {
                        // EndExecuteRequest rethrows a fault from the service here, so it reaches
                        // the catch blocks below.
                        string results = client.EndExecuteRequest(result);
                        StaticValues.dynReportMng.DownLoadReport(results);
                    }
                }
            }
            catch (FaultException<ErrorInfo> ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
                Pelralix.TradeTiger.ReportServices.ReportsUtility.ReportFailed(rptName);
                // On failure the report is marked failed and the report window is then opened
                // through the UI dispatcher.
                OpenReportWindow();
            }
            catch (FaultException ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
                Pelralix.TradeTiger.ReportServices.ReportsUtility.ReportFailed(rptName);
                OpenReportWindow();
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
                Pelralix.TradeTiger.ReportServices.ReportsUtility.ReportFailed(rptName);
                OpenReportWindow();
            }
            finally
            {
                // The factory is closed on every path once it has been unpacked, whether the call
                // succeeded or threw.
                if (factory != null)
                {
                    factory.Close();
                }
            }
        }

        private static void OpenReportWindow()
        {
            try
            {
                // BeginInvoke queues the call on the main window's dispatcher and returns at once,
                // so the calling thread does not wait for the window; an exception inside the
                // lambda is not caught by this try.
                DispatcherOperation test =
                      MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                      {
                          StaticValues.dynReportMng.OpenReportWindow();
                      }));
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.GetFullException());
            }
        }
        #endregion Report

        #region other
        /// <summary>
        /// To get Stay logged in status
        /// </summary>
        /// <returns>status</returns>
        private bool SetStayLogIn()
        {
            // Returns true when IsStayLoggedOff is already set, or when the idle time has reached
            // InactiveMinites, the last unlock did not succeed and CloseTerminalByAppLogout
            // returns true; otherwise false, including when settings are null or an exception is
            // thrown.
            try
            {
                if (IsStayLoggedOff == true)
                {
                    return true;
                }

                if (Ref.TradeTigerSettings != null)
                {
                    // GetIdleTime is compared directly with InactiveMinites, so both values must
                    // be in the same unit.
                    if (Pelralix.MCastRawSocket.Utility.GetIdleTime() >= Ref.TradeTigerSettings.InactiveMinites)
                    {
                        if (MainWindow.Reference.IsUnlockSucces == false)
                        {
                            if (this.CloseTerminalByAppLogout())
                            {
                                return true;
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(Resources_Strings.EnTerminal_cannot_be_locked_as + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// To get full market price window
        /// </summary>
        /// <param name="markerToOpen">Exchange</param>
        /// <param name="scrip">Cont_Feed_Scrip</param>
        /// <returns>PlanWindow</returns>
        private PlanWindow GetFullPlanWindow(Exchange markerToOpen, string scrip)
        {
            return UIUtilities.FullPriceWindow_Get(markerToOpen, scrip);
        }

        /// <summary>
        /// Both the requested and the clicked link events go to HandleOpenLink.
        /// </summary>
        private void OnOpenLinkRequested(string e)
        {
            HandleOpenLink(e);
        }

        private void OnOpenLinkClicked(string e)
        {
            HandleOpenLink(e);
        }

        /// <summary>
        /// PArses the inc message in right manner and Open link
        /// </summary>
        /// <param name="e">Inc Message</param>
        private void OpenLink(string e)
        {
            string[] arrSplit;

            // Open Report module according to user type
            if (e != null && (e.Equals(Global.Resources_Strings.PelralixMFReports) || e.Equals(Global.Resources_Strings.KeyOpenMFReport)))
            {
                switch (Ref.UserType)
                {
                    case Constants.User.CLWS:
                        MainWindow.Reference.OpenLink(WebLinks.LinkMutualFund, Resources_Strings.ApplicationName, WebLinks.OpenSecure);
                        break;

                    case Constants.User.SIUDLCL01MF:
                    case Constants.User.SIUDRET01MF:
                        MainWindow.Reference.OpenLink(WebLinks.LinkMutualFundAdmin, Resources_Strings.ApplicationName, WebLinks.OpenSecure);
                        break;
                }
            }
            else
            {
                // Any other message is split on each character of HyperLinkSpliter with empty
                // pieces dropped; a first piece equal to PlanWindow marks a window shortcut, e.g.
                // pieces PlanWindow, X, Y open the full price window with X and Y.
                arrSplit = e.Split(System.Linq.Enumerable.ToArray<char>(Global.Resources_Strings.HyperLinkSpliter), StringSplitOptions.RemoveEmptyEntries);
                var del = arrSplit[0];
                if (del != null && del.Equals(Resources_Strings.PlanWindow))
                {
                    if (arrSplit.Length > 2)
                    {
                        MainWindow.Reference.FullPriceWindow_Get(arrSplit[1], Resources_Strings.ApplicationName, arrSplit[2]);
                    }
                    else
                    {
                        // A PlanWindow shortcut with fewer than three pieces raises a general
                        // event instead of opening a window.
                        GeneralEvents.Reference.RaiseEvent(this, "Shorcut to Open Window Not Formed Properly");
                    }
                }
                else
                {
                    // Any other message is treated as a link, and the whole unsplit text is opened
                    // in a new window.
                    MainWindow.Reference.OpenLink(e, Resources_Strings.ApplicationName, WebLinks.OpenNewWindow);
                }
            }
        }
        #endregion other

        #region On Add Scrip
        /// <summary>
        /// To Unhide the Add Scrip control after adding a scrip
        /// </summary>
        public void AddScripControl_OnCloseAddScrip()
        {
            try
            {
                // Passing false hides the add-scrip window; a failure logs only the exception
                // message.
                bool isClose = MainWindow.Reference.ShowWindow(Ref.Window.WindowAddScrip, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.Message);
            }
        }
        #endregion On Add Scrip

        #region OpenStudyWindowForCompareChartAddScrip
        /// <summary>
        /// To Open the the Study window to add a scrip for compare chart
        /// </summary>
        public void OpenStudyWindowForCompareChartAddScrip()
        {
            try
            {
                // Nothing happens unless a graph was recently opened, that graph is still in
                // DicGraphCollection and IsSystemOpen returns true.
                string RecentlyOpenedGraph = Constants.RecentlyOpenedGraph;
                if (!string.IsNullOrEmpty(RecentlyOpenedGraph))
                {
                    if (this.FeedServerExchanges.DicGraphCollection.ContainsKey(RecentlyOpenedGraph))
                    {
                        if (this.IsSystemOpen())
                        {
                            // The study form is shown with the compare chart entry set and its
                            // combo box visible only while ShowStudyDialog runs; afterwards the
                            // combo is hidden and MarketWatchTab is called, whatever the dialog
                            // result.
                            this.FeedServerExchanges.DicGraphCollection[RecentlyOpenedGraph].ofrmStudy.SetVisibility(true);
                            this.FeedServerExchanges.DicGraphCollection[RecentlyOpenedGraph].ofrmStudy.cmbStudy.Text = Resources_Strings.CompareChartString;
                            this.FeedServerExchanges.DicGraphCollection[RecentlyOpenedGraph].ofrmStudy.SetCmbVisibility(true);
                            System.Windows.Forms.DialogResult RtnResult = this.FeedServerExchanges.DicGraphCollection[RecentlyOpenedGraph].ofrmStudy.ShowStudyDialog();
                            this.FeedServerExchanges.DicGraphCollection[RecentlyOpenedGraph].ofrmStudy.SetCmbVisibility(false);
                            this.FeedServerExchanges.DicGraphCollection[RecentlyOpenedGraph].ofrmStudy.MarketWatchTab();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteToLogInfo(ex.Message);
            }
        }
        #endregion OpenStudyWindowForCompareChartAddScrip

        private void OnScripReq(string frmName, string type, List<MarketWatchItem> getScrip)
        {
            // Only requests from the add-scrip form are handled: the market watch add window is
            // requested for the given type, the scrips are stored in the workspace under the
            // AddScrip module, and the add-scrip window is shown.
            if (frmName != null && frmName.Equals(Resources_Strings.FrmAddScrip))
            {
                MarketWatchControl activeMarketWatchControl = null;
                activeMarketWatchControl = MainWindow.Reference.MarketWatchAddWindow_Get(type, true, getScrip, null, false, false, true, false);

                {
                    this.WorkspaceManager.SetMarketWatchScrips(getScrip, true, Constants.TTModules.AddScrip);
                    bool isShown = MainWindow.Reference.ShowWindow(Resources_Strings.WindowAddScrip, true);
                }
            }
        }
    }
}
