/*
 * Evaluates a two-leg pair strategy against the current depth of both legs and, across all of the
 * strategy's custom entries, makes at most one order action per call: either squaring off both
 * legs or opening new orders on both. For each entry it turns a chosen depth level of each book
 * into buy-side and sell-side rates scaled by 100. It then runs three stages in order: stop-loss,
 * profit-taking and new entry. Each stage branches on the two legs' directions and tests an
 * additive spread, a ratio, or profit and loss against the entry's thresholds.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Linq;
using System.Reflection;
using Pelralix.TradeTiger.SheruAmibroker;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Runs one evaluation pass for the strategy identified by strategyId. Before the call, the
        /// pair definition must be in dic2LegStgys, the entries in dic2LegCustomEntr, and depth for
        /// both leg tokens in dicTokenVsDepth. The greeks steps also read depth for the futures
        /// token. The method returns nothing. Its effects are the calls to exitPosition or
        /// createNewOrders, the isStoplossOrder flag on the stored pair, and log lines.
        /// </summary>
        private void processCustomPairs(long strategyId)
        {
            // The try covers every step, including the lookups, the greeks calculations and the
            // order calls. An exception in any of them ends the pass early and lands in the catch
            // at the bottom instead of reaching the caller.
            try
            {
                // The pair is fetched once and supplies the legs' tokens, directions, exchanges,
                // lot sizes, price ratios, target ratios and minimum quantities. The
                // isStoplossOrder writes below go through dic2LegStgys[strategyId] again rather
                // than through this local.
                PairOrder objPairOrder = dic2LegStgys[strategyId];
                int Token1 = objPairOrder.Token1;
                int Token2 = objPairOrder.Token2;
                // Leg 1's book is objDepthVO and leg 2's is objDepthVO1. All rate and quantity
                // derivation below reads these two objects. The greeks steps index dicTokenVsDepth
                // again for each token's tick and for the futures book.
                DepthVO objDepthVO = dicTokenVsDepth[Token1];
                DepthVO objDepthVO1 = dicTokenVsDepth[Token2];
                // Each entry in this collection carries its own depth levels, weighting flag,
                // thresholds, allow flags, average prices and quantity counters. Several entries
                // of one strategy can therefore watch different depth levels of the same two books
                // under different limits.
                CustomPairs objCustomPairs = dic2LegCustomEntr[strategyId];

                // Entries are checked in enumeration order. Every exitPosition or createNewOrders
                // call below is followed by break, which leaves this foreach and not just the
                // enclosing if. So an entry is only evaluated when every earlier entry triggered
                // nothing on this call.
                foreach (var kvp in objCustomPairs.objCustomPairs)
                {
                    // Rates and quantities start at zero for every entry. A Depth1 or Depth2
                    // outside 1 to 5 matches no case, so that leg keeps rate 0 and quantity 0. In
                    // weighted mode the snapping step below leaves 0 as 0.
                    double bestRate1Buy = 0.0;
                    double bestRate1Sel = 0.0;
                    double bestRate2Buy = 0.0;
                    double bestRate2Sel = 0.0;
                    int bestQty1Buy = 0;
                    int bestQty1Sel = 0;
                    int bestQty2Buy = 0;
                    int bestQty2Sel = 0;
                    // In plain mode the chosen level stands alone: level N gives the Nth price on
                    // each side, multiplied by 100, together with only that level's own quantity.
                    // No snapping to a multiple of 5 happens in this mode, so rates keep whatever
                    // fraction the scaled depth prices produce.
                    if (kvp.Value.isWtAvg == false)
                    {
                        // For example, Depth1 = 3 with buyPrice3 101.25 and sellPrice3 101.40
                        // gives bestRate1Buy 10125 and bestRate1Sel 10140. The quantities come
                        // from buyQty3 and sellQty3 through ConvertToInt.
                        switch (kvp.Value.Depth1)
                        {
                            case 1:
                                bestRate1Buy = objDepthVO.buyPrice1 * 100;
                                bestQty1Buy = objDepthVO.buyQty1.ConvertToInt();
                                bestRate1Sel = objDepthVO.sellPrice1 * 100;
                                bestQty1Sel = objDepthVO.sellQty1.ConvertToInt();
                                break;
                            case 2:
                                bestRate1Buy = objDepthVO.buyPrice2 * 100;
                                bestQty1Buy = objDepthVO.buyQty2.ConvertToInt();
                                bestRate1Sel = objDepthVO.sellPrice2 * 100;
                                bestQty1Sel = objDepthVO.sellQty2.ConvertToInt();
                                break;
                            case 3:
                                bestRate1Buy = objDepthVO.buyPrice3 * 100;
                                bestQty1Buy = objDepthVO.buyQty3.ConvertToInt();
                                bestRate1Sel = objDepthVO.sellPrice3 * 100;
                                bestQty1Sel = objDepthVO.sellQty3.ConvertToInt();
                                break;
                            case 4:
                                bestRate1Buy = objDepthVO.buyPrice4 * 100;
                                bestQty1Buy = objDepthVO.buyQty4.ConvertToInt();
                                bestRate1Sel = objDepthVO.sellPrice4 * 100;
                                bestQty1Sel = objDepthVO.sellQty4.ConvertToInt();
                                break;
                            case 5:
                                bestRate1Buy = objDepthVO.buyPrice5 * 100;
                                bestQty1Buy = objDepthVO.buyQty5.ConvertToInt();
                                bestRate1Sel = objDepthVO.sellPrice5 * 100;
                                bestQty1Sel = objDepthVO.sellQty5.ConvertToInt();
                                break;
                        }
                    }
                    else
                    {
                        // In weighted mode, level N means the quantity-weighted average price of
                        // levels 1 through N, scaled by 100, and the quantity is the sum over
                        // those levels. Level 1 therefore yields the same figures in both modes.
                        // After the switch, every weighted rate is snapped to a multiple of 5 in
                        // the scaled units.
                        switch (kvp.Value.Depth1)
                        {
                            case 1:
                                bestRate1Buy = objDepthVO.buyPrice1 * 100;
                                bestQty1Buy = objDepthVO.buyQty1.ConvertToInt();
                                bestRate1Sel = objDepthVO.sellPrice1 * 100;
                                bestQty1Sel = objDepthVO.sellQty1.ConvertToInt();
                                break;
                            case 2:
                                // Worked case: buyPrice1 100 with buyQty1 200 and buyPrice2 99.9
                                // with buyQty2 300 give (99.9*300*100 + 200*100*100) / 500. That
                                // is (2,997,000 + 2,000,000) / 500 = 9994, with bestQty1Buy 500.
                                // The snapping step after the switch turns 9994 into 9995.
                                bestRate1Buy = (objDepthVO.buyPrice2 * objDepthVO.buyQty2 * 100 + objDepthVO.buyQty1 * objDepthVO.buyPrice1 * 100) / (objDepthVO.buyQty2 + objDepthVO.buyQty1);
                                bestQty1Buy = (objDepthVO.buyQty2 + objDepthVO.buyQty1).ConvertToInt();
                                bestRate1Sel = (objDepthVO.sellPrice2 * objDepthVO.sellQty2 * 100 + objDepthVO.sellQty1 * objDepthVO.sellPrice1 * 100) / (objDepthVO.sellQty2 + objDepthVO.sellQty1);
                                bestQty1Sel = (objDepthVO.sellQty2 + objDepthVO.sellQty1).ConvertToInt();
                                break;
                            case 3:
                                // Level 3 extends the same sum to three levels, weighting each
                                // price by its own quantity before dividing by the total. A large
                                // quantity at a far level pulls the average toward that price. For
                                // example, 200 at 100, 300 at 99.9 and 500 at 99.8 give 99870 /
                                // 1000 = 99.87, scaled to 9987.
                                bestRate1Buy = (objDepthVO.buyPrice3 * objDepthVO.buyQty3 * 100 + objDepthVO.buyPrice2 * objDepthVO.buyQty2 * 100 + objDepthVO.buyQty1 * objDepthVO.buyPrice1 * 100) /
                                               (objDepthVO.buyQty3 + objDepthVO.buyQty2 + objDepthVO.buyQty1);
                                bestQty1Buy = (objDepthVO.buyQty3 + objDepthVO.buyQty2 + objDepthVO.buyQty1).ConvertToInt();
                                bestRate1Sel = (objDepthVO.sellPrice3 * objDepthVO.sellQty3 * 100 + objDepthVO.sellPrice2 * objDepthVO.sellQty2 * 100 + objDepthVO.sellQty1 * objDepthVO.sellPrice1 * 100) /
                                               (objDepthVO.sellQty3 + objDepthVO.sellQty2 + objDepthVO.sellQty1);
                                // The same three sell quantities as in the rate's denominator,
                                // listed in a different order; the sum is identical.
                                bestQty1Sel = (objDepthVO.sellQty2 + objDepthVO.sellQty1 + objDepthVO.sellQty3).ConvertToInt();
                                break;
                            case 4:
                                bestRate1Buy = (objDepthVO.buyPrice4 * objDepthVO.buyQty4 * 100 + objDepthVO.buyPrice3 * objDepthVO.buyQty3 * 100 + objDepthVO.buyPrice2 * objDepthVO.buyQty2 * 100 +
                                                objDepthVO.buyQty1 * objDepthVO.buyPrice1 * 100) /
                                               (objDepthVO.buyQty4 + objDepthVO.buyQty3 + objDepthVO.buyQty2 + objDepthVO.buyQty1);
                                bestQty1Buy = (objDepthVO.buyQty4 + objDepthVO.buyQty3 + objDepthVO.buyQty2 + objDepthVO.buyQty1).ConvertToInt();
                                bestRate1Sel = (objDepthVO.sellPrice4 * objDepthVO.sellQty4 * 100 + objDepthVO.sellPrice3 * objDepthVO.sellQty3 * 100 + objDepthVO.sellPrice2 * objDepthVO.sellQty2 * 100 +
                                                objDepthVO.sellQty1 * objDepthVO.sellPrice1 * 100) /
                                               (objDepthVO.sellQty4 + objDepthVO.sellQty3 + objDepthVO.sellQty2 + objDepthVO.sellQty1);
                                bestQty1Sel = (objDepthVO.sellQty4 + objDepthVO.sellQty3 + objDepthVO.sellQty2 + objDepthVO.sellQty1).ConvertToInt();
                                break;
                            case 5:
                                // Level 5 averages all five levels on each side, the deepest view
                                // of the book that these depth objects expose in this method.
                                bestRate1Buy = (objDepthVO.buyPrice5 * objDepthVO.buyQty5 * 100 + objDepthVO.buyPrice4 * objDepthVO.buyQty4 * 100 + objDepthVO.buyPrice3 * objDepthVO.buyQty3 * 100 +
                                                objDepthVO.buyPrice2 * objDepthVO.buyQty2 * 100 + objDepthVO.buyQty1 * objDepthVO.buyPrice1 * 100) /
                                               (objDepthVO.buyQty5 + objDepthVO.buyQty4 + objDepthVO.buyQty3 + objDepthVO.buyQty2 + objDepthVO.buyQty1);
                                bestQty1Buy = (objDepthVO.buyQty5 + objDepthVO.buyQty4 + objDepthVO.buyQty3 +
                                               objDepthVO.buyQty2 + objDepthVO.buyQty1).ConvertToInt();
                                bestRate1Sel = (objDepthVO.sellPrice5 * objDepthVO.sellQty5 * 100 + objDepthVO.sellPrice4 * objDepthVO.sellQty4 * 100 + objDepthVO.sellPrice3 * objDepthVO.sellQty3 * 100 +
                                                objDepthVO.sellPrice2 * objDepthVO.sellQty2 * 100 + objDepthVO.sellQty1 * objDepthVO.sellPrice1 * 100) /
                                               (objDepthVO.sellQty5 + objDepthVO.sellQty4 + objDepthVO.sellQty3 + objDepthVO.sellQty2 + objDepthVO.sellQty1);
                                bestQty1Sel = (objDepthVO.sellQty5 + objDepthVO.sellQty4 + objDepthVO.sellQty3 +
                                               objDepthVO.sellQty2 + objDepthVO.sellQty1).ConvertToInt();
                                break;
                        }
                        double tickTemp;
                        // Only weighted rates are snapped. The buy-side rate is rounded to a whole
                        // number and then moved up to the next multiple of 5; the ternary adds
                        // nothing when the remainder is already 0, so 10000 stays 10000.
                        // Math.Round uses its default midpoint rule here, rounding a half to the
                        // even neighbour, so 9992.5 first becomes 9992 and then 9995.
                        tickTemp = Math.Round(bestRate1Buy) % 5 > 0 ? (5 - (Math.Round(bestRate1Buy) % 5)) : 0;
                        bestRate1Buy = Math.Round(bestRate1Buy) + tickTemp;
                        // The sell-side rate is rounded and then moved down to a multiple of 5 by
                        // subtracting its remainder, so 9994 becomes 9990. No guard is needed
                        // because subtracting a zero remainder changes nothing.
                        tickTemp = Math.Round(bestRate1Sel) % 5;
                        bestRate1Sel = Math.Round(bestRate1Sel) - tickTemp;
                    }
                    // Leg 2 repeats the leg 1 derivation against objDepthVO1 with its own level
                    // Depth2. isWtAvg belongs to the entry, so both legs are either single-level
                    // or weighted together, never mixed.
                    if (kvp.Value.isWtAvg == false)
                    {
                        // As for leg 1, Depth2 = 1 reads the best level. For example, buyPrice1
                        // 250.5 on leg 2 gives bestRate2Buy 25050.
                        switch (kvp.Value.Depth2)
                        {
                            case 1:
                                bestRate2Buy = objDepthVO1.buyPrice1 * 100;
                                bestQty2Buy = objDepthVO1.buyQty1.ConvertToInt();
                                bestRate2Sel = objDepthVO1.sellPrice1 * 100;
                                bestQty2Sel = objDepthVO1.sellQty1.ConvertToInt();
                                break;
                            case 2:
                                bestRate2Buy = objDepthVO1.buyPrice2 * 100;
                                bestQty2Buy = objDepthVO1.buyQty2.ConvertToInt();
                                bestRate2Sel = objDepthVO1.sellPrice2 * 100;
                                bestQty2Sel = objDepthVO1.sellQty2.ConvertToInt();
                                break;
                            case 3:
                                bestRate2Buy = objDepthVO1.buyPrice3 * 100;
                                bestQty2Buy = objDepthVO1.buyQty3.ConvertToInt();
                                bestRate2Sel = objDepthVO1.sellPrice3 * 100;
                                bestQty2Sel = objDepthVO1.sellQty3.ConvertToInt();
                                break;
                            case 4:
                                bestRate2Buy = objDepthVO1.buyPrice4 * 100;
                                bestQty2Buy = objDepthVO1.buyQty4.ConvertToInt();
                                bestRate2Sel = objDepthVO1.sellPrice4 * 100;
                                bestQty2Sel = objDepthVO1.sellQty4.ConvertToInt();
                                break;
                            case 5:
                                bestRate2Buy = objDepthVO1.buyPrice5 * 100;
                                bestQty2Buy = objDepthVO1.buyQty5.ConvertToInt();
                                bestRate2Sel = objDepthVO1.sellPrice5 * 100;
                                bestQty2Sel = objDepthVO1.sellQty5.ConvertToInt();
                                break;
                        }
                    }
                    else
                    {
                        // Weighted leg 2 uses the same formulas as leg 1 over objDepthVO1, bounded
                        // by Depth2, which may differ from Depth1. For example, Depth1 1 with
                        // Depth2 3 compares leg 1's best level against a three-level average on
                        // leg 2.
                        switch (kvp.Value.Depth2)
                        {
                            case 1:
                                bestRate2Buy = objDepthVO1.buyPrice1 * 100;
                                bestQty2Buy = objDepthVO1.buyQty1.ConvertToInt();
                                bestRate2Sel = objDepthVO1.sellPrice1 * 100;
                                bestQty2Sel = objDepthVO1.sellQty1.ConvertToInt();
                                break;
                            case 2:
                                bestRate2Buy = (objDepthVO1.buyPrice2 * objDepthVO1.buyQty2 * 100 + objDepthVO1.buyQty1 * objDepthVO1.buyPrice1 * 100) / (objDepthVO1.buyQty2 + objDepthVO1.buyQty1);
                                bestQty2Buy = (objDepthVO1.buyQty2 + objDepthVO1.buyQty1).ConvertToInt();
                                // Worked case on the sell side: sellPrice1 50.05 with sellQty1 100
                                // and sellPrice2 50.10 with sellQty2 100 give (501,000 + 500,500)
                                // / 200, about 5007.5. The snapping step below turns this into
                                // 5005 whichever way the rounding of that midpoint falls.
                                bestRate2Sel = (objDepthVO1.sellPrice2 * objDepthVO1.sellQty2 * 100 + objDepthVO1.sellQty1 * objDepthVO1.sellPrice1 * 100) / (objDepthVO1.sellQty2 + objDepthVO1.sellQty1);
                                bestQty2Sel = (objDepthVO1.sellQty2 + objDepthVO1.sellQty1).ConvertToInt();
                                break;
                            case 3:
                                bestRate2Buy = (objDepthVO1.buyPrice3 * objDepthVO1.buyQty3 * 100 + objDepthVO1.buyPrice2 * objDepthVO1.buyQty2 * 100 + objDepthVO1.buyQty1 * objDepthVO1.buyPrice1 * 100) /
                                               (objDepthVO1.buyQty3 + objDepthVO1.buyQty2 + objDepthVO1.buyQty1);
                                bestQty2Buy = (objDepthVO1.buyQty3 + objDepthVO1.buyQty2 + objDepthVO1.buyQty1).ConvertToInt();
                                bestRate2Sel = (objDepthVO1.sellPrice3 * objDepthVO1.sellQty3 * 100 + objDepthVO1.sellPrice2 * objDepthVO1.sellQty2 * 100 + objDepthVO1.sellQty1 * objDepthVO1.sellPrice1 * 100) /
                                               (objDepthVO1.sellQty3 + objDepthVO1.sellQty2 + objDepthVO1.sellQty1);
                                bestQty2Sel = (objDepthVO1.sellQty2 + objDepthVO1.sellQty1 + objDepthVO1.sellQty3).ConvertToInt();
                                break;
                            case 4:
                                bestRate2Buy = (objDepthVO1.buyPrice4 * objDepthVO1.buyQty4 * 100 + objDepthVO1.buyPrice3 * objDepthVO1.buyQty3 * 100 + objDepthVO1.buyPrice2 * objDepthVO1.buyQty2 * 100 +
                                                objDepthVO1.buyQty1 * objDepthVO1.buyPrice1 * 100) /
                                               (objDepthVO1.buyQty4 + objDepthVO1.buyQty3 + objDepthVO1.buyQty2 + objDepthVO1.buyQty1);
                                bestQty2Buy = (objDepthVO1.buyQty4 + objDepthVO1.buyQty3 + objDepthVO1.buyQty2 + objDepthVO1.buyQty1).ConvertToInt();
                                bestRate2Sel = (objDepthVO1.sellPrice4 * objDepthVO1.sellQty4 * 100 + objDepthVO1.sellPrice3 * objDepthVO1.sellQty3 * 100 + objDepthVO1.sellPrice2 * objDepthVO1.sellQty2 * 100 +
                                                objDepthVO1.sellQty1 * objDepthVO1.sellPrice1 * 100) /
                                               (objDepthVO1.sellQty4 + objDepthVO1.sellQty3 + objDepthVO1.sellQty2 + objDepthVO1.sellQty1);
                                bestQty2Sel = (objDepthVO1.sellQty4 + objDepthVO1.sellQty3 + objDepthVO1.sellQty2 + objDepthVO1.sellQty1).ConvertToInt();
                                break;
                            case 5:
                                bestRate2Buy = (objDepthVO1.buyPrice5 * objDepthVO1.buyQty5 * 100 + objDepthVO1.buyPrice4 * objDepthVO1.buyQty4 * 100 + objDepthVO1.buyPrice3 * objDepthVO1.buyQty3 * 100 +
                                                objDepthVO1.buyPrice2 * objDepthVO1.buyQty2 * 100 + objDepthVO1.buyQty1 * objDepthVO1.buyPrice1 * 100) /
                                               (objDepthVO1.buyQty5 + objDepthVO1.buyQty4 + objDepthVO1.buyQty3 + objDepthVO1.buyQty2 + objDepthVO1.buyQty1);
                                bestQty2Buy = (objDepthVO1.buyQty5 + objDepthVO1.buyQty4 + objDepthVO1.buyQty3 +
                                               objDepthVO1.buyQty2 + objDepthVO1.buyQty1).ConvertToInt();
                                bestRate2Sel = (objDepthVO1.sellPrice5 * objDepthVO1.sellQty5 * 100 + objDepthVO1.sellPrice4 * objDepthVO1.sellQty4 * 100 + objDepthVO1.sellPrice3 * objDepthVO1.sellQty3 * 100 +
                                                objDepthVO1.sellPrice2 * objDepthVO1.sellQty2 * 100 + objDepthVO1.sellQty1 * objDepthVO1.sellPrice1 * 100) /
                                               (objDepthVO1.sellQty5 + objDepthVO1.sellQty4 + objDepthVO1.sellQty3 + objDepthVO1.sellQty2 + objDepthVO1.sellQty1);
                                bestQty2Sel = (objDepthVO1.sellQty5 + objDepthVO1.sellQty4 + objDepthVO1.sellQty3 +
                                               objDepthVO1.sellQty2 + objDepthVO1.sellQty1).ConvertToInt();
                                break;
                        }

                        double tickTemp;
                        // Same snap as leg 1. A buy-side 5007 has remainder 2, so 3 is added to
                        // give 5010. A sell-side 5007 loses its remainder and becomes 5005.
                        tickTemp = Math.Round(bestRate2Buy) % 5 > 0 ? (5 - (Math.Round(bestRate2Buy) % 5)) : 0;
                        bestRate2Buy = Math.Round(bestRate2Buy) + tickTemp;
                        tickTemp = Math.Round(bestRate2Sel) % 5;
                        bestRate2Sel = Math.Round(bestRate2Sel) - tickTemp;
                    }


                    //Convert Quantity in terms of Lot Size incase of Future & Options


                    if ((objPairOrder.Exchange1 == Exch_Seg.NFO) || (objPairOrder.Exchange1 == Exch_Seg.BFO))
                    {
                        // For a leg on NFO or BFO, the depth quantity is multiplied by that leg's
                        // lot size; a leg on any other segment keeps the figure from the book. For
                        // example, a quantity of 4 with LotSize1 50 becomes 200. Rates are not
                        // touched here; lot size enters them later, in each threshold test.
                        bestQty1Buy = bestQty1Buy * objPairOrder.LotSize1;
                        bestQty1Sel = bestQty1Sel * objPairOrder.LotSize1;
                    }

                    if ((objPairOrder.Exchange2 == Exch_Seg.NFO) || (objPairOrder.Exchange2 == Exch_Seg.BFO))
                    {
                        // Each leg is checked on its own exchange, so a pair that mixes an NFO or
                        // BFO leg with a leg on another segment scales only the NFO or BFO side.
                        bestQty2Buy = bestQty2Buy * objPairOrder.LotSize2;
                        bestQty2Sel = bestQty2Sel * objPairOrder.LotSize2;
                    }


                    // Stop-loss runs first, so a loss exit always takes precedence over
                    // profit-taking and new entries in the same call. It is checked only when
                    // isStopLossAllowed is set, ExistingQty1 minus BlockedQtySqOf1 is positive,
                    // and ExistingQty2 minus BlockedQtySqOf2 is positive.
                    bool executeFlag = false;

                    //Stop Loss
                    if (kvp.Value.isStopLossAllowed && (kvp.Value.ExistingQty1 - kvp.Value.BlockedQtySqOf1) > 0 && (kvp.Value.ExistingQty2 - kvp.Value.BlockedQtySqOf2) > 0)
                    {
                        //Buy pair square off
                        if (objPairOrder.BuySell1 == 1 && objPairOrder.BuySell2 == 1)
                        {
                            // The slice to square off is MinInitQty per leg only when both legs
                            // hold more than their minimum; otherwise each leg's whole existing
                            // quantity is used. For example, ExistingQty1 120 and ExistingQty2 60
                            // with minimums 50 and 50 give 50 and 50. With ExistingQty2 40, both
                            // legs fall back to 120 and 40.
                            int sqOffQty = 0, sqOffQty1 = 0;
                            if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                            {
                                sqOffQty = objPairOrder.MinInitQty1;
                                sqOffQty1 = objPairOrder.MinInitQty2;
                            }
                            else
                            {
                                sqOffQty = kvp.Value.ExistingQty1;
                                sqOffQty1 = kvp.Value.ExistingQty2;
                            }

                            // When both legs exceed their minimum, the slices equal MinInitQty. A
                            // MinInitQty of 0 on either leg therefore yields a zero slice, and the
                            // stop-loss test for this direction is skipped entirely.
                            if (sqOffQty > 0 && sqOffQty1 > 0)
                            {
                                greeks ObjGreeksIn = new greeks();
                                greeks ObjGreeksIn1 = new greeks();
                                // With a non-zero futures token, option greeks are computed for
                                // both legs. The strike is StrikePrice divided by 100, Ltp is the
                                // leg's chosen rate divided by 100 to undo the scaling, quantity
                                // is the slice, and the interest rate is fixed at 0. A zero
                                // FutToken skips this block, leaving both objects as freshly
                                // constructed.
                                if (objPairOrder.FutToken != 0)
                                {
                                    ObjGreeksIn = new greeks();
                                    ObjGreeksIn.token = objPairOrder.Token1;
                                    ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                    ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                    ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                    // Expiry is read from the leg's own tick, while daysrem is
                                    // counted to the expiry found in the futures token's tick, so
                                    // both legs share one days-remaining figure.
                                    ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                    ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                    ObjGreeksIn.Ltp = bestRate1Buy / 100;
                                    // In this buy-buy branch, leg 1's spot comes from GetLTP on
                                    // the futures tick. Leg 2's spot is the futures book's
                                    // sellPrice1. Both legs are priced at their buy-side rates.
                                    ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                    ObjGreeksIn.qty = sqOffQty;
                                    ObjGreeksIn.interestrate = 0;
                                    ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                    ObjGreeksIn1 = new greeks();
                                    ObjGreeksIn1.token = objPairOrder.Token2;
                                    ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                    ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                    ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                    ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                    ObjGreeksIn1.Ltp = bestRate2Buy / 100;
                                    ObjGreeksIn1.spotprice = dicTokenVsDepth[objPairOrder.FutToken].sellPrice1;
                                    ObjGreeksIn1.qty = sqOffQty1;
                                    ObjGreeksIn1.interestrate = 0;
                                    ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                }

                                // isStopLossByPL false selects threshold tests on the current leg
                                // values alone. True selects a profit-and-loss test against the
                                // entry's average execution prices, using StopLoss as the
                                // tolerated loss.
                                if (!kvp.Value.isStopLossByPL) //Percentage
                                {
                                    // OrderPref 1 compares the combined value of both legs with
                                    // StopLoss_Diff_Ratio. Each leg's value is its rate times its
                                    // lot size times its price ratio. Both sides are rounded to 4
                                    // decimals before comparing, so floating-point noise below
                                    // that precision cannot flip the result.
                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // A buy-buy pair is stopped when the combined buy-side
                                        // value falls strictly below the threshold. For example,
                                        // rates 10000 and 5000 with lot sizes and price ratios of
                                        // 1 give 15000, which triggers at StopLoss_Diff_Ratio
                                        // 15200 but not at 15000.
                                        if ((bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4) < kvp.Value.StopLoss_Diff_Ratio.RoundOff(4))
                                        {
                                            // The flag is set on the stored pair before
                                            // exitPosition is called, so it already holds true
                                            // while the exit runs. Every profit exit below sets it
                                            // back to false instead.
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            // Every stop-loss exit writes this line, built from
                                            // StgyLogText.take and the strategy id, regardless of
                                            // PrintLogs. Profit exits write no line of their own.
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));

                                            // All exits in this method pass zeros in the first and
                                            // third numeric slots, the two slice sizes in the
                                            // second and fourth, and the entry object last.
                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            // break leaves the foreach. The remaining entries, the
                                            // profit-taking stage and the new-order stage are all
                                            // skipped until the next call.
                                            break;
                                        }
                                        else
                                        {
                                            // The diagnostic line showing the current value
                                            // against the threshold is written only when PrintLogs
                                            // equals "Yes" exactly. The string comparison is
                                            // case-sensitive, so "yes" writes nothing.
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.StopLoss_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // OrderPref 2 tests the ratio of leg 1's value to leg 2's
                                        // value, rounded to 4 places, against StopLoss_Diff_Ratio
                                        // divided by 100, so the threshold is given in percent.
                                        // When SqOffOrder_Diff_Ratio is at or above
                                        // NewOrder_Diff_Ratio, profit is taken as the ratio rises,
                                        // so a ratio at or below the stop triggers. For example,
                                        // values 9400 and 10000 give 0.94, which triggers at 95.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            // Mirror setup: the square-off level is below the
                                            // entry level, so a ratio at or above
                                            // StopLoss_Diff_Ratio/100 triggers; a ratio of 1.06
                                            // triggers at 105. When neither arm matches, OrderPref
                                            // 2 writes no diagnostic line.
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                    }
                                }
                                else //Profit
                                {
                                    // P&L mode compares the combined current buy-side value with
                                    // the combined value at the average execution prices, both
                                    // scaled by lot size and price ratio. The difference is
                                    // rounded to 2 places. A drop of StopLoss or more triggers:
                                    // 15000 now against 15300 gives -300, which is at or below
                                    // -250 for a StopLoss of 250.
                                    double diff = (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio) + (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio);
                                    double avgPrice1 = kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio;
                                    if ((diff - (avgPrice1 + (kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio))).RoundOff(2) <= kvp.Value.StopLoss * -1)
                                    {
                                        Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                        dic2LegStgys[strategyId].isStoplossOrder = true;

                                        exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                        executeFlag = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (Begin.objUserDetails.PrintLogs == "Yes")
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (diff - (kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(2).ToString(), StgyLogText.Stoploss_difference_ratio, (kvp.Value.StopLoss * -1).ToString()));
                                    }
                                }
                            }
                        }
                        //Buy sell square off
                        else if (objPairOrder.BuySell1 == 1 && objPairOrder.BuySell2 == 2)
                        {
                            // Buy-sell uses the same slice rule. Direction codes are 1 and 2 on
                            // each leg. A pair carrying any other code matches none of the four
                            // branches in any stage, so it never exits or enters here.
                            int sqOffQty = 0, sqOffQty1 = 0;
                            if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                            {
                                sqOffQty = objPairOrder.MinInitQty1;
                                sqOffQty1 = objPairOrder.MinInitQty2;
                            }
                            else
                            {
                                sqOffQty = kvp.Value.ExistingQty1;
                                sqOffQty1 = kvp.Value.ExistingQty2;
                            }

                            if (sqOffQty > 0 && sqOffQty1 > 0)
                            {
                                greeks ObjGreeksIn = new greeks();
                                greeks ObjGreeksIn1 = new greeks();
                                // For a buy-sell exit, leg 1 is priced at its buy-side rate and
                                // leg 2 at its sell-side rate. Both spots come from GetLTP on the
                                // futures tick.
                                if (objPairOrder.FutToken != 0)
                                {
                                    ObjGreeksIn = new greeks();
                                    ObjGreeksIn.token = objPairOrder.Token1;
                                    ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                    ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                    ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                    ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                    ObjGreeksIn.Ltp = bestRate1Buy / 100;
                                    ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                    ObjGreeksIn.qty = sqOffQty;
                                    ObjGreeksIn.interestrate = 0;
                                    ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                    ObjGreeksIn1 = new greeks();
                                    ObjGreeksIn1.token = objPairOrder.Token2;
                                    ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                    ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                    ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                    ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                    ObjGreeksIn1.Ltp = bestRate2Sel / 100;
                                    ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                    ObjGreeksIn1.qty = sqOffQty1;
                                    ObjGreeksIn1.interestrate = 0;
                                    ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                }

                                if (!kvp.Value.isStopLossByPL) //Percentage
                                {
                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // The spread here is leg 2's sell-side value minus leg 1's
                                        // buy-side value. The stop fires when it rises strictly
                                        // above StopLoss_Diff_Ratio: 5300 minus 5000 is 300, which
                                        // triggers at 250.
                                        if ((bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4) > kvp.Value.StopLoss_Diff_Ratio.RoundOff(4))
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.StopLoss_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // The ratio is leg 1's buy-side value over leg 2's
                                        // sell-side value, with the same direction rule as the
                                        // buy-buy case. With the square-off level at or above the
                                        // entry level, a ratio at or below the stop triggers; in
                                        // the opposite setup, a ratio at or above it triggers.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                    }
                                }
                                else //Profit
                                {
                                    // P&L for buy-sell is the entry spread minus the current
                                    // spread, where the entry spread is leg 2's average minus leg
                                    // 1's average. A widening of StopLoss or more triggers: entry
                                    // 200 and current 450 give -250, which triggers at a StopLoss
                                    // of 250.
                                    double avgPrice2 = kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio;
                                    if ((avgPrice2 - (kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio) - (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2) <= kvp.Value.StopLoss * -1)
                                    {
                                        Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                        dic2LegStgys[strategyId].isStoplossOrder = true;

                                        exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                        executeFlag = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (Begin.objUserDetails.PrintLogs == "Yes")
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio - (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2).ToString(), StgyLogText.Stoploss_difference_ratio, (kvp.Value.StopLoss * -1).ToString()));
                                    }
                                }
                            }
                        }
                        //Sell buy square off 
                        else if (objPairOrder.BuySell1 == 2 && objPairOrder.BuySell2 == 1)
                        {
                            // Sell-buy repeats the slice rule; only pricing and the tests below
                            // differ from the buy-sell branch.
                            int sqOffQty = 0, sqOffQty1 = 0;
                            if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                            {
                                sqOffQty = objPairOrder.MinInitQty1;
                                sqOffQty1 = objPairOrder.MinInitQty2;
                            }
                            else
                            {
                                sqOffQty = kvp.Value.ExistingQty1;
                                sqOffQty1 = kvp.Value.ExistingQty2;
                            }

                            if (sqOffQty > 0 && sqOffQty1 > 0)
                            {
                                greeks ObjGreeksIn = new greeks();
                                greeks ObjGreeksIn1 = new greeks();
                                // For a sell-buy exit, leg 1 is priced at its sell-side rate and
                                // leg 2 at its buy-side rate. Both spots are the futures book's
                                // sellPrice1 rather than GetLTP.
                                if (objPairOrder.FutToken != 0)
                                {
                                    ObjGreeksIn = new greeks();
                                    ObjGreeksIn.token = objPairOrder.Token1;
                                    ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                    ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                    ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                    ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                    ObjGreeksIn.Ltp = bestRate1Sel / 100;
                                    ObjGreeksIn.spotprice = dicTokenVsDepth[objPairOrder.FutToken].sellPrice1;
                                    ObjGreeksIn.qty = sqOffQty;
                                    ObjGreeksIn.interestrate = 0;
                                    ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                    ObjGreeksIn1 = new greeks();
                                    ObjGreeksIn1.token = objPairOrder.Token2;
                                    ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                    ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                    ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                    ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                    ObjGreeksIn1.Ltp = bestRate2Buy / 100;
                                    ObjGreeksIn1.spotprice = dicTokenVsDepth[objPairOrder.FutToken].sellPrice1;
                                    ObjGreeksIn1.qty = sqOffQty1;
                                    ObjGreeksIn1.interestrate = 0;
                                    ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                }

                                if (!kvp.Value.isStopLossByPL) //Percentage
                                {
                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // The spread is leg 2's buy-side value minus leg 1's
                                        // sell-side value. The stop fires when it falls strictly
                                        // below StopLoss_Diff_Ratio: 180 triggers at 200, while
                                        // 200 does not.
                                        if ((bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4) < kvp.Value.StopLoss_Diff_Ratio.RoundOff(4))
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.StopLoss_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // The ratio is leg 1's sell-side value over leg 2's
                                        // buy-side value, with the same inclusive comparisons and
                                        // direction rule as the first two branches.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                    }
                                }
                                else //Profit
                                {
                                    // P&L for sell-buy is the current spread minus the entry
                                    // spread. A fall of StopLoss or more triggers: current 100
                                    // against entry 400 gives -300, at or below -250.
                                    double diff = bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio;
                                    double avgPrice2 = kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio;
                                    if ((diff - (avgPrice2 - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2) <= kvp.Value.StopLoss * -1)
                                    {
                                        Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                        dic2LegStgys[strategyId].isStoplossOrder = true;

                                        exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                        executeFlag = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (Begin.objUserDetails.PrintLogs == "Yes")
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio - (kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2).ToString(), StgyLogText.Stoploss_difference_ratio, (kvp.Value.StopLoss * -1).ToString()));
                                    }
                                }
                            }
                        }
                        //Sell sell square off
                        else if (objPairOrder.BuySell1 == 2 && objPairOrder.BuySell2 == 2)
                        {
                            // Sell-sell repeats the slice rule for both short legs.
                            int sqOffQty = 0, sqOffQty1 = 0;
                            if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                            {
                                sqOffQty = objPairOrder.MinInitQty1;
                                sqOffQty1 = objPairOrder.MinInitQty2;
                            }
                            else
                            {
                                sqOffQty = kvp.Value.ExistingQty1;
                                sqOffQty1 = kvp.Value.ExistingQty2;
                            }

                            if (sqOffQty > 0 && sqOffQty1 > 0)
                            {
                                greeks ObjGreeksIn = new greeks();
                                greeks ObjGreeksIn1 = new greeks();
                                // For a sell-sell exit, both legs are priced at their sell-side
                                // rates, and both spots come from GetLTP on the futures tick.
                                if (objPairOrder.FutToken != 0)
                                {
                                    ObjGreeksIn = new greeks();
                                    ObjGreeksIn.token = objPairOrder.Token1;
                                    ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                    ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                    ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                    ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                    ObjGreeksIn.Ltp = bestRate1Sel / 100;
                                    ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                    ObjGreeksIn.qty = sqOffQty;
                                    ObjGreeksIn.interestrate = 0;
                                    ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                    ObjGreeksIn1 = new greeks();
                                    ObjGreeksIn1.token = objPairOrder.Token2;
                                    ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                    ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                    ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                    ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                    ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                    ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                    ObjGreeksIn1.Ltp = bestRate2Sel / 100;
                                    ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                    ObjGreeksIn1.qty = sqOffQty1;
                                    ObjGreeksIn1.interestrate = 0;
                                    ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                    OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                    ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                }

                                if (!kvp.Value.isStopLossByPL) //Percentage
                                {
                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // The combined sell-side value of both legs is tested. The
                                        // stop fires when it rises strictly above
                                        // StopLoss_Diff_Ratio, for example 15300 against 15200.
                                        if ((bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4) > kvp.Value.StopLoss_Diff_Ratio.RoundOff(4))
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.StopLoss_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // Unlike the other three directions, the sell-sell ratio
                                        // tests are strict, using < and >. A ratio exactly equal
                                        // to StopLoss_Diff_Ratio/100 does not trigger here.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) < kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) > kvp.Value.StopLoss_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                            dic2LegStgys[strategyId].isStoplossOrder = true;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            executeFlag = true;
                                            break;
                                        }
                                    }
                                }
                                else //Profit
                                {
                                    // P&L for sell-sell is the combined average value minus the
                                    // combined current sell-side value. Entry 15000 against
                                    // current 15300 gives -300, which triggers at a StopLoss of
                                    // 250.
                                    double avgPrice1 = kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio;
                                    if ((avgPrice1 + kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(2) <= kvp.Value.StopLoss * -1)
                                    {
                                        Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.take, strategyId.ToString()));
                                        dic2LegStgys[strategyId].isStoplossOrder = true;

                                        exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                        executeFlag = true;
                                        break;
                                    }
                                    else
                                    {
                                        if (Begin.objUserDetails.PrintLogs == "Yes")
                                            Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(2).ToString(), StgyLogText.Stoploss_difference_ratio, (kvp.Value.StopLoss * -1).ToString()));
                                    }
                                }
                            }
                        }
                    }
                    //Order flash
                    if (!executeFlag)
                    {
                        // Profit taking
                        bool profitflg = false;
                        // Profit-taking needs isSqOffAllowed and the same free-quantity condition
                        // on both legs as the stop-loss stage. It is reached only when no
                        // stop-loss exit happened, because any such exit has already left the
                        // loop.
                        if (kvp.Value.isSqOffAllowed && (kvp.Value.ExistingQty1 - kvp.Value.BlockedQtySqOf1) > 0 && (kvp.Value.ExistingQty2 - kvp.Value.BlockedQtySqOf2) > 0)
                        {
                            //Buy pair square off
                            if (objPairOrder.BuySell1 == 1 && objPairOrder.BuySell2 == 1)
                            {
                                // The slice is recomputed with the same rule because the stop-loss
                                // stage's slice variables are scoped to its own blocks.
                                int sqOffQty = 0, sqOffQty1 = 0;
                                if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                                {
                                    sqOffQty = objPairOrder.MinInitQty1;
                                    sqOffQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    sqOffQty = kvp.Value.ExistingQty1;
                                    sqOffQty1 = kvp.Value.ExistingQty2;
                                }

                                // As in the stop-loss stage, a MinInitQty of 0 on either leg, when
                                // both legs exceed their minimum, gives a zero slice and skips
                                // this check.
                                if (sqOffQty > 0 && sqOffQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Greeks inputs match the buy-buy stop-loss branch: buy-side
                                    // rates on both legs, GetLTP for leg 1's spot and the futures
                                    // sellPrice1 for leg 2's.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Buy / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = sqOffQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Buy / 100;
                                        ObjGreeksIn1.spotprice = dicTokenVsDepth[objPairOrder.FutToken].sellPrice1;
                                        ObjGreeksIn1.qty = sqOffQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }
                                    // isSqOfByPL picks the profit mode independently of
                                    // isStopLossByPL. An entry can take its stop by threshold and
                                    // its profit by P&L, or the reverse.
                                    if (!kvp.Value.isSqOfByPL) //Percentage
                                    {
                                        if (objPairOrder.OrderPref == 1) //Percentage
                                        {
                                            // A buy-buy pair is closed at a profit once the
                                            // combined buy-side value reaches
                                            // SqOffOrder_Diff_Ratio. The test is inclusive, unlike
                                            // the stop test: 15200 exits at a threshold of 15200.
                                            if ((bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4) >= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4))
                                            {
                                                // The flag is cleared before exiting, so the stored
                                                // pair records this exit as not a stop-loss. No log
                                                // line is written for profit exits.
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else
                                            {
                                                if (Begin.objUserDetails.PrintLogs == "Yes")
                                                    Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4).ToString(), ", Square off difference ratio: ", kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4).ToString()));
                                            }
                                        }
                                        else if (objPairOrder.OrderPref == 2) //Fixed Numbers
                                        {
                                            // With the square-off level at or above the entry
                                            // level, profit is taken once the ratio reaches
                                            // SqOffOrder_Diff_Ratio/100 or more.
                                            // SqOffOrder_Diff_Ratio 105 exits at a ratio of 1.05.
                                            if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                // In the mirror setup, profit is taken once the
                                                // ratio falls to SqOffOrder_Diff_Ratio/100 or lower.
                                                // A square-off level of 95 exits at 0.95 or below.
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                        }
                                    }
                                    else //Profit
                                    {
                                        // P&L profit for buy-buy is the current combined value
                                        // minus the combined value at average prices. A gain of
                                        // Profit or more exits: 15400 against 15000 gives 400,
                                        // enough for a Profit of 300.
                                        double diff = (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio) + (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio);
                                        double avgPrice1 = kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio;
                                        if ((diff - (avgPrice1 + (kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio))).RoundOff(2) >= kvp.Value.Profit)
                                        {
                                            dic2LegStgys[strategyId].isStoplossOrder = false;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            profitflg = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (diff - (kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(2).ToString(), ", Square off difference ratio: ", kvp.Value.Profit.ToString()));
                                        }
                                    }
                                }
                            }
                            //Buy sell square off
                            else if (objPairOrder.BuySell1 == 1 && objPairOrder.BuySell2 == 2)
                            {
                                int sqOffQty = 0, sqOffQty1 = 0;
                                if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                                {
                                    sqOffQty = objPairOrder.MinInitQty1;
                                    sqOffQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    sqOffQty = kvp.Value.ExistingQty1;
                                    sqOffQty1 = kvp.Value.ExistingQty2;
                                }

                                if (sqOffQty > 0 && sqOffQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Greeks inputs match the buy-sell stop-loss branch: leg 1 at
                                    // its buy-side rate, leg 2 at its sell-side rate, and GetLTP
                                    // spots for both.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Buy / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = sqOffQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Sel / 100;
                                        ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn1.qty = sqOffQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }

                                    if (!kvp.Value.isSqOfByPL) //Percentage
                                    {
                                        if (objPairOrder.OrderPref == 1) //Percentage
                                        {
                                            // A buy-sell pair is closed at a profit when leg 2's
                                            // sell-side value minus leg 1's buy-side value has
                                            // fallen to SqOffOrder_Diff_Ratio or below. For
                                            // example, a spread of 150 exits at 180.
                                            if ((bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4) <= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4))
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else
                                            {
                                                if (Begin.objUserDetails.PrintLogs == "Yes")
                                                    Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4).ToString()));
                                            }
                                        }
                                        else if (objPairOrder.OrderPref == 2) //Fixed Numbers
                                        {
                                            // The ratio of leg 1's buy-side value to leg 2's
                                            // sell-side value follows the same inclusive direction
                                            // rule as the buy-buy profit test.
                                            if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                        }
                                    }
                                    else //Profit
                                    {
                                        // P&L profit for buy-sell is the entry spread minus the
                                        // current spread. Entry 400 and current 150 give 250,
                                        // which exits at a Profit of 200.
                                        double avgPrice2 = kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio;
                                        if ((avgPrice2 - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio - (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2) >= kvp.Value.Profit)
                                        {
                                            dic2LegStgys[strategyId].isStoplossOrder = false;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            profitflg = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio - (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2).ToString(), ", Square off difference ratio: ", kvp.Value.Profit.ToString()));
                                        }
                                    }
                                }
                            }
                            //Sell buy square off
                            else if (objPairOrder.BuySell1 == 2 && objPairOrder.BuySell2 == 1)
                            {
                                int sqOffQty = 0, sqOffQty1 = 0;
                                if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                                {
                                    sqOffQty = objPairOrder.MinInitQty1;
                                    sqOffQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    sqOffQty = kvp.Value.ExistingQty1;
                                    sqOffQty1 = kvp.Value.ExistingQty2;
                                }

                                if (sqOffQty > 0 && sqOffQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Greeks inputs match the sell-buy stop-loss branch: leg 1 at
                                    // its sell-side rate, leg 2 at its buy-side rate, and the
                                    // futures sellPrice1 as spot for both.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Sel / 100;
                                        ObjGreeksIn.spotprice = dicTokenVsDepth[objPairOrder.FutToken].sellPrice1;
                                        ObjGreeksIn.qty = sqOffQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Buy / 100;
                                        ObjGreeksIn1.spotprice = dicTokenVsDepth[objPairOrder.FutToken].sellPrice1;
                                        ObjGreeksIn1.qty = sqOffQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }

                                    if (!kvp.Value.isSqOfByPL) //Percentage
                                    {
                                        if (objPairOrder.OrderPref == 1) //Percentage
                                        {
                                            // A sell-buy pair is closed at a profit when leg 2's
                                            // buy-side value minus leg 1's sell-side value reaches
                                            // SqOffOrder_Diff_Ratio or more. For example, 420
                                            // exits at 400.
                                            if ((bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4) >= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4))
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else
                                            {
                                                if (Begin.objUserDetails.PrintLogs == "Yes")
                                                    Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4).ToString(), ", Square off difference ratio: ", kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4).ToString()));
                                            }
                                        }
                                        else if (objPairOrder.OrderPref == 2) //Fixed Numbers
                                        {
                                            // The ratio of leg 1's sell-side value to leg 2's
                                            // buy-side value uses the same inclusive direction
                                            // rule.
                                            if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                        }
                                    }
                                    else //Profit
                                    {
                                        // P&L profit for sell-buy is the current spread minus the
                                        // entry spread. Current 500 against entry 250 gives 250,
                                        // which exits at a Profit of 200.
                                        double diff = bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio;
                                        double avgPrice2 = kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio;
                                        if ((diff - (avgPrice2 - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2) >= kvp.Value.Profit)
                                        {
                                            dic2LegStgys[strategyId].isStoplossOrder = false;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            profitflg = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio - (kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio)).RoundOff(2).ToString(), ", Square off difference ratio: ", kvp.Value.Profit.ToString()));
                                        }
                                    }
                                }
                            }
                            //Sell sell square off
                            else if (objPairOrder.BuySell1 == 2 && objPairOrder.BuySell2 == 2)
                            {
                                int sqOffQty = 0, sqOffQty1 = 0;
                                if (kvp.Value.ExistingQty1 > objPairOrder.MinInitQty1 && kvp.Value.ExistingQty2 > objPairOrder.MinInitQty2)
                                {
                                    sqOffQty = objPairOrder.MinInitQty1;
                                    sqOffQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    sqOffQty = kvp.Value.ExistingQty1;
                                    sqOffQty1 = kvp.Value.ExistingQty2;
                                }

                                if (sqOffQty > 0 && sqOffQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Greeks inputs match the sell-sell stop-loss branch: both
                                    // legs at sell-side rates with GetLTP spots.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Sel / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = sqOffQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Sel / 100;
                                        ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn1.qty = sqOffQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }

                                    if (!kvp.Value.isSqOfByPL) //Percentage
                                    {
                                        if (objPairOrder.OrderPref == 1) //Percentage
                                        {
                                            // A sell-sell pair is closed at a profit when the
                                            // combined sell-side value has fallen to
                                            // SqOffOrder_Diff_Ratio or below. For example, 14800
                                            // exits at 14800.
                                            if ((bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4) <= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4))
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else
                                            {
                                                if (Begin.objUserDetails.PrintLogs == "Yes")
                                                    Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4).ToString()));
                                            }
                                        }
                                        else if (objPairOrder.OrderPref == 2) //Fixed Numbers
                                        {
                                            // Unlike the sell-sell stop-loss ratio tests, these
                                            // profit comparisons are inclusive, so a ratio exactly
                                            // at SqOffOrder_Diff_Ratio/100 exits.
                                            if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                            else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) / 100)
                                            {
                                                dic2LegStgys[strategyId].isStoplossOrder = false;

                                                exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                                profitflg = true;
                                                break;
                                            }
                                        }
                                    }
                                    else //Profit
                                    {
                                        // P&L profit for sell-sell is the combined average value
                                        // minus the combined current sell-side value. Entry 15000
                                        // and current 14700 give 300, which exits at a Profit of
                                        // 300.
                                        double avgPrice1 = kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio;
                                        if ((avgPrice1 + kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(2) >= kvp.Value.Profit)
                                        {
                                            dic2LegStgys[strategyId].isStoplossOrder = false;

                                            exitPosition(strategyId, 0, sqOffQty, 0, sqOffQty1, kvp.Value);
                                            profitflg = true;
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (kvp.Value.AvgExecPrice1 * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + kvp.Value.AvgExecPrice2 * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(2).ToString(), ", Square off difference ratio: ", kvp.Value.Profit.ToString()));
                                        }
                                    }
                                }
                            }
                        }
                        //New Order
                        if (!profitflg && kvp.Value.isNewOrderAllowed && (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1) < (objPairOrder.Ratio1) && (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2) < (objPairOrder.Ratio2))
                        {
                            //Buy pair
                            if (objPairOrder.BuySell1 == 1 && objPairOrder.BuySell2 == 1)
                            {
                                // New orders need isNewOrderAllowed, and on each leg, existing
                                // plus pending new quantity must still be below its Ratio target.
                                // The step is MinInitQty per leg when both legs have more than
                                // that left; otherwise each leg's full remainder is used. For
                                // example, Ratio1 200, ExistingQty1 100 and BlockedQtyNew1 50
                                // leave 50, which is not more than a MinInitQty1 of 50, so 50 is
                                // used.
                                int initQty = 0, initQty1 = 0;
                                if ((objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1)) > objPairOrder.MinInitQty1 && (objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2)) > objPairOrder.MinInitQty2)
                                {
                                    initQty = objPairOrder.MinInitQty1;
                                    initQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    initQty = objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1);
                                    initQty1 = objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2);
                                }

                                // The outer condition makes both remainders positive, so this
                                // check fails only when the MinInitQty branch was taken with a
                                // minimum of 0 or less.
                                if (initQty > 0 && initQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Entering a buy-buy pair prices both legs at their sell-side
                                    // rates, with GetLTP spots for both. The greeks objects are
                                    // filled in place here rather than replaced with new instances
                                    // first.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Sel / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = initQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Sel / 100;
                                        ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn1.qty = initQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }

                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // A buy-buy pair is entered when the combined sell-side
                                        // value is at or below NewOrder_Diff_Ratio. For example,
                                        // 14900 enters at 15000.
                                        if ((bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4) <= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4))
                                        {
                                            // createNewOrders takes the same argument shape as
                                            // exitPosition. break then ends the loop, so no
                                            // further entry can open orders on this call.
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4).ToString(), StgyLogText.New_order_diff_ratio, kvp.Value.NewOrder_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // With the square-off level at or above the entry level,
                                        // the pair is entered once the ratio of sell-side values
                                        // falls to NewOrder_Diff_Ratio/100 or lower;
                                        // NewOrder_Diff_Ratio 98 enters at 0.98. The opposite
                                        // setup enters at or above that level.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) &&
                                            (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) &&
                                            (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            //Buy sell pair
                            else if (objPairOrder.BuySell1 == 1 && objPairOrder.BuySell2 == 2)
                            {
                                int initQty = 0, initQty1 = 0;
                                if ((objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1)) > objPairOrder.MinInitQty1 && (objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2)) > objPairOrder.MinInitQty2)
                                {
                                    initQty = objPairOrder.MinInitQty1;
                                    initQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    initQty = objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1);
                                    initQty1 = objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2);
                                }

                                if (initQty > 0 && initQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Entering buy-sell prices leg 1 at its sell-side rate and leg
                                    // 2 at its buy-side rate, with GetLTP spots for both.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Sel / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = initQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Buy / 100;
                                        ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn1.qty = initQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }

                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // A buy-sell pair is entered when leg 2's buy-side value
                                        // minus leg 1's sell-side value is at least
                                        // NewOrder_Diff_Ratio. For example, 320 enters at 300. The
                                        // profit test for this direction later waits for the
                                        // opposite-side spread to fall to the square-off level.
                                        if ((bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4))
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4).ToString(), ", Square off difference ratio: ", kvp.Value.NewOrder_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // The ratio of leg 1's sell-side value to leg 2's buy-side
                                        // value follows the same inclusive direction rule as the
                                        // buy-buy entry.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Sel * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            //Sell buy pair
                            else if (objPairOrder.BuySell1 == 2 && objPairOrder.BuySell2 == 1)
                            {
                                int initQty = 0, initQty1 = 0;
                                if ((objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1)) > objPairOrder.MinInitQty1 && (objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2)) > objPairOrder.MinInitQty2)
                                {
                                    initQty = objPairOrder.MinInitQty1;
                                    initQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    initQty = objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1);
                                    initQty1 = objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2);
                                }

                                if (initQty > 0 && initQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Entering sell-buy prices leg 1 at its buy-side rate and leg
                                    // 2 at its sell-side rate, with GetLTP spots for both.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Buy / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = initQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Sel / 100;
                                        ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn1.qty = initQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }

                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // A sell-buy pair is entered when leg 2's sell-side value
                                        // minus leg 1's buy-side value is at or below
                                        // NewOrder_Diff_Ratio. For example, 180 enters at 200, and
                                        // profit is later taken as the opposite-side spread rises.
                                        if ((bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4) <= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4))
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio - bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio).RoundOff(4).ToString(), StgyLogText.Stoploss_difference_ratio, kvp.Value.NewOrder_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // The ratio of leg 1's buy-side value to leg 2's sell-side
                                        // value follows the same inclusive direction rule.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Sel * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            //Sell sell pair
                            else if (objPairOrder.BuySell1 == 2 && objPairOrder.BuySell2 == 2)
                            {
                                int initQty = 0, initQty1 = 0;
                                if ((objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1)) > objPairOrder.MinInitQty1 && (objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2)) > objPairOrder.MinInitQty2)
                                {
                                    initQty = objPairOrder.MinInitQty1;
                                    initQty1 = objPairOrder.MinInitQty2;
                                }
                                else
                                {
                                    initQty = objPairOrder.Ratio1 - (kvp.Value.ExistingQty1 + kvp.Value.BlockedQtyNew1);
                                    initQty1 = objPairOrder.Ratio2 - (kvp.Value.ExistingQty2 + kvp.Value.BlockedQtyNew2);
                                }

                                if (initQty > 0 && initQty1 > 0)
                                {
                                    greeks ObjGreeksIn = new greeks();
                                    greeks ObjGreeksIn1 = new greeks();
                                    // Entering sell-sell prices both legs at their buy-side rates,
                                    // with GetLTP spots for both.
                                    if (objPairOrder.FutToken != 0)
                                    {
                                        ObjGreeksIn = new greeks();
                                        ObjGreeksIn.token = objPairOrder.Token1;
                                        ObjGreeksIn.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice1) / 100;
                                        ObjGreeksIn.underlying = objPairOrder.Scrip1;
                                        ObjGreeksIn.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token1].tick);
                                        ObjGreeksIn.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn.optiontype = objPairOrder.OptType1;
                                        ObjGreeksIn.Ltp = bestRate1Buy / 100;
                                        ObjGreeksIn.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn.qty = initQty;
                                        ObjGreeksIn.interestrate = 0;
                                        ObjGreeksIn.exchg = objPairOrder.Exchange1;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn = ObjOCGreeksIV.CalculateGreeks(ObjGreeksIn);

                                        ObjGreeksIn1 = new greeks();
                                        ObjGreeksIn1.token = objPairOrder.Token2;
                                        ObjGreeksIn1.strikeprice = Convert.ToDouble(objPairOrder.StrikePrice2) / 100;
                                        ObjGreeksIn1.underlying = objPairOrder.Scrip2;
                                        ObjGreeksIn1.futtoken = objPairOrder.FutToken;
                                        ObjGreeksIn1.expiry = GetExpiryDate(dicTokenVsDepth[objPairOrder.Token2].tick);
                                        ObjGreeksIn1.daysrem = getDTM(GetExpiryDate(dicTokenVsDepth[objPairOrder.FutToken].tick));
                                        ObjGreeksIn1.optiontype = objPairOrder.OptType2;
                                        ObjGreeksIn1.Ltp = bestRate2Buy / 100;
                                        ObjGreeksIn1.spotprice = GetLTP(dicTokenVsDepth[objPairOrder.FutToken].tick);
                                        ObjGreeksIn1.qty = initQty1;
                                        ObjGreeksIn1.interestrate = 0;
                                        ObjGreeksIn1.exchg = objPairOrder.Exchange2;
                                        OC_CalculateIV_Greeks ObjOCGreeksIV1 = new OC_CalculateIV_Greeks();
                                        ObjGreeksIn1 = ObjOCGreeksIV1.CalculateGreeks(ObjGreeksIn1);
                                    }
                                    if (objPairOrder.OrderPref == 1)
                                    {
                                        // A sell-sell pair is entered when the combined buy-side
                                        // value reaches NewOrder_Diff_Ratio or more. For example,
                                        // 15100 enters at 15000, and profit is later taken once
                                        // the combined sell-side value falls to the square-off
                                        // level.
                                        if ((bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4))
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else
                                        {
                                            if (Begin.objUserDetails.PrintLogs == "Yes")
                                                Logger.Logger.StrategyMasterLogger.WriteLog(string.Concat(StgyLogText.Strategy_id, objPairOrder.StgyId.ToString(), StgyLogText.Difference_between_leg, (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio + bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio).RoundOff(4).ToString(), ", Square off difference ratio: ", kvp.Value.NewOrder_Diff_Ratio.RoundOff(4).ToString()));
                                        }
                                    }
                                    else if (objPairOrder.OrderPref == 2)
                                    {
                                        // The ratio of the two buy-side values follows the same
                                        // inclusive direction rule as the other entry branches.
                                        if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) <= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                        else if (kvp.Value.SqOffOrder_Diff_Ratio.RoundOff(4) < kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) && (bestRate1Buy * objPairOrder.LotSize1 * objPairOrder.Price1Ratio / (bestRate2Buy * objPairOrder.LotSize2 * objPairOrder.Price2Ratio)).RoundOff(4) >= kvp.Value.NewOrder_Diff_Ratio.RoundOff(4) / 100)
                                        {
                                            createNewOrders(strategyId, 0, initQty, 0, initQty1, kvp.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under this method's name and swallowed. Any order call
                // already made in this pass stands, and the next call starts again from the first
                // entry.
                Logger.Logger.StrategyMasterLogger.LogExceptions(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }

}
