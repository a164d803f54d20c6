/*
 * Turns order-acceptance responses into user-facing confirmation messages. Each handler looks up
 * the pending order in OrderRequestCache by its request ID and maps the order's price, order type
 * and trade type onto the Constants enums. It copies IDs, time and scrip from the response, which
 * is either a bulk response list or a positional field array. It then fills an
 * OrderConfirmationMessage, shows it and refreshes the order book. The bulk handler also forwards
 * the response to bridge listeners keyed by numbers inside the request ID, and all handlers share
 * Constants.DealerClientList and the user settings. A report-request pass-through and the saving
 * of the stay-logged-in choice to a binary settings file complete the file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Builds a confirmation for a bulk order from the first entry of ordersReponse plus the
        /// cached pending order for requestID, then forwards the response to any bridge listeners
        /// registered for IDs embedded in requestID. An empty list makes the indexing below throw;
        /// the outer catch then logs the error and falls back to ShowBulkOrderResponse.
        /// </summary>
        public static void BulkNewOrderConformation(List<BulkOrderResponse> ordersReponse, string requestID)
        {
            try
            {
                Constants.OrderPriceType priceType;
                OrderConfirmationMessage message = new OrderConfirmationMessage();
                // The cache entry pairs the order with how it was invoked; a missing entry or a
                // null order both route to ShowBulkOrderConfirmation and end the method.
                Tuple<IOrder, OrderInvoke> pendingOrder = OrderRequestCache.GetOrder(requestID);
                IOrder order = null;
                if (pendingOrder != null)
                {
                    order = pendingOrder.Item1;
                }
                if (order == null)
                {
                    ShowBulkOrderConfirmation(ordersReponse, requestID);
                    return;
                }
                // A zero price is treated as a market order, and only limit orders put a price
                // into the message, so a market confirmation carries no price text.
                if (order.OrderPrice == decimal.Zero)
                {
                    priceType = Constants.OrderPriceType.Market;
                }
                else
                {
                    priceType = Constants.OrderPriceType.Limit;
                    message.OrderPrice = Convert.ToString(order.OrderPrice);
                }

                // Both values start at their enum defaults, so an OrderType outside the three
                // mapped cases, or a failed name parse below, leaves the default instead of an
                // unassigned value.
                Constants.OrderTradeType tradeType = default(Constants.OrderTradeType);
                Constants.OrderType orderType = default(Constants.OrderType);
                switch (order.OrderType)
                {
                    case Global.OrderType.GTD:
                        orderType = Constants.OrderType.GTD;
                        break;
                    case Global.OrderType.StopLoss:
                        orderType = Constants.OrderType.StopLoss;
                        break;
                    case Global.OrderType.Regular:
                        orderType = Constants.OrderType.Regular;
                        break;
                }

                // On MX, a bracket order whose leg is a stop-loss reports the leg's trade type
                // instead of the parent's. For example, a bracket whose LegOrderType is StopLoss
                // takes LegTradeType, while every other order uses GetOrderTradeType(), as on the
                // other exchanges.
                bool isStopLossLeg = false;
                if (order.Exchange == Exchange.MX)
                {
                    IBracketOrder bracketOrder = null;
                    if (order.AdvOrderType == AdvOrderType.BracketOrder)
                    {
                        bracketOrder = order as IBracketOrder;
                        if (bracketOrder != null && bracketOrder.LegOrderType == Global.OrderType.StopLoss)
                        {
                            isStopLossLeg = true;
                        }
                    }
                    if (isStopLossLeg && bracketOrder != null)
                    {
                        // Enum.TryParse converts between the two enum types by member name; if the
                        // name has no match in Constants.OrderTradeType, tradeType is set to its
                        // default.
                        Enum.TryParse(bracketOrder.LegTradeType.ToString(), out tradeType);
                    }
                    else
                    {
                        Enum.TryParse(order.GetOrderTradeType().ToString(), out tradeType);
                    }
                }
                else
                {
                    Enum.TryParse(order.GetOrderTradeType().ToString(), out tradeType);
                }

                // A zero trigger price is shown as a fixed text resource instead of the number 0.
                if (order.TriggerPrice != decimal.Zero)
                {
                    message.TriggerPrice = Convert.ToString(order.TriggerPrice);
                }
                else
                {
                    message.TriggerPrice = "TEXT_2704";
                }
                // Identifiers, order time and scrip come from the first response entry only;
                // further entries in the list are not read into the message.
                message.ExchangeOrderId = ordersReponse[0].ExchangeOrderId;
                message.OrderDateTime = ordersReponse[0].OrderTime;
                message.OrderID = ordersReponse[0].OrderID;
                message.ScripCode = ordersReponse[0].ScripCode;
                message.ScripName = ordersReponse[0].ScripName;
                message.OrderPriceType = priceType;
                message.OrderTradeType = tradeType;
                message.OrderType = orderType;
                message.Quantity = Convert.ToString(order.Quantity);
                message.DiscloseQty = Convert.ToString(order.DisclosedQty);

                // Symbol is looked up in the scrip master by exchange name and scrip code. The
                // as-casts leave Symbol unset when the scrip is missing or belongs to another
                // master type, and exchanges not listed here never set it.
                switch (order.Exchange)
                {
                    case Exchange.RN:
                    case Exchange.BN:
                        CurrencyScripMaster currencyScrip = ScripMasterStore.GetScrip(order.Exchange.ToString(), order.ScripCode) as CurrencyScripMaster;
                        if (currencyScrip != null)
                        {
                            message.Symbol = currencyScrip.Symbol;
                        }
                        break;
                    case Exchange.NF:
                    case Exchange.BF:
                        DerScripMaster derivativeScrip = ScripMasterStore.GetScrip(order.Exchange.ToString(), order.ScripCode) as DerScripMaster;
                        if (derivativeScrip != null)
                        {
                            message.Symbol = derivativeScrip.Symbol;
                        }
                        break;
                    case Exchange.MX:
                    case Exchange.NX:
                        CommScripMaster commodityScrip = ScripMasterStore.GetScrip(order.Exchange.ToString(), order.ScripCode) as CommScripMaster;
                        if (commodityScrip != null)
                        {
                            message.Symbol = commodityScrip.Symbol;
                        }
                        break;
                }
                message.Validity = order.Validity;
                message.ProdType = order.ProductType;
                message.ExchangeName = order.Exchange.ToString();
                // For dealer logins, the confirmed order ID is recorded in the shared dealer list.
                if (Constants.CurrentUser == Constants.User.Dealer)
                {
                    Constants.DealerClientList.Add(message.OrderID);
                }
                message.IsBracketStopLoss = isStopLossLeg;
                // Bracket orders get a category text plus target and stop-loss prices. The target
                // follows the order's side: a Buy uses BuyTargetPrice and a Sell uses
                // SellTargetPrice, and any other side leaves TargetPrice unset.
                if (order.AdvOrderType == AdvOrderType.BracketOrder)
                {
                    message.OrderCategory = "TEXT_25871";
                    IBracketOrder bracket = order as IBracketOrder;
                    if (bracket != null)
                    {
                        switch (order.BuySell)
                        {
                            case BuySellType.Buy:
                                message.TargetPrice = bracket.BuyTargetPrice.ToString();
                                break;
                            case BuySellType.Sell:
                                message.TargetPrice = bracket.SellTargetPrice.ToString();
                                break;
                        }
                        decimal stopLossPrice = bracket.StopLossPrice;
                        message.StopLossPrice = stopLossPrice.ToString();
                    }
                }
                else
                {
                    message.OrderCategory = "TEXT_25886";
                }
                // The dialog honours the user's opt-out setting, but the order book is refreshed
                // in either case.
                if (!Global.UserSettings.Reference.DoNotShowMsgOrderConfirmation)
                {
                    ShowOrderConfirmation(message.ToString(), message.MessageType);
                }
                RefreshOrderBook();

                // Forwarding happens only when items were pushed under this request ID; otherwise
                // the method ends after the refresh.
                if (!Constants.pushedOrdersComm.ContainsKey(requestID))
                {
                    return;
                }
                List<BulkorderItemComm> pushedItems = Constants.pushedOrdersComm[requestID];
                // Failures while forwarding are logged here with the request ID and do not reach
                // the outer catch, so they never trigger the bulk-response fallback.
                try
                {
                    // The request ID carries numeric IDs after '#' separators. For example,
                    // "x#12#34" splits into three parts and needs both 12 and 34 in
                    // dicSheruIDvsUserID, while "x#12" needs only 12. A non-numeric part makes
                    // Convert.ToInt32 throw, and the catch below logs it.
                    if (requestID.IndexOf('#') != -1)
                    {
                        string[] requestParts = requestID.Split(new char[] { '#' });
                        if (requestParts.Count() == 3)
                        {
                            if (SheruBridge.Reference.objProcess.dicSheruIDvsUserID.ContainsKey(Convert.ToInt32(requestParts[1])))
                            {
                                if (SheruBridge.Reference.objProcess.dicSheruIDvsUserID.ContainsKey(Convert.ToInt32(requestParts[2])))
                                {
                                    NotifySheruOrderResponse(pushedItems, Convert.ToInt32(requestParts[1]), Convert.ToInt32(requestParts[2]), ordersReponse);
                                }
                            }
                        }
                        else if (requestParts.Count() == 2)
                        {
                            if (SheruBridge.Reference.objProcess.dicSheruIDvsUserID.ContainsKey(Convert.ToInt32(requestParts[1])))
                            {
                                NotifySheruOrderResponse(pushedItems, Convert.ToInt32(requestParts[1]), ordersReponse);
                            }
                        }
                        // The dicExcelidVsTTSheruid and objAmiProcessOrder checks run for any
                        // split, whatever its part count, and key on the first ID only, so one
                        // response can be forwarded to several listeners.
                        if (SnapToExcelList.dicExcelidVsTTSheruid.ContainsKey(Convert.ToInt32(requestParts[1])))
                        {
                            NotifyExcelOrderResponse(pushedItems, Convert.ToInt32(requestParts[1]), ordersReponse);
                        }
                        if (AmibrokerBridge.Reference.objAmiProcessOrder.dicSheruIDvsUserID.ContainsKey(Convert.ToInt32(requestParts[1])))
                        {
                            NotifyAmibrokerOrderResponse(pushedItems, Convert.ToInt32(requestParts[1]), ordersReponse);
                        }
                    }
                }
                catch (Exception ex)
                {
                    SheruBridge.Reference.objProcess.LogError(ex, "TEXT_19385" + requestID.ToString());
                }
            }
            catch (Exception ex)
            {
                // Any failure while building or showing the confirmation falls back to displaying
                // the raw bulk response.
                Logger.Logger.Reference.WriteError(ex.ToString());
                ShowBulkOrderResponse(ordersReponse);
            }
        }

        /// <summary>
        /// Handles a new-order confirmation delivered as a field array. data[3] is the request ID
        /// used for the cache lookup, and the positions of order ID, exchange order ID and time
        /// depend on the order's exchange. The method returns without any message when no pending
        /// order is cached.
        /// </summary>
        public void MXNewOrderConfirmation(string[] data)
        {
            try
            {
                string orderId = string.Empty;
                string exchangeOrderId = string.Empty;
                string orderTime = string.Empty;
                Constants.OrderPriceType priceType;
                Tuple<IOrder, OrderInvoke> pendingOrder = OrderRequestCache.GetOrder(data[3]);
                IOrder order = pendingOrder != null ? pendingOrder.Item1 : null;
                if (order == null)
                {
                    return;
                }

                // NC/BC/NF/BF responses carry the three values one field later than MX/NX; for
                // example, the order ID is at data[12] instead of data[11]. Any other exchange
                // leaves all three as empty strings.
                switch (order.Exchange)
                {
                    case Exchange.NC:
                    case Exchange.BC:
                    case Exchange.NF:
                    case Exchange.BF:
                        orderId = data[12];
                        exchangeOrderId = data[13];
                        orderTime = data[14];
                        break;
                    case Exchange.MX:
                    case Exchange.NX:
                        orderId = data[11];
                        exchangeOrderId = data[12];
                        orderTime = data[13];
                        break;
                }

                if (order.OrderPrice == decimal.Zero)
                {
                    priceType = Constants.OrderPriceType.Market;
                }
                else
                {
                    priceType = Constants.OrderPriceType.Limit;
                }
                Constants.OrderTradeType tradeType = default(Constants.OrderTradeType);
                Constants.OrderType orderType = default(Constants.OrderType);
                switch (order.OrderType)
                {
                    case Global.OrderType.GTD:
                        orderType = Constants.OrderType.GTD;
                        break;
                    case Global.OrderType.StopLoss:
                        orderType = Constants.OrderType.StopLoss;
                        break;
                    case Global.OrderType.Regular:
                        orderType = Constants.OrderType.Regular;
                        // Regular orders invoked from a basket, alert-to-trade or strategy are
                        // reported as Auto; this is the only handler here that looks at the
                        // invocation source.
                        if (pendingOrder.Item2 == OrderInvoke.Basket || pendingOrder.Item2 == OrderInvoke.AlertToTrade || pendingOrder.Item2 == OrderInvoke.Strategy)
                        {
                            orderType = Constants.OrderType.Auto;
                        }
                        break;
                }
                Enum.TryParse(order.GetOrderTradeType().ToString(), out tradeType);

                OrderConfirmationMessage message = new OrderConfirmationMessage();
                message.OrderID = orderId;
                message.ExchangeOrderId = exchangeOrderId;
                message.OrderDateTime = orderTime;
                message.ExchangeName = order.Exchange.ToString();
                message.ScripCode = data[9];
                message.ScripName = data[10];
                // The order ID from the response is written back onto the cached order object.
                order.OrderNo = message.OrderID;
                message.OrderPrice = Convert.ToString(order.OrderPrice);
                message.OrderPriceType = priceType;
                message.OrderTradeType = tradeType;
                message.OrderType = orderType;
                int quantity = order.Quantity;
                message.Quantity = quantity.ToString();
                message.Symbol = order.Symbol;
                // Unlike in the bulk handler, a zero trigger price is shown as its number here.
                message.TriggerPrice = Convert.ToString(order.TriggerPrice);
                message.ProdType = order.ProductType;
                message.GoodTillDate = order.GTDDate;
                message.Validity = order.Validity;
                if (Constants.CurrentUser == Constants.User.Dealer)
                {
                    Constants.DealerClientList.Add(message.OrderID);
                }
                if (!Global.UserSettings.Reference.DoNotShowMsgOrderConfirmation)
                {
                    ShowOrderConfirmation(message.ToString(), message.MessageType);
                }
                RefreshOrderBook();
                // For client logins with the report active and IsNewFOReport set, the MX report is
                // refreshed. Dispatcher.Invoke runs that refresh on the UI thread and blocks this
                // thread until it completes.
                if (Constants.LoggedInUserType == Constants.UserType.Client)
                {
                    bool? isReportActive = Global.UserSettings.Reference.isRptActive;
                    if (isReportActive == true && Constants.IsNewFOReport)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshMXOrderReport));
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including an index past the end of data, is logged and otherwise
                // ignored.
                Logger.Logger.Reference.WriteException(ex);
            }
        }

        /// <summary>
        /// Follows the same flow as MXNewOrderConfirmation, but RN and BN are added to the later
        /// field layout and the scrip fields are placed per exchange.
        /// </summary>
        public void CurrNewOrderConfirmation(string[] data)
        {
            try
            {
                string orderId = string.Empty;
                string exchangeOrderId = string.Empty;
                string orderTime = string.Empty;
                Constants.OrderPriceType priceType;
                Tuple<IOrder, OrderInvoke> pendingOrder = OrderRequestCache.GetOrder(data[3]);
                IOrder order = pendingOrder != null ? pendingOrder.Item1 : null;
                if (order == null)
                {
                    return;
                }

                switch (order.Exchange)
                {
                    case Exchange.RN:
                    case Exchange.BN:
                    case Exchange.NC:
                    case Exchange.BC:
                    case Exchange.NF:
                    case Exchange.BF:
                        orderId = data[12];
                        exchangeOrderId = data[13];
                        orderTime = data[14];
                        break;
                    case Exchange.MX:
                    case Exchange.NX:
                        orderId = data[11];
                        exchangeOrderId = data[12];
                        orderTime = data[13];
                        break;
                }

                if (order.OrderPrice == decimal.Zero)
                {
                    priceType = Constants.OrderPriceType.Market;
                }
                else
                {
                    priceType = Constants.OrderPriceType.Limit;
                }
                Constants.OrderTradeType tradeType = default(Constants.OrderTradeType);
                Constants.OrderType orderType = default(Constants.OrderType);
                // No Auto remapping happens here, so Regular stays Regular whatever the invocation
                // source.
                switch (order.OrderType)
                {
                    case Global.OrderType.GTD:
                        orderType = Constants.OrderType.GTD;
                        break;
                    case Global.OrderType.StopLoss:
                        orderType = Constants.OrderType.StopLoss;
                        break;
                    case Global.OrderType.Regular:
                        orderType = Constants.OrderType.Regular;
                        break;
                }
                Enum.TryParse(order.GetOrderTradeType().ToString(), out tradeType);

                OrderConfirmationMessage message = new OrderConfirmationMessage();
                message.OrderID = orderId;
                message.ExchangeOrderId = exchangeOrderId;
                message.OrderDateTime = orderTime;
                message.ExchangeName = order.Exchange.ToString();
                // Scrip code and name sit in swapped positions for NX and for RN/BN; for example,
                // RN reads the code from data[10] and NX from data[9]. Every other exchange leaves
                // both unset.
                switch (order.Exchange)
                {
                    case Exchange.NX:
                        message.ScripCode = data[9];
                        message.ScripName = data[10];
                        break;
                    case Exchange.RN:
                    case Exchange.BN:
                        message.ScripCode = data[10];
                        message.ScripName = data[9];
                        break;
                }
                order.OrderNo = message.OrderID;
                message.OrderPrice = Convert.ToString(order.OrderPrice);
                message.OrderPriceType = priceType;
                message.OrderTradeType = tradeType;
                message.OrderType = orderType;
                int quantity = order.Quantity;
                message.Quantity = quantity.ToString();
                message.Symbol = order.Symbol;
                message.TriggerPrice = Convert.ToString(order.TriggerPrice);
                message.ProdType = order.ProductType;
                message.GoodTillDate = order.GTDDate;
                message.Validity = order.Validity;
                if (Constants.CurrentUser == Constants.User.Dealer)
                {
                    Constants.DealerClientList.Add(message.OrderID);
                }
                if (!Global.UserSettings.Reference.DoNotShowMsgOrderConfirmation)
                {
                    ShowOrderConfirmation(message.ToString(), message.MessageType);
                }
                RefreshOrderBook();
                if (Constants.LoggedInUserType == Constants.UserType.Client)
                {
                    bool? isReportActive = Global.UserSettings.Reference.isRptActive;
                    if (isReportActive == true && Constants.IsNewFOReport)
                    {
                        // Runs RefreshCurrencyOrderReport on the UI thread under the same client
                        // and report conditions as the MX handler.
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshCurrencyOrderReport));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.WriteException(ex);
            }
        }

        /// <summary>
        /// Handles field-array confirmations, updating the pending order entry before anything else
        /// and treating bracket stop-loss legs on NF and BF specially.
        /// </summary>
        public void OrderConfirmationNew(string[] data)
        {
            try
            {
                string orderId = string.Empty;
                string exchangeOrderId = string.Empty;
                string orderTime = string.Empty;
                Tuple<IOrder, OrderInvoke> pendingOrder = OrderRequestCache.GetOrder(data[3]);
                IOrder order = pendingOrder != null ? pendingOrder.Item1 : null;
                if (order == null)
                {
                    return;
                }
                // UpdatePendingOrder runs with the request ID and order before any response field
                // is read, so it takes effect even if parsing below throws.
                UpdatePendingOrder(data[3], order);

                switch (order.Exchange)
                {
                    case Exchange.NC:
                    case Exchange.BC:
                    case Exchange.NF:
                    case Exchange.BF:
                        orderId = data[12];
                        exchangeOrderId = data[13];
                        orderTime = data[14];
                        break;
                    case Exchange.MX:
                    case Exchange.NX:
                        orderId = data[11];
                        exchangeOrderId = data[12];
                        orderTime = data[13];
                        break;
                }

                Constants.OrderPriceType priceType;
                if (order.OrderPrice == decimal.Zero)
                {
                    priceType = Constants.OrderPriceType.Market;
                }
                else
                {
                    priceType = Constants.OrderPriceType.Limit;
                }
                Constants.OrderTradeType tradeType = default(Constants.OrderTradeType);
                Constants.OrderType orderType = default(Constants.OrderType);
                switch (order.OrderType)
                {
                    case Global.OrderType.GTD:
                        orderType = Constants.OrderType.GTD;
                        break;
                    case Global.OrderType.StopLoss:
                        orderType = Constants.OrderType.StopLoss;
                        break;
                    case Global.OrderType.Regular:
                        orderType = Constants.OrderType.Regular;
                        break;
                }

                bool isStopLossLeg = false;
                // Here the stop-loss-leg rule covers NF and BF and accepts trailing bracket orders
                // too, whereas the bulk handler applies it only to MX bracket orders.
                if (order.Exchange == Exchange.NF || order.Exchange == Exchange.BF)
                {
                    IBracketOrder bracketOrder = null;
                    if (order.AdvOrderType == AdvOrderType.BracketOrder || order.AdvOrderType == AdvOrderType.TrailingBracketOrder)
                    {
                        bracketOrder = order as IBracketOrder;
                        if (bracketOrder != null && bracketOrder.LegOrderType == Global.OrderType.StopLoss)
                        {
                            isStopLossLeg = true;
                        }
                    }
                    if (isStopLossLeg && bracketOrder != null)
                    {
                        Enum.TryParse(bracketOrder.LegTradeType.ToString(), out tradeType);
                    }
                    else
                    {
                        Enum.TryParse(order.GetOrderTradeType().ToString(), out tradeType);
                    }
                }
                else
                {
                    Enum.TryParse(order.GetOrderTradeType().ToString(), out tradeType);
                }

                OrderConfirmationMessage message = new OrderConfirmationMessage();
                message.IsBracketStopLoss = isStopLossLeg;
                message.OrderID = orderId;
                message.ExchangeOrderId = exchangeOrderId;
                message.OrderDateTime = orderTime;
                message.ExchangeName = order.Exchange.ToString();
                // Scrip code comes from data[10] and scrip name from data[9] for every exchange in
                // this handler.
                message.ScripCode = data[10];
                message.ScripName = data[9];
                order.OrderNo = message.OrderID;
                decimal price = order.OrderPrice;
                message.OrderPrice = price.ToString();
                message.OrderPriceType = priceType;
                message.OrderTradeType = tradeType;
                message.OrderType = orderType;
                int quantity = order.Quantity;
                message.Quantity = quantity.ToString();
                // The quantity variable is reused for the disclosed quantity once the order
                // quantity has been formatted.
                quantity = order.DisclosedQty;
                message.DiscloseQty = quantity.ToString();
                message.Symbol = order.Symbol;
                if (Constants.CurrentUser == Constants.User.Dealer)
                {
                    Constants.DealerClientList.Add(message.OrderID);
                }
                message.TriggerPrice = Convert.ToString(order.TriggerPrice);
                message.ProdType = order.ProductType;
                message.GoodTillDate = order.GTDDate;
                message.Validity = order.Validity;
                // Only plain bracket orders get a category and target and stop-loss prices. A
                // trailing bracket can still set IsBracketStopLoss above, but it gets neither
                // here, and non-bracket orders get no category at all.
                if (order.AdvOrderType == AdvOrderType.BracketOrder)
                {
                    message.OrderCategory = "TEXT_25871";
                    IBracketOrder bracket = order as IBracketOrder;
                    if (bracket != null)
                    {
                        switch (order.BuySell)
                        {
                            case BuySellType.Buy:
                                message.TargetPrice = bracket.BuyTargetPrice.ToString();
                                break;
                            case BuySellType.Sell:
                                message.TargetPrice = bracket.SellTargetPrice.ToString();
                                break;
                        }
                        price = bracket.StopLossPrice;
                        message.StopLossPrice = price.ToString();
                    }
                }
                // This handler shows the dialog without checking DoNotShowMsgOrderConfirmation.
                ShowOrderConfirmation(message.ToString(), message.MessageType);
                RefreshOrderBook();
                if (Constants.LoggedInUserType == Constants.UserType.Client)
                {
                    bool? isReportActive = Global.UserSettings.Reference.isRptActive;
                    if (isReportActive == true && Constants.IsNewFOReport)
                    {
                        Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshOrderReport));
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.WriteException(ex);
            }
        }

        internal void SendReportRequest(Constants.TradeRequestTranCode tranCode, string request)
        {
            ReportLayer.Reference.SendRequest(tranCode, request);
        }

        /// <summary>
        /// Saves the stay-logged-in choice, the Windows user, the machine name and the login time
        /// to a binary file in the settings folder. The login key joins login ID, client code and
        /// server address with a separator text.
        /// </summary>
        private void SaveStayLoggedIn(bool stayLoggedIn)
        {
            try
            {
                StayLoggedIn settings = new StayLoggedIn();
                settings.WindowsUser = Environment.UserName;
                DateTime now = DateTime.Now;
                settings.LoginDate = now.ToString("TEXT_27402");
                settings.IsStayLoggedIn = stayLoggedIn.ToString();
                settings.LoginKey = string.Concat(new string[] { Constants.LoginId, "TEXT_3116", Constants.ClientCode, "TEXT_3116", Constants.ServerAddress });
                settings.MachineName = Environment.MachineName;
                // With no LoginInfo, only a warning is logged and nothing is written, even though
                // the settings object is already built.
                if (LoginInfo == null)
                {
                    Logger.Logger.Reference.WriteWarning("TEXT_27437");
                    return;
                }
                // The settings folder is created on first use, so the FileStream below does not
                // fail on a missing directory.
                DirectoryInfo settingsFolder = new DirectoryInfo(FoldersPath.Reference.SettingsFolder);
                if (!settingsFolder.Exists)
                {
                    settingsFolder.Create();
                }
                // FileMode.Create replaces any earlier file, so only the latest choice is kept.
                // The path is the folder string with the file name appended directly, so
                // SettingsFolder needs a trailing separator for the file to land inside it.
                using (Stream stream = new FileStream(FoldersPath.Reference.SettingsFolder + "TEXT_27516", FileMode.Create))
                {
                    new BinaryFormatter().Serialize(stream, settings);
                }
                // The auto-login flag is set only after serialization succeeds; any exception
                // skips it and is logged below with a prefix text.
                Constants.IsAutoLoggedIn = true;
            }
            catch (Exception ex)
            {
                Logger.Logger.Reference.WriteError("TEXT_27543" + ex.ToString());
            }
        }
    }
}
