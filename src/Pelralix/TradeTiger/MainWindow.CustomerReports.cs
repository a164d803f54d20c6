using ActiproSoftware.Windows.Controls.Docking;

using Microsoft.Win32;

using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MFAddScrip;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Security.Principal;
using System.Threading;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Resources;
using System.Windows.Threading;

using Timer = System.Windows.Forms.Timer;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window 
    {
        /// <summary>
        /// Requests the data for one cash report window for the current client. Nothing is done
        /// when the window is null, and any exception is logged rather than thrown to the caller.
        /// </summary>
        private void RequestCashReport(ToolWindow objNetReportWnd, 
CashReportWindow objCashReportWindow, AdminUserInfo objUser)
        {
            try
            {
                var custId = string.Empty;
                ReportsName reportId = 0;
                if (objCashReportWindow != null)
                {
                    reportId = ManageReportsAndWindows.GetReportId(objCashReportWindow);

                    // With no user passed in, the client comes from the report window. On
                    // reconnect, a user is passed and the client is read from that user object
                    // instead.
                    if (objUser == null)
                        custId = Utilities.GetCustIdFromReportWindow(objCashReportWindow);
                    else
                        custId = ReconnectionHandler.GetPBObjectCustID(objUser);

                    ManageReportsAndWindows.SetHeaderText(CurrentWindow, reportId, objNetReportWnd, null);

                    // A report that already exists in the framework for this client and report id
                    // is not requested again. Only the header text set above is refreshed in that
                    // case.
                    if (!ManageReportsAndWindows.IsReportExitInFramework(reportId, custId))
                    {
                        // This marks that a position-based report is in use. It is set before any
                        // branch sends its request.
                        Constants.PositionBasedReportSelected = true;

                        if (reportId == ReportsName.AllCashSummaryReport 
                            || reportId == ReportsName.PositionReport)
                        {
                            // AllCashSummaryReport asks for a period whose start and end are both
                            // five days before the exchange date, while PositionReport asks for a
                            // one-day period on the day after the exchange date. The custId, start
                            // and end order is the order RequestReportForPeriod receives.
                            string[] param = { 
                                custId, 
                                reportId != ReportsName.AllCashSummaryReport
                                    ? Constants.ExchangeTime.AddDays(1).ToShortDateString()
                                    : Constants.ExchangeTime.AddDays(-5).ToShortDateString(), 
                                reportId != ReportsName.AllCashSummaryReport
                                    ? Constants.ExchangeTime.AddDays(1).ToShortDateString()
                                    : Constants.ExchangeTime.AddDays(-5).ToShortDateString() };

                            ManageReportsAndWindows.RequestReportForPeriod(reportId, param);
                        }
                        else if (reportId == ReportsName.PendingOrderRequestResponse || reportId == ReportsName.ClosedOrderSummary
                             || reportId == ReportsName.PriceBooking || reportId == ReportsName.MgntPriceBooking)
                        {
                            ManageReportsAndWindows.RequestOrderReport(reportId, new string[] { custId });
                        }
                        else if (reportId == ReportsName.NetPositionNF)
                        {
                            // The net position view depends on the derivative report, so that
                            // report is added to the package and requested before the
                            // NetPositionNF report itself, which is only requested at the end of
                            // this branch.
                            ManageReportsAndWindows.AddReport(ReportsPackage, ReportsName.DerivativeReport);

                            ManageReportsAndWindows.RequestReport(ReportsName.DerivativeReport, new string[] { custId });

                            // The NSE derivative report is requested only when that exchange
                            // segment is enabled in configuration. It feeds the same view as the
                            // derivative report above.
                            if (ConfigReader.IsNSEFOEnabled())
                            {
                                ManageReportsAndWindows.RequestReport(ReportsName.NSE_DerivativeReport, new string[] { custId });
                            }

                            // With the new F&O report flag set, non-expired positions come from
                            // their own registered report. Without it, a copy of the prepared NF
                            // net-position request is queued and the window's NF order-report
                            // callback is raised instead.
                            if (Constants.IsNewFOReport)
                            {
                                ManageReportsAndWindows.AddReport(ReportsPackage, ReportsName.DerivativeNonExpPositionReport);
                                ManageReportsAndWindows.RequestReport(ReportsName.DerivativeNonExpPositionReport, new string[] { custId });
                            }

                            else
                            {
                                // The prepared request table is copied before it is queued, so the
                                // shared pre-request object is never handed to the queue itself.
                                ReportRequestQueue.AddRequest(((PreRequest)Constants.PreRequests.oNFNetPostion).dtNFNetPostionReport.Copy());

                                if (objCashReportWindow.OnNFOrderReportRequest != null)
                                    objCashReportWindow.OnNFOrderReportRequest(custId);
                            }

                            ManageReportsAndWindows.RequestReport(reportId, new string[] { custId });
                        }

                        else if (reportId == ReportsName.NetTradeRpt || reportId == ReportsName.DerivativeReport
                            || reportId == ReportsName.NetTurnOverCash)
                        {
                            // These reports are cleared before the new request, so rows from the
                            // previous client are not merged into the new client's results.
                            ManageReportsAndWindows.ClearReportData(objCashReportWindow);
                            ManageReportsAndWindows.RequestReport(reportId, new string[] { custId });
                        }

                        else
                        {
                            ManageReportsAndWindows.RequestReport(reportId, new string[] { custId });
                        }
                        // The data context is created after every request path, whichever report
                        // id was handled.
                        ManageReportsAndWindows.CreateDataContextObjectForRpt(objCashReportWindow);

                        // Only RM accounts get the extra net turnover data request.
                        if (Constants.AccountType == Constants.UserType.RM && reportId == ReportsName.NetTurnOverCash)
                        {
                            ManageReportsAndWindows.OnRequestNetTurnOverData(objCashReportWindow);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogToFile("RequestNetReport() : " + ex.Message + Constants.DELIMITER2 + ex.StackTrace);
            }            
        }

        /// <summary>
        /// Sets the header title of a report tool window from the client selection and adds the
        /// report type to the package. Any exception is logged.
        /// </summary>
        private void SetCashReportType(ReportsName reportType, ToolWindow objNetReportWnd, AdminUserInfo objUser)
        {
            try
            {
                // The null check that follows passes only null to CheckOpenWindowReport, and the
                // method returns early when that call reports false.
                if (objNetReportWnd == null)
                {
                    if (!CheckOpenWindowReport(objNetReportWnd))
                    {
                        return;
                    }
                }

                if (objNetReportWnd != null)
                {
                    string reportName = Utilities.GetEnumText(reportType);

                    string selectedValue = Convert.ToString(Constants.SelectedPBClient);
                    if (selectedValue != null)
                    {
                        // "[Select]" wraps the TM code in parentheses. "<All Clients>" appends the
                        // TM code directly. Any other selection leaves the title as it is. objUser
                        // must be non-null on both paths.
                        if (selectedValue.Equals("[Select]"))
                        {
                            Utilities.SetHeaderTitle(objNetReportWnd, reportName + "(" + objUser.TMCode + ")");
                        }
                        else if (selectedValue.Equals("<All Clients>"))
                        {
                            Utilities.SetHeaderTitle(objNetReportWnd, reportName + objUser.TMCode);
                        }
                    }

                    ManageReportsAndWindows.AddReport(ReportsPackage, reportType);   
                }
            }
            catch (Exception ex)
            {
                _log.LogToFile("SetReportType() : " + ex.Message + Constants.DELIMITER2 + ex.StackTrace);
            }            
        }

        /// <summary>
        /// Runs on the UI dispatcher because reconnect handling can call it from another thread.
        /// Headers are first blanked and then reset to their default report names, and only when a
        /// previous customer exists.
        /// </summary>
        public void SetLastCashPBCustOnReconnect()
        {
            DispatcherOperation dop = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                if (Constants.PrevSelCustomer != null)
                {
                    Utilities.SetHeaderTitle(ToolWndPositionReport, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndNetPosition, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndAllCashReport, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndNetTurnOver, string.Empty);
                    Utilities.SetHeaderTitle(this.ToolWndAllCashReport, ManageReportsAndWindows.GetName(ReportsName.AllCashSummaryReport));
                    Utilities.SetHeaderTitle(this.ToolWndNetPosition, ManageReportsAndWindows.GetName(ReportsName.PositionReport));
                    Utilities.SetHeaderTitle(this.ToolWndNetTurnOver, ManageReportsAndWindows.GetName(ReportsName.NetTurnOverCash));
                    ManageReportsAndWindows.ChangeHeaderText(cashReportWindow);
                }
            }));
        }

        /// <summary>
        /// Resets the derivative report headers after a customer change. PB accounts update their
        /// own F&amp;O report control, while other accounts update the configured F&amp;O report
        /// type.
        /// </summary>
        public void ClearDerivativeRptsOnCustSelection()
        {
            DispatcherOperation dop = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                if (Constants.PrevSelCustomer != null)
                {
                    Utilities.SetHeaderTitle(ToolWndPositionReport, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndAllDerivativesReport, string.Empty);
                    Utilities.SetHeaderTitle(this.ToolWndAllDerivativesReport,
                        ManageReportsAndWindows.GetName(ReportsName.DerivativeReport));
                    Utilities.SetHeaderTitle(this.ToolWndPositionReport, ManageReportsAndWindows.GetName(ReportsName.DerivativeNonExpPositionReport));

                    if (Constants.AccountType == Constants.UserType.PB)
                    {
                        FNOReportWindow fnoPBReportCntrl = fnoPBReportWindow as FNOReportWindow;
                        if (fnoPBReportCntrl != null)
                        {
                            ManageReportsAndWindows.ChangeHeaderText(fnoPBReportCntrl);
                        }
                    }
                    else
                    {
                        ManageReportsAndWindows.ChangeHeaderText(Constants.ConfigDetails.ReportTypeFNO);
                    }
                }
            }));
        }

        /// <summary>
        /// Resets an F&amp;O report window and requests its data again. With separate report
        /// windows, only this report id is added and requested; otherwise the shared header is
        /// updated and all F&amp;O reports are requested.
        /// </summary>
        private void ResetFNOReport(ToolWindow objFNOReportWindow, FNOReportWindow objFNOReportWnd, AdminUserInfo objUser)
        {
            try
            {
                ReportsName reportId = 0;
                if (objFNOReportWnd != null)
                {
                    reportId = ManageReportsAndWindows.GetReportId(objFNOReportWnd);

                    ManageReportsAndWindows.ResetNFReportWnd(objFNOReportWnd);

                    if (ConfigReader.Instance.ShowSeparateReportsWnd)
                    {
                        ManageReportsAndWindows.AddReport(ReportsPackage, reportId);

                        ManageReportsAndWindows.RequestFNOReports(objFNOReportWnd);
                    }
                    else
                    {
                        ManageReportsAndWindows.UpdateFNOReportHeader(ReportsPackage);

                        ManageReportsAndWindows.RequestAllFNOReports(objFNOReportWnd);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogToFile("RequestFNOReport() : " + ex.Message + Constants.DELIMITER2 + ex.StackTrace);
            }                
        }

        /// <summary>
        /// This follows the same pattern as RequestCashReport, but for the F&amp;O report windows.
        /// </summary>
        private void RequestFNOReport(ToolWindow objNetReportWnd, FNOReportWindow objFNOReportWnd, AdminUserInfo objUser)
        {
            try
            {
                ReportsName reportId = 0;
                var custId = string.Empty;
                if (objFNOReportWnd != null)
                {
                    reportId = ManageReportsAndWindows.GetReportId(objFNOReportWnd);

                    if (objUser == null)
                        custId = Utilities.GetCustIdFromReportWindow(objFNOReportWnd);
                    else
                        custId = ReconnectionHandler.GetPBObjectCustID(objUser);

                    ManageReportsAndWindows.SetFNOHeaderText(CurrentWindow, reportId, objNetReportWnd, null);

                    if (!ManageReportsAndWindows.IsReportExitInFramework(reportId, custId))
                    {
                        Constants.PositionBasedReportSelected = true;

                        // These reports are cleared first, so the previous client's rows are not
                        // kept alongside the new client's results.
                        if (ReportsName.PositionReportNF == reportId
                            || ReportsName.DerivativeNonExpPositionReport == reportId
                            || ReportsName.NetTradeRptNF == reportId)
                        {
                            ManageReportsAndWindows.ClearReportData(objFNOReportWnd);
                            ManageReportsAndWindows.RequestReport(reportId, new string[] { custId });
                        }

                        else if (ReportsName.DerivativeMTMSummRpt == reportId
                            || ReportsName.DerivativeTurnOverReport == reportId)
                        {
                            // MTM summary and turnover depend on non-expired positions, so that
                            // report is added, registered and requested before the report itself.
                            ManageReportsAndWindows.AddReport(ReportsPackage, ReportsName.DerivativeNonExpPositionReport);
                            ManageReportsAndWindows.RegisterReport(ReportsPackage, ReportsName.DerivativeNonExpPositionReport);
                            ManageReportsAndWindows.RequestReport(ReportsName.DerivativeNonExpPositionReport, new string[] { custId });
                            ManageReportsAndWindows.RequestReport(reportId, new string[] { custId });
                        }
                        else
                        {
                            ManageReportsAndWindows.RequestReport(reportId, new string[] { custId });
                        }

                        ManageReportsAndWindows.CreateDataContextObjectForRpt(objFNOReportWnd);
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogToFile("RequestFNOReport() : " + ex.Message + Constants.DELIMITER2 + ex.StackTrace);
            }
        }

        /// <summary>
        /// Called on customer selection. In combined mode, only the all-derivatives window is
        /// refreshed before returning. In separate mode, every open F&amp;O tool window, matched by
        /// its numeric title, is refreshed.
        /// </summary>
        public void SendDeriRptReqOnCustSelection()
        {
            try
            {
                if (!ConfigReader.Instance.ShowSeparateReportsWnd)
                {
                    if (ToolWndAllDerivativesReport != null)
                    {
                        if (CheckOpenWindowReport(ToolWndAllDerivativesReport))
                        {
                            RequestFNOReport(ToolWndAllDerivativesReport, CurrentWindow.AllDerivativesRptWindow, Constants.SERVER_OR_CLIENT_USER);
                        }
                    }

                    return;
                }

                foreach (ToolWindow wndFNOReportViwer in dockSite.ToolWindows)
                {
                    // F&O report tool windows are identified by a title that holds the window
                    // enum's integer value, not by a display name.
                    if (wndFNOReportViwer.Title == ((int)AllWindowsName.FNOReportWindow).ToString())
                    {
                        if (CheckOpenWindowReport(wndFNOReportViwer))
                        {
                            FNOReportWindow objFNOReportWindow = wndFNOReportViwer.Content as FNOReportWindow;
                            RequestFNOReport(wndFNOReportViwer, objFNOReportWindow, Constants.SERVER_OR_CLIENT_USER);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                _log.LogToFile("SendDeriRptReqOnCustSelection() : " + ex.Message + Constants.DELIMITER2 + ex.StackTrace);
            }
        }

        /// <summary>
        /// This mirrors SetCashReportType for the F&amp;O report windows.
        /// </summary>
        private void SetFNOReportType(ReportsName reportType, ToolWindow objNetReportWnd, AdminUserInfo objUser)
        {
            try
            {
                if (objNetReportWnd == null)
                {
                    if (!CheckOpenWindowReport(objNetReportWnd))
                    {
                        return;
                    }
                }

                if (objNetReportWnd != null)
                {
                    string reportName = Utilities.GetEnumText(reportType);

                    string selectedValue = Convert.ToString(Constants.SelectedPBClient);
                    if (selectedValue != null)
                    {
                        if (selectedValue.Equals("[Select]"))
                        {
                            Utilities.SetHeaderTitle(objNetReportWnd, reportName + "(" + objUser.TMCode + ")");
                        }
                        else if (selectedValue.Equals("<All Clients>"))
                        {
                            Utilities.SetHeaderTitle(objNetReportWnd, reportName + objUser.TMCode);
                        }
                    }

                    ManageReportsAndWindows.AddReport(ReportsPackage, reportType);
                }
            }
            catch (Exception ex)
            {
                _log.LogToFile("SetReportType() : " + ex.Message + Constants.DELIMITER2 + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same as the cash reconnect reset, but it also resets the derivative and MTM summary
        /// headers.
        /// </summary>
        public void SetDeriLastPBCustOnReconnect()
        {
            DispatcherOperation dop = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
            {
                if (Constants.PrevSelCustomer != null)
                {
                    Utilities.SetHeaderTitle(ToolWndPositionReport, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndNetPosition, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndMarkToMarketSummaryReport, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndAllDerivativesReport, string.Empty);
                    Utilities.SetHeaderTitle(ToolWndNetTurnOver, string.Empty);
                    Utilities.SetHeaderTitle(this.ToolWndAllDerivativesReport, ManageReportsAndWindows.GetName(ReportsName.DerivativeReport));
                    Utilities.SetHeaderTitle(this.ToolWndMarkToMarketSummaryReport, ManageReportsAndWindows.GetName(ReportsName.DerivativeMTMSummRpt));
                    Utilities.SetHeaderTitle(this.ToolWndNetPosition, ManageReportsAndWindows.GetName(ReportsName.PositionReport));
                    Utilities.SetHeaderTitle(this.ToolWndNetTurnOver, ManageReportsAndWindows.GetName(ReportsName.NetTurnOverCash));

                    if (Constants.AccountType == Constants.UserType.PB)
                    {
                        FNOReportWindow fnoPBReportCntrl = fnoPBReportWindow as FNOReportWindow;
                        if (fnoPBReportCntrl != null)
                        {
                            ManageReportsAndWindows.ChangeHeaderText(fnoPBReportCntrl);
                        }
                    }
                    else
                    {
                        ManageReportsAndWindows.ChangeHeaderText(Constants.ConfigDetails.ReportTypeFNO);
                    }
                }
            }));
        }

        /// <summary>
        /// For RM accounts, Delete clears the customer fields and resets the UI only when the whole
        /// text is selected, so a partial delete only edits the text.
        /// </summary>
        private void txtCustomerInfo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // This if has no braces and governs only the RM check below it.
                if (UserSessionManager.IsUserValidated(CurrentWindow))

                    if (Constants.AccountType == Constants.UserType.RM)
                    {
                        if (txtCustomerInfo.SelectedText.Length == txtCustomerInfo.Text.Length)
                        {
                            txtCustomerInfo.Text = "";

                            txbCustomerName.Text = "";
                            txbCustomerCode.Text = "";

                            ManageWindowsStates.ResetUI();
                        }
                    }
            }
        }

        /// <summary>
        /// Rebinds the client list on the UI thread and selects the first entry. ItemsSource is set
        /// to null first so the same list instance is bound again. The reconnection handler
        /// receives the list after binding.
        /// </summary>
        public void LoadClientList(List<AdminUserInfo> clietList)
        {
            try
            {
                if (cmbPBClientList.CheckAccess())
                {
                    cmbPBClientList.ItemsSource = null;
                    cmbPBClientList.ItemsSource = clietList;
                    cmbPBClientList.DisplayMemberPath = Constants.HYPHEN;
                    cmbPBClientList.SelectedValuePath = Constants.HYPHEN;
                    // Index 0 is selected so a row is selected right after binding.
                    cmbPBClientList.SelectedIndex = 0;
                }
                else
                {
                    cmbPBClientList.Dispatcher.Invoke(DispatcherPriority.Normal,
                       (ThreadStart)delegate
                       {
                           cmbPBClientList.ItemsSource = null;
                           cmbPBClientList.ItemsSource = clietList;
                           cmbPBClientList.DisplayMemberPath = Constants.HYPHEN;
                           cmbPBClientList.SelectedValuePath = Constants.HYPHEN;
                           cmbPBClientList.SelectedIndex = 0;
                       });
                }

                ReconnectionHandler.SetPBObjectAfterUserList(clietList);
            }
            catch (Exception exc)
            {
                _log.LogToFile(exc);
            }
        }

        /// <summary>
        /// When the PB client changes, the user is asked to confirm. Yes resets the UI and loads
        /// the new customer's info. No sets the flag and puts back the current session's codes.
        /// </summary>
        private void cmbPBClientList_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                // isLostPbFocusFired keeps the prompt from showing again after the user has
                // declined. It is cleared on the next GotFocus.
                if (!UserSessionManager.IsUserValidated(CurrentWindow) || isLostPbFocusFired)
                    return;

                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.No;
                if (Constants.AccountType == Constants.UserType.PB)
                {
                    var custID = ReconnectionHandler.GetPBObjectCustID(
                        (AdminUserInfo)cmbPBClientList.SelectedItem);

                    // A prompt is shown only when the selection differs from both the current
                    // customer code and CustId.
                    if (Constants.CustomerCode != custID)
                    {
                        if (Constants.CustomerCode.Length != 0)
                        {
                            if (Constants.CustomerCode != null)
                            {
                                if (CustId != custID)
                                {
                                    if (!isLostPbFocusFired)
                                    {
                                        try
                                        {
                                            result = CustomMessageBox.CustomMessageBox.ShowYesNo(StringConstants.CONFIRM_ON_PBCUST_CHNG,
                                                StringConstants.CONFIRM_PBCUSTLIST, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo,
                                                CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.Second);


                                            if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                            {
                                                ManageWindowsStates.ResetUI(this, StringConstants.ALL_CUST);

                                                string tmc = string.Empty;

                                                if (Constants.AccountType == Constants.UserType.PB)
                                                {
                                                    ManageReportsAndWindows.SetPBCustomerInfo(cmbPBClientList.SelectedItem as AdminUserInfo);
                                                    tmc = ReconnectionHandler.GetPBObjectCustID(Constants.SERVER_OR_CLIENT_USER);
                                                    if (Constants.IsNewReport)
                                                    {
                                                        // With the new report flag set, the existing report
                                                        // session is stopped before the new customer's
                                                        // reports load.
                                                        ManageReportsAndWindows.StopExistingSessionByRemovingPackage(this);
                                                        ManageReportsAndWindows.ClearExistingSession(this);
                                                    }
                                                }
                                                else
                                                {
                                                    tmc = txtCustomerInfo.Text;
                                                }

                                                // CustId is updated only after the reset, so a
                                                // declined change keeps the previous customer.
                                                CustId = custID;

                                                // A null customer means the info update failed. The
                                                // message is shown and logged, and the trade
                                                // exchange settings are left unchanged.
                                                CustomerInformation customer = TradeTigerManagerUtilities.GetCustomerInformation(CustId);
                                                if (customer == null)
                                                {
                                                    string message = CurrentWindow.TradeTigerManager.GetUpdateErrorMessage(CustId);

                                                    CurrentWindow.Messenger.ShowMessage(message, false);

                                                    _log.LogMessage(StringConstants.UPDATE_CUST_INFO_FAILED + tmc);
                                                }
                                                else
                                                {
                                                    TradeTigerManagerUtilities.SetTradeExchInfo(CurrentWindow.Settings.GenTradeExchange, customer);
                                                    _log.LogMessage(StringConstants.CUST_INFO_SUCCESS + tmc);
                                                }
                                            }
                                            else
                                            {
                                                isLostPbFocusFired = true;


                                                if (Constants.BOCode != null)
                                                {
                                                    if (Constants.BOCode.Length > 0
                                                        && Constants.SessionID > 0)
                                                    {
                                                        // The combo text is rebuilt from the session codes,
                                                        // joined by dashes in the order dealer, group, RM,
                                                        // customer, PB.
                                                        cmbPBClientList.Text = string.Concat(Constants.DealerCode
                                                            , Constants.SignDash, Constants.GroupCode
                                                            , Constants.SignDash, Constants.RMCode, Constants.SignDash
                                                            , Constants.CustomerCode, Constants.SignDash
                                                            , Constants.PBCode);
                                                    }
                                                    else if (Constants.DealerCode.Length != 0)
                                                    {
                                                        cmbPBClientList.Text = StringConstants.DEFAULT_SESSION_STMT;
                                                    }
                                                }
                                            }

                                        }
                                        catch (Exception exception)
                                        {
                                            _log.LogToFile(StringConstants.ON_PB_CUST_ACTION + exception?.Message);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
                else
                {
                    // Accounts other than PB just get the one-click-select text in the combo.
                    cmbPBClientList.Text = StringConstants.ONEC_SELECT;
                }
            }
            catch (Exception ex)
            {

                _log.LogToFile(ex.Message);
            }
        }

        /// <summary>
        /// The watermark is removed when the field gains focus, and otherwise the text is selected
        /// so typing replaces it. The selection flag is cleared so LostFocus restores the text.
        /// </summary>
        private void txtCustomerInfo_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Convert.ToString(txtCustomerInfo.Text) == Constants.RM_CUST_WATERMARK)
                {
                    txtCustomerInfo.Text = string.Empty;
                }
                else
                {
                    txtCustomerInfo.SelectAll();
                }
                isRMObjectSelected = false;
            }
            catch (Exception exc)
            {

                _log.LogToFile(exc);
            }
        }

        /// <summary>
        /// Restores the RM customer text on leaving the field. When the user is not validated, the
        /// watermark is restored instead.
        /// </summary>
        private void txtCustomerInfo_LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!UserSessionManager.IsUserValidated(CurrentWindow))
                {
                    txtCustomerInfo.Text = Constants.RM_CUST_WATERMARK;
                    return;
                }

                // The flag keeps the text from being overwritten a second time after it has
                // already been restored.
                if (isRMObjectSelected)
                {
                    return;
                }

                if (Constants.AccountType == Constants.UserType.RM)
                {
                    if (Constants.BOCode != null)
                    {
                        if (Constants.BOCode.Length > 0
                            && Constants.SessionID > 0)
                        {
                            txtCustomerInfo.Text = string.Concat(Constants.CustomerName, Constants.SignDash, Constants.CustomerCode
                                , Constants.SignDash);
                        }
                        else
                        {
                            txtCustomerInfo.Text = StringConstants.DEFAULT_SESSION_STMT;
                        }
                    }
                }

                isRMObjectSelected = true;
            }
            catch (Exception exc)
            {

                _log.LogToFile(exc);
            }
        }

        /// <summary>
        /// Sets menu visibility and enabled state from each segment's trade status. The
        /// snap-to-Excel menu is also hidden for the mobile app id. From another thread, the work
        /// is deferred to UpdatePredefinedMenus at background priority.
        /// </summary>
        public void EnableDisablePredefinedMenus()
        {
            try
            {
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    // The cash layer is loaded first when it is missing, because the menu state
                    // depends on it.
                    if (CashLayerManager.GetCashSettings(CurrentWindow) == null)
                    {
                        CurrentWindow.LoadLayer();
                    }

                    if (Constants.CashTradeStatus == Constants.TradeStatus.NonTradeable
                        || Constants.AppID == Constants.AppIDs.TradeTigerMobile)
                    {
                        mnusnap2xl.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        mnusnap2xl.Visibility = Visibility.Visible;
                    }

                    if (Constants.NFTradeStatus == Constants.TradeStatus.NonTradeable)
                    {
                        menuNF.IsEnabled = false;
                    }
                    else
                    {
                        menuNF.IsEnabled = true;
                    }

                    if (Constants.COTradeStatus == Constants.TradeStatus.NonTradeable)
                    {
                        menuCO.IsEnabled = false;
                    }
                    else
                    {
                        menuCO.IsEnabled = true;
                    }

                    if (Constants.BSETradeStatus == Constants.TradeStatus.NonTradeable)
                    {
                        menuBSE.IsEnabled = false;
                    }
                    else
                    {
                        menuBSE.IsEnabled = true;
                    }

                    if (Constants.MFTradeStatus == Constants.TradeStatus.NonTradeable)
                    {
                        menuMF.IsEnabled = false;
                    }
                    else
                    {
                        menuMF.IsEnabled = true;
                    }

                    if (Constants.CDTradeStatus == Constants.TradeStatus.NonTradeable)
                    {
                        menuCD.IsEnabled = false;
                    }
                    else
                    {
                        menuCD.IsEnabled = true;
                    }
                }
                else
                {
                    DispatcherOperation dop = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Background,
                        new ThreadStart(UpdatePredefinedMenus));
                }
            }
            catch (Exception exc)
            {                
                _log.LogToFile(exc);
            }
        }

        /// <summary>
        /// Enables or disables span calculator exchanges through the cash settings, which must
        /// already be loaded here.
        /// </summary>
        public void EnableDisableSpanCalcExchanges()
        {
            try
            {               
                if (Application.Current.Dispatcher.CheckAccess())
                {
                    CashLayerManager.GetCashSettings(CurrentWindow).EnableDisableExchanges();
                }
                else
                {
                    DispatcherOperation dop = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal,
                        new ThreadStart(() =>
                        {
                        }));
                }
            }
            catch (Exception exc)
            {
                _log.LogToFile(exc);
            }
        }

        /// <summary>
        /// Learning items become visible only when the caller asks for them and the feature is
        /// enabled. Every other case collapses them.
        /// </summary>
        public void EnableDisableLearn(bool IsVisible)
        {
            try
            {
                Visibility learnVisibility = Visibility.Collapsed;

                if (IsVisible)
                {
                    if (Constants.IsLearnEnabled)
                    {
                        learnVisibility = Visibility.Visible;
                    }
                }

                if (menuMain.CheckAccess())
                {
                    mnuLearn.Visibility = learnVisibility;
                    rbnLearn.Visibility = learnVisibility;

                    AmibLearn.Visibility = learnVisibility;
                    RGAOCLearn.Visibility = learnVisibility;
                    RGLearnRpts.Visibility = learnVisibility;
                    RGNewsLearn.Visibility = learnVisibility;
                    RGSLearn.Visibility = learnVisibility;

                    rbnWebHelpLearn.Visibility = learnVisibility;
                    rbnHelpLearn.Visibility = learnVisibility;

                    mnuHelpLearn.Visibility = learnVisibility;
                }
                else
                {
                    // Off the UI thread, the layer is loaded if missing before the visibility is
                    // set.
                    menuMain.Dispatcher.BeginInvoke(new ThreadStart(() =>
                    {
                        if (CashLayerManager.GetCashSettings(this) == null)
                        {
                            this.LoadLayer();
                        }

                        mnuLearn.Visibility = learnVisibility;
                        rbnLearn.Visibility = learnVisibility;

                        AmibLearn.Visibility = learnVisibility;
                        RGAOCLearn.Visibility = learnVisibility;
                        RGLearnRpts.Visibility = learnVisibility;
                        RGNewsLearn.Visibility = learnVisibility;
                        RGSLearn.Visibility = learnVisibility;

                        rbnWebHelpLearn.Visibility = learnVisibility;
                        mnuHelpLearn.Visibility = learnVisibility;


                    }), DispatcherPriority.Normal);
                }
            }
            catch (Exception exc)
            {
                _log.LogToFile(StringConstants.ERROR_3_DOE + exc.Message);
            }
        }
    }
}
