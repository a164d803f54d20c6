/*
 * Screens incoming order and square-off (SQR) update buffers, then either forwards them to the
 * server or answers with a rejection report. Each handler deserializes the buffer, finds the
 * instrument from the exchange and the first order's token, and runs user, exchange and field
 * checks. Rejections go through OrderUpdateBroadcast, which stores them in a per-message
 * dictionary and maps the order number to it in preParedClientsPending. That map then decides
 * between a formatted report and OnDataRequest. Both handlers share the timeRef_Added throttle.
 * Parsed replies go back to the first connection, and the bulk-order dialog opens on the WPF
 * dispatcher thread.
 */
namespace Pelralix.TradeTiger.TradeTigerLayer
{
    using Pelralix.TradeTiger.BulkOrder;
    using Pelralix.TradeTiger.Data;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.OrderReport;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.TS.Derivatives;
    using Pelralix.TradeTiger.TS.Equity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows.Threading;

    public partial class TTServer
    {
        /// <summary>
        /// Processes one order broadcast buffer. The order of steps matters. rejPendingOrder must
        /// be replaced before any check runs, because OrderUpdateBroadcast with tag "ORDERS" adds
        /// to it. The repository record is built before preParedClientsPending is checked, so
        /// SendRequestToRepository runs whether or not the order was rejected.
        /// </summary>
        private void BroadcastOrderUpdateMsg(byte[] pBuffer)
        {
            try
            {
                // timeRef_Added is reset only when the interval has elapsed, so later calls are
                // measured from the last accepted message, not from the last attempt.
                if (CommonHelper.IsIntervalElapsed(timeRef_Added, DateTime.Now))
                {
                    timeRef_Added = DateTime.Now;
                    string strMessage = string.Empty;

                    OrderBroadcastItem message = Utility.DeserializeOrderBroadcast(pBuffer);
                    // A fresh dictionary per message keeps an earlier message's rejections out of
                    // this one. Any preParedClientsPending entry that still points to the old
                    // dictionary keeps it reachable.
                    rejPendingOrder = new Dictionary<int, OrderConfirmationItem>();

                    GeneralEvents.Reference.HandleMessage(this, "O - pBuffer " + pBuffer.Length);
                    APILogger.Instance.Info("O - pBuffer " + pBuffer.Length);
                    // The tracker receives the message only when a tracker exists, settings are
                    // loaded and order tracking is on. IsSimple picks the short struct text over
                    // ToString.
                    if (APITracker.Reference != null)
                    {
                        if (Utility.APISettings != null)
                        {
                            if (Utility.APISettings.IsOrder)
                            {
                                if (Utility.APISettings.IsSimple)
                                {
                                    APITracker.Reference.ReceivedData(message.GetStructInfo());
                                }
                                else
                                {
                                    APITracker.Reference.ReceivedData(message.ToString());
                                }
                            }
                        }
                    }

                    GeneralEvents.Reference.HandleMessage(this, "O -> " + message.GetStructInfo());
                    APILogger.Instance.Info("O -> " + message.GetStructInfo());
                    // Only the first entry of OrdList supplies the token, the user and every field
                    // checked below. An empty OrdList throws here, and the outer catch handles it.
                    DerScripMaster pDerScripMaster = BroadcastConfirmation.GetDerScripMaster(message.Exchange.ToLower(), message.OrdList[0].Token);
                    strMessage = string.Empty;
                    // With no instrument the message is rejected and all checks are skipped. The
                    // code still falls through to the repository call and the pending check below,
                    // where this rejection is found.
                    if (pDerScripMaster == null)
                    {
                        strMessage = string.Concat(new string[] { "Error! Cannot find Instrument name for Exchange - ", message.Exchange.ToLower(), "  and Token - ", message.OrdList[0].Token, "." });
                        OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                    }
                    else
                    {
                        // pValidated becomes true only after both ValidateData calls pass. The
                        // rejections inside that block do not clear it, so the catch-all rejection
                        // below runs only when the user gate or a ValidateData call failed.
                        bool pValidated = false;
                        // && binds tighter than ||. An Admin passes only if the first order has a
                        // user id that is found in SubBrkClients or in UserInfo.ClientList. An IBT user
                        // passes with any user id, as long as SubBrkClients is not null.
                        if (Utility.UserType == Constants.UserType.Admin && (message.OrdList[0].UserId != null && SubBrkClients != null && (SubBrkClients.Where(t => t.Value.Contains(message.OrdList[0].UserId)).Count() > 0 || UserInfo.ClientList.FirstOrDefault(t => t.UserId.ToLower() == message.OrdList[0].UserId.ToLower()) != null)) || (SubBrkClients != null && (Utility.UserType == Constants.UserType.IBT)))
                        {
                            // When this overload returns false, whatever text it wrote to
                            // strMessage is what the catch-all rejection reports.
                            if (ValidateData(out strMessage, message.OrdList[0], message.Exchange.ToLower(), message.InstType.ToLower(), pDerScripMaster))
                            {
                                // Passing false keeps mcx allowed, so only nse, nfo, bse and bfo
                                // are refused here. On failure this call's exchange text replaces
                                // strMessage.
                                if (ValidateData(out strMessage, message.Exchange.ToLower(), false))
                                {
                                    pValidated = true;
                                    // Rejects the order in two cases: a KnowledgeBase user's order
                                    // carries the logged-in user's own id, or a RiskRandomise
                                    // user's order has a user id for which Utility.ValidateIBT
                                    // returns false.
                                    if ((Utility.UserRole == Constants.User.KnowledgeBase && string.Equals(message.OrdList[0].UserId, Utility.LoginUserId)) || (Utility.UserRole == Constants.User.RiskRandomise && !Utility.ValidateIBT(message.OrdList[0].UserId)))
                                    {
                                        strMessage = "Acknowledgment Rejected By Risk Randomise ";
                                        OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                    }

                                    // For the equity instrument type, the day order and trade
                                    // values are zeroed on the message itself, so the repository
                                    // call below sees zeros.
                                    if (message.InstType.ToLower().Equals("eqt"))
                                    {
                                        message.OrdList[0].DayOrderValue = 0;
                                        message.OrdList[0].DayTradeValue = 0;
                                    }

                                    // The exchange is compared as received, without lowering its
                                    // case, so only an exact lowercase "mcx" or "cdx" reaches
                                    // these rules.
                                    if (message.Exchange.Equals("mcx") || message.Exchange.Equals("cdx"))
                                    {
                                        // ExchInstType comes from the scrip master found by the
                                        // lookup, not from the message.
                                        if (string.Equals(pDerScripMaster.ExchInstType, "fut"))
                                        {
                                            strMessage = "Acknowledgment Rejected for Future Orders ";
                                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                        }

                                        // Any positive FQ, OT or MF on the first order triggers
                                        // its own rejection. Each check runs on its own rather
                                        // than stopping at the first hit.
                                        if (message.OrdList[0].FQ > 0)
                                        {
                                            strMessage = "Acknowledgment Rejected for Orders with Fill Quantity greater than zero";
                                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                        }

                                        if (message.OrdList[0].OT > 0)
                                        {
                                            strMessage = "Acknowledgment Rejected - Orders with Trade Return Entries";
                                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                        }

                                        if (message.OrdList[0].MF > 0)
                                        {
                                            strMessage = "Acknowledgment Rejected for Disclosed Quantity Orders ";
                                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                        }

                                        if (string.Equals(message.OrdList[0].ExerciseType, "American"))
                                        {
                                            strMessage = "Acknowledgment Rejected for 'American' Orders";
                                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                        }

                                        // PC is compared case-sensitively, so only lowercase "blt"
                                        // or "blb" match.
                                        if (string.Equals(message.OrdList[0].PC, "blt") || string.Equals(message.OrdList[0].PC, "blb"))
                                        {
                                            strMessage = "Acknowledgment Rejected for BLT/BLB Orders";
                                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                                        }
                                    }
                                }
                            }
                        }

                        // strMessage holds the failing ValidateData text here. It is still empty
                        // when the user gate failed first, and OrderUpdateBroadcast then turns it
                        // into "Invalid UserId ..." or "Invalid Message".
                        if (!pValidated)
                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "ORDERS");
                    }

                    // SendRequestToRepository gets 1 here and 3 in the SQR handler. Its result is
                    // formatted as a registration record even when the order was rejected.
                    string pLogMessage = HelperTT.FormatUpdateRecord(SendRequestToRepository(message, 1), OrderInvoke.Registration, false);
                    List<BulkorderItemComm> pBulkOrderCommunication = DataManager.GetBulkOrderData();
                    if (preParedClientsPending.Count > 0)
                    {
                        // If a rejection was recorded for this order, a report is built and OnDataRequest is
                        // skipped. Only the order number and exchange are filled into the 12-slot
                        // structure.
                        if (preParedClientsPending.ContainsKey(message.OrderNo))
                        {
                            string[] pNewMessageStructure = { "", "", "", "OrderNo:" + message.OrderNo, "", "", "", "", message.Exchange.ToLower(), "", "", "" };
                            // The route is chosen by the exchange string: "fut" or "fuo" goes to
                            // ReportMessageFormation, and any other value, such as "mcx", goes to
                            // EquityReportMessageFormation.
                            if ((message.Exchange.ToLower().Equals("fut")) || (message.Exchange.ToLower().Equals("fuo")))
                            {
                                ReportMessageFormation(pNewMessageStructure, APIConstants.TransCode.OrderUpdate);
                            }
                            else
                                EquityReportMessageFormation(pNewMessageStructure, APIConstants.TransCode.OrderUpdate);
                            // Returning here keeps a rejected order from reaching OnDataRequest.
                            // The lookup is keyed by order number alone, so an entry still present
                            // from an earlier message with the same number also takes this branch.
                            return;
                        }
                    }
                    APILogger.Instance.Info("O 18 -> " + message.GetStructInfo());
                    // Only orders with no rejection recorded under their number reach the server
                    // with the formatted record.
                    OnDataRequest(this, Constants.Server.Order, pLogMessage);
                }
                else
                {
                    // Throttled calls get a GeneralMessage of type 99 with response 15 and
                    // "Invalid Request". The SQR handler sends response 16 instead.
                    GeneralMessage pAcknowledgementMessage = new GeneralMessage();
                    pAcknowledgementMessage.Type = 99;
                    pAcknowledgementMessage.Response = 15;
                    pAcknowledgementMessage.ErrorMsg = "Invalid Request";
                    // On an empty ConnList, FirstOrDefault yields a default pair whose int key is
                    // 0, so the reply is addressed to id 0. Otherwise it goes to the first
                    // connection enumerated.
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, Utility.Serialize(pAcknowledgementMessage));
                    string strLog = pAcknowledgementMessage.GetStructInfo();
                    APILogger.Instance.Info("O 19 -> " + strLog);
                    if (APITracker.Reference != null)
                    {
                        if (Utility.APISettings != null)
                        {
                            if (Utility.APISettings.IsOrder)
                            {
                                if (Utility.APISettings.IsSimple)
                                {
                                    APITracker.Reference.SentData(pAcknowledgementMessage.GetStructInfo());
                                }
                                else
                                {
                                    APITracker.Reference.SentData(pAcknowledgementMessage.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, such as a bad buffer or an empty OrdList, ends this message after
                // logging and an error event. No rejection or reply is sent.
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.HandleError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Refuses nse, nfo, bse and bfo, and also mcx when pDivisionFlag is true. A null exchange,
        /// or any other exchange, passes with an empty message. Comparisons are exact, so callers
        /// pass the exchange lowercased. For example, "mcx" passes in the order handler (false),
        /// but in the SQR handler (true) it fails with "Acknowledgment Rejected for Exchange -
        /// mcx".
        /// </summary>
        private bool ValidateData(out string pMessage, string pExchange, bool pDivisionFlag = false)
        {
            pMessage = string.Empty;
            if (pExchange != null)
            {
                if (pExchange.Equals("nse") || pExchange.Equals("nfo")
                     || pExchange.Equals("bse") || pExchange.Equals("bfo"))
                {
                    pMessage = "Acknowledgment Rejected for Exchange Type - " + pExchange;
                    return false;
                }

                if (pDivisionFlag)
                {
                    if (pExchange.Equals("mcx"))
                    {
                        pMessage = "Acknowledgment Rejected for Exchange - " + pExchange;
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Mirrors BroadcastOrderUpdateMsg for square-off messages. It uses kv in place of
        /// rejPendingOrder, the tag "CANCEL SQR", repository code 3, TransCode.SQROrderUpdate, and
        /// response 16 for throttled calls. It shares timeRef_Added with the order handler, so an
        /// accepted order message also delays the next SQR message, and the other way round.
        /// </summary>
        private void BroadcastSQROrderUpdateMsg(byte[] pBuffer)
        {
            try
            {
                if (CommonHelper.IsIntervalElapsed(timeRef_Added, DateTime.Now))
                {
                    timeRef_Added = DateTime.Now;
                    string strMessage = string.Empty;

                    SQROrderBroadcastItem message = Utility.DeserializeSQROrderBroadcast(pBuffer);
                    // kv is replaced for each message, as rejPendingOrder is in the order handler,
                    // so only this message's rejections collect in it.
                    kv = new Dictionary<int, OrderConfirmationItem>();

                    GeneralEvents.Reference.HandleMessage(this, "O SQR- pBuffer " + pBuffer.Length);
                    APILogger.Instance.Info("O SQR- pBuffer " + pBuffer.Length);
                    if (APITracker.Reference != null)
                    {
                        if (Utility.APISettings != null)
                        {
                            if (Utility.APISettings.IsOrder)
                            {
                                if (Utility.APISettings.IsSimple)
                                {
                                    APITracker.Reference.ReceivedData(message.GetStructInfo());
                                }
                                else
                                {
                                    APITracker.Reference.ReceivedData(message.ToString());
                                }
                            }
                        }
                    }

                    GeneralEvents.Reference.HandleMessage(this, "O SQR -> " + message.GetStructInfo());
                    APILogger.Instance.Info("O SQR -> " + message.GetStructInfo());
                    DerScripMaster pDerScripMaster = BroadcastConfirmation.GetDerScripMaster(message.Exchange.ToLower(), message.OrdList[0].Token);
                    strMessage = string.Empty;
                    if (pDerScripMaster == null)
                    {
                        strMessage = string.Concat(new string[] { "Error! Cannot find Instrument name for Exchange - ", message.Exchange.ToLower(), "  and Token - ", message.OrdList[0].Token, "." });
                        OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "CANCEL SQR");
                    }
                    else
                    {
                        bool pValidated = false;
                        if (Utility.UserType == Constants.UserType.Admin && (message.OrdList[0].UserId != null && SubBrkClients != null && (SubBrkClients.Where(t => t.Value.Contains(message.OrdList[0].UserId)).Count() > 0 || UserInfo.ClientList.FirstOrDefault(t => t.UserId.ToLower() == message.OrdList[0].UserId.ToLower()) != null)) || (SubBrkClients != null && (Utility.UserType == Constants.UserType.IBT)))
                        {
                            if (ValidateData(out strMessage, message.OrdList[0], message.Exchange.ToLower(), message.InstType.ToLower(), pDerScripMaster))
                            {
                                // Passing true adds mcx to the refused exchanges, unlike the order
                                // handler.
                                if (ValidateData(out strMessage, message.Exchange.ToLower(), true))
                                {
                                    pValidated = true;
                                    if ((Utility.UserRole == Constants.User.KnowledgeBase && string.Equals(message.OrdList[0].UserId, Utility.LoginUserId)) || (Utility.UserRole == Constants.User.RiskRandomise && !Utility.ValidateIBT(message.OrdList[0].UserId)))
                                    {
                                        strMessage = "Acknowledgment Rejected By Risk Randomise ";
                                        OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "CANCEL SQR");
                                    }

                                    if (message.InstType.ToLower().Equals("eqt"))
                                    {
                                        message.OrdList[0].DayOrderValue = 0;
                                        message.OrdList[0].DayTradeValue = 0;
                                    }

                                    // The call above has already refused mcx, so only an exact
                                    // "cdx" reaches this rejection. The per-field checks of the
                                    // order handler are not repeated here.
                                    if (message.Exchange.Equals("mcx") || message.Exchange.Equals("cdx"))
                                    {
                                        strMessage = "Acknowledgment Rejected for FUTSTK Orders";
                                        OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "CANCEL SQR");
                                    }
                                }
                            }
                        }

                        if (!pValidated)
                            OrderUpdateBroadcast(strMessage, message.OrdList[0].UserId, 0, message.OrderNo, "CANCEL SQR");
                    }

                    string pLogMessage = HelperTT.FormatUpdateRecord(SendRequestToRepository(message, 3), OrderInvoke.Registration, false);
                    if (preParedClientsPending.Count > 0)
                    {
                        if (preParedClientsPending.ContainsKey(message.OrderNo))
                        {
                            string[] pNewMessageStructure = { "", "", "", "OrderNo:" + message.OrderNo, "", "", "", "", message.Exchange.ToLower(), "", "", "" };
                            if ((message.Exchange.ToLower().Equals("fut")) || (message.Exchange.ToLower().Equals("fuo")))
                            {
                                ReportMessageFormation(pNewMessageStructure, APIConstants.TransCode.SQROrderUpdate);
                            }
                            else
                                EquityReportMessageFormation(pNewMessageStructure, APIConstants.TransCode.SQROrderUpdate);
                            return;
                        }
                    }
                    APILogger.Instance.Info("O SQR 18 -> " + message.GetStructInfo());
                    OnDataRequest(this, Constants.Server.Order, pLogMessage);
                }
                else
                {
                    GeneralMessage pAcknowledgementMessage = new GeneralMessage();
                    pAcknowledgementMessage.Type = 99;
                    pAcknowledgementMessage.Response = 16;
                    pAcknowledgementMessage.ErrorMsg = "Invalid SQR Request";
                    ServerListener.SendDataToID(ServerListener.ConnList.FirstOrDefault().Key, Utility.Serialize(pAcknowledgementMessage));
                    string strLog = pAcknowledgementMessage.GetStructInfo();
                    APILogger.Instance.Info("O 19 -> " + strLog);
                    if (APITracker.Reference != null)
                    {
                        if (Utility.APISettings != null)
                        {
                            if (Utility.APISettings.IsOrder)
                            {
                                if (Utility.APISettings.IsSimple)
                                {
                                    APITracker.Reference.SentData(pAcknowledgementMessage.GetStructInfo());
                                }
                                else
                                {
                                    APITracker.Reference.SentData(pAcknowledgementMessage.ToString());
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                APILogger.Instance.Error(ex.ToString());
                GeneralEvents.Reference.HandleError(this, ex.ToString());
            }
        }

        /// <summary>
        /// Records one rejection. It builds a confirmation with status "Rejected" and the given
        /// text, adds it under pReason to the dictionary chosen by pTag ("CANCEL", "ORDERS" or
        /// "CANCEL SQR"), and maps pOrderNo to that dictionary in preParedClientsPending. An
        /// unknown tag, or a null target dictionary, records nothing.
        /// </summary>
        private void OrderUpdateBroadcast(string pMessage, string pUserId, int pReason, string pOrderNo, string pTag)
        {
            try
            {
                // An empty text is replaced so the stored rejection always carries a message. A
                // null pMessage throws here and lands in the catch.
                if (pMessage.Equals(string.Empty))
                {
                    if (pUserId != null)
                    {
                        pMessage = "Invalid UserId " + pUserId;
                    }
                    else
                    {
                        pMessage = "Invalid Message";
                    }
                }
                OrderConfirmationItem pOrdConfirmationItem = new OrderConfirmationItem();
                pOrdConfirmationItem.OrderStatus = "Rejected";
                pOrdConfirmationItem.ErrorMsg = pMessage;
                byte[] orderBytes = Utility.Serialize(pOrdConfirmationItem);
                if (cancelPendingOrder != null)
                {
                    // Each tag writes its own dictionary into preParedClientsPending. A later tag for the same order
                    // number replaces the earlier entry.
                    if (pTag.Equals("CANCEL"))
                    {
                        cancelPendingOrder.Add(pReason, pOrdConfirmationItem);
                        preParedClientsPending[pOrderNo] = cancelPendingOrder;
                    }
                }

                if (rejPendingOrder != null)
                {
                    if (pTag.Equals("ORDERS"))
                    {
                        // Every call in both handlers passes reason 0, so only the first rejection
                        // of a message is added. A second Add with key 0 on the same dictionary
                        // throws ArgumentException, the catch reports it, and the dictionary keeps
                        // the first entry.
                        rejPendingOrder.Add(pReason, pOrdConfirmationItem);
                        preParedClientsPending[pOrderNo] = rejPendingOrder;
                    }
                }

                if (kv != null)
                {
                    if (pTag.Equals("CANCEL SQR"))
                    {
                        kv.Add(pReason, pOrdConfirmationItem);
                        preParedClientsPending[pOrderNo] = kv;
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures here only raise an error event; unlike the handlers, nothing is written
                // through APILogger.
                GeneralEvents.Reference.HandleError(this, "4444 " + ex.ToString());
            }
        }

        /// <summary>
        /// Turns a text report into order confirmations sent to the first connection. Elements from
        /// index 9 onward are joined with "|", then split on Constants.RecordDelimiter with empty
        /// records dropped; for example, a 12-element array joins elements 9, 10 and 11. A
        /// 9-element array yields no records, while fewer than 9 makes string.Join throw before the
        /// loop, outside the per-record try.
        /// </summary>
        private void recievedReport(string[] pStringArray)
        {
            foreach (String strResponse in string.Join("|", pStringArray, 9, pStringArray.Length - 9).Split(Constants.RecordDelimiter, StringSplitOptions.RemoveEmptyEntries))
            {
                // The try sits inside the loop, so a record that fails to parse or send is logged
                // and the remaining records are still processed.
                try
                {
                    OrderResponse pOrderResponse = Utility.ParseOrderResponse(strResponse);
                    // A record that parses to null is skipped without logging.
                    if (pOrderResponse != null)
                    {
                        PelralixOrderConfirmation pPelraLixOrderConfirmation = new PelralixOrderConfirmation();
                        pPelraLixOrderConfirmation.Type = 12;
                        // Only the user, exchange message, order number, result code and pending
                        // quantity are copied from the parsed response.
                        pPelraLixOrderConfirmation.UserID = pOrderResponse.UserID;
                        pPelraLixOrderConfirmation.ExchangeMsg = pOrderResponse.ExchangeMsg;
                        pPelraLixOrderConfirmation.OrderNo = pOrderResponse.OrderNo;
                        pPelraLixOrderConfirmation.ResultCode = pOrderResponse.ResultCode;
                        pPelraLixOrderConfirmation.PendingQty = pOrderResponse.PendingQty;
                        byte[] orderBytes = Utility.Serialize(pPelraLixOrderConfirmation);
                        SocketListener pSocketListener = this.ServerListener;
                        // The first enumerated connection receives every confirmation. With no
                        // connections, the default pair passes a null StateObject to Send.
                        KeyValuePair<int, StateObject> strStateObject = this.ServerListener.ConnList.FirstOrDefault();
                        pSocketListener.Send(strStateObject.Value, orderBytes);
                        APILogger.Instance.Info("Received Reply - " + pPelraLixOrderConfirmation.GetStructInfo());
                        if (APITracker.Reference != null)
                        {
                            if (Utility.APISettings != null)
                            {
                                if (Utility.APISettings.IsOrder)
                                {
                                    if (Utility.APISettings.IsSimple)
                                    {
                                        APITracker.Reference.SentData(pPelraLixOrderConfirmation.GetStructInfo());
                                    }
                                    else
                                    {
                                        APITracker.Reference.SentData(pPelraLixOrderConfirmation.ToString());
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    APILogger.Instance.Error(ex.ToString());
                }
            }
        }

        /// <summary>
        /// Shows the bulk-order dialog. Off the UI thread, it queues showBroadcastSubscription on
        /// the dispatcher and returns at once without waiting. On the UI thread it loads bulk
        /// orders into ttBulkPlace, then blocks in ShowDialog until the dialog closes, and the
        /// dialog's result is not used.
        /// </summary>
        private void broadcastSubscription()
        {
            if (Utility.WPFParent.Dispatcher.Thread != Thread.CurrentThread)
            {
                object pDispatcherObject = Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(showBroadcastSubscription));
                return;
            }
            ttBulkPlace.LoadBulkOrders();
            bool? pBroadcastSubscription = ttBulkPlace.ShowDialog();
        }
    }
}
