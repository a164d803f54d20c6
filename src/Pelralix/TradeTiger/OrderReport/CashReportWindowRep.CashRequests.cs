/*
 * Builds the cash report grid's right-click menu for each request type, sends five kinds of report
 * requests, and gathers grid rows for bulk cancel, bulk execute and single cancel. The menu
 * handler keys everything off cmbCashRequestType.SelectedIndex and changes the same shared buttons
 * on each opening, so a value one case leaves alone keeps what an earlier opening set. Each
 * request builder fills an OrderReportHeader, wraps it in a request object, records the RequestID
 * in ReportData.LastCashRequestID and, when a handler is attached, passes the object's string form
 * to OnOrderReportRequest with its own tran code. Four of the builders also clear the list for
 * their report and store their code in the shared strSessionID and strRequestId fields. The bulk
 * actions walk the grid rows, turn each eligible row into an OrderInfo through GetOrderInfo or
 * GetOrderInfoForGrid, and pass the batch to OnCancelAllOrder with either the Cancel or the
 * Execute order type.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindowRep : UserControl
    {
        /// <summary>
        /// Reconfigures the context menu each time it opens, with cmbCashRequestType.SelectedIndex
        /// as the only selector. Only properties assigned in the matched case change; anything a
        /// case leaves alone keeps the value from whichever case ran last. A SelectedIndex of -1 or
        /// above 8 matches no case, so only the two defaults below apply. An exception is logged,
        /// and e is never marked handled, so the opening itself is not stopped here.
        /// </summary>
        private void gvCash_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                #region "  Right Click Menu "

                // These defaults run on every opening before the switch. The market button gets
                // the plain Modify label and the cancel button is hidden. Cases 4 to 8 skip the
                // label logic and so show plain Modify, and only case 3 can bring the cancel
                // button back.
                btnModifyMarket.Content = Constants.ReportHeader_Modify;
                btnCancelReport.IsVisible = false;

                switch (cmbCashRequestType.SelectedIndex)
                {
                    case 0:
                        // The ModifyDynaPre label needs three things to hold: the session-password
                        // check in ReportData returns true, the logged-in trader has DynamicRep
                        // set, and the user type is Trader. If any of these is false, the plain
                        // Modify label is used. The same nested check repeats in cases 1 to 3.
                        if (ReportData.AllowUserToShowPreDynaRepSessionPwdValidationWindow())
                        {
                            if (Constants.LoggedInTrader.DynamicRep && UserInfo.UserType == Constants.UserType.Trader)
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_ModifyDynaPre;
                            }
                            else
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_Modify;
                            }
                        }
                        else
                        {
                            btnModifyMarket.Content = Constants.ReportHeader_Modify;
                        }

                        // Case 0 labels the three action buttons as modify order with Alt+M,
                        // modify limit with Alt+C and modify stop loss with Alt+N. The gesture
                        // text comes from ReportData.GetKeyGestureText.
                        btnExecuteReport.Content = Constants.ReportHeader_ModifyOrder;
                        btnExecuteReport.InputGestureText = ReportData.GetKeyGestureText(Key.M, ModifierKeys.Alt);

                        btnModifyLimit.Content = Constants.ReportHeader_ModifyLimit;
                        btnModifyLimit.InputGestureText = ReportData.GetKeyGestureText(Key.C, ModifierKeys.Alt);

                        btnModifyStopLoss.Content = Constants.ReportHeader_ModifyStopLoss;
                        btnModifyStopLoss.InputGestureText = ReportData.GetKeyGestureText(Key.N, ModifierKeys.Alt);

                        btnExecuteReport.IsVisible = true;
                        btnModifyLimit.IsVisible = true;
                        btnModifyLimit.IsEnabled = true;
                        btnModifyStopLoss.IsVisible = true;
                        // mnuExecute is shown here, but its Content is not assigned in this case,
                        // so it keeps the TradeConfirmation text if case 1 or case 3 ran on an
                        // earlier opening.
                        mnuExecute.IsVisible = true;
                        mnuExecuteTransaction.IsVisible = true;
                        mnuExecuteConfirmation.IsVisible = true;
                        mnuOpenPriceHistory.IsVisible = true;

                        break;

                    case 1:
                        if (ReportData.AllowUserToShowPreDynaRepSessionPwdValidationWindow())
                        {
                            if (Constants.LoggedInTrader.DynamicRep && UserInfo.UserType == Constants.UserType.Trader)
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_ModifyDynaPre;
                            }
                            else
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_Modify;
                            }
                        }
                        else
                        {
                            btnModifyMarket.Content = Constants.ReportHeader_Modify;
                        }

                        // Case 1 relabels the execute button as Add with Alt+A and the stop-loss
                        // button as modify stop quantity with Alt+Q. Modify limit keeps its label
                        // but its gesture text becomes Alt+S.
                        btnExecuteReport.Content = Constants.ReportHeader_Add;
                        btnExecuteReport.InputGestureText = ReportData.GetKeyGestureText(Key.A, ModifierKeys.Alt);

                        btnModifyLimit.Content = Constants.ReportHeader_ModifyLimit;
                        btnModifyLimit.InputGestureText = ReportData.GetKeyGestureText(Key.S, ModifierKeys.Alt);

                        btnModifyStopLoss.Content = Constants.ReportHeader_ModifyStopQuantity;
                        btnModifyStopLoss.InputGestureText = ReportData.GetKeyGestureText(Key.Q, ModifierKeys.Alt);

                        btnExecuteReport.IsVisible = true;
                        btnExecuteReport.IsEnabled = true;
                        btnModifyLimit.IsVisible = true;
                        btnModifyLimit.IsEnabled = true;
                        btnModifyStopLoss.IsVisible = true;
                        mnuExecute.IsVisible = true;
                        // Cases 1 and 3 are the only places that set mnuExecute.Content. Here the
                        // transaction item is hidden while the confirmation item stays visible.
                        mnuExecute.Content = Constants.ReportHeader_TradeConfirmation;
                        mnuExecuteTransaction.IsVisible = false;
                        mnuExecuteConfirmation.IsVisible = true;
                        mnuOpenPriceHistory.IsVisible = true;

                        break;

                    case 2:
                        if (ReportData.AllowUserToShowPreDynaRepSessionPwdValidationWindow())
                        {
                            if (Constants.LoggedInTrader.DynamicRep && UserInfo.UserType == Constants.UserType.Trader)
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_ModifyDynaPre;
                            }
                            else
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_Modify;
                            }
                        }
                        else
                        {
                            btnModifyMarket.Content = Constants.ReportHeader_Modify;
                        }

                        // Case 2 labels the execute button Execute with Alt+E and disables modify
                        // limit without touching its IsVisible, so it stays as an earlier case
                        // left it. Stop loss, the three execute menu items and price history are
                        // all hidden.
                        btnExecuteReport.IsVisible = true;
                        btnExecuteReport.Content = Constants.ReportHeader_Execute;
                        btnExecuteReport.InputGestureText = ReportData.GetKeyGestureText(Key.E, ModifierKeys.Alt);
                        btnModifyLimit.IsEnabled = false;
                        btnModifyStopLoss.IsVisible = false;
                        mnuExecute.IsVisible = false;
                        mnuExecuteTransaction.IsVisible = false;
                        mnuExecuteConfirmation.IsVisible = false;
                        mnuOpenPriceHistory.IsVisible = false;

                        break;

                    case 3:
                        if (ReportData.AllowUserToShowPreDynaRepSessionPwdValidationWindow())
                        {
                            if (Constants.LoggedInTrader.DynamicRep && UserInfo.UserType == Constants.UserType.Trader)
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_ModifyDynaPre;
                            }
                            else
                            {
                                btnModifyMarket.Content = Constants.ReportHeader_Modify;
                            }
                        }
                        else
                        {
                            btnModifyMarket.Content = Constants.ReportHeader_Modify;
                        }

                        btnExecuteReport.IsVisible = true;
                        // Case 3 turns the execute button into Square Off with Alt+S. This is the
                        // same gesture text that case 1 gives to modify limit.
                        btnExecuteReport.Content = Constants.ReportHeader_SquareOff;
                        btnExecuteReport.InputGestureText = ReportData.GetKeyGestureText(Key.S, ModifierKeys.Alt);
                        btnExecuteReport.IsEnabled = true;
                        btnModifyLimit.IsEnabled = false;
                        btnModifyStopLoss.IsVisible = false;
                        mnuExecute.IsVisible = true;
                        mnuExecute.Content = Constants.ReportHeader_TradeConfirmation;
                        mnuExecuteTransaction.IsVisible = false;
                        mnuExecuteConfirmation.IsVisible = true;
                        mnuOpenPriceHistory.IsVisible = true;

                        // Only the Admin user id gets the cancel button back after the reset at
                        // the top hid it. For every other user, and in every other case, it stays
                        // hidden.
                        if (UserInfo.UserId == Constants.User.Admin)
                        {
                            btnCancelReport.IsVisible = true;
                        }

                        break;

                    case 4:
                    case 7:
                    case 8:
                        // Indexes 4, 7 and 8 share one body. None of them assigns labels, so the
                        // market button shows the default Modify label and the execute button
                        // keeps whatever label and gesture text it last had.
                        btnExecuteReport.IsVisible = true;
                        btnModifyLimit.IsEnabled = false;
                        btnModifyStopLoss.IsVisible = false;
                        mnuExecute.IsVisible = false;
                        mnuExecuteTransaction.IsVisible = false;
                        mnuExecuteConfirmation.IsVisible = false;
                        mnuOpenPriceHistory.IsVisible = false;

                        break;

                    case 5:
                        // Index 5 is the only case that hides the execute button, so the menu
                        // offers no execute action for that request type.
                        btnExecuteReport.IsVisible = false;
                        btnModifyLimit.IsEnabled = false;
                        btnModifyStopLoss.IsVisible = false;
                        mnuExecute.IsVisible = false;
                        mnuExecuteTransaction.IsVisible = false;
                        mnuExecuteConfirmation.IsVisible = false;
                        mnuOpenPriceHistory.IsVisible = false;

                        break;

                    // Index 6 keeps the execute button visible and hides the price history item.
                    case 6:
                        btnExecuteReport.IsVisible = true;
                        btnModifyLimit.IsEnabled = false;
                        btnModifyStopLoss.IsVisible = false;
                        mnuExecute.IsVisible = false;
                        mnuExecuteTransaction.IsVisible = false;
                        mnuExecuteConfirmation.IsVisible = false;
                        mnuOpenPriceHistory.IsVisible = false;

                        break;
                }

                #endregion "  Right Click Menu "
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error while open cash report context menu" + Convert.ToString(error));
            }
        }

        /// <summary>
        /// Sends one request with the fixed code 1880, carrying reqType in Field7, and records
        /// requestKey in Globals.Instance.oReqId under the RequestID. The RequestID is built from
        /// constants only, so every call produces the same ID and overwrites the previous oReqId
        /// entry. Unlike the other builders, this method clears no list and leaves strSessionID and
        /// strRequestId untouched.
        /// </summary>
        private void CashReport(string reqType, string requestKey)
        {
            try
            {
                #region "  Assigning Header Values "

                OrderReportHeader objOrderReportHeader = ReportMessages.GetOrderReportHeaderObject();
                objOrderReportHeader.FrontEndUserid = Constants.SessionID.ToString();
                // The code is used twice: as the TranCode, and with Constants.STRING_VALUE_0
                // appended as the RequestID. For example, the ID is "1880" followed by that
                // constant's text.
                int tranCode = 1880;
                objOrderReportHeader.TranCode = tranCode.ToString();
                objOrderReportHeader.RequestID = tranCode.ToString() + Constants.STRING_VALUE_0;
                // The length fields get the same fixed values in all five builders in this file.
                objOrderReportHeader.OutBoundMessageLength = "##########";
                objOrderReportHeader.InBoundMessageLength = "0000000000";
                objOrderReportHeader.InLogMessageLength = "0000000000";
                objOrderReportHeader.OutLogMessageLength = "";

                objOrderReportHeader.ReservedField = Constants.STRING_VALUE_0;

                #endregion "  Assigning Header Values "

                DynaPreRequestHeader request = ReportMessages.GetDynaPreRequestObject();
                request.ClientOrderRepRequest = objOrderReportHeader;
                request.Buffer = string.Empty;
                request.ErrorMessage = string.Empty;

                // If LoginIPAddress is empty or whitespace, request.IPAddress is left as
                // ReportMessages.GetDynaPreRequestObject returned it and an error box is shown.
                if (!string.IsNullOrWhiteSpace(Constants.LoginIPAddress))
                {
                    request.IPAddress = Constants.LoginIPAddress;
                }
                else
                {
                    PromptMessage.ShowMessage(Constants.ERR_COMPUTER_ADDRESS, Constants.ERR_COMPUTER_ADDRESS_DESC, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                }

                request.ThreadID = string.Empty;
                request.Symbol = string.Empty;
                request.Field7 = reqType;

                // The map key is the RequestID and the value is the caller's requestKey. Because
                // the ID never changes, this method keeps at most one entry in the map, the latest
                // one.
                Globals.Instance.oReqId[objOrderReportHeader.RequestID] = requestKey;

                // Convert.ToString turns the request object into its string form, and that text is
                // what the event receives. The log line below records only the RequestID and
                // reqType.
                string strXMLRequest = Convert.ToString(request);
                ReportData.LastCashRequestID = objOrderReportHeader.RequestID;

                GeneralEvents.Reference.WriteLog("Cash Report : (" + objOrderReportHeader.RequestID + ") [" + reqType);

                // With no handler attached, nothing is sent, but LastCashRequestID and the oReqId
                // entry have already been updated.
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.ClientOrderRequest, strXMLRequest);
                }
            }
            catch (Exception error)
            {
                // A failure anywhere above is logged with its message and stack trace, and the
                // event is not raised.
                GeneralEvents.Reference.WriteLog("Error While preparing request object for cash report" + error.Message + Constants.NEW_LINE + error.StackTrace);
            }
        }

        /// <summary>
        /// Requests a report with code 1126, filtered by the from and to dates picked on screen. It
        /// clears obligationReportList first, then stores the code in strSessionID and the
        /// RequestID in strRequestId. Those two fields are shared with three other builders, so
        /// whichever builder ran last decides their values.
        /// </summary>
        private void RequestCash()
        {
            try
            {
                obligationReportList.Clear();
                this.strSessionID = 1126.ToString();
                this.strRequestId = this.strSessionID + Constants.STRING_VALUE_0;

                OrderReportHeader objOrderReportHeader = ReportMessages.GetOrderReportHeaderObject();
                objOrderReportHeader.FrontEndUserid = Constants.SessionID.ToString();
                objOrderReportHeader.TranCode = this.strSessionID;
                objOrderReportHeader.RequestID = this.strRequestId;
                objOrderReportHeader.OutBoundMessageLength = "##########";
                objOrderReportHeader.InBoundMessageLength = "0000000000";
                objOrderReportHeader.InLogMessageLength = "0000000000";
                objOrderReportHeader.OutLogMessageLength = string.Empty;

                objOrderReportHeader.ReservedField = Constants.STRING_VALUE_0;
                OrderReportRequest obligationreport = ReportMessages.GetOrderReportRequestObject();
                obligationreport.ClientOrderRepRequest = objOrderReportHeader;

                // ClLoginName depends on UserInfo.UserId. Admin sends Constants.SuperUserName.
                // Trader sends either a piece of the exchange combo text or
                // Constants.LoggedClientcode. MainCTCL sends LoggedClientcode. Any other id leaves
                // the value as GetOrderReportRequestObject set it.
                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        obligationreport.ClLoginName = Constants.SuperUserName;
                        break;
                    case Constants.User.Trader:
                        if (Constants.IsLoggedInAsTrader && Constants.LoggedInTrader.IsAdvanceOrderEnabled)
                        {
                            // With advance orders enabled, the combo text is split on
                            // Constants.CHAR_VALUE_45 and the second piece becomes the login name.
                            // Text without that separator has no second piece, so the indexing
                            // throws, the catch below logs it, and no request is sent.
                            obligationreport.ClLoginName = cmbCashExchType.Text.Split(Constants.CHAR_VALUE_45)[1];
                        }
                        else
                        {
                            obligationreport.ClLoginName = Constants.LoggedClientcode;
                        }

                        break;
                    case Constants.User.MainCTCL:
                        obligationreport.ClLoginName = Constants.LoggedClientcode;
                        break;
                    default:
                        break;
                }

                obligationreport.ClientCode = string.Empty;
                obligationreport.ClientBrokerId = string.Empty;
                obligationreport.ClientSBTagId = string.Empty;
                obligationreport.ClientCTCLId = string.Empty;
                obligationreport.ClientDealerId = string.Empty;
                // Convert.ToString returns an empty string for a null EditValue, so an unpicked
                // date is sent empty. A picked value is sent in its type's ToString format under
                // the current culture.
                obligationreport.RequesttoDate = Convert.ToString(dpCashRequestTo.EditValue);
                obligationreport.RequestfromDate = Convert.ToString(dpCashRequestFrom.EditValue);
                obligationreport.RequestToTime = string.Empty;
                obligationreport.RequestFromTime = string.Empty;
                obligationreport.Buffer = string.Empty;

                string strXMLRequest = Convert.ToString(obligationreport);
                // The request id is recorded before the event fires, whether or not a handler
                // exists.
                ReportData.LastCashRequestID = strRequestId;

                // The feed message includes cmbCashRequestType.SelectedValue, which becomes an
                // empty string when nothing is selected.
                Globals.WriteToFeeds(this, Constants.REQUESTFORCASH_DESC + Convert.ToString(cmbCashRequestType.SelectedValue) + Constants.MESSAGE_FOR_REC_SENT_NOTIFICATION);
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.ObligationReportRequest, strXMLRequest);
                }
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error While preparing request object for cash report" + error.Message + Constants.NEW_LINE + error.StackTrace);
            }
        }

        /// <summary>
        /// Follows the same steps as RequestCash, but with code 1127, clearing
        /// shareObligationReportList and raising OnOrderReportRequest with the
        /// ShareObligationReportRequest code. The login-name rules and the date range are
        /// identical.
        /// </summary>
        private void ShareObligationRequest()
        {
            try
            {
                shareObligationReportList.Clear();
                this.strSessionID = 1127.ToString();
                this.strRequestId = this.strSessionID + Constants.STRING_VALUE_0;

                OrderReportHeader objOrderReportHeader = ReportMessages.GetOrderReportHeaderObject();
                objOrderReportHeader.FrontEndUserid = Constants.SessionID.ToString();
                objOrderReportHeader.TranCode = this.strSessionID;
                objOrderReportHeader.RequestID = this.strRequestId;
                objOrderReportHeader.OutBoundMessageLength = "##########";
                objOrderReportHeader.InBoundMessageLength = "0000000000";
                objOrderReportHeader.InLogMessageLength = "0000000000";
                objOrderReportHeader.OutLogMessageLength = string.Empty;

                objOrderReportHeader.ReservedField = Constants.STRING_VALUE_0;
                OrderReportRequest objShareObligationReport = ReportMessages.GetOrderReportRequestObject();
                objShareObligationReport.ClientOrderRepRequest = objOrderReportHeader;

                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        objShareObligationReport.ClLoginName = Constants.SuperUserName;
                        break;
                    case Constants.User.Trader:
                        if (Constants.IsLoggedInAsTrader && Constants.LoggedInTrader.IsAdvanceOrderEnabled)
                        {
                            objShareObligationReport.ClLoginName = cmbCashExchType.Text.Split(Constants.CHAR_VALUE_45)[1];
                        }
                        else
                        {
                            objShareObligationReport.ClLoginName = Constants.LoggedClientcode;
                        }

                        break;
                    case Constants.User.MainCTCL:
                        objShareObligationReport.ClLoginName = Constants.LoggedClientcode;
                        break;
                    default:
                        break;
                }

                objShareObligationReport.ClientCode = string.Empty;
                objShareObligationReport.ClientBrokerId = string.Empty;
                objShareObligationReport.ClientSBTagId = string.Empty;
                objShareObligationReport.ClientCTCLId = string.Empty;
                objShareObligationReport.ClientDealerId = string.Empty;
                objShareObligationReport.RequesttoDate = Convert.ToString(dpCashRequestTo.EditValue);
                objShareObligationReport.RequestfromDate = Convert.ToString(dpCashRequestFrom.EditValue);
                objShareObligationReport.RequestToTime = string.Empty;
                objShareObligationReport.RequestFromTime = string.Empty;
                objShareObligationReport.Buffer = string.Empty;

                string strXMLRequest = Convert.ToString(objShareObligationReport);
                ReportData.LastCashRequestID = strRequestId;

                Globals.WriteToFeeds(this, Constants.REQUESTFORCASH_DESC + Convert.ToString(cmbCashRequestType.SelectedValue) + Constants.MESSAGE_FOR_REC_SENT_NOTIFICATION);
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.ShareObligationReportRequest, strXMLRequest);
                }
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error While preparing request object for cash report" + error.Message + Constants.NEW_LINE + error.StackTrace);
            }
        }

        /// <summary>
        /// Follows the same flow with code 1129 and dpDetailList, raising the event with the
        /// DPDetailRequest code.
        /// </summary>
        private void DPRequest()
        {
            try
            {
                dpDetailList.Clear();
                this.strSessionID = 1129.ToString();
                this.strRequestId = this.strSessionID + Constants.STRING_VALUE_0;

                OrderReportHeader objOrderReportHeader = ReportMessages.GetOrderReportHeaderObject();
                objOrderReportHeader.FrontEndUserid = Constants.SessionID.ToString();
                objOrderReportHeader.TranCode = this.strSessionID;
                objOrderReportHeader.RequestID = this.strRequestId;
                objOrderReportHeader.OutBoundMessageLength = "##########";
                objOrderReportHeader.InBoundMessageLength = "0000000000";
                objOrderReportHeader.InLogMessageLength = "0000000000";
                objOrderReportHeader.OutLogMessageLength = string.Empty;

                objOrderReportHeader.ReservedField = Constants.STRING_VALUE_0;
                OrderReportRequest objShareObligationReport = ReportMessages.GetOrderReportRequestObject();
                objShareObligationReport.ClientOrderRepRequest = objOrderReportHeader;

                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        objShareObligationReport.ClLoginName = Constants.SuperUserName;
                        break;
                    case Constants.User.Trader:
                        if (Constants.IsLoggedInAsTrader && Constants.LoggedInTrader.IsAdvanceOrderEnabled)
                        {
                            objShareObligationReport.ClLoginName = cmbCashExchType.Text.Split(Constants.CHAR_VALUE_45)[1];
                        }
                        else
                        {
                            objShareObligationReport.ClLoginName = Constants.LoggedClientcode;
                        }

                        break;
                    case Constants.User.MainCTCL:
                        objShareObligationReport.ClLoginName = Constants.LoggedClientcode;
                        break;
                    default:
                        break;
                }

                objShareObligationReport.ClientCode = string.Empty;
                objShareObligationReport.ClientBrokerId = string.Empty;
                objShareObligationReport.ClientSBTagId = string.Empty;
                objShareObligationReport.ClientCTCLId = string.Empty;
                objShareObligationReport.ClientDealerId = string.Empty;
                // All date and time fields are sent empty here, so the on-screen date pickers do
                // not affect this request, unlike RequestCash and ShareObligationRequest.
                objShareObligationReport.RequesttoDate = string.Empty;
                objShareObligationReport.RequestfromDate = string.Empty;
                objShareObligationReport.RequestToTime = string.Empty;
                objShareObligationReport.RequestFromTime = string.Empty;
                objShareObligationReport.Buffer = string.Empty;

                string strXMLRequest = Convert.ToString(objShareObligationReport);
                ReportData.LastCashRequestID = strRequestId;

                // The feed text is the same as in the other builders; only the combo selection
                // tells the requests apart in the feed.
                Globals.WriteToFeeds(this, Constants.REQUESTFORCASH_DESC + Convert.ToString(cmbCashRequestType.SelectedValue) + Constants.MESSAGE_FOR_REC_SENT_NOTIFICATION);
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.DPDetailRequest, strXMLRequest);
                }
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error While preparing request object for cash report" + error.Message + Constants.NEW_LINE + error.StackTrace);
            }
        }

        /// <summary>
        /// Same as DPRequest, but with code 1130, clearing srDetailList and raising the event with
        /// the SRDetailRequest code. Dates and times are sent empty here as well.
        /// </summary>
        private void SRRequest()
        {
            try
            {
                srDetailList.Clear();
                this.strSessionID = 1130.ToString();
                this.strRequestId = this.strSessionID + Constants.STRING_VALUE_0;

                OrderReportHeader objOrderReportHeader = ReportMessages.GetOrderReportHeaderObject();
                objOrderReportHeader.FrontEndUserid = Constants.SessionID.ToString();
                objOrderReportHeader.TranCode = this.strSessionID;
                objOrderReportHeader.RequestID = this.strRequestId;
                objOrderReportHeader.OutBoundMessageLength = "##########";
                objOrderReportHeader.InBoundMessageLength = "0000000000";
                objOrderReportHeader.InLogMessageLength = "0000000000";
                objOrderReportHeader.OutLogMessageLength = string.Empty;

                objOrderReportHeader.ReservedField = Constants.STRING_VALUE_0;
                OrderReportRequest objShareObligationReport = ReportMessages.GetOrderReportRequestObject();
                objShareObligationReport.ClientOrderRepRequest = objOrderReportHeader;

                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        objShareObligationReport.ClLoginName = Constants.SuperUserName;
                        break;
                    case Constants.User.Trader:
                        if (Constants.IsLoggedInAsTrader && Constants.LoggedInTrader.IsAdvanceOrderEnabled)
                        {
                            objShareObligationReport.ClLoginName = cmbCashExchType.Text.Split(Constants.CHAR_VALUE_45)[1];
                        }
                        else
                        {
                            objShareObligationReport.ClLoginName = Constants.LoggedClientcode;
                        }

                        break;
                    case Constants.User.MainCTCL:
                        objShareObligationReport.ClLoginName = Constants.LoggedClientcode;
                        break;
                    default:
                        break;
                }

                objShareObligationReport.ClientCode = string.Empty;
                objShareObligationReport.ClientBrokerId = string.Empty;
                objShareObligationReport.ClientSBTagId = string.Empty;
                objShareObligationReport.ClientCTCLId = string.Empty;
                objShareObligationReport.ClientDealerId = string.Empty;
                objShareObligationReport.RequesttoDate = string.Empty;
                objShareObligationReport.RequestfromDate = string.Empty;
                objShareObligationReport.RequestToTime = string.Empty;
                objShareObligationReport.RequestFromTime = string.Empty;
                objShareObligationReport.Buffer = string.Empty;

                string strXMLRequest = Convert.ToString(objShareObligationReport);
                ReportData.LastCashRequestID = strRequestId;

                Globals.WriteToFeeds(this, Constants.REQUESTFORCASH_DESC + Convert.ToString(cmbCashRequestType.SelectedValue) + Constants.MESSAGE_FOR_REC_SENT_NOTIFICATION);
                if (OnOrderReportRequest != null)
                {
                    OnOrderReportRequest(Constants.TradeRequestTranCode.SRDetailRequest, strXMLRequest);
                }
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error While preparing request object for cash report" + error.Message + Constants.NEW_LINE + error.StackTrace);
            }
        }

        /// <summary>
        /// Collects the grid rows that can be cancelled and hands them to OnCancelAllOrder as one
        /// batch with the Cancel order type. Rows 0 to VisibleRowCount - 1 are read through
        /// GetCellValue. With no visible rows, the method returns before setting _rightclicked.
        /// </summary>
        private void CancelAllFunction()
        {
            try
            {
                if (gridControl.VisibleRowCount <= 0)
                {
                    return;
                }

                this._rightclicked = true;
                List<OrderInfo> lstPendingOrders = new List<OrderInfo>();

                for (int count = 0; count < gridControl.VisibleRowCount; count++)
                {
                    // SettlementStatus is compared as it is, so "Live" and "Products" must match
                    // case exactly, while OrderStatus is upper-cased first. Example: Live with
                    // pending becomes PENDING and takes the first branch. live with pending fails
                    // the settlement test but still qualifies in the second branch as PENDING.
                    string settlementStatus = Convert.ToString(gridControl.GetCellValue(count, "SettlementStatus"));
                    string transactionStatus = Convert.ToString(gridControl.GetCellValue(count, "OrderStatus")).ToUpper();
                    OrderInfo objOrder = null;

                    // Pending rows that are Live or Products go through GetOrderInfoForGrid. Other
                    // rows qualify when their status is PENDING, SUBMITTED, QUEUED or OPEN, and
                    // they are built by GetOrderInfo with the cancel type, "btnCancelReport" and
                    // true as the last argument. Any other status, or a null result from either
                    // helper, drops the row.
                    if ((settlementStatus == "Live" || settlementStatus == "Products") && transactionStatus == "Pending".ToUpper())
                    {
                        objOrder = this.GetOrderInfoForGrid(count);
                    }
                    else if (transactionStatus == "Pending".ToUpper() || transactionStatus == "Submitted".ToUpper() || transactionStatus == "Queued".ToUpper() || transactionStatus == "Open".ToUpper())
                    {
                        objOrder = this.GetOrderInfo(Constants.OrderType.Cancel, "btnCancelReport", count, true);
                    }

                    if (objOrder != null)
                    {
                        lstPendingOrders.Add(objOrder);
                    }
                }

                // With no handler attached, nothing is sent and no message appears. With a handler
                // but no qualifying rows, the user sees the not-allowed-to-cancel error instead.
                if (OnCancelAllOrder != null)
                {
                    if (lstPendingOrders.Count > 0)
                    {
                        OnCancelAllOrder(lstPendingOrders, Constants.OrderType.Cancel);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult objResult = PromptMessage.ShowMessage(Constants.NOT_ALLOWEDTO_Cancel, Constants.CANCEL_ERROR, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                // The ArgumentOutOfRangeException and ArgumentNullException handlers must come
                // before the ArgumentException handler because both derive from it, and C# rejects
                // a catch placed after one for its base type. All four handlers write the same
                // text.
                GeneralEvents.Reference.WriteLog("Error while canceling all pending orders" + Convert.ToString(ex));
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.WriteLog("Error while canceling all pending orders" + Convert.ToString(ex));
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.WriteLog("Error while canceling all pending orders" + Convert.ToString(ex));
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error while canceling all pending orders" + Convert.ToString(error));
            }
        }

        /// <summary>
        /// Builds an execute batch from the grid rows and dispatches it through OnCancelAllOrder
        /// with the Execute order type. A locked terminal shows a warning and stops before anything
        /// is logged or read. An empty grid returns after logging.
        /// </summary>
        private void ExecuteAllFunction()
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    PromptMessage.ShowMessage(Constants.TERMINAL_LOCKED_INFO, Constants.WARNING, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);
                    return;
                }

                GeneralEvents.Reference.WriteLog("Executing Excute All");

                if (gridControl.VisibleRowCount <= 0)
                {
                    GeneralEvents.Reference.WriteLog("No orders found to Excute All");
                    return;
                }

                this._rightclicked = true;

                // The filter queries dtCashRequest directly rather than the grid rows. It selects
                // rows with Buysell 'B', ordertype 'L', status 'U' and StopLossFlag false.
                DataRow[] LMOrders = dtCashRequest.Select("Buysell = 'B' and ordertype = 'L' and status = 'U' and StopLossFlag = false");

                if (LMOrders.Length > 0)
                {
                    // Any number of matching rows raises a single Yes/No prompt. No abandons the
                    // whole batch. Yes goes on without removing those rows, so each one still goes
                    // through GetOrderInfo below.
                    CustomMessageBox.CustomMessageBox.MessageBoxResult objResult = PromptMessage.ShowMessage("Buy limit orders cannot be executed.Do you want to proceed?", Constants.WARNING, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error);

                    if (objResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.No)
                    {
                        return;
                    }
                }

                List<OrderInfo> subOrderList = new List<OrderInfo>();

                for (int count = 0; count < gridControl.VisibleRowCount; count++)
                {
                    // There is no status check here, unlike CancelAllFunction. Every row is
                    // offered to GetOrderInfo with the execute type, "btnExecuteReport" and true
                    // as the last argument, and only a null return drops it.
                    OrderInfo objOrder = this.GetOrderInfo(Constants.OrderType.Execute, "btnExecuteReport", count, true);
                    if (objOrder != null)
                    {
                        subOrderList.Add(objOrder);
                    }
                }

                GeneralEvents.Reference.WriteLog("Noofpending order  " + subOrderList.Count);
                // _rightclicked is set true before the prompt and cleared here after the loop. The
                // No branch of the prompt returns before this line, so that path leaves it true.
                _rightclicked = false;

                if (OnCancelAllOrder != null)
                {
                    // An empty batch sends nothing and shows no message, which differs from the
                    // cancel path.
                    if (subOrderList.Count > 0)
                    {
                        OnCancelAllOrder(subOrderList, Constants.OrderType.Execute);
                    }
                }
            }
            catch (ArgumentOutOfRangeException ex)
            {
                GeneralEvents.Reference.WriteLog("Error while executing all pending orders" + Convert.ToString(ex));
            }
            catch (ArgumentNullException ex)
            {
                GeneralEvents.Reference.WriteLog("Error while executing all pending orders" + Convert.ToString(ex));
            }
            catch (ArgumentException ex)
            {
                GeneralEvents.Reference.WriteLog("Error while executing all pending orders" + Convert.ToString(ex));
            }
            catch (Exception error)
            {
                GeneralEvents.Reference.WriteLog("Error while executing all pending orders" + Convert.ToString(error));
            }
        }


        /// <summary>
        /// Handles the single-order cancel button. It first calls ReportData.CallMessageIntPtr with
        /// the auto-cancel message id, then collapses the button panel, and only then checks the
        /// focused row, so the panel closes even when no row is focused.
        /// </summary>
        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ReportData.CallMessageIntPtr(GeneralEvents.Reference, this, Constants.MESSAGE_ID_AUTOCANCEL_BUY_OPEN_ORDER, false);

                GridButton.Visibility = Visibility.Collapsed;
                // The button row keeps a near-zero star weight rather than zero, and NormalRow
                // drops to 0 pixels; both rows stay in the grid's row definitions.
                btnRowDef.Height = new GridLength(0.0001, GridUnitType.Star);
                NormalRow.Height = new GridLength(0, GridUnitType.Pixel);

                // Nothing is cancelled when FocusedRowIndex is negative or FocusedRow is null.
                if (gvCash.FocusedRowIndex >= 0)
                {
                    if (gvCash.FocusedRow == null)
                    {
                        return;
                    }

                    // Constants.IsNewOrderControl picks the path. When it is set, the one-argument
                    // GetOrderInfo overload is called with OrderType.Cancel. Otherwise the
                    // four-argument overload is called with "btnCancel", the focused row index and
                    // false as the last argument, where CancelAllFunction passes true.
                    if (Constants.IsNewOrderControl)
                    {
                        this.GetOrderInfo(OrderType.Cancel);
                    }
                    else
                    {
                        OrderInfo objOrder = this.GetOrderInfo(Constants.OrderType.Cancel, "btnCancel", gvCash.FocusedRowIndex, false);
                    }
                }
            }
            catch (Exception error)
            {
                // A failure in the message call, the layout change or GetOrderInfo is logged here,
                // and the cancel is dropped.
                GeneralEvents.Reference.WriteLog("Error while canceling pending order" + Convert.ToString(error));
            }
        }
    }
}
