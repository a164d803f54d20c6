/*
 * Decides, for one two-leg strategy, whether any of its custom pair entries should stop out,
 * square off or open a new pair, using current market depth for both legs. Each entry first gets a
 * price scaled by 100 and a quantity for each leg. These come either from one depth level or from
 * a quantity-weighted average snapped to multiples of 5. Three phases then run in order: stop
 * loss, square-off and new entry. Each phase sizes the order in lots, optionally runs
 * GreeksCalculator for both legs, and tests one of four OrderPref rules or a profit-and-loss rule.
 * The first order sent ends the loop, so a call issues at most one SquareOffPair or PlaceNewPair.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.SheruAmibroker;

namespace Pelralix.TradeTiger.StrategySetting {
    public partial class StgyProcess {
        /// <summary>
        /// Evaluates every custom pair entry of strategyId against the current depth of its two
        /// tokens. All inputs come from shared dictionaries: dic2LegStgys for the pair order,
        /// dicTokenVsDepth for depth and greek inputs, and dic2LegCustomEntr for the entries.
        /// Results leave the method only as side effects: the pair order's isStoplossOrder flag, a
        /// call to SquareOffPair or PlaceNewPair, and log lines. Nothing is returned, and nothing
        /// is thrown to the caller, because the whole body sits inside one try block.
        /// </summary>
        private void ProcessCustomPair(long strategyId){
            // Any exception raised below ends up in the catch at the end and stops processing of
            // the remaining custom pair entries for this call. Examples are an indexer throwing
            // for an id or token it does not hold, or a Convert.ToInt32 overflow.
            try{
                // pairOrder is the shared strategy record. Its Token, Exchange, LotSize, Ratio,
                // PriceRatio, MinInitQty, BuySell and OrderPref fields drive every branch below.
                // Its isStoplossOrder flag is written later through a second lookup on the same
                // key, so the change lands on the shared record.
                PairOrder pairOrder = dic2LegStgys[strategyId];
                int token1 = pairOrder.Token1;
                int token2 = pairOrder.Token2;
                // Both depth records are fetched once, before the loop, so every custom pair entry
                // of this strategy is judged against the same depth objects in this call.
                DepthVO depth1 = dicTokenVsDepth[token1];
                DepthVO depth2 = dicTokenVsDepth[token2];
                // leg_Custom holds the per-entry settings: thresholds, enable flags, existing and
                // blocked quantities, and average execution prices. Each entry in its
                // objCustomPairs is evaluated independently by the loop below.
                CustomPairs leg_Custom = dic2LegCustomEntr[strategyId];
                // Every order action below is followed by break, which leaves this foreach.
                // Entries after the one that acted are not looked at until the next call, so
                // enumeration order decides which entry gets to act first.
                foreach (KeyValuePair<int, CustomPairParameters> item in leg_Custom.objCustomPairs){//iterate through Custom Pairs
                    // Prices and quantities are reset for each entry because entries can pick
                    // different depth levels and averaging modes. Prices stay multiplied by 100
                    // throughout. Later code divides them by 100.00 for greek inputs and passes
                    // the scaled value, converted to int, as the order price.
                    double leg1_buy = 0, leg1_sell = 0, leg2_buy = 0, leg2_sell = 0;
                    int leg1_buyQty = 0, leg1_sellQty = 0, leg2_buyQty = 0, leg2_sellQty = 0;
                    // With isWtAvg false, the chosen level's price and quantity are used on their
                    // own. With it true, levels 1 up to the chosen one are averaged by quantity,
                    // and the price is then snapped to a multiple of 5 further down.
                    if (!item.Value.isWtAvg){
                        // Depth1 picks a level from 1 to 5. Any other value matches no case and
                        // leaves all four leg-1 values at 0. The zero quantities then fail the
                        // MinInitQty gates, so this entry takes no action in any phase.
                        switch (item.Value.Depth1){
                            case 1:
                                // Example: a Buy1 of 100.05 becomes 10005. Buy fields are read
                                // when a leg whose BuySell is 1 is stopped out or squared off, or
                                // when a leg whose BuySell is 2 is opened. Sell fields are read in
                                // the reverse cases, as the phase branches below show.
                                leg1_buy = depth1.Buy1 * 100f;
                                // If the depth quantity is fractional, Convert.ToInt32 rounds it
                                // to the nearest integer. A value outside the int range throws,
                                // and the outer catch logs it.
                                leg1_buyQty = Convert.ToInt32(depth1.Buy1Qty);
                                leg1_sell = depth1.Sell1 * 100f;
                                leg1_sellQty = Convert.ToInt32(depth1.Sell1Qty);
                                break;
                            case 2:
                                leg1_buy = depth1.Buy2 * 100f;
                                leg1_buyQty = Convert.ToInt32(depth1.Buy2Qty);
                                leg1_sell = depth1.Sell2 * 100f;
                                leg1_sellQty = Convert.ToInt32(depth1.Sell2Qty);
                                break;
                            case 3:
                                leg1_buy = depth1.Buy3 * 100f;
                                leg1_buyQty = Convert.ToInt32(depth1.Buy3Qty);
                                leg1_sell = depth1.Sell3 * 100f;
                                leg1_sellQty = Convert.ToInt32(depth1.Sell3Qty);
                                break;
                            case 4:
                                leg1_buy = depth1.Buy4 * 100f;
                                leg1_buyQty = Convert.ToInt32(depth1.Buy4Qty);
                                leg1_sell = depth1.Sell4 * 100f;
                                leg1_sellQty = Convert.ToInt32(depth1.Sell4Qty);
                                break;
                            case 5:
                                leg1_buy = depth1.Buy5 * 100f;
                                leg1_buyQty = Convert.ToInt32(depth1.Buy5Qty);
                                leg1_sell = depth1.Sell5 * 100f;
                                leg1_sellQty = Convert.ToInt32(depth1.Sell5Qty);
                                break;
                        }
                    }
                    else{
                        // Weighted mode: for level N, the price is the quantity-weighted average
                        // of levels 1 to N and the quantity is their sum. The price therefore
                        // reflects taking the whole displayed size down to that level.
                        switch (item.Value.Depth1){
                            case 1:
                                // Level 1 alone has nothing to average with, so it matches the
                                // plain case. The multiple-of-5 snapping below still applies to
                                // it.
                                leg1_buy = depth1.Buy1 * 100f;
                                leg1_buyQty = Convert.ToInt32(depth1.Buy1Qty);
                                leg1_sell = depth1.Sell1 * 100f;
                                leg1_sellQty = Convert.ToInt32(depth1.Sell1Qty);
                                break;
                            case 2:
                                // Example: Buy1 of 100.10 for 10 and Buy2 of 100.05 for 30 give
                                // (300150 + 100100) / 40 = 10006.25 on the scaled price. The
                                // snapping below lifts this to 10010. The sell side uses the same
                                // formula on the Sell fields.
                                leg1_buy = (depth1.Buy2 * depth1.Buy2Qty * 100f + depth1.Buy1Qty * depth1.Buy1 * 100f) / (depth1.Buy2Qty + depth1.Buy1Qty);
                                // The quantity is the cumulative size of levels 1 and 2. With the
                                // numbers above, leg1_buyQty is 40, and this summed figure is what
                                // gets checked against MinInitQty1 later.
                                leg1_buyQty = Convert.ToInt32(depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_sell = (depth1.Sell2 * depth1.Sell2Qty * 100f + depth1.Sell1Qty * depth1.Sell1 * 100f) / (depth1.Sell2Qty + depth1.Sell1Qty);
                                leg1_sellQty = Convert.ToInt32(depth1.Sell2Qty + depth1.Sell1Qty);
                                break;
                            case 3:
                                // Three-level average: each level's price times its quantity, all
                                // scaled by 100, summed and divided by the total quantity of the
                                // three levels.
                                leg1_buy = (depth1.Buy3 * depth1.Buy3Qty * 100f + depth1.Buy2 * depth1.Buy2Qty * 100f + depth1.Buy1Qty * depth1.Buy1 * 100f) / (depth1.Buy3Qty + depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_buyQty = Convert.ToInt32(depth1.Buy3Qty + depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_sell = (depth1.Sell3 * depth1.Sell3Qty * 100f + depth1.Sell2 * depth1.Sell2Qty * 100f + depth1.Sell1Qty * depth1.Sell1 * 100f) / (depth1.Sell3Qty + depth1.Sell2Qty + depth1.Sell1Qty);
                                // These are the same three quantities as in the average just
                                // above, summed in a different order, so the total is unchanged.
                                leg1_sellQty = Convert.ToInt32(depth1.Sell2Qty + depth1.Sell1Qty + depth1.Sell3Qty);
                                break;
                            case 4:
                                // Four-level version of the same formula. Only the number of terms
                                // grows; the scale and the division by summed quantity are
                                // unchanged.
                                leg1_buy = (depth1.Buy4 * depth1.Buy4Qty * 100f + depth1.Buy3 * depth1.Buy3Qty * 100f + depth1.Buy2 * depth1.Buy2Qty * 100f + depth1.Buy1Qty * depth1.Buy1 * 100f) / (depth1.Buy4Qty + depth1.Buy3Qty + depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_buyQty = Convert.ToInt32(depth1.Buy4Qty + depth1.Buy3Qty + depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_sell = (depth1.Sell4 * depth1.Sell4Qty * 100f + depth1.Sell3 * depth1.Sell3Qty * 100f + depth1.Sell2 * depth1.Sell2Qty * 100f + depth1.Sell1Qty * depth1.Sell1 * 100f) / (depth1.Sell4Qty + depth1.Sell3Qty + depth1.Sell2Qty + depth1.Sell1Qty);
                                leg1_sellQty = Convert.ToInt32(depth1.Sell4Qty + depth1.Sell3Qty + depth1.Sell2Qty + depth1.Sell1Qty);
                                break;
                            case 5:
                                // Five levels is the deepest choice. Depth1 values above 5 fall
                                // through every case and leave leg 1 at zero, which also skips the
                                // snapping effect because zero stays zero.
                                leg1_buy = (depth1.Buy5 * depth1.Buy5Qty * 100f + depth1.Buy4 * depth1.Buy4Qty * 100f + depth1.Buy3 * depth1.Buy3Qty * 100f + depth1.Buy2 * depth1.Buy2Qty * 100f + depth1.Buy1Qty * depth1.Buy1 * 100f) / (depth1.Buy5Qty + depth1.Buy4Qty + depth1.Buy3Qty + depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_buyQty = Convert.ToInt32(depth1.Buy5Qty + depth1.Buy4Qty + depth1.Buy3Qty + depth1.Buy2Qty + depth1.Buy1Qty);
                                leg1_sell = (depth1.Sell5 * depth1.Sell5Qty * 100f + depth1.Sell4 * depth1.Sell4Qty * 100f + depth1.Sell3 * depth1.Sell3Qty * 100f + depth1.Sell2 * depth1.Sell2Qty * 100f + depth1.Sell1Qty * depth1.Sell1 * 100f) / (depth1.Sell5Qty + depth1.Sell4Qty + depth1.Sell3Qty + depth1.Sell2Qty + depth1.Sell1Qty);
                                leg1_sellQty = Convert.ToInt32(depth1.Sell5Qty + depth1.Sell4Qty + depth1.Sell3Qty + depth1.Sell2Qty + depth1.Sell1Qty);
                                break;
                        }
                        // The buy price is rounded up to the next multiple of 5 on the scaled
                        // price. Example: 10006.25 ceils to 10007, 10007 % 5 = 2, so 3 is added
                        // and leg1_buy becomes 10010. An exact multiple such as 10005 has
                        // remainder 0 and is kept as is.
                        double leg1_BuyWavg = Math.Ceiling(leg1_buy) % 5 > 0 ? 5 - Math.Ceiling(leg1_buy) % 5 : 0;
                        leg1_buy = Math.Ceiling(leg1_buy) + leg1_BuyWavg;
                        // The sell price is ceiled and then pulled down by its remainder, so it
                        // lands on a multiple of 5 at or below the ceiled value. Example: 10012.4
                        // ceils to 10013, remainder 3, result 10010. Likewise 10010.2 ceils to
                        // 10011, remainder 1, result 10010.
                        double leg1_SellWavg = Math.Ceiling(leg1_sell) % 5;
                        leg1_sell = Math.Ceiling(leg1_sell) - leg1_SellWavg;
                    }
                    // Leg 2 is priced exactly like leg 1 but from depth2, using its own Depth2
                    // choice and the same isWtAvg flag. The two legs can therefore read different
                    // depth levels.
                    if (!item.Value.isWtAvg){
                        // As for leg 1, a Depth2 outside 1 to 5 leaves all leg-2 values at 0 and
                        // so blocks every phase for this entry.
                        switch (item.Value.Depth2){
                            case 1:
                                leg2_buy = depth2.Buy1 * 100f;
                                leg2_buyQty = Convert.ToInt32(depth2.Buy1Qty);
                                leg2_sell = depth2.Sell1 * 100f;
                                leg2_sellQty = Convert.ToInt32(depth2.Sell1Qty);
                                break;
                            case 2:
                                leg2_buy = depth2.Buy2 * 100f;
                                leg2_buyQty = Convert.ToInt32(depth2.Buy2Qty);
                                leg2_sell = depth2.Sell2 * 100f;
                                leg2_sellQty = Convert.ToInt32(depth2.Sell2Qty);
                                break;
                            case 3:
                                leg2_buy = depth2.Buy3 * 100f;
                                leg2_buyQty = Convert.ToInt32(depth2.Buy3Qty);
                                leg2_sell = depth2.Sell3 * 100f;
                                leg2_sellQty = Convert.ToInt32(depth2.Sell3Qty);
                                break;
                            case 4:
                                leg2_buy = depth2.Buy4 * 100f;
                                leg2_buyQty = Convert.ToInt32(depth2.Buy4Qty);
                                leg2_sell = depth2.Sell4 * 100f;
                                leg2_sellQty = Convert.ToInt32(depth2.Sell4Qty);
                                break;
                            case 5:
                                leg2_buy = depth2.Buy5 * 100f;
                                leg2_buyQty = Convert.ToInt32(depth2.Buy5Qty);
                                leg2_sell = depth2.Sell5 * 100f;
                                leg2_sellQty = Convert.ToInt32(depth2.Sell5Qty);
                                break;
                        }
                    }
                    else{
                        // Weighted leg-2 prices use the same cumulative-average formula as leg 1,
                        // applied to depth2 and its own Depth2 level.
                        switch (item.Value.Depth2){
                            case 1:
                                leg2_buy = depth2.Buy1 * 100f;
                                leg2_buyQty = Convert.ToInt32(depth2.Buy1Qty);
                                leg2_sell = depth2.Sell1 * 100f;
                                leg2_sellQty = Convert.ToInt32(depth2.Sell1Qty);
                                break;
                            case 2:
                                // Example: Buy1 of 200.20 for 5 and Buy2 of 200.15 for 15 give
                                // (300225 + 100100) / 20 = 20016.25 on the scaled price, with a
                                // quantity of 20.
                                leg2_buy = (depth2.Buy2 * depth2.Buy2Qty * 100f + depth2.Buy1Qty * depth2.Buy1 * 100f) / (depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_buyQty = Convert.ToInt32(depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_sell = (depth2.Sell2 * depth2.Sell2Qty * 100f + depth2.Sell1Qty * depth2.Sell1 * 100f) / (depth2.Sell2Qty + depth2.Sell1Qty);
                                leg2_sellQty = Convert.ToInt32(depth2.Sell2Qty + depth2.Sell1Qty);
                                break;
                            case 3:
                                leg2_buy = (depth2.Buy3 * depth2.Buy3Qty * 100f + depth2.Buy2 * depth2.Buy2Qty * 100f + depth2.Buy1Qty * depth2.Buy1 * 100f) / (depth2.Buy3Qty + depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_buyQty = Convert.ToInt32(depth2.Buy3Qty + depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_sell = (depth2.Sell3 * depth2.Sell3Qty * 100f + depth2.Sell2 * depth2.Sell2Qty * 100f + depth2.Sell1Qty * depth2.Sell1 * 100f) / (depth2.Sell3Qty + depth2.Sell2Qty + depth2.Sell1Qty);
                                leg2_sellQty = Convert.ToInt32(depth2.Sell2Qty + depth2.Sell1Qty + depth2.Sell3Qty);
                                break;
                            case 4:
                                leg2_buy = (depth2.Buy4 * depth2.Buy4Qty * 100f + depth2.Buy3 * depth2.Buy3Qty * 100f + depth2.Buy2 * depth2.Buy2Qty * 100f + depth2.Buy1Qty * depth2.Buy1 * 100f) / (depth2.Buy4Qty + depth2.Buy3Qty + depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_buyQty = Convert.ToInt32(depth2.Buy4Qty + depth2.Buy3Qty + depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_sell = (depth2.Sell4 * depth2.Sell4Qty * 100f + depth2.Sell3 * depth2.Sell3Qty * 100f + depth2.Sell2 * depth2.Sell2Qty * 100f + depth2.Sell1Qty * depth2.Sell1 * 100f) / (depth2.Sell4Qty + depth2.Sell3Qty + depth2.Sell2Qty + depth2.Sell1Qty);
                                leg2_sellQty = Convert.ToInt32(depth2.Sell4Qty + depth2.Sell3Qty + depth2.Sell2Qty + depth2.Sell1Qty);
                                break;
                            case 5:
                                leg2_buy = (depth2.Buy5 * depth2.Buy5Qty * 100f + depth2.Buy4 * depth2.Buy4Qty * 100f + depth2.Buy3 * depth2.Buy3Qty * 100f + depth2.Buy2 * depth2.Buy2Qty * 100f + depth2.Buy1Qty * depth2.Buy1 * 100f) / (depth2.Buy5Qty + depth2.Buy4Qty + depth2.Buy3Qty + depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_buyQty = Convert.ToInt32(depth2.Buy5Qty + depth2.Buy4Qty + depth2.Buy3Qty + depth2.Buy2Qty + depth2.Buy1Qty);
                                leg2_sell = (depth2.Sell5 * depth2.Sell5Qty * 100f + depth2.Sell4 * depth2.Sell4Qty * 100f + depth2.Sell3 * depth2.Sell3Qty * 100f + depth2.Sell2 * depth2.Sell2Qty * 100f + depth2.Sell1Qty * depth2.Sell1 * 100f) / (depth2.Sell5Qty + depth2.Sell4Qty + depth2.Sell3Qty + depth2.Sell2Qty + depth2.Sell1Qty);
                                leg2_sellQty = Convert.ToInt32(depth2.Sell5Qty + depth2.Sell4Qty + depth2.Sell3Qty + depth2.Sell2Qty + depth2.Sell1Qty);
                                break;
                        }
                        // Leg-2 snapping mirrors leg 1. With 20016.25, the buy price ceils to
                        // 20017 and rises to 20020. A sell price of 20016.25 also ceils to 20017
                        // but drops by its remainder of 2 to 20015.
                        double leg2_BuyWavg = Math.Ceiling(leg2_buy) % 5 > 0 ? 5 - Math.Ceiling(leg2_buy) % 5 : 0;
                        leg2_buy = Math.Ceiling(leg2_buy) + leg2_BuyWavg;
                        double leg2_SellWavg = Math.Ceiling(leg2_sell) % 5;
                        leg2_sell = Math.Ceiling(leg2_sell) - leg2_SellWavg;
                    }
                    // For legs on MCX or MCXSX, the depth quantities are multiplied by LotSize1
                    // before any gate, so MinInitQty1 and later checks see the multiplied figure.
                    // Other exchanges keep the raw depth quantity. The string test is exact and
                    // case-sensitive. Example: 3 at lot size 100 becomes 300.
                    if (pairOrder.Exchange1 == "MCX" || pairOrder.Exchange1 == "MCXSX"){
                        leg1_buyQty *= pairOrder.LotSize1;
                        leg1_sellQty *= pairOrder.LotSize1;
                    }
                    // Same scaling for leg 2, with its own exchange and LotSize2. Each leg is
                    // tested separately, so one pair can mix scaled and unscaled quantities.
                    if (pairOrder.Exchange2 == "MCX" || pairOrder.Exchange2 == "MCXSX"){
                        leg2_buyQty *= pairOrder.LotSize2;
                        leg2_sellQty *= pairOrder.LotSize2;
                    }
                    // bClearAll is set only where a stop loss fires, always just before a break
                    // that leaves the loop. So the square-off and new-order phases run only for an
                    // entry whose stop-loss checks did not fire.
                    bool bClearAll = false;
                    // Stop-loss phase: it runs only when stop losses are enabled for the entry and
                    // both legs hold a positive existing quantity. The positive ExistingQty2 also
                    // keeps the existing-lot ratio in each branch below away from a zero divisor.
                    if (item.Value.isStopLossAllowed && item.Value.ExistingQty1 > 0 && item.Value.ExistingQty2 > 0){
                        // Both legs bought: exit pricing uses the Buy side of each depth
                        // (leg1_buy, leg2_buy) and the Buy-side quantities.
                        if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 1){/*.................... BUY - BUY ....................*/
                            int exephysqty1 = 0;
                            // The depth quantity acts only as a gate. A leg qualifies when the
                            // displayed quantity reaches MinInitQty1; otherwise exephysqty1 stays
                            // 0. Example: 40 against a minimum of 50 gives 0 and blocks the stop
                            // loss for this entry.
                            if (leg1_buyQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_buyQty;
                            int exephysqty2 = 0;
                            if (leg2_buyQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_buyQty;
                            // quantity is positive only when both legs passed their gate. The
                            // order sizes actually sent are then recomputed from existing holdings
                            // and lot sizes, not taken from the depth.
                            int quantity = Math.Min(exephysqty1, exephysqty2);
                            if (quantity > 0){
                                // The configured Ratio1/Ratio2 quotient is written to the log next
                                // to the existing-lot ratio below, so the two can be compared in
                                // the log.
                                double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                // Held lots of leg 1 divided by held lots of leg 2. Example:
                                // ExistingQty1 of 600 with LotSize1 of 100 is 6 lots, and
                                // ExistingQty2 of 300 with LotSize2 of 100 is 3 lots, so
                                // outstanding_ratio is 2.
                                double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                // If either leg holds no more than its MinInitQty, the whole
                                // existing quantity of each leg is exited, cut down to whole lots.
                                // Otherwise a slice sized by the existing-lot ratio is exited, as
                                // the two branches below compute.
                                if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                    exephysqty1 = item.Value.ExistingQty1;
                                    exephysqty2 = item.Value.ExistingQty2;
                                    // Integer division truncates to whole lots. Example: 250 with
                                    // LotSize1 of 100 gives 2 * 100 = 200. A holding smaller than
                                    // one lot gives 0, which fails the size check further down and
                                    // skips this phase's rules.
                                    exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                    exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                }
                                else if (outstanding_ratio >= 1){
                                    // Math.Round with 0 digits rounds halves to the nearest even
                                    // number. The result is divided back into lots and ceiled.
                                    // Example: a ratio of 2.5 at lot size 100 gives 250, then 2.5
                                    // lots, then 3 lots, so exephysqty1 is 300.
                                    double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                    double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                    exephysqty2 = pairOrder.LotSize2;
                                    exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                }
                                else{
                                    double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                    double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                    exephysqty1 = pairOrder.LotSize1;
                                    exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                }
                            }
                            // Both exit sizes must be positive. Otherwise the stop-loss rules are
                            // skipped and, with bClearAll still false, the entry moves on to the
                            // square-off phase.
                            if (exephysqty1 > 0 && exephysqty2 > 0){
                                // These fresh greeks objects are what OrderPref 3 and 4 compare
                                // when the pair has no future token. The block below fills them
                                // only for a non-zero FutToken.
                                greeks greek1 = new greeks();
                                greeks greek2 = new greeks();
                                // Greeks are computed only when the pair has a future token, whose
                                // depth record supplies days remaining and spot price. OrderPref 1
                                // and 2 and the P&L rule do not read the greeks, although they are
                                // still computed when a future token exists.
                                if (pairOrder.FutToken != 0){
                                    greek1 = new greeks();
                                    greek1.token = pairOrder.Token1;
                                    // StrikePrice1 is divided by 100.00, the same factor that
                                    // turns the scaled leg price back into Ltp below.
                                    greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                    greek1.underlying = pairOrder.Scrip1;
                                    greek1.futtoken = pairOrder.FutToken;
                                    // The expiry is taken by passing the leg token's depth tick
                                    // through wUtil.s2d. Days remaining come from the future
                                    // token's tick, passed through the same call and then
                                    // GetDaysRemaining.
                                    greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                    greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek1.optiontype = pairOrder.OptType1;
                                    // Ltp is the scaled price used by the trigger and the order,
                                    // divided by 100.00. For example, 10010 becomes 100.10 again.
                                    greek1.Ltp = leg1_buy / 100.00;
                                    // In this branch, leg 1 takes its spot from the future token's
                                    // tick converted to double, while leg 2 below takes the
                                    // future's Sell1.
                                    greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                    greek1.qty = exephysqty1;
                                    greek1.interestrate = 0;
                                    greek1.exchg = pairOrder.Exchange1;
                                    GreeksCalculator Gr001 = new GreeksCalculator();
                                    // GreeksCalc returns a greeks object that replaces greek1. Its
                                    // volatility and vega fields are what OrderPref 3 and 4
                                    // compare below.
                                    greek1 = Gr001.GreeksCalc(greek1);
                                    greek2 = new greeks();
                                    greek2.token = pairOrder.Token2;
                                    greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                    greek2.underlying = pairOrder.Scrip2;
                                    greek2.futtoken = pairOrder.FutToken;
                                    greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                    greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek2.optiontype = pairOrder.OptType2;
                                    greek2.Ltp = leg2_buy / 100.00;
                                    greek2.spotprice = dicTokenVsDepth[pairOrder.FutToken].Sell1;
                                    greek2.qty = exephysqty2;
                                    greek2.interestrate = 0;
                                    greek2.exchg = pairOrder.Exchange2;
                                    GreeksCalculator Gr002 = new GreeksCalculator();
                                    greek2 = Gr002.GreeksCalc(greek2);
                                }
                                // isStopLossByPL chooses between the OrderPref rules and a
                                // profit-and-loss rule based on average execution prices. Only one
                                // of the two is tested for this entry.
                                if (!item.Value.isStopLossByPL){
                                    // OrderPref 1 is a value test. Each leg's value is its scaled
                                    // price times its LotSize and PriceRatio, and for two bought
                                    // legs the two values are added.
                                    if (pairOrder.OrderPref == 1){
                                        // The stop fires when the combined Buy-side value, rounded
                                        // to 4 places, falls below StopLoss_Diff_Ratio, compared
                                        // directly on the scaled prices. Example: 10010 * 50 * 1 +
                                        // 20020 * 25 * 1 = 1001000. That fires for a threshold of
                                        // 1002000 but not for 1000000.
                                        if (Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio, 4) < Math.Round(item.Value.StopLoss_Diff_Ratio, 4)){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            // The shared pair record is flagged as a stop-loss
                                            // exit before SquareOffPair runs, so anything reading
                                            // dic2LegStgys[strategyId] during or after that call
                                            // sees the flag. A normal square-off below sets it
                                            // back to false.
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            // Prices go to SquareOffPair as ints on the scaled
                                            // price. Convert.ToInt32 rounds to the nearest
                                            // integer, ties to even. In weighted mode this changes
                                            // nothing, because the prices are already whole
                                            // multiples of 5.
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            // break leaves the foreach loop, not just this branch.
                                            // No later custom pair entry is examined in this call,
                                            // and this entry's square-off and new-order phases are
                                            // skipped.
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // OrderPref 2 is a ratio test: r is the leg-1 value over
                                        // the leg-2 value, rounded to 4 places, and thresholds are
                                        // divided by 100. When SqOffOrder_Diff_Ratio is at least
                                        // NewOrder_Diff_Ratio, the stop fires for r at or below
                                        // StopLoss_Diff_Ratio/100. Example: values 500500 and
                                        // 500500 give r = 1.0, so a threshold of 90 (0.90) does
                                        // not fire.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                        // When SqOffOrder_Diff_Ratio is below NewOrder_Diff_Ratio,
                                        // the band is mirrored and the stop fires for r at or
                                        // above StopLoss_Diff_Ratio/100. For any given settings,
                                        // only one of these two checks can apply.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // OrderPref 3: with both legs bought, the stop fires when
                                        // the summed volatility of the two greeks results drops
                                        // below StopLoss_Diff_Ratio. Without a future token, these
                                        // are the fields of freshly constructed greeks objects.
                                        if (greek1.volatility + greek2.volatility < item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // OrderPref 4 is the same test on summed vega. An
                                        // OrderPref other than 1 to 4 matches no branch, so no
                                        // rule-based stop loss fires and the entry continues to
                                        // the square-off phase.
                                        if (greek1.vega + greek2.vega < item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                }
                                else{
                                    //Stop Loss By PL
                                    if (Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - (item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio + item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio), 2) <= item.Value.StopLoss * -1){
                                        wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                        dic2LegStgys[strategyId].isStoplossOrder = true;
                                        SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                        bClearAll = true;//don't insert new pair
                                        break;
                                    }
                                }
                            }
                        }
                        else if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 2){/*.................... BUY - SELL ....................*/
                            int exephysqty1 = 0;
                            if (leg1_buyQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_buyQty;
                            int exephysqty2 = 0;
                            // The sold leg is gated on its Sell-side quantity, so in this
                            // combination the two gates read different sides of the two books.
                            if (leg2_sellQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_sellQty;
                            int quantity = Math.Min(exephysqty1, exephysqty2);
                            if (quantity > 0){
                                double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                // This is the same existing-lot ratio as in the buy-buy branch,
                                // and sizing follows the same three cases: whole holdings, leg 1
                                // at least as large, or leg 2 larger.
                                double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                    exephysqty1 = item.Value.ExistingQty1;
                                    exephysqty2 = item.Value.ExistingQty2;
                                    exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                    exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                }
                                else if (outstanding_ratio >= 1){
                                    double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                    double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                    exephysqty2 = pairOrder.LotSize2;
                                    exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                }
                                else{
                                    double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                    double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                    exephysqty1 = pairOrder.LotSize1;
                                    exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                }
                            }
                            if (exephysqty1 > 0 && exephysqty2 > 0){
                                greeks greek1 = new greeks();
                                greeks greek2 = new greeks();
                                // The greek inputs follow the buy-buy branch, except that both
                                // legs take their spot from the future token's tick and leg 2's
                                // Ltp comes from leg2_sell.
                                if (pairOrder.FutToken != 0){
                                    greek1 = new greeks();
                                    greek1.token = pairOrder.Token1;
                                    greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                    greek1.underlying = pairOrder.Scrip1;
                                    greek1.futtoken = pairOrder.FutToken;
                                    greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                    greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek1.optiontype = pairOrder.OptType1;
                                    greek1.Ltp = leg1_buy / 100.00;
                                    greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                    greek1.qty = exephysqty1;
                                    greek1.interestrate = 0;
                                    greek1.exchg = pairOrder.Exchange1;
                                    GreeksCalculator Gr001 = new GreeksCalculator();
                                    greek1 = Gr001.GreeksCalc(greek1);
                                    greek2 = new greeks();
                                    greek2.token = pairOrder.Token2;
                                    greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                    greek2.underlying = pairOrder.Scrip2;
                                    greek2.futtoken = pairOrder.FutToken;
                                    greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                    greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek2.optiontype = pairOrder.OptType2;
                                    greek2.Ltp = leg2_sell / 100.00;
                                    greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                    greek2.qty = exephysqty2;
                                    greek2.interestrate = 0;
                                    greek2.exchg = pairOrder.Exchange2;
                                    GreeksCalculator Gr002 = new GreeksCalculator();
                                    greek2 = Gr002.GreeksCalc(greek2);
                                }
                                if (!item.Value.isStopLossByPL){
                                    if (pairOrder.OrderPref == 1){
                                        // OrderPref 1 for buy-sell uses a spread: the leg-2 sell
                                        // value minus the leg-1 buy value, each times LotSize and
                                        // PriceRatio. The stop fires when this spread rises above
                                        // StopLoss_Diff_Ratio. Example: 20020 * 25 - 10010 * 50 =
                                        // 0, which fires only for a negative threshold.
                                        if (Math.Round(leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio, 4) > Math.Round(item.Value.StopLoss_Diff_Ratio, 4)){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            // The exit is sent at leg1_buy and leg2_sell, the same
                                            // prices the trigger used, rounded to ints.
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // The ratio rule works as in buy-buy, with r built from
                                        // the leg-1 buy value over the leg-2 sell value and the
                                        // same two-way band chosen by the SqOff and NewOrder
                                        // thresholds.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // Volatility difference, leg 1 minus leg 2. The stop fires
                                        // when it exceeds StopLoss_Diff_Ratio, the reverse
                                        // direction of the buy-buy sum test.
                                        if (greek1.volatility - greek2.volatility > item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Vega difference, leg 1 minus leg 2, with the same
                                        // direction as the volatility rule just above.
                                        if (greek1.vega - greek2.vega > item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                }
                                else{
                                    //Stop Loss By PL
                                    if (Math.Round(item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio - item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio - (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio), 2) <= item.Value.StopLoss * -1){
                                        wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                        dic2LegStgys[strategyId].isStoplossOrder = true;
                                        SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                        bClearAll = true;//don't insert new pair
                                        break;
                                    }
                                }
                            }
                        }
                        else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 1){/*.................... SELL - BUY ....................*/
                            int exephysqty1 = 0;
                            if (leg1_sellQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_sellQty;
                            int exephysqty2 = 0;
                            if (leg2_buyQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_buyQty;
                            int quantity = Math.Min(exephysqty1, exephysqty2);
                            if (quantity > 0){
                                double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                    exephysqty1 = item.Value.ExistingQty1;
                                    exephysqty2 = item.Value.ExistingQty2;
                                    exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                    exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                }
                                else if (outstanding_ratio >= 1){
                                    double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                    double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                    exephysqty2 = pairOrder.LotSize2;
                                    exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                }
                                else{
                                    double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                    double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                    exephysqty1 = pairOrder.LotSize1;
                                    exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                }
                            }
                            if (exephysqty1 > 0 && exephysqty2 > 0){
                                greeks greek1 = new greeks();
                                greeks greek2 = new greeks();
                                // In this branch, both greek inputs take their spot from the
                                // future token's Sell1 rather than its tick, with Ltp from
                                // leg1_sell and leg2_buy.
                                if (pairOrder.FutToken != 0){
                                    greek1 = new greeks();
                                    greek1.token = pairOrder.Token1;
                                    greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                    greek1.underlying = pairOrder.Scrip1;
                                    greek1.futtoken = pairOrder.FutToken;
                                    greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                    greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek1.optiontype = pairOrder.OptType1;
                                    greek1.Ltp = leg1_sell / 100.00;
                                    greek1.spotprice = dicTokenVsDepth[pairOrder.FutToken].Sell1;
                                    greek1.qty = exephysqty1;
                                    greek1.interestrate = 0;
                                    greek1.exchg = pairOrder.Exchange1;
                                    GreeksCalculator Gr001 = new GreeksCalculator();
                                    greek1 = Gr001.GreeksCalc(greek1);
                                    greek2 = new greeks();
                                    greek2.token = pairOrder.Token2;
                                    greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                    greek2.underlying = pairOrder.Scrip2;
                                    greek2.futtoken = pairOrder.FutToken;
                                    greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                    greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek2.optiontype = pairOrder.OptType2;
                                    greek2.Ltp = leg2_buy / 100.00;
                                    greek2.spotprice = dicTokenVsDepth[pairOrder.FutToken].Sell1;
                                    greek2.qty = exephysqty2;
                                    greek2.interestrate = 0;
                                    greek2.exchg = pairOrder.Exchange2;
                                    GreeksCalculator Gr002 = new GreeksCalculator();
                                    greek2 = Gr002.GreeksCalc(greek2);
                                }
                                if (!item.Value.isStopLossByPL){
                                    if (pairOrder.OrderPref == 1){
                                        // The spread is the leg-2 buy value minus the leg-1 sell
                                        // value. The stop fires when it falls below
                                        // StopLoss_Diff_Ratio, the mirror of the buy-sell test.
                                        if (Math.Round(leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio, 4) < Math.Round(item.Value.StopLoss_Diff_Ratio, 4)){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // Ratio rule with r as the leg-1 sell value over the leg-2
                                        // buy value. The band logic is the same as in the other
                                        // combinations.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // The volatility difference here is leg 2 minus leg 1, and
                                        // the stop fires when it falls below the threshold.
                                        if (greek2.volatility - greek1.volatility < item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Vega difference, leg 2 minus leg 1; the stop fires below
                                        // the threshold, matching the volatility rule.
                                        if (greek2.vega - greek1.vega < item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                }
                                else{
                                    //Stop Loss By PL
                                    if (Math.Round(leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio - (item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio - item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio), 2) <= item.Value.StopLoss * -1){
                                        wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                        dic2LegStgys[strategyId].isStoplossOrder = true;
                                        SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                        bClearAll = true;//don't insert new pair
                                        break;
                                    }
                                }
                            }
                        }
                        else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 2){/*.................... SELL - SELL ....................*/
                            int exephysqty1 = 0;
                            if (leg1_sellQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_sellQty;
                            int exephysqty2 = 0;
                            if (leg2_sellQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_sellQty;
                            int quantity = Math.Min(exephysqty1, exephysqty2);
                            if (quantity > 0){
                                double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                    exephysqty1 = item.Value.ExistingQty1;
                                    exephysqty2 = item.Value.ExistingQty2;
                                    exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                    exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                }
                                else if (outstanding_ratio >= 1){
                                    double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                    double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                    exephysqty2 = pairOrder.LotSize2;
                                    exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                }
                                else{
                                    double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                    double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                    exephysqty1 = pairOrder.LotSize1;
                                    exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                }
                            }
                            if (exephysqty1 > 0 && exephysqty2 > 0){
                                greeks greek1 = new greeks();
                                greeks greek2 = new greeks();
                                // Greek inputs here take their spot from the future token's tick
                                // for both legs, with Ltp from the two sell prices.
                                if (pairOrder.FutToken != 0){
                                    greek1 = new greeks();
                                    greek1.token = pairOrder.Token1;
                                    greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                    greek1.underlying = pairOrder.Scrip1;
                                    greek1.futtoken = pairOrder.FutToken;
                                    greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                    greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek1.optiontype = pairOrder.OptType1;
                                    greek1.Ltp = leg1_sell / 100.00;
                                    greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                    greek1.qty = exephysqty1;
                                    greek1.interestrate = 0;
                                    greek1.exchg = pairOrder.Exchange1;
                                    GreeksCalculator Gr001 = new GreeksCalculator();
                                    greek1 = Gr001.GreeksCalc(greek1);
                                    greek2 = new greeks();
                                    greek2.token = pairOrder.Token2;
                                    greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                    greek2.underlying = pairOrder.Scrip2;
                                    greek2.futtoken = pairOrder.FutToken;
                                    greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                    greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                    greek2.optiontype = pairOrder.OptType2;
                                    greek2.Ltp = leg2_sell / 100.00;
                                    greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                    greek2.qty = exephysqty2;
                                    greek2.interestrate = 0;
                                    greek2.exchg = pairOrder.Exchange2;
                                    GreeksCalculator Gr002 = new GreeksCalculator();
                                    greek2 = Gr002.GreeksCalc(greek2);
                                }
                                if (!item.Value.isStopLossByPL){
                                    if (pairOrder.OrderPref == 1){
                                        // Combined Sell-side value. The stop fires when it climbs
                                        // above StopLoss_Diff_Ratio, the mirror of the buy-buy
                                        // test.
                                        if (Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio, 4) > Math.Round(item.Value.StopLoss_Diff_Ratio, 4)){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // In this combination the first ratio check is strict: r
                                        // must be below StopLoss_Diff_Ratio/100, so an r exactly
                                        // equal to that value does not fire here.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) < Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                        // Mirrored band: with SqOffOrder_Diff_Ratio below
                                        // NewOrder_Diff_Ratio, the stop fires at or above
                                        // StopLoss_Diff_Ratio/100.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.StopLoss_Diff_Ratio, 4) / 100){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // For two sold legs, a summed volatility above the
                                        // threshold triggers the stop.
                                        if (greek1.volatility + greek2.volatility > item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Summed vega above the threshold triggers the stop, in
                                        // the same direction as the volatility rule.
                                        if (greek1.vega + greek2.vega > item.Value.StopLoss_Diff_Ratio){
                                            wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                            dic2LegStgys[strategyId].isStoplossOrder = true;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bClearAll = true;//don't insert new pair
                                            break;
                                        }
                                    }
                                }
                                else{
                                    //Stop Loss By PL
                                    if (Math.Round(item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio + item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio - (leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 2) <= item.Value.StopLoss * -1){
                                        wWLogger.LogVariables(LogSource.App, "Stop loss order for strategy " + strategyId.ToString());
                                        dic2LegStgys[strategyId].isStoplossOrder = true;
                                        SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                        bClearAll = true;//don't insert new pair
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // Square-off phase, reached only when no stop loss fired above for this entry.
                    if (!bClearAll){
                        // bSquaredOff keeps this entry out of the new-order phase. Like bClearAll,
                        // it is set just before a break.
                        bool bSquaredOff = false;
                        // Runs only when square-off is enabled and both legs hold existing
                        // quantity. Sizing and greek steps in each branch repeat those of the
                        // stop-loss phase, so a change to one phase's sizing needs the same change
                        // here.
                        if (item.Value.isSqOffAllowed && item.Value.ExistingQty1 > 0 && item.Value.ExistingQty2 > 0){
                            // Both legs bought: square-off prices and gates use the Buy side, as
                            // the stop loss did.
                            if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 1){/*.................... BUY - BUY ....................*/
                                int exephysqty1 = 0;
                                if (leg1_buyQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_buyQty;
                                int exephysqty2 = 0;
                                if (leg2_buyQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_buyQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                    double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                    wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                    wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                    if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                        exephysqty1 = item.Value.ExistingQty1;
                                        exephysqty2 = item.Value.ExistingQty2;
                                        exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                        exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                    }
                                    else if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_buy / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_buy / 100.00;
                                        greek2.spotprice = dicTokenVsDepth[pairOrder.FutToken].Sell1;
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    // isSqOfByPL, a separate flag from isStopLossByPL, chooses
                                    // between rule-based exits and the P&L profit exit for this
                                    // phase.
                                    if (!item.Value.isSqOfByPL){
                                        if (pairOrder.OrderPref == 1){
                                            // Profit exit for two bought legs when the combined
                                            // value reaches SqOffOrder_Diff_Ratio or more. With a
                                            // lower stop threshold, the position exits on either
                                            // side of a band: below StopLoss_Diff_Ratio as a stop,
                                            // or at or above SqOffOrder_Diff_Ratio here.
                                            if (Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio, 4) >= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4)){
                                                // The flag is cleared, so a stop-loss mark left from
                                                // an earlier exit does not carry over to this normal
                                                // exit.
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 2){
                                            // With SqOffOrder_Diff_Ratio at least
                                            // NewOrder_Diff_Ratio, the exit fires when r reaches
                                            // SqOffOrder_Diff_Ratio/100 or more. Example: New 95,
                                            // SqOff 105 and StopLoss 90 give entry at r ≤ 0.95,
                                            // exit at r ≥ 1.05, and stop at r ≤ 0.90.
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                            // Mirrored band: the exit fires when r falls to
                                            // SqOffOrder_Diff_Ratio/100 or below.
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 3){
                                            // Summed volatility at or above the square-off
                                            // threshold triggers the exit.
                                            if (greek1.volatility + greek2.volatility >= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 4){
                                            // Summed vega at or above the square-off threshold
                                            // triggers the exit.
                                            if (greek1.vega + greek2.vega >= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                    }
                                    else{
                                        // P&L exit: the current lot-weighted Buy-side value minus
                                        // the entry value, rounded to 2 places, must reach Profit.
                                        // Example: 1005000 now against 1003000 at entry is 2000,
                                        // which exits for a Profit of 1500.
                                        if (Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - (item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio + item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio), 2) >= item.Value.Profit){
                                            dic2LegStgys[strategyId].isStoplossOrder = false;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bSquaredOff = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 2){/*.................... BUY - SELL ....................*/
                                int exephysqty1 = 0;
                                if (leg1_buyQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_buyQty;
                                int exephysqty2 = 0;
                                if (leg2_sellQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_sellQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                    double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                    wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                    wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                    if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                        exephysqty1 = item.Value.ExistingQty1;
                                        exephysqty2 = item.Value.ExistingQty2;
                                        exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                        exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                    }
                                    else if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_buy / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_sell / 100.00;
                                        greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    if (!item.Value.isSqOfByPL){
                                        if (pairOrder.OrderPref == 1){
                                            // The exit fires when the spread (leg-2 sell value
                                            // minus leg-1 buy value) is at or below
                                            // SqOffOrder_Diff_Ratio. The stop above fires on the
                                            // other side, above StopLoss_Diff_Ratio.
                                            if (Math.Round(leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio, 4) <= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4)){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 2){
                                            // Ratio exit with r as the leg-1 buy value over the
                                            // leg-2 sell value, in the same band direction as
                                            // buy-buy.
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 3){
                                            // The exit fires when the volatility difference, leg 1
                                            // minus leg 2, is at or below the square-off
                                            // threshold.
                                            if (greek1.volatility - greek2.volatility <= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 4){
                                            // The exit fires when the vega difference, leg 1 minus
                                            // leg 2, is at or below the square-off threshold.
                                            if (greek1.vega - greek2.vega <= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                    }
                                    else{
                                        // P&L exit: the entry spread minus the current spread must
                                        // reach Profit. Example: an entry spread of 3000 and a
                                        // current spread of 1000 give 2000.
                                        if (Math.Round(item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio - item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio - (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio), 2) >= item.Value.Profit){
                                            dic2LegStgys[strategyId].isStoplossOrder = false;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bSquaredOff = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 1){/*.................... SELL - BUY ....................*/
                                int exephysqty1 = 0;
                                if (leg1_sellQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_sellQty;
                                int exephysqty2 = 0;
                                if (leg2_buyQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_buyQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                    double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                    wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                    wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                    if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                        exephysqty1 = item.Value.ExistingQty1;
                                        exephysqty2 = item.Value.ExistingQty2;
                                        exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                        exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                    }
                                    else if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_sell / 100.00;
                                        greek1.spotprice = dicTokenVsDepth[pairOrder.FutToken].Sell1;
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_buy / 100.00;
                                        greek2.spotprice = dicTokenVsDepth[pairOrder.FutToken].Sell1;
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    if (!item.Value.isSqOfByPL){
                                        if (pairOrder.OrderPref == 1){
                                            // The exit fires when the leg-2 buy value minus the
                                            // leg-1 sell value reaches SqOffOrder_Diff_Ratio or
                                            // more.
                                            if (Math.Round(leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio, 4) >= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4)){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 2){
                                            // Ratio exit with r as the leg-1 sell value over the
                                            // leg-2 buy value, in the same band direction as the
                                            // other combinations.
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 3){
                                            // The exit fires when the volatility difference, leg 2
                                            // minus leg 1, is at or above the threshold.
                                            if (greek2.volatility - greek1.volatility >= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 4){
                                            // The exit fires when the vega difference, leg 2 minus
                                            // leg 1, is at or above the threshold.
                                            if (greek2.vega - greek1.vega >= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                    }
                                    else{
                                        // P&L exit: the current spread minus the entry spread,
                                        // lot-weighted and rounded to 2 places, must reach Profit.
                                        if (Math.Round(leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio - (item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio - item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio), 2) >= item.Value.Profit){
                                            dic2LegStgys[strategyId].isStoplossOrder = false;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            bSquaredOff = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 2){/*.................... SELL - SELL ....................*/
                                int exephysqty1 = 0;
                                if (leg1_sellQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_sellQty;
                                int exephysqty2 = 0;
                                if (leg2_sellQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_sellQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double ratio = (double)pairOrder.Ratio1 / (double)pairOrder.Ratio2;
                                    double outstanding_ratio = (double)item.Value.ExistingQty1 / (double)pairOrder.LotSize1 / ((double)item.Value.ExistingQty2 / (double)pairOrder.LotSize2);
                                    wWLogger.LogVariables(LogSource.App, "Existing qty1: " + item.Value.ExistingQty1.ToString() + ", Existing qty2: " + item.Value.ExistingQty2.ToString());
                                    wWLogger.LogVariables(LogSource.App, "Order ratio: " + ratio.ToString() + ", Existing ratio: " + outstanding_ratio.ToString());
                                    if (!(item.Value.ExistingQty1 > pairOrder.MinInitQty1 && item.Value.ExistingQty2 > pairOrder.MinInitQty2)){
                                        exephysqty1 = item.Value.ExistingQty1;
                                        exephysqty2 = item.Value.ExistingQty2;
                                        exephysqty1 = (exephysqty1 / pairOrder.LotSize1) * pairOrder.LotSize1;
                                        exephysqty2 = (exephysqty2 / pairOrder.LotSize2) * pairOrder.LotSize2;
                                    }
                                    else if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_sell / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_sell / 100.00;
                                        greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    if (!item.Value.isSqOfByPL){
                                        if (pairOrder.OrderPref == 1){
                                            // The exit fires when the combined Sell-side value
                                            // falls to SqOffOrder_Diff_Ratio or below.
                                            if (Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio, 4) <= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4)){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 2){
                                            // Ratio exit with r as the leg-1 sell value over the
                                            // leg-2 sell value.
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                            if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) / 100){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 3){
                                            // The exit fires when the summed volatility is at or
                                            // below the square-off threshold.
                                            if (greek1.volatility + greek2.volatility <= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                        else if (pairOrder.OrderPref == 4){
                                            // The exit fires when the summed vega is at or below
                                            // the square-off threshold.
                                            if (greek1.vega + greek2.vega <= item.Value.SqOffOrder_Diff_Ratio){
                                                dic2LegStgys[strategyId].isStoplossOrder = false;
                                                SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                                bSquaredOff = true;
                                                break;
                                            }
                                        }
                                    }
                                    else{
                                        // P&L exit: the entry value minus the current Sell-side
                                        // value must reach Profit. Example: 1003000 at entry and
                                        // 1001000 now give 2000.
                                        if (Math.Round(item.Value.AvgExecPrice1 * pairOrder.LotSize1 * pairOrder.Price1Ratio + item.Value.AvgExecPrice2 * pairOrder.LotSize2 * pairOrder.Price2Ratio - (leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 2) >= item.Value.Profit){
                                            dic2LegStgys[strategyId].isStoplossOrder = false;
                                            SquareOffPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            bSquaredOff = true;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                        // New-order phase. It needs no square-off to have fired, new orders to be
                        // enabled, and on each leg the existing plus blocked quantity still below
                        // Ratio1 or Ratio2, which act here as target totals. Example: Ratio1 of
                        // 400 with 200 held and 100 blocked gives 300 < 400, so leg 1 still has
                        // room.
                        if (!bSquaredOff && item.Value.isNewOrderAllowed && item.Value.ExistingQty1 + item.Value.BlockedQtyNew1 < pairOrder.Ratio1 && item.Value.ExistingQty2 + item.Value.BlockedQtyNew2 < pairOrder.Ratio2){
                            // Two legs to be bought: entry prices and gates use the Sell side of
                            // both books, the reverse of the exit branches.
                            if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 1){/*.................... BUY - BUY ....................*/
                                int exephysqty1 = 0;
                                // The gate uses the Sell-side quantity against MinInitQty1, as in
                                // the exit phases but on the opposite side of the book.
                                if (leg1_sellQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_sellQty;
                                int exephysqty2 = 0;
                                if (leg2_sellQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_sellQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    // Remaining lots per leg (Ratio minus existing, divided by lot
                                    // size) and their quotient. Blocked quantities count in the
                                    // gate above but not here. Example: Ratio1 of 400 and Ratio2
                                    // of 200, nothing held and lot sizes of 100 give 4 / 2 = 2.
                                    double outstanding_ratio = ((double)pairOrder.Ratio1 - (double)item.Value.ExistingQty1) / pairOrder.LotSize1 / (((double)pairOrder.Ratio2 - (double)item.Value.ExistingQty2) / pairOrder.LotSize2);
                                    // Unlike the exit phases, there is no whole-holding case.
                                    // Sizing is always one lot of one leg plus a ratio-scaled,
                                    // rounded-up lot count of the other. With ratio 2 and a
                                    // LotSize1 of 100, this sends 200 of leg 1 and LotSize2 of leg
                                    // 2.
                                    if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        // Ratio below 1: one lot of leg 1, plus LotSize2 / ratio
                                        // rounded up to whole lots for leg 2. Example: 1 remaining
                                        // lot against 3 gives a ratio of 1/3, and 100 / (1/3) =
                                        // 300, so 300 of leg 2.
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    // Here the greeks objects created just above are filled in
                                    // place before GreeksCalc returns replacements. In every
                                    // new-order branch, both legs' spot prices come from the
                                    // future token's tick.
                                    if (pairOrder.FutToken != 0){
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        // A bought leg is opened at the Sell side, so Ltp is
                                        // leg1_sell / 100.00.
                                        greek1.Ltp = leg1_sell / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_sell / 100.00;
                                        greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    // Entry fires when the combined Sell-side value is at or below
                                    // NewOrder_Diff_Ratio. With the buy-buy exit at or above
                                    // SqOffOrder_Diff_Ratio, the pair opens low on the combined
                                    // value and exits high.
                                    if (pairOrder.OrderPref == 1){
                                        if (Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio, 4) <= Math.Round(item.Value.NewOrder_Diff_Ratio, 4)){
                                            // PlaceNewPair receives the sell prices as ints on the
                                            // scaled price, plus the lot-based sizes. break then
                                            // ends the loop, so one call opens at most one pair.
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // With SqOffOrder_Diff_Ratio at least NewOrder_Diff_Ratio,
                                        // entry fires when r is at or below
                                        // NewOrder_Diff_Ratio/100. Here r is the leg-1 sell value
                                        // over the leg-2 sell value.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                        // Mirrored band: entry fires when r is at or above
                                        // NewOrder_Diff_Ratio/100.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // Entry fires when the summed volatility is at or below
                                        // NewOrder_Diff_Ratio.
                                        if (greek1.volatility + greek2.volatility <= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Entry fires when the summed vega is at or below
                                        // NewOrder_Diff_Ratio.
                                        if (greek1.vega + greek2.vega <= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 2){/*.................... BUY - SELL ....................*/
                                int exephysqty1 = 0;
                                if (leg1_sellQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_sellQty;
                                int exephysqty2 = 0;
                                if (leg2_buyQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_buyQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double outstanding_ratio = ((double)pairOrder.Ratio1 - (double)item.Value.ExistingQty1) / pairOrder.LotSize1 / (((double)pairOrder.Ratio2 - (double)item.Value.ExistingQty2) / pairOrder.LotSize2);
                                    if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_sell / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_buy / 100.00;
                                        greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    if (pairOrder.OrderPref == 1){
                                        // Entry fires when the leg-2 buy value minus the leg-1
                                        // sell value reaches NewOrder_Diff_Ratio or more. The
                                        // square-off for this combination fires when its spread
                                        // falls to SqOffOrder_Diff_Ratio or below.
                                        if (Math.Round(leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4)){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // Ratio entry with r as the leg-1 sell value over the
                                        // leg-2 buy value, with the two-way band chosen by the
                                        // SqOff and NewOrder thresholds.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_sell * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // Entry fires when the volatility difference, leg 2 minus
                                        // leg 1, is at or above NewOrder_Diff_Ratio. The exit
                                        // branch for this combination measures leg 1 minus leg 2
                                        // instead.
                                        if (greek2.volatility - greek1.volatility >= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Entry fires when the vega difference, leg 2 minus leg 1,
                                        // is at or above NewOrder_Diff_Ratio.
                                        if (greek2.vega - greek1.vega >= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_sell), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 1){/*.................... SELL - BUY ....................*/
                                int exephysqty1 = 0;
                                if (leg1_buyQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_buyQty;
                                int exephysqty2 = 0;
                                if (leg2_sellQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_sellQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double outstanding_ratio = ((double)pairOrder.Ratio1 - (double)item.Value.ExistingQty1) / pairOrder.LotSize1 / (((double)pairOrder.Ratio2 - (double)item.Value.ExistingQty2) / pairOrder.LotSize2);
                                    if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_buy / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_sell / 100.00;
                                        greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    if (pairOrder.OrderPref == 1){
                                        // Entry fires when the leg-2 sell value minus the leg-1
                                        // buy value is at or below NewOrder_Diff_Ratio.
                                        if (Math.Round(leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio - leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio, 4) <= Math.Round(item.Value.NewOrder_Diff_Ratio, 4)){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // Ratio entry with r as the leg-1 buy value over the leg-2
                                        // sell value.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_sell * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // Entry fires when the volatility difference, leg 2 minus
                                        // leg 1, is at or below NewOrder_Diff_Ratio.
                                        if (greek2.volatility - greek1.volatility <= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Entry fires when the vega difference, leg 2 minus leg 1,
                                        // is at or below NewOrder_Diff_Ratio.
                                        if (greek2.vega - greek1.vega <= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_sell), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                            else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 2){/*.................... SELL - SELL ....................*/
                                int exephysqty1 = 0;
                                if (leg1_buyQty >= pairOrder.MinInitQty1) exephysqty1 = leg1_buyQty;
                                int exephysqty2 = 0;
                                if (leg2_buyQty >= pairOrder.MinInitQty2) exephysqty2 = leg2_buyQty;
                                int quantity = Math.Min(exephysqty1, exephysqty2);
                                if (quantity > 0){
                                    double outstanding_ratio = ((double)pairOrder.Ratio1 - (double)item.Value.ExistingQty1) / pairOrder.LotSize1 / (((double)pairOrder.Ratio2 - (double)item.Value.ExistingQty2) / pairOrder.LotSize2);
                                    if (outstanding_ratio >= 1){
                                        double leg1_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize1 * outstanding_ratio, 0));
                                        double leg1_WavgQty = leg1_BuyWavg / pairOrder.LotSize1;
                                        exephysqty2 = pairOrder.LotSize2;
                                        exephysqty1 = Convert.ToInt32(Math.Ceiling(leg1_WavgQty) * pairOrder.LotSize1);
                                    }
                                    else{
                                        double leg2_BuyWavg = Convert.ToInt32(Math.Round(pairOrder.LotSize2 / outstanding_ratio, 0));
                                        double leg2_WavgQty = leg2_BuyWavg / pairOrder.LotSize2;
                                        exephysqty1 = pairOrder.LotSize1;
                                        exephysqty2 = Convert.ToInt32(Math.Ceiling(leg2_WavgQty) * pairOrder.LotSize2);
                                    }
                                }
                                if (exephysqty1 > 0 && exephysqty2 > 0){
                                    greeks greek1 = new greeks();
                                    greeks greek2 = new greeks();
                                    if (pairOrder.FutToken != 0){
                                        greek1 = new greeks();
                                        greek1.token = pairOrder.Token1;
                                        greek1.strikeprice = Convert.ToDouble(pairOrder.StrikePrice1) / 100.00;
                                        greek1.underlying = pairOrder.Scrip1;
                                        greek1.futtoken = pairOrder.FutToken;
                                        greek1.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token1].tick);
                                        greek1.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek1.optiontype = pairOrder.OptType1;
                                        greek1.Ltp = leg1_buy / 100.00;
                                        greek1.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek1.qty = exephysqty1;
                                        greek1.interestrate = 0;
                                        greek1.exchg = pairOrder.Exchange1;
                                        GreeksCalculator Gr001 = new GreeksCalculator();
                                        greek1 = Gr001.GreeksCalc(greek1);
                                        greek2 = new greeks();
                                        greek2.token = pairOrder.Token2;
                                        greek2.strikeprice = Convert.ToDouble(pairOrder.StrikePrice2) / 100.00;
                                        greek2.underlying = pairOrder.Scrip2;
                                        greek2.futtoken = pairOrder.FutToken;
                                        greek2.expiry = wUtil.s2d(dicTokenVsDepth[pairOrder.Token2].tick);
                                        greek2.daysrem = GetDaysRemaining(wUtil.s2d(dicTokenVsDepth[pairOrder.FutToken].tick));
                                        greek2.optiontype = pairOrder.OptType2;
                                        greek2.Ltp = leg2_buy / 100.00;
                                        greek2.spotprice = Convert.ToDouble(dicTokenVsDepth[pairOrder.FutToken].tick);
                                        greek2.qty = exephysqty2;
                                        greek2.interestrate = 0;
                                        greek2.exchg = pairOrder.Exchange2;
                                        GreeksCalculator Gr002 = new GreeksCalculator();
                                        greek2 = Gr002.GreeksCalc(greek2);
                                    }
                                    if (pairOrder.OrderPref == 1){
                                        // Entry fires when the combined Buy-side value is at or
                                        // above NewOrder_Diff_Ratio. The sell-sell square-off
                                        // fires at or below SqOffOrder_Diff_Ratio on the Sell-side
                                        // value.
                                        if (Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio + leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4)){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 2){
                                        // Ratio entry with r as the leg-1 buy value over the leg-2
                                        // buy value, with the same two-way band.
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) <= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                        if (Math.Round(item.Value.SqOffOrder_Diff_Ratio, 4) < Math.Round(item.Value.NewOrder_Diff_Ratio, 4) && Math.Round(leg1_buy * pairOrder.LotSize1 * pairOrder.Price1Ratio / (leg2_buy * pairOrder.LotSize2 * pairOrder.Price2Ratio), 4) >= Math.Round(item.Value.NewOrder_Diff_Ratio, 4) / 100){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 3){
                                        // Entry fires when the summed volatility is at or above
                                        // NewOrder_Diff_Ratio.
                                        if (greek1.volatility + greek2.volatility >= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                    else if (pairOrder.OrderPref == 4){
                                        // Entry fires when the summed vega is at or above
                                        // NewOrder_Diff_Ratio.
                                        if (greek1.vega + greek2.vega >= item.Value.NewOrder_Diff_Ratio){
                                            PlaceNewPair(strategyId, Convert.ToInt32(leg1_buy), exephysqty1, Convert.ToInt32(leg2_buy), exephysqty2, item.Value);
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex){
                // The exception is logged with this method's name and not rethrown. Any
                // isStoplossOrder change made before the failure stays in place, and the next call
                // starts over from the first entry.
                wWLogger.LogException(LogSource.App, MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
