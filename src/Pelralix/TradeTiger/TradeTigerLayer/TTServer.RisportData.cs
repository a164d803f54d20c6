/*
 * Turns the delimited string records taken from the feed queue into binary response structures and
 * sends each one to the first entry in ServerListener.ConnList. ProcessFeedQueue keeps passing
 * dequeued records to Send, which drops short or filtered records, forwards general messages, and
 * then routes on the request type in field 7: fresh-order confirmations, CC data, balances or
 * market depth. ProcessRisportData handles exchange acknowledgements: it reads field 12 as an ack
 * code and maps the other fields with one of three layouts. The order and Risport paths also pass
 * each sent structure to APITracker when the settings enable order tracking, and the
 * general-message path does so when they enable general tracking.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    public partial class TTServer
    {
        /// <summary>
        /// Returns the serialized confirmation after sending it, or null when the user check fails
        /// or any step throws. Which array positions are read depends on the ack code in field 12,
        /// so the same field means different things in each group below.
        /// </summary>
        private byte[] ProcessRisportData(string[] arrStringData)
        {
            try
            {
                // Only a trade village user whose subscription map lists this token, or who has
                // the client entry named after the terminal user, or any admin, gets the response;
                // SubBrkClients must be set for both, otherwise null is returned and nothing is sent.
                if ((UserInfo.UserType == Constants.UserType.TradeVillageUser && SubBrkClients != null &&
                     (SubBrkClients.Where(i => i.Value.Count(t => t == arrStringData[1]) > 0).Count() > 0 ||
                      UserInfo.ClientList.FirstOrDefault(i => i.User_ID == Constants.TT_USER_NAME.ToTitleCase().Trim()) != null)) ||
                    (SubBrkClients != null && UserInfo.UserType == Constants.UserType.Admin))
                {
                    // Field 12 drives both the switch and RequestID. A code outside all three
                    // groups leaves every field at its default, but the object is still serialized
                    // and sent.
                    var responseCode = (Constants.ExchangeAckCode)arrStringData[12].ToInt();
                    var objRisportResponse = new EchangeOrderConfirmation();

                    APILogger.Instance.Info(TTMessages.ExchangeResponseProcess);
                    // The groups differ only in layout. Each one sets Exchange, the token, the
                    // order numbers and prices from different positions, then sets TransCode.
                    switch (responseCode)
                    {
                        // In this layout the order fields run in sequence from field 18 to field
                        // 36, and field 9 carries the item token.
                        case Constants.ExchangeAckCode.AP_ACCEPTED:
                        case Constants.ExchangeAckCode.ACCEPTED:
                        case Constants.ExchangeAckCode.AP_AMENDED:
                        case Constants.ExchangeAckCode.AMENDED:
                        case Constants.ExchangeAckCode.Part_EXECUTED:
                        case Constants.ExchangeAckCode.EXECUTED:
                        case Constants.ExchangeAckCode.PART_DELETED:
                        case Constants.ExchangeAckCode.DELETED:
                        case Constants.ExchangeAckCode.ALREADY_ACTIVE:
                        case Constants.ExchangeAckCode.ALREADY_TRIGGERED:
                        case Constants.ExchangeAckCode.ALREADY_CANCELLED:
                        case Constants.ExchangeAckCode.EXCHANGE_REJECTED:
                        case Constants.ExchangeAckCode.PART_TRADED:
                        case Constants.ExchangeAckCode.TRADED:
                        case Constants.ExchangeAckCode.PART_CANCELED:
                        case Constants.ExchangeAckCode.CANCELED:
                        case Constants.ExchangeAckCode.MOD_REJECTED:
                        case Constants.ExchangeAckCode.REJECTED:
                        case Constants.ExchangeAckCode.AP_REJECTED:
                        case Constants.ExchangeAckCode.AR_REJECTED:
                        case Constants.ExchangeAckCode.BSE_EQUITY_PLACEMENT_REJECTED:
                            objRisportResponse.RequestID = (short)arrStringData[12].ToInt();
                            objRisportResponse.LogTime = arrStringData[13];
                            objRisportResponse.RecordType = arrStringData[10];
                            objRisportResponse.ExchangeOrderNumber = arrStringData[23].ToInt();
                            objRisportResponse.BookType = arrStringData[14].ToString();
                            objRisportResponse.ItemToken = arrStringData[9].ToString();
                            objRisportResponse.Exchange = arrStringData[19].ToString();
                            // The incoming exchange value is rewritten to a description string:
                            // the Equity description becomes OptionTypeEN.Other and the FNO
                            // description becomes XX. Any other value passes through unchanged.
                            // The same mapping is repeated in each group.
                            if (objRisportResponse.Exchange == ExchangeTypeEN.Equity.GetDescription())
                                objRisportResponse.Exchange = OptionTypeEN.Other.GetDescription();
                            else if (objRisportResponse.Exchange == ExchangeTypeEN.FNO.GetDescription())
                                objRisportResponse.Exchange = OptionTypeEN.XX.GetDescription();
                            objRisportResponse.OrderNumber = arrStringData[20].ToInt();
                            // CPTTrimming receives the object's current ClientCode and the raw
                            // field 18, and its return value becomes the client code.
                            objRisportResponse.ClientCode = CPTTrimming(objRisportResponse.ClientCode, arrStringData[18].ToString());
                            objRisportResponse.ProCli = arrStringData[21].ToInt();
                            objRisportResponse.Quantity = arrStringData[22].ToInt();
                            objRisportResponse.ExchangeOrderNumber = arrStringData[23].ToInt();
                            objRisportResponse.DisclosedQuantity = arrStringData[24].ToInt();
                            objRisportResponse.Price = arrStringData[25].ToDouble();
                            objRisportResponse.TriggerPrice = arrStringData[26].ToDouble();
                            objRisportResponse.TradePrice = arrStringData[27].ToDouble();
                            objRisportResponse.Instrument = arrStringData[28].ToString();
                            objRisportResponse.BuyOrSell = arrStringData[29].ToString();
                            // This layout carries no message or symbol, so both are set to empty
                            // strings rather than left unset.
                            objRisportResponse.Message = string.Empty;
                            objRisportResponse.Symbol = string.Empty;
                            objRisportResponse.OpenOrClose = arrStringData[30].ToString();
                            objRisportResponse.ExchangeOrderStatus = arrStringData[31].ToString();
                            objRisportResponse.RejectionReason = arrStringData[32].ToString();
                            objRisportResponse.PendingQuantity = arrStringData[33].ToInt();
                            objRisportResponse.TradedQuantity = arrStringData[34].ToInt();
                            objRisportResponse.CancelledQuantity = arrStringData[35].ToInt();
                            objRisportResponse.TotalQuantity = arrStringData[36].ToInt();
                            // All codes in this group produce TransCode 13, except PART_DELETED,
                            // which is sent as 14.
                            objRisportResponse.TransCode = 13;
                            if (responseCode == Constants.ExchangeAckCode.PART_DELETED)
                                objRisportResponse.TransCode = 14;
                            break;

                        // In this layout, confirmations, rejections, freezes and errors carry the
                        // token in field 30 and the rejection reason in field 15. Quantities are
                        // not read here.
                        case Constants.ExchangeAckCode.PRICE_CONFIRMATION:
                        case Constants.ExchangeAckCode.ORDER_MOD_REJECTED:
                        case Constants.ExchangeAckCode.ORDER_CANCEL_REJECTED:
                        case Constants.ExchangeAckCode.ORDER_CONFIRMATION:
                        case Constants.ExchangeAckCode.ORDER_MOD_CONFIRMATION:
                        case Constants.ExchangeAckCode.ORDER_CANCEL_CONFIRMATION:
                        case Constants.ExchangeAckCode.ORDER_REJECTED:
                        case Constants.ExchangeAckCode.FREEZE_TO_CONTROL:
                        case Constants.ExchangeAckCode.FREEZE_REJECTED:
                        case Constants.ExchangeAckCode.ORDER_ERROR:
                        case Constants.ExchangeAckCode.ORDER_CONFIRMATION_LEG1:
                        case Constants.ExchangeAckCode.ORDER_CANCEL_LEG1:
                        case Constants.ExchangeAckCode.BATCH_ORDER_CANCEL:
                            objRisportResponse.RecordType = arrStringData[10];
                            objRisportResponse.RequestID = (short)arrStringData[12].ToInt();
                            objRisportResponse.LogTime = arrStringData[13];
                            // The token is trimmed here but not in the first group, so padding in
                            // field 30 does not reach the client.
                            objRisportResponse.ItemToken = arrStringData[30].ToString().Trim();
                            objRisportResponse.RejectionReason = arrStringData[15].ToString();
                            objRisportResponse.BookType = arrStringData[16];
                            objRisportResponse.Symbol = arrStringData[17].ToString();
                            objRisportResponse.ExchangeOrderNumber = arrStringData[18].ToInt();
                            objRisportResponse.ClientCode = arrStringData[19];
                            objRisportResponse.Exchange = arrStringData[25];
                            if (objRisportResponse.Exchange == ExchangeTypeEN.Equity.GetDescription())
                                objRisportResponse.Exchange = OptionTypeEN.Other.GetDescription();
                            else if (objRisportResponse.Exchange == ExchangeTypeEN.FNO.GetDescription())
                                objRisportResponse.Exchange = OptionTypeEN.XX.GetDescription();
                            objRisportResponse.OrderNumber = arrStringData[26].ToInt();
                            // Trigger price is read as a double in this layout, so a fractional
                            // value is kept.
                            objRisportResponse.TriggerPrice = arrStringData[28].ToDouble();
                            objRisportResponse.BuyOrSell = arrStringData[31].ToString();
                            objRisportResponse.Message = arrStringData[32].ToString();
                            objRisportResponse.OrderStatus = arrStringData[33].ToString();
                            objRisportResponse.Price = arrStringData[27].ToDouble();
                            objRisportResponse.TransCode = 13;
                            break;

                        // Trades and stop-loss triggers always go out with TransCode 14. The token
                        // comes from field 34, the client code from field 27 and the traded price
                        // from field 25.
                        case Constants.ExchangeAckCode.STOP_LOSS_TRIGGERED:
                        case Constants.ExchangeAckCode.TRADE_CONFIRMATION:
                            objRisportResponse.TransCode = 14;
                            objRisportResponse.RecordType = arrStringData[10];
                            objRisportResponse.RequestID = (short)arrStringData[12].ToInt();
                            objRisportResponse.LogTime = arrStringData[13];
                            objRisportResponse.RejectionReason = arrStringData[15].ToString();
                            objRisportResponse.BookType = arrStringData[16];
                            objRisportResponse.ItemToken = arrStringData[34].ToString().Trim();
                            objRisportResponse.Symbol = arrStringData[17].ToString();
                            objRisportResponse.ExchangeOrderNumber = arrStringData[18].ToInt();
                            objRisportResponse.ClientCode = arrStringData[27];
                            objRisportResponse.Exchange = arrStringData[19];
                            if (objRisportResponse.Exchange == ExchangeTypeEN.Equity.GetDescription())
                                objRisportResponse.Exchange = OptionTypeEN.Other.GetDescription();
                            else if (objRisportResponse.Exchange == ExchangeTypeEN.FNO.GetDescription())
                                objRisportResponse.Exchange = OptionTypeEN.XX.GetDescription();
                            objRisportResponse.OrderNumber = arrStringData[20].ToInt();
                            objRisportResponse.BuyOrSell = arrStringData[35].ToString();
                            objRisportResponse.Price = arrStringData[22].ToDouble();
                            objRisportResponse.ProCli = arrStringData[21].ToInt();
                            objRisportResponse.Instrument = arrStringData[23];
                            // Trade price is read as a double in this layout, as in the first
                            // group.
                            objRisportResponse.TradePrice = arrStringData[25].ToDouble();
                            objRisportResponse.Quantity = arrStringData[24].ToInt();
                            objRisportResponse.OrderStatus = arrStringData[36].ToString();
                            break;
                    }

                    // The same object is serialized once. Those bytes are sent, and the same bytes
                    // are returned to the caller.
                    byte[] byteRisport = objRisportResponse.StructToByte();
                    // The response always goes to the key of the first connection in ConnList, not
                    // to a connection chosen per user.
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, byteRisport);
                    APILogger.Instance.Info("Response to user object:" + objRisportResponse.GetStructInfo());
                    // Tracking needs both references and IsOrder. IsSimple chooses the
                    // GetStructInfo text over ToString.
                    if (APITracker.Reference != null && APISettings.Reference != null && APISettings.Reference.IsOrder)
                    {
                        if (APISettings.Reference.IsSimple)
                        {
                            APITracker.Reference.SentData(objRisportResponse.GetStructInfo());
                        }
                        else
                        {
                            APITracker.Reference.SentData(objRisportResponse.ToString());
                        }
                    }
                    return byteRisport;
                }
                return null;
            }
            catch (Exception Ex)
            {
                // Exceptions are only logged, and the method then falls through to return null.
                APILogger.Instance.Info(Ex.ToString());
            }
            return null;
        }

        /*
        Description : Contructing Fresh Order Response
        Parameter :  Response Array, API
        Return Type : None
        */
        private void ForwardSafeFreshOrderResponse(string[] arrStringData, APIConstants.TransCode enmTransCode = APIConstants.TransCode.Order)
        {
            // Fields from index 9 onward are joined again with the link-layer field delimiter and
            // then split on the record delimiter. For example, a 12-field array rejoins fields 9,
            // 10 and 11. Empty records are dropped.
            var proOrder = string.Join(TradeTigerLinkLayer.LinksData.Send.FieldDelimiter, arrStringData, 9, arrStringData.Length - 9)
                .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

            var objOrderConfirmation = new OrderResponse();
            var lstOrderConfirmationItem = new List<OrderConfirmationItem>();
            // Field 8 is copied as the status without translation. Unlike the bulk path, "0" and
            // "1" are not mapped. The status is also the lookup key for preParedClientsPending.
            objOrderConfirmation.Status = arrStringData[8];
            objOrderConfirmation.TransCode = (short)enmTransCode;
            // RequestID is set only when field 3 contains the StopLossNumber marker. It is the
            // text after the first '$', so "A$B" gives "B". Without the marker, RequestID is left
            // unset.
            if (arrStringData[3].Contains(value: ExResponseCode.StopLossNumber))
            {
                var arrReqIdMsg = arrStringData[3].Split('$');
                objOrderConfirmation.RequestID = arrReqIdMsg[1];
            }

            // Each record has its own try, so one malformed record is logged and skipped without
            // losing the others.
            foreach (var orderDetail in proOrder)
            {
                try
                {
                    // Only records that contain the ItemToken marker are parsed.
                    if (!(orderDetail.Contains(value: ExResponseCode.ItemToken))) continue;
                {
                    // A record can hold several items separated by '^', and each one is parsed on
                    // its own.
                    foreach (var itemDetail in orderDetail.Split('^'))
                    {
                        // The equity response parser reads the item. Items whose Validation flag
                        // is false add nothing to the list.
                        var objConfirmationItem = new Pelralix.TradeTiger.TS.Equity.OrderResponse(itemDetail);
                        if (!(objConfirmationItem.Validation)) continue;
                        // Each parsed value has the form "key=value", and only the part after the
                        // first '=' is kept. For example, "X=C001" gives "C001". An empty value
                        // becomes "", except ExchgType, which falls back to
                        // ExResponseCode.Exchange.
                        var objItem = new OrderConfirmationItem
                        {
                            ClientCode = objConfirmationItem.CPId.IsNullOrEmpty() ? "" :
                                objConfirmationItem.CPId.Split('=')[1],
                            ExchgType = objConfirmationItem.ExchangeType.IsNullOrEmpty()
                                ? ExResponseCode.Exchange
                                : objConfirmationItem.ExchangeType.Split('=')[1],
                            Exchange = objConfirmationItem.ExchangeCode.IsNullOrEmpty() ? "" :
                                objConfirmationItem.ExchangeCode.Split('=')[1],
                            ItemToken = objConfirmationItem.ItemToken.IsNullOrEmpty() ? "" :
                                objConfirmationItem.ItemToken.Split('=')[1],
                            Reason = objConfirmationItem.RejectionReason.IsNullOrEmpty() ? "" :
                                objConfirmationItem.RejectionReason.Split('=')[1]
                        };
                        lstOrderConfirmationItem.Add(objItem);
                    }
                }
                }
                catch (Exception Ex)
                {
                    APILogger.Instance.Info(Ex.ToString());
                }
            }
            // preParedClientsPending maps a status string to items keyed by list position. Items
            // stored under this response's status are merged into the list before it is sent.
            var dicUserOrderResponse = new Dictionary<int, OrderConfirmationItem>();

            if (preParedClientsPending.Count > 0)
            {
                if (preParedClientsPending.ContainsKey(objOrderConfirmation.Status))
                {
                    // If the key is found, TryGetValue replaces the empty dictionary created above
                    // with the stored one.
                    bool blnTryRemoveSafeFreshOrderResponse = preParedClientsPending.TryGetValue(objOrderConfirmation.Status, out dicUserOrderResponse);

                    if (dicUserOrderResponse.Count > 0)
                    {
                        foreach (var ic in dicUserOrderResponse)
                        {
                            // Each stored item is inserted at its key index in dictionary
                            // enumeration order. For example, a list [A,B] with {0:P} becomes
                            // [P,A,B]. This runs outside the per-record try.
                            lstOrderConfirmationItem.Insert(ic.Key, ic.Value);
                        }
                    }
                    // The entry is removed after merging, so pending items for a status are added
                    // to one response only.
                    bool blnTryRemoveSafeFreshOrderResponse1 = preParedClientsPending.Remove(objOrderConfirmation.Status);
                }
            }

            // Orders receives a copy of the merged list in its final order.
            objOrderConfirmation.Orders = lstOrderConfirmationItem.ToList();

            // Only the one response is sent to the first connection, whatever number of items the
            // list holds.
            ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, objOrderConfirmation.StructToByte());
            APILogger.Instance.Info("Order response sent to client: " + objOrderConfirmation.GetStructInfo());
            // Order tracking uses the same IsOrder and IsSimple rules as the Risport path.
            if (APITracker.Reference != null && APISettings.Reference != null && APISettings.Reference.IsOrder)
            {
                if (APISettings.Reference.IsSimple)
                {
                    APITracker.Reference.SentData(objOrderConfirmation.GetStructInfo());
                }
                else
                {
                    APITracker.Reference.SentData(objOrderConfirmation.ToString());
                }
            }
        }


        /*
         Description : Contructing Bulk Order Response
         Parameter :  Response Array, API
         Return Type : None
         */
        private void ForwardSafeBulkOrderResponse(string[] arrStringData, APIConstants.TransCode enmTransCode = APIConstants.TransCode.Order)
        {
            // Unlike the fresh-order path, the whole method sits inside one try. A failure in
            // merging or sending is reported through GeneralEvents instead of the logger.
            try
            {
                var proOrder = string.Join(TradeTigerLinkLayer.LinksData.Send.FieldDelimiter, arrStringData, 9, arrStringData.Length - 9)
                    .Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries);

                var objOrderConfirmation = new OrderResponse();
                var lstOrderConfirmationItem = new List<OrderConfirmationItem>();
                // Field 8 is translated: "0" becomes "FAILED", "1" becomes "SUCCESS", and any
                // other value is kept as it is. The translated text is then the key used for
                // preParedClientsPending.
                if (arrStringData[8] == "0")
                {
                    objOrderConfirmation.Status = "FAILED";
                }
                else if (arrStringData[8] == "1")
                {
                    objOrderConfirmation.Status = "SUCCESS";
                }
                else
                {
                    objOrderConfirmation.Status = arrStringData[8];
                }
                objOrderConfirmation.TransCode = (short)enmTransCode;
                if (arrStringData[3].Contains(value: ExResponseCode.StopLossNumber))
                {
                    var arrReqIdMsg = arrStringData[3].Split('$');
                    objOrderConfirmation.RequestID = arrReqIdMsg[1];
                }

                foreach (var orderDetail in proOrder)
                {
                    try
                    {
                        if ((!(orderDetail.Contains(value: ExResponseCode.ItemToken))))
                            continue;
                        foreach (var itemDetail in orderDetail.Split('^'))
                        {
                            // Items are parsed with the derivatives bulk parser. Its values are
                            // copied directly, without the "key=value" split used in the
                            // fresh-order path.
                            var objConfirmationItem = new Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse(itemDetail);
                            if (!(objConfirmationItem.Validation))
                                continue;
                            {
                                var objItem = new OrderConfirmationItem
                                {
                                    ClientCode = objConfirmationItem.CPId,
                                    ExchgType = objConfirmationItem.ExchangeType,
                                    ItemToken = objConfirmationItem.ItemToken,
                                    Exchange = objConfirmationItem.ExchangeCode,
                                    Reason = objConfirmationItem.RejectionReason
                                };
                                lstOrderConfirmationItem.Add(objItem);
                            }
                        }
                    }
                    catch (Exception Ex)
                    {
                        APILogger.Instance.Info(Ex.ToString());
                    }

                }
                var dicUserOrderResponse = new Dictionary<int, OrderConfirmationItem>();
                // Pending items stored under the translated status are merged by index and
                // removed, in the same way as in the fresh-order path.
                if (preParedClientsPending.Count > 0)
                {
                    if (preParedClientsPending.ContainsKey(objOrderConfirmation.Status))
                    {
                        bool blnTryRemoveSafeFreshOrderResponse = preParedClientsPending.TryGetValue(objOrderConfirmation.Status, out dicUserOrderResponse);
                        if (dicUserOrderResponse.Count > 0)
                        {
                            foreach (var ic in dicUserOrderResponse)
                            {
                                lstOrderConfirmationItem.Insert(ic.Key, ic.Value);
                            }
                        }
                        bool blnTryRemoveSafeFreshOrderResponse1 = preParedClientsPending.Remove(objOrderConfirmation.Status);
                    }
                }
                objOrderConfirmation.Orders = lstOrderConfirmationItem.ToList();
                // The response goes to the first connection's key, and the log line adds the
                // RequestID, which stays unset when field 3 lacked the stop-loss marker.
                ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, objOrderConfirmation.StructToByte());
                APILogger.Instance.Info("Tat Client response sent, Request ID : " + objOrderConfirmation.RequestID + " Response : " + objOrderConfirmation.GetStructInfo());

                if (APITracker.Reference != null && APISettings.Reference != null && APISettings.Reference.IsOrder)
                {
                    if (APISettings.Reference.IsSimple)
                    {
                        APITracker.Reference.SentData(objOrderConfirmation.GetStructInfo());
                    }
                    else
                    {
                        APITracker.Reference.SentData(objOrderConfirmation.ToString());
                    }
                }
            }
            catch (Exception ex)
            {
                // Only the message and stack trace reach the notification. The exception is not
                // rethrown.
                GeneralEvents.Reference.InvokeNotifyException(null, "Exception : " + ex.Message + "\r\nStackTrace : " + ex.StackTrace);
            }
        }
        /*
        Description : Waiting till to dequeue from the feedqueue
        Parameter :  None
        Return Type : None
        */
        private void ProcessFeedQueue()
        {
            // The loop never ends and has no exit condition. Each record taken from
            // ProcessFeedData is handed to Send tagged as coming from the main server.
            while (true)
            {
                Send(recTranCode: Constants.Server.MainServer, strData: ProcessFeedData.DeQueue());
            }
        }

        /*
         Description : Send response to Client
         Parameter :  recTranCode, strData
         Return Type : None
         */
        private void Send(Constants.Server recTranCode, string[] strData)
        {
            try
            {
                // Nothing is processed while there is no connection to send to.
                if (ServerListener.ConnList == null || ServerListener.ConnList.Count == 00) return;
                // At least 8 fields are needed because field 7 holds the request type.
                if (strData.Length <= 7)
                    return;
                string strReqType = strData[7];

                // Records whose field 7 is the text "1013" are dropped while kd is false.
                int iTransCode = 1013;

                if (strReqType.Equals(iTransCode.ToString()) && !kd)
                {
                    return;
                }
                //General Message

                if (strData[7].CompareEquals(ExchangeServerCode.pRequestTypeGeneralMsg) && strData.Length > 9)
                {
                    // A general-message record must have more than 9 fields, and field 9 becomes
                    // the text. It is sent with TransCode 99, and processing then continues to the
                    // request-type switch below.
                    GeneralMessage objGenaralMessage = new GeneralMessage();
                    objGenaralMessage.TransCode = 99;
                    objGenaralMessage.Message = strData[9];
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, objGenaralMessage.StructToByte());
                    APILogger.Instance.Info("general messge sent to client: " + objGenaralMessage.GetStructInfo());
                    //sent for API
                    if (APITracker.Reference != null && APISettings.Reference != null && APISettings.Reference.IsGeneral)
                    {
                        if (APISettings.Reference.IsSimple)
                        {
                            APITracker.Reference.SentData(objGenaralMessage.GetStructInfo());
                        }
                        else
                        {
                            APITracker.Reference.SentData(objGenaralMessage.ToString());
                        }
                    }
                }

                // Field 7 is mapped through GetServerRequest to a number, which is then cast to
                // RequestTranCode for routing.
                int requestType = GetServerRequest(obj: strData[7]).ToInt();

                // The routed handlers read beyond field 8, so records with 8 or fewer fields are
                // not routed.
                if (strData.Length > 8)
                {
                    switch ((Constants.RequestTranCode)requestType)
                    {
                        // Fresh-order responses are forwarded only while kp is true.
                        case Constants.RequestTranCode.DOL:
                            {
                                if (kp)
                                    ForwardSafeFreshOrderResponse(strData);
                                break;
                            }
                        // CC records are passed, as they are, to ProsessAPIforData.
                        case Constants.RequestTranCode.CC:
                            ProsessAPIforData(arrStringData: strData);
                            break;
                        // Both balance request codes share one handler.
                        case Constants.RequestTranCode.BL:
                        case Constants.RequestTranCode.BL1:
                            {
                                ProcessBalanceResponse(array: strData);
                                break;
                            }
                        case Constants.RequestTranCode.MD:
                            // Market depth is forwarded only for a field 5 plus field 9 pair
                            // listed in LstRepeatCount, the open depth subscriptions.
                            if (LstRepeatCount.Contains(value: (strData[5] + strData[9])))
                            {
                                // Field 5 is parsed as a bool for the depth flag, and
                                // GetBestBuySell fills the best bid and offer from the same array
                                // before the response is sent.
                                var response = new MarketDepthVO();
                                response.depth = strData[5].ToBool();
                                GetBestBuySell(response: response.depth, array: strData);
                                SendMarketDepthResponse(msgObj: response);
                            }
                            break;
                        default:
                            break;
                    }
                }
            }
            catch (Exception Ex)
            {
                // Exceptions from any handler are caught here and logged, so the feed loop keeps
                // running with the next record.
                APILogger.Instance.LogException(Ex);
            }
        }

}
}
