/*
 * Runs a worker loop that takes replies off a queue, builds a header from each one and routes it
 * by transaction code. Flood-intercept replies go to a second queue, and a stop code ends the
 * loop. Replies with one status value go through a large switch that shows text in the message
 * column, raises events, clears pending request ids in ReportData and calls the optional
 * delegates. Replies with any other status go to OnOrderReportData. Two helpers start and abort a
 * Thread and report failures through the messenger handler instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using System.Windows.Threading;
using System.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.TraderLibrary
{
    public abstract partial class TradeExchange
    {
        /// <summary>
        /// Worker loop. Each pass dequeues one reply and routes it by transaction code. It stops
        /// only on a ThreadAbortException or on the stop code below. Any other exception is
        /// reported and the loop goes on with the next item, so a reply that fails partway is
        /// dropped.
        /// </summary>
        private void TradeResultProcessQueueCallBackTransCode()
        {
            // Declared outside the loop and overwritten by each dequeue. The catch blocks do not
            // read it, so a failed reply is simply replaced on the next pass.
            string[] inData = null;

            // Only the ThreadAbortException handler sets this to false. The stop-code path leaves
            // the loop by break and never changes it.
            bool isContinue = true;

            // Shared by several cases below. Each case that uses it resets it before assigning, so
            // no text from an earlier reply can reach a later call to fo.
            string orDesplayts = string.Empty;

            while (isContinue)
            {
                try
                {
                    // The returned array is used directly as the reply's fields, with no null or
                    // length check here. Any failure in the parsing that follows lands in the
                    // general catch at the bottom of the loop.
                    inData = fk.Dequeue();

                    // This one header feeds the flood check, the stop check, the validity check,
                    // the status check and the switch. Utility.GetTranCode is called on it again
                    // at each of those uses rather than stored once.
                    OrderReportHeader Orheader = Utility.ToOrDHeader(inData);

                    // Flood-intercept replies go to the other queue and skip the rest of this
                    // pass. Enum.Parse throws when the code is not a member name or number. That
                    // lands in the general catch and drops the reply.
                    if ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), Utility.GetTranCode(Orheader)) == Constants.TradeRequestTranCode.FloodIntercept)
                    {
                        fl.Enqueue(inData);
                        continue;
                    }

                    // This break leaves the while loop, not a switch, so the worker method
                    // returns.
                    if (Utility.GetTranCode(Orheader) == Utils.getString(8420))
                    {
                        break;
                    }

                    // A reply whose header fails this check is dropped with no message.
                    if (Utility.ToBool(Orheader))
                    {
                        // Only replies with this status pass through the switch. All others go to
                        // OnOrderReportData.
                        if (string.Equals(Utility.GetStatus(Orheader), Utils.getString(2265)))
                        {
                            // Parsed again from the same header call that the flood check already
                            // parsed, so the switch sees the same enum value that was compared
                            // against FloodIntercept.
                            switch ((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), Utility.GetTranCode(Orheader)))
                            {
                                // These codes are accepted and produce no output.
                                case Constants.TradeRequestTranCode.DealerOrderlogin:
                                case Constants.TradeRequestTranCode.ReqRes_Ignite_PerformanceUpdate:
                                    break;

                                case Constants.TradeRequestTranCode.CustomerFndLogin:
                                    // Field 7 holds the status. Both values send field 9 as a
                                    // message, but only the second also raises the two handlers
                                    // below, and each only when it is set.
                                    if (inData[7] == Utils.getString(6))
                                    {
                                        GeneralEvents.SendMsgEvent(GeneralEvents.Reference, this, inData[9]);
                                    }
                                    if (inData[7] == Utils.getString(2265))
                                    {
                                        GeneralEvents.SendMsgEvent(GeneralEvents.Reference, this, inData[9]);

                                        if (fo != null)
                                        {
                                            // The third argument is false here. The quote cases
                                            // further down pass true when field 7 holds one
                                            // particular status value.
                                            fo(inData[9], ColorMessageInColumn.GetColor(), false);
                                        }
                                        if (fx != null)
                                            fx();
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.CustomerScndLogin:
                                    // Sends field 9 as a message with no check on field 7, unlike
                                    // the first-login case above. It then calls fz, but only when
                                    // fz is set.
                                    GeneralEvents.SendMsgEvent(GeneralEvents.Reference, this, inData[9]);



                                    if (fz != null)
                                    {
                                        fz();
                                    }
                                    break;


                                case Constants.TradeRequestTranCode.DealerPriceFeedLogin:
                                case Constants.TradeRequestTranCode.CptlPublishFullTkData:
                                case Constants.TradeRequestTranCode.CptlPerformanceUpdate:
                                case Constants.TradeRequestTranCode.FoPerformanceUpdate:
                                case Constants.TradeRequestTranCode.CurrPerformanceUpdate:
                                case Constants.TradeRequestTranCode.CommPerformanceUpdate:
                                    // All six codes are sent on with DealerPriceFeedLogin as the
                                    // event code, not the reply's own code. A listener therefore
                                    // gets the same code argument for a full-data reply as for a
                                    // price-feed login reply.
                                    GeneralEvents.SendEvent(GeneralEvents.Reference, Constants.TradeRequestTranCode.DealerPriceFeedLogin, inData[9]);
                                    // The column shows field 9 after a fixed prefix. This text is
                                    // not trimmed at '=' the way the general-message cases are.
                                    MessageInColumn(Utils.getString(16397) + inData[9], ColorMessageInColumn.GetColor());
                                    break;

                                // Copied into a local before BeginInvoke because inData is
                                // reassigned on every pass. A lambda reading inData could show a
                                // later reply's text.
                                case Constants.TradeRequestTranCode.ReqRes_ServerNotification:
                                    string notificationText = inData[9];
                                    // The box is shown later on the UI thread and this worker does
                                    // not wait for it. A Yes answer exits the application.
                                    Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                                    {
                                        if (CustomMessageBox.CustomMessageBox.Show(notificationText, Utility.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, null) == CustomMessageBox.CustomMessageBox.MessageBoxResult.Yes)
                                        {
                                            Utility.ExitApplication();
                                        }
                                    }));
                                    break;

                                case Constants.TradeRequestTranCode.CollectionCMResult:
                                    // This case and the next one do the same thing: field 9 is
                                    // shown in the column as it stands, with no marker check and
                                    // no '=' trimming.
                                    MessageInColumn(inData[9], ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.CollectionFONSEResult:
                                    MessageInColumn(inData[9], ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.CollectionCDSResult:
                                    // The handler runs first and the general event second, and
                                    // both get field 9. If the handler throws, the event is
                                    // skipped and the general catch reports the error.
                                    OnCollectionCDSResult(inData[9]);
                                    GeneralEvents.SendEvent(GeneralEvents.Reference, this, inData[9]);
                                    break;

                                case Constants.TradeRequestTranCode.Reqres_ScripWiseFONSEQuoteAdTime:
                                    orDesplayts = string.Empty;
                                    // Cleared before the text is shown. If fo is not set, the id
                                    // is still cleared but the text goes nowhere.
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    // Uses Length > 12, which selects the same index as the <= 12
                                    // rule in the verification cases. A 13-field reply reads index
                                    // 12, and a 12-field reply reads index 9.
                                    if (inData.Length > 12)
                                    {
                                        orDesplayts = inData[12];
                                    }
                                    else
                                    {
                                        orDesplayts = inData[9];
                                    }
                                    if (fo != null)
                                    {
                                        fo(orDesplayts, ColorMessageInColumn.GetColor(), false);
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.Verifaction_CLientIDWise:
                                case Constants.TradeRequestTranCode.Verifaction_DpIdClientIdWise:
                                case Constants.TradeRequestTranCode.Verifaction_ClientIdBankBranchWise:
                                case Constants.TradeRequestTranCode.Verifaction_DpIdClientIdWisePOA:
                                case Constants.TradeRequestTranCode.Verifaction_ClientIdBankBranchWisePOA:
                                case Constants.TradeRequestTranCode.Verifaction_ExistingClientBankBranchWise:

                                    string strMsgInfo = string.Empty;
                                    // Replies with up to 12 fields carry their text at index 9,
                                    // longer ones at index 12. For example, a 12-field reply
                                    // uses inData[9] and a 14-field reply uses inData[12]. The
                                    // same rule is repeated in the cases below.
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgInfo = inData[9];
                                    }
                                    else
                                    {
                                        strMsgInfo = inData[12];
                                    }
                                    MessageInColumn(strMsgInfo, ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_ForEvery1minFNOQuote:
                                    // Handled the same way as the scrip-wise quote case above: the
                                    // same field rule, the same F&O request id cleared, and the
                                    // same false flag to fo.
                                    orDesplayts = string.Empty;
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    if (inData.Length > 12)
                                    {
                                        orDesplayts = inData[12];
                                    }
                                    else
                                    {
                                        orDesplayts = inData[9];
                                    }
                                    if (fo != null)
                                    {
                                        fo(orDesplayts, ColorMessageInColumn.GetColor(), false);
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.Reqres_ForIndicesQuote:
                                case Constants.TradeRequestTranCode.ReqRes_ForEvery5minManualSecuQuote:
                                case Constants.TradeRequestTranCode.ReqRes_ForEvery1minCDSQuote:
                                case Constants.TradeRequestTranCode.Reqres_ForContEvery1minCDSQuote:
                                case Constants.TradeRequestTranCode.Reqres_ManualSecuQuote:
                                case Constants.TradeRequestTranCode.Reqres_ManualSecuLimitQuote:
                                case Constants.TradeRequestTranCode.ReqRes_ForEvery1minF11SecurityQuote:
                                case Constants.TradeRequestTranCode.ReqRes_ForEvery1minF11FONSEQuote:
                                case Constants.TradeRequestTranCode.ReqRes_ScripWiseFONSEQuote:
                                case Constants.TradeRequestTranCode.ReqRes_ScripWiseCDSQuote:
                                    // For these quote codes field 9 is always used, whatever the
                                    // length. A 14-field reply still shows field 9, not field 12.
                                    // The empty assignment is replaced at once.
                                    orDesplayts = string.Empty;
                                    orDesplayts = inData[9];
                                    if (fo != null)
                                    {
                                        // Field 7 decides the last argument: true for this status
                                        // value, false for any other.
                                        if (inData[7] == Utils.getString(6))
                                        {
                                            fo(orDesplayts, ColorMessageInColumn.GetColor(), true);
                                        }
                                        else
                                        {
                                            fo(orDesplayts, ColorMessageInColumn.GetColor(), false);
                                        }
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_GeneralMessage:
                                    string strMsgGeneral = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgGeneral = inData[9];
                                    }
                                    else
                                    {
                                        strMsgGeneral = inData[12];
                                    }
                                    // When the marker is present, only the text after the first
                                    // '=' is kept, so "Status=Done" becomes "Done". With no '='
                                    // present, IndexOf returns -1 and Substring(0) keeps the whole
                                    // string.
                                    if (strMsgGeneral.Contains(Utils.getString(16454)))
                                    {
                                        strMsgGeneral = strMsgGeneral.Substring(strMsgGeneral.IndexOf('=') + 1);
                                    }
                                    // Passes the raw code string from the header, not the parsed
                                    // enum, together with the trimmed text.
                                    OnGeneralMessage(Utility.GetTranCode(Orheader), strMsgGeneral);
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_MessengerSendText:
                                case Constants.TradeRequestTranCode.ReqRes_MessengerReceiveText:
                                case Constants.TradeRequestTranCode.ReqRes_MessengerSendBroadcast:
                                case Constants.TradeRequestTranCode.ReqRes_MessengerReceiveBroadcast:
                                    // Raised with empty text before the messenger text is read and
                                    // passed on.
                                    OnGeneralMessage(Utility.GetTranCode(Orheader), string.Empty);
                                    string strMsgMessenger = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgMessenger = inData[9];
                                    }
                                    else
                                    {
                                        strMsgMessenger = inData[12];
                                    }
                                    // When fu is not set, the text is read but shown nowhere. Only
                                    // the empty-text general message raised above has gone out.
                                    if (fu != null)
                                    {
                                        fu(strMsgMessenger, ColorMessageInColumn.GetColor());
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_EquityEquityHoldingData:
                                    orDesplayts = string.Empty;
                                    // This case clears the MF request id, not the F&O one. It then
                                    // applies the Length > 12 field rule before handing the text
                                    // to fo.
                                    ReportData.LastMFRequestID = string.Empty;
                                    if (inData.Length > 12)
                                    {
                                        orDesplayts = inData[12];
                                    }
                                    else
                                    {
                                        orDesplayts = inData[9];
                                    }
                                    if (fo != null)
                                    {
                                        fo(orDesplayts, ColorMessageInColumn.GetColor(), false);
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_MFHoldingData:
                                case Constants.TradeRequestTranCode.ReqRes_MFClientLedger:
                                    // Handled the same way as the equity-holding case above: MF id
                                    // cleared, the same field choice, and fo called with false.
                                    orDesplayts = string.Empty;
                                    ReportData.LastMFRequestID = string.Empty;
                                    if (inData.Length > 12)
                                    {
                                        orDesplayts = inData[12];
                                    }
                                    else
                                    {
                                        orDesplayts = inData[9];
                                    }
                                    if (fo != null)
                                    {
                                        fo(orDesplayts, ColorMessageInColumn.GetColor(), false);
                                    }
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_ForAllExchCliBill:
                                    string strInData = string.Empty;
                                    // The field is chosen before the report ids are cleared. The
                                    // '=' trimming happens only after the request is closed, so it
                                    // changes the column text but not what the report events
                                    // receive.
                                    if (inData.Count() <= 12)
                                    {
                                        strInData = inData[9];
                                    }
                                    else
                                    {
                                        strInData = inData[12];
                                    }
                                    // Both pending request ids are cleared before the report is
                                    // closed.
                                    ReportData.LastCashRequestID = string.Empty;
                                    ReportData.LastNseFnoRequestID = string.Empty;
                                    // The report name comes from the header's transaction code.
                                    // The confirmation is raised first and the request is closed
                                    // after it.
                                    ReportsName LoReportNm = ReportNameValue.GetValue(Orheader.TransactionCode);
                                    // The report confirmation and close calls get only the report
                                    // name. None of the reply text is passed to them.
                                    ReportsEvents.MsgConfirmation(ReportsUtility.OnMsgConfirmation, LoReportNm);
                                    ReportsEvents.RequestClosed(LoReportNm);
                                    if (strInData.Contains(Utils.getString(16454)))
                                    {
                                        strInData = strInData.Substring(strInData.IndexOf('=') + 1);
                                    }
                                    MessageInColumn(strInData, ColorMessageInColumn.GetColor());

                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_DWBankDet:
                                    string strMsgBankDet = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgBankDet = inData[9];
                                    }
                                    else
                                    {
                                        strMsgBankDet = inData[12];
                                    }
                                    // Same confirm-then-close order as the all-exchange bill case.
                                    // Here no request ids are cleared first.
                                    ReportsName rpNameBankDet = ReportNameValue.GetValue(Orheader.TransactionCode);
                                    ReportsEvents.MsgConfirmation(ReportsUtility.OnMsgConfirmation, rpNameBankDet);
                                    ReportsEvents.RequestClosed(rpNameBankDet);
                                    // Trimmed without a marker check. If there is no '=', the
                                    // whole string is kept, as with the -1 case above.
                                    strMsgBankDet = strMsgBankDet.Substring(strMsgBankDet.IndexOf('=') + 1);
                                    MessageInColumn(strMsgBankDet, ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.DealerDealerEnquiryStatus_Notify:
                                    string strMsgSelection = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        // Uses the same <= 12 field rule. The untrimmed text goes
                                        // to the messenger handler, and the trimmed text goes to
                                        // the column below.
                                        strMsgSelection = inData[9];
                                    }
                                    else
                                    {
                                        strMsgSelection = inData[12];
                                    }
                                    // Reads the last selected client before clearing it on the
                                    // next line. Swapping the two lines would send an empty name.
                                    OnMessengerConfirmation_(Utils.getString(16473) + ReportData.LastCustomerSelectionClient + Utils.getString(16532) + strMsgSelection);
                                    ReportData.LastCustomerSelectionClient = string.Empty;
                                    if (strMsgSelection.Contains(Utils.getString(16454)))
                                    {
                                        strMsgSelection = strMsgSelection.Substring(strMsgSelection.IndexOf('=') + 1);
                                    }
                                    MessageInColumn(strMsgSelection, ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_CustFileDownload:
                                    // There are three outcomes: the fixed message when the first
                                    // marker is found, the text after the first '=' when the '='
                                    // marker is found, and otherwise the raw field.
                                    string strMsgReqCustFileDw = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgReqCustFileDw = inData[9];
                                    }
                                    else
                                    {
                                        strMsgReqCustFileDw = inData[12];
                                    }
                                    // This marker replaces the reply with a fixed message, and the
                                    // inner break ends the case before the '=' trimming.
                                    if (strMsgReqCustFileDw.Contains(Utils.getString(16565)))
                                    {
                                        strMsgReqCustFileDw = Utils.getString(16670);
                                        MessageInColumn(strMsgReqCustFileDw, ColorMessageInColumn.GetColor());
                                        break;
                                    }
                                    if (strMsgReqCustFileDw.Contains(Utils.getString(16454)))
                                    {
                                        strMsgReqCustFileDw = strMsgReqCustFileDw.Substring(strMsgReqCustFileDw.IndexOf('=') + 1);
                                    }
                                    MessageInColumn(strMsgReqCustFileDw, ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_For117QuoteScripList:
                                    string strMsgLast117Data = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgLast117Data = inData[9];
                                    }
                                    else
                                    {
                                        strMsgLast117Data = inData[12];
                                    }

                                    // Only the MF request id is cleared here, after the field is
                                    // read and before the usual '=' trimming and display.
                                    ReportData.LastMFRequestID = string.Empty;
                                    if (strMsgLast117Data.Contains(Utils.getString(16454)))
                                    {
                                        strMsgLast117Data = strMsgLast117Data.Substring(strMsgLast117Data.IndexOf('=') + 1);
                                    }
                                    MessageInColumn(strMsgLast117Data, ColorMessageInColumn.GetColor());
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_SaveEConfigRData:
                                    string strMsgSaveEConfigData = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgSaveEConfigData = inData[9];
                                    }
                                    else
                                    {
                                        strMsgSaveEConfigData = inData[12];
                                    }

                                    // Cleared before the configuration event is raised, so
                                    // handlers of that event already see an empty MF request id.
                                    ReportData.LastMFRequestID = string.Empty;
                                    // The configuration-changed event is raised whatever the flag
                                    // is. The flag only decides whether the text is shown.
                                    OnExchangeConfigurationChanged(null);
                                    if (!Constants.IsFrmCustDnt)
                                    {
                                        if (strMsgSaveEConfigData.Contains(Utils.getString(16454)))
                                        {
                                            strMsgSaveEConfigData = strMsgSaveEConfigData.Substring(strMsgSaveEConfigData.IndexOf('=') + 1);
                                        }
                                        MessageInColumn(strMsgSaveEConfigData, ColorMessageInColumn.GetColor());
                                    }
                                    break;
                                case Constants.TradeRequestTranCode.ReqRes_SaveSegmentConfigRData:
                                    string strMsgSaveSconfigData = string.Empty;
                                    if (inData.Count() <= 12)
                                    {
                                        strMsgSaveSconfigData = inData[9];
                                    }
                                    else
                                    {
                                        strMsgSaveSconfigData = inData[12];
                                    }
                                    // Here the message is shown before the segment event is
                                    // raised, the reverse of the case above.
                                    if (!Constants.IsFrmCustDnt)
                                    {
                                        if (strMsgSaveSconfigData.Contains(Utils.getString(16454)))
                                        {
                                            strMsgSaveSconfigData = strMsgSaveSconfigData.Substring(strMsgSaveSconfigData.IndexOf('=') + 1);
                                        }
                                        MessageInColumn(strMsgSaveSconfigData, ColorMessageInColumn.GetColor());
                                    }
                                    // Raised whatever the flag is, with a null argument, as in the
                                    // exchange-configuration case above. This case leaves the
                                    // request ids unchanged.
                                    OnSegmentConfigurationChanged(null);
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_FommClosePosnConf:
                                case Constants.TradeRequestTranCode.ReqRes_FommClosePosn:
                                    string strMsg = string.Empty;
                                    // Only replies with fewer than 12 fields are handled. Longer
                                    // ones produce nothing. The message appears only when the
                                    // marker is present.
                                    if (inData.Count() < 12)
                                    {
                                        strMsg = inData[9];
                                        // Called before the marker check, so every short reply
                                        // reports its type even when no message is shown. A reply
                                        // of exactly 12 fields skips both the type report and the
                                        // message.
                                        OnOrderReportedType((Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), Utility.GetTranCode(Orheader)));
                                        if (strMsg.Contains(Utils.getString(16454)))
                                        {
                                            strMsg = strMsg.Substring(strMsg.IndexOf('=') + 1);
                                            MessageInColumn(strMsg, ColorMessageInColumn.GetColor());
                                        }
                                    }
                                    break;
                                case Constants.TradeRequestTranCode.ReqRes_LevelTwoDataReqById:
                                    // No field of the reply is read. fp is called with no
                                    // arguments, and only when it is set.
                                    if (fp != null)
                                    {
                                        fp();
                                    }
                                    break;
                                case Constants.TradeRequestTranCode.ReqRes_Alert:
                                    // Sent before any length check, so every alert reply raises
                                    // this event with field 9 behind a fixed prefix.
                                    GeneralEvents.SendEvent(GeneralEvents.Reference, this, Utils.getString(16761) + inData[9]);
                                    // For replies with fewer than 12 fields, the handler gets
                                    // false when field 9 contains the marker and true otherwise.
                                    // The inner breaks leave the switch, so at most one call is
                                    // made. With 12 or more fields, only the alert event is sent.
                                    if (inData.ToArray().Count() < 12)
                                    {
                                        if (inData[9].Contains(Utils.getString(16834)))
                                        {
                                            if (fy != null)
                                            {
                                                fy(false);
                                                break;
                                            }
                                        }
                                    }
                                    if (inData.ToArray().Count() < 12)
                                    {
                                        if (!inData[9].Contains(Utils.getString(16834)))
                                        {
                                            if (fy != null)
                                            {
                                                fy(true);
                                                break;
                                            }
                                        }
                                    }
                                    // Reached when the reply has 12 or more fields, or when fy is
                                    // null. In both cases only the alert event above has been
                                    // sent.
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_EquityLevel2:
                                case Constants.TradeRequestTranCode.ReqRes_InitiateLogin:
                                    // Field 10 is passed as the second argument when present,
                                    // otherwise an empty string. A null field makes Trim throw
                                    // into the general catch.
                                    if (inData.Length > 10)
                                        ge(Convert.ToString(inData[9].Trim()), Convert.ToString(inData[10].Trim()));
                                    else
                                        ge(Convert.ToString(inData[9].Trim()), string.Empty);
                                    break;

                                case Constants.TradeRequestTranCode.ReqRes_SwtchODoBuyNow:
                                    // These cases go through each type's static instance member
                                    // with a null argument. None of them reads any field of the
                                    // reply.
                                    SwitchODo.instance.BuyNowCallBack(null);
                                    break;
                                case Constants.TradeRequestTranCode.ReqRes_DoExecuteIgnSummary:
                                    SummaryIgnite.instance.ExecuteSummaryCallBack(null);
                                    break;
                                case Constants.TradeRequestTranCode.ReqRes_DoExecuteIgnSchema:
                                    SummaryIgnite.instance.ExecuteSchemaCallBack(null);
                                    break;
                                case Constants.TradeRequestTranCode.ReqRes_ApplySchemaIgniteSummary:
                                    {
                                        SummaryIgnite.instance.ApplySchemaCallBack(true, null);
                                        break;
                                    }
                                case Constants.TradeRequestTranCode.ReqRes_IgnitePerformanceUpdate:
                                    // This is a different code from
                                    // ReqRes_Ignite_PerformanceUpdate, which the first case of the
                                    // switch accepts and ignores.
                                    IgnitePerformanceView.instance.PerformanceCallBack(null, true);
                                    break;
                                default:

                                    // Catch-all case. It clears the pending request ids and
                                    // records the header code as the last reports transaction
                                    // before showing the text.
                                    if (isTradingRequest(Utility.GetTranCode(Orheader)))
                                    {
                                        // Only the two order-book codes clear the F&O id here.
                                        // isTradingRequest parses the code again, and a code that
                                        // reached this default case has already parsed once for
                                        // the switch.
                                        ReportData.LastNseFnoRequestID = string.Empty;
                                    }

                                    // Set on every reply that falls to this default case, so it
                                    // holds the code of the most recent unmatched reply.
                                    ReportsUtility.LastReportsTransactionCode = Orheader.TransactionCode;

                                    ReportData.LastMFRequestID = string.Empty;
                                    string strInputParam = string.Empty;
                                    // ToArray copies the array only to count it. The count equals
                                    // inData.Length, so the index rule is the same <= 12 rule as
                                    // in the other cases.
                                    if (inData.ToArray().Count() <= 12)
                                    {
                                        strInputParam = inData[9];
                                    }
                                    else
                                    {
                                        strInputParam = inData[12];
                                    }

                                    if (strInputParam.Contains(Utils.getString(16454)))
                                    {
                                        strInputParam = strInputParam.Substring(strInputParam.IndexOf('=') + 1);
                                    }

                                    MessageInColumn(strInputParam, ColorMessageInColumn.GetColor());
                                    break;
                            }

                        }
                        else
                        {
                            // Logs only when the header code is empty and the parsed code equals
                            // this value. The reply still goes to OnOrderReportData either way.
                            if ((Orheader.TransactionCode == null) || (Convert.ToString(Orheader.TransactionCode).Length == 0))
                            {
                                if (Utility.GetTranCode(Orheader) == Utils.getString(16873))
                                {
                                    Logger.Logger.Instance.WriteLog(Utils.getString(16882) + Utility.GetTranCode(Orheader));
                                }
                            }

                            // Every reply with a valid header whose status did not match the
                            // switch status reaches here, including replies that were just logged.
                            OnOrderReportData(Orheader, inData);
                        }
                    }

                }
                catch (ThreadAbortException)
                {
                    // Stops the loop once this catch finishes. The runtime rethrows a
                    // ThreadAbortException at the end of its catch block unless the abort is
                    // reset, so the thread ends either way.
                    isContinue = false;
                }
                catch (Exception ex)
                {
                    // The report puts a fixed prefix before the exception message and stack trace.
                    // The loop then goes straight to the next dequeue, and no retry of the failed
                    // reply is made.
                    OnMessengerConfirmation_(Utils.getString(16951) + ex.Message + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Returns true only for the two order-book codes. Enum.Parse throws on a code that is not
        /// a member of the enum.
        /// </summary>
        private bool isTradingRequest(string LShGetTranCode)
        {
            bool FlstBuySell = false;
            // Enum.Parse accepts a member name or a numeric string and matches names
            // case-sensitively. A numeric string that is not a defined member still parses without
            // an error and then fails both comparisons.
            Constants.TradeRequestTranCode TranCd = (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), LShGetTranCode);
            // The if/else only mirrors the comparison. The result equals the two equality tests
            // combined with OR, and the initial false is overwritten on every path.
            if ((TranCd == Constants.TradeRequestTranCode.Frm5paisaNseFnoOB) ||
                (TranCd == Constants.TradeRequestTranCode.Frm5paisaBseFnoOB))
            {
                FlstBuySell = true;
            }
            else
            {
                FlstBuySell = false;
            }
            return FlstBuySell;
        }

        /// <summary>
        /// Start failures are reported through the messenger handler instead of thrown to the
        /// caller. Starting a thread that was already started raises ThreadStateException.
        /// </summary>
        private void StartTradeConfirmationThread(Thread thread)
        {
            try
            {
                // The thread's state is not checked first. The catch clauses below decide what
                // happens on a second start or on a failure to create the thread.
                thread.Start();
            }
            catch (ThreadStateException ex)
            {
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
            catch (InvalidOperationException ex)
            {
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
            catch (System.Security.SecurityException ex)
            {
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
            catch (OutOfMemoryException ex)
            {
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
            catch (ThreadAbortException)
            {
                // Reported with a literal text through the general message event, not through the
                // messenger handler. The runtime rethrows the abort after this block.
                GeneralEvents.SendMsgEvent(GeneralEvents.Reference, null, "Thread Abort Exception");
            }
            catch (Exception ex)
            {
                // Any other failure is reported as its message and stack trace with no prefix, the
                // same format as the specific catches above.
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Abort raises ThreadAbortException inside the target thread, which the worker loop turns
        /// into a clean exit. Failures are reported, not thrown. When a thread aborts itself, the
        /// exception caught here is rethrown by the runtime at the end of the catch.
        /// </summary>
        private void AbortTradeConfirmationThread(Thread thread)
        {
            try
            {
                // Abort returns without waiting for the target thread to finish. A thread that has
                // not been started does not end here, because the runtime defers the abort until
                // the thread is started.
                thread.Abort();
            }
            catch (System.Security.SecurityException ex)
            {
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
            catch (ThreadStateException ex)
            {
                // ThreadStateException here covers aborting a thread that is suspended. It is
                // reported with no prefix, as the other failures are.
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
            catch (ThreadAbortException)
            {
                GeneralEvents.SendMsgEvent(GeneralEvents.Reference, null, "Thread Abort Exception");
            }
            catch (Exception ex)
            {
                OnMessengerConfirmation_(ex.Message + ex.StackTrace);
            }
        }

    }
}
