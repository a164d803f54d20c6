/*
 * Routes trade-server messages, which arrive as arrays of string fields, and turns completed chart
 * buffers into graph responses. A background thread started by StartProcessingThread loops in
 * ProcessServerTradeData and hands each dequeued field array to ProcessTradeTigerTradeData. That
 * method reads an OrderReportHeader and either answers directly with a GeneralMessage of TransCode
 * 99 or passes the fields to an order processor chosen by transaction code. ProcessGraphRequest
 * subscribes a GraphKey with GraphServer and adds the key's string to kr. PushExchangeData later
 * sends the finished buffer only while that string is still in kr, then removes it and
 * unsubscribes. Each reply built here goes to the first entry of ServerListener.ConnList.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Net.Sockets;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Data;


namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Dispatches one message from the trade server. The value from header.GetMessageLength is
        /// used as the transaction code: it is compared as a string and also parsed with
        /// Int16.Parse and cast to TradeRequestTranCode. A non-numeric value therefore throws
        /// FormatException, which the catch at the end logs before the message is dropped.
        /// </summary>
        public void ProcessTradeTigerTradeData(Global.Constants.Server server, String[] data)
        {
            try
            {
                // With no client connection there is no one to reply to, so the message is dropped
                // without logging.
                if (ServerListener.ConnList != null && ServerListener.ConnList.Count > 0)
                {
                    OrderReportHeader header = OrderReportHeader.GetHeader(data);
                    // This value is compared with the login acknowledgement code here and is
                    // parsed again further down as the transaction code.
                    string IsHeartBeatPing = header.GetMessageLength();
                    // A login acknowledgement that arrives while kd is false is only logged, and
                    // the method returns before any reply is built. When kd is true, the same
                    // message continues to the version check.
                    if (APIUtility.IsEqual(IsHeartBeatPing, ((int)Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_LOGIN_ACK).ToString()) && !kd)
                    {
                        APILogger.Instance.Info("0032:LoginFailed:Connection with the server is ");
                        return;
                    }
                    else if (header.GetVersionNumber() == "99" && data.Length >= 9)
                    {
                        // A header version of "99" with at least 9 fields is answered directly
                        // with a TransCode 99 GeneralMessage, and its error code depends on the
                        // transaction code.
                        GeneralMessage response = GeneralMessage.GetNewEmptyGeneralMessage();
                        response.TransCode = 99;
                        // Login and logout acknowledgements get error code 1. The eight exit and
                        // cancel codes get 11. Any other code keeps the error code that
                        // GetNewEmptyGeneralMessage set.
                        switch ((Constants.TradeRequestTranCode)Int16.Parse(header.GetMessageLength()))
                        {
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_LOGIN_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_LOGOUT_ACK:
                                {
                                    response.SetErrorCode(1);
                                }
                                break;
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_NORMAL_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ALL_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_SELECTED_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_MAKER_MODIFIER_CPTOTT:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ALL_GTD_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ALL_REPEAT_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ONSELECTED_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_ALL_ORDER:
                                {
                                    response.SetErrorCode(11);
                                    if (!APIUtility.IsEmpty(header.GetDescription()))
                                    {
                                        // A timestamp code is set only when the description
                                        // contains TnWConstants.TIMESTAMP_REQUIRED. The code is
                                        // the second piece of the description after splitting on
                                        // '$', so a description "X$123" gives "123".
                                        if (APIUtility.IsContains(header.GetDescription(), TnWConstants.TIMESTAMP_REQUIRED))
                                        {
                                            string[] desc = APIUtility.Split(header.GetDescription(), '$');
                                            response.SetTimeStampCode(desc[1]);
                                        }
                                    }
                                }
                                break;
                        }
                        // The reply text is taken from the tenth field, data[9].
                        response.Message = data[9];
                        // FirstOrDefault takes the first entry of ConnList, so the reply is sent
                        // to that one connection's key.
                        KeyValuePair<int, StateObject> current = ServerListener.ConnList.FirstOrDefault();
                        ServerListener.SendDataToID(current.Key, response.StructToByte());
                        APILogger.Instance.Info("MSG:Login Response" + response.GetStructInfo());
                        // The sent reply is tracked only when both APITracker.Reference and
                        // APISettings.Reference exist and IsGeneral is on. IsSimple then decides
                        // whether the GetStructInfo summary or ToString text is recorded.
                        if (APITracker.Reference != null)
                        {
                            if (APISettings.Reference != null)
                            {
                                if (APISettings.Reference.IsGeneral)
                                {
                                    if (APISettings.Reference.IsSimple)
                                    {
                                        APITracker.Reference.SentData(response.GetStructInfo());
                                    }
                                    else
                                    {
                                        APITracker.Reference.SentData(response.ToString());
                                    }
                                }
                            }
                        }

                        // Returning here stops a version-99 message from also going through the
                        // order-book dispatch below.
                        return;
                    }
                    // This point is reached for any version other than "99", for "99" with fewer
                    // than 9 fields, and for a login acknowledgement when kd is true.
                    Constants.TradeRequestTranCode code = (Constants.TradeRequestTranCode)Int16.Parse(header.GetMessageLength());
                    // Only order-book messages are dispatched. For any other message the method
                    // ends without doing anything.
                    if (header.IsOrderBook())
                    {
                        switch (code)
                        {
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_LOGIN_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_LOGOUT_ACK:
                                byte[] bytes = ToBytes(data);
                                break;
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_BOOKRES_ACK:
                                CashOrderReportResponse response = QueueConnectionManager.GetOrderResponse();
                                break;
                            case Constants.TradeRequestTranCode.RCV_CODE_FO_TR_RMS_BOOKRES_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_FO_TRM_RMS_BOOKRES_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_CURRENCY_F0_TR_RMS_BOOKRES_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_REPORT_BOOK_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_REPORT_REQUEST_TRAIL_ACK:
                            case Constants.TradeRequestTranCode.RCV_CODE_RESPONSE_CP_TO_TT:
                                // A header error code of "99" means the request could not be
                                // served. Instead of processing the orders, a TransCode 99 reply
                                // with the fixed text "Resource not available" goes to the first
                                // client.
                                if (header.GetErrorCode() == "99")
                                {
                                    GeneralMessage rms_Response = GeneralMessage.GetNewEmptyGeneralMessage();
                                    rms_Response.TransCode = 99;
                                    // The numeric error code is the second '$' piece of the fourth
                                    // field, so data[3] = "E$42" gives 42. Without a '$' the error
                                    // code keeps its default. A non-numeric piece makes
                                    // Convert.ToInt32 throw, and the outer catch logs it.
                                    string[] splitMesage = APIUtility.Split(data[3], '$');
                                    if (splitMesage.Length >= 2)
                                    {
                                        rms_Response.SetErrorCode(Convert.ToInt32(splitMesage[1]));
                                    }
                                    rms_Response.Message = "Resource not available";
                                    KeyValuePair<int, StateObject> current1 = ServerListener.ConnList.FirstOrDefault();
                                    ServerListener.SendDataToID(current1.Key, rms_Response.StructToByte());
                                    APILogger.Instance.Info("MSG:Login Response" + rms_Response.GetStructInfo());
                                    if (APITracker.Reference != null)
                                    {
                                        if (APISettings.Reference != null)
                                        {
                                            if (APISettings.Reference.IsGeneral)
                                            {
                                                if (APISettings.Reference.IsSimple)
                                                {
                                                    APITracker.Reference.SentData(rms_Response.GetStructInfo());
                                                }
                                                else
                                                {
                                                    APITracker.Reference.SentData(rms_Response.ToString());
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // When the header error code is not "99", the whole field
                                    // array goes to ProcessTradeTigerOrders.
                                    ProcessTradeTigerOrders(data);
                                }
                                break;
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_NORMAL:
                            case Constants.TradeRequestTranCode.RCV_CODE_REPEAT_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_REPEAT_ORDER_WITH_MODIFIED_QUANTITY:
                            case Constants.TradeRequestTranCode.RCV_CODE_REPEAT_ORDER_WITH_MODIFIED_PRICE:
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_INTER_COMMODITYSPREAD:
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_INTRA_COMMODITYSPREAD:
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_OPTIONSPREAD:
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_INTER_CURRENCYSPREAD:
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_INTRA_CURRENCYSPREAD:
                            case Constants.TradeRequestTranCode.RCV_CODE_NEW_ORDER_NEAR_CURRENCYSPREAD:
                            case Constants.TradeRequestTranCode.RCV_CODE_MODIFY_PENDING_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_PENDING_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_HOLD_PENDING_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_MODIFY_GTD_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCELGTD_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_HOLD_GTD_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_MODIFY_GTT_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_GTT_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_HOLD_GTT_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_MODIFY_ROBO_PULLING_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_ROBO_PULLING_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_MODIFY_ROBO_TRAILING_ORDER:
                                // New, repeat, spread, modify, cancel and hold requests all go to
                                // the one-argument ProcessOrders overload.
                                ProcessOrders(data);
                                break;
                            case Constants.TradeRequestTranCode.RCV_CODE_MOFIDY_CLICKNGO_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_CLICKNGO_ORDER:
                                // The click-and-go modify and cancel codes are passed to
                                // ExitOrderBook.
                                byte[] bytes1 = ExitOrderBook(data);
                                break;
                            // These five codes go to ProcessExitOrders, and the three codes below
                            // go to the two-argument ProcessOrders overload, both tagged
                            // TransCode.ORDERBOOK. Together the two groups are the same eight
                            // codes that receive error code 11 in the version-99 branch.
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ALL_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ALL_GTD_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ALL_REPEAT_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_ONSELECTED_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_ALL_ORDER:
                                ProcessExitOrders(data, APIConstants.TransCode.ORDERBOOK);
                                break;
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_EXIT_NORMAL_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_CANCEL_SELECTED_ORDER:
                            case Constants.TradeRequestTranCode.RCV_CODE_MAKER_MODIFIER_CPTOTT:
                                ProcessOrders(data, APIConstants.TransCode.ORDERBOOK);
                                break;
                            // Feed responses and any code not listed above are ignored.
                            case Constants.TradeRequestTranCode.RCV_CODE_TRADE_RMS_FEEDRES:
                                break;
                            default:
                                break;
                        }
                        bool check = header.GetVersionNumber() != "99";
                        
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from parsing, indexing or sending is caught and logged here, so
                // the dequeue loop that calls this method keeps running.
                APILogger.Instance.Error(ex.ToString());
            }
        }
        /// <summary>
        /// Receives feed-server messages. The body is empty, so every such message is discarded.
        /// </summary>
        public void ProcessTradeTigerFeedServerData(Global.Constants.Server server, String[] data)
        {

        }

        #region Private Methods
        /// <summary>
        /// Starts two named threads: TRADEPROCESSQUEUE runs ProcessServerTradeData and
        /// FEEDPROCESSQUEUE runs ProcessServerFeedData. Each thread is started, named and marked as
        /// a background thread before Resume is called on it.
        /// </summary>
        private void StartProcessingThread()
        {
            try
            {
                TradeMgmtProcesstrhr = ThreadUtility.Start(ProcessServerTradeData);
                ThreadUtility.SetThreadName(TradeMgmtProcesstrhr, "TRADEPROCESSQUEUE");
                ThreadUtility.MarkBackGroungThread(TradeMgmtProcesstrhr, true);
                ThreadUtility.Resume(TradeMgmtProcesstrhr);

                FeedMgmtProcesstrhr = ThreadUtility.Start(ProcessServerFeedData);
                ThreadUtility.SetThreadName(FeedMgmtProcesstrhr, "FEEDPROCESSQUEUE");
                ThreadUtility.MarkBackGroungThread(FeedMgmtProcesstrhr, true);
                ThreadUtility.Resume(FeedMgmtProcesstrhr);
            }
            catch (Exception ex)
            {
                // A failure is reported by raising a ShowWarningEvent with the exception text and
                // stack trace, not by rethrowing.
                GeneralEvents.Reference.Raise(null, new ShowWarningEvent("Exception in StartProcessingThread : ", APIUtility.ToString(ex), "ServerError", ex.StackTrace));
            }
        }

        /// <summary>
        /// Stops whichever of the two processing threads exists. A null thread field is skipped, so
        /// this can be called even if starting failed partway through.
        /// </summary>
        private void StopProcessingThread()
        {
            try
            {
                if (TradeMgmtProcesstrhr != null)
                    ThreadUtility.Stop(TradeMgmtProcesstrhr);
                if (FeedMgmtProcesstrhr != null)
                    ThreadUtility.Stop(FeedMgmtProcesstrhr);
            }
            catch (Exception ex)
            {
                // As in StartProcessingThread, an exception here is raised as a warning event and
                // is not rethrown.
                GeneralEvents.Reference.Raise(null, new ShowWarningEvent("Exception in StopProcessServerThread : ", APIUtility.ToString(ex), "ServerError", ex.StackTrace));
            }
        }

        /// <summary>
        /// Loops without end on the TRADEPROCESSQUEUE thread, passing each dequeued field array to
        /// ProcessTradeTigerTradeData as data from the primary server. The loop ends only when the
        /// thread is stopped. Because ProcessTradeTigerTradeData catches its own exceptions, a bad
        /// message does not end the loop.
        /// </summary>
        private void ProcessServerTradeData()
        {
            while (true)
            {
                ProcessTradeTigerTradeData(Constants.Server.Primary, ProcessTradeData.DeQueue());
            }
        }

        /// <summary>
        /// Turns a chart buffer into a GraphResponse and sends it to the first client. This happens
        /// only when the buffer's status is "COMPLETED" and its key string is still in kr. The key
        /// is removed before the reply is built, so a second completed push for the same key
        /// returns at the Contains check.
        /// </summary>
        private void PushExchangeData(ChartBuffer data, bool isTrue)
        {
            try
            {
                if (data.GetStatus() == "COMPLETED")
                {
                    if (!kr.Contains(data.GraphKey.ToString()))
                    {
                        return;
                    }
                    bool isRemoved = kr.Remove(data.GraphKey.ToString());
                    GraphResponse response = new GraphResponse();
                    response.SetSecurityID(data.GraphKey.GetSecurityID());
                    response.SetSecurityName(data.GraphKey.GetSecurityName());
                    Constants.GraphDataType chartInfoDataType = data.GraphKey.DataType;
                    response.DataType = chartInfoDataType.ToString();
                    response.RecordCount = data.GraphData.Data.Count;
                    response.CorporateCount = data.GraphData.CorporateAction.Count;
                    int index = 0;
                    // Prices and ratios are formatted to 4 decimals when ExchangeName is
                    // "NSECurrency", and to 2 decimals otherwise.
                    int decimals = response.ExchangeName == "NSECurrency" ? 4 : 2;
                    CorporateActionDataItem[] corporateActions = new CorporateActionDataItem[data.GraphData.CorporateAction.Count];
                    // index advances only after an item has been stored. If building one item
                    // throws, the error is logged and the next item takes that slot, which leaves
                    // null entries at the end of the array.
                    foreach (CorporateAction action in data.GraphData.CorporateAction)
                    {
                        try
                        {
                            CorporateActionDataItem actionItem = new CorporateActionDataItem();
                            actionItem.Type = action.Type;
                            actionItem.SetAdjustmentFactor(APIUtility.FormatDecimal(action.GetAdjustmentFactor().ToString(), decimals));
                            actionItem.SetFromDate((int)action.GetFromDate());
                            actionItem.SetToDate((int)action.ToDate);
                            actionItem.SetRatio(APIUtility.FormatDecimal(action.GetRatio().ToString(), decimals));
                            actionItem.SetRemarks(action.Remarks);
                            corporateActions[index] = actionItem;
                            index++;
                        }
                        catch (Exception ex)
                        {
                            APILogger.Instance.LogException(ex);
                        }
                    }
                    response.CorporateActionDataItemList = corporateActions;
                    index = 0;
                    GraphResponseDataItem[] dataItems = new GraphResponseDataItem[data.GraphData.Data.Count];
                    foreach (GraphDataItem graphItem in data.GraphData.Data)
                    {
                        try
                        {
                            GraphResponseDataItem dataItem = new GraphResponseDataItem();
                            dataItem.SetOpen(APIUtility.FormatDecimal(graphItem.Open.ToString(), decimals));
                            dataItem.SetHigh(APIUtility.FormatDecimal(graphItem.High.ToString(), decimals));
                            dataItem.Time = graphItem.Time;
                            dataItem.SetLow(APIUtility.FormatDecimal(graphItem.Low.ToString(), decimals));
                            dataItem.SetClose(APIUtility.FormatDecimal(graphItem.Close.ToString(), decimals));
                            dataItem.SetAveragePrice(APIUtility.FormatDecimal(graphItem.AvgPrice.ToString(), decimals));
                            dataItem.SetTradeCount((int)graphItem.GetTradeCount());
                            dataItem.Date = graphItem.Date;
                            // Volume is parsed as Int16, so a volume above 32767 throws
                            // OverflowException, and that item is skipped the same way.
                            dataItem.SetVolume(Int16.Parse(graphItem.GetVolume().ToString()));
                            dataItems[index] = dataItem;
                            index++;
                        }
                        catch (Exception ex)
                        {
                            APILogger.Instance.LogException(ex);
                        }
                    }
                    response.GraphResponseDataItemList = dataItems;
                    chartInfoDataType = data.GraphKey.DataType;
                    // TransCode is 61 for Index, 62 for Trade and 63 for Futures. Any other data
                    // type keeps the response's default TransCode.
                    switch (chartInfoDataType)
                    {
                        case Constants.GraphDataType.Index:
                            response.TransCode = 61;
                            break;
                        case Constants.GraphDataType.Trade:
                            response.TransCode = 62;
                            break;
                        case Constants.GraphDataType.Futures:
                            response.TransCode = 63;
                            break;
                        default:
                            break;
                    }
                    KeyValuePair<int, StateObject> current = ServerListener.ConnList.FirstOrDefault();
                    ServerListener.SendDataToID(current.Key, response.StructToByte());
                    APILogger.Instance.Info("MSG:GraphResponse:" + response.GetStructInfo());
                    if (APITracker.Reference != null)
                    {
                        if (APISettings.Reference != null)
                        {
                            if (APISettings.Reference.IsGeneral)
                            {
                                if (APISettings.Reference.IsSimple)
                                {
                                    APITracker.Reference.SentData(response.GetStructInfo());
                                }
                                else
                                {
                                    APITracker.Reference.SentData(response.ToString());
                                }
                            }
                        }
                    }
                    // The key's subscription with GraphServer is released only after the reply has
                    // been sent.
                    GraphServer.Reference.Unsubscribe(this, data.GraphKey, false, null);
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.LogException(ex);
            }
        }

        /// <summary>
        /// The three transaction hooks, PreSendTransaction in two overloads and
        /// PostSendTransaction, have empty bodies, so calling them has no effect.
        /// </summary>
        private void PreSendTransaction(ChartBuffer data, string key)
        {
        }

        private void PreSendTransaction(ChartBuffer data)
        {
        }

        private void PostSendTransaction(ChartBuffer data)
        {
        }

        /// <summary>
        /// Handles a client's graph request: it builds a GraphKey from the request's token,
        /// identifier and security name, subscribes that key with GraphServer, and adds the key
        /// string to kr so that PushExchangeData will accept the completed buffer.
        /// </summary>
        private void ProcessGraphRequest(byte[] data)
        {
            try
            {
                GraphRequest request = GraphRequest.GetRequestObject(data);
                // The request is tracked on arrival, using the same IsGeneral and IsSimple rules
                // that apply to sent replies.
                APILogger.Instance.Info("MSG:GraohRequest" + request.GetStructInfo());
                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                            {
                                APITracker.Reference.ReceivedData(request.GetStructInfo());
                            }
                            else
                            {
                                APITracker.Reference.ReceivedData(request.ToString());
                            }
                        }
                    }
                }
                GraphKey chartInfoKey = new GraphKey();
                short exchange = request.GetToken();
                chartInfoKey.SetExchange(request.GetToken());
                // The identifier and security name are set only when the request carries them. A
                // null value leaves the key's existing value in place.
                if (request.GetIdentifier() != null)
                {
                    chartInfoKey.SetSecurityID(request.GetIdentifier());
                }
                if (request.GetSecurityName() != null)
                {
                    chartInfoKey.SetSecurityName(request.GetSecurityName());
                }
                int instrumentToken = 0;
                // A key whose data type is Futures returns before it is added to kr or subscribed.
                if (chartInfoKey.GetChartInfoDataType() == Constants.GraphDataType.Futures)
                {
                    return;
                }
                short interval = request.GetInterval();
                // The transaction is set to 0 on every key before the key's string is used with
                // kr.
                chartInfoKey.SetTransaction(instrumentToken);
                // A repeated request for a key already in kr first removes it and unsubscribes,
                // then adds it again and subscribes anew. This asks GraphServer for the buffer
                // again rather than keeping the earlier subscription.
                if (kr.Contains(chartInfoKey.ToString()))
                {
                    bool isRemoved = kr.Remove(chartInfoKey.ToString());
                    GraphServer.Reference.Unsubscribe(this, chartInfoKey, false, null);
                    kr.Add(chartInfoKey.ToString());
                    ChartBuffer chartInfo = GraphServer.Reference.Subscribe(this, chartInfoKey);
                }
                else
                {
                    kr.Add(chartInfoKey.ToString());
                    ChartBuffer chartInfo = GraphServer.Reference.Subscribe(this, chartInfoKey);
                }
                // After processing, the request is logged and tracked a second time, with the same
                // text that was recorded on arrival.
                APILogger.Instance.Info("MSG:GraphRequest Processed:" + request.GetStructInfo());
                if (APITracker.Reference != null)
                {
                    if (APISettings.Reference != null)
                    {
                        if (APISettings.Reference.IsGeneral)
                        {
                            if (APISettings.Reference.IsSimple)
                            {
                                APITracker.Reference.ReceivedData(request.GetStructInfo());
                            }
                            else
                            {
                                APITracker.Reference.ReceivedData(request.ToString());
                            }
                        }
                    }
                }
            }
            catch (KeyNotFoundException ex)
            {
                // Both KeyNotFoundException and any other exception are only logged, so a failed
                // request leaves no reply and no error for the client.
                APILogger.Instance.LogException(ex);
            }
            catch (Exception ex)
            {
                APILogger.Instance.LogException(ex);
            }
        }
        #endregion
    }
}
