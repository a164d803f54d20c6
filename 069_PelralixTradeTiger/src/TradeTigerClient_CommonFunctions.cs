using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Media;
using System.Threading;
using System.Windows.Threading;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        private void EnableHeaderAndPB()
        {
            try
            {
                // Set when the cash report shows the limit statement; a derivatives window showing
                // the turnover report then takes a different header path below.
                bool _isAllCashCall = false;
                if (ReportData.AppLoginType == Constants.User.BROKER)
                {
                    LoginViewModel.Instance.LockInboxPositions(ReportData.LoggedInUserName);
                }
                if (Global.UserSettings.Reference.ShowSeparateReportsWnd)
                {
                    if (MainWindow.mainWindow.ToolWndAllCashReport != null)
                    {
                        if (MainWindow.mainWindow.ToolWndAllCashReport.IsOpen == true)
                        {
                            MainWindow.mainWindow.EnableHeader(Constants.CASH_ALLCASH_ID, false);
                            ReportsName iAllCashReportType = GetAllCashReportType(AllCashRptWindow);
                            MainWindow.mainWindow.SetAllCashReportHeader(iAllCashReportType);

                            if (iAllCashReportType == ReportsName.LIMIT_STATEMENT)
                                _isAllCashCall = true;
                        }
                    }
                    if (Constants.IsNewFOReport)
                    {
                        if (MainWindow.mainWindow.ToolWndAllDerivativesReport != null)
                        {
                            if (MainWindow.mainWindow.ToolWndAllDerivativesReport.IsOpen == true)
                            {
                                // Turnover shown together with the cash limit statement: the
                                // derivatives header is enabled first, and if that leaves it
                                // disabled the method returns early without updating the turnover
                                // label or header.
                                if ((_isAllCashCall == true) && (GetFNOReportType(AllDerivativesRptWindow) == ReportsName.TURNOVER_REPORT))
                                {
                                    MainWindow.mainWindow.EnableHeader(Constants.DERIVATIVES_ALL, false);
                                    // This early return also skips everything after it, which is
                                    // harmless only because no further steps follow in this
                                    // branch.
                                    if (!MainWindow.mainWindow.IsHeaderEnabled)
                                        return;

                                    TradeTigerClient.Reference.UpdatedActiveLinkLabelText(ReportsName.TURNOVER_REPORT, GenDPName(AllDerivativesRptWindow));
                                    MainWindow.mainWindow.SetHeaderText(Constants.TURNOVER_WINDOW, "");
                                    TradeTigerClient.Reference.SetFNOReportHeader(ReportsName.TURNOVER_REPORT, MainWindow.mainWindow.ToolWndTurnOverReport, null);
                                }
                                else
                                {
                                    MainWindow.mainWindow.EnableHeader(Constants.DERIVATIVES_ALL, false);
                                    ReportsName iFNOReportType = GetFNOReportType(AllDerivativesRptWindow);
                                    MainWindow.mainWindow.SetFNOReportHeader(iFNOReportType, GenDPName(AllDerivativesRptWindow));
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With combined report windows, the docked tool windows are scanned once to
                    // collect the open cash and derivatives report types. Headers are applied
                    // after the loop, so the cash type is known before the derivatives header is
                    // chosen.
                    ReportsName iCashReportType = ReportsName.NONE, iFNOReportType = ReportsName.NONE;
                    string strDPNameNew = null;
                    // ToList takes a snapshot, so changes to the docking collection during header
                    // updates do not break the enumeration.
                    foreach (ToolWindow tw in MainWindow.mainWindow.DockingManager.ToolWindows.ToList())
                    {
                        if (tw.Name == Constants.CASH_ID)
                        {
                            if (tw.IsOpen)
                            {
                                if (tw.GetContent() is CashReportWindow _caReportWindow)
                                    iCashReportType = GetAllCashReportType(_caReportWindow);

                                MainWindow.mainWindow.EnableHeader(tw.Name, false);

                                // iCashReportType keeps its value from an earlier cash window if
                                // this one is not a CashReportWindow, so the flag follows the last
                                // cash window whose type could be read.
                                if (iCashReportType == ReportsName.LIMIT_STATEMENT)
                                    _isAllCashCall = true;
                            }
                        }
                        if (Constants.IsNewFOReport)
                        {
                            if (tw.Name == Constants.DERIVATIVES_ID)
                            {
                                if (tw.IsOpen)
                                {
                                    if (tw.GetContent() is FNOReportWindow _fnoReportWindow)
                                    {
                                        iFNOReportType = GetFNOReportType(_fnoReportWindow);
                                        strDPNameNew = GenDPName(_fnoReportWindow);
                                    }
                                    MainWindow.mainWindow.EnableHeader(tw.Name, false);
                                }
                            }
                        }
                    }
                    // NONE means no open cash window was found, and then the cash header is left
                    // unchanged.
                    if (iCashReportType != ReportsName.NONE)
                    {
                        MainWindow.mainWindow.SetAllCashReportHeader(iCashReportType);
                    }
                    if (iFNOReportType != ReportsName.NONE)
                    {
                        // Turnover gets the special treatment only when the cash side is on the
                        // limit statement; every other combination uses the plain derivatives
                        // header.
                        if ((_isAllCashCall == false) || (iFNOReportType != ReportsName.TURNOVER_REPORT))
                        {
                            MainWindow.mainWindow.SetFNOReportHeader(iFNOReportType, strDPNameNew);
                        }
                        else
                        {
                            if (!MainWindow.mainWindow.IsHeaderEnabled)
                                return;

                            TradeTigerClient.Reference.UpdatedActiveLinkLabelText(ReportsName.TURNOVER_REPORT, strDPNameNew);
                            MainWindow.mainWindow.UpdateHeaderText(Constants.DERIVATIVES_ALL, ReportsName.TURNOVER_REPORT, "");
                            TradeTigerClient.Reference.SetFNOReportHeader(ReportsName.TURNOVER_REPORT, MainWindow.mainWindow.ToolWndAllDerivativesReport, null);
                        }
                    }
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
            }
        }
        /// <summary>
        /// Runs only when the new report layout is active. It adds the selected client code, loads
        /// that customer when advance order is off, then restores report buttons and headers for
        /// open broker report windows.
        /// </summary>
        private void EnableHeaderAndPBForDPUser()
        {
            try
            {
                if (Constants.IsNewReport)
                {
                    if (Global.UserSettings.Reference.IsAdvanceOrderEnabled == false)
                    {
                        // A null client code means no client was picked, so neither the combo box
                        // nor the customer lookup is touched.
                        if (ReportData.PBClientCode != null)
                        {
                            MainWindow.mainWindow.cmbPBClientList.AddItem(ReportData.PBClientCode);
                            GetCustomerInformationFromWeb();
                        }
                    }

                    // The ledger, unsettled and turnover windows are not handled inside the loop.
                    // They are kept here so they can be processed afterwards in a fixed order.
                    ToolWindow toolWndCashLedgerTemp = null;
                    ToolWindow toolWndUnsettledTemp = null;
                    ToolWindow toolWndFNOTurnoverTemp = null;
                    foreach (ToolWindow tw in MainWindow.mainWindow.DockingManager.ToolWindows.ToList())
                    {
                        if ((tw.Name == Constants.CASH_ID) || ((tw.Name == Constants.CASH_ALLCASH_ID) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false)))
                        {
                            if (tw.IsOpen)
                            {
                                if (tw.Name == Constants.CA_LEDGER_WND_NAME)
                                {
                                    toolWndCashLedgerTemp = tw;
                                }
                                else if (tw.Name == Constants.UNSETTLED_WND_NAME)
                                {
                                    toolWndUnsettledTemp = tw;
                                }
                                else
                                {
                                    if (tw.GetContent() is CashReportWindow _caReportWindow)
                                    {
                                        if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                                        {
                                            if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                                            {
                                                MainWindow.mainWindow.EnableHeader(tw.Name, true);
                                                RestoreAdvOrderCashReportButtonView(_caReportWindow, true);
                                            }
                                            else
                                                RestoreAdvOrderCashReportButtonView(_caReportWindow, true);

                                            SetAllCashReportHeader(GetAllCashReportType(_caReportWindow), tw, ReportData.PBClientCode);
                                        }
                                    }
                                }
                            }
                        }
                        if (IsNewFOReport)
                        {
                            if ((tw.Name == Constants.DERIVATIVES_ID) || ((tw.Name == Constants.DERIVATIVES_ALL) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false)))
                            {
                                if (tw.IsOpen)
                                {
                                    if (tw.Name == Constants.TURNOVER_WINDOW)
                                    {
                                        toolWndFNOTurnoverTemp = tw;
                                    }
                                    else
                                    {
                                        if (tw.GetContent() is FNOReportWindow _fnoReportWindow)
                                        {
                                            if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                                            {
                                                if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                                                {
                                                    MainWindow.mainWindow.EnableHeader(tw.Name, true);
                                                    RestoreAdvOrderFNOReportButtonView(_fnoReportWindow);
                                                }
                                                else
                                                    RestoreNormalOrderFNOReportView(_fnoReportWindow);

                                                SetFNOReportHeader(GetFNOReportType(_fnoReportWindow), tw, ReportData.PBClientCode);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // When the ledger window is open it is processed first with the client code
                    // flag set, and the unsettled window then gets false; without the ledger, the
                    // unsettled window takes the flag itself.
                    if (toolWndCashLedgerTemp == null)
                    {
                        if (toolWndUnsettledTemp != null)
                            EnableHeaderAndPBForNormalReport(toolWndUnsettledTemp, true);

                        if (toolWndFNOTurnoverTemp != null)
                            EnableHeaderAndPBForAdvanceReport(toolWndFNOTurnoverTemp);
                    }
                    else
                    {
                        EnableHeaderAndPBForNormalReport(toolWndCashLedgerTemp, true);

                        if (toolWndUnsettledTemp != null)
                            EnableHeaderAndPBForNormalReport(toolWndUnsettledTemp, false);

                        if (toolWndFNOTurnoverTemp != null)
                            EnableHeaderAndPBForAdvanceReport(toolWndFNOTurnoverTemp);
                    }
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
            }
        }
        /// <summary>
        /// Restores the button view and header of a cash report for broker users. _pbCode is passed
        /// through to the button restore; a window whose content is not a CashReportWindow is
        /// ignored.
        /// </summary>
        private void EnableHeaderAndPBForNormalReport(ToolWindow currToolWindow, bool _pbCode)
        {
            try
            {
                CashReportWindow _caReportWindow = currToolWindow.GetContent() as CashReportWindow;
                if (_caReportWindow == null)
                {
                    return;
                }

                if (_caReportWindow != null)
                {
                    if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                    {
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            MainWindow.mainWindow.EnableHeader(_caReportWindow.Name, true);
                            RestoreAdvOrderCashReportButtonView(_caReportWindow, _pbCode);
                        }
                        else
                            RestoreAdvOrderCashReportButtonView(_caReportWindow, _pbCode);

                        SetAllCashReportHeader(GetAllCashReportType(_caReportWindow), currToolWindow, ReportData.PBClientCode);
                    }
                }
            }
            catch (Exception caError)
            {
                ExceptionUtility.Instance.LogServiceException(nameof(EnableHeaderAndPBForNormalReport) + "-" + caError.Message + "-" + caError.StackTrace);
            }
        }

        /// <summary>
        /// Derivatives counterpart of the normal report handler. A non-FNO content is ignored, and
        /// only broker users are affected.
        /// </summary>
        private void EnableHeaderAndPBForAdvanceReport(ToolWindow currToolWindow)
        {
            try
            {
                FNOReportWindow _fnoReportWindow = currToolWindow.GetContent() as FNOReportWindow;

                if (_fnoReportWindow != null)
                {
                    if (TradeTigerClient.Reference.UserType == UserType.BROKER)
                    {
                        if (Global.UserSettings.Reference.IsAdvanceOrderEnabled)
                        {
                            MainWindow.mainWindow.EnableHeader(_fnoReportWindow.Name, true);
                            RestoreAdvOrderFNOReportButtonView(_fnoReportWindow);
                        }
                        else
                            RestoreAdvOrderFNOReportButtonView(_fnoReportWindow);

                        SetFNOReportHeader(GetFNOReportType(_fnoReportWindow), currToolWindow, ReportData.PBClientCode);
                    }
                }
            }
            catch (Exception caError)
            {
                ExceptionUtility.Instance.LogServiceException(nameof(EnableHeaderAndPBForAdvanceReport) + "-" + caError.Message + "-" + caError.StackTrace);
            }
        }


        /// <summary>
        /// Notifies report code which client code was added, so the latest selection is the one
        /// reported; the third argument is passed as null.
        /// </summary>
        private void SetPBClientCodeInserted()
        {
            try
            {
                //Below function used to update which pb clicode is appadded. bcoz last data should be updated
                ReportCommonCode.Instance.OnUpdatePBClientAdded(this, CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode), default(bool?));
            }
            catch (Exception caError)
            {
                ExceptionUtility.Instance.LogServiceException(caError.Message + "-" + caError.StackTrace);
            }

        }

        /// <summary>
        /// Each matching window is handled through a synchronous Dispatcher.Invoke, so this can be
        /// called from a background thread. A failure on one window is logged and the loop carries
        /// on with the next.
        /// </summary>
        public void UpdateRptHeaderPB()
        {
            foreach (ToolWindow currToolWindow in MainWindow.mainWindow.DockingManager.ToolWindows.ToList())
            {
                // The local function captures the loop variable; because Invoke is synchronous,
                // each call sees its own window.
                void Action()
                {
                    if ((currToolWindow.Name == Constants.CASH_ID) || ((currToolWindow.Name == Constants.CASH_ALLCASH_ID) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false)))
                    {
                        EnableHeaderAndPBForNormalReport(currToolWindow, true);
                    }
                    else if ((Constants.IsNewFOReport) && ((currToolWindow.Name == Constants.DERIVATIVES_ID) || ((currToolWindow.Name == Constants.DERIVATIVES_ALL) && (Global.UserSettings.Reference.ShowSeparateReportsWnd == false))))
                    {
                        EnableHeaderAndPBForAdvanceReport(currToolWindow);
                    }
                }
                try
                {
                    Dispatcher dispatcher = MainWindow.mainWindow.Dispatcher;
                    object o = dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(Action));
                }
                catch (Exception generalException)
                {
                    ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
                }
            }
        }

        #region Web methods

        /// <summary>
        /// Dealers resolve the customer locally first and ask the web service only when no local
        /// record is found; clients always go to the web service.
        /// </summary>
        private void GetCustomerInformationFromWeb()
        {
            try
            {
                if (ReportData.AppLoginType == Constants.User.DEALER)
                {
                    // The dealer window is created on demand so the customer can be selected in
                    // it.
                    if (LoginWindow == null)
                    {
                        DealerWindowDelegate();
                    }
                    CustomerInformation _custInfoObj = LoginViewModel.Instance.FndCustomerInfo(CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode));
                    // Set before the lookup result is checked, so it is true for both the found
                    // and the not-found paths.
                    Constants.IsFrmCustDnt = true;

                    if (_custInfoObj != null)
                    {
                        if (LoginWindow != null)
                        {
                            MainWindow.mainWindow.IsFromInsideRptSelection = true;
                            LoginDealerWindow.SelectCustomer(TradeTigerClient.Reference.TradingServerExchanges.GenTradeExchange, _custInfoObj);
                            // Clearing this marks that no web lookup is pending; the else branch
                            // stores the code so the web response can be matched to the client.
                            ReportData.LastCustomerSelectionClient = string.Empty;
                        }
                    }
                    else
                    {
                        ReportData.LastCustomerSelectionClient = CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode);

                        // LoginWindow is used here without a null check, unlike the branch above;
                        // if it is null the exception is caught and logged below.
                        string strResponse = LoginWindow.GetCustomerInformationFromWeb(CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode));

                        MainWindow.mainWindow.IsFromInsideRptSelection = true;
                        CustomerInfoLoader.LoadCustomerInformationFromWeb(strResponse, false);
                        LogMessage(Constrcutor.StringMessage(Constants.GETTING_CUST_TV_FNTIY, CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode)));
                    }
                }
                else if (ReportData.AppLoginType == Constants.User.CLIENT)
                {
                    ReportData.LastCustomerSelectionClient = CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode);
                    string strResponse = TradeTigerClient.Reference.LoginWindow.GetCustomerInformationFromWeb(CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode));

                    TradeTigerClient.Reference.CustomerInfoLoader.LoadCustomerInformationFromWeb(strResponse, false);
                    LogMessage(Constrcutor.StringMessage(Constants.GETTING_CUST_TV_FNTIY, CommonFunctions.Instance.GetPBClientCode(ReportData.PBClientCode)));
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.Message + "-" + generalException.StackTrace);
            }

        }

        #endregion

        /// <summary>
        /// Resets the popup before feeding the new price, so the rule scan starts from a cleared
        /// popup.
        /// </summary>
        private void Dp_RescanIgniteRuleScan(int iTradingSymbol, double dLtp)
        {
            RestIgnitePopUp();
            ignitePopupDistributor.UpdateFeed(iTradingSymbol, dLtp);
        }

        private void MD()
        {
            try
            {
                // The three holding requests are sent one after another on the calling thread with
                // short sleeps between them, so this blocks the caller for about 250 ms in total
                // (100 + 100 + 50).
                SendLoginRequest(Constants.TradeRequestTranCode.EQUITY_DP_HOLDING_BY_DP);
                Thread.Sleep(100);

                SendLoginRequest(Constants.TradeRequestTranCode.EQUITY_DP_HOLDING_BY_BANKERS);
                Thread.Sleep(100);

                SendLoginRequest(Constants.TradeRequestTranCode.EQUITY_DP_EMF_DETAILS);
                Thread.Sleep(50);
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.ToString());
            }
        }


        private void RescanIgnite(int iTradingSymbol, double dLtp)
        {
            RescanIgniteRules(iTradingSymbol, dLtp);
        }

        void RequestBranchUserList(object requestObj)
        {
            try
            {
                // Rate limit: a new admin list request is sent only once the exchange clock is
                // more than 30 seconds past the last accepted request; dt is reset only on a sent
                // request, so refused clicks do not extend the wait.
                if (Constants.ExchangeTime > dt.AddSeconds(30))
                {
                    oAdminList = TradeTigerClient.Reference.SourceDataBase.GetAdminList();
                    InvokeRequested(Constants.TradeRequestTranCode.ADMIN_USER_LIST);
                    // Stamp the time after the request is queued; if GetAdminList or
                    // InvokeRequested throws, dt stays unchanged and the next click is not
                    // blocked.
                    dt = Constants.ExchangeTime;
                }
                else
                {
                    // The remaining wait is measured against the local clock (DateTime.Now), while
                    // the gate above uses Constants.ExchangeTime, so the figure shown can differ
                    // from the real wait. Only the seconds component of the TimeSpan is shown, not
                    // the total.
                    string message = "Administration user list has been requested already." + Environment.NewLine + "You will able to request again at " + dt.AddSeconds(30).Subtract(DateTime.Now).Seconds + " seconds.";
                    CustomMessageBox.CustomMessageBox.Show(message, "Request Admin User List", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                }
            }
            catch (Exception generalException)
            {
                ExceptionUtility.Instance.LogServiceException(generalException.ToString());
            }
        }
    }
}
