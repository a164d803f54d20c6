/*
 * Click handlers for cancel, cancel-all, order details, trade details, refresh, synchronize,
 * market watch, save and filter, plus the code that sends a detail request and shows its result.
 * Most handlers read the Content of cv, cw, cx or cy and act only for the captions they list. The
 * cancel, cancel-all and order-details handlers, and the trade-book branch of trade details,
 * return early when gvFno has no focused row. A detail request first clears its target table, then
 * SendDetailsRequest builds a header from the focused row and posts it through
 * YBWebServices.YBServer.DefRequest. UpdateOrderDetailReport and UpdateTradeDetailReport may be
 * called from any thread; they move to dq's dispatcher, bind eh to the filled table and show ee
 * with a 70/30 split.
 */
#pragma warning disable 1591

namespace Pelralix.TradeTiger.OrderReport {
    #region Using Directives

    using System;
    using System.Diagnostics;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Markup;
    using System.Windows.Media.Animation;
    using System.Windows.Threading;
    using Pelralix.TradeTiger.Global;

    #endregion

    public partial class FNOReportWindowRep {
        #region Show Report Datagrid Buttons

        /// <summary>
        /// Cancels the focused order through one of two cancel paths, chosen by
        /// Constants.IsNewOrderControl.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            // ee is hidden, dn is set to a near-zero star share and dp to zero pixels before the
            // row check, so this layout reset happens even when the handler then returns.
            ee.Visibility = Visibility.Collapsed;
            dn.Height = new GridLength(0.0001, GridUnitType.Star);
            dp.Height = new GridLength(0, GridUnitType.Pixel);

            // A negative handle or a null row stops here; the older cancel path below passes this
            // handle on, so it must point at a real row.
            if (gvFno.FocusedRowHandle < 0 || gvFno.FocusedRow == null)
                return;

            // Only the "Order Book" caption leads to a cancel; any other content of cv does
            // nothing after the layout reset.
            switch (cv.Content.ToString())
            {
                case "Order Book":
                    // The older overload also takes the focused row handle and false, while the
                    // new one takes only the order type.
                    if (Constants.IsNewOrderControl)
                        BtnCancelClick(OrderType.SingleOrderCancel);
                    else
                        BtnCancelClick(Constants.OrderType.SingleOrderCancel, gvFno.FocusedRowHandle, false);
                    break;
            }
        }

        /// <summary>
        /// Performs the same layout reset and row check as btnCancel_Click, then chooses its action
        /// from cw's content.
        /// </summary>
        private void btnCancelAll_Click(object sender, RoutedEventArgs e)
        {
            ee.Visibility = Visibility.Collapsed;
            dn.Height = new GridLength(0.0001, GridUnitType.Star);
            dp.Height = new GridLength(0, GridUnitType.Pixel);

            if (gvFno.FocusedRowHandle < 0 || gvFno.FocusedRow == null)
                return;

            // "Order Book" cancels all orders through the new or old routine, "Alerts/ GTD OR"
            // goes through a cancel call instead, and any other caption does nothing.
            switch (cw.Content.ToString())
            {
                case "Order Book":
                    if (Constants.IsNewOrderControl)
                        BtnCancelAllClick();
                    else
                        BtnCancelAllClickOld();
                    break;
                case "Alerts/ GTD OR":
                    if (Constants.IsNewOrderControl)
                        BtnCancelClick(OrderInvoke.CancelByOrderComboBox);
                    else
                        BtnCancelClick(Constants.OrderType.CancelAllOrders, gvFno.FocusedRowHandle, false);
                    break;
            }
        }

        /// <summary>
        /// Either requests order details for the focused row or opens trade details, depending on
        /// cx's content and, for trade details, on the segment in dj and the current user type.
        /// </summary>
        private void btnOrderDetails_Click(object sender, RoutedEventArgs e)
        {
            // Each flag is set to false at the start of its own branch, so a segment value that no
            // case lists leaves it false and ends in ShowInvalidExchangeMessage.
            bool isOrderDetailsButtonEnabled, isOrderDetailsTradebookButtonEnabled;

            try
            {
                if ((gvFno.FocusedRowHandle < 0) || (gvFno.FocusedRow == null))
                    return;
                switch (cx.Content.ToString())
                {
                    case "Order Book":
                        // to send Order Detail request

                        eg.Text = "Order Details";
                        ef.Visibility = Visibility.Visible;
                        // Clearing the rows and resetting the received-record count removes
                        // earlier results before the new request goes out; UpdateOrderDetailReport
                        // later binds this same table to eh.
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail.Rows.Clear();
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.totalCrntRecdCountNFOrdDet = 0;
                        SendDetailsRequest("34", "87");
                        break;
                    case "Trade Book":
                        // to send Trade Detail Request

                        if (Constants.IsNewOrderControl)
                        {
                            // With the new order control, the four F&O segment values get a
                            // warning, and every other value opens the new trade-details view;
                            // this branch breaks out before the per-user switch below.
                            switch (dj.SelectedValue.ToString())
                            {
                                case "NSE FNO":
                                case "BSE FNO":
                                case "NCDEX FNO":
                                case "MCX FNO":
                                    CustomMessageBox.CustomMessageBox.Show("Invalid Exchange",
                                                                           "Trade Detail option is not available on F&O"
                                                                               + " Segment so please select other Segment.",
                                                                           CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                           CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                    return;
                            }
                            OpenNewTradeDetails();
                            break;
                        }

                        // Default users get nothing, Basic users always get the invalid-exchange
                        // message, and Retail and Dealer users go through a per-segment check.
                        switch (Constants.CurrentUser)
                        {
                            case Constants.User.Default:
                                break;

                            case Constants.User.Retail:
                                isOrderDetailsButtonEnabled = false;
                                switch (dj.SelectedValue.ToString())
                                {
                                    case "NSE FNO":
                                    case "BSE FNO":
                                    case "NCDEX FNO":
                                    case "MCX FNO":
                                        CustomMessageBox.CustomMessageBox.Show("Invalid Exchange",
                                                                               "Trade Detail option is not available on F&O"
                                                                                   + " Segment so please select other Segment.",
                                                                               CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                               CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                        return;
                                    case "Segment 5":
                                        // For Retail users the exchange flag alone decides; for
                                        // example "Segment 9" and "Segment 10" both use
                                        // IsExchangeDEnabled.
                                        isOrderDetailsButtonEnabled = Constants.IsExchangeAEnabled;
                                        break;
                                    case "Segment 6":
                                        isOrderDetailsButtonEnabled = Constants.IsExchangeBEnabled;
                                        break;
                                    case "Segment 7":
                                    case "Segment 8":
                                        isOrderDetailsButtonEnabled = Constants.IsExchangeCEnabled;
                                        break;
                                    case "Segment 9":
                                    case "Segment 10":
                                        isOrderDetailsButtonEnabled = Constants.IsExchangeDEnabled;
                                        break;
                                    case "Segment 11":
                                        isOrderDetailsButtonEnabled = Constants.IsExchangeEEnabled;
                                        break;
                                }
                                if (isOrderDetailsButtonEnabled)
                                {
                                    OpenFNOTradeOrderDetails(dj.SelectedValue.ToString());
                                }
                                else
                                {
                                    ShowInvalidExchangeMessage();
                                }
                                break;

                            case Constants.User.Dealer:
                                isOrderDetailsTradebookButtonEnabled = false;
                                switch (dj.SelectedValue.ToString())
                                {
                                    case "NSE FNO":
                                    case "BSE FNO":
                                    case "NCDEX FNO":
                                    case "MCX FNO":
                                        CustomMessageBox.CustomMessageBox.Show("Invalid Exchange",
                                                                               "Trade Detail option is not available on F&O"
                                                                                   + " Segment so please select other Segment.",
                                                                               CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                               CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                                        return;
                                    case "Segment 5":
                                        // Dealers also need IsAdvanceOrderEnabled for Segment 5
                                        // and for Segments 7 and 8, while 6, 9, 10 and 11 depend
                                        // only on their exchange flag; for example a dealer on
                                        // Segment 7 with IsExchangeCEnabled true but advance
                                        // orders off gets the invalid-exchange message.
                                        isOrderDetailsTradebookButtonEnabled = Constants.IsExchangeAEnabled && Constants.UserSettings.IsAdvanceOrderEnabled;
                                        break;
                                    case "Segment 6":
                                        isOrderDetailsTradebookButtonEnabled = Constants.IsExchangeBEnabled;
                                        break;
                                    case "Segment 7":
                                    case "Segment 8":
                                        isOrderDetailsTradebookButtonEnabled = Constants.IsExchangeCEnabled && Constants.UserSettings.IsAdvanceOrderEnabled;
                                        break;
                                    case "Segment 9":
                                    case "Segment 10":
                                        isOrderDetailsTradebookButtonEnabled = Constants.IsExchangeDEnabled;
                                        break;
                                    case "Segment 11":
                                        isOrderDetailsTradebookButtonEnabled = Constants.IsExchangeEEnabled;
                                        break;
                                }
                                if (isOrderDetailsTradebookButtonEnabled)
                                {
                                    OpenFNOTradeOrderDetails(dj.SelectedValue.ToString());
                                }
                                else
                                {
                                    ShowInvalidExchangeMessage();
                                }
                                break;

                            case Constants.User.Basic:
                                ShowInvalidExchangeMessage();
                                break;
                        }
                        break;
                }
            }
            catch (Exception le)
            {
                // Exceptions are logged through the shared error handler with their message and
                // stack trace and are not rethrown.
                GeneralEvents.Reference.ErrorHandler(string.Concat("[FNOReportWindow.xaml.cs : UpdateOrderDetailReport() ] >  ", le.Message, " , StackTrace > ", le.StackTrace));
            }
        }

        /// <summary>
        /// Handles trade details for the trade book, or re-targets the cash pane or the report
        /// selection for alerts, depending on cy's content.
        /// </summary>
        private void btnTradeDetails_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only the "Trade Book" branch requires a focused row; the alerts branch works
                // without one.
                switch (cy.Content.ToString())
                {
                    case "Trade Book":
                        if (gvFno.FocusedRowHandle < 0 || gvFno.FocusedRow == null)
                            return;

                        ee.Visibility = Visibility.Collapsed;
                        dn.Height = new GridLength(0.0001, GridUnitType.Star);
                        dp.Height = new GridLength(0, GridUnitType.Pixel);
                        // eh is detached and refreshed so it stops showing the previous detail
                        // table while the new request is pending.
                        eh.DataContext = null;
                        eh.RefreshData();

                        string strExch = dq.GetCellValue(gvFno.FocusedRowHandle, "COL_Exchange_Key_EX").ToString().Trim();
                        // When the exchange key of the focused row trims to "NSE" or "BSE", a
                        // warning is shown, focus returns to gvFno and no request is sent.
                        if (strExch.Trim() == "NSE" || strExch.Trim() == "BSE")
                        {
                            CustomMessageBox.CustomMessageBox.Show(string.Concat(dq.GetCellValue(gvFno.FocusedRowHandle, "COL_Exchange_Key_EX").ToString(), " F&O trading is not activated"), "Please enable NSE F&O from Setting", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                                                                   CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                            gvFno.Focus();
                            return;
                        }

                        eg.Text = "Trade Details";
                        ef.Visibility = Visibility.Visible;
                        // The trade-detail table and its count are reset, then the same
                        // SendDetailsRequest call used for order details is made;
                        // UpdateTradeDetailReport binds this table to eh.
                        YBWebServices.YBServer.oDerTradeDetails.dtNFTradeDetail.Rows.Clear();
                        YBWebServices.YBServer.oDerTradeDetails.totalCrntRecdCountNFTradeDet = 0;
                        SendDetailsRequest("34", "87");
                        break;

                    case "Alerts/ GTD OR":
                        // This switch reads dj.Text rather than SelectedValue; one group prepares
                        // the cash pane, and the other two set co and reload.
                        switch (dj.Text.Trim())
                        {
                            case "Segment 5":
                            case "NCDEX FNO":
                            case "Segment 6":
                                ReportData.LastCashRequestID = string.Empty;
                                string uniqueId1 = dg.SelectedItem == null ? string.Empty : dg.SelectedItem.ToString();
                                // ParticipantCode becomes the selected dg item only for a dealer
                                // with advance orders enabled; in every other case the session
                                // value is set to null.
                                string strParticipantCode = (Constants.CurrentUser == Constants.User.Dealer && Constants.UserSettings.IsAdvanceOrderEnabled) ? uniqueId1 : null;
                                YBWebServices.YBServer.SetSessionValue("ParticipantCode", strParticipantCode);

                                // Dealer logins with advance orders only copy dg's text into the
                                // cash pane's account box and skip the customer ID below.
                                if (Constants.UserSettings.IsAdvanceOrderEnabled && Constants.IsDealerLogin)
                                {
                                    CashPaneSingleton.GetCashPaneObj().cbAccount.Text = dg.Text;
                                    break;
                                }

                                // Only Basic and Dealer users go on to set the customer ID; Retail
                                // and Default users leave the cash pane as it is.
                                if (Constants.CurrentUser != Constants.User.Basic && Constants.CurrentUser != Constants.User.Dealer)
                                    break;

                                CashReportWindowRep cashReport = CashPaneSingleton.GetCashPaneObj();
                                // The ID has the shape "CASH:login,member,branch|client|domain";
                                // for example, LoginId "L1", MemberCode "M", BranchCode "B",
                                // ClientCode "C" and DomainName "D" give "CASH:L1,M,B|C|D".
                                cashReport.customerId = string.Concat(new string[]
                                {
                                    "CASH:", Constants.LoginId, ",", Constants.MemberCode, ",", Constants.BranchCode,
                                    "|", Constants.ClientCode, "|", Constants.DomainName
                                });
                                break;

                            case "BSE FNO":
                            case "Segment 7":
                            case "Segment 8":
                                // Both remaining groups set co's SelectedValue and then call
                                // ReloadReport with this and two nulls, the same call that
                                // btnSynchronize_Click makes.
                                co.SelectedValue = "Equity Report";
                                ReloadReport(this, null, null);
                                break;

                            case "Segment 9":
                            case "Segment 11":
                            case "MCX FNO":
                                co.SelectedValue = "Derivative Report";
                                ReloadReport(this, null, null);
                                break;
                        }
                        break;
                }
            }
            catch (Exception le)
            {
                GeneralEvents.Reference.ErrorHandler(string.Concat("[FNOReportWindow.xaml.cs : UpdateTradeDetailReport() ] >  ", le.Message, " , StackTrace > ", le.StackTrace));
            }
        }

        private void WebRefresh()
        {
            // Sends the order book message with the same "87" function argument that the detail
            // requests use.
            SendOrderBookMsg("2390", "87");
        }
        private void btnSynchronize_Click(object sender, RoutedEventArgs e)
        {
            ReloadReport(this, null, null);
        }
        private void btnMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            ReadSelectedStrip();
        }
        private void btnSaveReport_Click(object sender, RoutedEventArgs e)
        {
            exceldisplayControl(this, null, null);
        }

        private void btnFilter_Click(object sender, RoutedEventArgs e)
        {
            // Passes co's current text to SystemButtonSettings.
            SystemButtonSettings(this, co.Text);
        }
        #endregion
        #region FunctionForOrderTradeDetailRequest

        /// <summary>
        /// Builds and sends one detail request for the focused gvFno row. It fills the shared
        /// header object, copies it into a DynaPreRequestHeader with the given response format,
        /// takes the row's COL_Key as the exchange and COL_OrderNo_X as the order number,
        /// serializes the result into bm and posts it. The cell reads use FocusedRowHandle
        /// directly, so callers must first check that a row is focused, as both detail handlers do.
        /// </summary>
        private void SendDetailsRequest(string responseFormat, string func)
        {
            try
            {
                OrderReportHeader header = OrderReportHeaderObj.GetHeaderObj();

                header.GetSetSessionInfo = Constants.SessionID.ToString();
                int cmdId = 1880;
                header.GetSetCmdId = cmdId.ToString();
                // The user ID is built from GetSetUserName while it still holds its earlier value,
                // so "ABC" becomes "ABC0"; if the name were cleared first, the ID would be just
                // "0".
                header.GetSetUserID = string.Concat(header.GetSetUserName, "0");
                header.GetSetUserType = "87";
                header.GetSetBizApplicationID = "16";
                header.GetSetVersion = "16";
                header.GetSetUserName = string.Empty;
                header.GetSetSeqID = "0";

                DynaPreRequestHeader oHeader = Serialization.OPreReqHeader();
                Serialization.SetHeader(oHeader, header);
                Serialization.SetManualClientId(oHeader, string.Empty);
                Serialization.SetRequestId(oHeader, string.Empty);
                Serialization.SetUserID(oHeader, GetUserName());
                Serialization.SetSourceIp(oHeader, string.Empty);
                Serialization.SetSourceId(oHeader, string.Empty);
                Serialization.SetResponseFormat(oHeader, responseFormat);
                Serialization.SetExchange(oHeader, dq.GetCellValue(gvFno.FocusedRowHandle, "COL_Key").ToString());
                Serialization.SetOrderNumber(oHeader, dq.GetCellValue(gvFno.FocusedRowHandle, "COL_OrderNo_X").ToString());
                // The header's request ID is stored as LastNseFnoRequestID and registered with
                // Converter.UserInputs under func before the request is posted.
                ReportData.LastNseFnoRequestID = Serialization.GetRequestId(header);
                Converter.UserInputs(YBWebServices.YBServer.oReqId, Serialization.GetRequestId(header), func);
                bm = Serialization.DynPreReqHeaderToString(oHeader);

                YBWebServices.YBServer.DefRequest(bm);
            }
            catch (Exception e)
            {
                // Only the exception message is logged, without a stack trace, and the request may
                // not have been sent.
                GeneralEvents.Reference.ErrorHandler(e.Message);
            }

        }
        #endregion


        #region UpdatingGridForStripWatch

        /// <summary>
        /// Can be called from any thread; off the UI thread it re-invokes itself synchronously on
        /// dq's dispatcher, so the binding and layout changes always run on the dispatcher thread.
        /// </summary>
        public void UpdateOrderDetailReport()
        {
            try
            {
                if (dq.Dispatcher.Thread != Thread.CurrentThread)
                {
                    dq.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)(() => UpdateOrderDetailReport()));
                }
                else
                {
                    // eh is bound to the order-detail table, and ee is shown with dn and dp at 70
                    // and 30 star shares, which is 70% and 30% of the space they share; the cancel
                    // handlers undo this layout.
                    eh.DataContext = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oDerOrderDetails.dtNFOrderDetail;
                    eh.RefreshData();
                    ee.Visibility = Visibility.Visible;
                    dn.Height = new GridLength(70, GridUnitType.Star);
                    dp.Height = new GridLength(30, GridUnitType.Star);
                }
            }
            catch (Exception le)
            {
                GeneralEvents.Reference.ErrorHandler(le.ToString());
            }
        }

        /// <summary>
        /// Uses the same dispatcher pattern and layout as UpdateOrderDetailReport, but binds the
        /// trade-detail table held on YBWebServices.YBServer.
        /// </summary>
        public void UpdateTradeDetailReport()
        {
            try
            {
                if (dq.Dispatcher.Thread != Thread.CurrentThread)
                {
                    dq.Dispatcher.Invoke(DispatcherPriority.Normal,
                                         (ThreadStart)(() => UpdateTradeDetailReport()));
                }
                else
                {
                    eh.DataContext = YBWebServices.YBServer.oDerTradeDetails.dtNFTradeDetail;
                    eh.RefreshData();
                    ee.Visibility = Visibility.Visible;
                    dn.Height = new GridLength(70, GridUnitType.Star);
                    dp.Height = new GridLength(30, GridUnitType.Star);
                }
            }
            catch (Exception le)
            {
                GeneralEvents.Reference.ErrorHandler(le.ToString());
            }
        }
        #endregion
    }

}

#pragma warning restore 1591
