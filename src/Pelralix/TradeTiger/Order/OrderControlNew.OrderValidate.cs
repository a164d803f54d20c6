/*
 * Checks the order held in CurrentOrder and returns a tuple of a pass flag, a message and the UI
 * element the message refers to. Bracket and trailing-bracket futures on currency, MCX or global
 * exchanges are checked field by field here and return early, either with success or through
 * ValidateModifyOrder; other bracket orders and non-MCX cover orders are handed to
 * ValidateOrderDetails. MCX cover orders are checked in place, and trailing stop-loss orders get
 * side-specific price and validity checks. Any branch that has not returned by then ends in
 * IsTriggerTypeValid, and any exception is logged and turned into a failed result.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Editors;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TS.Commodity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.OrderReport;
namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControlNew.xaml
    /// </summary>
    public partial class OrderControlNew : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Runs its checks in a fixed order and returns at the first failure, so only one message
        /// is reported per call. Item1 is the pass flag, Item2 the message and Item3 the control
        /// tied to it. On success Item2 and Item3 are null. Item2 is also null when
        /// IsTriggerTypeValid fails or an exception is caught, so callers cannot rely on a message
        /// being present on failure.
        /// </summary>
        private Tuple<bool, string, UIElement> Validate()
        {
            // Any null dereference or other exception in the checks below, such as a null
            // CurrentOrder, TradeType or ar, lands in the catch block and yields a failed result
            // instead of propagating.
            try
            {
                // Plain brackets and trailing brackets share this branch. Trailing brackets add
                // extra trailing-value checks further down.
                if (CurrentOrder.AdvOrderType == AdvOrderType.Bracket
                    || CurrentOrder.AdvOrderType == AdvOrderType.TrailingBracket)
                {
                    // Only futures on currency, MCX or global exchanges get the detailed point
                    // checks below. Any other exchange or product falls through to
                    // ValidateOrderDetails.
                    if ((CurrentOrder.Exchange.IsNSECurr()
                         || CurrentOrder.Exchange.IsMCX()
                         || CurrentOrder.Exchange.IsGlobalMarket())
                        && CurrentOrder.ProductType == ProductType.Future)
                    {
                        // A zero order price with a positive trigger price is rejected outright,
                        // before any other bracket check runs, with focus on cg.
                        if (CurrentOrder.OrderPrice == decimal.Zero && CurrentOrder.TriggerPrice > decimal.Zero)
                            return Tuple.Create(false, "AMO Trigger Price / AMO Limit Price cannot be zero.",
                                (UIElement)cg);

                        // A TradeType that contains any of these markers, at any position,
                        // counts as trailing.
                        bool isAdditionalRationAttributeTrue = CurrentOrder.TradeType.IndexOf("IsTrailCSCO") >= 0 ||
                                                               CurrentOrder.TradeType.IndexOf("IsTrailISCO") >= 0 ||
                                                               CurrentOrder.TradeType.IndexOf("IsTrailCBCO") >= 0 ||
                                                               CurrentOrder.TradeType.IndexOf("IsTrailISIO") >= 0;

                        // Because && binds tighter than ||, this reads as two alternatives.
                        // Currency orders fail whenever ar is present and its MarketStatus equals
                        // the empty string. MCX orders fail on the same status only when none of
                        // the trailing markers is present.
                        if (CurrentOrder.Exchange.IsNSECurr() && ar != null && ar.MarketStatus == ""
                            || CurrentOrder.Exchange.IsMCX() && ar != null && ar.MarketStatus == ""
                            && !isAdditionalRationAttributeTrue)
                            return Tuple.Create(false,
                                NSEMessages.Validation_MortgageOrAdditionalBandMarginOrInitialMarginWillApply,
                                (UIElement)GetLimitPriceControl(CurrentOrder.Exchange));

                        // On MCX, a TradeType carrying a trailing marker is refused unless the
                        // global IsTrailOrderAllowed setting is on. Non-MCX exchanges skip this
                        // check.
                        if (CurrentOrder.Exchange.IsMCX())
                        {
                            if (isAdditionalRationAttributeTrue)
                            {
                                if (!GlobalSettings.IsTrailOrderAllowed)
                                {
                                    return Tuple.Create(false,
                                        NSEMessages.Validation_MortgagePlusAdditionalBandMarginWillApply,
                                        (UIElement)GetLimitPriceControl(CurrentOrder.Exchange));
                                }
                            }
                        }

                        // The as cast yields null when the order is not an IBracketOrder. In that
                        // case targetPoint and stopLossPoint stay zero and every check guarded by
                        // newOrder is skipped.
                        IBracketOrder newOrder = CurrentOrder as IBracketOrder;

                        // Both values default to zero. Later checks treat a zero target as not set
                        // and skip the target rules.
                        decimal targetPoint = decimal.Zero;
                        decimal stopLossPoint = decimal.Zero;

                        if (newOrder != null)
                        {
                            // The target comes from the side-specific property, with a null target
                            // read as zero. The stop loss has one property for both sides.
                            if (CurrentOrder.BuySellType == BuySellType.Buy)
                                targetPoint = newOrder.BuyTargetPoints ?? decimal.Zero;
                            else
                                targetPoint = newOrder.SellTargetPoints ?? decimal.Zero;
                            // Both the stop loss and the target are compared directly with prices
                            // below, so in these checks they act as absolute price levels, not
                            // offsets.
                            stopLossPoint = newOrder.StopLossPoints;
                        }

                        if (newOrder != null)
                        {
                            // A zero or negative stop loss is rejected for every bracket order,
                            // before any side-specific rule.
                            if (stopLossPoint <= decimal.Zero)
                                return Tuple.Create(false, CNCMessages.Bracket_StopLossCanNotBeBlankForBracket,
                                    (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));
                        }

                        if (newOrder != null)
                            if (CurrentOrder.OrderPrice == decimal.Zero)
                            {
                                // With a zero order price, a stop loss or target equal to the
                                // latest traded tick price is refused unless the order is a simple
                                // BBO.
                                if (LatestTickDetail.LastTradedPrice == stopLossPoint ||
                                    LatestTickDetail.LastTradedPrice == targetPoint)
                                {
                                    if (!CurrentOrder.IsSimpleBBO)
                                    {
                                        // When the tick price equals both values, the stop-loss
                                        // field gets the focus because this comparison is checked
                                        // first.
                                        bool isLim = LatestTickDetail.LastTradedPrice == stopLossPoint;
                                        return Tuple.Create(false,
                                            CNCMessages.Bracket_StopLoss_Target,
                                            isLim
                                                ? FindChildElement("TxtStopLossPoint")
                                                : FindChildElement("TxtTargetPoint"));
                                    }
                                }
                            }

                        // Buy rules follow. Any other BuySellType value takes the sell branch.
                        if (CurrentOrder.BuySellType == BuySellType.Buy)
                        {
                            // Only a negative target is refused here. A zero target passes, and
                            // the later target checks are skipped because they all require
                            // targetPoint > 0.
                            if (targetPoint < decimal.Zero)
                                return Tuple.Create(false,
                                    CNCMessages.Bracket_TargetCanNotBeBlankForBracket,
                                    (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));

                            // With a positive trigger price on a non-simple-BBO order, stop and
                            // target are checked against the trigger and order prices. Otherwise
                            // the else branch checks them against LastTradedPrice and the order
                            // price.
                            if (newOrder != null && !CurrentOrder.IsSimpleBBO &&
                                CurrentOrder.TriggerPrice > decimal.Zero)
                            {
                                // For a buy, the stop must sit strictly below the trigger and,
                                // when a limit price is set, strictly below it. For example,
                                // trigger 100 and limit 101 allow a stop of 98 but refuse 100.
                                if (stopLossPoint >= CurrentOrder.TriggerPrice ||
                                    (CurrentOrder.OrderPrice > decimal.Zero &&
                                     stopLossPoint >= CurrentOrder.OrderPrice))
                                    return Tuple.Create(false,
                                        CNCMessages.Bracket_StopLossCanNotBeLessThanLimitPriceOrTriggerPriceForBuy,
                                        (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));

                                // For a buy, a set target must sit strictly above the trigger and
                                // the order price. With trigger 100 and limit 101, a target of 105
                                // passes and 101 fails. A zero order price never fails the second
                                // test because the target is positive.
                                if (targetPoint > decimal.Zero &&
                                    (targetPoint <= CurrentOrder.TriggerPrice || targetPoint <= CurrentOrder.OrderPrice))
                                    return Tuple.Create(false,
                                        CNCMessages.Bracket_TargetCanNotBeLessThanLimitPriceOrTriggerPriceForBuy,
                                        (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                            }
                            else
                            {
                                // The else branch is also entered for simple BBO orders or when
                                // the order is not a bracket, so each check repeats those guards.
                                // Here a stop above ar.LastTradedPrice is refused. With 100 there,
                                // a stop of 102 fails.
                                if (newOrder != null)
                                    if (!CurrentOrder.IsSimpleBBO)
                                        if (stopLossPoint > ar.LastTradedPrice)
                                            return Tuple.Create(false,
                                                CNCMessages.Bracket_StopLossCanNotBeGreaterThanMarketPriceForBuy,
                                                (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));

                                // With a limit price set, a stop above it is refused. An equal
                                // stop passes here, but on currency and MCX it is caught by the
                                // equality check further down.
                                if (newOrder != null)
                                    if (!CurrentOrder.IsSimpleBBO)
                                        if (CurrentOrder.OrderPrice != decimal.Zero)
                                        {
                                            if (stopLossPoint > CurrentOrder.OrderPrice)
                                                return Tuple.Create(false,
                                                    CNCMessages.Bracket_StopLossCanNotBeLessThanLimitPriceForBuy,
                                                    (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));
                                        }

                                // With no order price, a set target below ar.LastTradedPrice is
                                // refused.
                                if (newOrder != null)
                                    if (!CurrentOrder.IsSimpleBBO)
                                        if (targetPoint > decimal.Zero)
                                            if (CurrentOrder.OrderPrice == decimal.Zero)
                                            {
                                                if (targetPoint < ar.LastTradedPrice)
                                                    return Tuple.Create(false,
                                                        CNCMessages.Bracket_TargetCanNotBeLessThanMarketPriceForBuy,
                                                        (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                                            }

                                // With a positive order price, a set target below it is refused.
                                // For example, limit 100 and target 99 fail.
                                if (newOrder != null)
                                    if (!CurrentOrder.IsSimpleBBO)
                                        if (targetPoint > decimal.Zero)
                                            if (CurrentOrder.OrderPrice > decimal.Zero)
                                            {
                                                if (targetPoint < CurrentOrder.OrderPrice)
                                                    return Tuple.Create(false,
                                                        CNCMessages.Bracket_TargetCanNotBeLessThanLimitPriceForBuy,
                                                        (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                                            }
                            }

                            // When a target is set, the stop must be strictly lower, whichever
                            // branch ran above. A stop of 98 with a target of 98 fails. The error
                            // focuses the stop-loss field.
                            if (newOrder != null)
                                if (targetPoint > decimal.Zero)
                                {
                                    if (stopLossPoint >= targetPoint)
                                        return Tuple.Create(false,
                                            CNCMessages.Bracket_TargetPointCanNotBeLessThanStopLossPointForBuy,
                                            (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));
                                }

                            // These extra rules apply on currency and MCX after the trigger or
                            // price branch, so they run even when the trigger-based checks were
                            // used.
                            if (newOrder != null)
                                if (CurrentOrder.Exchange.IsNSECurr() || CurrentOrder.Exchange.IsMCX())
                                {
                                    if (CurrentOrder.OrderPrice != decimal.Zero)
                                    {
                                        // An order price equal to the stop or the target is
                                        // refused for market orders and for non-simple-BBO limit
                                        // orders. Other order types pass this test.
                                        if (CurrentOrder.OrderPrice == stopLossPoint ||
                                            CurrentOrder.OrderPrice == targetPoint)
                                        {
                                            if (CurrentOrder.OrderType == OrderType.Market ||
                                                (CurrentOrder.OrderType == OrderType.Limit &&
                                                 !CurrentOrder.IsSimpleBBO))
                                            {
                                                // If the order price equals both values, the
                                                // stop-loss field gets the focus.
                                                bool isAmoAmo = CurrentOrder.OrderPrice == stopLossPoint;
                                                return Tuple.Create(false,
                                                    CNCMessages.OrderValidity_AMO_CNC_LimitPriceShouldbeGreaterStopLoss,
                                                    isAmoAmo
                                                        ? FindChildElement("TxtStopLossPoint")
                                                        : FindChildElement("TxtTargetPoint"));
                                            }
                                        }
                                    }

                                    // This repeats the target-below-limit rule with the exchange
                                    // message. It also reaches orders that took the trigger
                                    // branch, where the earlier check used a different message.
                                    if (CurrentOrder.OrderPrice != decimal.Zero)
                                        if (!CurrentOrder.IsSimpleBBO)
                                            if (targetPoint > decimal.Zero)
                                                if (targetPoint < CurrentOrder.OrderPrice)
                                                    return Tuple.Create(false,
                                                        NSEMessages
                                                            .OrderValidity_Exchange_TargetPricecannotbelessthanLimitPrice,
                                                        FindChildElement("TxtTargetPoint"));
                                }

                            // Only trailing brackets built as IBracketTSLOrder with a Point
                            // strategy get these checks. Other strategies skip them.
                            if (CurrentOrder.AdvOrderType == AdvOrderType.TrailingBracket)
                            {
                                var bractor = CurrentOrder as IBracketTSLOrder;
                                if (bractor != null && bractor.TrailingType == TSLStatergy.Point)
                                {
                                    // For a buy, the trailing value must be strictly above the
                                    // stop loss unless the order is a simple BBO. With a stop of
                                    // 95, a trailing value of 95 fails. The error focuses
                                    // LblAbovePoints.
                                    if (bractor.TrailingValue <= stopLossPoint)
                                        if (!CurrentOrder.IsSimpleBBO)
                                            return Tuple.Create(false,
                                                CNCMessages.TrailingValueIsLessorEqualThanRequired(
                                                    bractor.TrailingType.GetText()),
                                                FindChildElement("LblAbovePoints"));

                                    if (!CurrentOrder.IsSimpleBBO)
                                    {
                                        // With a limit price, a trailing value below it is
                                        // refused. An equal value passes.
                                        if (CurrentOrder.OrderPrice != decimal.Zero)
                                            if (bractor.TrailingValue < CurrentOrder.OrderPrice)
                                                return Tuple.Create(false,
                                                    CNCMessages.TrailingValueIsLessThanLimitPrice(
                                                        bractor.TrailingType.GetText()),
                                                    FindChildElement("TxtTriggerPrice"));

                                        // With no order price, the trailing value must be strictly
                                        // above ar.LastTradedPrice.
                                        if (CurrentOrder.OrderPrice == decimal.Zero &&
                                            bractor.TrailingValue <= ar.LastTradedPrice)
                                            return Tuple.Create(false,
                                                CNCMessages.TrailingValueIsLessorEqualThanMarketPrice(
                                                    bractor.TrailingType.GetText()),
                                                FindChildElement("TxtTriggerPrice"));
                                    }
                                }
                            }
                        }
                        else
                        {
                            // Sell rules mirror the buy rules with the inequalities reversed. As
                            // on the buy side, only a negative target is refused here.
                            if (newOrder != null)
                            {
                                if (targetPoint < decimal.Zero)
                                    return Tuple.Create(false,
                                        CNCMessages.Bracket_TargetCanNotBeBlankForBracket,
                                        (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                            }

                            // Unlike the buy side, the trigger test here does not require a
                            // bracket order. Only the stop-loss comparison inside is guarded by
                            // newOrder.
                            if (!CurrentOrder.IsSimpleBBO && CurrentOrder.TriggerPrice > decimal.Zero)
                            {
                                if (newOrder != null)
                                {
                                    // For a sell, the stop must sit strictly above the trigger
                                    // and, when a limit is set, strictly above it. With trigger
                                    // 100 and limit 99, a stop of 102 passes and 100 fails.
                                    if (stopLossPoint <= CurrentOrder.TriggerPrice ||
                                        (CurrentOrder.OrderPrice > decimal.Zero &&
                                         stopLossPoint <= CurrentOrder.OrderPrice))
                                        return Tuple.Create(false,
                                            CNCMessages
                                                .Bracket_StopLossCanNotBeLessThanLimitPriceOrTriggerPriceForSell,
                                            (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));
                                }

                                // A set target on a sell is refused when it is at or above the
                                // trigger or at or above the order price.
                                if (targetPoint > decimal.Zero &&
                                    (targetPoint >= CurrentOrder.TriggerPrice || targetPoint >= CurrentOrder.OrderPrice))
                                    return Tuple.Create(false,
                                        CNCMessages.Bracket_TargetCanNotBeGreaterThanLimitPriceOrTriggerPriceForSell,
                                        (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                            }
                            else if (newOrder != null)
                            {
                                // A stop below ar.LastTradedPrice is refused for a sell. With 100
                                // there, a stop of 98 fails.
                                if (!CurrentOrder.IsSimpleBBO)
                                    if (stopLossPoint < ar.LastTradedPrice)
                                        return Tuple.Create(false,
                                            CNCMessages.Bracket_StopLossCanNotBeLessThanMarketPriceForSell,
                                            (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));

                                if (!CurrentOrder.IsSimpleBBO)
                                    if (CurrentOrder.OrderPrice != decimal.Zero)
                                    {
                                        // With a limit price set, a stop below it is refused. An
                                        // equal stop is left to the currency and MCX equality
                                        // check.
                                        if (stopLossPoint < CurrentOrder.OrderPrice)
                                            return Tuple.Create(false,
                                                CNCMessages.Bracket_StopLossCanNotBeLessThanLimitPriceForSell,
                                                (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));
                                    }

                                if (!CurrentOrder.IsSimpleBBO)
                                    if (targetPoint > decimal.Zero)
                                        if (CurrentOrder.OrderPrice == decimal.Zero)
                                        {
                                            // With no order price, a set target above
                                            // ar.LastTradedPrice is refused.
                                            if (targetPoint > ar.LastTradedPrice)
                                                return Tuple.Create(false,
                                                    CNCMessages.Bracket_TargetCanNotBeGreaterThanMarketPriceForSell,
                                                    (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                                        }

                                if (!CurrentOrder.IsSimpleBBO)
                                    if (targetPoint > decimal.Zero)
                                        if (CurrentOrder.OrderPrice > decimal.Zero)
                                        {
                                            // With a positive order price, a set target above it
                                            // is refused. For example, limit 100 and target 101
                                            // fail.
                                            if (targetPoint > CurrentOrder.OrderPrice)
                                                return Tuple.Create(false,
                                                    CNCMessages.Bracket_TargetCanNotBeGreaterThanLimitPriceForSell,
                                                    (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                                        }
                            }

                            if (newOrder != null)
                                if (targetPoint > decimal.Zero)
                                {
                                    // When a target is set on a sell, the stop must be strictly
                                    // higher. A stop of 103 with a target of 103 fails.
                                    if (stopLossPoint <= targetPoint)
                                        return Tuple.Create(false,
                                            CNCMessages.Bracket_StopLossPointCanNotBeLessThanTargetPointForSell,
                                            (UIElement)this.FindChild<TextEdit>("TxtStopLossPoint"));
                                }

                            if (newOrder != null)
                                if (CurrentOrder.Exchange.IsNSECurr() || CurrentOrder.Exchange.IsMCX())
                                {
                                    // This is the same equality rule as on the buy side. Market
                                    // orders and non-simple-BBO limit orders may not use the stop
                                    // or the target as the order price.
                                    if (CurrentOrder.OrderPrice != decimal.Zero)
                                    {
                                        if (CurrentOrder.OrderPrice == stopLossPoint ||
                                            CurrentOrder.OrderPrice == targetPoint)
                                        {
                                            if (CurrentOrder.OrderType == OrderType.Market ||
                                                (CurrentOrder.OrderType == OrderType.Limit &&
                                                 !CurrentOrder.IsSimpleBBO))
                                            {
                                                // The stop-loss field is preferred when the order
                                                // price matches both values.
                                                bool isAmoAmo = CurrentOrder.OrderPrice == stopLossPoint;
                                                return Tuple.Create(false,
                                                    CNCMessages.OrderValidity_AMO_CNC_LimitPriceShouldbeGreaterStopLoss,
                                                    isAmoAmo
                                                        ? FindChildElement("TxtStopLossPoint")
                                                        : FindChildElement("TxtTargetPoint"));
                                            }
                                        }
                                    }

                                    // This is the exchange-level form of the target-above-limit
                                    // rule for currency and MCX sells. It is reached whichever
                                    // price branch ran.
                                    if (CurrentOrder.OrderPrice != decimal.Zero)
                                        if (!CurrentOrder.IsSimpleBBO)
                                            if (targetPoint > decimal.Zero)
                                                if (targetPoint > CurrentOrder.OrderPrice)
                                                    return Tuple.Create(false,
                                                        NSEMessages
                                                            .OrderValidity_Exchange_TargetPricecannotbeGreaterthanLimitPrice,
                                                        FindChildElement("TxtTargetPoint"));
                                }

                            // Sell trailing brackets with a Point strategy must also have a
                            // non-zero trailing value, checked before any simple-BBO exemption.
                            if (CurrentOrder.AdvOrderType == AdvOrderType.TrailingBracket)
                            {
                                var bractor = CurrentOrder as IBracketTSLOrder;
                                if (bractor != null)
                                {
                                    if (bractor.TrailingType == TSLStatergy.Point)
                                    {
                                        if (bractor.TrailingValue == decimal.Zero)
                                            return Tuple.Create(false,
                                                CNCMessages.TrailingValueCanNotBeBlankForBracket,
                                                FindChildElement("LblAbovePoints"));

                                        // For a sell, the trailing value must be strictly below
                                        // the stop loss unless the order is a simple BBO. With a
                                        // stop of 105, a trailing value of 105 fails.
                                        if (bractor.TrailingValue >= stopLossPoint)
                                            if (!CurrentOrder.IsSimpleBBO)
                                                return Tuple.Create(false,
                                                    CNCMessages.TrailingValueIsEqualorMoreThanRequired(
                                                        bractor.TrailingType.GetText()),
                                                    FindChildElement("TxtTriggerPrice"));

                                        if (!CurrentOrder.IsSimpleBBO)
                                        {
                                            // With a limit price, a trailing value above it is
                                            // refused. An equal value passes.
                                            if (CurrentOrder.OrderPrice != decimal.Zero)
                                                if (bractor.TrailingValue > CurrentOrder.OrderPrice)
                                                    return Tuple.Create(false,
                                                        CNCMessages.TrailingValueIsMoreThanLimitPrice(
                                                            bractor.TrailingType.GetText()),
                                                        FindChildElement("TxtTriggerPrice"));

                                            // With no order price, the trailing value must be
                                            // strictly below ar.LastTradedPrice.
                                            if (CurrentOrder.OrderPrice == decimal.Zero)
                                                if (bractor.TrailingValue >= ar.LastTradedPrice)
                                                    return Tuple.Create(false,
                                                        CNCMessages.TrailingValueIsEqualorMoreThanMarketPrice(
                                                            bractor.TrailingType.GetText()),
                                                        FindChildElement("TxtTriggerPrice"));
                                        }
                                    }
                                }
                            }
                        }

                        // Modify orders pass the checks above and then get extra rules, and their
                        // final result comes from ValidateModifyOrder, not the success tuple
                        // below.
                        if (CurrentOrder.IsModifyOrder)
                        {
                            if (newOrder != null)
                            {
                                // Both sides apply the same rule: a modified bracket needs a
                                // target above zero, even though new orders may leave it at zero.
                                if (CurrentOrder.BuySellType == BuySellType.Buy)
                                {
                                    if (targetPoint <= decimal.Zero)
                                        return Tuple.Create(false, CNCMessages.Bracket_TargetCanNotBeZeroForModify,
                                            (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                                }
                                else if (targetPoint <= decimal.Zero)
                                {
                                    return Tuple.Create(false, CNCMessages.Bracket_TargetCanNotBeZeroForModify,
                                        (UIElement)this.FindChild<TextEdit>("TxtTargetPoint"));
                                }
                            }

                            // Executed orders whose detail session differs from the current
                            // session get a stop-loss check against ba. Object.Equals treats two
                            // nulls as equal and one null as unequal.
                            if (CurrentOrder.CurrentStatus == OrderCurrentStatus.Executed)
                            {
                                if (!Equals(SessionContext.Current, CurrentOrder.OrderDetail.Session))
                                {
                                    IBracketOrder modifiedOrder = CurrentOrder as IBracketOrder;
                                    // Only the two stop-loss trade types are checked. Any other
                                    // OrderTradeType leaves the switch without a test.
                                    switch (CurrentOrder.OrderTradeType)
                                    {
                                        case OrderTradeType.StopLossBuy:
                                            if (modifiedOrder != null)
                                            {
                                                // For a stop-loss buy, ba above the stop loss is
                                                // refused.
                                                if (ba > stopLossPoint)
                                                    return Tuple.Create(false,
                                                        CNCMessages.Bracket_StopLossCanNotBeLessThanMarketPriceForModify,
                                                        FindChildElement("TxtStopLossPoint"));
                                            }
                                            break;
                                        case OrderTradeType.StopLossSell:
                                            if (modifiedOrder != null)
                                            {
                                                // For a stop-loss sell, ba below the stop loss is
                                                // refused.
                                                if (ba < stopLossPoint)
                                                    return Tuple.Create(false,
                                                        CNCMessages
                                                            .Bracket_StopLossCanNotBeGreaterThanMarketPriceForModify,
                                                        FindChildElement("TxtStopLossPoint"));
                                            }
                                            break;
                                    }
                                }
                            }

                            return ValidateModifyOrder();
                        }

                        // A bracket future that passes every check returns here, so
                        // IsTriggerTypeValid is not consulted for it.
                        return Tuple.Create(true, (string)null, (UIElement)null);
                    }

                    // Other bracket orders are delegated. Only a failure returns here; a pass
                    // continues to the trigger-type check at the end.
                    var result = ValidateOrderDetails();
                    if (!result.Item1)
                        return result;
                }
                else if (CurrentOrder.AdvOrderType == AdvOrderType.Cover)
                {
                    // Cover orders on MCX get a stop-loss check against ar.LastTradedPrice and
                    // then succeed without the trigger-type check. Other exchanges are delegated.
                    if (CurrentOrder.Exchange.IsMCX())
                    {
                        var newOrder = CurrentOrder as IBracketOrder;
                        if (newOrder != null)
                        {
                            // A cover order built as IBracketOrder needs a positive stop loss.
                            // Non-bracket cover orders skip straight to success.
                            if (newOrder.StopLossPoints <= decimal.Zero)
                                return Tuple.Create(false, CNCMessages.Bracket_StopLossCanNotBeBlankForBracket,
                                    FindChildElement("TxtStopLossPoint"));

                            // A buy stop above LastTradedPrice is refused. Any other side is
                            // treated as a sell and refused when its stop is below that price.
                            if (CurrentOrder.BuySellType == BuySellType.Buy)
                            {
                                if (newOrder.StopLossPoints > ar.LastTradedPrice)
                                    return Tuple.Create(false,
                                        CNCMessages.Bracket_StopLossCanNotBeGreaterThanMarketPriceForBuy,
                                        FindChildElement("TxtStopLossPoint"));
                            }
                            else if (newOrder.StopLossPoints < ar.LastTradedPrice)
                            {
                                return Tuple.Create(false,
                                    CNCMessages.Bracket_StopLossCanNotBeLessThanMarketPriceForSell,
                                    FindChildElement("TxtStopLossPoint"));
                            }
                        }

                        return Tuple.Create(true, (string)null, (UIElement)null);
                    }

                    var result = ValidateOrderDetails();
                    if (!result.Item1)
                        return result;
                }
                else if (CurrentOrder.AdvOrderType == AdvOrderType.TSL)
                {
                    // When the order is not an ITSLOrder, cnewOrder is null and only the validity
                    // and trigger-price checks run.
                    var cnewOrder = CurrentOrder as ITSLOrder;
                    if (CurrentOrder.Validity == OrderValidity.Day)
                    {
                        // Day validity is refused only for currency orders. Other exchanges accept
                        // it here.
                        if (CurrentOrder.Exchange.IsNSECurr())
                            return Tuple.Create(false, CNCMessages.TSL_ValidityCannotbeDAY_For_CurrencyOrders,
                                (UIElement)cu);
                    }
                    // The trigger price must be positive for every trailing stop-loss order. The
                    // error focuses ch.
                    if (CurrentOrder.TriggerPrice <= decimal.Zero)
                        return Tuple.Create(false, CNCMessages.TSL_TriggerPriceCanNotBeZero, (UIElement)ch);

                    switch (CurrentOrder.BuySellType)
                    {
                        case BuySellType.Buy:
                            if (cnewOrder != null)
                            {
                                // A zero or negative simple entry price skips this test. A
                                // positive one must not exceed ar.LastTradedPrice.
                                if (cnewOrder.SimpleEntryPrice > decimal.Zero)
                                {
                                    if (cnewOrder.SimpleEntryPrice > ar.LastTradedPrice)
                                        return Tuple.Create(false, CNCMessages.TSL_TriggerPriceCanNotBeGreaterThanLTP,
                                            FindChildElement("TxtTriggerPrice"));
                                }
                            }

                            if (cnewOrder != null)
                            {
                                if (cnewOrder.TrailingType == TSLStatergy.Point)
                                {
                                    // With the Point strategy, the buy trailing price must lie
                                    // between the simple entry price and ar.LastTradedPrice, both
                                    // ends included. With entry 95 and 100 there, 97 passes and 94
                                    // or 101 fails.
                                    if (cnewOrder.TrailingValue > ar.LastTradedPrice)
                                        return Tuple.Create(false, CNCMessages.TSL_TrailingPriceCannotbeMoreThanLTP,
                                            FindChildElement("TxtTrailingPrice"));

                                    if (cnewOrder.TrailingValue < cnewOrder.SimpleEntryPrice)
                                        return Tuple.Create(false,
                                            CNCMessages.TSL_TrailingPriceCannotbeLessthanTSLOrder_SimpleEntryPrice,
                                            FindChildElement("TxtTrailingPrice"));
                                }
                            }

                            break;
                        case BuySellType.Sell:
                            if (cnewOrder != null)
                            {
                                // Sell entry checks run only for a positive simple entry price,
                                // which must not be below ar.LastTradedPrice.
                                if (cnewOrder.SimpleEntryPrice > decimal.Zero)
                                {
                                    if (cnewOrder.SimpleEntryPrice < ar.LastTradedPrice)
                                        return Tuple.Create(false, CNCMessages.TSL_TriggerPriceCanNotBeLessThanLTP,
                                            FindChildElement("TxtTriggerPrice"));

                                    if (cnewOrder.TrailingType == TSLStatergy.Point)
                                    {
                                        // Unlike the buy side, the sell trailing value is compared
                                        // with the entry price only when that price is positive.
                                        // It may not exceed the entry.
                                        if (cnewOrder.TrailingValue > cnewOrder.SimpleEntryPrice)
                                            return Tuple.Create(false,
                                                CNCMessages.TSL_TrailingPriceCannotbeGreaterthanTSLOrder_SimpleEntryPrice,
                                                FindChildElement("TxtTrailingPrice"));
                                    }
                                }
                            }

                            if (cnewOrder != null)
                            {
                                if (cnewOrder.TrailingType == TSLStatergy.Point)
                                {
                                    // With the Point strategy, a sell trailing value below
                                    // ar.LastTradedPrice is refused. With 100 there, 98 fails.
                                    if (cnewOrder.TrailingValue < ar.LastTradedPrice)
                                        return Tuple.Create(false, CNCMessages.TSL_TrailingPriceCannotBeLessThanLTP,
                                            FindChildElement("TxtTrailingPrice"));
                                }
                            }

                            break;
                    }

                    // GTD validity is tested after the side checks, so a side error is reported
                    // first.
                    if (CurrentOrder.Validity == OrderValidity.GTD)
                    {
                        return Tuple.Create(false, CNCMessages.TSL_ValidityCannotbeGTD, (UIElement)cu);
                    }
                }

                // Non-bracket, non-cover orders reach here directly, as do TSL orders and
                // delegated bracket or cover orders that passed. A failed trigger-type check
                // returns no message.
                if (!IsTriggerTypeValid())
                    return Tuple.Create(false, (string)null, (UIElement)null);

                return Tuple.Create(true, (string)null, (UIElement)null);
            }
            catch (Exception ex)
            {
                // The exception message and stack trace are written to the log before the failure
                // tuple is returned.
                GeneralEvents.Reference.RaiseLogWriteText("Error occured in function Validate",
                    ex.Message + Environment.NewLine + ex.StackTrace);
                // The failure carries no message and no element, so the caller has nothing to show
                // or focus.
                return Tuple.Create(false, default(string), default(UIElement));
            }
        }
    }
}
