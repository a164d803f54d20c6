/*
 * Turns a selected Ignite call into an order object for the order services. InitilizeOrderInfoNew
 * is the public entry. For the default OneCancelsOther type it uses plan data or segment rules to
 * create a Bracket or Normal order, fills the bracket prices from the call and marks the order
 * ICE. For any other type it fills a PriceDetails and passes it to two Utility.InitilizeOrder
 * calls, asking the user before flipping the side. Both paths then set the signal price, the isSam
 * flag, the SL alert and the recommendation tags. InitilizeOrderInfoOld and DoValidationChecks
 * form a separate flow that settles the side first and then creates the order per type. No state
 * is kept between calls, prompts wait on the user, and a null or false result means no order.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using static Pelralix.TradeTiger.Global.Constants;
namespace Pelralix.TradeTiger.Ignite.Model
{
    using CustomMessageBox = global::Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

    public static class IgniteOrders
    {
        /// <summary>
        /// Returns the order paired with the unchanged tick. It returns null when the user declines
        /// a prompt, a validation fails, a plan window rules the order out, or anything throws.
        /// </summary>
        public static Tuple<IOrder, Tick> InitilizeOrderInfoNew(IgniteCall SelectedIgniteCall, Tick tick, IgOrderType orderType = IgOrderType.OneCancelsOther, bool isShortCut = false, bool isSam = false)
        {
            IOrder orderInfo = null;

            try
            {
                string decision = Utility.ConvertToString(SelectedIgniteCall.Signal);
                var pd = PriceDetails.CreateNew();

                string expiry = null;

                // FUT picks the expiry and the product. A value of 0 gives no expiry tag and
                // Options, 1 gives an expiry tag and still Options, and 2 or more gives an expiry
                // tag and Futures.
                if (SelectedIgniteCall.FUT > 0)
                {
                    expiry = Config.GetExpiryTag(SelectedIgniteCall.FUT);
                }

                ProductType productType = ProductType.Options;

                if (SelectedIgniteCall.FUT >= 2)
                {
                    productType = ProductType.Futures;
                }

                if (orderType != IgOrderType.OneCancelsOther)
                {
                    pd.Token = SelectedIgniteCall.Token;
                    pd.Exch = SelectedIgniteCall.Exch;
                    // Target and stop go through ToString and then Convert.ToDecimal under the
                    // current culture, so a value that does not parse throws and the catch below
                    // returns null.
                    pd.SLAlert = Convert.ToDecimal(SelectedIgniteCall.TargetSL.ToString());
                    pd.SLTrigger = Convert.ToDecimal(SelectedIgniteCall.Stop.ToString());

                    pd.BuySellTypeValue = Utility.ApplyOrderType(decision);

                    // First check, made on the price details; orderInfo is still null at this
                    // point. When the result is false, its Item2 is the question put to the user.
                    var isContinue = Utility.InitilizeOrder(orderInfo, pd, orderType);
                    if (!isContinue.Item1)
                    {
                        // Yes continues with BuySellType set to the opposite of BuySellTypeValue,
                        // so a Buy signal becomes Sell, and AlreadyValidated is left as CreateNew
                        // made it. No ends the call with null.
                        if (CustomMessageBox.Show(isContinue.Item2, "Question", CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Hand) == CustomMessageBox.MessageBoxResult.Yes)
                        {
                            switch (pd.BuySellTypeValue)
                            {
                                case BuySellType.Buy:
                                    pd.BuySellType = BuySellType.Sell;
                                    break;
                                case BuySellType.Sell:
                                    pd.BuySellType = BuySellType.Buy;
                                    break;
                                default:
                                    break;
                            }

                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        pd.BuySellType = pd.BuySellTypeValue;
                        pd.AlreadyValidated = true;
                    }

                    // The second overload builds the order through ref orderInfo. On failure its
                    // message is shown and null is returned.
                    var isCorrect = Utility.InitilizeOrder(pd, ref orderInfo, orderType, decision, expiry, isShortCut, isSam, productType);

                    if (!isCorrect.Item1)
                    {
                        var isShow = CustomMessageBox.Show(isCorrect.Item2, Strings.Message, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Hand);
                        return null;
                    }
                }
                else
                {
                    // case of Instant Ignite Order and On/Off AMO
                    Exchange exchange = Scripts.GetExchange(SelectedIgniteCall.Token);
                    IPlan plan = null;
                    // Plan data is used only when FUT is 1 to 4, the token's exchange is NSE or
                    // BSE, and Config allows it. Otherwise a regular segment gets a Bracket order
                    // and any other segment a Normal one, both without a plan.
                    Tuple<bool, string> isAllowed = Config.GetExchangeExpiry(SelectedIgniteCall.Token);
                    if (SelectedIgniteCall.FUT > 0 && SelectedIgniteCall.FUT <= 4 && (exchange == Exchange.NSE || exchange == Exchange.BSE) && isAllowed.Item1)
                    {

                        var data = PlanService.CreatePlanData(Config.ActiveProfile(), exchange, expiry);
                        plan = data.Item1;
                        if (plan == null)
                        {
                            PlanWindow pWindow = data.Item2;
                            // With no plan, the FO window still gets a Bracket order with Futures
                            // product, while EtOrMtf and Mtf end the call with null.
                            if (pWindow == PlanWindow.FO)
                            {
                                orderInfo = OrderService.CreateEmptyOrder(exchange, AdvOrderType.Bracket, null, ProductType.Futures);
                            }
                            else if (pWindow == PlanWindow.EtOrMtf || pWindow == PlanWindow.Mtf)
                            {
                                return null;
                            }
                        }
                        else
                        {
                            orderInfo = OrderService.CreateEmptyOrder(exchange, AdvOrderType.Bracket, plan, productType);
                        }

                        OrderService.SetOrderTransaction(orderInfo, Utility.ApplyOrderType(decision));
                    }
                    else
                    {
                        if (Utility.IsRegularSegment(SelectedIgniteCall.Token, SelectedIgniteCall.Exch))
                        {
                            orderInfo = OrderService.CreateEmptyOrder(exchange, AdvOrderType.Bracket, plan, ProductType.Futures);
                        }
                        else
                        {
                            orderInfo = OrderService.CreateEmptyOrder(exchange, AdvOrderType.Normal, plan, ProductType.Futures);
                        }
                        OrderService.SetOrderTransaction(orderInfo, Utility.ApplyOrderType(decision));
                    }

                    // Only Bracket-like orders get prices. A Buy sets TargetPrice, a Sell sets
                    // SellTargetPrice, and both set SLTriggerPrice from Stop. The product chosen
                    // at creation is then replaced with Options for NFO or NFU and Cash for any
                    // other exchange.
                    if (OrderService.GetIsCOLike(orderInfo) == AdvOrderType.Bracket)
                    {
                        if (orderInfo is IBracketOrder bracketOrder)
                        {
                            switch (orderInfo.Trade)
                            {
                                case BuySellType.Buy:
                                    bracketOrder.TargetPrice = Convert.ToDecimal(SelectedIgniteCall.TargetSL.ToString());
                                    bracketOrder.SLTriggerPrice = Convert.ToDecimal(SelectedIgniteCall.Stop.ToString());
                                    break;
                                case BuySellType.Sell:
                                    bracketOrder.SellTargetPrice = Convert.ToDecimal(SelectedIgniteCall.TargetSL.ToString());
                                    bracketOrder.SLTriggerPrice = Convert.ToDecimal(SelectedIgniteCall.Stop.ToString());
                                    break;
                            }
                        }

                        if(orderInfo.OrgExchange == Exchange.NFO || orderInfo.OrgExchange == Exchange.NFU)
                        {
                            OrderService.SetProduct(orderInfo, ProductType.Options);
                        }
                        else
                        {
                            OrderService.SetProduct(orderInfo, ProductType.Cash);
                        }
                    }

                    // Every order on the OneCancelsOther path is marked ICE, whether it is a
                    // bracket order or not.
                    OrderService.SetIsIce(orderInfo, true);
                }

                OrderService.SetSignalPrice(orderInfo, SelectedIgniteCall.Exch);

                OrderService.SetSamOrder(orderInfo, isSam);

                // On the other path, pd.BuySellType differs from BuySellTypeValue once the user
                // has agreed to flip the side, so in that case the SL alert is set only for a
                // recommended order.
                if (OrderService.IsRecommended(orderInfo) || pd.BuySellType == pd.BuySellTypeValue)
                {
                    // Price1 may be a range. If it contains '-', only the first piece of a split
                    // on '-' is used. An empty or blank value gives 0.
                    var slAlert = Utility.IsEmptyorWhiteSpace(SelectedIgniteCall.Price1) ? 0m : Convert.ToDecimal(SelectedIgniteCall.Price1.Contains('-') ? SelectedIgniteCall.Price1.Split(new[] { '-' }, StringSplitOptions.RemoveEmptyEntries)[0] : SelectedIgniteCall.Price1);

                    // A Price1 of "250-260" gives an alert of 250 here. Text that
                    // Convert.ToDecimal cannot parse throws before this line, and the catch
                    // returns null.
                    OrderService.SetSLAlertValue(orderInfo, slAlert);

                    // A zero alert, from an empty Price1 or one that parses as 0, is also flagged
                    // separately.
                    if (slAlert == 0m)
                    {
                        OrderService.SetISZeroSLAlertPrice(orderInfo, true);
                    }
                }

                // Recommended orders are tagged with Ignite as the source, the login ID, the
                // call's Exch as the master ID and its Token as the tag.
                if (OrderService.IsRecommended(orderInfo))
                {
                    OrderService.SetRecommendedSource(orderInfo, RecommendedSource.Ignite);
                    OrderService.SetRecommendedBy(orderInfo, Constants.LoginID);
                    OrderService.SetRecommendedMasterID(orderInfo, SelectedIgniteCall.Exch);
                    OrderService.SetRecommendedTag(orderInfo, SelectedIgniteCall.Token);
                    OrderService.SetRecommendationInfo(orderInfo, Strings.Ignite);
                }

                return Tuple.Create(orderInfo , tick);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, Utility.GetMethod(), ex);
                return null;
            }            
        }

        /// <summary>
        /// Works on the caller's order through ref and returns false when the user cancels, a
        /// shortcut asks for a type the segment cannot take, or plan data rules the order out. The
        /// side is settled first by DoValidationChecks. Then an empty order of the type's kind is
        /// created, each one starting with Futures product, and the product and bracket prices are
        /// adjusted afterwards.
        /// </summary>
        private static bool InitilizeOrderInfoOld(IgniteCall selectedCall, ref IOrder orderInfo, IgOrderType orderType, string decision, string expiry, bool isShortCut)
        {
            bool isSwitchDecision = false;

            Exchange tagExch = Scripts.GetExchange(selectedCall.Token);
            BuySellType buySellType = Utility.ApplyOrderType(decision);

            Tuple<bool, BuySellType> isContinue = DoValidationChecks(orderInfo, buySellType, orderType);

            // Item1 true means the user declined the switch or the check threw; orderInfo is left
            // as it was passed in.
            if (isContinue.Item1)
            {
                return false;
            }

            AdvOrderType advanceOrderType = AdvOrderType.Normal;

            // For each restricted type, a shortcut request for a segment that cannot take the type
            // shows an error and returns false. Without a shortcut, the order falls back to
            // Normal.
            switch (orderType)
            {
                case IgOrderType.OneCancelsOtherStopLoss:
                case IgOrderType.OneCancelsOtherLimit:
                    if (!Utility.IsRegularSegment(selectedCall.Token, selectedCall.Exch))
                    {
                        if (!isShortCut)
                        {
                            orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Normal, null, ProductType.Futures);
                        }
                        else
                        {
                            CustomMessageBox.MessageBoxResult mSGRes = CustomMessageBox.Show(OrderUIStrings.cOSIceErrMsg, Strings.Message, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    else
                    {
                        advanceOrderType = AdvOrderType.Bracket;
                        orderInfo = OrderService.CreateEmptyOrder(tagExch, advanceOrderType, null, ProductType.Futures);
                    }

                    break;
                case IgOrderType.BracketOrderStopLoss:
                case IgOrderType.BracketOrderLimit:
                    // The bracket types become SpreadMulti only for NF segments.
                    if (!Utility.IsNFSegment(selectedCall.Token))
                    {
                        if (!isShortCut)
                        {
                            orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Normal, null, ProductType.Futures);
                        }
                        else
                        {
                            CustomMessageBox.MessageBoxResult mSGRes = CustomMessageBox.Show(OrderUIStrings.bOSIceErrMsg, Strings.Message, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    else
                    {
                        advanceOrderType = AdvOrderType.SpreadMulti;
                        orderInfo = OrderService.CreateEmptyOrder(tagExch, advanceOrderType, null, ProductType.Futures);
                    }

                    break;
                case IgOrderType.CoverOrderStopLoss:
                case IgOrderType.CoverOrderLimit:
                    advanceOrderType = AdvOrderType.Normal;
                    orderInfo = OrderService.CreateEmptyOrder(tagExch, advanceOrderType, null, ProductType.Futures);
                    break;
                case IgOrderType.BracketOrderStopLossOS:
                case IgOrderType.BracketOrderLimitOS:
                    Tuple<bool, string> isAllowsPlanData = Config.GetExchangeExpiry(selectedCall.Token);

                    // When Config does not allow plan data for the token, the OS bracket types
                    // fall back to Bracket or Normal by segment. For a shortcut they show Config's
                    // message and fail instead.
                    if (!isAllowsPlanData.Item1)
                    {
                        if (!isShortCut)
                        {
                            if (Utility.IsRegularSegment(selectedCall.Token, selectedCall.Exch))
                            {
                                orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Bracket, null, ProductType.Futures);
                            }
                            else
                            {
                                orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Normal, null, ProductType.Futures);
                            }
                        }
                        else
                        {
                            CustomMessageBox.MessageBoxResult mSGRes = CustomMessageBox.Show(isAllowsPlanData.Item2, Strings.Message, CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.MessageBoxIcon.Hand);
                            return false;
                        }
                    }
                    else
                    {
                        var plans = PlanService.CreatePlanData(Config.ActiveProfile(), tagExch, expiry);
                        // A null plan result fails outright. A result without a plan follows the
                        // same window rules as InitilizeOrderInfoNew: FO gives a Bracket order
                        // without a plan, and EtOrMtf and Mtf fail.
                        if (plans == null)
                        {
                            return false;
                        }

                        if (plans.Item1 == null)
                        {
                            var planWin = plans.Item2;
                            if (planWin == PlanWindow.FO)
                            {
                                orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Bracket, null, ProductType.Futures);
                            }
                            else if (planWin == PlanWindow.EtOrMtf || planWin == PlanWindow.Mtf)
                            {
                                return false;
                            }
                        }
                        else
                        {
                            orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Bracket, plans.Item1, ProductType.Futures);
                        }
                    }
                    break;
                case IgOrderType.NormalOrderStopLoss:
                case IgOrderType.NormalOrderLimit:
                    orderInfo = OrderService.CreateEmptyOrder(tagExch, AdvOrderType.Normal, null, ProductType.Futures);
                    break;
                // OneCancelsOther creates nothing here and an unknown type is only logged, so in
                // both cases orderInfo stays as the caller passed it.
                case IgOrderType.OneCancelsOther:
                    break;
                default:
                    Logger.Logger.LogWarn(GeneralEvents.Reference, Utility.GetMethod(), orderType.ToString());
                    break;
            }

            // isSwitchDecision is true when validation kept the signal's side. When the user
            // agreed to a switch, buySellType takes the new side instead, and the bracket target
            // and stop prices below are left unset.
            if (isContinue.Item2 == buySellType)
            {
                isSwitchDecision = true;
            }
            else if (isContinue.Item2 != buySellType)
            {
                buySellType = isContinue.Item2;
            }

            OrderService.SetOrderTransaction(orderInfo, buySellType);

            // Bracket and SpreadMulti orders, and the cover types, get Options on NFO or NFU and
            // Cash elsewhere; every other order ends with Futures.
            if (OrderService.GetIsCOLike(orderInfo) == AdvOrderType.Bracket || OrderService.GetIsCOLike(orderInfo) == AdvOrderType.SpreadMulti)
            {
                if (orderInfo.OrgExchange == Exchange.NFO || orderInfo.OrgExchange == Exchange.NFU)
                {
                    OrderService.SetProduct(orderInfo, ProductType.Options);
                }
                else
                {
                    OrderService.SetProduct(orderInfo, ProductType.Cash);
                }

                if (orderInfo is IBracketOrder bracketOrder && isSwitchDecision)
                {
                    switch (buySellType)
                    {
                        case BuySellType.Buy:
                            bracketOrder.TargetPrice = Utility.ConvertToMoney(selectedCall.TargetSL.ToString());
                            bracketOrder.SLTriggerPrice = Utility.ConvertToMoney(selectedCall.Stop.ToString());
                            break;
                        case BuySellType.Sell:
                            bracketOrder.SellTargetPrice = Utility.ConvertToMoney(selectedCall.TargetSL.ToString());
                            bracketOrder.SLTriggerPrice = Utility.ConvertToMoney(selectedCall.Stop.ToString());
                            break;
                        default:
                            break;
                    }
                }
            }
            else if (orderType == IgOrderType.CoverOrderStopLoss || orderType == IgOrderType.CoverOrderLimit)
            {
                if (orderInfo.OrgExchange == Exchange.NFO || orderInfo.OrgExchange == Exchange.NFU)
                {
                    OrderService.SetProduct(orderInfo, ProductType.Options);
                }
                else
                {
                    OrderService.SetProduct(orderInfo, ProductType.Cash);
                }
            }
            else
            {
                OrderService.SetProduct(orderInfo, ProductType.Futures);
            }

            // buySellType already equals isContinue.Item2 here, so only the two OS bracket types
            // decide whether the order is marked ICE.
            if (isContinue.Item2 == buySellType)
            {
                if (orderType == IgOrderType.BracketOrderStopLossOS || orderType == IgOrderType.BracketOrderLimitOS)
                {
                    OrderService.SetIsIce(orderInfo, true);
                }
            }

            return true;
        }

        /// <summary>
        /// Returns a pair of a cancel flag and a side. A Buy signal with any Limit type, or a Sell
        /// signal with any StopLoss type, asks the user to switch sides. Yes gives false with the
        /// opposite side, and No gives true with Buy, a side the caller ignores. Every other
        /// pairing returns false with the signal's own side. An exception returns true so the
        /// caller stops. For example, Sell with NormalOrderStopLoss and a Yes answer returns false
        /// with Buy.
        /// </summary>
        private static Tuple<bool, BuySellType> DoValidationChecks(IOrder orderInfo, BuySellType decision, IgOrderType orderType)
        {
            try
            {
                if ((decision == BuySellType.Buy && (orderType == IgOrderType.OneCancelsOtherLimit || orderType == IgOrderType.CoverOrderLimit || orderType == IgOrderType.BracketOrderLimit || orderType == IgOrderType.NormalOrderLimit || orderType == IgOrderType.BracketOrderLimitOS)) || (decision == BuySellType.Sell && (orderType == IgOrderType.OneCancelsOtherStopLoss || orderType == IgOrderType.CoverOrderStopLoss || orderType == IgOrderType.BracketOrderStopLoss || orderType == IgOrderType.NormalOrderStopLoss || orderType == IgOrderType.BracketOrderStopLossOS)))
                {
                    CustomMessageBox.MessageBoxResult msgRes = CustomMessageBox.MessageBoxResult.OK;

                    if (decision == BuySellType.Buy)
                    {
                        msgRes = CustomMessageBox.Show(OrderUIStrings.buyDecSwitchConfMsg, Strings.Message, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Hand);
                    }
                    else if (decision == BuySellType.Sell)
                    {
                        msgRes = CustomMessageBox.Show(OrderUIStrings.sellDecSwitchConfMsg, Strings.Message, CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.MessageBoxIcon.Hand);
                    }

                    if (msgRes == CustomMessageBox.MessageBoxResult.Yes)
                    {
                        switch (decision)
                        {
                            case BuySellType.Buy:
                                return Tuple.Create(false, BuySellType.Sell);
                            case BuySellType.Sell:
                                return Tuple.Create(false, BuySellType.Buy);
                        }
                    }
                    else
                    {
                        return Tuple.Create(true, BuySellType.Buy);
                    }
                }
                else
                {
                    return Tuple.Create(false, decision);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, Utility.GetMethod(), ex);
                return Tuple.Create(true, decision);
            }

            return Tuple.Create(false, decision);
        }
    }
}
