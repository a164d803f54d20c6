/*
 * Turns exchange replies for bulk and single orders into on-screen order confirmations, and
 * handles a few order-window events for the client. The bulk handlers take a request ID and fetch
 * the payload list stored under it in Constants.pushedOrdersComm. They pair each response item
 * with the payload item at the same index, rescale the price fields, map the text fields onto the
 * order enums, and pass the built message to the stock board and the confirmation display. Request
 * IDs that contain '#' are also forwarded to the Sheru, Excel and Amibroker bridges, keyed by the
 * parts after the first '#'. The single-order handlers rebuild the message from the OrderInfo kept
 * in Constants.DicOrderHistory, and the instance methods route exchange selection, order-control
 * actions and Sheru replies to the order manager, market watch or order-control service.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TradeTigerLayer;
using Microsoft.Win32;
using System.ServiceModel;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {

        /// <summary>
        /// Confirms a derivatives bulk order. The bridges are notified first, outside the loop, so
        /// they are told even when the response list is empty. After that, each response item is
        /// turned into a confirmation message built from the payload item at the same index.
        /// </summary>
        public static void BulkOrderConformation(List<Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse> ordersReponse, string requestID)
        {
            try
            {
                // A request ID with no stored payload is dropped silently, and nothing is logged.
                if(!Constants.pushedOrdersComm.ContainsKey(requestID))
                {
                    return;
                }
                Constants.OrderPriceType orderPriceType;
                // The payload list must hold at least as many items as ordersReponse, because both
                // are read at the same index. A shorter list throws out of range, and the outer
                // catch then logs the error and dumps the responses, so the remaining items are
                // never confirmed.
                List<BulkorderItemComm> payLoadDeserialize = Constants.pushedOrdersComm[requestID];
                try
                {
                    // This runs before the loop below, so the bridges get the payload items before
                    // their Rate and TriggerPrice are rewritten in place. For example, "R#u1#u2"
                    // splits into three parts, and both u1 and u2 must be known Sheru IDs before
                    // the two-user send is made.
                    if (requestID.IndexOf('#') != -1)
                    {
                        // The part count is recomputed by each Split call. With four or more parts
                        // neither Sheru branch matches, but the Excel and Amibroker checks below
                        // still run on part [1].
                        if (requestID.Split('#').Count() == 3)
                        {
                            if (Controller.GetSheruInstance().objProcess.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[1].Trim()))
                            {
                                if (Controller.GetSheruInstance().objProcess.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[2].Trim()))
                                {
                                    SendSheruBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), requestID.Split('#')[2].Trim(), ordersReponse);
                                }
                            }
                        }
                        else if (requestID.Split('#').Count() == 2)
                        {
                            // With two parts, for example "R#u1", only u1 is looked up and the
                            // single-user Sheru send is used.
                            if (Controller.GetSheruInstance().objProcess.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[1].Trim()))
                            {
                                SendSheruBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), ordersReponse);
                            }
                        }
                        // The Excel and Amibroker checks do not depend on the Sheru result. One
                        // request can therefore be forwarded to several bridges when part [1] is
                        // known to more than one of them.
                        if (SnapToExcelList.dicExcelidVsTTSheruid.ContainsKey(requestID.Split('#')[1].Trim()))
                        {
                            SendExcelBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), ordersReponse);
                        }

                        if (Controller.GetAmibrokerInstance().objAmiProcessOrder.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[1].Trim()))
                        {
                            SendAmibrokerBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), ordersReponse);
                        }
                    }
                }
                catch (Exception ex)
                {
                    // Forwarding failures are logged through the Sheru logger with the request ID
                    // and are then swallowed, so the confirmations below still run.
                    Controller.GetSheruInstance().objProcess.LogError(ex, "BulkOrder. OrderId : " + requestID);
                }
                for (int index = 0; index < ordersReponse.Count; ++index)
                {

                    // A zero Rate marks a market order. A Rate string that Convert.ToDecimal
                    // cannot parse throws, and that ends the whole batch in the outer catch.
                    if (Convert.ToDecimal(payLoadDeserialize[index].Rate) == Decimal.Zero)
                    {
                        orderPriceType = Constants.OrderPriceType.MARKET;
                    }
                    else
                    {
                        orderPriceType = Constants.OrderPriceType.LIMIT;
                        // Prices arrive as scaled integers. For example, a Rate of "12345" becomes
                        // 1.2345 for BCD and 123.45 for any other exchange.
                        if (payLoadDeserialize[index].Exchange == "BCD")
                        {
                            // The scaled value is written back into the payload item held in
                            // pushedOrdersComm, so anything that reads that list later sees the
                            // scaled Rate rather than the raw one.
                            payLoadDeserialize[index].Rate = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].Rate) / 10000.0);
                        }
                        else
                        {
                            payLoadDeserialize[index].Rate = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].Rate) / 100.0);
                        }
                    }
                    // These defaults stand when the text below matches no case, so an unknown
                    // Action reads as BUY and an unknown OrderType reads as NORMAL.
                    Constants.OrderTradeType orderTradeType2 = Constants.OrderTradeType.NORMAL;
                    Constants.OrderType orderType2 = Constants.OrderType.BUY;
                    // Matching ignores case through ToUpper, which throws on a null Action. "SELL
                    // SHORT" maps to SH_BUY as written.
                    switch (payLoadDeserialize[index].Action.ToUpper())
                    {
                        case "BUY":
                            orderType2 = Constants.OrderType.BUY;
                            break;
                        case "SELL":
                            orderType2 = Constants.OrderType.SELL;
                            break;
                        case "SELL SHORT":
                            orderType2 = Constants.OrderType.SH_BUY;
                            break;
                    }
                    // Only NORMAL and STOPLOSS are recognised here, while the commodity overload
                    // also accepts AO and BO.
                    switch (payLoadDeserialize[index].OrderType.ToUpper())
                    {
                        case "NORMAL":
                            orderTradeType2 = Constants.OrderTradeType.NORMAL;
                            break;
                        case "STOPLOSS":
                            orderTradeType2 = Constants.OrderTradeType.STOPLOSS;
                            break;
                    }
                    // A zero trigger keeps its original string, whereas the commodity overload
                    // replaces it with an empty string. A non-zero trigger is scaled by the same
                    // exchange rule as Rate.
                    if (Convert.ToDouble(payLoadDeserialize[index].TriggerPrice) != 0.0)
                    {
                        if (payLoadDeserialize[index].Exchange == "BCD")
                        {
                            payLoadDeserialize[index].TriggerPrice = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].TriggerPrice) / 10000.0);
                        }
                        else
                        {
                            payLoadDeserialize[index].TriggerPrice = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].TriggerPrice) / 100.0);
                        }
                    }
                    OrderConfirmationMessage confirmationMessage = new OrderConfirmationMessage();
                    confirmationMessage.OrderID = ordersReponse[index].OrderID;
                    confirmationMessage.OrderDateTime = ordersReponse[index].OrderDateTime;
                    confirmationMessage.DailyVolume = ordersReponse[index].DailyVolume;
                    confirmationMessage.CustomerID = ordersReponse[index].ClientId;
                    confirmationMessage.AccountId = ordersReponse[index].AccountId;
                    confirmationMessage.Rate = payLoadDeserialize[index].Rate;
                    confirmationMessage.OrderPriceType = orderPriceType;
                    confirmationMessage.OrderType = orderTradeType2;
                    confirmationMessage.TradeType = orderType2;
                    confirmationMessage.CTCLId = payLoadDeserialize[index].CTCLID;
                    if (payLoadDeserialize[index].Exchange == "BFO" || payLoadDeserialize[index].Exchange == "NFO")
                    {
                        // Expiry for BFO and NFO is read from the scrip master. The direct cast
                        // throws if the lookup returns some other master type. If the lookup
                        // returns null, ExpiryDate is left unset.
                        DerScripMaster scripMaster = (DerScripMaster)Controller.FindScript(Controller.GetExchangeCode(payLoadDeserialize[index].Exchange), payLoadDeserialize[index].Token);
                        if (scripMaster != null)
                        {
                            confirmationMessage.ExpiryDate = scripMaster.ExpiryDate;
                        }
                    }
                    else
                    {
                        // Every exchange other than BFO and NFO takes its expiry straight from the
                        // payload, with no scrip lookup.
                        confirmationMessage.ExpiryDate = payLoadDeserialize[index].ExpiryDate;
                    }
                    confirmationMessage.ScripName = payLoadDeserialize[index].ScripCode;
                    confirmationMessage.TriggerPrice = payLoadDeserialize[index].TriggerPrice;
                    confirmationMessage.ExchangeName = payLoadDeserialize[index].Exchange;
                    confirmationMessage.Instrument = payLoadDeserialize[index].Instrument;
                    confirmationMessage.ProductCode = payLoadDeserialize[index].ProdCode;
                    // Only Trader users get a stock board row, but the confirmation text and the
                    // order window update below run for every user type.
                    if (ModelSettings.SelectedUser == Constants.User.Trader)
                    {
                        Controller.GetStockBoard().AddOrder(Controller.OrderFill(confirmationMessage));
                    }
                    // As in the commodity overload, the message is shown only when
                    // DoNotShowMsgOrderConfirmation is not set.
                    if (!OrderConfirmMessage.Instance.DoNotShowMsgOrderConfirmation)
                    {
                        Controller.ChangeColor(confirmationMessage.ToString(), confirmationMessage.MessageColor);
                    }
                    // The new-order view is refreshed once per item, not once per batch.
                    OrderNew.UpdateConfirmation();
                }
            }
            catch (Exception ex)
            {
                // Errors from any item end the batch here. Items confirmed before the failure stay
                // on screen, and the raw responses are written out through LogBulkOrderResponse.
                GeneralEvents.Reference.LogError(ex.ToString());
                Controller.LogBulkOrderResponse(ordersReponse);
            }
        }

        /// <summary>
        /// Confirms a commodity or currency bulk order. Unlike the derivatives overload, scaled
        /// prices go into the message and the stored payload is left untouched, and the bridges are
        /// notified from inside the loop.
        /// </summary>
        public static void BulkOrderConformation(List<Pelralix.TradeTiger.TS.Commodity.BulkOrderResponse> ordersReponse, string requestID)
        {
            try
            {
                // As in the derivatives overload, an unknown request ID returns without logging.
                if (!Constants.pushedOrdersComm.ContainsKey(requestID))
                {
                    return;
                }
                Constants.OrderPriceType orderPriceType;
                List<BulkorderItemComm> payLoadDeserialize = Constants.pushedOrdersComm[requestID];
               
                // Each response index reads the payload item at the same index, so the payload
                // list must be at least as long as ordersReponse.
                for (int index = 0; index < ordersReponse.Count; ++index)
                {
                    // A fresh message is created for each item, so a field that is left unset here
                    // stays at the message's default rather than keeping the previous item's
                    // value.
                    OrderConfirmationMessage orderConfirmation = new OrderConfirmationMessage();
                    // On a market order (zero Rate), orderConfirmation.Rate is never assigned.
                    if (Convert.ToDecimal(payLoadDeserialize[index].Rate) == Decimal.Zero)
                    {
                        orderPriceType = Constants.OrderPriceType.MARKET;
                    }
                    else
                    {
                        orderPriceType = Constants.OrderPriceType.LIMIT;
                        // NSX shares the four-decimal scale with BCD here. For example, "12345"
                        // becomes 1.2345 for BCD or NSX and 123.45 elsewhere.
                        if (payLoadDeserialize[index].Exchange == "BCD" || payLoadDeserialize[index].Exchange == "NSX")
                        {
                            // Only the message receives the scaled value, so payLoadDeserialize
                            // keeps the raw integer string that the bridges are sent below.
                            orderConfirmation.Rate = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].Rate) / 10000.0);
                        }
                        else
                        {
                            orderConfirmation.Rate = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].Rate) / 100.0);
                        }
                    }
                    Constants.OrderTradeType orderTradeType2 = Constants.OrderTradeType.NORMAL;
                    Constants.OrderType orderType2 = Constants.OrderType.BUY;
                    // The side comes from BuySell, not Action as in the derivatives overload. An
                    // unmatched value leaves BUY.
                    switch (payLoadDeserialize[index].BuySell.ToUpper())
                    {
                        case "BUY":
                            orderType2 = Constants.OrderType.BUY;
                            break;
                        case "SELL":
                            orderType2 = Constants.OrderType.SELL;
                            break;
                        case "SELL SHORT":
                            orderType2 = Constants.OrderType.SH_BUY;
                            break;
                    }
                    // This overload adds AO and BO. Any other text leaves NORMAL.
                    switch (payLoadDeserialize[index].OrderType.ToUpper())
                    {
                        case "NORMAL":
                            orderTradeType2 = Constants.OrderTradeType.NORMAL;
                            break;
                        case "STOPLOSS":
                            orderTradeType2 = Constants.OrderTradeType.STOPLOSS;
                            break;
                        case "AO":
                            orderTradeType2 = Constants.OrderTradeType.AO;
                            break;
                        case "BO":
                            orderTradeType2 = Constants.OrderTradeType.BO;
                            break;
                    }
                    // A zero trigger sets TriggerPrice to an empty string, so the message never
                    // carries "0".
                    if (Convert.ToDouble(payLoadDeserialize[index].TriggerPrice) != 0.0)
                    {
                        if (payLoadDeserialize[index].Exchange == "BCD" || payLoadDeserialize[index].Exchange == "NSX")
                        {
                            orderConfirmation.TriggerPrice = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].TriggerPrice) / 10000.0);
                        }
                        else
                        {
                            orderConfirmation.TriggerPrice = Convert.ToString(Convert.ToDouble(payLoadDeserialize[index].TriggerPrice) / 100.0);
                        }
                    }
                    else
                        orderConfirmation.TriggerPrice = "";
                    
                    orderConfirmation.OrderID = ordersReponse[index].OrderID;
                    orderConfirmation.OrderDateTime = ordersReponse[index].OrderDateTime;
                    orderConfirmation.DailyVolume = ordersReponse[index].DailyVolume;
                    orderConfirmation.CustomerID = ordersReponse[index].ClientId;
                    orderConfirmation.AccountId = ordersReponse[index].AccountId;
                    orderConfirmation.OrderPriceType = orderPriceType;
                    orderConfirmation.OrderType = orderTradeType2;
                    orderConfirmation.TradeType = orderType2;
                    orderConfirmation.CTCLId = payLoadDeserialize[index].CTCLID;
                    orderConfirmation.ProductCode = payLoadDeserialize[index].ProdCode;
                    
                    // FindScript receives the exchange name as it stands here, while the
                    // derivatives overload converts it with GetExchangeCode first. Each direct
                    // cast throws if the lookup returns a different master type, and an exchange
                    // outside these six leaves ExpiryDate unset.
                    switch (payLoadDeserialize[index].Exchange)
                    {
                        case "BCD":
                        case "NSX":
                            CurrencyScripMaster currencyScripMaster = (CurrencyScripMaster)Controller.FindScript(payLoadDeserialize[index].Exchange, payLoadDeserialize[index].Token);
                            if (currencyScripMaster != null)
                            {
                                orderConfirmation.ExpiryDate = currencyScripMaster.ExpiryDate;
                            }
                            break;
                        case "NFO":
                        case "BFO":
                            DerScripMaster derScripMaster = (DerScripMaster)Controller.FindScript(payLoadDeserialize[index].Exchange, payLoadDeserialize[index].Token);
                            if (derScripMaster != null)
                            {
                                orderConfirmation.ExpiryDate = derScripMaster.ExpiryDate;
                            }
                            break;
                        case "MCX":
                        case "NCX":
                            CommScripMaster commScripMaster = (CommScripMaster)Controller.FindScript(payLoadDeserialize[index].Exchange, payLoadDeserialize[index].Token);
                            if (commScripMaster != null)
                            {
                                orderConfirmation.ExpiryDate = commScripMaster.ExpiryDate;
                            }
                            break;
                    }
                       
                        orderConfirmation.ScripName = payLoadDeserialize[index].ScripCode;
                       
                    orderConfirmation.ExchangeName = payLoadDeserialize[index].Exchange;
                    
                    orderConfirmation.Instrument = payLoadDeserialize[index].Instrument;
                    
                    // As in the derivatives overload, only Trader users get a stock board row.
                    if (ModelSettings.SelectedUser == Constants.User.Trader)
                    {
                        // add item to the stock board
                        Controller.GetStockBoard().AddOrder(Controller.OrderFill(orderConfirmation));
                    }

                    // The colour change, and with it the on-screen confirmation text, is skipped
                    // when DoNotShowMsgOrderConfirmation is set. The view refresh on the next line
                    // still runs.
                    if (!OrderConfirmMessage.Instance.DoNotShowMsgOrderConfirmation)
                    {
                        Controller.ChangeColor(orderConfirmation.ToString(), orderConfirmation.MessageColor);
                    }

                    OrderNew.UpdateConfirmation();

                    // Bridge forwarding sits inside the loop here but runs only for the first
                    // response item, so each bridge receives the whole batch once. It runs after
                    // that item's confirmation has been shown.
                    try
                    {
                        // When ordersReponse is empty, the loop body never runs and no bridge is
                        // notified. The derivatives overload forwards even in that case.
                        if (index == 0 && requestID.IndexOf('#') != -1)
                        {
                            if (requestID.Split('#').Count() == 3)
                            {
                                if (Controller.GetSheruInstance().objProcess.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[1].Trim()))
                                {
                                    if (Controller.GetSheruInstance().objProcess.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[2].Trim()))
                                    {
                                        SendSheruBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), requestID.Split('#')[2].Trim(), ordersReponse);
                                    }
                                }
                            }
                            else if (requestID.Split('#').Count() == 2)
                            {
                                if (Controller.GetSheruInstance().objProcess.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[1].Trim()))
                                {
                                    SendSheruBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), ordersReponse);
                                }
                            }
                            if (SnapToExcelList.dicExcelidVsTTSheruid.ContainsKey(requestID.Split('#')[1].Trim()))
                            {
                                SendExcelBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), ordersReponse);
                            }

                            if (Controller.GetAmibrokerInstance().objAmiProcessOrder.dicSheruIDvsUserID.ContainsKey(requestID.Split('#')[1].Trim()))
                            {
                                SendAmibrokerBulkOrderResponse(payLoadDeserialize, requestID.Split('#')[1].Trim(), ordersReponse);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // A bridge failure is logged with the request ID and swallowed, so later
                        // items in the batch are still confirmed.
                        Controller.GetSheruInstance().objProcess.LogError(ex, "BulkOrder. OrderId : " + requestID);
                    }
                }
            }
            catch (Exception ex)
            {
                // Anything else that throws ends the loop. The error is logged and the raw
                // response list is dumped.
                GeneralEvents.Reference.LogError(ex.ToString());
                Controller.LogBulkOrderResponse(ordersReponse);
            }
        }

        /// <summary>
        /// Confirms a single derivatives order by merging the reply's identity fields with the
        /// order details kept in DicOrderHistory, then shows the result.
        /// </summary>
        public static void OrderConfirmation(Pelralix.TradeTiger.TS.Derivatives.OrderResponse equityData)
        {
            try
            {
                // Replies for order IDs that were never recorded are ignored without logging.
                if (!Constants.DicOrderHistory.ContainsKey(equityData.OrderID))
                {
                    return;
                }

                OrderInfo val = Constants.DicOrderHistory[equityData.OrderID];
                // The stored OrderInfo is updated before the message is built, so the fields read
                // from val below reflect that update.
                UpdateOrderDetails(equityData.OrderID, val);

                OrderConfirmationMessage orderConfirmation = new OrderConfirmationMessage();
                orderConfirmation.DailyVolume = equityData.dailyVolume;
                orderConfirmation.CustomerID = equityData.clientID;
                orderConfirmation.OrderDateTime = equityData.OrderDateTime;
                orderConfirmation.OrderID = equityData.OrderID;

                // OrderFill sees a message that holds only the four reply fields, because rate,
                // types, expiry and the rest are copied from val only after this call.
                // CopyConfirmation therefore receives the fill before those fields are set.
                val.CopyConfirmation(Controller.OrderFill(orderConfirmation));

                orderConfirmation.Rate = val.Rate;
                orderConfirmation.OrderPriceType = val.PriceType;
                orderConfirmation.OrderType = val.OrderType;
                orderConfirmation.TradeType = val.TradeType;
                // CTCLId and ProductCode are ints on OrderInfo and strings on the message, so they
                // are converted here.
                int num = val.CTCLId;
                orderConfirmation.CTCLId = num.ToString();
                orderConfirmation.ExpiryDate = val.ExpiryDate;
                orderConfirmation.TriggerPrice = val.TriggerPrice;
                orderConfirmation.Instrument = val.Instrument;
                orderConfirmation.ScripName = val.ScripName;
                num = val.ProductCode;
                orderConfirmation.ProductCode = num.ToString();
                // This overload uses ShowOrderConfirmation, while the bulk handlers use
                // ChangeColor.
                Controller.ShowOrderConfirmation(orderConfirmation.ToString(), orderConfirmation.MessageColor);
            }
            catch (Exception ex)
            {
                // Any failure, including one from UpdateOrderDetails, is logged and the
                // confirmation is not shown.
                GeneralEvents.Reference.LogError(ex);
            }
        }


        /// <summary>
        /// Commodity counterpart of the single-order confirmation. The reply carries no daily
        /// volume, and its time comes from orderTime, not OrderDateTime.
        /// </summary>
        public static void OrderConfirmation(Pelralix.TradeTiger.TS.Commodity.OrderResponse equityData)
        {
            try
            {
                if (!Constants.DicOrderHistory.ContainsKey(equityData.OrderID))
                {
                    return;
                }

                // As in the derivatives overload, the stored details are updated first, and
                // OrderFill runs before the price and type fields are copied onto the message.
                OrderInfo val = Constants.DicOrderHistory[equityData.OrderID];
                UpdateOrderDetails(equityData.OrderID, val);

                OrderConfirmationMessage orderConfirmation = new OrderConfirmationMessage();
                orderConfirmation.CustomerID = equityData.clientID;
                orderConfirmation.OrderDateTime = equityData.orderTime;
                orderConfirmation.OrderID = equityData.OrderID;

                val.CopyConfirmation(Controller.OrderFill(orderConfirmation));

                orderConfirmation.Rate = val.Rate;
                orderConfirmation.OrderPriceType = val.PriceType;
                orderConfirmation.OrderType = val.OrderType;
                orderConfirmation.TradeType = val.TradeType;
                int num = val.CTCLId;
                orderConfirmation.CTCLId = num.ToString();
                orderConfirmation.ExpiryDate = val.ExpiryDate;
                orderConfirmation.TriggerPrice = val.TriggerPrice;
                orderConfirmation.Instrument = val.Instrument;
                orderConfirmation.ScripName = val.ScripName;
                num = val.ProductCode;
                orderConfirmation.ProductCode = num.ToString();
                Controller.ShowOrderConfirmation(orderConfirmation.ToString(), orderConfirmation.MessageColor);
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.LogError(exception);
            }
        }
        /// <summary>
        /// Passes a changed value to the order window's UpdateValue with false as its second
        /// argument.
        /// </summary>
        private void GlobalValueChangeHandler(object sender, string valueChangedEventArgs)
        {
            Controller.OpenOrderWindow(this).UpdateValue(valueChangedEventArgs, false);
        }
        /// <summary>
        /// Delegates tab recolouring to Controller.ChangeColor without changing the name or brush.
        /// </summary>
        private void ChangeTabColor(string TabItemName, Brush changeColor)
        {
            Controller.ChangeColor(TabItemName, changeColor);
        }
        /// <summary>
        /// Pushes the reverse scrip master that matches the selected exchange string to the order
        /// manager.
        /// </summary>
        private void OrderStatus(object sender, string SelectedExchange)
        {
            try
            {
                // Exchange strings are matched exactly as written. Any string not listed here does
                // nothing.
                switch (SelectedExchange)
                {
                    case "NCD":
                        // An empty reverse scrip master is not sent, so the order manager keeps
                        // whatever it held before.
                        if (FeedServerExchanges.NCExchange.ReverseScripMaster.Count > 0)
                        {
                            Controller.GetOrderManager(this).UpdateReverseScripMaster(SelectedExchange, FeedServerExchanges.NCExchange.ReverseScripMaster);
                        }
                        break;
                    case "NFO":
                        if (FeedServerExchanges.NFExchange.ReverseScripMaster.Count > 0)
                        {
                            Controller.GetOrderManager(this).UpdateReverseScripMaster(SelectedExchange, FeedServerExchanges.NFExchange.ReverseScripMaster);
                        }
                        break;
                    case "EXCANC":
                        if (FeedServerExchanges.BCExchange.ReverseScripMaster.Count > 0)
                        {
                            Controller.GetOrderManager(this).UpdateReverseScripMaster(SelectedExchange, FeedServerExchanges.BCExchange.ReverseScripMaster);
                        }
                        break;
                    case "$MCXSXD":
                        if (FeedServerExchanges.MXExchange.ReverseScripMaster.Count > 0)
                        {
                            Controller.GetOrderManager(this).UpdateReverseScripMaster(SelectedExchange, FeedServerExchanges.MXExchange.ReverseScripMaster);
                        }
                        break;
                    case "$NSXCD":
                        if (FeedServerExchanges.NXExchange.ReverseScripMaster.Count > 0)
                        {
                            Controller.GetOrderManager(this).UpdateReverseScripMaster(SelectedExchange, FeedServerExchanges.NXExchange.ReverseScripMaster);
                        }
                        break;
                    case "BFO":
                        if (FeedServerExchanges.BFExchange.ReverseScripMaster.Count > 0)
                        {
                            Controller.GetOrderManager(this).UpdateReverseScripMaster(SelectedExchange, FeedServerExchanges.BFExchange.ReverseScripMaster);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(ex);
            }
        }

        /// <summary>
        /// Handles actions raised by the order control, chosen by the ToHandle tag. Tags other than
        /// "TWS" and "EnableTradingMode" are ignored.
        /// </summary>
        public void OrderControl_OnAction(object sender, OrderEventArgs orderEventArgs)
        {
            try
            {
                string tag = orderEventArgs.ToHandle;
                if (tag == "TWS")
                {
                    MarketWatchItem marketWatchItem = new MarketWatchItem();
                    marketWatchItem.Exchange = orderEventArgs.ExchangeName;
                    marketWatchItem.ExchangeCode = Controller.GetExchangeCode(orderEventArgs.ExchangeName);
                    marketWatchItem.Token = orderEventArgs.ScripCode;
                    // The 'as' cast yields null when the lookup fails or returns another type, and
                    // in either case the expiry is set to an empty string.
                    ScripMaster scripMaster = Controller.FindScript(orderEventArgs.ExchangeName, orderEventArgs.ScripCode) as ScripMaster;
                    if (scripMaster != null)
                    {
                        marketWatchItem.ExpiryDate = scripMaster.ExpiryDate;
                    }
                    else
                    {
                        marketWatchItem.ExpiryDate = string.Empty;
                    }
                    // Only a token greater than zero is added to market watch and opened on the
                    // stock board. A token that Convert.ToInt32 cannot parse throws and is logged
                    // with the tag.
                    if (Convert.ToInt32(marketWatchItem.Token) > 0)
                    {
                        Controller.GetMarketData(this).AddToMarketWatch(marketWatchItem, true, Constants.TTModules.MarketWatch);
                        Controller.OpenStockBoardWindow(this, Controller.GetExchangeCode(orderEventArgs.ExchangeName), orderEventArgs.ScripCode, false, null, Constants.TTModules.StockBoardAnalyser);
                    }
                    // The linked-scrip key joins the exchange code and the scrip code with no
                    // separator.
                    string SelectedScrip = new StringBuilder().Append(Controller.GetExchangeCode(orderEventArgs.ExchangeName)).Append(orderEventArgs.ScripCode).ToString();
                    // This check runs whether or not the token passed the test above.
                    if (!Controller.GetLinkedScrips(this).ContainsKey(SelectedScrip))
                    {
                        return;
                    }
                    List<Constants.TTModules> list;
                    Controller.GetLinkedScrips(this).TryGetValue(SelectedScrip, out list);
                    // The market depth window is activated only when the scrip is linked to the
                    // Order module.
                    if (list != null && list.Count > 0 && list.Contains(Constants.TTModules.Order))
                    {
                        // The first depth key that IsMarketDepthKeyForScrip accepts picks the
                        // window. If no key matches, FindToolWindow receives null.
                        string key = FeedServerExchanges.DicMarketDepthCollection.Keys.FirstOrDefault(depthKey => IsMarketDepthKeyForScrip(depthKey, orderEventArgs));
                        ToolWindow window = MainWindow.Reference.FindToolWindow(key);
                        if (window != null)
                        {
                            window.Activate();
                        }
                    }
                }
                else if (tag == "EnableTradingMode")
                {
                    // The same trading-mode message goes to the new or the old order control,
                    // depending on IsNewOrderControl.
                    if (Constants.IsNewOrderControl)
                    {
                        MainWindow.Reference.SendToNewOrderControl("EnableTradingMode");
                    }
                    else
                    {
                        MainWindow.Reference.SendToOrderControl("EnableTradingMode");
                    }
                }
            }
            catch (Exception ex)
            {
                // The log line includes the tag, so a failure can be traced to the action that
                // caused it.
                GeneralEvents.Reference.LogError(ex.Message + " \n At:" + ex.StackTrace + "\n Message : " + orderEventArgs.ToHandle);
            }
        }

        /// <summary>
        /// Sends a Sheru response for a user as a request built with the SheruResponse transaction
        /// code.
        /// </summary>
        private void SendSheruResponse(object e, string userID, string responseMessage)
        {
            try
            {
                if (Constants.IsNewOrderControl)
                {
                    // With the new order control, the request is dropped without logging when
                    // OrderControlService is null.
                    if (Controller.GetServiceHost().OrderControlService != null)
                    {
                        Controller.GetServiceHost().OrderControlService.SendRequest(Controller.CreateRequest(this, userID, responseMessage, Constants.RequestTranCode.SheruResponse));
                    }
                }
                else
                {
                    // With the old order control, the same request goes through the order manager
                    // instead.
                    Controller.GetOrderManager(this).SendRequest(Controller.CreateRequest(this, userID, responseMessage, Constants.RequestTranCode.SheruResponse));
                }
            }
            catch (Exception ex)
            {
                // Send failures are logged and not rethrown, so the caller is not told when a
                // response did not go out.
                GeneralEvents.Reference.LogError(ex);
            }
        }
    }
}
