/*
 * Reacts to exchange and customer events by updating the main window: the licence-validity text
 * and client-visibility controls, the window headers and report panes when the selected customer
 * changes, and a one-time risk notice for NRI traders. UpdateSelectedCustomerInfo turns an admin's
 * selected user into a CustomerInformation and hands it to UpdateCustomerInfo, which does all the
 * UI work. Work is pushed to the UI thread through the main window's Dispatcher, mostly with
 * blocking Invoke calls plus one queued BeginInvoke for the report panes. Static state in
 * Constants and MainWindow.Reference is read and written throughout. The two Write methods build
 * an open-order request header and send it through the exchange handler.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger
{
    public partial class GETExchange : TraderLibrary.TradeExchange
    {
        #region IExchangeEvents Members

        /// <summary>
        /// Fills the exchange-time text block from the first login record and sets the
        /// inactive-clients checkbox from whether the licence has expired on the exchange's current
        /// date. Any exception is logged as a warning and swallowed.
        /// </summary>
        private void UpdateExchangeTime()
        {
            try
            {
                var tbExchangeTime = MainWindow.Reference.txtExchangeTime;
                // A negative remaining-day count is shown as 0, so a value of -3 displays "Days
                // Left : 0 / <validity>".
                int daysRemaining = Constants.IgniteLoginData[0].DaysRemaining >= 0 ? Constants.IgniteLoginData[0].DaysRemaining : 0;
                tbExchangeTime.Text = string.Concat(new string[]
                {
                    "Days Left : ",
                    Environment.NewLine,
                    daysRemaining.ToString(),
                    " / ",
                    Constants.IgniteLoginData[0].ValidityDays.ToString(),
                    Environment.NewLine,
                    "Valid Till : ",
                    Utility.ToDateTime(Constants.IgniteLoginData[0].ExpiryDate).ToString("dd-MMM-yyyy")
                });

                int ExpiryDate = Constants.IgniteLoginData[0].ExpiryDate;
                string year = Constants.ExchangeTime.Year.ToString();
                string month = Constants.ExchangeTime.Month.ToString("D2");
                // Builds an integer from the year, two-digit month and two-digit day of
                // Constants.ExchangeTime, so numeric order matches calendar order. Without the
                // "D2" padding, month 3 would give a shorter number that compares below month 10.
                // ExpiryDate is compared against it as a plain integer.
                int ServerTime = Utility.ToInt(string.Concat(year, month, Constants.ExchangeTime.Day.ToString("D2")));

                // Expired licences uncheck the box. Otherwise the box is checked, the show-all
                // menu is made visible and controlled-trade rights are granted. This method never
                // sets that flag back to false.
                if (ExpiryDate < ServerTime)
                {
                    MainWindow.Reference.cbShowInactiveClients.IsChecked = false;
                }
                else
                {
                    MainWindow.Reference.cbShowInactiveClients.IsChecked = true;

                    if (MainWindow.Reference.mnuShowAllClients.Visibility == Visibility.Collapsed)
                    {
                        MainWindow.Reference.mnuShowAllClients.Visibility = Visibility.Visible;
                    }

                    Constants.IsControlledTradesRights = true;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.GetLogger().Warn("GETExchange::Error :: " + ex.Message + Constants.NEW_LINE_SEPARATER + ex.StackTrace);
            }
        }

        /// <summary>
        /// Refreshes every customer-dependent view for the given customer: the Greeks window,
        /// option windows, headers, cash and F&amp;O reports and the broadcast balance
        /// confirmation. Exceptions are logged and swallowed, so callers never see a failure.
        /// </summary>
        public void UpdateCustomerInfo(CustomerInformation customerInfo)
        {
            try
            {
                if (Globals.GetGreeksMsgWindow() != null)
                    Globals.GetGreeksMsgWindow().SetText(customerInfo);

                MainWindow.Reference.CallGreeksService(true, false);

                // The cash order price tool window is shown unless the caller marked this call as
                // coming from inside report selection. The finally block clears that mark after
                // every call.
                if (!MainWindow.Reference.IsFromInsideRptSelection)
                    MainWindow.Reference.ShowToolWindow("CashOrderPrice", true);

                BroadCastMsgMgr.BroadCastBalanceConfirmation(customerInfo.ToString(), SynchRecords.GetInstance());

                // The header is the customer name formatted as a tab title, then the client-code
                // separator, the customer id and a closing bracket.
                string strHeader = string.Concat(customerInfo.CustomerName.ToTCItemTitle(), Constants.CLIENT_CODE_SEPARATOR, customerInfo.CustId, "]");
                MainWindow.Reference.SetTCHeaderText(strHeader);

                if (Globals.GetOptionChainWindow() != null)
                    Globals.GetOptionChainWindow().SetHeader();

                if (Globals.GetOptionWindow() != null)
                {
                    Globals.GetOptionWindow().SetHeader(customerInfo.CustId);
                }

                // Open cash DP and all-cash report windows are closed rather than refreshed, so
                // they don't keep showing the previous customer's data. Invoke blocks until each
                // close has run on the UI thread.
                if (TradeTigerClient.Reference.CashDPSRRptWindow != null)
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                    {
                        TradeTigerClient.Reference.CashDPSRRptWindow.CloseWindow();
                    }));

                if (TradeTigerClient.Reference.AllCashRptWindow != null)
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                    {
                        TradeTigerClient.Reference.AllCashRptWindow.CloseWindow();
                    }));

                MainWindow.Reference.isLostPbFocusFired = false;
                Constants.IsFrmCustDnt = true;

                // MFAddOrEditScrip runs only on the first call in which the pre-request flag is
                // still false, and the flag is then set so later customer changes skip it.
                if (!Constants.IsMFPreRequestFlag)
                {
                    Constants.IsFrmCustDnt = true;
                    MainWindow.Reference.MFAddOrEditScrip();
                    Constants.IsMFPreRequestFlag = true;
                }

                // Cash and F&O report refreshes, and the net-balance and margin reports, apply
                // only to trader users.
                if (Globals.CurrentUser == Constants.User.Trader)
                {
                    if (MainWindow.Reference.ToolWndCashReport != null)
                        MainWindow.Reference.ToolWndCashReport.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            MainWindow.Reference.ToolWndCashReport.RefreshReport();
                        }));

                    if (Constants.IsNewReport)
                    {
                        MainWindow.Reference.ShowNetBalanceReport();
                        MainWindow.Reference.ShowMarginReport();
                    }
                    if (MainWindow.Reference.ToolWndFNOReport != null)
                        MainWindow.Reference.ToolWndFNOReport.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                        {
                            MainWindow.Reference.ToolWndFNOReport.RefreshReport();
                        }));
                }

                // Queued without waiting, so the method continues while this runs later on the UI
                // thread. If one of the four formatted report windows is active, all formatted
                // reports are refreshed. Otherwise each of those four windows that is docked in
                // the report panel gets its cell alignment and refresh button reset.
                var wnd = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                {
                    if(((MainWindow.Reference.rptContentPanel.ActiveToolWindow == MainWindow.Reference.ToolWndCashReport) || (MainWindow.Reference.rptContentPanel.ActiveToolWindow == MainWindow.Reference.ToolWndCashOrderReport) || (MainWindow.Reference.rptContentPanel.ActiveToolWindow == MainWindow.Reference.ToolWndFNOOrderReport) || (MainWindow.Reference.rptContentPanel.ActiveToolWindow == MainWindow.Reference.ToolWndFNOReport))
                        && MainWindow.Reference.rptContentPanel.ActiveToolWindow != null)
                        MainWindow.Reference.RefreshFormatReports();
                    else
                    {
                        ToolWindow toolWindow = null;
                        // The search over ToolWindows yields null when the window isn't docked in
                        // the panel, and that skips its reset.
                        toolWindow = MainWindow.Reference.rptContentPanel.ToolWindows.Where(i => (i == MainWindow.Reference.ToolWndCashReport))?.FirstOrDefault();
                        if (toolWindow != null)
                        {
                            ((ReportsCtrl.CashReport)toolWindow.Content).CellReportAlign();
                            ((ReportsCtrl.CashReport)toolWindow.Content).ResetRefreshButton();
                        }

                        toolWindow = MainWindow.Reference.rptContentPanel.ToolWindows.Where(i => (i == MainWindow.Reference.ToolWndCashOrderReport))?.FirstOrDefault();
                        if (toolWindow != null)
                        {
                            ((ReportsCtrl.CashReport)toolWindow.Content).CellReportAlign();
                            ((ReportsCtrl.CashReport)toolWindow.Content).ResetRefreshButton();
                        }

                        toolWindow = MainWindow.Reference.rptContentPanel.ToolWindows.Where(i => (i == MainWindow.Reference.ToolWndFNOOrderReport))?.FirstOrDefault();
                        if (toolWindow != null)
                        {
                            ((ReportsCtrl.CashReport)toolWindow.Content).CellReportAlign();
                            ((ReportsCtrl.CashReport)toolWindow.Content).ResetRefreshButton();
                        }
                        toolWindow = MainWindow.Reference.rptContentPanel.ToolWindows.Where(i => (i == MainWindow.Reference.ToolWndFNOReport))?.FirstOrDefault();
                        if (toolWindow != null)
                        {
                            ((ReportsCtrl.CashReport)toolWindow.Content).CellReportAlign();
                            ((ReportsCtrl.CashReport)toolWindow.Content).ResetRefreshButton();
                        }
                    }

                }));

                // Both this call and the BeginInvoke above are queued at Normal priority, and the
                // dispatcher runs items of equal priority in order. So the report work queued
                // above runs before this layout pass.
                MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                {
                    MainWindow.Reference.UpdateLayout();
                }));
            }
            catch (Exception ex)
            {
                Logger.Logger.GetLogger().Warn("GETExchange::Error :: " + ex.Message + Constants.NEW_LINE_SEPARATER + ex.StackTrace);
            }
            finally
            {
                MainWindow.Reference.IsFromInsideRptSelection = false;
            }
        }

        /// <summary>
        /// Admin users only. Copies the selected user's name, client id, account id and plan into a
        /// new CustomerInformation and runs the full customer refresh. Errors raised here, for
        /// example a null selectedUser, go to the general error event instead of the log.
        /// </summary>
        public void UpdateSelectedCustomerInfo(AdminUserInfo selectedUser)
        {
            try
            {
                if (Constants.CurrentUserType != Constants.UserType.AdminUser)
                    return;

                CustomerInformation customerInfo = new CustomerInformation();
                customerInfo.CustomerName = selectedUser.FullName;
                customerInfo.CustId = selectedUser.ClientId;
                customerInfo.AccId = selectedUser.AccountId;
                customerInfo.CmbPlan = selectedUser.CmPlan;
                
                this.UpdateCustomerInfo(customerInfo);
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseErrorEvent(this, err.ToString());
            }
        }

        /// <summary>
        /// Shows the NRI risk-disclosure warning only when all three gates pass: the current user
        /// type is Trader, the app setting is on, and the trader type is NRI. Invoke waits until
        /// the message box call has finished on the UI thread.
        /// </summary>
        public void ShowRiskDisclosure()
        {
            try
            {
                if (Constants.CurrentUserType != Constants.UserType.Trader)
                    return;

                if (!AppSettings.ShowRiskDisclosureOnTradeTiger)
                    return;

                if (Globals.CurrentTraderType == Constants.TradeStatus.NRI)
                    MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(delegate()
                    {
                        // The casts map WPF's MessageBoxButton and MessageBoxImage values onto the
                        // application's own enums by numeric value.
                        Messages.ShowMessageBox(string.Empty, AppResorces.Strings.STR_ShowRiskDisclosureForNRIs, (Constants.MsgBoxButton)MessageBoxButton.OK, (Constants.MsgBoxIcon)MessageBoxImage.Warning);
                    }));
            }
            catch (Exception err)
            {
                GeneralEvents.Reference.RaiseErrorEvent(this, err.ToString());
            }
        }

        #region Suspend Session

        /// <summary>
        /// Builds an open-order request header for the current session and sends it through the
        /// main window's exchange handler. Timestamp and order type go out as empty strings.
        /// </summary>
        private void WriteOpenOrderReport(string ordertype)
        {
            OrderReportHeader ord = new OrderReportHeader();
            ord.SessionID = Constants.SessionID.ToString();

            // The redirection flag and the message length both come from the same literal. The
            // length is passed to Utility.ToString with the "D4" format.
            ord.MessageRedirectionFlag = 1022.ToString();
            ord.MessageLength = Utility.ToString(1022.ToString(), "D4");
            ord.MessageID = Messages.MSGC_ORDEREVENT;
            ord.PacketType = Messages.OPEN_ORDER_REQ;
            ord.OperationType = Messages.OPEN_ORDER_REQ;
            ord.TimeStamp = "";
            ord.OrderType = "";
            var frq = RequestBuffer.CreateFARequest();
            // The header fields are written into the request before the header token is set and
            // the text is sent.
            Messages.WriteValues(frq, ord);
            frq.SetHeader(Messages.GetHeaderToken());
            Globals.GetExchangeHandler(MainWindow.Reference).Send(frq.ToString(), false);
        }

        /// <summary>
        /// Sends the same open-order request as WriteOpenOrderReport, differing only in the literal
        /// used for the redirection flag and message length.
        /// </summary>
        private void WriteGTDOpenOrderReport()
        {
            OrderReportHeader ord = new OrderReportHeader();
            ord.SessionID = Constants.SessionID.ToString();

            ord.MessageRedirectionFlag = 1020.ToString();
            ord.MessageLength = Utility.ToString(1020.ToString(), "D4");
            ord.MessageID = Messages.MSGC_ORDEREVENT;
            ord.PacketType = Messages.OPEN_ORDER_REQ;
            ord.OperationType = Messages.OPEN_ORDER_REQ;
            ord.TimeStamp = "";
            ord.OrderType = "";
            var frq = RequestBuffer.CreateFARequest();
            Messages.WriteValues(frq, ord);
            frq.SetHeader(Messages.GetHeaderToken());
            Globals.GetExchangeHandler(MainWindow.Reference).Send(frq.ToString(), false);
        }
        #endregion

        #endregion
    }
}
