/*
 * Two BulkNewOrderConformation overloads turn a bulk-order response into an
 * OrderConfirmationMessage. One overload takes equity responses and the other takes derivatives
 * responses, and both are keyed by requestID. Each looks up the registered order for requestID
 * and, if there is none, hands the responses to another handler and returns. Otherwise it works
 * out the price type, trade type and order type from the order and fills the message from the
 * order and from element 0 of the responses. It then calls GEW for LIVE users, calls VQV unless
 * the setting hides confirmations, and calls TDW. Finally, if Constants.pushedOrdersComm holds
 * requestID, it passes the stored list to helpers A, B or C, picked by which dictionaries hold
 * parts of requestID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Equity overload. Every response field is read from element 0 of ordersReponse only.
        /// Several fields are element 1 of JGU's result with '=', so that result needs at least two
        /// elements or control reaches the outer catch.
        /// </summary>
        public static void BulkNewOrderConformation(List<Pelralix.TradeTiger.TS.Equity.OrderResponse> ordersReponse, string requestID)
        {
            try
            {
                // priceType is assigned on both branches of the zero comparison below, so it needs
                // no initial value.
                Constants.OrderPriceType priceType;
                // registeredOrder is null when WWW finds nothing for requestID, and VWW reads the
                // order from the tuple only when one is present.
                Tuple<IOrder, OrderInvoke> registeredOrder = global::A.WWW.A(requestID);
                IOrder order = null;
                if (registeredOrder != null)
                {
                    order = global::A.VWW.A(registeredOrder);
                }
                // With no order, the responses and requestID go to CCX and no message is built
                // here; the derivatives overload uses HCX at this point.
                if (order == null)
                {
                    global::A.CCX.A(ordersReponse, requestID);
                    return;
                }
                // When UGW holds for SWW's value against zero, the order counts as MARKET.
                // Otherwise it counts as LIMIT and the value is written back through WJW
                // unchanged, whereas the derivatives overload passes it through FCX first.
                if (global::A.UGW.A(global::A.SWW.A(order), decimal.Zero))
                {
                    priceType = Constants.OrderPriceType.MARKET;
                }
                else
                {
                    priceType = Constants.OrderPriceType.LIMIT;
                    global::A.WJW.A(order, global::A.SWW.A(order));
                }

                // tradeType starts at the enum default. Enum.TryParse also leaves the default when
                // the text names no Constants.OrderTradeType member.
                Constants.OrderTradeType tradeType = default(Constants.OrderTradeType);
                // Starting at LIMIT means any Global.OrderType not listed in the switch is
                // reported as LIMIT.
                Constants.OrderType orderType = Constants.OrderType.LIMIT;
                switch (global::A.MJW.A(order))
                {
                    case Global.OrderType.STOPLOSS:
                        orderType = Constants.OrderType.STOPLOSS;
                        break;
                    case Global.OrderType.MARKET:
                        orderType = Constants.OrderType.MARKET;
                        break;
                    case Global.OrderType.LIMIT:
                        orderType = Constants.OrderType.LIMIT;
                        break;
                }

                // This flag is true only when EHV accepts VFV's exchange, XBX gives BO, the order
                // is an IBracketOrder, and BCX gives MARKET. It later picks which bracket legs are
                // filled and is stored on the message through VBX.
                bool isBracketOrderExecuted = false;
                if (global::A.EHV.A(global::A.VFV.A(order)))
                {
                    IBracketOrder bracketOrder = null;
                    if (global::A.XBX.A(order) == ProductType.BO)
                    {
                        bracketOrder = order as IBracketOrder;
                        if (bracketOrder != null)
                        {
                            if (global::A.BCX.A(bracketOrder) == Global.OrderType.MARKET)
                            {
                                isBracketOrderExecuted = true;
                            }
                        }
                    }
                    // In the flagged case the trade type text comes from ACX on the bracket order.
                    // In every other case it comes from UWW on the order, and both texts are
                    // parsed by name.
                    if (isBracketOrderExecuted && bracketOrder != null)
                    {
                        Enum.TryParse(global::A.ACX.A(bracketOrder).ToString(), out tradeType);
                    }
                    else
                        Enum.TryParse(global::A.UWW.A(order).ToString(), out tradeType);
                }
                else
                    Enum.TryParse(global::A.UWW.A(order).ToString(), out tradeType);

                // strOrderId stays empty unless NDU returns false for PGW's field of the first
                // response.
                string strOrderId = string.Empty;
                if (!global::A.NDU.A(global::A.PGW.A(global::A.JGW.A(ordersReponse, 0))))
                {
                    strOrderId = global::A.JGU.A(global::A.PGW.A(global::A.JGW.A(ordersReponse, 0)), new char[] { '=' })[1];
                }

                // When ZBX holds for FWW's value against zero, that value is written back through
                // YBX unchanged. The derivatives overload rescales NSECD values at this step.
                if (global::A.ZBX.A(global::A.FWW.A(order), decimal.Zero))
                {
                    global::A.YBX.A(order, global::A.FWW.A(order));
                }

                // Numeric fields pass through CWW or TIU, which take a ref local. That is why
                // price and quantity are reused as scratch locals and reassigned before each of
                // those calls.
                OrderConfirmationMessage msgOrderConfirmation = global::A.AFW.A();
                global::A.WBX.A(msgOrderConfirmation, global::A.XBX.A(order));
                global::A.XEW.A(msgOrderConfirmation, strOrderId);
                // These three fields, like the order id above, are element 1 of JGU's result with
                // '=' on a field of the first response, and no emptiness check is made first.
                global::A.YEW.A(msgOrderConfirmation, global::A.JGU.A(global::A.LGW.A(global::A.JGW.A(ordersReponse, 0)), new char[] { '=' })[1]);
                global::A.VEW.A(msgOrderConfirmation, global::A.JGU.A(global::A.KGW.A(global::A.JGW.A(ordersReponse, 0)), new char[] { '=' })[1]);
                global::A.UEW.A(msgOrderConfirmation, global::A.JGU.A(global::A.IGW.A(global::A.JGW.A(ordersReponse, 0)), new char[] { '=' })[1]);
                decimal price = global::A.SWW.A(order);
                global::A.REW.A(msgOrderConfirmation, global::A.CWW.A(ref price));                 //(Math.Round((decimal)(order.LimitPrice), 2));
                global::A.PEW.A(msgOrderConfirmation, priceType);
                global::A.OEW.A(msgOrderConfirmation, tradeType);
                global::A.MEW.A(msgOrderConfirmation, orderType);
                int quantity = global::A.PWW.A(order);
                global::A.KEW.A(msgOrderConfirmation, global::A.TIU.A(ref quantity));              // ((int)order.QtyNum).ToString(); 
                global::A.DEW.A(msgOrderConfirmation, global::A.QDW.A(order));
                price = global::A.FWW.A(order);
                global::A.BEW.A(msgOrderConfirmation, global::A.CWW.A(ref price));                 //(Math.Round((decimal)(order.TriggerPrice), 2));
                global::A.VDW.A(msgOrderConfirmation, global::A.MWW.A(order));
                global::A.ZDW.A(msgOrderConfirmation, global::A.OWW.A(order));
                global::A.XDW.A(msgOrderConfirmation, global::A.NWW.A(order));
                global::A.WEW.A(msgOrderConfirmation, global::A.VFV.A(order).ToString());         //order.Exchange.ToString();
                quantity = global::A.PBX.A(order);
                global::A.IEW.A(msgOrderConfirmation, global::A.TIU.A(ref quantity));              //((int)(object)MDisclosedqty).ToString();
                global::A.LWW.A(msgOrderConfirmation, global::A.RDW.A(order));
                // The switch below reads UBX back from the message, so it depends on values
                // already stored here, such as the product type set through WBX.
                global::A.VBX.A(msgOrderConfirmation, isBracketOrderExecuted);

                switch (global::A.UBX.A(msgOrderConfirmation))
                {
                    case AdvOrderType.BRACKETORDER:
                    case AdvOrderType.BRACKETTSLORDER:
                        // Both bracket kinds set ZVW from the same ADU text before filling the
                        // legs; TSLORDER sets ZVW from a different ADU text and nothing else.
                        global::A.ZVW.A(msgOrderConfirmation, global::A.ADU.A(25871));
                        IBracketOrder bracketOrder = order as IBracketOrder;
                        if (order == null)
                            global::A.WBU.A().D(global::A.ADU.A(27283));
                        else if (bracketOrder != null)
                        {
                            // Each leg text is RBX of the nullable's value when TBX reports it
                            // set, otherwise the bare ADU text; the same ADU text is passed either
                            // way.
                            string stopLossText;
                            decimal? stopLoss = global::A.IWW.A(bracketOrder);
                            if (global::A.TBX.A(ref stopLoss))
                            {
                                price = global::A.SBX.A(ref stopLoss);
                                stopLossText = global::A.RBX.A(ref price, global::A.ADU.A(27314));
                            }
                            else
                                stopLossText = global::A.ADU.A(27314);

                            string targetText;
                            decimal? target = global::A.JWW.A(bracketOrder);
                            if (global::A.TBX.A(ref target))
                            {
                                price = global::A.SBX.A(ref target);
                                targetText = global::A.RBX.A(ref price, global::A.ADU.A(27314));
                            }
                            else
                                targetText = global::A.ADU.A(27314);

                            // For an executed bracket order, only one leg is set: BUY fills PVW
                            // with the stop loss and SELL fills NVW with the stop loss. For a pending
                            // one, both legs are set, and SELL swaps them so that PVW gets the
                            // target and NVW gets the stop loss.
                            if (isBracketOrderExecuted)
                            {
                                switch (global::A.GWW.A(order))
                                {
                                    case BuySellType.BUY:
                                        global::A.PVW.A(msgOrderConfirmation, stopLossText);
                                        break;
                                    case BuySellType.SELL:
                                        global::A.NVW.A(msgOrderConfirmation, stopLossText);
                                        break;
                                }
                            }
                            else
                            {
                                switch (global::A.GWW.A(order))
                                {
                                    case BuySellType.BUY:
                                        global::A.PVW.A(msgOrderConfirmation, stopLossText);
                                        global::A.NVW.A(msgOrderConfirmation, targetText);
                                        break;
                                    case BuySellType.SELL:
                                        global::A.PVW.A(msgOrderConfirmation, targetText);
                                        global::A.NVW.A(msgOrderConfirmation, stopLossText);
                                        break;
                                }
                            }

                            // After the legs, HWW's value from the bracket order goes through CWW
                            // into LVW.
                            price = global::A.HWW.A(bracketOrder);
                            global::A.LVW.A(msgOrderConfirmation, global::A.CWW.A(ref price));
                        }
                        // This part runs whether or not the IBracketOrder branch ran. For BUY, UVW
                        // gets VVW of YVW on FWW and EWW, and for SELL, VVW of WVW on them. Any
                        // other BuySellType leaves UVW unset.
                        IBracketTSLOrder trailingOrder = order as IBracketTSLOrder;
                        if (trailingOrder != null)
                        {
                            switch (global::A.GWW.A(order))
                            {
                                case BuySellType.BUY:
                                    global::A.UVW.A(msgOrderConfirmation, global::A.VVW.A(global::A.YVW.A(global::A.FWW.A(order), global::A.EWW.A(trailingOrder))));
                                    break;
                                case BuySellType.SELL:
                                    global::A.UVW.A(msgOrderConfirmation, global::A.VVW.A(global::A.WVW.A(global::A.FWW.A(order), global::A.EWW.A(trailingOrder))));
                                    break;
                            }
                        }
                        break;
                    case AdvOrderType.TSLORDER:
                        global::A.ZVW.A(msgOrderConfirmation, global::A.ADU.A(25886));
                        break;
                }
                // GEW receives HJV and the message's HEW field only for LIVE users.
                if (global::A.GHV.A() == Constants.User.LIVE)
                {
                    global::A.GEW.A(global::A.HJV.A(), global::A.HEW.A(msgOrderConfirmation));
                }
                // VQV gets the message text and UDW's field only while
                // DoNotShowMsgOrderConfirmation is false.
                if (global::A.WXU.A().DoNotShowMsgOrderConfirmation == false)   //(!TTUserSettings.UserSettings.DoNotShowMsgOrderConfirmation)
                {
                    global::A.VQV.A(global::A.SDU.A(msgOrderConfirmation), global::A.UDW.A(msgOrderConfirmation));
                }
                // TDW runs whatever the user setting is, and before any pushed-order handling.
                global::A.TDW.A();
                // The rest runs only when AHW finds requestID in Constants.pushedOrdersComm. Its
                // own try keeps errors here from reaching the outer catch and passes them to WGW
                // with objProcess and a text built from ADU and requestID.
                if (global::A.AHW.A(Constants.pushedOrdersComm, requestID))
                {
                    try
                    {
                        List<BulkorderItemComm> objlist = global::A.ZGW.A(Constants.pushedOrdersComm, requestID);
                        // requestID must contain '#'. Element 1 of JGU's result with '#', taken
                        // through SFU, is the key checked against three dictionaries, and each
                        // match calls its helper, so more than one helper can run for the same
                        // request. For example, with more than two elements and element 1 in
                        // objProcess.dicSheruIDvsUserID, the three-argument A runs with elements 1
                        // and 2. Unlike the derivatives overload, element 2 is not checked here.
                        if (global::A.VKU.A(requestID, '#') != -1)
                        {
                            if (global::A.JGU.A(requestID, new char[] { '#' }).Count() > 2 && global::A.XGW.A(global::A.TJV.A().objProcess.dicSheruIDvsUserID, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                            {
                                A(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]),
                                    global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[2]), ordersReponse);

                            }
                            // A match in SnapToExcelList.dicExcelidVsTTSheruid calls B here, while
                            // the derivatives overload calls C for the same dictionary.
                            if (global::A.XGW.A(SnapToExcelList.dicExcelidVsTTSheruid, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                            {
                                B(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]), ordersReponse);
                            }
                            // A match in objAmiProcessOrder.dicSheruIDvsUserID calls the
                            // two-argument A here, while the derivatives overload calls B.
                            if (global::A.XGW.A(global::A.YGW.A().objAmiProcessOrder.dicSheruIDvsUserID, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                            {

                                A(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]), ordersReponse);
                            }

                        }
                    }
                    catch (Exception exp1)
                    {
                        global::A.WGW.A(global::A.TJV.A().objProcess, exp1, global::A.EJU.A(global::A.ADU.A(19385), global::A.SDU.A(requestID)));
                    }
                }
            }

            catch (Exception ex)
            {
                // Any failure in the method lands here, and the ADU text and the exception go to
                // WBU's handler; nothing else is called for the responses.
                global::A.WBU.A().A(global::A.ADU.A(19572), ex);
            }

        }
        /// <summary>
        /// Derivatives overload. It follows the equity flow, but reads response fields directly,
        /// rescales NSECD prices, has no bracket handling, takes DEW from the scrip master for FO
        /// exchanges, and its catch also calls CHW.
        /// </summary>
        public static void BulkNewOrderConformation(List<Pelralix.TradeTiger.TS.Derivatives.BulkOrderResponse> ordersReponse, string requestID)
        {
            try
            {
                Constants.OrderPriceType priceType;
                Tuple<IOrder, OrderInvoke> registeredOrder = global::A.WWW.A(requestID);
                IOrder order = null;
                if (registeredOrder != null)
                {
                    order = global::A.VWW.A(registeredOrder);
                }
                if (order == null)
                {
                    // With no order, the responses and requestID go to HCX and the method returns.
                    global::A.HCX.A(ordersReponse, requestID);
                    return;
                }
                if (global::A.UGW.A(global::A.SWW.A(order), decimal.Zero))
                {
                    priceType = Constants.OrderPriceType.MARKET;
                }
                else
                {
                    priceType = Constants.OrderPriceType.LIMIT;
                    // For NSECD the written value is GCX of FCX's result with 10000m; other
                    // exchanges get FCX's result only.
                    if (global::A.VFV.A(order) == Exchange.NSECD)
                    {
                        global::A.WJW.A(order, global::A.GCX.A(global::A.FCX.A(global::A.SWW.A(order)), 10000m));
                    }
                    else
                    {
                        global::A.WJW.A(order, global::A.FCX.A(global::A.SWW.A(order)));
                    }
                }

                Constants.OrderTradeType tradeType = default(Constants.OrderTradeType);
                Constants.OrderType orderType = Constants.OrderType.LIMIT;
                switch (global::A.MJW.A(order))
                {
                    case Global.OrderType.STOPLOSS:
                        orderType = Constants.OrderType.STOPLOSS;
                        break;
                    case Global.OrderType.MARKET:
                        orderType = Constants.OrderType.MARKET;
                        break;
                    case Global.OrderType.LIMIT:
                        orderType = Constants.OrderType.LIMIT;
                        break;
                }
                // Trade type always comes from UWW here, because this overload has no bracket
                // branch.
                Enum.TryParse(global::A.UWW.A(order).ToString(), out tradeType);

                // The trigger value uses the reverse order for NSECD: GCX with 10000m first, then
                // FCX.
                if (global::A.ZBX.A(global::A.FWW.A(order), decimal.Zero))  //(order.TriggerPrice!=0.00M)
                {
                    if (global::A.VFV.A(order) == Exchange.NSECD)
                    {
                        global::A.YBX.A(order, global::A.FCX.A(global::A.GCX.A(global::A.FWW.A(order), 10000m)));
                    }
                    else
                    {
                        global::A.YBX.A(order, global::A.FCX.A(global::A.FWW.A(order)));
                    }
                }
                OrderConfirmationMessage msgOrderConfirmation = global::A.AFW.A();
                // These five fields are read directly from the first response with no '='
                // handling. ZEW is set only in this overload.
                global::A.YEW.A(msgOrderConfirmation, global::A.KHW.A(global::A.GHW.A(ordersReponse, 0)));
                global::A.XEW.A(msgOrderConfirmation, global::A.JHW.A(global::A.GHW.A(ordersReponse, 0)));
                global::A.ZEW.A(msgOrderConfirmation, global::A.IHW.A(global::A.GHW.A(ordersReponse, 0)));
                global::A.VEW.A(msgOrderConfirmation, global::A.HHW.A(global::A.GHW.A(ordersReponse, 0)));
                global::A.UEW.A(msgOrderConfirmation, global::A.FHW.A(global::A.GHW.A(ordersReponse, 0)));
                // VVW converts values here, where the equity overload uses CWW or TIU on ref
                // locals.
                global::A.REW.A(msgOrderConfirmation, global::A.VVW.A(global::A.SWW.A(order)));           //(Math.Round((decimal)(order.LimitPrice), 2));
                global::A.PEW.A(msgOrderConfirmation, priceType);
                global::A.OEW.A(msgOrderConfirmation, tradeType);
                global::A.MEW.A(msgOrderConfirmation, orderType);
                global::A.KEW.A(msgOrderConfirmation, global::A.ECX.A(global::A.PWW.A(order)));          //((int)order.QtyNum).ToString(); 
                global::A.IEW.A(msgOrderConfirmation, global::A.ECX.A(global::A.PBX.A(order)));          // ((int)(object)MDisclosedqty).ToString()
                // For BSEFO and NSEFO, DEW is EKU of the scrip master that ZAW returns for the
                // exchange name and DCX. If that result is not a DerScripMaster, DEW stays unset.
                if (global::A.VFV.A(order) == Exchange.BSEFO || global::A.VFV.A(order) == Exchange.NSEFO)
                {
                    DerScripMaster scripMaster =
                            global::A.ZAW.A(global::A.VFV.A(order).ToString(), global::A.DCX.A(order)) as DerScripMaster;
                    if (scripMaster != null)
                    {
                        global::A.DEW.A(msgOrderConfirmation, global::A.EKU.A(scripMaster));
                    }
                }
                else
                {
                    global::A.DEW.A(msgOrderConfirmation, global::A.QDW.A(order));
                }
                // Unlike the equity overload, XDW, LWW, WBX and VBX are not set, and no
                // AdvOrderType switch follows.
                global::A.BEW.A(msgOrderConfirmation, global::A.VVW.A(global::A.FWW.A(order)));         //(Math.Round((decimal)(order.TriggerPrice), 2))
                global::A.VDW.A(msgOrderConfirmation, global::A.MWW.A(order));
                global::A.ZDW.A(msgOrderConfirmation, global::A.OWW.A(order));
                global::A.WEW.A(msgOrderConfirmation, global::A.VFV.A(order).ToString());                //order.Exchange.ToString();
                if (global::A.GHV.A() == Constants.User.LIVE)
                {
                    global::A.GEW.A(global::A.HJV.A(), global::A.HEW.A(msgOrderConfirmation));
                }
                if (global::A.WXU.A().DoNotShowMsgOrderConfirmation == false)   //(!TTUserSettings.UserSettings.DoNotShowMsgOrderConfirmation)
                {
                    global::A.VQV.A(global::A.SDU.A(msgOrderConfirmation), global::A.UDW.A(msgOrderConfirmation));
                }

                global::A.TDW.A();

                if (global::A.AHW.A(Constants.pushedOrdersComm, requestID))
                {
                    try
                    {
                        List<BulkorderItemComm> objlist = global::A.ZGW.A(Constants.pushedOrdersComm, requestID);
                        if (global::A.VKU.A(requestID, '#') != -1)
                        {
                            // With exactly three elements, both elements 1 and 2 must be in
                            // objProcess.dicSheruIDvsUserID before the three-argument A runs. With
                            // exactly two, element 1 alone decides the two-argument A, and any
                            // other count calls neither.
                            if (global::A.JGU.A(requestID, new char[] { '#' }).Count() == 3)
                            {
                                if (global::A.XGW.A(global::A.TJV.A().objProcess.dicSheruIDvsUserID, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                                {
                                    if (global::A.XGW.A(global::A.TJV.A().objProcess.dicSheruIDvsUserID, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[2])))
                                    {
                                        A(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]),
                                            global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[2]), ordersReponse);

                                    }
                                }
                            }
                            else if (global::A.JGU.A(requestID, new char[] { '#' }).Count() == 2)
                            {
                                if (global::A.XGW.A(global::A.TJV.A().objProcess.dicSheruIDvsUserID, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                                {
                                    A(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]), ordersReponse);
                                }
                            }

                            // Element 1 is read regardless of the element count above. A match in
                            // SnapToExcelList.dicExcelidVsTTSheruid calls C, and a match in
                            // objAmiProcessOrder.dicSheruIDvsUserID calls B.
                            if (global::A.XGW.A(SnapToExcelList.dicExcelidVsTTSheruid, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                            {
                                C(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]), ordersReponse);
                            }

                            if (global::A.XGW.A(global::A.YGW.A().objAmiProcessOrder.dicSheruIDvsUserID, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1])))
                            {

                                B(objlist, global::A.SFU.A(global::A.JGU.A(requestID, new char[] { '#' })[1]), ordersReponse);
                            }

                        }
                    }
                    catch (Exception exp1)
                    {
                        // Errors from the pushed-order step go to WGW with objProcess and a text
                        // joined from ADU and requestID.
                        global::A.WGW.A(global::A.TJV.A().objProcess, exp1, global::A.EJU.A(global::A.ADU.A(27323), global::A.SDU.A(requestID)));
                    }
                }
            }

            catch (Exception ex)
            {
                // The exception goes to WBU's handler, and then the responses are handed to CHW.
                global::A.WBU.A().A(ex);
                global::A.CHW.A(ordersReponse);
            }
        }
    }
}
