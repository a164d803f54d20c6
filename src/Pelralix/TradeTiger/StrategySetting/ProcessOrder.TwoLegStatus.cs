/*
 * Applies order-status updates to a two-leg strategy. Each method receives the updated order, its
 * key into dg and the strategy key into df and dh. It folds the fill into the strategy's running
 * prices and quantities, adjusts counters on the EntryFilterStatusVO taken from dh, and may place,
 * modify or cancel follow-up orders through the gateway. New orders are added to dg and
 * dicSheruIDvsUserID before their gateway request is sent, and a non-empty response goes to
 * HandleGatewayResponse. Once EntryPendingCount and ExitPendingCount are both zero, entry and exit
 * state are reset to 0 and dq is called. Exceptions are only logged, so changes made before a
 * failure stay applied.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using System;
using System.Linq;
using System.Reflection;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        #region Order 2 Leg

        /// <summary>
        /// Handles an entry fill: it merges the fill into the strategy's average price and executed
        /// quantity, and places a fresh entry order for the unexecuted rest while fewer than three
        /// entry orders have been placed.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseA(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                // The weighted average is computed only when the combined quantity is positive,
                // which avoids dividing by zero. For example, 10 executed at 100 plus a new fill
                // of 5 at 106 gives (530 + 1000) / 15 = 102.
                if (Convert.ToDouble(dg[key].FilledQuantity) + df[tradingStrategyKey].ExecutedQuantity > 0)
                {
                    averagePrice = (dg[key].TradePrice * dg[key].FilledQuantity + df[tradingStrategyKey].AveragePrice *
                        df[tradingStrategyKey].ExecutedQuantity) / (Convert.ToDouble(dg[key].FilledQuantity) + df[tradingStrategyKey].ExecutedQuantity);
                    df[tradingStrategyKey].AveragePrice = averagePrice;
                }
                // The pending quantity shrinks by the quantity just filled on the dg entry for
                // this key.
                order.PendingQuantity -= dg[key].FilledQuantity;
                // ExecutedQuantity must grow only after the average is computed, because the
                // average weights the old price by the old executed quantity; swapping the order
                // would count this fill twice.
                df[tradingStrategyKey].ExecutedQuantity = df[tradingStrategyKey].ExecutedQuantity + dg[key].FilledQuantity;
                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                // EntryActiveCount and EntryOkCount both grow by the filled quantity of this
                // update.
                entryFilterStatusVO.EntryActiveCount = entryFilterStatusVO.EntryActiveCount + dg[key].FilledQuantity;
                entryFilterStatusVO.EntryOkCount = entryFilterStatusVO.EntryOkCount + dg[key].FilledQuantity;
                // EntryPendingQuantity drops by the order's remaining quantity, not by its filled
                // quantity.
                entryFilterStatusVO.EntryPendingQuantity = entryFilterStatusVO.EntryPendingQuantity - dg[key].RemainingQuantity;
                // Re-entry needs both unexecuted quantity and fewer than three entry orders. For
                // example, TotalQuantity 100 with 60 executed leaves 40, which qualifies while
                // EntryOrderCount is 0, 1 or 2.
                int exitpendingQuantity = df[tradingStrategyKey].TotalQuantity - df[tradingStrategyKey].ExecutedQuantity;
                if (exitpendingQuantity > 0 && entryFilterStatusVO.EntryOrderCount < 3)
                {
                    // The new order copies the strategy settings from df and gets a fresh id from
                    // GetUnique. Its quantity is then reduced by what is already executed, so a
                    // copied Quantity of 100 with 60 executed asks for 40.
                    OrderVO newOrder = new OrderVO(df[tradingStrategyKey]);
                    newOrder.OrderId = GetUnique();
                    newOrder.Quantity = newOrder.Quantity - df[tradingStrategyKey].ExecutedQuantity;
                    // Commodity and currency orders trigger one Tick, counted in hundredths,
                    // beyond the best price. For example, a buy with best buy price 72.50 and Tick
                    // 1 gives (7250 + 1) / 100 = 72.51. Every other exchange gets a trigger price
                    // of 0.
                    if (newOrder.Exchange == InstrumentDetails.Commodities || newOrder.Exchange == InstrumentDetails.Currency)
                    {
                        if (newOrder.BuySell == 1)
                        {
                            newOrder.TriigerPrice = (float)(MarketDepthManager.Instance.dicTokenVsDepth[newOrder.ExchangeToken].BestBuyPrice * 100f + newOrder.Tick) / 100f;
                        }
                        else if (newOrder.BuySell == 2)
                        {
                            newOrder.TriigerPrice = (float)(MarketDepthManager.Instance.dicTokenVsDepth[newOrder.ExchangeToken].BestSellPrice * 100f - newOrder.Tick) / 100f;
                        }
                    }
                    else
                    {
                        newOrder.TriigerPrice = 0;
                    }

                    // Quantity was already reduced by ExecutedQuantity above, so PendingQuantity
                    // is the same as Quantity here.
                    newOrder.PendingQuantity = newOrder.Quantity;
                    // The reference "K2LPC" and ExitOrderType 213 mark this as a re-entry order,
                    // and the log line below tags it PO_213.
                    newOrder.Reference = "K2LPC";
                    newOrder.ExitOrderType = 213;
                    // The counters include the new order before its request is sent, so any
                    // response handled below already sees them.
                    entryFilterStatusVO.EntryOrderCount = entryFilterStatusVO.EntryOrderCount + 1;
                    entryFilterStatusVO.EntryPendingQuantity += newOrder.Quantity;
                    entryFilterStatusVO.EntryPendingCount = entryFilterStatusVO.EntryPendingCount + 1;
                    // The order is registered in dg and dicSheruIDvsUserID under its new id before
                    // the gateway request, which lets later status updates for that id be found.
                    dg.Add(newOrder.OrderId, newOrder);
                    dicSheruIDvsUserID.Add(newOrder.OrderId, tradingStrategyKey);
                    OrderInfo orderInfo = new OrderInfo();
                    // Entry orders are built with CreateOrderInfo mode 1; exit orders elsewhere in
                    // this class use mode 2.
                    orderInfo = CreateOrderInfo(newOrder, 1);
                    string newOrderResponse = CreateNewGatewayRequest(orderInfo);
                    int subscriptionKey = newOrder.SubscriptionKey;
                    LogMessage(string.Concat("PO_213 Lvl3SubscriptionKey-", subscriptionKey.ToString(), ", OrderId-", newOrder.OrderId.ToString()));
                    SaveToOrderSettingFile(newOrder);
                    // An empty or null gateway response is ignored.
                    if (!string.IsNullOrEmpty(newOrderResponse))
                        HandleGatewayResponse(newOrderResponse);
                }

                // This update's pending slot is released after any re-entry added its own.
                // Starting from 1, a re-entry makes it 2 and this makes it 1 again, so the reset
                // below does not fire.
                entryFilterStatusVO.EntryPendingCount--;

                LogMessage("Process2LegOrderStatusInfoCaseA");

                // Only when no entry or exit update is outstanding is the strategy returned to
                // state 0 and passed to dq with 2.
                if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                {
                    LogMessage("EntryPendingCount 0");
                    df[tradingStrategyKey].SetEntryState(0);
                    df[tradingStrategyKey].SetExitState(0);
                    dq(df[tradingStrategyKey], 2);
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles an exit fill. It merges the fill into the exit average price and closed
        /// quantity, then resizes the exit through TryModifyOrder, or through UpdateOrderSpread
        /// when the modify fails, whenever the expected and active exit counts differ.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseB(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                // Uses the same weighted-average rule as the entry side, applied to
                // ExitTradePrice, ExitFilledQuantity and ClosedQuantity. For example, 20 closed at
                // 50 plus 10 filled at 53 gives 51.
                if (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity > 0)
                {
                    averagePrice = (dg[key].ExitTradePrice * dg[key].ExitFilledQuantity + df[tradingStrategyKey].ExitAveragePrice *
                        df[tradingStrategyKey].ClosedQuantity) / (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity);
                    df[tradingStrategyKey].ExitAveragePrice = averagePrice;
                }
                // ClosedQuantity grows only after the average is computed, because the average
                // uses the old value as its weight.
                df[tradingStrategyKey].ClosedQuantity = df[tradingStrategyKey].ClosedQuantity + dg[key].ExitFilledQuantity;
                order.ExitPendingQuantity -= dg[key].ExitFilledQuantity;
                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                entryFilterStatusVO.ExitActiveCount = entryFilterStatusVO.ExitActiveCount + dg[key].ExitFilledQuantity;

                // The strategy's pending quantity is read once here and passed unchanged to
                // UpdateOrderSpread.
                int pendingQuantity = df[tradingStrategyKey].PendingQuantity;
                // The gap between ExitOkCount and ExitActiveCount is the quantity to re-work. For
                // example, ExitOkCount 50 and ExitActiveCount 30 gives 20.
                if (entryFilterStatusVO.ExitOkCount != entryFilterStatusVO.ExitActiveCount)
                {
                    bool isModify = TryModifyOrder(order, tradingStrategyKey, entryFilterStatusVO.ExitOkCount - entryFilterStatusVO.ExitActiveCount);
                    if (!isModify)
                        UpdateOrderSpread(order, tradingStrategyKey, entryFilterStatusVO.ExitOkCount - entryFilterStatusVO.ExitActiveCount, pendingQuantity);
                }

                // The exit pending slot is released whether or not a modify was attempted.
                entryFilterStatusVO.ExitPendingCount--;
                LogMessage("Process2LegOrderStatusInfoCaseB");
                // When both pending counters are zero, entry and exit state return to 0 and dq is
                // called with 2.
                if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                {
                    LogMessage("EntryPendingCount > 0");
                    df[tradingStrategyKey].SetEntryState(0);
                    df[tradingStrategyKey].SetExitState(0);
                    dq(df[tradingStrategyKey], 2);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles an exit fill in the same way as case B, but also tracks ExitFilledCount and
        /// ExitPendingQuantity. It re-works only the exit's remaining quantity, and only when some
        /// remains.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseC(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                if (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity > 0)
                {
                    averagePrice = (dg[key].ExitTradePrice * dg[key].ExitFilledQuantity + df[tradingStrategyKey].ExitAveragePrice *
                        df[tradingStrategyKey].ClosedQuantity) / (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity);
                    df[tradingStrategyKey].ExitAveragePrice = averagePrice;
                }
                df[tradingStrategyKey].ClosedQuantity = df[tradingStrategyKey].ClosedQuantity + dg[key].ExitFilledQuantity;
                order.ExitPendingQuantity -= dg[key].ExitFilledQuantity;
                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                entryFilterStatusVO.ExitActiveCount = entryFilterStatusVO.ExitActiveCount + dg[key].ExitFilledQuantity;
                entryFilterStatusVO.ExitFilledCount = entryFilterStatusVO.ExitFilledCount + dg[key].ExitFilledQuantity;
                // ExitPendingQuantity drops by the remaining quantity of the dg entry, not by its
                // filled quantity.
                entryFilterStatusVO.ExitPendingQuantity = entryFilterStatusVO.ExitPendingQuantity - dg[key].ExitRemainingQuantity;
                int pendingQuantity = df[tradingStrategyKey].PendingQuantity;
                // When nothing remains on the exit, no modify or spread update is attempted.
                if (dg[key].ExitRemainingQuantity > 0)
                {
                    // While ExitModifyCount is below the strategy's pending quantity, a modify is
                    // tried first and UpdateOrderSpread is the fallback; from that limit on,
                    // UpdateOrderSpread is used directly.
                    if (entryFilterStatusVO.ExitModifyCount < pendingQuantity)
                    {
                        bool isModify = TryModifyOrder(order, tradingStrategyKey, dg[key].ExitRemainingQuantity);
                        if (!isModify)
                            UpdateOrderSpread(order, tradingStrategyKey, dg[key].ExitRemainingQuantity, pendingQuantity);
                    }
                    else
                    {
                        UpdateOrderSpread(order, tradingStrategyKey, dg[key].ExitRemainingQuantity, pendingQuantity);
                    }
                }

                // The slot is released after any re-work, then the joint zero check decides the
                // reset.
                entryFilterStatusVO.ExitPendingCount--;
                LogMessage("Process2LegOrderStatusInfoCaseC");

                if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                {
                    LogMessage("Process2LegOrderStatusInfoCaseC completed");
                    df[tradingStrategyKey].SetEntryState(0);
                    df[tradingStrategyKey].SetExitState(0);
                    dq(df[tradingStrategyKey], 2);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles an exit fill like case C, except that any remaining quantity always goes
        /// straight to UpdateOrderSpread without a modify attempt.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseD(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                if (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity > 0)
                {
                    averagePrice = (dg[key].ExitTradePrice * dg[key].ExitFilledQuantity + df[tradingStrategyKey].ExitAveragePrice *
                        df[tradingStrategyKey].ClosedQuantity) / (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity);
                    df[tradingStrategyKey].ExitAveragePrice = averagePrice;
                }
                df[tradingStrategyKey].ClosedQuantity = df[tradingStrategyKey].ClosedQuantity + dg[key].ExitFilledQuantity;
                order.ExitPendingQuantity -= dg[key].ExitFilledQuantity;
                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                entryFilterStatusVO.ExitActiveCount = entryFilterStatusVO.ExitActiveCount + dg[key].ExitFilledQuantity;
                entryFilterStatusVO.ExitFilledCount = entryFilterStatusVO.ExitFilledCount + dg[key].ExitFilledQuantity;
                // As in case C, pending exit quantity is reduced by the remaining quantity, while
                // the filled quantity feeds the active and filled counts.
                entryFilterStatusVO.ExitPendingQuantity = entryFilterStatusVO.ExitPendingQuantity - dg[key].ExitRemainingQuantity;
                int pendingQuantity = df[tradingStrategyKey].PendingQuantity;
                // Nothing is re-worked when the exit has no remaining quantity.
                if (dg[key].ExitRemainingQuantity > 0)
                {
                    UpdateOrderSpread(order, tradingStrategyKey, dg[key].ExitRemainingQuantity, pendingQuantity);
                }

                // The exit pending slot is released, and the reset below fires only if no entry
                // update is outstanding either.
                entryFilterStatusVO.ExitPendingCount--;
                LogMessage("==========Process2LegOrderStatusInfoCaseD");
                if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                {
                    LogMessage("==========EntryPendingCount 0");
                    df[tradingStrategyKey].SetEntryState(0);
                    df[tradingStrategyKey].SetExitState(0);
                    dq(df[tradingStrategyKey], 2);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles a hedge fill. It updates hedge counters, the hedge average and Pnl from the
        /// incoming order, and, while quantity remains, chooses one of three follow-ups: a counter
        /// hedge when market depth allows, an exit plus re-entry when the fill percentage is high
        /// enough, or a modify or cancel of the rest.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseE(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                // The hedge counters here come from the incoming order, whereas case F reads them
                // from the dg entry for the key.
                entryFilterStatusVO.HedgeActiveCount = entryFilterStatusVO.HedgeActiveCount + order.FilledQuantity;
                entryFilterStatusVO.HedgeOkCount = entryFilterStatusVO.HedgeOkCount + order.FilledQuantity;
                entryFilterStatusVO.HedgePendingQuantity = entryFilterStatusVO.HedgePendingQuantity - order.RemainingQuantity;
                int pendingQuantity;
                if (Convert.ToDouble(order.FilledQuantity) > 0)
                {
                    averagePrice = order.TradePrice * order.FilledQuantity / Convert.ToDouble(order.FilledQuantity);
                    // HedgeAveragePrice takes the new price when it is still 0; otherwise it
                    // becomes the plain mean of the stored and new values, so 100 stored and 104
                    // new gives 102.
                    df[tradingStrategyKey].HedgeAveragePrice = df[tradingStrategyKey].HedgeAveragePrice == 0 ? averagePrice : (df[tradingStrategyKey].HedgeAveragePrice + averagePrice) / 2;
                    order.PendingQuantity -= order.FilledQuantity;
                    // ExecutedQuantity is reduced by the hedge fill, so it shrinks as hedges fill.
                    df[tradingStrategyKey].ExecutedQuantity = df[tradingStrategyKey].ExecutedQuantity - order.FilledQuantity;
                    // Pnl adds the price move against the entry average times the hedge fill. For
                    // a buy strategy with average 100, a trade at 103 and 10 filled, that is +30.
                    // The sell branch reverses the subtraction.
                    if (df[tradingStrategyKey].BuySell == 1)
                    {
                        double priceDifference = order.TradePrice - df[tradingStrategyKey].AveragePrice;
                        double profit = priceDifference * order.FilledQuantity;
                        df[tradingStrategyKey].Pnl = df[tradingStrategyKey].Pnl + profit;
                    }
                    else if (df[tradingStrategyKey].BuySell == 2)
                    {
                        double priceDifference = df[tradingStrategyKey].AveragePrice - order.TradePrice;
                        double profit = priceDifference * order.FilledQuantity;
                        df[tradingStrategyKey].Pnl = df[tradingStrategyKey].Pnl + profit;
                    }
                }
                // The strategy's pending quantity is read here but is not used further in this
                // method.
                pendingQuantity = df[tradingStrategyKey].PendingQuantity;
                // Follow-up orders, the pending-slot release and the reset all happen only when
                // the order still has remaining quantity.
                if (order.RemainingQuantity > 0)
                {
                    double minFillPercentage = df[tradingStrategyKey].MinFillPercentage;
                    int totalQuantity = df[tradingStrategyKey].TotalQuantity;
                    // The percentage uses integer arithmetic and truncates, so 35 filled of 120
                    // total gives 29. A TotalQuantity of 0 makes this division throw, which the
                    // catch below logs.
                    int fillPercentage = order.FilledQuantity * 100 / totalQuantity;
                    DepthVO depth = MarketDepthManager.Instance.dicTokenVsDepth[order.ExchangeToken];
                    bool isHedgePlaced = false;
                    int subscriptionKey;
                    // With UseDepthCheck off, this block is skipped and isHedgePlaced stays false.
                    if (df[tradingStrategyKey].UseDepthCheck)
                    {
                        if (order.BuySell == 1)
                        {
                            // For a buy, a sell hedge is placed when the best sell price exceeds
                            // the trade price by at least Spread and the best sell quantity covers
                            // the fill. For example, trade 100, best sell 102.5 and Spread 2
                            // qualify.
                            if (depth.BestSellPrice - order.TradePrice >= order.Spread && !(depth.BestSellQuantity < order.FilledQuantity))
                            {
                                OrderVO hedgeOrder = new OrderVO(df[tradingStrategyKey]);
                                hedgeOrder.OrderId = GetUnique();
                                hedgeOrder.BuySell = 2;
                                hedgeOrder.Quantity = dg[key].FilledQuantity;
                                // The trigger sits one TickSize below the best sell price.
                                hedgeOrder.TriigerPrice = (float)depth.BestSellPrice - hedgeOrder.TickSize;
                                hedgeOrder.Reference = OrderReference.TwoLegHedge;
                                hedgeOrder.ExitOrderType = 217;
                                hedgeOrder.PendingQuantity = dg[key].FilledQuantity;
                                // Entry state is set to 1 and EntryPendingCount grows, so the
                                // hedge's own status update keeps the strategy from resetting.
                                df[tradingStrategyKey].SetEntryState(1);
                                entryFilterStatusVO.HedgePendingQuantity += dg[key].FilledQuantity;
                                entryFilterStatusVO.HedgeOrderCount = entryFilterStatusVO.HedgeOrderCount + 1;
                                entryFilterStatusVO.EntryPendingCount = entryFilterStatusVO.EntryPendingCount + 1;
                                dg.Add(hedgeOrder.OrderId, hedgeOrder);
                                dicSheruIDvsUserID.Add(hedgeOrder.OrderId, tradingStrategyKey);
                                OrderInfo orderInfo = new OrderInfo();
                                orderInfo = CreateOrderInfo(hedgeOrder, 1);
                                string newOrderResponse = CreateNewGatewayRequest(orderInfo);
                                subscriptionKey = hedgeOrder.SubscriptionKey;
                                LogMessage(string.Concat("PO_217 Lvl3SubscriptionKey-", subscriptionKey.ToString(), ", OrderId-", hedgeOrder.OrderId.ToString()));
                                SaveToOrderSettingFile(hedgeOrder);
                                if (!string.IsNullOrEmpty(newOrderResponse))
                                    HandleGatewayResponse(newOrderResponse);
                                isHedgePlaced = true;
                            }
                        }
                        else
                        {
                            // For a sell, the mirror test applies: the trade price must exceed the
                            // best buy price by at least Spread, and the best buy quantity must
                            // cover the fill.
                            if (order.TradePrice - depth.BestBuyPrice >= order.Spread && !(depth.BestBuyQuantity < order.FilledQuantity))
                            {
                                OrderVO hedgeOrder = new OrderVO(df[tradingStrategyKey]);
                                hedgeOrder.OrderId = GetUnique();
                                hedgeOrder.BuySell = 1;
                                hedgeOrder.Quantity = dg[key].FilledQuantity;
                                // The trigger sits one TickSize above the best buy price.
                                hedgeOrder.TriigerPrice = (float)depth.BestBuyPrice + hedgeOrder.TickSize;
                                hedgeOrder.Reference = OrderReference.TwoLegHedge;
                                hedgeOrder.ExitOrderType = 217;
                                hedgeOrder.PendingQuantity = dg[key].FilledQuantity;
                                df[tradingStrategyKey].SetEntryState(1);
                                entryFilterStatusVO.HedgePendingQuantity += dg[key].FilledQuantity;
                                entryFilterStatusVO.HedgeOrderCount = entryFilterStatusVO.HedgeOrderCount + 1;
                                entryFilterStatusVO.EntryPendingCount = entryFilterStatusVO.EntryPendingCount + 1;
                                dg.Add(hedgeOrder.OrderId, hedgeOrder);
                                dicSheruIDvsUserID.Add(hedgeOrder.OrderId, tradingStrategyKey);
                                OrderInfo orderInfo = new OrderInfo();
                                orderInfo = CreateOrderInfo(hedgeOrder, 1);
                                string newOrderResponse = CreateNewGatewayRequest(orderInfo);
                                subscriptionKey = hedgeOrder.SubscriptionKey;
                                LogMessage(string.Concat("PO_217 Lvl3SubscriptionKey-", subscriptionKey.ToString(), ", OrderId-", hedgeOrder.OrderId.ToString()));
                                SaveToOrderSettingFile(hedgeOrder);
                                if (!string.IsNullOrEmpty(newOrderResponse))
                                    HandleGatewayResponse(newOrderResponse);
                                isHedgePlaced = true;
                            }
                        }
                    }
                    // When a hedge was placed, neither the exit nor the modify/cancel path below
                    // runs.
                    if (!isHedgePlaced)
                    {
                        // At or above MinFillPercentage, an exit order is placed, followed by a
                        // re-entry for any unfilled part.
                        if (fillPercentage >= minFillPercentage)
                        {
                            OrderVO exitOrder = new OrderVO(df[tradingStrategyKey]);
                            exitOrder.OrderId = GetUnique();
                            // The exit price is the limit price moved by ProfitMargin in the exit
                            // direction. For example, LimitPrice 100, ProfitMargin 2 and
                            // ExitBuySell 1 give 102; any other value gives 98.
                            if (exitOrder.ExitBuySell == 1)
                                exitOrder.ExitPrice = exitOrder.LimitPrice + exitOrder.ProfitMargin;
                            else
                                exitOrder.ExitPrice = exitOrder.LimitPrice - exitOrder.ProfitMargin;
                            exitOrder.Reference = OrderReference.TwoLegExit;
                            exitOrder.ExitPendingQuantity = exitOrder.ExitQuantity;
                            exitOrder.ExitOrderType = 214;
                            df[tradingStrategyKey].SetEntryState(1);
                            df[tradingStrategyKey].SetExitState(1);
                            // ExitOkCount is overwritten, not added to. Case B later compares it
                            // with ExitActiveCount to decide how much exit quantity to re-work.
                            entryFilterStatusVO.ExitOkCount = exitOrder.ExitQuantity;
                            entryFilterStatusVO.ExitPendingCount++;
                            dg.Add(exitOrder.OrderId, exitOrder);
                            dicSheruIDvsUserID.Add(exitOrder.OrderId, tradingStrategyKey);
                            OrderInfo exitOrderInfo = new OrderInfo();
                            // Exit orders use CreateOrderInfo mode 2.
                            exitOrderInfo = CreateOrderInfo(exitOrder, 2);
                            string exitOrderResponse = CreateNewGatewayRequest(exitOrderInfo);
                            subscriptionKey = exitOrder.SubscriptionKey;
                            LogMessage(string.Concat("PO_214 Lvl3SubscriptionKey-", subscriptionKey.ToString(), ", OrderId-", exitOrder.OrderId.ToString()));
                            SaveToOrderSettingFile(exitOrder);
                            if (!string.IsNullOrEmpty(exitOrderResponse))
                                HandleGatewayResponse(exitOrderResponse);
                            // The re-entry runs only when the incoming order was not fully filled,
                            // and its trigger uses the depth snapshot read above.
                            if (order.FilledQuantity < order.Quantity)
                            {
                                OrderVO entryOrder = new OrderVO(df[tradingStrategyKey]);
                                entryOrder.OrderId = GetUnique();
                                entryOrder.Quantity = entryOrder.Quantity - entryOrder.FilledQuantity;
                                if (entryOrder.Exchange == InstrumentDetails.Commodities || entryOrder.Exchange == InstrumentDetails.Currency)
                                {
                                    if (entryOrder.BuySell == 1)
                                        entryOrder.TriigerPrice = (float)(depth.BestBuyPrice * 100f + entryOrder.Tick) / 100f;
                                    else if (entryOrder.BuySell == 2)
                                        entryOrder.TriigerPrice = (float)(depth.BestSellPrice * 100f - entryOrder.Tick) / 100f;
                                }
                                else
                                {
                                    entryOrder.TriigerPrice = 0;
                                }
                                entryOrder.PendingQuantity = entryOrder.Quantity;
                                // The order is tagged like case A's re-entry, with "K2LPC" and
                                // type 213, and the counters grow before it is sent.
                                entryOrder.Reference = "K2LPC";
                                entryOrder.ExitOrderType = 213;
                                entryFilterStatusVO.EntryOrderCount = entryFilterStatusVO.EntryOrderCount + 1;
                                entryFilterStatusVO.EntryPendingQuantity += entryOrder.Quantity;
                                entryFilterStatusVO.EntryPendingCount = entryFilterStatusVO.EntryPendingCount + 1;
                                dg.Add(entryOrder.OrderId, entryOrder);
                                dicSheruIDvsUserID.Add(entryOrder.OrderId, tradingStrategyKey);
                                OrderInfo entryOrderInfo = new OrderInfo();
                                entryOrderInfo = CreateOrderInfo(entryOrder, 1);
                                string entryOrderResponse = CreateNewGatewayRequest(entryOrderInfo);
                                subscriptionKey = entryOrder.SubscriptionKey;
                                LogMessage(string.Concat("PO_213 Lvl3SubscriptionKey-", subscriptionKey.ToString(), ", OrderId-", entryOrder.OrderId.ToString()));
                                SaveToOrderSettingFile(entryOrder);
                                if (!string.IsNullOrEmpty(entryOrderResponse))
                                    HandleGatewayResponse(entryOrderResponse);
                            }
                        }
                        else if (order.FilledQuantity > 0 && fillPercentage < minFillPercentage)
                        {
                            bool modifier = false;
                            modifier = TryModifyPendingOrder(order, tradingStrategyKey, order.Quantity - order.FilledQuantity);
                            if (!modifier)
                            {
                                CancelOrder(order, tradingStrategyKey, order.RemainingQuantity);
                            }
                        }
                    }
                    // The pending slot is released only inside the remaining-quantity branch. A
                    // fully filled hedge therefore leaves EntryPendingCount unchanged here.
                    entryFilterStatusVO.EntryPendingCount--;
                    LogMessage("==========Process2LegOrderStatusInfoCaseD");
                    // When both counters are zero, entry and exit state return to 0 and dq is
                    // called with 2.
                    if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                    {
                        LogMessage("==========EntryPendingCount 0");
                        df[tradingStrategyKey].SetEntryState(0);
                        df[tradingStrategyKey].SetExitState(0);
                        dq(df[tradingStrategyKey], 2);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles a hedge fill whose counters and average come from the dg entry for the key,
        /// while Pnl and quantities come from the incoming order. Any remaining quantity is
        /// cancelled while fewer than three entry orders exist.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseF(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                entryFilterStatusVO.HedgeActiveCount = entryFilterStatusVO.HedgeActiveCount + dg[key].FilledQuantity;
                entryFilterStatusVO.HedgeOkCount = entryFilterStatusVO.HedgeOkCount + dg[key].FilledQuantity;
                entryFilterStatusVO.HedgePendingQuantity = entryFilterStatusVO.HedgePendingQuantity - dg[key].RemainingQuantity;
                // The block is gated on the incoming order's fill but computes the average from
                // the dg entry.
                if (Convert.ToDouble(order.FilledQuantity) > 0)
                {
                    averagePrice = dg[key].TradePrice * dg[key].FilledQuantity / Convert.ToDouble(dg[key].FilledQuantity);
                    // HedgeAveragePrice follows the same rule as case E: the first value is taken
                    // as is, and later ones are averaged pairwise with the stored value.
                    df[tradingStrategyKey].HedgeAveragePrice = df[tradingStrategyKey].HedgeAveragePrice == 0 ? averagePrice : (df[tradingStrategyKey].HedgeAveragePrice + averagePrice) / 2;
                    order.PendingQuantity -= order.FilledQuantity;
                    df[tradingStrategyKey].ExecutedQuantity = df[tradingStrategyKey].ExecutedQuantity - order.FilledQuantity;
                    // Pnl uses the same sign convention as case E: trade minus entry average for a
                    // buy strategy, entry average minus trade for a sell.
                    if (df[tradingStrategyKey].BuySell == 1)
                    {
                        double priceDifference = order.TradePrice - df[tradingStrategyKey].AveragePrice;
                        double profit = priceDifference * order.FilledQuantity;
                        df[tradingStrategyKey].Pnl = df[tradingStrategyKey].Pnl + profit;
                    }
                    else if (df[tradingStrategyKey].BuySell == 2)
                    {
                        double priceDifference = df[tradingStrategyKey].AveragePrice - order.TradePrice;
                        double profit = priceDifference * order.FilledQuantity;
                        df[tradingStrategyKey].Pnl = df[tradingStrategyKey].Pnl + profit;
                    }
                }
                // The unfilled rest is cancelled only while EntryOrderCount is below three;
                // otherwise it is left as it is.
                if (order.RemainingQuantity > 0 && entryFilterStatusVO.EntryOrderCount < 3)
                {
                    CancelOrder(order, tradingStrategyKey, order.RemainingQuantity);
                }
                // The entry slot is released unconditionally, unlike case E.
                entryFilterStatusVO.EntryPendingCount--;
                LogMessage("Process2LegOrderStatusInfoCaseF");
                if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                {
                    LogMessage("Process2LegOrderStatusInfoCaseF completed");
                    df[tradingStrategyKey].SetEntryState(0);
                    df[tradingStrategyKey].SetExitState(0);
                    dq(df[tradingStrategyKey], 2);
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles an entry fill that only updates the average price, the executed quantity and
        /// EntryOkCount. It places no new orders and calls dq with 4 instead of 2 when nothing is
        /// pending.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseI(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                if (Convert.ToDouble(dg[key].FilledQuantity) + df[tradingStrategyKey].ExecutedQuantity > 0)
                {
                    // This is the weighted average used in case A; for example, 10 at 100 plus 10
                    // at 110 gives 105.
                    averagePrice = (dg[key].TradePrice * dg[key].FilledQuantity + df[tradingStrategyKey].AveragePrice *
                        df[tradingStrategyKey].ExecutedQuantity) / (Convert.ToDouble(dg[key].FilledQuantity) + df[tradingStrategyKey].ExecutedQuantity);
                    df[tradingStrategyKey].AveragePrice = averagePrice;
                }
                df[tradingStrategyKey].ExecutedQuantity = df[tradingStrategyKey].ExecutedQuantity + dg[key].FilledQuantity;

                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                // EntryOkCount is set to this fill alone, not added to, unlike case A.
                entryFilterStatusVO.EntryOkCount = dg[key].FilledQuantity;
                // The decrement happens before the lock, so the lock on the status object covers
                // only the zero check and the reset.
                entryFilterStatusVO.EntryPendingCount--;
                lock (entryFilterStatusVO)
                {
                    if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                    {
                        df[tradingStrategyKey].SetEntryState(0);
                        df[tradingStrategyKey].SetExitState(0);
                        // Mode 4 is passed to dq here and in case J, while the other cases pass 2.
                        dq(df[tradingStrategyKey], 4);
                    }
                }

            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles an exit fill that only updates the exit average, the closed quantity and
        /// ExitActiveCount. It re-works nothing and calls dq with 4 once both pending counters are
        /// zero.
        /// </summary>
        private void Process2LegOrderStatusInfoCaseJ(OrderVO order, int key, int tradingStrategyKey)
        {
            try
            {
                double averagePrice = 0;
                if (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity > 0)
                {
                    // The exit average is weighted by ClosedQuantity before ClosedQuantity grows,
                    // as in case B.
                    averagePrice = (dg[key].ExitTradePrice * dg[key].ExitFilledQuantity + df[tradingStrategyKey].ExitAveragePrice *
                        df[tradingStrategyKey].ClosedQuantity) / (Convert.ToDouble(dg[key].ExitFilledQuantity) + df[tradingStrategyKey].ClosedQuantity);
                    df[tradingStrategyKey].ExitAveragePrice = averagePrice;
                }
                df[tradingStrategyKey].ClosedQuantity = df[tradingStrategyKey].ClosedQuantity + dg[key].ExitFilledQuantity;

                EntryFilterStatusVO entryFilterStatusVO = dh[tradingStrategyKey];
                entryFilterStatusVO.ExitActiveCount = entryFilterStatusVO.ExitActiveCount + dg[key].ExitFilledQuantity;
                // As in case I, the decrement happens outside the lock and only the zero check and
                // reset are locked.
                entryFilterStatusVO.ExitPendingCount--;
                lock (entryFilterStatusVO)
                {
                    if (entryFilterStatusVO.EntryPendingCount == 0 && entryFilterStatusVO.ExitPendingCount == 0)
                    {
                        df[tradingStrategyKey].SetEntryState(0);
                        df[tradingStrategyKey].SetExitState(0);
                        dq(df[tradingStrategyKey], 4);
                    }
                }
            }
            catch (Exception ex)
            {
                LogHelper.LogError(LogHelper.GetLogger(), MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        #endregion
    }
}
