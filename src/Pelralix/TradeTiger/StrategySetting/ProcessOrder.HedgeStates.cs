/*
 * Folds each trade fill into the running average price and filled quantity of the entry leg it
 * belongs to. Once a leg's fills reach its order quantity minus its pending quantity, it hands the
 * leg to the follow-up step chosen by the leg's status code. Legs live in dg keyed by leg id, and
 * dicSheruIDvsUserID maps each leg id to the key of its group state in df and dh; every new leg
 * sent here is added to both maps. The follow-up steps shown merge the leg into the group totals,
 * then send an opposite-side leg when the level-5 depth shows enough price gap and size. Failing
 * that, they send a status-214 leg, plus a status-213 leg for any unfilled remainder, once the
 * filled share of the lot reaches LimitCounter, or else replace or modify the resting order. A
 * shared pending counter is then decremented, and when it and the square-off counter are both zero
 * the group's flags are cleared and its status is set to 2.
 */
using System;
using System.Reflection;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class ProcessOrder
    {
        /// <summary>
        /// Applies one fill to the leg it belongs to. The fill's ShreeramID is first mapped to a
        /// leg key, which is used for dg, and the leg key is then mapped to the group key used for
        /// df and dh. Both keys are passed on to the follow-up step.
        /// </summary>
        private void SetGrossMtoM(OrderTrade A_0)
        {
            try
            {
                // A missing key in either dictionary throws KeyNotFoundException. The catch at the
                // end logs it, and the fill changes nothing.
                int num2 = this.dicTTSheruIDvsSheruID2L[A_0.ShreeramID];
                int num = this.dicSheruIDvsUserID[num2];
                EntryIntervalForSimple entryIntervalForSimple = this.dg[num2];
                // These two updates happen for every status, including statuses that no case below
                // handles.
                entryIntervalForSimple.ApproxTradedPrice = A_0.AvgTradedPrice;
                entryIntervalForSimple.OrderCommentForExchange = "";
                double expr_AE = 0.0;
                int expr_B3 = entryIntervalForSimple.Status;
                // Statuses 211–213, 217, 218 and 400 update the Sheru quantity and price fields.
                // Statuses 214–216 and 401 update the Shree fields. Each status has its own
                // follow-up step once the leg is complete.
                switch (expr_B3)
                {
                    case 211:
                        // Volume-weighted average of the fills so far and this fill. Example: 50
                        // filled at 100 plus a fill of 50 at 102 gives (5000 + 5100) / 100 = 101.
                        expr_AE = ((double)entryIntervalForSimple.SheruActualQty * (double)entryIntervalForSimple.SheruApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.SheruActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.SheruApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.SheruActualQty += A_0.TradedQty;
                        // The leg counts as complete when the filled quantity equals the order
                        // quantity less the pending quantity. Example: order 100 with 20 pending
                        // triggers at exactly 80 filled. This is an equality test, so a total that
                        // skips past 80 does not trigger.
                        if (entryIntervalForSimple.SheruActualQty == entryIntervalForSimple.SheruOrderQty - entryIntervalForSimple.SheruPendingQty)
                        {
                            this.EntryHedgeState3(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 212:
                        expr_AE = ((double)entryIntervalForSimple.SheruActualQty * (double)entryIntervalForSimple.SheruApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.SheruActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.SheruApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.SheruActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.SheruActualQty == entryIntervalForSimple.SheruOrderQty - entryIntervalForSimple.SheruPendingQty)
                        {
                            this.EntryHedgeState4(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 213:
                        expr_AE = ((double)entryIntervalForSimple.SheruActualQty * (double)entryIntervalForSimple.SheruApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.SheruActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.SheruApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.SheruActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.SheruActualQty == entryIntervalForSimple.SheruOrderQty - entryIntervalForSimple.SheruPendingQty)
                        {
                            this.EntryHedgeState5(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 214:
                        // The Shree-side statuses use the same average and completion test,
                        // applied to the Shree quantity and price fields.
                        expr_AE = ((double)entryIntervalForSimple.ShreeActualQty * (double)entryIntervalForSimple.ShreeApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.ShreeActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.ShreeApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.ShreeActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.ShreeActualQty == entryIntervalForSimple.ShreeOrderQty - entryIntervalForSimple.ShreePendingQty)
                        {
                            this.EntryHedgeState6(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 215:
                        expr_AE = ((double)entryIntervalForSimple.ShreeActualQty * (double)entryIntervalForSimple.ShreeApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.ShreeActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.ShreeApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.ShreeActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.ShreeActualQty == entryIntervalForSimple.ShreeOrderQty - entryIntervalForSimple.ShreePendingQty)
                        {
                            this.EntryHedgeState7(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 216:
                        expr_AE = ((double)entryIntervalForSimple.ShreeActualQty * (double)entryIntervalForSimple.ShreeApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.ShreeActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.ShreeApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.ShreeActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.ShreeActualQty == entryIntervalForSimple.ShreeOrderQty - entryIntervalForSimple.ShreePendingQty)
                        {
                            this.EntryHedgeState8(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 217:
                        expr_AE = ((double)entryIntervalForSimple.SheruActualQty * (double)entryIntervalForSimple.SheruApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.SheruActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.SheruApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.SheruActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.SheruActualQty == entryIntervalForSimple.SheruOrderQty - entryIntervalForSimple.SheruPendingQty)
                        {
                            this.EntryHedgeState9(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 218:
                        expr_AE = ((double)entryIntervalForSimple.SheruActualQty * (double)entryIntervalForSimple.SheruApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.SheruActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.SheruApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.SheruActualQty += A_0.TradedQty;
                        if (entryIntervalForSimple.SheruActualQty == entryIntervalForSimple.SheruOrderQty - entryIntervalForSimple.SheruPendingQty)
                        {
                            this.EntryHedgeState10(entryIntervalForSimple, num2, num);
                        }
                        break;
                    case 400:
                        expr_AE = ((double)entryIntervalForSimple.SheruActualQty * (double)entryIntervalForSimple.SheruApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.SheruActualQty + (double)A_0.TradedQty);
                        entryIntervalForSimple.SheruApproxEntryPrice = expr_AE;
                        entryIntervalForSimple.SheruActualQty += A_0.TradedQty;
                        // This subtracts only this fill's quantity from SheruOpenQty, not the
                        // running total.
                        entryIntervalForSimple.SheruOpenQty = entryIntervalForSimple.SheruOpenQty - A_0.TradedQty;
                        if (entryIntervalForSimple.SheruActualQty == entryIntervalForSimple.SheruOrderQty - entryIntervalForSimple.SheruPendingQty)
                        {
                            this.EntryHedgeState11(entryIntervalForSimple, num2, num);
                        }
                        break;
                    default:
                        // Status 401 is reached through default. It mirrors case 400 on the Shree
                        // fields, including the open-quantity reduction.
                        if (expr_B3 == 401)
                        {
                            expr_AE = ((double)entryIntervalForSimple.ShreeActualQty * (double)entryIntervalForSimple.ShreeApproxEntryPrice + (double)A_0.TradedQty * (double)A_0.AvgTradedPrice) / ((double)entryIntervalForSimple.ShreeActualQty + (double)A_0.TradedQty);
                            entryIntervalForSimple.ShreeApproxEntryPrice = expr_AE;
                            entryIntervalForSimple.ShreeActualQty += A_0.TradedQty;
                            entryIntervalForSimple.ShreeOpenQty = entryIntervalForSimple.ShreeOpenQty - A_0.TradedQty;
                            if (entryIntervalForSimple.ShreeActualQty == entryIntervalForSimple.ShreeOrderQty - entryIntervalForSimple.ShreePendingQty)
                            {
                                this.EntryHedgeState12(entryIntervalForSimple, num2, num);
                            }
                        }
                        break;
                }
            }
            catch (Exception exception_A)
            {
                // Every exception in the method ends here and is logged, so the caller never sees
                // a failure.
                LogFile.WriteException(LogFile.GetLogger(), LogFile.GetMethodName(MethodBase.GetCurrentMethod()), exception_A);
            }
        }

        /// <summary>
        /// Follow-up for a completed status-211 leg. A_0 is the leg object, A_1 its key in dg and
        /// A_2 the group key in df and dh. When called from SetGrossMtoM, A_0 and dg[A_1] are the
        /// same object.
        /// </summary>
        private void EntryHedgeState3(EntryIntervalForSimple A_0, int A_1, int A_2)
        {
            try
            {
                double aPr = 0.0;
                // Blends the leg's average into the group average, weighted by quantity. Example:
                // leg 50 at 101 and group 100 at 100 gives (5050 + 10000) / 150 ≈ 100.33. Unlike
                // EntryHedgeState4, this blend has no guard for a zero total.
                aPr = (this.dg[A_1].SheruApproxEntryPrice * (double)this.dg[A_1].SheruActualQty + this.df[A_2].SherukhanApproxEntryPrice * (double)this.df[A_2].SherukhanActualQty) / ((double)this.dg[A_1].SheruActualQty + this.df[A_2].SherukhanActualQty);
                this.df[A_2].PelralixMTMPrice = aPr;
                // The leg's open quantity drops by its full filled quantity, and that quantity is
                // then added to the group's running total.
                A_0.SheruOpenQty = A_0.SheruOpenQty - this.dg[A_1].SheruActualQty;
                this.df[A_2].SherukhanActualQty += this.dg[A_1].SheruActualQty;
                ExitIntervalForSimple expr_FF = this.dh[A_2];
                // In this state the expected quantity is overwritten with the leg's fill.
                // EntryHedgeState4 adds to it instead.
                expr_FF.SherukhanExpectedQty = this.dg[A_1].SheruActualQty;
                double limitCounter = this.df[A_2].LimitCounter;
                int num = (int)this.df[A_2].MarketFeedLot;
                // Filled quantity as an integer percentage of MarketFeedLot. Example: 75 filled
                // with a lot of 150 gives 50. A lot of 0 throws here, and the rest of the method,
                // including the counter decrement below, is skipped.
                int num2 = A_0.SheruActualQty * 100 / num;
                LogFile.WriteLog(this, "ArunTTShreeRaam2L >> SetGrossMtoM CheckEntry");
                // Level-5 depth for the leg's token. A token missing from dicTokenVsDepth throws
                // and is logged by the catch.
                DepthVO dd = ClsMain.getInstance().dicTokenVsDepth[A_0.Sherukhan_L];
                bool flag = false;
                // An opposite-side leg is only attempted while GenrateFreshEntry is set on the
                // group.
                if (this.df[A_2].GenrateFreshEntry)
                {
                    if (A_0.SheruBuySell == 1)
                    {
                        // For a buy leg, this requires the level-5 ask to exceed the entry average
                        // by at least DiffType2 and to show at least the filled size. Example:
                        // entry 100, ask 101.5, DiffType2 1 gives a gap of 1.5, which passes.
                        if (dd.AskRate5 - A_0.SheruApproxEntryPrice >= A_0.DiffType2 && dd.AskDepthQty5 >= A_0.SheruActualQty)
                        {
                            EntryIntervalForSimple order2Leg = new EntryIntervalForSimple(this.df[A_2]);
                            order2Leg.UniqueOrderId = this.OrderId;
                            order2Leg.SheruBuySell = 2;
                            order2Leg.OrderQuantity = this.dg[A_1].SheruActualQty;
                            // The sell is priced one instrument tick below the level-5 ask.
                            // Example: 101.5 − 0.05 = 101.45.
                            order2Leg.FixedLimitPrice = (float)dd.AskRate5 - order2Leg.ShreeInstrumentTickSize;
                            order2Leg.OrderCommentForExchange = "RaamLdr";
                            // Status 217 routes this leg's fills to the Sheru fields and then to
                            // EntryHedgeState9.
                            order2Leg.Status = 217;
                            order2Leg.SheruOpenQty = this.dg[A_1].SheruActualQty;
                            this.df[A_2].GenrateFreshEntry = true;
                            // Each leg sent this way raises MPendingQt1IfAnyNotice. This holds off
                            // the reset at the end of the method until the count falls back to
                            // zero.
                            expr_FF.SheruPendingOrderQunatity += this.dg[A_1].SheruActualQty;
                            expr_FF.RefreshCounter = expr_FF.RefreshCounter + 1;
                            expr_FF.MPendingQt1IfAnyNotice = expr_FF.MPendingQt1IfAnyNotice + 1;
                            // Dictionary.Add throws if the id already exists, so each OrderId must
                            // be new to both maps.
                            this.dg.Add(order2Leg.UniqueOrderId, order2Leg);
                            this.dicSheruIDvsUserID.Add(order2Leg.UniqueOrderId, A_2);
                            OrderInfo order = new OrderInfo();
                            order = this.BuildOrderInfo(order2Leg, 1);
                            string expr_166 = this.SendOrder(order);
                            LogFile.WriteLog(this, expr_166 ?? "");
                            ProcessOrder expr_16E = this;
                            string arg_16C_0 = "ArunTTShreeRaam2L Performing Entry for LegId: ";
                            int uniqueCustomizedOrderID = order2Leg.UniqueCustomizedOrderID;
                            LogFile.WriteLog(expr_16E, arg_16C_0 + uniqueCustomizedOrderID + "SheruTTId: " + order2Leg.UniqueOrderId + "");
                            // Status listeners are notified before any message from SendOrder is
                            // passed to Notify. Empty or null results are not passed on.
                            base.OnStatusChanged(order2Leg);

                            if (!string.IsNullOrEmpty(expr_166))
                            {
                                base.Notify(expr_166);
                            }
                            // Setting the flag skips the limit-counter branch below for this call.
                            flag = true;
                        }
                    }
                    else
                    {
                        // Mirror case for a sell leg: the entry average must exceed the level-5
                        // bid by DiffType2, and the bid must show enough size.
                        if (A_0.SheruApproxEntryPrice - dd.BidRate5 >= A_0.DiffType2 && dd.BidDepthQty5 >= A_0.SheruActualQty)
                        {
                            EntryIntervalForSimple order2Leg2 = new EntryIntervalForSimple(this.df[A_2]);
                            order2Leg2.UniqueOrderId = this.OrderId;
                            order2Leg2.SheruBuySell = 1;
                            order2Leg2.OrderQuantity = this.dg[A_1].SheruActualQty;
                            // The buy is priced one instrument tick above the level-5 bid.
                            order2Leg2.FixedLimitPrice = (float)dd.BidRate5 + order2Leg2.ShreeInstrumentTickSize;
                            order2Leg2.OrderCommentForExchange = "RaamLdr";
                            order2Leg2.Status = 217;
                            order2Leg2.SheruOpenQty = this.dg[A_1].SheruActualQty;
                            this.df[A_2].GenrateFreshEntry = true;
                            expr_FF.SheruPendingOrderQunatity += this.dg[A_1].SheruActualQty;
                            expr_FF.RefreshCounter = expr_FF.RefreshCounter + 1;
                            expr_FF.MPendingQt1IfAnyNotice = expr_FF.MPendingQt1IfAnyNotice + 1;
                            this.dg.Add(order2Leg2.UniqueOrderId, order2Leg2);
                            this.dicSheruIDvsUserID.Add(order2Leg2.UniqueOrderId, A_2);
                            OrderInfo order2 = new OrderInfo();
                            order2 = this.BuildOrderInfo(order2Leg2, 1);
                            string expr_440 = this.SendOrder(order2);
                            ProcessOrder expr_448 = this;
                            string arg_446_0 = "ArunTTShreeRaam2L Performing Entry for LegId: ";
                            int uniqueCustomizedOrderID2 = order2Leg2.UniqueCustomizedOrderID;
                            LogFile.WriteLog(expr_448, arg_446_0 + uniqueCustomizedOrderID2 + "SheruTTId: " + order2Leg2.UniqueOrderId + "");
                            base.OnStatusChanged(order2Leg2);

                            if (!string.IsNullOrEmpty(expr_440))
                            {
                                base.Notify(expr_440);
                            }
                            flag = true;
                        }
                    }
                }
                // No opposite-side leg was sent, either because GenrateFreshEntry is off or
                // because the depth test failed.
                if (!flag)
                {
                    LogFile.WriteLog(this, "ArunTTShreeRaam2L Print_0");
                    // Once the filled share reaches LimitCounter, a status-214 leg is sent. A
                    // status-213 leg covering any shortfall may follow it.
                    if (num2 >= limitCounter)
                    {
                        LogFile.WriteLog(this, "Print_05");
                        EntryIntervalForSimple order2Leg3 = new EntryIntervalForSimple(this.df[A_2]);
                        order2Leg3.UniqueOrderId = this.OrderId;
                        // ScripRate is moved by OffSetPrice: up for a buy, down for a sell.
                        if (order2Leg3.BuySell == 1)
                        {
                            order2Leg3.ScripRate = order2Leg3.ScripRate + (double)order2Leg3.OffSetPrice;
                        }
                        else
                        {
                            order2Leg3.ScripRate = order2Leg3.ScripRate - (double)order2Leg3.OffSetPrice;
                        }
                        order2Leg3.OrderCommentForExchange = "RaamLdr";
                        order2Leg3.ShreeOpenQty = order2Leg3.ShreeOrderQty;
                        // Status 214 sends later fills of this leg to the Shree fields and then to
                        // EntryHedgeState6.
                        order2Leg3.Status = 214;
                        this.df[A_2].GenrateFreshEntry = true;
                        this.df[A_2].LimitModeSwitched = 1;
                        expr_FF.ShreehedgeQty = order2Leg3.ShreeOrderQty;
                        // A non-zero SheruSquareOffCounter blocks the group reset at the end of
                        // the method.
                        expr_FF.SheruSquareOffCounter++;
                        this.dg.Add(order2Leg3.UniqueOrderId, order2Leg3);
                        this.dicSheruIDvsUserID.Add(order2Leg3.UniqueOrderId, A_2);
                        OrderInfo order3 = new OrderInfo();
                        // This leg is built with mode 2, while the other legs in this file use
                        // mode 1.
                        order3 = this.BuildOrderInfo(order2Leg3, 2);
                        string expr_5DB = this.SendOrder(order3);
                        ProcessOrder expr_5E3 = this;
                        string arg_5E1_0 = "ArunTTShreeRaam2L Performing Entry for LegId: ";
                        int uniqueCustomizedOrderID3 = order2Leg3.UniqueCustomizedOrderID;
                        LogFile.WriteLog(expr_5E3, arg_5E1_0 + uniqueCustomizedOrderID3 + "SheruTTId: " + order2Leg3.UniqueOrderId + "");
                        base.OnStatusChanged(order2Leg3);

                        if (!string.IsNullOrEmpty(expr_5DB))
                        {
                            base.Notify(expr_5DB);
                        }
                        // A remainder leg is only sent while the triggering leg is still short of
                        // its order quantity.
                        if (A_0.SheruActualQty < A_0.SheruOrderQty)
                        {
                            EntryIntervalForSimple order2Leg4 = new EntryIntervalForSimple(this.df[A_2]);
                            order2Leg4.UniqueOrderId = this.OrderId;
                            // The remainder is taken from the new object's own quantities, which
                            // its constructor copies from the group.
                            order2Leg4.OrderQuantity = order2Leg4.SheruOrderQty - order2Leg4.SheruActualQty;
                            if (order2Leg4.LimitMode == "FixedLimit" || order2Leg4.LimitMode == "FromTrigger")
                            {
                                if (order2Leg4.SheruBuySell == 1)
                                {
                                    // MaxOffsetPrice is added in hundredths of the price unit.
                                    // Example: bid 100 with a MaxOffsetPrice of 5 gives (10000 +
                                    // 5) / 100 = 100.05. A sell subtracts it from the ask instead.
                                    order2Leg4.FixedLimitPrice = (float)(dd.BidRate5 * 100f + order2Leg3.MaxOffsetPrice) / 100f;
                                }
                                else if (order2Leg4.SheruBuySell == 2)
                                {
                                    order2Leg4.FixedLimitPrice = (float)(dd.AskRate5 * 100f - order2Leg3.MaxOffsetPrice) / 100f;
                                }
                            }
                            else
                            {
                                // Other limit modes send a limit price of 0.
                                order2Leg4.FixedLimitPrice = 0.0;
                            }
                            order2Leg4.SheruOpenQty = order2Leg4.SheruOrderQty - order2Leg4.SheruActualQty;
                            order2Leg4.OrderCommentForExchange = "";
                            // Status 213 sends this leg's fills to EntryHedgeState5.
                            order2Leg4.Status = 213;
                            expr_FF.SheruHedgeCounter = expr_FF.SheruHedgeCounter + 1;
                            // The remainder is added to MleftToComplete. EntryHedgeState4
                            // subtracts the pending quantity from it when such a leg completes.
                            expr_FF.MleftToComplete += order2Leg4.SheruOrderQty - order2Leg4.SheruActualQty;
                            expr_FF.MPendingQt1IfAnyNotice = expr_FF.MPendingQt1IfAnyNotice + 1;
                            this.dg.Add(order2Leg4.UniqueOrderId, order2Leg4);
                            this.dicSheruIDvsUserID.Add(order2Leg4.UniqueOrderId, A_2);
                            OrderInfo order4 = new OrderInfo();
                            order4 = this.BuildOrderInfo(order2Leg4, 1);
                            string expr_773 = this.SendOrder(order4);
                            ProcessOrder expr_77B = this;
                            string arg_779_0 = "ArunTTShreeRaam2L Performing Entry for LegId: ";
                            int uniqueCustomizedOrderID4 = order2Leg4.UniqueCustomizedOrderID;
                            LogFile.WriteLog(expr_77B, arg_779_0 + uniqueCustomizedOrderID4 + "SheruTTId: " + order2Leg4.UniqueOrderId + "");
                            base.OnStatusChanged(order2Leg4);

                            if (!string.IsNullOrEmpty(expr_773))
                            {
                                base.Notify(expr_773);
                            }
                        }
                    }
                    else if (A_0.SheruActualQty > 0 && num2 < limitCounter)
                    {
                        bool flag2 = false;
                        // Below LimitCounter with some quantity filled, the unfilled part is
                        // replaced. If ReplaceOrder returns false, the order is modified to the
                        // filled quantity instead.
                        flag2 = this.ReplaceOrder(A_0, A_2, A_0.SheruOrderQty - A_0.SheruActualQty);
                        if (!flag2)
                        {
                            this.ModifyOrder_Type2(A_0, A_2, A_0.SheruActualQty);
                        }
                    }
                }
                LogFile.WriteLog(this, "ArunTTShreeRaam2L Print_2");
                // Every path, including the one where nothing was sent, decrements the pending
                // counter once.
                expr_FF.MPendingQt1IfAnyNotice--;
                LogFile.WriteLog(this, "ArunTTShreeRaam2L Print_3");
                // The group is reset only when no legs are pending and no square-off leg is
                // outstanding.
                if (expr_FF.MPendingQt1IfAnyNotice == 0 && expr_FF.SheruSquareOffCounter == 0)
                {
                    LogFile.WriteLog(this, "ArunTTShreeRaam2L Print_4");
                    this.df[A_2].GenrateFreshEntry = false;
                    this.df[A_2].LimitModeSwitched = 0;
                    // Pushes the group to status 2 after clearing GenrateFreshEntry and
                    // LimitModeSwitched.
                    this.dq.UpdateStatus(this.df[A_2], 2);
                }
            }
            catch (Exception exception_A)
            {
                LogFile.WriteException(LogFile.GetLogger(), LogFile.GetMethodName(MethodBase.GetCurrentMethod()), exception_A);
            }
        }

        /// <summary>
        /// Follow-up for a completed status-212 leg. It works like EntryHedgeState3, but its tests
        /// use the group's running totals rather than this leg's own fill.
        /// </summary>
        private void EntryHedgeState4(EntryIntervalForSimple A_0, int A_1, int A_2)
        {
            try
            {
                double aPr = 0.0;
                // The guard keeps the blend from dividing 0 by 0 when nothing has filled yet. In
                // that case PelralixMTMPrice keeps its previous value.
                if ((double)this.dg[A_1].SheruActualQty + this.df[A_2].SherukhanActualQty > 0.0)
                {
                    aPr = (this.dg[A_1].SheruApproxEntryPrice * (double)this.dg[A_1].SheruActualQty + this.df[A_2].SherukhanApproxEntryPrice * this.df[A_2].SherukhanActualQty) / ((double)this.dg[A_1].SheruActualQty + this.df[A_2].SherukhanActualQty);
                    this.df[A_2].PelralixMTMPrice = aPr;
                }
                // The leg's fill is added to the group's running total and to the expected and
                // actual quantities in dh.
                A_0.SheruOpenQty = A_0.SheruOpenQty - this.dg[A_1].SheruActualQty;
                this.df[A_2].SherukhanActualQty += this.dg[A_1].SheruActualQty;
                ExitIntervalForSimple expr_10E = this.dh[A_2];
                expr_10E.SherukhanExpectedQty += this.dg[A_1].SheruActualQty;
                expr_10E.SherukanActualQuantity += this.dg[A_1].SheruActualQty;
                // The leg's pending quantity is removed from MleftToComplete, which counts
                // quantity still owed by remainder legs.
                expr_10E.MleftToComplete -= this.dg[A_1].SheruPendingQty;
                int num = this.df[A_2].BuyCounter;
                double limitCounter = this.df[A_2].LimitCounter;
                int num2 = (int)this.df[A_2].MarketFeedLot;
                // The group's total fill is converted to an integer percentage of the lot.
                // Example: 60 filled with a lot of 150 gives 40.
                int num3 = (int)this.df[A_2].SherukhanActualQty * 100 / num2;
                LogFile.WriteLog(this, "ArunTTShreeRaam2L Print_5" + num3);
                // The method skips straight to ModifyOrder_Type2 when RefreshCounter has reached
                // BuyCounter and the fill is below LimitCounter, unless the fill percentage is 0.
                // Example: BuyCounter 3, RefreshCounter 3, 40% filled and a limit of 50 leads to
                // the modify call. At 60% the method continues.
                if (!(expr_10E.RefreshCounter >= num && num3 < limitCounter) || num3 == 0)
                {
                    DepthVO dd = ClsMain.getInstance().dicTokenVsDepth[A_0.Sherukhan_L];
                    bool flag = false;
                    if (this.df[A_2].GenrateFreshEntry)
                    {
                        if (A_0.SheruBuySell == 1)
                        {
                            // The gap is measured from the group's blended entry average, but the
                            // depth size is still compared with this leg's fill alone.
                            if (dd.AskRate5 - this.df[A_2].SherukhanApproxEntryPrice >= A_0.DiffType2 && dd.AskDepthQty5 >= A_0.SheruActualQty)
                            {
                                EntryIntervalForSimple order2Leg = new EntryIntervalForSimple(this.df[A_2]);
                                order2Leg.UniqueOrderId = this.OrderId;
                                order2Leg.SheruBuySell = 2;
                                // The opposite-side leg covers the whole group fill, not just this
                                // leg.
                                order2Leg.OrderQuantity = this.df[A_2].SherukhanActualQty;
                                order2Leg.FixedLimitPrice = (float)dd.AskRate5 - order2Leg.ShreeInstrumentTickSize;
                                order2Leg.OrderCommentForExchange = "RaamLdr";
                                order2Leg.Status = 217;
                                order2Leg.SheruOpenQty = this.df[A_2].SherukhanActualQty;
                                this.df[A_2].GenrateFreshEntry = true;
                                expr_10E.SheruPendingOrderQunatity += this.df[A_2].SherukhanActualQty;
                                expr_10E.RefreshCounter = expr_10E.RefreshCounter + 1;
                                expr_10E.MPendingQt1IfAnyNotice = expr_10E.MPendingQt1IfAnyNotice + 1;
                                this.dg.Add(order2Leg.UniqueOrderId, order2Leg);
                                this.dicSheruIDvsUserID.Add(order2Leg.UniqueOrderId, A_2);
                                OrderInfo order = new OrderInfo();
                                order = this.BuildOrderInfo(order2Leg, 1);
                                string expr_AB5 = this.SendOrder(order);
                                ProcessOrder expr_ABD = this;
                                string arg_ABB_0 = "";
                                int uniqueCustomizedOrderID = order2Leg.UniqueCustomizedOrderID;
                                LogFile.WriteLog(expr_ABD, arg_ABB_0 + uniqueCustomizedOrderID + "SheruTTId: " + order2Leg.UniqueOrderId + "");
                                base.OnStatusChanged(order2Leg);

                                if (!string.IsNullOrEmpty(expr_AB5))
                                {
                                    base.Notify(expr_AB5);
                                }
                                flag = true;
                            }
                        }
                        else if (this.df[A_2].SherukhanApproxEntryPrice - dd.BidRate5 >= A_0.DiffType2 && dd.BidDepthQty5 >= A_0.SheruActualQty)
                        {
                            // Mirror case for a sell group: a buy leg at one tick above the
                            // level-5 bid, sized to the group fill.
                            EntryIntervalForSimple order2Leg2 = new EntryIntervalForSimple(this.df[A_2]);
                            order2Leg2.UniqueOrderId = this.OrderId;
                            order2Leg2.SheruBuySell = 1;
                            order2Leg2.OrderQuantity = this.df[A_2].SherukhanActualQty;
                            order2Leg2.FixedLimitPrice = (float)dd.BidRate5 + order2Leg2.ShreeInstrumentTickSize;
                            order2Leg2.OrderCommentForExchange = "RaamLdr";
                            order2Leg2.Status = 217;
                            order2Leg2.SheruOpenQty = this.df[A_2].SherukhanActualQty;
                            this.df[A_2].GenrateFreshEntry = true;
                            expr_10E.SheruPendingOrderQunatity += this.df[A_2].SherukhanActualQty;
                            expr_10E.RefreshCounter = expr_10E.RefreshCounter + 1;
                            expr_10E.MPendingQt1IfAnyNotice = expr_10E.MPendingQt1IfAnyNotice + 1;
                            this.dg.Add(order2Leg2.UniqueOrderId, order2Leg2);
                            this.dicSheruIDvsUserID.Add(order2Leg2.UniqueOrderId, A_2);
                            OrderInfo order2 = new OrderInfo();
                            order2 = this.BuildOrderInfo(order2Leg2, 1);
                            string expr_CF4 = this.SendOrder(order2);
                            ProcessOrder expr_CFC = this;
                            string arg_CFA_0 = "";
                            int uniqueCustomizedOrderID2 = order2Leg2.UniqueCustomizedOrderID;
                            LogFile.WriteLog(expr_CFC, arg_CFA_0 + uniqueCustomizedOrderID2 + "SheruTTId: " + order2Leg2.UniqueOrderId + "");
                            base.OnStatusChanged(order2Leg2);

                            if (!string.IsNullOrEmpty(expr_CF4))
                            {
                                base.Notify(expr_CF4);
                            }
                            flag = true;
                        }
                    }
                    if (!flag)
                    {
                        // Unlike EntryHedgeState3, a fill percentage of 0 also sends the
                        // status-214 leg.
                        if (num3 >= limitCounter || num3 == 0)
                        {
                            EntryIntervalForSimple order2Leg3 = new EntryIntervalForSimple(this.df[A_2]);
                            order2Leg3.UniqueOrderId = this.OrderId;
                            if (order2Leg3.BuySell == 1)
                            {
                                order2Leg3.ScripRate = order2Leg3.ScripRate + (double)order2Leg3.OffSetPrice;
                            }
                            else
                            {
                                order2Leg3.ScripRate = order2Leg3.ScripRate - (double)order2Leg3.OffSetPrice;
                            }
                            order2Leg3.OrderCommentForExchange = "RaamLdr";
                            order2Leg3.ShreeOpenQty = order2Leg3.ShreeOrderQty;
                            order2Leg3.Status = 214;
                            this.df[A_2].GenrateFreshEntry = true;
                            this.df[A_2].LimitModeSwitched = 1;
                            expr_10E.ShreehedgeQty = order2Leg3.ShreeOrderQty;
                            expr_10E.SheruSquareOffCounter++;
                            this.dg.Add(order2Leg3.UniqueOrderId, order2Leg3);
                            this.dicSheruIDvsUserID.Add(order2Leg3.UniqueOrderId, A_2);
                            OrderInfo order3 = new OrderInfo();
                            order3 = this.BuildOrderInfo(order2Leg3, 2);
                            string expr_127A = this.SendOrder(order3);
                            ProcessOrder expr_1282 = this;
                            string arg_1280_0 = "ArunTTShreeRaam2L Performing Entry for LegId: ";
                            int uniqueCustomizedOrderID3 = order2Leg3.UniqueCustomizedOrderID;
                            LogFile.WriteLog(expr_1282, arg_1280_0 + uniqueCustomizedOrderID3 + "SheruTTId: " + order2Leg3.UniqueOrderId + "");
                            base.OnStatusChanged(order2Leg3);

                            if (!string.IsNullOrEmpty(expr_127A))
                            {
                                base.Notify(expr_127A);
                            }
                            // The shortfall is measured from the group's total fill rather than
                            // this leg's.
                            if (this.df[A_2].SherukhanActualQty < A_0.SheruOrderQty)
                            {
                                EntryIntervalForSimple order2Leg4 = new EntryIntervalForSimple(this.df[A_2]);
                                order2Leg4.UniqueOrderId = this.OrderId;
                                order2Leg4.OrderQuantity = order2Leg4.SheruOrderQty - this.df[A_2].SherukhanActualQty;
                                if (order2Leg4.LimitMode == "FixedLimit" || order2Leg4.LimitMode == "FromTrigger")
                                {
                                    if (order2Leg4.SheruBuySell == 1)
                                    {
                                        order2Leg4.FixedLimitPrice = (float)(dd.BidRate5 * 100f + order2Leg4.MaxOffsetPrice) / 100f;
                                    }
                                    else if (order2Leg4.SheruBuySell == 2)
                                    {
                                        order2Leg4.FixedLimitPrice = (float)(dd.AskRate5 * 100f - order2Leg4.MaxOffsetPrice) / 100f;
                                    }
                                }
                                else
                                {
                                    order2Leg4.FixedLimitPrice = 0.0;
                                }
                                order2Leg4.SheruOpenQty = order2Leg4.SheruOrderQty - this.df[A_2].SherukhanActualQty;
                                order2Leg4.OrderCommentForExchange = "";
                                order2Leg4.Status = 213;
                                expr_10E.SheruHedgeCounter = expr_10E.SheruHedgeCounter + 1;
                                expr_10E.MleftToComplete += order2Leg4.SheruOrderQty - this.df[A_2].SherukhanActualQty;
                                expr_10E.MPendingQt1IfAnyNotice = expr_10E.MPendingQt1IfAnyNotice + 1;
                                this.dg.Add(order2Leg4.UniqueOrderId, order2Leg4);
                                this.dicSheruIDvsUserID.Add(order2Leg4.UniqueOrderId, A_2);
                                OrderInfo order4 = new OrderInfo();
                                order4 = this.BuildOrderInfo(order2Leg4, 1);
                                string expr_161C = this.SendOrder(order4);
                                ProcessOrder expr_1624 = this;
                                string arg_1622_0 = "";
                                int uniqueCustomizedOrderID4 = order2Leg4.UniqueCustomizedOrderID;
                                LogFile.WriteLog(expr_1624, arg_1622_0 + uniqueCustomizedOrderID4 + "SheruTTId: " + order2Leg4.UniqueOrderId + "");
                                base.OnStatusChanged(order2Leg4);

                                if (!string.IsNullOrEmpty(expr_161C))
                                {
                                    base.Notify(expr_161C);
                                }
                            }
                        }
                        else if (this.df[A_2].SherukhanActualQty > 0 && num3 < limitCounter)
                        {
                            bool flag2 = false;
                            // The replacement quantity comes from this leg, while the fallback
                            // modify uses the group total.
                            flag2 = this.ReplaceOrder(A_0, A_2, A_0.SheruOrderQty - A_0.SheruActualQty);
                            if (!flag2)
                            {
                                this.ModifyOrder_Type2(A_0, A_2, this.df[A_2].SherukhanActualQty);
                            }
                        }
                    }
                }
                else
                {
                    // This is reached when the refresh limit has been hit below LimitCounter. The
                    // order is modified to the group's total fill.
                    this.ModifyOrder_Type2(A_0, A_2, this.df[A_2].SherukhanActualQty);
                }
                // As in EntryHedgeState3, the counter is decremented once per call on every path.
                expr_10E.MPendingQt1IfAnyNotice--;
                LogFile.WriteLog(this, "");
                if (expr_10E.MPendingQt1IfAnyNotice == 0 && expr_10E.SheruSquareOffCounter == 0)
                {
                    LogFile.WriteLog(this, "ArunTTShreeRaam2L Print_4");
                    this.df[A_2].GenrateFreshEntry = false;
                    this.df[A_2].LimitModeSwitched = 0;
                    this.dq.UpdateStatus(this.df[A_2], 2);
                }
            }
            catch (Exception exception_A)
            {
                LogFile.WriteException(LogFile.GetLogger(), LogFile.GetMethodName(MethodBase.GetCurrentMethod()), exception_A);
            }
        }
    }
}
