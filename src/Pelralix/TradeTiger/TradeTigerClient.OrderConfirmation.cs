/*
 * Turns order-reply fields from the exchange link into order-confirmation messages, writes the
 * derived status back onto the order, and forwards the result to the screen or to GenericClass.
 * The three per-order handlers each find the order by the key in field 3 of a string array in
 * Constants.DicOrderHistory and quietly ignore unknown keys. They then read status, initiator and
 * trade-process fields at positions that depend on the exchange code, fill a message from the
 * reply plus the stored OrderInfo, and pass its text on. BulkOrderConformation instead pairs each
 * response in a list with the pushed bulk item at the same index under a request id. It first
 * notifies external listeners named in a '#'-separated request id. Each method catches and logs
 * its own exceptions instead of letting them escape.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        #region =================  Order Services
        /// <summary>
        /// Handles a regular order reply. The reply supplies status, initiator, trade process, date
        /// (data[10]) and time (data[9]), while price, quantity, type and trigger come from the
        /// stored order. The message is shown through CommonHelper.ShowOrderConfirmationMessage and
        /// then GenericClass.CCMS runs. A reply too short for the chosen indexes throws
        /// IndexOutOfRangeException, which the catch logs, so nothing is shown.
        /// </summary>
        public static void OrderConfirmation(string[] data)
        {
            try
            {
                // The empty defaults give these locals a definite value, so an exchange code
                // matched by no case below still builds a message, with empty status fields.
                string orderstatus = string.Empty, initiated_by = string.Empty, traded_process = string.Empty;

                // The membership check comes before any field past index 3 is read, so replies for
                // orders missing from the history are dropped without error.
                if (!Constants.DicOrderHistory.ContainsKey(data[3]))
                    return;

                OrderInfo orderInfo = Constants.DicOrderHistory[data[3]];
                UpdateDicOrderHistory(data[3], orderInfo);

                OrderConfirmationMessage messageData;

                // NSE, BSE, NFO and CDX replies carry the three fields at 12, 13 and 14, and MCX
                // and BFO carry them one position earlier; for example an MCX reply takes its
                // status from data[11].
                switch (CommonHelper.GetExCode(orderInfo.ExCode()))
                {
                    case Constants.ExCode.NSE:
                    case Constants.ExCode.BSE:
                    case Constants.ExCode.NFO:
                    case Constants.ExCode.CDX:

                        orderstatus = data[12];
                        initiated_by = data[13];
                        traded_process = data[14];
                        break;

                    case Constants.ExCode.MCX:
                    case Constants.ExCode.BFO:

                        orderstatus = data[11];
                        initiated_by = data[12];
                        traded_process = data[13];
                        break;
                }

                messageData = new OrderConfirmationMessage();

                messageData.Response = orderstatus;
                messageData.Initiated_by = initiated_by;
                messageData.Traded_process = traded_process;
                messageData.Exchange_Code = orderInfo.ExCode();
                messageData.LastModifiedDate = data[10];
                messageData.LastModifiedTime = data[9];
                // OrderStatus() is read only after Response, Initiated_by and Traded_process are
                // set, and the result is stored on orderInfo so the order record carries the new
                // status.
                orderInfo.OrderStatus = messageData.OrderStatus();
                messageData.OrderPrice = orderInfo.Price;
                messageData.IsMarketPrice = orderInfo.IsMarketPrice();
                messageData.OrderTradeType = orderInfo.OrderTradeType;
                messageData.OrderType = orderInfo.OrderType;

                messageData.Quantity = orderInfo.Quantity.ToString();
                messageData.OrderTradedQty = orderInfo.ExecutedQty.ToString();

                // Only a broker session forwards the derived status, tagged with the active user
                // id, for further preparation.
                if (Global.Constants.User.BROKER == Globals.GetActiveUser())
                {
                    CommonHelper.SendToPrepareOrderConfirmationMessage(Globals.GetActiveUserId(), messageData.OrderStatus());
                }

                string exCode = orderInfo.ExCode();
                // exCode is compared with instrument names here. On a match, the lot size comes
                // from the scrip master that FOTokenWatch finds by trade code and scrip code, cast
                // to the derivative or currency master type. A master of another type throws
                // InvalidCastException, which the catch logs. Convert.ToString of a null object
                // yields an empty string.
                if (Global.Constants.Instrument.FUTIDX.ToString() == exCode || Global.Constants.Instrument.FUTSTK.ToString() == exCode)
                {
                    var DerScripMasterobj = (DerScripMaster)FOTokenWatch.GetScripMaster(CommonHelper.GetTradeCode(orderInfo.ExCode()), orderInfo.ScripCode);
                    messageData.LotSize = Convert.ToString(DerScripMasterobj);
                }
                else if (Global.Constants.Instrument.FUTCUR.ToString() == exCode || Global.Constants.Instrument.OPTCUR.ToString() == exCode)
                {
                    var currencyScripMasterobj = (CurrencyScripMaster)FOTokenWatch.GetScripMaster(CommonHelper.GetTradeCode(orderInfo.ExCode()), orderInfo.ScripCode);
                    messageData.LotSize = Convert.ToString(currencyScripMasterobj);
                }
                else
                {
                    // Any other code takes the lot size stored on the order.
                    messageData.LotSize = orderInfo.Mkt_Lot();
                }

                messageData.TriggerPrice = orderInfo.TriggerPrice;
                messageData.PendingID = orderInfo.PendingID();
                messageData.MarketType = orderInfo.MarketType();
                messageData.StopLoss = orderInfo.StopLossPrice;

                // The text and the modify-price details are passed separately. CCMS runs only
                // after the message has been handed over.
                CommonHelper.ShowOrderConfirmationMessage(messageData.ToString(), messageData.LastModifyPriceDetails());

                GenericClass.CCMS();
            }
            catch (Exception ex)
            {
                Logs.Log.Exception(ex);
            }
        }

        /// <summary>
        /// Handles a reply of the second kind. It reads date from data[9] and time from data[10],
        /// the reverse of OrderConfirmation. It takes lot size only from Mkt_Lot, and it hands the
        /// finished text to GenericClass.AHCCMS rather than showing it directly.
        /// </summary>
        public static void AHOrderConfirmation(string[] data)
        {
            try
            {
                string orderstatus = string.Empty, initiated_by = string.Empty, traded_process = string.Empty;

                if (!Constants.DicOrderHistory.ContainsKey(data[3]))
                    return;

                OrderInfo orderInfo = Constants.DicOrderHistory[data[3]];
                UpdateDicOrderHistory(data[3], orderInfo);

                // In these replies NSE and NFO take status from field 12 and initiator from field 13.
                switch (CommonHelper.GetExCode(orderInfo.ExCode()))
                {
                    case Constants.ExCode.NSE:
                    case Constants.ExCode.NFO:

                        orderstatus = data[12];
                        initiated_by = data[13];
                        // For NSE and NFO the trade process also reads data[13], the same field as
                        // the initiator.
                        traded_process = data[13];
                        break;

                    // BSE and CDX are grouped with MCX and BFO here and use positions 11, 12 and
                    // 13, unlike in OrderConfirmation.
                    case Constants.ExCode.BSE:
                    case Constants.ExCode.CDX:
                    case Constants.ExCode.MCX:
                    case Constants.ExCode.BFO:

                        orderstatus = data[11];
                        initiated_by = data[12];
                        traded_process = data[13];
                        break;

                }

                OrderConfirmationMessage messageData = new OrderConfirmationMessage();

                messageData.Response = orderstatus;
                messageData.Initiated_by = initiated_by;
                messageData.Traded_process = traded_process;
                messageData.Exchange_Code = orderInfo.ExCode();
                messageData.LastModifiedDate = data[9];
                messageData.LastModifiedTime = data[10];
                // The status is derived from the reply fields set so far and stored before the
                // broker forward and before the order's own values are copied in.
                orderInfo.OrderStatus = messageData.OrderStatus();

                if (Global.Constants.User.BROKER == Globals.GetActiveUser())
                {
                    // Here the broker forward sends the status derived from the reply.
                    CommonHelper.SendToPrepareOrderConfirmationMessage(Globals.GetActiveUserId(), messageData.OrderStatus());
                }
                // These values come from the stored order rather than the reply, so they show what
                // was placed, not what the exchange echoed.
                messageData.OrderPrice = orderInfo.Price;
                messageData.IsMarketPrice = orderInfo.IsMarketPrice();
                messageData.OrderTradeType = orderInfo.OrderTradeType;
                messageData.OrderType = orderInfo.OrderType;
                messageData.Quantity = orderInfo.Quantity.ToString();
                messageData.LotSize = orderInfo.Mkt_Lot();
                messageData.TriggerPrice = orderInfo.TriggerPrice;
                messageData.PendingID = orderInfo.PendingID();
                messageData.MarketType = orderInfo.MarketType();
                messageData.StopLoss = orderInfo.StopLossPrice;
                messageData.OrderTradedQty = orderInfo.ExecutedQty.ToString();

                // Unlike OrderConfirmation, no direct ShowOrderConfirmationMessage call is made
                // here; both strings go to AHCCMS.
                GenericClass.AHCCMS(messageData.ToString(), messageData.LastModifyPriceDetails());
            }
            catch (Exception ex)
            {
                Logs.Log.Exception(ex);
            }
        }

        /// <summary>
        /// Handles a third reply kind whose layout differs by exchange. NSE and NFO build an
        /// OrderConfirmationMessage. BSE, CDX, MCX and BFO build a Global.BulkOrderConformation,
        /// and its initiator is normalised to "admin" or "client". Each branch passes its text and
        /// price details to GenericClass.AHCCMS.
        /// </summary>
        public static void AdvanceOrderConfirmation(string[] data)
        {
            try
            {
                string orderstatus = string.Empty, initiated_by = string.Empty, traded_process = string.Empty;

                if (!Constants.DicOrderHistory.ContainsKey(data[3]))
                    return;

                OrderInfo orderInfo = Constants.DicOrderHistory[data[3]];
                UpdateDicOrderHistory(data[3], orderInfo);

                OrderConfirmationMessage messageData;
                Global.BulkOrderConformation AHOrderData;

                // For NSE and NFO only the status and initiator are read from the reply, so
                // Traded_process stays empty. Exchange codes outside these cases build no message
                // at all.
                switch (CommonHelper.GetExCode(orderInfo.ExCode()))
                {
                    case Constants.ExCode.NSE:
                    case Constants.ExCode.NFO:

                        orderstatus = data[12];
                        initiated_by = data[13];
                        messageData = new OrderConfirmationMessage();

                        messageData.Response = orderstatus;
                        // Keeps the text after the first '='. With no '=' present IndexOf returns
                        // -1, so the whole string is kept; for example "by=ADMIN" becomes "ADMIN".
                        messageData.Initiated_by = initiated_by.Substring(initiated_by.IndexOf('=') + 1);
                        messageData.Traded_process = traded_process;
                        messageData.Exchange_Code = orderInfo.ExCode();
                        messageData.LastModifiedDate = data[9];
                        messageData.LastModifiedTime = data[10];
                        // The status stored here is derived from the Response set just
                        // above.
                        orderInfo.OrderStatus = messageData.OrderStatus();
                        messageData.OrderPrice = orderInfo.Price;
                        messageData.IsMarketPrice = orderInfo.IsMarketPrice();
                        messageData.OrderTradeType = orderInfo.OrderTradeType;
                        messageData.OrderType = orderInfo.OrderType;
                        messageData.Quantity = orderInfo.Quantity.ToString();
                        messageData.LotSize = orderInfo.Mkt_Lot();
                        messageData.TriggerPrice = orderInfo.TriggerPrice;
                        messageData.PendingID = orderInfo.PendingID();
                        messageData.MarketType = orderInfo.MarketType();
                        messageData.StopLoss = orderInfo.StopLossPrice;
                        messageData.OrderTradedQty = orderInfo.ExecutedQty.ToString();

                        GenericClass.AHCCMS(messageData.ToString(), messageData.LastModifyPriceDetails());
                        break;

                    case Constants.ExCode.BSE:
                    case Constants.ExCode.CDX:

                        // BSE and CDX replies carry key=value fields at higher positions: response
                        // at 26, initiator at 23, trade process at 24, date at 13 and time at 9.
                        AHOrderData = new Global.BulkOrderConformation();

                        // As with the initiator, only the part after the first '=' is kept, or the
                        // whole field when it has no '='.
                        AHOrderData.Response = data[26].Substring(data[26].IndexOf('=') + 1);
                        // The value after '=' is lower-cased before comparing, so "by=Admin" gives
                        // "admin", while any other value, such as "by=dealer", gives "client".
                        if (data[23].Substring(data[23].IndexOf('=') + 1).ToLower() == "admin")
                            AHOrderData.Initiated_by = "admin";
                        else
                            AHOrderData.Initiated_by = "client";
                        AHOrderData.Traded_process = data[24].Substring(data[24].IndexOf('=') + 1);
                        AHOrderData.Exchange_Code = orderInfo.ExCode();
                        AHOrderData.LastModifiedTime = data[9];
                        AHOrderData.LastModifiedDate = data[13];
                        // The status is derived once response, initiator and trade process are
                        // set, matching the order used in the NSE branch.
                        orderInfo.OrderStatus = AHOrderData.OrderStatus();
                        AHOrderData.OrderPrice = orderInfo.Price;
                        AHOrderData.IsMarketPrice = orderInfo.IsMarketPrice();
                        AHOrderData.OrderTradeType = orderInfo.OrderTradeType;
                        AHOrderData.OrderType = orderInfo.OrderType;
                        AHOrderData.Quantity = orderInfo.Quantity.ToString();
                        AHOrderData.LotSize = orderInfo.Mkt_Lot();
                        AHOrderData.TriggerPrice = orderInfo.TriggerPrice;
                        AHOrderData.PendingID = orderInfo.PendingID();
                        AHOrderData.MarketType = orderInfo.MarketType();
                        AHOrderData.StopLoss = orderInfo.StopLossPrice;
                        AHOrderData.OrderTradedQty = orderInfo.ExecutedQty.ToString();

                        GenericClass.AHCCMS(AHOrderData.ToString(), AHOrderData.LastModifyPriceDetails());

                        break;

                    case Constants.ExCode.MCX:
                    case Constants.ExCode.BFO:

                        // MCX and BFO use plain positions 11, 12 and 13 like the other handlers
                        // but apply the same admin/client normalisation as BSE and CDX.
                        orderstatus = data[11];
                        initiated_by = data[12];
                        traded_process = data[13];
                        AHOrderData = new Global.BulkOrderConformation();

                        AHOrderData.Response = orderstatus;
                        if (initiated_by.Substring(initiated_by.IndexOf('=') + 1).ToLower() == "admin")
                            AHOrderData.Initiated_by = "admin";
                        else
                            AHOrderData.Initiated_by = "client";
                        AHOrderData.Traded_process = traded_process;
                        AHOrderData.Exchange_Code = orderInfo.ExCode();
                        AHOrderData.LastModifiedDate = data[9];
                        AHOrderData.LastModifiedTime = data[10];
                        orderInfo.OrderStatus = AHOrderData.OrderStatus();
                        AHOrderData.OrderPrice = orderInfo.Price;
                        AHOrderData.IsMarketPrice = orderInfo.IsMarketPrice();
                        AHOrderData.OrderTradeType = orderInfo.OrderTradeType;
                        AHOrderData.OrderType = orderInfo.OrderType;
                        AHOrderData.Quantity = orderInfo.Quantity.ToString();
                        AHOrderData.LotSize = orderInfo.Mkt_Lot();
                        AHOrderData.TriggerPrice = orderInfo.TriggerPrice;
                        AHOrderData.PendingID = orderInfo.PendingID();
                        AHOrderData.MarketType = orderInfo.MarketType();
                        AHOrderData.StopLoss = orderInfo.StopLossPrice;
                        AHOrderData.OrderTradedQty = orderInfo.ExecutedQty.ToString();

                        GenericClass.AHCCMS(AHOrderData.ToString(), AHOrderData.LastModifyPriceDetails());

                        break;
                }
            }
            catch (Exception ex)
            {
                Logs.Log.Exception(ex);
            }
        }
        /// <summary>
        /// Confirms a batch of orders pushed under requestID. Response i is paired with
        /// bulkOrder[i] purely by position. If the response list is longer than the stored list,
        /// indexing throws, the outer catch logs it, and the remaining responses are skipped. Each
        /// item gets its own message, an optional broker forward, an optional display and a CCMS
        /// call.
        /// </summary>
        public static void BulkOrderConformation(List<OrderResponse> ordersReponse, string requestID)
        {
            try
            {
                // Request ids with no pushed orders stored are ignored.
                if (!Constants.pushedOrdersComm.ContainsKey(requestID))
                    return;

                Constants.OrderPriceType isMarketPrice;

                List<BulkorderItemComm> bulkOrder = Constants.pushedOrdersComm[requestID];


                try
                {
                    // The second '#' segment, upper-cased, is the key checked in three listener
                    // registries; for example "x#abc#q1" gives key "ABC", and "Q1" goes only to
                    // the Ami client. A missing third segment throws only when the first registry
                    // matches. The inner catch then skips the remaining notifications, but the
                    // confirmations below still run.
                    if (requestID.IndexOf('#') != -1)
                    {
                        if (TokenFeedInfoStore.Instance.objProcess.dicDorridexIDvsUserID.ContainsKey(requestID.Split(new char[] { '#' })[1].ToUpper()))
                            SendTTDalvotorNotificationToAmiClient(bulkOrder, requestID.Split(new char[] { '#' })[1].ToUpper(), requestID.Split(new char[] { '#' })[2].ToUpper(), ordersReponse);

                        if (SnapToExcelList.dicExcelidVsTTSheruid.ContainsKey(requestID.Split(new char[] { '#' })[1].ToUpper()))
                            SendTTDalvotorNotificationToSnapToExcelClient(bulkOrder, requestID.Split(new char[] { '#' })[1].ToUpper(), ordersReponse);

                        if (AmiProcessInfo.GetInstance.objAmiProcessOrder.dicDorridexIDvsUserID.ContainsKey(requestID.Split(new char[] { '#' })[1].ToUpper()))
                            SendTTDalvotorNotificationToAmiProcess(bulkOrder, requestID.Split(new char[] { '#' })[1].ToUpper(), ordersReponse);
                    }
                }
                catch (Exception ex)
                {
                    // Notification failures are reported through the socket layer together with
                    // the request id and do not stop the confirmation loop.
                    TradeTigerSocket.OEOperationExceptionClientLayer(TokenFeedInfoStore.Instance.objProcess, ex, "SendTTDalvotorNotificationToAmiClient SendTTDalvotorNotificationToAmiProcess SendTTDalvotorNotificationToSnapToExcelClient BulkOrderConformation" + requestID.ToString());
                }

                for (int i = 0; i < ordersReponse.Count; i++)
                {
                    // A zero price marks a market order. A nonzero price is held in hundredths and
                    // divided by 100, so "12345" becomes "123.45". The converted value is written
                    // back into the stored item. A non-numeric price throws FormatException.
                    if (Convert.ToDecimal(bulkOrder[i].Ott_ord_stock_price) == 0)
                        isMarketPrice = Constants.OrderPriceType.Marketprice;
                    else
                    {
                        isMarketPrice = Constants.OrderPriceType.Limitorder;
                        bulkOrder[i].Ott_ord_stock_price = Convert.ToString(Convert.ToDouble(bulkOrder[i].Ott_ord_stock_price) / 100);
                    }

                    // Both order classifications default to regular, which applies whenever the
                    // code text matches none of the cases below.
                    Constants.OrderTradeType order_trade_type = Constants.OrderTradeType.Regular;

                    Constants.OrderType ordertype = Constants.OrderType.RegularLmt;
                    // The code text is trimmed before matching, so padded values such as "GTD "
                    // still match.
                    switch (bulkOrder[i].Ott_ord_dvsclosed.Trim())
                    {
                        case "REGLMT":
                            {
                                ordertype = Constants.OrderType.RegularLmt;
                            }
                            break;
                        case "REGSTP":
                            {
                                ordertype = Constants.OrderType.SLTrue;
                            }
                            break;
                        case "STPMKT":
                            {
                                ordertype = Constants.OrderType.SLFalse;
                            }
                            break;
                        case "COMB":
                            {
                                ordertype = Constants.OrderType.BTBorMT;
                            }
                            break;
                        case "CVRD":
                            {
                                ordertype = Constants.OrderType.Cover;
                            }
                            break;
                        case "GTD":
                            {
                                ordertype = Constants.OrderType.GTD;
                            }
                            break;
                    }
                    switch (bulkOrder[i].Ott_ord_opordtype.Trim())
                    {
                        case "NomlOrder":
                            {
                                order_trade_type = Constants.OrderTradeType.Regular;
                            }
                            break;
                        case "OCO":
                            {
                                order_trade_type = Constants.OrderTradeType.OCO;
                            }
                            break;
                        case "IOC":
                            {
                                order_trade_type = Constants.OrderTradeType.IOC;
                            }
                            break;
                        // DIR and DQ both map to the disclosed-quantity trade type.
                        case "DIR":
                        case "DQ":
                            {
                                order_trade_type = Constants.OrderTradeType.DisclosedQty;
                            }
                            break;
                    }
                    string responseText = string.Empty;
                    // An empty response text leaves Response empty. A non-empty text keeps the
                    // segment after its first '=', so "Status=Placed" gives "Placed". A text
                    // without '=' throws IndexOutOfRangeException, which ends the loop through the
                    // outer catch.
                    if (!string.IsNullOrEmpty(ordersReponse[i].ResponseText))
                    {
                        responseText = ordersReponse[i].ResponseText.Split(new char[] { '=' })[1];
                    }
                    // The trigger uses the same hundredths scaling as the price, and a zero
                    // trigger is left unchanged.
                    if (Convert.ToDouble(bulkOrder[i].DolTrigger) != 0)
                    {
                        bulkOrder[i].DolTrigger = Convert.ToString(Convert.ToDouble(bulkOrder[i].DolTrigger) / 100);
                    }
                    OrderConfirmationMessage AHOrderData = new OrderConfirmationMessage();
                    AHOrderData.Response = responseText;
                    // The one response segment fills both Response and Traded_process.
                    AHOrderData.Traded_process = responseText;
                    // These three fields are split without a null or empty check, so each must
                    // contain '=' for the item to be confirmed.
                    AHOrderData.Initiated_by = ordersReponse[i].InitiatedBy.Split(new char[] { '=' })[1];
                    AHOrderData.LastModifiedDate = ordersReponse[i].LastModifiedDate.Split(new char[] { '=' })[1];
                    AHOrderData.LastModifiedTime = ordersReponse[i].LastModifiedTime.Split(new char[] { '=' })[1];

                    AHOrderData.OrderPrice = bulkOrder[i].Ott_ord_stock_price;
                    AHOrderData.IsMarketPrice = isMarketPrice;
                    AHOrderData.OrderTradeType = order_trade_type;
                    AHOrderData.OrderType = ordertype;
                    AHOrderData.Quantity = bulkOrder[i].OrderQty;
                    AHOrderData.LotSize = bulkOrder[i].OrderLotSize;
                    AHOrderData.TriggerPrice = bulkOrder[i].DolTrigger;
                    AHOrderData.StopLoss = bulkOrder[i].OrderStopLoss;
                    AHOrderData.PendingID = bulkOrder[i].OrderPendingID;
                    // MarketType receives the display name that GetActualOrderID returns for this
                    // pending id.
                    AHOrderData.MarketType = GetActualOrderID(bulkOrder[i].OrderPendingID);
                    AHOrderData.Exchange_Code = bulkOrder[i].OrderExchCode;
                    AHOrderData.OrderTradedQty = bulkOrder[i].OrderTradedQty;

                    // The broker forward runs before the display check, so it happens even when
                    // confirmation messages are turned off.
                    if (Global.Constants.User.BROKER == Globals.GetActiveUser())
                    {
                        CommonHelper.SendToPrepareOrderConfirmationMessage(Globals.GetActiveUserId(), AHOrderData.OrderStatus());
                    }

                    // The user setting suppresses only the pop-up; CCMS below still runs for every
                    // item.
                    if (!MySettings.GetInstance().DoNotShowMsgOrderConfirmation)
                    {
                        CommonHelper.ShowOrderConfirmationMessage(AHOrderData.ToString(), AHOrderData.LastModifyPriceDetails());
                    }
                    GenericClass.CCMS();

                }
            }
            catch (Exception ex)
            {
                Logs.Log.Exception("BulkOrderConformation", ex);
            }
        }
        /// <summary>
        /// Returns a display name for the active user type. A client gets first, middle and last
        /// names joined with no separator, a broker gets the user name of the admin record found
        /// for e, and a dealer gets the dealer name. NONE, any other type, a missing admin record
        /// and any exception all give an empty string, and an exception is also logged as fatal.
        /// Only the broker case uses e.
        /// </summary>
        internal static string GetActualOrderID(string e)
        {
            try
            {
                switch (Pelralix.TradeTiger.Global.Globals.GetActiveUser())
                {
                    case Pelralix.TradeTiger.Global.Constants.User.NONE:
                        {
                            return string.Empty;
                        }
                    case Pelralix.TradeTiger.Global.Constants.User.CLIENT:
                        {
                            return string.Concat(Globals.GetUserFirstName(), Globals.GetUserMiddleName(), Globals.GetUserLastName());
                        }
                    case Pelralix.TradeTiger.Global.Constants.User.BROKER:
                        {
                            AdminUserInfo adminUserInfo = CommonHelper.GetAdminUserInfo(e);
                            if (adminUserInfo != null)
                                return adminUserInfo.UserName;
                            return string.Empty;
                        }
                    case Pelralix.TradeTiger.Global.Constants.User.DEALER:
                        {
                            return Globals.GetDealerName();
                        }
                    default:
                        {
                            return string.Empty;
                        }
                }
            }
            catch (Exception ex)
            {
                Logs.Log.LogFatal("GetActualOrderID-" + (ex));
                return string.Empty;
            }
        }
        #endregion
    }
}
