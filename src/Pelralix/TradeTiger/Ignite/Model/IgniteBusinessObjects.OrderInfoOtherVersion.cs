/*
 * Builds order objects for Ignite calls. InitilizeOrderInfo fills a plain order from the call in
 * igniteCalls with the given call number. The public InitilizeNewShortCutOrderInfo picks an order
 * handler from PluginProvider by exchange, order type, product and Ignite plan, then passes it
 * with the call or an OrderData to an overload that adds the client, the scrip token and a default
 * tick. When the requested side differs from the call's side, ValidateBrTlBsl asks the user
 * whether to flip the handler's side and aborts on refusal. Exceptions are logged through
 * CSDN.WriteLog; the shortcut paths then return null, while InitilizeOrderInfo returns the order
 * as filled so far.
 */
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using System;
using global::A;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using DevExpress.Xpf.Grid;
using System.Reflection;
using DevExpress.Xpf.Charts;
using Pelralix.TradeTiger.Ignite.ViewModel;
using FlatMessageBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.Ignite.Model
{
    public sealed partial class IgniteBusinessObjects : IDisposable
    {
        #region"Validation of IP Address"
        /// <summary>
        /// Maps a segment label to its connection status flag in Constants.IpStatus. For example,
        /// "Nse/FO" returns isIpNsefo1, "NONE" is accepted without any flag, and "Intraday" is
        /// checked against the same flag as "Nse/Eq". A null or unknown label returns false, and so
        /// does any exception, which is logged first.
        /// </summary>
        private bool ValidatedIP(string ip)
        {
            try
            {
                if (ip != null)
                {
                    switch (ip)
                    {
                        case "Nse/Eq":
                            return Constants.IpStatus.isIpNse1;

                        case "Nse/FO":
                            return Constants.IpStatus.isIpNsefo1;

                        case "Nse/Curr":
                            return Constants.IpStatus.isIpNseCurr1;

                        case "Mcx/FO":
                            return Constants.IpStatus.isIpMcxfo1;

                        case "Mcx/Curr":
                            return Constants.IpStatus.isIpMcxCurr1;

                        case "Ncdx/FO":
                            return Constants.IpStatus.isIpNcdxfo1;

                        case "NONE":
                            return true;

                        case "Bse/Eq":
                            return Constants.IpStatus.isIpBse1;

                        case "Intraday":
                            return Constants.IpStatus.isIpNse1;

                        default:
                            return false;
                    }
                }

                return false;
            }
            catch (Exception ex)
            {
                // The message and stack trace are logged, and the segment is treated as not
                // validated.
                CSDN.WriteLog(GeneralEvents.Reference, this, "Error in ValidatedIP: " + ex.Message + " StackTrace: " + ex.StackTrace);
                return false;
            }
        }
        #endregion
        /// <summary>
        /// Builds a plain OrderInfo for the Ignite call whose nCallNumber equals igniteCallId. It
        /// returns null when no such call exists or when the call's BuySetllType is neither 1 nor
        /// 2. When isShortcutUsed is non-null, it is parsed into an IgOrderType and the work passes
        /// to InitilizeShortCutOrderInfo, whose result is returned instead. If anything inside the
        /// try throws, the error is logged and the order is returned as filled up to that point.
        /// </summary>
        public OrderInfo InitilizeOrderInfo(int igniteCallId, object isShortcutUsed)
        {
            var igniteCall = igniteCalls.FirstOrDefault(t => t.nCallNumber == igniteCallId);
            if (igniteCall == null) return null;

            var igniteInfo = (IgniteCallWatchVM)igniteCall;

            // The order comes from OrderDetails.GetOrder and is filled in place below. The same
            // object is returned unless the shortcut path replaces it or a BuySetllType other than
            // 1 or 2 clears it.
            var action = OrderDetails.GetOrder();
            try
            {
                if (igniteInfo.BuySetllType == 1 || igniteInfo.BuySetllType == 2)
                {
                    action.Exchange = igniteInfo.Participant;
                    action.ProductType = igniteInfo.ProductType.ToString();
                    action.ExchangeClientCode = igniteInfo.ClientID;
                    action.Segment = OrderDetails.GetSegment(action.Exchange);
                    // OrderType stays Undefined and LotSize is fixed at 1 for every order built by
                    // this method.
                    action.OrderType = Constants.OrderType.Undefined;
                    action.TradeAction = Utility.GetOrderTradeType(igniteInfo.TradeDirection);
                    action.LotSize = 1;
                    action.LoginId = Constants.LoginID;
                    action.ClientId = igniteInfo.ClientID;
                    action.Participant = igniteInfo.Participant;
                    action.OrderOrigin = Constants.IgniteOrigin;
                    // Only the part before the first dash is kept as the symbol, so "ABC-EQ"
                    // becomes "ABC"; a symbol without a dash is used as it is.
                    action.Symbol = igniteInfo.TrdSymbol.Contains('-') ? igniteInfo.TrdSymbol.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0] : igniteInfo.TrdSymbol;
                    // TxnLimitRate holds the call's trigger rate, while LimitRate and Target carry
                    // the limit and target prices, each converted with ToString.
                    action.TxnLimitRate = igniteInfo.TriggerRate.ToString();
                    action.LimitRate = igniteInfo.LimitRate.ToString();
                    action.Target = igniteInfo.TargetPrice.ToString();
                    // The type defaults to None. Enum.Parse accepts either an enum name or a
                    // numeric string; text that matches neither throws and ends in the catch
                    // below, which returns the partly filled order.
                    var orderType = Constants.IgOrderType.None;
                    if (isShortcutUsed != null)
                        orderType = (Constants.IgOrderType)Enum.Parse(typeof(Constants.IgOrderType), Convert.ToString(isShortcutUsed));
                    // Statuses 1 to 4 choose a fill or pending status from the exchange, and any
                    // other status leaves the order pending. In both groups a non-null
                    // isShortcutUsed skips this and delegates to the shortcut builder.
                    switch (igniteInfo.BuySetllStatus)
                    {
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            if (isShortcutUsed == null)
                            {
                                // The NSE and BSE equity labels are set to Fill; every other
                                // exchange label, such as "Nse/FO", is set to Pending.
                                switch (action.Exchange)
                                {
                                    case "Nse/Eq":
                                    case "Bse/Eq":
                                        {
                                            action.NewOrderStatus = Constants.NewOrderStatus.Fill;
                                            break;
                                        }

                                    default:
                                        {
                                            action.NewOrderStatus = Constants.NewOrderStatus.Pending;
                                            break;
                                        }
                                }

                                // Only filled orders get the scrip name, the target and the
                                // stop-loss rate. The call's TargetOne goes to TargetOneRate for a
                                // buy but to TargetTwoRate for a sell, and SLLimitRate is the stop
                                // loss for both sides. A trade action other than Buy or Sell
                                // leaves these fields unset.
                                if (action.NewOrderStatus == Constants.NewOrderStatus.Fill)
                                {
                                    action.ScripName = igniteInfo.ScripName;
                                    switch (action.TradeAction)
                                    {
                                        case Constants.OrderTradeType.Buy:
                                            {
                                                action.TargetOneRate = igniteInfo.TargetOne.ToString();
                                                action.StopLossRate = igniteInfo.SLLimitRate.ToString();
                                                break;
                                            }

                                        case Constants.OrderTradeType.Sell:
                                            {
                                                action.TargetTwoRate = igniteInfo.TargetOne.ToString();
                                                action.StopLossRate = igniteInfo.SLLimitRate.ToString();
                                                break;
                                            }
                                    }
                                }
                            }
                            else
                            {
                                //Bsl shortcut order
                                var calltuple = InitilizeShortCutOrderInfo(action, orderType, Tuple.Create(igniteInfo, default(OrderData)));
                                // The parsed orderType and the call, paired with a default
                                // OrderData, are passed on; whatever comes back is returned in
                                // place of the order built so far.
                                return calltuple;
                            }

                            break;

                        default:
                            if (isShortcutUsed == null)
                                action.NewOrderStatus = Constants.NewOrderStatus.Pending;
                            else
                            {
                                //BSL shortcut order
                                var calltuple = InitilizeShortCutOrderInfo(action, orderType, Tuple.Create(igniteInfo, default(OrderData)));
                                return calltuple;
                            }

                            break;
                    }
                }
                else
                {
                    // A call whose BuySetllType is not 1 or 2 produces no order, so the caller
                    // receives null.
                    action = null;
                }
            }
            catch (Exception ex)
            {
                CSDN.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
            }
            return action;
        }

        /// <summary>
        /// Fills the client, source, login, participant and scrip token on an order handler that
        /// has already been chosen. It pairs the handler with a default tick for the handler's
        /// exchange, carrying the call's trigger, limit and target prices. The client code comes
        /// from the market-watch item when one is given, otherwise from the call; ClientId always
        /// comes from the call. If any step throws, the error is logged and null is returned.
        /// </summary>
        private Tuple<IOrder, Tick> InitilizeNewShortCutOrderInfo(IOrder order, IgniteCallWatchVM igniteInfo, MarketWatchItem watchItem = null)
        {
            try
            {
                if (watchItem == null)
                    order.ClientCode = igniteInfo.ClientID;
                else
                    order.ClientCode = watchItem.ClientCode;

                order.RecommendedSource = RecommendedSource.Ignite;
                order.LoginId = Constants.LoginID;
                order.ClientId = igniteInfo.ClientID;
                order.Participant = igniteInfo.Participant;
                order.OrderOrigin = Constants.IgniteOrigin;
                // The scrip token is looked up from the symbol part before the first dash, the
                // same trimming that InitilizeOrderInfo applies.
                decimal scripToken = Utility.GetScripToken(igniteInfo.TrdSymbol.Contains('-') ? igniteInfo.TrdSymbol.Split("-".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)[0] : igniteInfo.TrdSymbol);
                order.ScripToken = scripToken;
                // The tick is keyed on the handler's Exchange as the plugin returned it, since
                // this method does not set it. For an exchange that GetBaseTick does not list, the
                // tick is null, the next assignment throws, and the catch returns null.
                Tick tick = GetBaseTick(order.Exchange);
                tick.TriggerRate = igniteInfo.TriggerRate;
                tick.LimitRate = igniteInfo.LimitRate;
                tick.TargetPrice = igniteInfo.TargetPrice;
                return Tuple.Create(order, tick);
            }
            catch (Exception ex)
            {
                CSDN.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return null;
            }
        }

        /// <summary>
        /// Chooses and prepares an order handler for a shortcut order. IgBKTData.Item1 is a call
        /// number; zero means there is no call, and the exchange, side, targets and stop loss then
        /// come from the OrderData in Item2. buySellType1 is the requested side and is compared
        /// with the side of the call or data. advOrderType, productType and IsIgnite select one of
        /// three paths. The finished handler goes to the overload matching the call or the
        /// OrderData.
        /// </summary>
        public Tuple<IOrder, Tick> InitilizeNewShortCutOrderInfo(Tuple<int, OrderData> IgBKTData, AdvOrderType advOrderType, BuySellType buySellType1, ProductType productType, bool IsIgnite = false, bool isSAM = false)
        {
            try
            {
                // Both branches below overwrite these defaults before they are used.
                Exchange exchange = Exchange.NSE;
                BuySellType buySellType = BuySellType.Buy;
                IOrder Execp = null;
                IgniteCallWatchVM igniteInfo = null;
                // With no call number, the exchange and side are read from the OrderData. With a
                // call number, the call must exist and have BuySetllType 1 or 2, otherwise null is
                // returned.
                if (IgBKTData.Item1 == 0)
                {
                    exchange = Utility.GetExchangeOrderDetail(IgBKTData.Item2.ExchangeName);
                    buySellType = Utility.GetBuySellType(IgBKTData.Item2.BuySellType);
                }
                else
                {
                    var igniteCall = igniteCalls.FirstOrDefault(t => t.nCallNumber == IgBKTData.Item1);
                    if (igniteCall == null) return null;
                    igniteInfo = (IgniteCallWatchVM)igniteCall;

                    if (igniteInfo.BuySetllType != 1 && igniteInfo.BuySetllType != 2) return null;

                    exchange = Utility.GetExchangeOrderDetail(igniteInfo.Participant);
                    buySellType = Utility.GetBuySellType(igniteInfo.TradeDirection);
                }

                // This path covers three-legged, bracket and BSL requests that are not Ignite
                // orders. Outside NSE and BSE only BSL goes on; three-legged and bracket requests
                // there return null.
                if ((advOrderType == AdvOrderType.ThreeLegged || advOrderType == AdvOrderType.BracketOrder || productType == ProductType.BSL) && !IsIgnite)
                {
                    if (exchange != Exchange.NSE && exchange != Exchange.BSE)
                    {
                        if (advOrderType == AdvOrderType.ThreeLegged || advOrderType == AdvOrderType.BracketOrder)
                            return null;
                    }

                    // The handler is requested with the MIS product and no plan; the requested
                    // productType is written onto it at the end of the method.
                    Execp = PluginProvider.GetPlugin(exchange, advOrderType, null, ProductType.MIS);
                    // When the requested side differs from the call's side, the user is asked to
                    // accept the opposite side, and a refusal cancels the order. Targets are
                    // copied onto the handler only when the sides match.
                    if (buySellType != buySellType1)
                    {
                        if (!ValidateBrTlBsl(Execp))
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // Targets apply only to three-legged and bracket handlers that implement
                        // IBracketOrder, so a BSL handler gets none here.
                        if (Execp.OrderTypee == AdvOrderType.ThreeLegged || Execp.OrderTypee == AdvOrderType.BracketOrder)
                        {
                            if (Execp is IBracketOrder br)
                            {
                                if (igniteInfo == null)
                                {
                                    // Without a call, the values come from the OrderData. A buy
                                    // puts TargetOne into TargetOneRate and a sell puts it into
                                    // TargetTwoRate; StopLoss becomes the stop-loss rate either
                                    // way. Each value passes through Convert.ToString and then
                                    // ParseIGBKTStringToPriceLimited.
                                    switch (buySellType)
                                    {
                                        case BuySellType.Buy:
                                            br.TargetOneRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.TargetOne));
                                            br.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.StopLoss));
                                            break;

                                        case BuySellType.Sell:
                                            br.TargetTwoRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.TargetOne));
                                            br.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.StopLoss));
                                            break;
                                    }
                                }
                                else //CAS-33562/4415 - CCS-25206 - Added because target1 use of calls should flow in order
                                {
                                    // The call's TargetOne and SLLimitRate fill the same slots,
                                    // with the same buy and sell split as in the branch above.
                                    switch (buySellType)
                                    {
                                        case BuySellType.Buy:
                                            br.TargetOneRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.TargetOne.ToString());
                                            br.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.SLLimitRate.ToString());
                                            break;

                                        case BuySellType.Sell:
                                            br.TargetTwoRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.TargetOne.ToString());
                                            br.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.SLLimitRate.ToString());
                                            break;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (IsIgnite)
                {
                    // Ignite orders are allowed only on NSE and BSE. Elsewhere a warning is shown
                    // and null is returned, whichever button is pressed.
                    if (exchange != Exchange.NSE && exchange != Exchange.BSE)
                    {
                        FlatMessageBox.MessageBoxResult ret = FlatMessageBox.ShowFlatMsg("Ignite is not applicable in this exchange. Order will be placed in Intraday.", Utility.MeetName(), FlatMessageBox.MessageBoxButton.OK, FlatMessageBox.MessageBoxIcon.Warning);
                        return null;
                    }

                    if (igniteInfo != null)
                    {
                        // The plan pair is looked up from the application's plan, the exchange and
                        // the call's scrip name, and a missing pair cancels the order.
                        var plan1 = IgniteUtilities.GetPlanPair(ParentApp.Plan, exchange, igniteInfo.ScripName);
                        if (plan1 == null) return null;

                        // When GetPlan yields no plan, the active plan window decides the outcome.
                        // Open1 falls back to a three-legged handler without a plan, while
                        // BothOpen and Open2 cancel the order. Any other window value leaves the
                        // handler null, which ends in a null result further down.
                        var plan2 = IgniteUtilities.GetPlan(plan1);

                        if (plan2 == null)
                        {
                            var planWindow = IgniteUtilities.GetActivePlanWindow(plan1);
                            switch (planWindow)
                            {
                                case PlanWindow.Open1:
                                    {
                                        Execp = PluginProvider.GetPlugin(exchange, AdvOrderType.ThreeLegged, null, ProductType.MIS);
                                        break;
                                    }

                                case PlanWindow.BothOpen:
                                case PlanWindow.Open2:
                                    {
                                        return null;
                                    }
                            }
                        }
                        else
                        {
                            // With a plan, a call-backed order keeps the requested advOrderType,
                            // whereas the no-call branch below always asks for a three-legged
                            // handler.
                            Execp = PluginProvider.GetPlugin(exchange, advOrderType, plan2, ProductType.MIS);
                        }
                    }
                    else
                    {
                        // Without a call, the plan pair is looked up with no scrip name; the plan
                        // and window rules are the same as in the call branch.
                        var planTuple = IgniteUtilities.GetPlanPair(ParentApp.Plan, exchange, null);
                        if (planTuple == null) return null;

                        var plankey = IgniteUtilities.GetPlan(planTuple);
                        if (plankey == null)
                        {
                            var planWindow = IgniteUtilities.GetActivePlanWindow(planTuple);
                            switch (planWindow)
                            {
                                case PlanWindow.Open1:
                                    {
                                        Execp = PluginProvider.GetPlugin(exchange, AdvOrderType.ThreeLegged, null, ProductType.MIS);
                                        break;
                                    }

                                case PlanWindow.BothOpen:
                                case PlanWindow.Open2:
                                    {
                                        return null;
                                    }
                            }
                        }
                        else
                        {
                            Execp = PluginProvider.GetPlugin(exchange, AdvOrderType.ThreeLegged, plankey, ProductType.MIS);
                        }
                    }

                    // The side handling matches the non-Ignite path, except that any IBracketOrder
                    // handler receives the targets with no check of its OrderTypee.
                    if (buySellType != buySellType1)
                    {
                        if (!ValidateBrTlBsl(Execp))
                        {
                            return null;
                        }
                    }
                    else
                    {
                        // This branch is reached only when the sides match or the user accepted
                        // the opposite side, so targets are set only in the matching case.
                        if (Execp is IBracketOrder thn)
                        {
                            if (igniteInfo == null)
                            {
                                switch (buySellType)
                                {
                                    case BuySellType.Buy:
                                        thn.TargetOneRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.TargetOne));
                                        thn.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.StopLoss));
                                        break;

                                    case BuySellType.Sell:
                                        thn.TargetTwoRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.TargetOne));
                                        thn.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(Convert.ToString(IgBKTData.Item2.StopLoss));
                                        break;
                                }
                            }
                            else //CAS-33562/4415 - CCS-25206 - Added because target1 use of calls should flow in order
                            {
                                switch (buySellType)
                                {
                                    case BuySellType.Buy:
                                        thn.TargetOneRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.TargetOne.ToString());
                                        thn.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.SLLimitRate.ToString());
                                        break;

                                    case BuySellType.Sell:
                                        thn.TargetTwoRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.TargetOne.ToString());
                                        thn.StopLossRate = Utility.ParseIGBKTStringToPriceLimited(igniteInfo.SLLimitRate.ToString());
                                        break;
                                }
                            }
                        }
                    }
                }
                else if (advOrderType == AdvOrderType.RegularLmt)
                {
                    // Regular limit orders need only the side check; no targets or stop loss are
                    // set.
                    Execp = PluginProvider.GetPlugin(exchange, AdvOrderType.RegularLmt, null, ProductType.MIS);

                    if (buySellType != buySellType1)
                    {
                        if (!ValidateBrTlBsl(Execp))
                        {
                            return null;
                        }
                    }
                }

                // Product type and the side are written last, after any handler choice or side
                // prompt above. Reaching here means the sides match or the opposite side was
                // accepted, so the call's side is used.
                if (Execp != null)
                {
                    // ProductTypee takes the requested product even though the handler was fetched
                    // with MIS.
                    Execp.ProductTypee = productType;
                    Execp.BuySellType = buySellType;
                    // With no call, the OrderData overload builds the remaining details; otherwise
                    // the call overload above does, with no market-watch item.
                    if (igniteInfo == null)
                    {
                        return InitilizeNewShortCutOrderInfo(Execp, IgBKTData.Item2);
                    }

                    return InitilizeNewShortCutOrderInfo(Execp, igniteInfo, null);
                }
            }
            catch (Exception ex)
            {
                CSDN.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return null;
            }
            // Reached when none of the three paths assigned a handler. An example is a non-Ignite
            // request whose order type is not three-legged, bracket or regular limit and whose
            // product is not BSL. It is also reached when a plan window left the handler null.
            return null;
        }

        /// <summary>
        /// Gets the base tick.
        /// </summary>
        /// <param name="exchange">The Exchange.</param>
        /// <returns></returns>
        private static Tick GetBaseTick(Exchange exchange)
        {
            // Returns the default tick from Ticks for each listed exchange; any other value
            // returns null.
            switch (exchange)
            {
                case Exchange.BSE:
                    return Ticks.DefaultBseTick();

                case Exchange.MCXFO:
                    return Ticks.DefaultMcxfoTick();

                case Exchange.NCDXFO:
                    return Ticks.DefaultNcdxfoTick();

                case Exchange.NSE:
                    return Ticks.DefaultNseTick();

                case Exchange.NSECURR:
                    return Ticks.DefaultNseCurrTick();

                case Exchange.NSEFO:
                    return Ticks.DefaultNseFoTick();

                case Exchange.MCXCASH:
                    return Ticks.DefaultMcxcashTick();

                case Exchange.MCXCURR:
                    return Ticks.DefaultMcxCurrTick();

                default:
                    return null;
            }
        }

        /// <summary>
        /// Asks the user whether to place the order on the side opposite to the handler's current
        /// BuySellType. On Yes, the handler's side is flipped and true is returned. On No it
        /// returns false, and so it does when the side is neither Buy nor Sell, because the result
        /// stays OK, which is not Yes. A null handler throws on the first read; the catch logs it
        /// and also returns false.
        /// </summary>
        private bool ValidateBrTlBsl(IOrder prd)
        {
            try
            {
                var result = FlatMessageBox.MessageBoxResult.OK;
                if (prd.BuySellType == BuySellType.Buy)
                {
                    result = FlatMessageBox.ShowFlatMsg("This order is Buy but trigger is of Sell. For this order, reverse order will not be generated. Do you want to proceed with Sell preference order placement?",
                            "Ignite Info not found", FlatMessageBox.MessageBoxButton.YesNo, FlatMessageBox.MessageBoxIcon.Warning);
                }
                else if (prd.BuySellType == BuySellType.Sell)
                {
                    result = FlatMessageBox.ShowFlatMsg("This order is Sell but trigger is of Buy. For this order, reverse order will not be generated. Do you want to proceed with Buy preference order placement?",
                            "Ignite Info not found", FlatMessageBox.MessageBoxButton.YesNo, FlatMessageBox.MessageBoxIcon.Warning);
                }

                if (result == FlatMessageBox.MessageBoxResult.Yes)
                {
                    // Buy becomes Sell and Sell becomes Buy, changed directly on the handler
                    // passed in.
                    switch (prd.BuySellType)
                    {
                        case BuySellType.Buy:
                            prd.BuySellType = BuySellType.Sell;
                            break;

                        case BuySellType.Sell:
                            prd.BuySellType = BuySellType.Buy;
                            break;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                CSDN.WriteLog(GeneralEvents.Reference, MethodBase.GetCurrentMethod(), ex);
                return false;
            }

            return true;
        }
    }
}
