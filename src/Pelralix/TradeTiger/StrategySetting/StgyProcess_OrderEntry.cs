/*
 * Values running two-leg pair strategies against live market depth, and builds and submits their
 * two-leg entry orders, as part of the partial StgyProcess class. Process_Implement_Rule2 takes a
 * strategy's PairOrder from dic2LegStgys and its CustomPairs from dic2LegCustomEntr. It reads leg
 * prices from dicTokenVsDepth at each pair's configured depth level, scaled by 100, and writes the
 * current spread, mark-to-market and average executed spread into the strategy's CStrategyMaster
 * before calling UpdateM2M. CreateOrder turns a PairOrder and one CustomPairParameters into an
 * Order2Leg, records it in dicUserIDvs2LStgyId and dicStgyID2LOrderDetails, marks the strategy and
 * adds blocked quantities, then hands the order to objProcess.CreateOrder. Both methods log
 * exceptions through StrategyMasterLogger and do not rethrow them.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {

        #region Implement Rule - 2

        /// <summary>
        /// Recomputes the pricing of every custom pair of strategy lStgyId on each call and returns
        /// nothing; results go onto the pair parameters and the CStrategyMaster. Inside the method
        /// every price is the depth price times 100, and every value handed to the master is
        /// divided by 100 again.
        /// </summary>
        private void Process_Implement_Rule2(long lStgyId)
        {
            // These two lookups sit outside the try block, so an id missing from dic2LegStgys or
            // dic2LegCustomEntr throws KeyNotFoundException to the caller instead of being logged.
            PairOrder pairOrder = dic2LegStgys[lStgyId];
            CustomPairs customPairs = dic2LegCustomEntr[lStgyId];

            int Token1 = pairOrder.Token1;
            int Token2 = pairOrder.Token2;
            // These are declared outside the loop, so a pair whose Depth1 or Depth2 matches none
            // of the cases 1 to 5 keeps the prices and quantities of the previous pair, or zeros
            // for the first pair.
            double Price1Ask = 0, Price1Bid = 0, Price2Ask = 0, Price2Bid = 0;
            int Qty1Ask = 0, Qty1Bid = 0, Qty2Ask = 0, Qty2Bid = 0;
            // Lot sizes enter every spread formula below as a multiplier on each leg's price.
            int lotsize1 = pairOrder.LotSize1;
            int lotsize2 = pairOrder.LotSize2;

            try
            {
                // Each pair is valued on its own, but every pair writes into the same
                // CStrategyMaster, so after the loop the master holds the values of the last pair
                // that reached an update.
                foreach (KeyValuePair <int, CustomPairParameters> kvPair in customPairs.objCustomPairs)
                {
                    // Both legs need a depth snapshot; if either token has no entry in
                    // dicTokenVsDepth, the pair is skipped and the master is not touched for it.
                    if (dicTokenVsDepth.ContainsKey(dic2LegStgys[lStgyId].Token1) && dicTokenVsDepth.ContainsKey(dic2LegStgys[lStgyId].Token2))
                    {
                        // Holds the spread at the average executed prices; it is only set when
                        // both legs have an open quantity, otherwise the master gets zero.
                        double MTMValue = 0;

                        DepthVO objDepth1 = dicTokenVsDepth[Token1];
                        DepthVO objDepth2 = dicTokenVsDepth[Token2];

                        // Plain mode reads a single depth level: level n takes
                        // Price(2n-1)/Qty(2n-1) as the ask side and Price(2n)/Qty(2n) as the bid
                        // side, so Depth1 = 3 reads Price5/Qty5 and Price6/Qty6.
                        if (kvPair.Value.isWtAvg == false)
                        {
                            switch (kvPair.Value.Depth1)
                            {
                                case 1:
                                    Price1Ask = objDepth1.Price1 * 100;
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty1);
                                    Price1Bid = objDepth1.Price2 * 100;
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty2);
                                    break;
                                case 2:
                                    Price1Ask = objDepth1.Price3 * 100;
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty3);
                                    Price1Bid = objDepth1.Price4 * 100;
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty4);
                                    break;
                                case 3:
                                    Price1Ask = objDepth1.Price5 * 100;
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty5);
                                    Price1Bid = objDepth1.Price6 * 100;
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty6);
                                    break;
                                case 4:
                                    Price1Ask = objDepth1.Price7 * 100;
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty7);
                                    Price1Bid = objDepth1.Price8 * 100;
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty8);
                                    break;
                                case 5:
                                    Price1Ask = objDepth1.Price9 * 100;
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty9);
                                    Price1Bid = objDepth1.Price10 * 100;
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty10);
                                    break;
                            }
                        }
                        else
                        {
                            // Weighted mode averages levels 1 through n on each side, weighting
                            // each price by its quantity, and reports the summed quantity. For
                            // Depth1 = 2 with Price1 = 100.00 x 10 and Price3 = 100.10 x 30, the
                            // ask is (10000 x 10 + 10010 x 30) / 40 = 10007.5 in scaled units.
                            // Level 1 gives the same result as plain mode.
                            switch (kvPair.Value.Depth1)
                            {
                                case 1:
                                    Price1Ask = objDepth1.Price1 * 100;
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty1);
                                    Price1Bid = objDepth1.Price2 * 100;
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty2);
                                    break;
                                case 2:
                                    Price1Ask = ((objDepth1.Price3 * objDepth1.Qty3 * 100) + (objDepth1.Price1 * objDepth1.Qty1 * 100)) / (objDepth1.Qty3 + objDepth1.Qty1);
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty3 + objDepth1.Qty1);
                                    Price1Bid = ((objDepth1.Price4 * objDepth1.Qty4 * 100) + (objDepth1.Price2 * objDepth1.Qty2 * 100)) / (objDepth1.Qty4 + objDepth1.Qty2);
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty4 + objDepth1.Qty2);
                                    break;
                                case 3:
                                    Price1Ask = ((objDepth1.Price5 * objDepth1.Qty5 * 100) + (objDepth1.Price3 * objDepth1.Qty3 * 100) + (objDepth1.Price1 * objDepth1.Qty1 * 100)) / (objDepth1.Qty5 + objDepth1.Qty3 + objDepth1.Qty1);
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty5 + objDepth1.Qty3 + objDepth1.Qty1);
                                    Price1Bid = ((objDepth1.Price6 * objDepth1.Qty6 * 100) + (objDepth1.Price4 * objDepth1.Qty4 * 100) + (objDepth1.Price2 * objDepth1.Qty2 * 100)) / (objDepth1.Qty6 + objDepth1.Qty4 + objDepth1.Qty2);
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty6 + objDepth1.Qty4 + objDepth1.Qty2);
                                    break;
                                case 4:
                                    Price1Ask = ((objDepth1.Price7 * objDepth1.Qty7 * 100) + (objDepth1.Price5 * objDepth1.Qty5 * 100) + (objDepth1.Price3 * objDepth1.Qty3 * 100) + (objDepth1.Price1 * objDepth1.Qty1 * 100)) / (objDepth1.Qty7 + objDepth1.Qty5 + objDepth1.Qty3 + objDepth1.Qty1);
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty7 + objDepth1.Qty5 + objDepth1.Qty3 + objDepth1.Qty1);
                                    Price1Bid = ((objDepth1.Price8 * objDepth1.Qty8 * 100) + (objDepth1.Price6 * objDepth1.Qty6 * 100) + (objDepth1.Price4 * objDepth1.Qty4 * 100) + (objDepth1.Price2 * objDepth1.Qty2 * 100)) / (objDepth1.Qty8 + objDepth1.Qty6 + objDepth1.Qty4 + objDepth1.Qty2);
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty8 + objDepth1.Qty6 + objDepth1.Qty4 + objDepth1.Qty2);
                                    break;
                                case 5:
                                    Price1Ask = ((objDepth1.Price9 * objDepth1.Qty9 * 100) + (objDepth1.Price7 * objDepth1.Qty7 * 100) + (objDepth1.Price5 * objDepth1.Qty5 * 100) + (objDepth1.Price3 * objDepth1.Qty3 * 100) + (objDepth1.Price1 * objDepth1.Qty1 * 100)) / (objDepth1.Qty9 + objDepth1.Qty7 + objDepth1.Qty5 + objDepth1.Qty3 + objDepth1.Qty1);
                                    Qty1Ask = Convert.ToInt32(objDepth1.Qty9 + objDepth1.Qty7 + objDepth1.Qty5 + objDepth1.Qty3 + objDepth1.Qty1);
                                    Price1Bid = ((objDepth1.Price10 * objDepth1.Qty10 * 100) + (objDepth1.Price8 * objDepth1.Qty8 * 100) + (objDepth1.Price6 * objDepth1.Qty6 * 100) + (objDepth1.Price4 * objDepth1.Qty4 * 100) + (objDepth1.Price2 * objDepth1.Qty2 * 100)) / (objDepth1.Qty10 + objDepth1.Qty8 + objDepth1.Qty6 + objDepth1.Qty4 + objDepth1.Qty2);
                                    Qty1Bid = Convert.ToInt32(objDepth1.Qty10 + objDepth1.Qty8 + objDepth1.Qty6 + objDepth1.Qty4 + objDepth1.Qty2);
                                    break;
                            }
                            // Only weighted prices are rounded: the ask goes up to a whole number
                            // and then up to the next multiple of 5, for example 10007.5 to 10008
                            // and then, with remainder 3, to 10010. A value already on a multiple
                            // of 5 gets no extra.
                            double dblRoundingofAsk = (Math.Ceiling(Price1Ask) % 5) > 0 ? 5 - (Math.Ceiling(Price1Ask) % 5) : 0;
                            Price1Ask = Math.Ceiling(Price1Ask) + dblRoundingofAsk;
                            // The bid also goes up to a whole number first but then down to a
                            // multiple of 5, so 10007.5 becomes 10008 and then 10005; ask and bid
                            // are always pushed apart, never together.
                            double dblRoundingofBid = (Math.Ceiling(Price1Bid) % 5);
                            Price1Bid = Math.Ceiling(Price1Bid) - dblRoundingofBid;
                        }
                        // Leg 2 uses its own Depth2 setting with the same level layout as leg 1,
                        // so the two legs may be read at different depths.
                        if (kvPair.Value.isWtAvg == false)
                        { 
                        switch (kvPair.Value.Depth2)
                        {
                            case 1:
                                Price2Ask = objDepth2.Price1 * 100;
                                Qty2Ask = Convert.ToInt32(objDepth2.Qty1);
                                Price2Bid = objDepth2.Price2 * 100;
                                Qty2Bid = Convert.ToInt32(objDepth2.Qty2);
                                break;
                            case 2:
                                Price2Ask = objDepth2.Price3 * 100;
                                Qty2Ask = Convert.ToInt32(objDepth2.Qty3);
                                Price2Bid = objDepth2.Price4 * 100;
                                Qty2Bid = Convert.ToInt32(objDepth2.Qty4);
                                break;
                            case 3:
                                Price2Ask = objDepth2.Price5 * 100;
                                Qty2Ask = Convert.ToInt32(objDepth2.Qty5);
                                Price2Bid = objDepth2.Price6 * 100;
                                Qty2Bid = Convert.ToInt32(objDepth2.Qty6);
                                break;
                            case 4:
                                Price2Ask = objDepth2.Price7 * 100;
                                Qty2Ask = Convert.ToInt32(objDepth2.Qty7);
                                Price2Bid = objDepth2.Price8 * 100;
                                Qty2Bid = Convert.ToInt32(objDepth2.Qty8);
                                break;
                            case 5:
                                Price2Ask = objDepth2.Price9 * 100;
                                Qty2Ask = Convert.ToInt32(objDepth2.Qty9);
                                Price2Bid = objDepth2.Price10 * 100;
                                Qty2Bid = Convert.ToInt32(objDepth2.Qty10);
                                break;
                        }
                        }
                        else
                        {
                            // Same cumulative quantity-weighted averaging as leg 1, over levels 1
                            // to Depth2 of the leg 2 book.
                            switch (kvPair.Value.Depth2)
                            {
                                case 1:
                                    Price2Ask = objDepth2.Price1 * 100;
                                    Qty2Ask = Convert.ToInt32(objDepth2.Qty1);
                                    Price2Bid = objDepth2.Price2 * 100;
                                    Qty2Bid = Convert.ToInt32(objDepth2.Qty2);
                                    break;
                                case 2:
                                    Price2Ask = ((objDepth2.Price3 * objDepth2.Qty3 * 100) + (objDepth2.Price1 * objDepth2.Qty1 * 100)) / (objDepth2.Qty3 + objDepth2.Qty1);
                                    Qty2Ask = Convert.ToInt32(objDepth2.Qty3 + objDepth2.Qty1);
                                    Price2Bid = ((objDepth2.Price4 * objDepth2.Qty4 * 100) + (objDepth2.Price2 * objDepth2.Qty2 * 100)) / (objDepth2.Qty4 + objDepth2.Qty2);
                                    Qty2Bid = Convert.ToInt32(objDepth2.Qty4 + objDepth2.Qty2);
                                    break;
                                case 3:
                                    Price2Ask = ((objDepth2.Price5 * objDepth2.Qty5 * 100) + (objDepth2.Price3 * objDepth2.Qty3 * 100) + (objDepth2.Price1 * objDepth2.Qty1 * 100)) / (objDepth2.Qty5 + objDepth2.Qty3 + objDepth2.Qty1);
                                    Qty2Ask = Convert.ToInt32(objDepth2.Qty5 + objDepth2.Qty3 + objDepth2.Qty1);
                                    Price2Bid = ((objDepth2.Price6 * objDepth2.Qty6 * 100) + (objDepth2.Price4 * objDepth2.Qty4 * 100) + (objDepth2.Price2 * objDepth2.Qty2 * 100)) / (objDepth2.Qty6 + objDepth2.Qty4 + objDepth2.Qty2);
                                    Qty2Bid = Convert.ToInt32(objDepth2.Qty6 + objDepth2.Qty4 + objDepth2.Qty2);
                                    break;
                                case 4:
                                    Price2Ask = ((objDepth2.Price7 * objDepth2.Qty7 * 100) + (objDepth2.Price5 * objDepth2.Qty5 * 100) + (objDepth2.Price3 * objDepth2.Qty3 * 100) + (objDepth2.Price1 * objDepth2.Qty1 * 100)) / (objDepth2.Qty7 + objDepth2.Qty5 + objDepth2.Qty3 + objDepth2.Qty1);
                                    Qty2Ask = Convert.ToInt32(objDepth2.Qty7 + objDepth2.Qty5 + objDepth2.Qty3 + objDepth2.Qty1);
                                    Price2Bid = ((objDepth2.Price8 * objDepth2.Qty8 * 100) + (objDepth2.Price6 * objDepth2.Qty6 * 100) + (objDepth2.Price4 * objDepth2.Qty4 * 100) + (objDepth2.Price2 * objDepth2.Qty2 * 100)) / (objDepth2.Qty8 + objDepth2.Qty6 + objDepth2.Qty4 + objDepth2.Qty2);
                                    Qty2Bid = Convert.ToInt32(objDepth2.Qty8 + objDepth2.Qty6 + objDepth2.Qty4 + objDepth2.Qty2);
                                    break;
                                case 5:
                                    Price2Ask = ((objDepth2.Price9 * objDepth2.Qty9 * 100) + (objDepth2.Price7 * objDepth2.Qty7 * 100) + (objDepth2.Price5 * objDepth2.Qty5 * 100) + (objDepth2.Price3 * objDepth2.Qty3 * 100) + (objDepth2.Price1 * objDepth2.Qty1 * 100)) / (objDepth2.Qty9 + objDepth2.Qty7 + objDepth2.Qty5 + objDepth2.Qty3 + objDepth2.Qty1);
                                    Qty2Ask = Convert.ToInt32(objDepth2.Qty9 + objDepth2.Qty7 + objDepth2.Qty5 + objDepth2.Qty3 + objDepth2.Qty1);
                                    Price2Bid = ((objDepth2.Price10 * objDepth2.Qty10 * 100) + (objDepth2.Price8 * objDepth2.Qty8 * 100) + (objDepth2.Price6 * objDepth2.Qty6 * 100) + (objDepth2.Price4 * objDepth2.Qty4 * 100) + (objDepth2.Price2 * objDepth2.Qty2 * 100)) / (objDepth2.Qty10 + objDepth2.Qty8 + objDepth2.Qty6 + objDepth2.Qty4 + objDepth2.Qty2);
                                    Qty2Bid = Convert.ToInt32(objDepth2.Qty10 + objDepth2.Qty8 + objDepth2.Qty6 + objDepth2.Qty4 + objDepth2.Qty2);
                                    break;
                            }
                            // Same rounding as leg 1: the ask goes up to a multiple of 5 and the
                            // bid down to one.
                            double dblRoundingofAsk = (Math.Ceiling(Price2Ask) % 5) > 0 ? 5 - (Math.Ceiling(Price2Ask) % 5) : 0;
                            Price2Ask = Math.Ceiling(Price2Ask) + dblRoundingofAsk;
                            double dblRoundingofBid = (Math.Ceiling(Price2Bid) % 5);
                            Price2Bid = Math.Ceiling(Price2Bid) - dblRoundingofBid;
                        }
                        // For legs on the exchanges named by string resources 2576 and 4780, the
                        // depth quantities are multiplied by the leg's lot size; for any other
                        // exchange they stay as read from the depth.
                        if ((pairOrder.Exchange1 == Global.Global.GetStringResource(2576)) || (pairOrder.Exchange1 == Global.Global.GetStringResource(4780)))
                        {
                            Qty1Ask = Qty1Ask * pairOrder.LotSize1;
                            Qty1Bid = Qty1Bid * pairOrder.LotSize1;
                        }
                        if ((pairOrder.Exchange2 == Global.Global.GetStringResource(2576)) || (pairOrder.Exchange2 == Global.Global.GetStringResource(4780)))
                        {
                            Qty2Ask = Qty2Ask * pairOrder.LotSize2;
                            Qty2Bid = Qty2Bid * pairOrder.LotSize2;
                        }

                        // A pair counts as holding a position only when both legs have a positive
                        // existing quantity; a single filled leg falls to the else branch, where
                        // M2M is reported as zero.
                        if (kvPair.Value.ExistingQty1 > 0 && kvPair.Value.ExistingQty2 > 0)
                        {
                            // BuySell codes 1 and 2 pick the formulas. In the MTM terms, side 1
                            // gains when the price rises above the average executed price and side
                            // 2 gains when it falls below. Same-side pairs add the two leg values;
                            // opposite-side pairs take leg 2 minus leg 1. In this branch, side 1
                            // legs are valued at the ask and side 2 legs at the bid.
                            if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 1)
                            {
                                // Each leg value is price x lot size x its price ratio; for
                                // example, asks of 10010 and 20020 with lot sizes 50 and ratios 1
                                // give 500500 + 1001000 = 1501500, shown as 15015 in the master.
                                kvPair.Value.CurrDiff = ((Price1Ask * lotsize1 * pairOrder.Price1Ratio) + (Price2Ask * lotsize2 * pairOrder.Price2Ratio));
                                /// Average_execution_Spread
                                MTMValue = (kvPair.Value.AvgExecPrice1 * lotsize1 * pairOrder.Price1Ratio) + (kvPair.Value.AvgExecPrice2 * lotsize2 * pairOrder.Price2Ratio);
                                // Example: ExistingQty1 = 50, Price1Ask = 10010, AvgExecPrice1 =
                                // 10000 and Multipier1 = 1 give 50 x 10 = 500 for leg 1, reported
                                // as 5 after the division by 100. The AvgExecPrice values are
                                // subtracted from scaled prices directly, so they have to be in
                                // the same x100 units.
                                kvPair.Value.MTM = (kvPair.Value.ExistingQty1 * (Price1Ask - kvPair.Value.AvgExecPrice1) * pairOrder.Multipier1) + (kvPair.Value.ExistingQty2 * (Price2Ask - kvPair.Value.AvgExecPrice2) * pairOrder.Multipier2);
                            }
                            else if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 2)
                            {
                                // Example with both lot sizes 50 and ratios 1: Price2Bid = 10510
                                // and Price1Ask = 10010 give 525500 - 500500 = 25000, shown as 250
                                // in the master.
                                kvPair.Value.CurrDiff = ((Price2Bid * lotsize2 * pairOrder.Price2Ratio) - (Price1Ask * lotsize1 * pairOrder.Price1Ratio));
                                ///Average_execution_Spread
                                MTMValue = (kvPair.Value.AvgExecPrice2 * lotsize2 * pairOrder.Price2Ratio) - (kvPair.Value.AvgExecPrice1 * lotsize1 * pairOrder.Price1Ratio);
                                // Leg 2 is a side 2 leg here, so its MTM is average minus current
                                // bid, and a falling bid adds to the result.
                                kvPair.Value.MTM = (kvPair.Value.ExistingQty1 * (Price1Ask - kvPair.Value.AvgExecPrice1) * pairOrder.Multipier1) + (kvPair.Value.ExistingQty2 * (kvPair.Value.AvgExecPrice2 - Price2Bid) * pairOrder.Multipier2);
                            }
                            else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 1)
                            {
                                // Mirror of the case above: leg 1 is side 2, valued at the bid,
                                // and leg 2 is side 1, valued at the ask.
                                kvPair.Value.CurrDiff = ((Price2Ask * lotsize2 * pairOrder.Price2Ratio) - (Price1Bid * lotsize1 * pairOrder.Price1Ratio));
                                MTMValue = (kvPair.Value.AvgExecPrice2 * lotsize2 * pairOrder.Price2Ratio) - (kvPair.Value.AvgExecPrice1 * lotsize1 * pairOrder.Price1Ratio);
                                kvPair.Value.MTM = (kvPair.Value.ExistingQty1 * (kvPair.Value.AvgExecPrice1 - Price1Bid) * pairOrder.Multipier1) + (kvPair.Value.ExistingQty2 * (Price2Ask - kvPair.Value.AvgExecPrice2) * pairOrder.Multipier2);
                            }
                            else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 2)
                            {
                                // Both legs are side 2, so both are valued at the bid and both MTM
                                // terms are average minus current price.
                                kvPair.Value.CurrDiff = ((Price1Bid * lotsize1 * pairOrder.Price1Ratio) + (Price2Bid * lotsize2 * pairOrder.Price2Ratio));
                                MTMValue = (kvPair.Value.AvgExecPrice1 * lotsize1 * pairOrder.Price1Ratio) + (kvPair.Value.AvgExecPrice2 * lotsize2 * pairOrder.Price2Ratio);
                                kvPair.Value.MTM = (kvPair.Value.ExistingQty1 * (kvPair.Value.AvgExecPrice1 - Price1Bid) * pairOrder.Multipier1) + (kvPair.Value.ExistingQty2 * (kvPair.Value.AvgExecPrice2 - Price2Bid) * pairOrder.Multipier2);
                            }

                            // The master is updated only if the strategy has an entry in
                            // kStgyidvStrategyMaster; otherwise CurrDiff and MTM stay only on the
                            // pair parameters.
                            if (kStgyidvStrategyMaster.ContainsKey(lStgyId))
                            {
                                CStrategyMaster objStgyMaster = kStgyidvStrategyMaster[lStgyId];
                                // Dividing by 100 turns the scaled values back into depth price
                                // units; the spread at average executed prices is stored as
                                // AvgExistingDiff.
                                objStgyMaster.M2M = kvPair.Value.MTM / 100;
                                objStgyMaster.CurrDiff = kvPair.Value.CurrDiff / 100;
                                objStgyMaster.AvgExistingDiff = MTMValue / 100;
                                // Called once for each pair that reaches this point, with this
                                // StgyProcess as the first argument.
                                UpdateM2M(this, objStgyMaster);
                            }
                        }
                        else
                        {
                            // In this branch the master check comes first, so without a master
                            // entry even the pair's CurrDiff is not refreshed, unlike the position
                            // branch above.
                            if (kStgyidvStrategyMaster.ContainsKey(lStgyId))
                            {
                                // With no position, the sides of the book are reversed from the
                                // position branch: side 1 legs are valued at the bid and side 2
                                // legs at the ask.
                                if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 1)
                                {
                                    kvPair.Value.CurrDiff = ((Price1Bid * lotsize1 * pairOrder.Price1Ratio) + (Price2Bid * lotsize2 * pairOrder.Price2Ratio));
                                }
                                else if (pairOrder.BuySell1 == 1 && pairOrder.BuySell2 == 2)
                                {
                                    kvPair.Value.CurrDiff = ((Price2Ask * lotsize2 * pairOrder.Price2Ratio) - (Price1Bid * lotsize1 * pairOrder.Price1Ratio));
                                }
                                else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 1)
                                {
                                    kvPair.Value.CurrDiff = ((Price2Bid * lotsize2 * pairOrder.Price2Ratio) -  (Price1Ask * lotsize1 * pairOrder.Price1Ratio));
                                }
                                else if (pairOrder.BuySell1 == 2 && pairOrder.BuySell2 == 2)
                                {
                                    kvPair.Value.CurrDiff = ((Price1Ask * lotsize1 * pairOrder.Price1Ratio) + (Price2Ask * lotsize2 * pairOrder.Price2Ratio));

                                }
                                CStrategyMaster objStgyMaster = kStgyidvStrategyMaster[lStgyId];
                                // M2M and AvgExistingDiff are forced to zero, so values left from
                                // an earlier open position are cleared from the master.
                                objStgyMaster.M2M = 0;
                                objStgyMaster.CurrDiff = kvPair.Value.CurrDiff / 100;
                                objStgyMaster.AvgExistingDiff = 0;
                                UpdateM2M(this, objStgyMaster);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The try wraps the whole loop, so an exception in one pair also skips every pair
                // after it until the next call.
                TTGlobal.StrategyMasterLogger.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion Implement Rule - 2

        #region 2 Legs Entry Through 3 Forms

        /// <summary>
        /// Builds one Order2Leg for strategy lStgyId from its PairOrder and the given pair
        /// parameters and submits it. ATP1 and ATP2 are prices in the x100 units and become limit
        /// prices by division by 100.0f. iQty1 and iQty2 are the quantities for the strategy's leg
        /// 1 and leg 2.
        /// </summary>
        private void CreateOrder(long lStgyId, int ATP1, int iQty1, int ATP2, int iQty2, CustomPairParameters objCustomPairs)
        {
            try
            {
                // When isLeg1First is true, the strategy's legs keep their places; when it is
                // false, the branch below swaps every leg-specific value so the strategy's leg 2
                // fills the order's leg 1 fields.
                if (dic2LegStgys[lStgyId].isLeg1First)
                {
                    PairOrder objModel = dic2LegStgys[lStgyId];
                    Order2Leg objMobileOrderCreation = new Order2Leg();
                    objMobileOrderCreation.CreatedById = GetCreatedBy;
                    // StgyIdentifier carries the pair's C_ID, not lStgyId; the strategy id is
                    // linked to the order through dicUserIDvs2LStgyId below.
                    objMobileOrderCreation.StgyIdentifier = objCustomPairs.C_ID;
                    objMobileOrderCreation.ClientCode = objModel.CustId;
                    objMobileOrderCreation.Exchange1 = objModel.Exchange1;
                    objMobileOrderCreation.Segment1 = objModel.Segment1;
                    objMobileOrderCreation.ScripName1 = objModel.Scrip1;
                    objMobileOrderCreation.Token1 = objModel.Token1;
                    objMobileOrderCreation.OptType1 = objModel.OptType1;
                    objMobileOrderCreation.StrikePrice1 = objModel.StrikePrice1;
                    objMobileOrderCreation.LotSize1 = objModel.LotSize1;
                    objMobileOrderCreation.BuySell1 = objModel.BuySell1;
                    objMobileOrderCreation.Qty1 = iQty1;
                    // Example: ATP1 = 10010 gives a limit price of 100.1; LimitPrice1 is replaced
                    // again in the price calculation below, and LimitPrice2 keeps this form.
                    objMobileOrderCreation.LimitPrice1 = ATP1 / 100.0f;
                    objMobileOrderCreation.Exchange2 = objModel.Exchange2;
                    objMobileOrderCreation.Segment2 = objModel.Segment2;
                    objMobileOrderCreation.ScripName2 = objModel.Scrip2;
                    objMobileOrderCreation.Token2 = objModel.Token2;
                    objMobileOrderCreation.OptType2 = objModel.OptType2;
                    objMobileOrderCreation.StrikePrice2 = objModel.StrikePrice2;
                    objMobileOrderCreation.LotSize2 = objModel.LotSize2;
                    objMobileOrderCreation.BuySell2 = objModel.BuySell2;
                    objMobileOrderCreation.Qty2 = iQty2;
                    objMobileOrderCreation.LimitPrice2 = ATP2 / 100.0f;
                    objMobileOrderCreation.Leg1MktTol = objCustomPairs.OptMktTol1;
                    objMobileOrderCreation.Leg2MktTol = objCustomPairs.OptMktTol2;
                    objMobileOrderCreation.Leg1Tol = objCustomPairs.Tol1;
                    objMobileOrderCreation.Leg2Tol = objCustomPairs.Tol2;
                    // These fixed values are the same on both paths, and IsSqOff = false marks
                    // every order from this method as an entry rather than a square-off.
                    objMobileOrderCreation.ProdType = 3;
                    objMobileOrderCreation.IsSqOff = false;
                    objMobileOrderCreation.PlaceOrderOnExchange = 1;
                    // Duration and RejectReason both start as string resource 10270.
                    objMobileOrderCreation.Duration = Global.Global.GetStringResource(10270);
                    objMobileOrderCreation.RejectReason = Global.Global.GetStringResource(10270);

                    // AMO_SIM is 8 when the order's leg 2 exchange matches string resource 1 or
                    // 3187, and 3 otherwise; the swapped path always uses 3 without this test.
                    if (objMobileOrderCreation.Exchange2 == Global.Global.GetStringResource(1) || objMobileOrderCreation.Exchange2 == Global.Global.GetStringResource(3187))
                        objMobileOrderCreation.AMO_SIM = 8;
                    else
                        objMobileOrderCreation.AMO_SIM = 3;

                    // The weighting mode and depth levels are copied from the same pair parameters
                    // that Process_Implement_Rule2 reads, together with the retry and single-leg
                    // square-off settings.
                    objMobileOrderCreation.Retry_Diff = objCustomPairs.RetryOrder_Diff_Ratio;
                    objMobileOrderCreation.MinPL1Leg = objModel.MinPL1Leg;
                    objMobileOrderCreation.SqOff_1L_Allowed = objModel.SqOff_1L_Allowed;
                    objMobileOrderCreation.isWtAvg = objCustomPairs.isWtAvg;
                    objMobileOrderCreation.Depth1 = objCustomPairs.Depth1;
                    objMobileOrderCreation.Depth2 = objCustomPairs.Depth2;
                    objMobileOrderCreation.Leg1FillPct = objCustomPairs.Leg1FillPct.ToPercentage();
                    #region Price Calculation

                    // Replaces the ATP-based LimitPrice1 set above: for side 1 Tol1 is added to
                    // Buy_Sell2, and for side 2 it is subtracted.
                    if (objMobileOrderCreation.BuySell1 == 1)
                        objMobileOrderCreation.LimitPrice1 = objMobileOrderCreation.Buy_Sell2 + objCustomPairs.Tol1;
                    else
                        objMobileOrderCreation.LimitPrice1 = objMobileOrderCreation.Buy_Sell2 - objCustomPairs.Tol1;

                    #endregion

                    // The order Id is mapped back to lStgyId so the strategy can be found from the
                    // order alone.
                    dicUserIDvs2LStgyId.AddOrUpdate(objMobileOrderCreation.Id, lStgyId);

                    // Orders are grouped per strategy in an OrderMaster2L; the first order for a
                    // strategy creates that container, and later orders are added to it.
                    if (dicStgyID2LOrderDetails.ContainsKey(lStgyId))
                        dicStgyID2LOrderDetails[lStgyId].dicOrder2LStgywise.AddOrUpdate(objMobileOrderCreation.Id, objMobileOrderCreation);
                    else
                    {
                        OrderMaster2L objAdd = new OrderMaster2L();
                        objAdd.dicOrder2LStgywise.AddOrUpdate(objMobileOrderCreation.Id, objMobileOrderCreation);
                        dicStgyID2LOrderDetails.AddOrUpdate(lStgyId, objAdd);
                    }
                    // StgyStatus becomes 1 only after the order is registered in both
                    // dictionaries, and the write is made while holding the monitor of the
                    // strategy's PairOrder instance.
                    lock (dic2LegStgys[lStgyId]) { dic2LegStgys[lStgyId].StgyStatus = 1; }
                    // Blocked quantities always refer to the strategy's own leg 1 and leg 2. That
                    // is why the swapped path still adds iQty1 to BlockedQtyNew1.
                    objCustomPairs.BlockedQtyNew1 += iQty1;
                    objCustomPairs.BlockedQtyNew2 += iQty2;

                    // The grid, log, fold and UI refreshes run before objProcess.CreateOrder. An
                    // exception in any of them skips the hand-off but leaves the registration,
                    // status and blocked quantities already applied.
                    AddUpdate_Grid(objCustomPairs);
                    // The log line records both the strategy id and the new order Id, which lets
                    // the two be matched in the log.
                    TTGlobal.StrategyMasterLogger.Info(Global.Global.GetStringResource(10289) + lStgyId + Global.Global.GetStringResource(10384) + objMobileOrderCreation.Id);
                    Update_Strategy_Fold_Exec(objModel);
                    Modify_UI_Value(objCustomPairs);
                    // Handing the order on is the last step, so the Id mapping and the
                    // per-strategy order list already exist when objProcess receives it.
                    objProcess.CreateOrder(objMobileOrderCreation);

                }
                else
                {
                    // Same steps as the branch above, but with the strategy's leg 2 placed first
                    // in the order.
                    PairOrder objModel = dic2LegStgys[lStgyId];
                    Order2Leg objMobileOrderCreation = new Order2Leg();
                    objMobileOrderCreation.CreatedById = GetCreatedBy;
                    objMobileOrderCreation.StgyIdentifier = objCustomPairs.C_ID;
                    objMobileOrderCreation.ClientCode = objModel.CustId;
                    // Order leg 1 takes the strategy's leg 2 values and order leg 2 takes leg 1,
                    // including quantity (iQty2 first), ATP-based limit price, tolerance and
                    // market tolerance.
                    objMobileOrderCreation.Exchange1 = objModel.Exchange2;
                    objMobileOrderCreation.Segment1 = objModel.Segment2;
                    objMobileOrderCreation.ScripName1 = objModel.Scrip2;
                    objMobileOrderCreation.Token1 = objModel.Token2;
                    objMobileOrderCreation.OptType1 = objModel.OptType2;
                    objMobileOrderCreation.StrikePrice1 = objModel.StrikePrice2;
                    objMobileOrderCreation.LotSize1 = objModel.LotSize2;
                    objMobileOrderCreation.BuySell1 = objModel.BuySell2;
                    objMobileOrderCreation.Qty1 = iQty2;
                    objMobileOrderCreation.LimitPrice1 = ATP2 / 100.0f;
                    objMobileOrderCreation.Exchange2 = objModel.Exchange1;
                    objMobileOrderCreation.Segment2 = objModel.Segment1;
                    objMobileOrderCreation.ScripName2 = objModel.Scrip1;
                    objMobileOrderCreation.Token2 = objModel.Token1;
                    objMobileOrderCreation.OptType2 = objModel.OptType1;
                    objMobileOrderCreation.StrikePrice2 = objModel.StrikePrice1;
                    objMobileOrderCreation.LotSize2 = objModel.LotSize1;
                    objMobileOrderCreation.BuySell2 = objModel.BuySell1;
                    objMobileOrderCreation.Qty2 = iQty1;
                    objMobileOrderCreation.LimitPrice2 = ATP1 / 100.0f;
                    objMobileOrderCreation.Leg1MktTol = objCustomPairs.OptMktTol2;
                    objMobileOrderCreation.Leg2MktTol = objCustomPairs.OptMktTol1;
                    objMobileOrderCreation.Leg1Tol = objCustomPairs.Tol2;
                    objMobileOrderCreation.Leg2Tol = objCustomPairs.Tol1;
                    objMobileOrderCreation.ProdType = 3;
                    objMobileOrderCreation.IsSqOff = false;
                    objMobileOrderCreation.PlaceOrderOnExchange = 1;
                    objMobileOrderCreation.Duration = Global.Global.GetStringResource(10270);
                    objMobileOrderCreation.RejectReason = Global.Global.GetStringResource(10270);
                    // The swapped path sets AMO_SIM to 3 without checking either exchange.
                    objMobileOrderCreation.AMO_SIM = 3;
                    objMobileOrderCreation.Retry_Diff = objCustomPairs.RetryOrder_Diff_Ratio;
                    objMobileOrderCreation.MinPL1Leg = objModel.MinPL1Leg;
                    objMobileOrderCreation.SqOff_1L_Allowed = objModel.SqOff_1L_Allowed;
                    objMobileOrderCreation.isWtAvg = objCustomPairs.isWtAvg;
                    objMobileOrderCreation.Depth1 = objCustomPairs.Depth1;
                    objMobileOrderCreation.Depth2 = objCustomPairs.Depth2;
                    objMobileOrderCreation.Leg1FillPct = objCustomPairs.Leg1FillPct.ToPercentage();

                    #region Price Calculation

                    // Order leg 1 is the strategy's leg 2 here, so Tol2 is the tolerance applied
                    // to Buy_Sell2, again replacing the ATP-based LimitPrice1.
                    if (objMobileOrderCreation.BuySell1 == 1)
                        objMobileOrderCreation.LimitPrice1 = objMobileOrderCreation.Buy_Sell2 + objCustomPairs.Tol2;
                    else
                        objMobileOrderCreation.LimitPrice1 = objMobileOrderCreation.Buy_Sell2 - objCustomPairs.Tol2;

                    #endregion

                    // Registration and grouping work as in the first branch: the order Id is
                    // mapped to lStgyId and the order is added to the strategy's OrderMaster2L.
                    dicUserIDvs2LStgyId.AddOrUpdate(objMobileOrderCreation.Id, lStgyId);

                    if (dicStgyID2LOrderDetails.ContainsKey(lStgyId))
                        dicStgyID2LOrderDetails[lStgyId].dicOrder2LStgywise.AddOrUpdate(objMobileOrderCreation.Id, objMobileOrderCreation);
                    else
                    {
                        OrderMaster2L objAdd = new OrderMaster2L();
                        objAdd.dicOrder2LStgywise.AddOrUpdate(objMobileOrderCreation.Id, objMobileOrderCreation);
                        dicStgyID2LOrderDetails.AddOrUpdate(lStgyId, objAdd);
                    }

                    // Same status change as the first branch, made only after both dictionaries
                    // hold the order.
                    lock (dic2LegStgys[lStgyId]) { dic2LegStgys[lStgyId].StgyStatus = 1; }

                    objCustomPairs.BlockedQtyNew1 += iQty1;
                    objCustomPairs.BlockedQtyNew2 += iQty2;

                    // Same refresh sequence as the first branch, ending with the hand-off to
                    // objProcess.CreateOrder.
                    AddUpdate_Grid(objCustomPairs);
                    TTGlobal.StrategyMasterLogger.Info(Global.Global.GetStringResource(10289) + lStgyId + Global.Global.GetStringResource(10384) + objMobileOrderCreation.Id);
                    Update_Strategy_Fold_Exec(objModel);
                    Modify_UI_Value(objCustomPairs);
                    objProcess.CreateOrder(objMobileOrderCreation);
                }
            }
            catch (Exception ex)
            {
                // Any exception on either path, including a missing lStgyId in dic2LegStgys, is
                // logged with the method name and no order is passed on if it happens before the
                // final call.
                TTGlobal.StrategyMasterLogger.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion 2 Legs Entry Through 3 Forms
    }
}
