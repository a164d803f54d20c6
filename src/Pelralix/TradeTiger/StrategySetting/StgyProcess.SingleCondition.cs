/*
 * Checks one single-leg strategy against the latest market depth of its token and sends at most
 * one order per call. DoCondSingle takes the strategy from dic1LegStgys and the depth from
 * dicTokenVsDepth. It turns the chosen depth level into bid and ask values scaled by 100 plus
 * usable quantities, tries a stop-loss exit first, then an exit or an entry tested on price,
 * implied volatility or delta depending on OrderPref. Each order registers in dicUserIDvs1LStgyId
 * and dicStgyID1LOrderDetails, sets StgyStatus to 2, then runs SpreadExecution, buildLog and
 * objProcess.PlaceOrder1L. StgyStatus is 1 while the method runs and returns to 0 only if no order
 * was sent.
 */
using System;
using System.Windows.Controls;
using System.Linq;
using System.Reflection;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using System.Collections.Concurrent;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.SheruAmibroker;


namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Runs one evaluation pass for the strategy keyed by stgyID. The order of checks sets the
        /// priority: a stop-loss exit first, then a square-off exit, then a new entry. Each check
        /// clears a flag that lets the later ones run only when it sent nothing. A strategy can
        /// therefore never send both an exit and an entry in the same pass. The quantity and price
        /// used by every check are derived once, up front, from the depth snapshot.
        /// </summary>
        private void DoCondSingle(int stgyID)
        {
            // Everything, including the final status reset, sits inside this try. An exception
            // thrown anywhere below goes straight to the catch, and the reset at the end of the
            // body does not run for that pass.
            try
            {
                // StgyStatus becomes 1 before any work is done. The closing check compares against
                // 1 to decide whether the pass ended without an order. The write happens under a
                // lock on the SingleOrder instance taken from the dictionary.
                SingleOrder objSingleOrder = dic1LegStgys[stgyID];
                lock (objSingleOrder)
                {
                    dic1LegStgys[stgyID].StgyStatus = 1;
                }
                // The same dictionary entry is read again and used as the settings object for the
                // rest of the pass. Its Token selects the depth record. Every later read of
                // settings such as ExistingQty or MaxQty goes to this live object, not to a
                // snapshot.
                SingleOrder singleOrderStgySetting = dic1LegStgys[stgyID];
                int token = singleOrderStgySetting.Token;
                // depthVO is the only source of prices and quantities for the option's own token.
                // The greeks blocks later read dicTokenVsDepth again for the Token and the
                // FutToken ticks.
                DepthVO depthVO = dicTokenVsDepth[token];
                // Both values start at zero. If Depth is not in the range 1 to 5, neither switch
                // assigns anything and every quantity stays 0. Every order quantity derived below
                // is then capped at 0, so no order can be sent.
                double spreadPerBuy = 0, spreadPerSell = 0;
                int existingQtyBuy = 0, existingQtySell = 0;

                //Condition Templates
                if (singleOrderStgySetting.isWtAvg == false)
                {
                    // In non-weighted mode only the single level named by Depth is used, with its
                    // price multiplied by 100. For example, a B1Px of 102.35 becomes 10235. Prices
                    // on this path are not rounded to a multiple of 5.
                    switch (singleOrderStgySetting.Depth)
                    {
                        case 1: //Level 1 Depth Spreads
                            spreadPerBuy = depthVO.B1Px * 100;
                            // Quantities go through Convert.ToInt32, so all later caps and
                            // comparisons work on whole numbers.
                            existingQtyBuy = Convert.ToInt32(depthVO.B1Q);
                            spreadPerSell = depthVO.S1Px * 100;
                            existingQtySell = Convert.ToInt32(depthVO.S1Q);
                            break;
                        case 2: //Level 2 Depth Spreads
                            spreadPerBuy = depthVO.B2Px * 100;
                            existingQtyBuy = Convert.ToInt32(depthVO.B2Q);
                            spreadPerSell = depthVO.S2Px * 100;
                            existingQtySell = Convert.ToInt32(depthVO.S2Q);
                            break;
                        case 3: //Level 3 Depth Spreads
                            spreadPerBuy = depthVO.B3Px * 100;
                            existingQtyBuy = Convert.ToInt32(depthVO.B3Q);
                            spreadPerSell = depthVO.S3Px * 100;
                            existingQtySell = Convert.ToInt32(depthVO.S3Q);

                            break;
                        case 4: //Level 4 Depth Spreads
                            spreadPerBuy = depthVO.B4Px * 100;
                            existingQtyBuy = Convert.ToInt32(depthVO.B4Q);
                            spreadPerSell = depthVO.S4Px * 100;
                            existingQtySell = Convert.ToInt32(depthVO.S4Q);

                            break;
                        case 5: //Level 5 Depth Spreads
                            spreadPerBuy = depthVO.B5Px * 100;
                            existingQtyBuy = Convert.ToInt32(depthVO.B5Q);
                            spreadPerSell = depthVO.S5Px * 100;
                            existingQtySell = Convert.ToInt32(depthVO.S5Q);

                            break;
                    }
                }
                else
                {
                    // In weighted mode the price is the quantity-weighted average of levels 1
                    // through Depth, still on the ×100 scale. The quantity is the sum of those
                    // levels' quantities. Level 1 alone gives the same result as the non-weighted
                    // path.
                    switch (singleOrderStgySetting.Depth)
                    {
                        case 1: //Level 1 Depth Spreads
                            spreadPerBuy = depthVO.B1Px * 100;
                            existingQtyBuy = Convert.ToInt32(depthVO.B1Q);
                            spreadPerSell = depthVO.S1Px * 100;
                            existingQtySell = Convert.ToInt32(depthVO.S1Q);

                            break;
                        case 2: //Level 2 Depth Spreads
                            // Worked example for the weighted buy side: B1Px 100.00 with B1Q 50
                            // and B2Px 99.90 with B2Q 150. That gives (9990×150 + 10000×50) / 200
                            // = 9992.5, with an existingQtyBuy of 200. The rounding step below
                            // then moves the value to 9995.
                            spreadPerBuy = ((depthVO.B2Px * depthVO.B2Q * 100) + (depthVO.B1Q * depthVO.B1Px * 100)) / (depthVO.B2Q + depthVO.B1Q);
                            existingQtyBuy = Convert.ToInt32(depthVO.B2Q + depthVO.B1Q);

                            // Worked example for the sell side: S1Px 100.10 with S1Q 40 and S2Px
                            // 100.20 with S2Q 60. That gives (10020×60 + 10010×40) / 100 = 10016,
                            // with an existingQtySell of 100. The rounding step below then moves
                            // the value to 10015.
                            spreadPerSell = ((depthVO.S2Px * depthVO.S2Q * 100) + (depthVO.S1Q * depthVO.S1Px * 100)) / (depthVO.S2Q + depthVO.S1Q);
                            existingQtySell = Convert.ToInt32(depthVO.S2Q + depthVO.S1Q);
                            break;
                        case 3: //Level 3 Depth Spreads
                            // The same pattern is extended to three levels. Each level's price×100
                            // is weighted by its own quantity and the total is divided by the
                            // summed quantity. A level with zero quantity adds nothing to either
                            // the numerator or the denominator.
                            spreadPerBuy = ((depthVO.B3Px * depthVO.B3Q * 100) + (depthVO.B2Px * depthVO.B2Q * 100) + (depthVO.B1Q * depthVO.B1Px * 100)) / (depthVO.B3Q + depthVO.B2Q + depthVO.B1Q);
                            existingQtyBuy = Convert.ToInt32(depthVO.B3Q + depthVO.B2Q + depthVO.B1Q);

                            spreadPerSell = ((depthVO.S3Px * depthVO.S3Q * 100) + (depthVO.S2Px * depthVO.S2Q * 100) + (depthVO.S1Q * depthVO.S1Px * 100)) / (depthVO.S3Q + depthVO.S2Q + depthVO.S1Q);
                            existingQtySell = Convert.ToInt32(depthVO.S3Q + depthVO.S2Q + depthVO.S1Q);
                            break;
                        case 4: //Level 4 Depth Spreads
                            spreadPerBuy = ((depthVO.B4Px * depthVO.B4Q * 100) + (depthVO.B3Px * depthVO.B3Q * 100) + (depthVO.B2Px * depthVO.B2Q * 100) + (depthVO.B1Q * depthVO.B1Px * 100)) / (depthVO.B4Q + depthVO.B3Q + depthVO.B2Q + depthVO.B1Q);
                            existingQtyBuy = Convert.ToInt32(depthVO.B4Q + depthVO.B3Q + depthVO.B2Q + depthVO.B1Q);

                            spreadPerSell = ((depthVO.S4Px * depthVO.S4Q * 100) + (depthVO.S3Px * depthVO.S3Q * 100) + (depthVO.S2Px * depthVO.S2Q * 100) + (depthVO.S1Q * depthVO.S1Px * 100)) / (depthVO.S4Q + depthVO.S3Q + depthVO.S2Q + depthVO.S1Q);
                            existingQtySell = Convert.ToInt32(depthVO.S4Q + depthVO.S3Q + depthVO.S2Q + depthVO.S1Q);
                            break;
                        case 5: //Level 5 Depth Spreads
                            // Five-level version. Its denominator, the sum of all five quantities,
                            // is also the existingQtyBuy passed on to the quantity caps below.
                            spreadPerBuy = ((depthVO.B5Px * depthVO.B5Q * 100) + (depthVO.B4Px * depthVO.B4Q * 100) + (depthVO.B3Px * depthVO.B3Q * 100) + (depthVO.B2Px * depthVO.B2Q * 100) + (depthVO.B1Q * depthVO.B1Px * 100)) / (depthVO.B5Q + depthVO.B4Q + depthVO.B3Q + depthVO.B2Q + depthVO.B1Q);
                            existingQtyBuy = Convert.ToInt32(depthVO.B5Q + depthVO.B4Q + depthVO.B3Q + depthVO.B2Q + depthVO.B1Q);

                            spreadPerSell = ((depthVO.S5Px * depthVO.S5Q * 100) + (depthVO.S4Px * depthVO.S4Q * 100) + (depthVO.S3Px * depthVO.S3Q * 100) + (depthVO.S2Px * depthVO.S2Q * 100) + (depthVO.S1Q * depthVO.S1Px * 100)) / (depthVO.S5Q + depthVO.S4Q + depthVO.S3Q + depthVO.S2Q + depthVO.S1Q);
                            existingQtySell = Convert.ToInt32(depthVO.S5Q + depthVO.S4Q + depthVO.S3Q + depthVO.S2Q + depthVO.S1Q);
                            break;
                    }

                    // This snaps the weighted bid value up to the next multiple of 5. Math.Round
                    // rounds half to even by default, so 9992.5 becomes 9992. The remainder is 2,
                    // 3 is added, and the result is 9995. A value that is already a multiple of 5
                    // is left as it is.
                    double buyTickDifferencBuy = Math.Round(spreadPerBuy) % 5 > 0 ? (5 - (Math.Round(spreadPerBuy) % 5)) : 0;
                    spreadPerBuy = Math.Round(spreadPerBuy) + buyTickDifferencBuy;

                    // This snaps the weighted ask value down to a multiple of 5 by subtracting the
                    // remainder. For example, 10016 has a remainder of 1 and becomes 10015, and
                    // 10238.6 rounds to 10239 and becomes 10235.
                    double sellingLTP = Math.Round(spreadPerSell) % 5;
                    spreadPerSell = Math.Round(spreadPerSell) - (sellingLTP);
                }
                // When the helper matches BSEFO or MCX in Exchange, the depth quantities are
                // multiplied by LotSize before any comparison. For example, 3 with a LotSize of 25
                // gives 75. Other exchanges keep the raw depth quantity.
                if (Helpers.GeneralHelper.IsTheValueInThisString(singleOrderStgySetting.Exchange, "BSEFO") ||
                        Helpers.GeneralHelper.IsTheValueInThisString(singleOrderStgySetting.Exchange, "MCX"))
                {
                    existingQtyBuy *= singleOrderStgySetting.LotSize;
                    existingQtySell *= singleOrderStgySetting.LotSize;
                }
                // allWorkDone becomes true only when the stop-loss block sends an order. Every
                // OrderPref branch below is skipped in that case.
                bool allWorkDone = false;
                int existingQty = 0;

                //sq-off has priority
                if (singleOrderStgySetting.BuySellIndicator == 1)
                {
                    // This is the exit quantity for strategy side 1, which exits into the bids. It
                    // is the smallest of the bid quantity, the strategy's ExistingQty and
                    // MaxOrderQty. For example, a bid quantity of 120, an ExistingQty of 75 and a
                    // MaxOrderQty of 50 give 50. Any other BuySellIndicator value leaves it at 0.
                    existingQty = existingQtyBuy > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtyBuy;
                    existingQty = Math.Min(existingQty, singleOrderStgySetting.MaxOrderQty);
                }
                else if (singleOrderStgySetting.BuySellIndicator == 2)
                {
                    // Side 2 exits against the ask quantity with the same two caps. For example,
                    // an ask quantity of 30, an ExistingQty of 75 and a MaxOrderQty of 50 give 30.
                    existingQty = existingQtySell > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtySell;
                    existingQty = Math.Min(existingQty, singleOrderStgySetting.MaxOrderQty);
                }


                //Rule A: auto square-off if P & L reaches the specified Stop-Loss.

                if (existingQty > 0)
                {
                    // The stop-loss check runs before OrderPref is looked at and does not depend
                    // on isSqOffAllowed. A positive existingQty already implies that ExistingQty
                    // is above 0 and that the side is 1 or 2, so the else branch below handles
                    // side 2 only.
                    if (singleOrderStgySetting.BuySellIndicator == 1)
                    {
                        // The comparison uses the ×100 scale of spreadPerBuy. StopLoss and
                        // AvgExecPrice are not rescaled here. Example: an average of 10000 and a
                        // bid value of 9800 give -200, so the exit goes out when StopLoss is -200
                        // or higher.
                        if (singleOrderStgySetting.StopLoss >= spreadPerBuy - singleOrderStgySetting.AvgExecPrice)
                        {
                            // The exit order copies the instrument fields from the strategy
                            // settings and takes the side opposite to the strategy.
                            Order1Leg o1Leg = new Order1Leg();
                            o1Leg.strategyType = NamesListGen();
                            o1Leg.Exchange = singleOrderStgySetting.Exchange;
                            o1Leg.Segment = singleOrderStgySetting.Segment;
                            o1Leg.Scrip = singleOrderStgySetting.Scrip;
                            o1Leg.Token = singleOrderStgySetting.Token;
                            o1Leg.OptionType = singleOrderStgySetting.OptType;
                            o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;
                            // A side-1 strategy exits with side 2, at the ×100 bid value converted
                            // back to a price.
                            o1Leg.BuySellIndicator = 2;
                            o1Leg.BookType = 1;

                            o1Leg.Quantity = existingQty;
                            // The cast applies to spreadPerBuy before the division, so the price
                            // is computed in float. For example, 9995 becomes 99.95.
                            o1Leg.Price = (float)spreadPerBuy / 100;
                            o1Leg.AllOrNone = false;
                            o1Leg.FXOrderType = 0;
                            // The disclosed quantity is always one LotSize, whatever the order
                            // quantity is.
                            o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                            o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                            // Every exit order in this method uses OrderType 2, and every
                            // new-entry order uses OrderType 1.
                            o1Leg.OrderType = 2;

                            //Adding stgywise order details.
                            dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                            OrderMaster1L schcorderMasters;
                            // The order is filed under its strategy before it is placed.
                            // dicStgyID1LOrderDetails holds one OrderMaster1L per strategy, keyed
                            // by the ID that GetUserID returns for the order. This same
                            // create-or-append sequence is repeated for every order below.
                            if (dicStgyID1LOrderDetails.Has(stgyID))
                            {
                                dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                            }
                            else
                            {
                                // On a strategy's first order a new OrderMaster1L is created,
                                // given this order and stored. Later orders are appended to the
                                // existing master.
                                schcorderMasters = new OrderMaster1L();
                                schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                            }
                            //Setting the Status of the Strategy
                            SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                            // StgyStatus 2 is written before the order is placed. Because the
                            // closing check resets only from 1, a pass that sent an order leaves
                            // the status at 2.
                            lock (singleOrderStgySetting1)
                            {
                                dic1LegStgys[stgyID].StgyStatus = 2;
                            }

                            // The logged text is the strategy ID written twice with nothing
                            // between, so an ID of 7 logs as 77. The same line appears after every
                            // status update below.
                            HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                            // SpreadExecution and buildLog get the settings and the new order
                            // before PlaceOrder1L is called. Whatever they record therefore comes
                            // from the values used for this pass.
                            SpreadExecution(this, singleOrderStgySetting);
                            buildLog(this, o1Leg, stgyID);

                            // Placement is the last step, after the order has been registered, the
                            // status set and the log written.
                            objProcess.PlaceOrder1L(o1Leg);
                            // Setting this flag stops every OrderPref branch below from running in
                            // this pass.
                            allWorkDone = true;
                        }
                    }
                    else
                    {
                        // For side 2 the loss is the average minus the ×100 ask. For example, an
                        // average of 10000 and an ask of 10200 give -200, so the exit goes out
                        // when StopLoss is -200 or higher.
                        if (singleOrderStgySetting.StopLoss >= singleOrderStgySetting.AvgExecPrice - spreadPerSell)
                        {
                            Order1Leg o1Leg = new Order1Leg();
                            o1Leg.strategyType = NamesListGen();
                            o1Leg.Exchange = singleOrderStgySetting.Exchange;
                            o1Leg.Segment = singleOrderStgySetting.Segment;
                            o1Leg.Scrip = singleOrderStgySetting.Scrip;
                            o1Leg.Token = singleOrderStgySetting.Token;
                            o1Leg.OptionType = singleOrderStgySetting.OptType;
                            o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                            // A side-2 strategy exits with side 1, priced from the ×100 ask value.
                            // For example, 10015 becomes 100.15.
                            o1Leg.BuySellIndicator = 1;
                            o1Leg.BookType = 1;
                            o1Leg.Quantity = existingQty;
                            o1Leg.Price = (float)spreadPerSell / 100;
                            o1Leg.AllOrNone = false;
                            o1Leg.FXOrderType = 0;
                            o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                            o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                            o1Leg.OrderType = 2;
                            // The sell-side stop-loss exit is recorded through the same user-ID
                            // and per-strategy maps as the buy-side one.
                            dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                            OrderMaster1L schcorderMasters;
                            if (dicStgyID1LOrderDetails.Has(stgyID))
                            {
                                dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                            }
                            else
                            {
                                schcorderMasters = new OrderMaster1L();
                                schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                            }

                            SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                            // The status is set to 2 before logging and placement, in the same
                            // order as on the buy side.
                            lock (singleOrderStgySetting1)
                            {
                                dic1LegStgys[stgyID].StgyStatus = 2;
                            }
                            HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                            SpreadExecution(this, singleOrderStgySetting);
                            buildLog(this, o1Leg, stgyID);
                            // After this call allWorkDone is set, so no square-off or entry is
                            // tried in this pass.
                            objProcess.PlaceOrder1L(o1Leg);

                            allWorkDone = true;
                        }
                    }
                }

                // From here on the OrderPref branches run only when no stop-loss exit was sent.
                // OrderPref 1 needs nothing else. OrderPref 2 and 3 also need a depth record for
                // FutToken, and any other OrderPref value sends nothing.
                if (!allWorkDone)
                {
                    // With OrderPref 1, SqOfOrder_Price_IV_Delta and NewOrder_Price_IV_Delta are
                    // compared directly with the ×100 bid or ask values. Thresholds must therefore
                    // be set on that scale, for example 10500 for a price of 105.00.
                    if (singleOrderStgySetting.OrderPref == 1)
                    {
                        // sqOrder records whether a square-off was sent, so that the new-entry
                        // block cannot also fire in this pass.
                        bool sqOrder = false;
                        // A square-off needs isSqOffAllowed and an open ExistingQty above 0.
                        // isSqOffByPL then picks between the price threshold and the Profit
                        // comparison.
                        if (singleOrderStgySetting.isSqOffAllowed && singleOrderStgySetting.ExistingQty > 0)
                        {
                            int existingQty1 = 0;
                            if (singleOrderStgySetting.BuySellIndicator == 1)
                            {
                                // This is the same cap as the stop-loss quantity: the smallest of
                                // the bid quantity, ExistingQty and MaxOrderQty.
                                existingQty1 = existingQtyBuy > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtyBuy;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }
                            else if (singleOrderStgySetting.BuySellIndicator == 2)
                            {
                                existingQty1 = existingQtySell > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtySell;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }

                            // When isSqOffByPL is off, the exit fires on the price threshold
                            // alone, whatever the position's profit.
                            if (existingQty1 > 0 && !singleOrderStgySetting.isSqOffByPL)
                            {
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // A side-1 strategy exits once the ×100 bid reaches the
                                    // threshold. For example, a threshold of 10500 fires at a bid
                                    // of 10500 or more.
                                    if (spreadPerBuy >= singleOrderStgySetting.SqOfOrder_Price_IV_Delta)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        // The exit is priced at the same bid value that passed the
                                        // test, converted back from the ×100 scale.
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        // The price square-off exit goes through the same
                                        // registration sequence as the stop-loss exit.
                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        // The status is set to 2 before logging and placement, as
                                        // in every other order block.
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // This is the only order in the pass, because sqOrder is
                                        // set next.
                                        objProcess.PlaceOrder1L(o1Leg);

                                        // Setting sqOrder here skips the new-entry check below.
                                        sqOrder = true;
                                    }
                                }
                                else
                                {
                                    // A side-2 strategy exits once the ×100 ask falls to the
                                    // threshold or below. For example, with a threshold of 9800,
                                    // an ask of 9795 fires and 9805 does not.
                                    if (spreadPerSell <= singleOrderStgySetting.SqOfOrder_Price_IV_Delta)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        // The exit price is the ask value divided by 100, matching
                                        // the value just tested.
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // After this call sqOrder stays true and no entry is tried
                                        // in this pass.
                                        objProcess.PlaceOrder1L(o1Leg);
                                        sqOrder = true;
                                    }
                                }
                            }
                            else if (existingQty1 > 0 && singleOrderStgySetting.isSqOffByPL)
                            {
                                // The Profit branch ignores SqOfOrder_Price_IV_Delta completely.
                                // Only Profit and AvgExecPrice decide the exit.
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // The P&L exit for a buy strategy compares Profit with the bid
                                    // value minus AvgExecPrice, both on the ×100 scale. Example:
                                    // an average of 10000 and a bid of 10200 give 200, so the exit
                                    // goes out when Profit is 200 or less. The same block appears
                                    // unchanged under OrderPref 2 and 3.
                                    if (singleOrderStgySetting.Profit <= spreadPerBuy - singleOrderStgySetting.AvgExecPrice)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        // The profit exit is priced at the bid that produced the
                                        // profit figure.
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // As with the price exit, this flag stops a new entry in
                                        // the same pass.
                                        sqOrder = true;
                                    }
                                }
                                else
                                {
                                    // For a sell strategy the P&L is the average minus the ask.
                                    // Example: an average of 10000 and an ask of 9800 give 200, so
                                    // the exit goes out when Profit is 200 or less.
                                    if (singleOrderStgySetting.Profit <= singleOrderStgySetting.AvgExecPrice - spreadPerSell)
                                    {
                                        // This builds the side-2 profit exit: side 1 at the ask
                                        // price, for the capped existing quantity.
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        // The order side is the opposite of the strategy side, as
                                        // in every exit.
                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);
                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // This placement also sets sqOrder, which ends the
                                        // OrderPref 1 work for this pass.
                                        objProcess.PlaceOrder1L(o1Leg);
                                        sqOrder = true;
                                    }
                                }
                            }
                        }

                        // A new entry needs no square-off in this pass, isNewOrderAllowed, and
                        // room left under MaxQty. For example, a MaxQty of 150 with an ExistingQty
                        // of 100 leaves 50. With a MaxQty of 100 the entry is skipped entirely.
                        if (!sqOrder && singleOrderStgySetting.isNewOrderAllowed && singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty > 0)
                        {
                            int existingQty1 = 0;
                            if (singleOrderStgySetting.BuySellIndicator == 1)
                            {
                                // A side-1 entry buys from the ask. If the ask quantity is below
                                // MinOrderQty the quantity becomes 0 and nothing is sent.
                                // Otherwise it is capped by the remaining room and by MaxOrderQty.
                                // For example, an ask of 200, a MinOrderQty of 25, room of 50 and
                                // a MaxOrderQty of 40 give 40.
                                existingQty1 = existingQtySell >= singleOrderStgySetting.MinOrderQty ? existingQtySell : 0;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty);
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }
                            else if (singleOrderStgySetting.BuySellIndicator == 2)
                            {
                                // A side-2 entry sells into the bids, using the bid quantity with
                                // the same minimum and caps.
                                existingQty1 = existingQtyBuy >= singleOrderStgySetting.MinOrderQty ? existingQtyBuy : 0;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty);
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }

                            // This check also guards against a zero remaining room or an unmatched
                            // BuySellIndicator, both of which leave the quantity at 0.
                            if (existingQty1 > 0)
                            {
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // A side-1 entry fires when the ×100 ask is at or below
                                    // NewOrder_Price_IV_Delta. For example, with a threshold of
                                    // 10000, an ask of 9995 fires.
                                    if (spreadPerSell <= singleOrderStgySetting.NewOrder_Price_IV_Delta)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        // Entries keep the strategy's own side, while exits take
                                        // the opposite side.
                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        // OrderType 1 is set on entries only, and the exit blocks
                                        // above use 2.
                                        o1Leg.OrderType = 1;

                                        // Entries are registered in the same two maps as exits, so
                                        // dicStgyID1LOrderDetails collects both kinds under the
                                        // one strategy.
                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // No flag is set after an entry because nothing else runs
                                        // after it in this branch.
                                        objProcess.PlaceOrder1L(o1Leg);
                                    }
                                }
                                else if (singleOrderStgySetting.BuySellIndicator == 2)
                                {
                                    // A side-2 entry fires when the ×100 bid is at or above the
                                    // threshold. For example, with a threshold of 10500, a bid of
                                    // 10505 fires.
                                    if (spreadPerBuy >= singleOrderStgySetting.NewOrder_Price_IV_Delta)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        // The price is the same bid value that passed the test.
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 1;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // This placement ends the OrderPref 1 branch.
                                        objProcess.PlaceOrder1L(o1Leg);
                                    }
                                }
                            }
                        }
                    }
                    else if (singleOrderStgySetting.OrderPref == 2 && dicTokenVsDepth.ContainsKey(singleOrderStgySetting.FutToken)) //OrderPref – IV 
                    {
                        // OrderPref 2 compares implied volatility from Helpers.BSModel against the
                        // thresholds. The branch runs only if dicTokenVsDepth holds the FutToken,
                        // whose tick feeds both the spot price and the days remaining.
                        // allWorkDone1 plays the role that sqOrder plays in OrderPref 1.
                        bool allWorkDone1 = false;
                        // The gate for a square-off is the same as under OrderPref 1.
                        if (singleOrderStgySetting.isSqOffAllowed && singleOrderStgySetting.ExistingQty > 0)
                        {
                            int existingQty1 = 0;
                            if (singleOrderStgySetting.BuySellIndicator == 1)
                            {
                                // The exit quantity uses the same bid-side cap as the stop-loss
                                // block.
                                existingQty1 = existingQtyBuy > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtyBuy;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }
                            else if (singleOrderStgySetting.BuySellIndicator == 2)
                            {
                                existingQty1 = existingQtySell > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtySell;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }

                            // When isSqOffByPL is off, this branch calculates greeks and tests the
                            // volatility. When it is on, the Profit branch below is used without
                            // any greeks.
                            if (existingQty1 > 0 && !singleOrderStgySetting.isSqOffByPL)
                            {
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // The greeks input is filled from the settings and the depth
                                    // records. Ltp is the ×100 bid divided back to a price,
                                    // spotprice is the FutToken tick, and the interest rate is
                                    // fixed at 0.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    // The strike is divided by 100. For example, a StrikePrice of
                                    // 1950000 becomes 19500.
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    // The expiry string comes from the option token's tick, while
                                    // daysrem on the next line comes from the FutToken's tick.
                                    // Both pass through GeneralHelper.ConvertExpiryDateInToString.
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerBuy / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    // A new BSModel is created for each calculation, and its
                                    // Calculate result supplies the volatility tested next.
                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // The exit fires when the calculated volatility is at or above
                                    // the threshold. A result of exactly 0 never triggers an
                                    // order. For example, a threshold of 25 fires at 25 or more.
                                    if (greek.volatility >= singleOrderStgySetting.SqOfOrder_Price_IV_Delta && greek.volatility != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        // Although the test is on volatility, the order is still
                                        // priced at the ×100 bid converted back to a price.
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // Setting allWorkDone1 here blocks the volatility entry
                                        // below.
                                        allWorkDone1 = true;
                                    }
                                }
                                else
                                {
                                    // For side 2 the greeks input is built from the ask instead of
                                    // the bid. Every other field matches the side-1 block.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerSell / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-2 exit fires when the volatility is at or below the
                                    // threshold and is not 0.
                                    if (greek.volatility <= singleOrderStgySetting.SqOfOrder_Price_IV_Delta && greek.volatility != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        //Setting the Status of the Strategy
                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // As on side 1, a sent exit stops the entry check for this
                                        // pass.
                                        allWorkDone1 = true;
                                    }
                                }
                            }
                            else if (existingQty1 > 0 && singleOrderStgySetting.isSqOffByPL)
                            {
                                // The profit exit under OrderPref 2 uses no volatility at all. It
                                // reads Profit against the ×100 bid minus AvgExecPrice, exactly as
                                // under OrderPref 1.
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    if (singleOrderStgySetting.Profit <= spreadPerBuy - singleOrderStgySetting.AvgExecPrice)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // allWorkDone1 blocks the entry check after a profit exit.
                                        allWorkDone1 = true;

                                    }
                                }
                                else
                                {
                                    // For side 2, Profit is compared with AvgExecPrice minus the
                                    // ×100 ask, unchanged from OrderPref 1.
                                    if (singleOrderStgySetting.Profit <= singleOrderStgySetting.AvgExecPrice - spreadPerSell)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // This is the last exit path in the OrderPref 2 branch.
                                        allWorkDone1 = true;
                                    }
                                }
                            }
                        }

                        // The entry gate matches OrderPref 1: no exit in this pass,
                        // isNewOrderAllowed, and room under MaxQty.
                        if (!allWorkDone1 && singleOrderStgySetting.isNewOrderAllowed && singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty > 0)
                        {
                            int existingQty1 = 0;
                            if (singleOrderStgySetting.BuySellIndicator == 1)
                            {
                                // The side-1 entry quantity uses the ask quantity, with the
                                // MinOrderQty floor and the two caps.
                                existingQty1 = existingQtySell >= singleOrderStgySetting.MinOrderQty ? existingQtySell : 0;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty);
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);

                            }
                            else if (singleOrderStgySetting.BuySellIndicator == 2)
                            {
                                existingQty1 = existingQtyBuy >= singleOrderStgySetting.MinOrderQty ? existingQtyBuy : 0;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty);
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }

                            // Greeks are calculated only after a positive entry quantity has been
                            // found, so a thin book skips the model call.
                            if (existingQty1 > 0)
                            {
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // The side-1 entry feeds the ask-based price into the model,
                                    // since that is the price it would buy at.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerSell / 100;
                                    // Only this block passes the FutToken tick through
                                    // SpotPriceHelper.GetMappedSpotPrice. Every other greeks block
                                    // in this method uses the tick directly as spotprice.
                                    g1.spotprice = SpotPriceHelper.GetMappedSpotPrice(Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-1 entry fires when the volatility is at or below
                                    // NewOrder_Price_IV_Delta and is not 0.
                                    if (greek.volatility <= singleOrderStgySetting.NewOrder_Price_IV_Delta && greek.volatility != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        // Volatility entries use OrderType 1, the same as price
                                        // entries.
                                        o1Leg.OrderType = 1;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                    }
                                }
                                else if (singleOrderStgySetting.BuySellIndicator == 2)
                                {
                                    // A side-2 entry feeds the bid into the model.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerBuy / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-2 entry fires when the volatility is at or above the
                                    // threshold and is not 0. For example, with a threshold of 30,
                                    // a result of 32 fires.
                                    if (greek.volatility >= singleOrderStgySetting.NewOrder_Price_IV_Delta && greek.volatility != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 1;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // This placement ends the OrderPref 2 branch.
                                        objProcess.PlaceOrder1L(o1Leg);
                                    }
                                }
                            }
                        }

                    }
                    else if (singleOrderStgySetting.OrderPref == 3 && dicTokenVsDepth.ContainsKey(singleOrderStgySetting.FutToken)) //OrderPref = Delta
                    {
                        // OrderPref 3 has the same structure as OrderPref 2, but its thresholds
                        // are compared with the delta returned by the same BSModel calculation. It
                        // also needs FutToken depth. allWork2 blocks the entry after an exit.
                        bool allWork2 = false;
                        // The square-off gate is unchanged from the other branches.
                        if (singleOrderStgySetting.isSqOffAllowed && singleOrderStgySetting.ExistingQty > 0)
                        {
                            int existingQty1 = 0;
                            if (singleOrderStgySetting.BuySellIndicator == 1)
                            {
                                // The exit quantity uses the same bid-side cap as before.
                                existingQty1 = existingQtyBuy > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtyBuy;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }
                            else if (singleOrderStgySetting.BuySellIndicator == 2)
                            {
                                existingQty1 = existingQtySell > singleOrderStgySetting.ExistingQty ? singleOrderStgySetting.ExistingQty : existingQtySell;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }

                            // The delta test is used only when isSqOffByPL is off.
                            if (existingQty1 > 0 && !singleOrderStgySetting.isSqOffByPL)
                            {
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // The greeks input is identical to the OrderPref 2 side-1
                                    // exit. Only the field read from the result differs.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerBuy / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    // The model is run again for this pass, and only its delta is
                                    // used.
                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-1 exit fires when the delta is at or above the
                                    // threshold and is not 0. For example, a threshold of 0.6
                                    // fires at 0.65.
                                    if (greek.delta >= singleOrderStgySetting.SqOfOrder_Price_IV_Delta && greek.delta != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        // The exit price is the ×100 bid converted back to a
                                        // price.
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // allWork2 is set, so the delta entry is skipped.
                                        allWork2 = true;
                                    }
                                }
                                else
                                {
                                    // The side-2 delta exit builds its input from the ask.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerSell / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-2 exit fires when the delta is at or below the
                                    // threshold and is not 0. For example, with a threshold of
                                    // 0.3, 0.25 fires and 0.35 does not.
                                    if (greek.delta <= singleOrderStgySetting.SqOfOrder_Price_IV_Delta && greek.delta != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // This is the end of the delta square-off path.
                                        allWork2 = true;
                                    }
                                }
                            }
                            else if (existingQty1 > 0 && singleOrderStgySetting.isSqOffByPL)
                            {
                                // The profit exit under OrderPref 3 is the same Profit comparison
                                // as in the other branches, with no greeks calculated.
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    if (singleOrderStgySetting.Profit <= spreadPerBuy - singleOrderStgySetting.AvgExecPrice)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);
                                        objProcess.PlaceOrder1L(o1Leg);

                                        // After a profit exit the entry check is skipped.
                                        allWork2 = true;

                                    }
                                }
                                else
                                {
                                    // This is the side-2 profit comparison, using the average
                                    // minus the ×100 ask.
                                    if (singleOrderStgySetting.Profit <= singleOrderStgySetting.AvgExecPrice - spreadPerSell)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 2;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        objProcess.PlaceOrder1L(o1Leg);
                                        // This is the last exit in the delta branch.
                                        allWork2 = true;
                                    }
                                }
                            }
                        }

                        // The entry gate matches the other branches.
                        if (!allWork2 && singleOrderStgySetting.isNewOrderAllowed && singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty > 0)
                        {
                            int existingQty1 = 0;
                            if (singleOrderStgySetting.BuySellIndicator == 1)
                            {
                                // Side 1 uses the ask quantity, the MinOrderQty floor, the
                                // remaining room and MaxOrderQty.
                                existingQty1 = existingQtySell >= singleOrderStgySetting.MinOrderQty ? existingQtySell : 0;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty);
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);

                            }
                            else if (singleOrderStgySetting.BuySellIndicator == 2)
                            {
                                existingQty1 = existingQtyBuy >= singleOrderStgySetting.MinOrderQty ? existingQtyBuy : 0;
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxQty - singleOrderStgySetting.ExistingQty);
                                existingQty1 = Math.Min(existingQty1, singleOrderStgySetting.MaxOrderQty);
                            }

                            // The model is called only for a positive entry quantity.
                            if (existingQty1 > 0)
                            {
                                if (singleOrderStgySetting.BuySellIndicator == 1)
                                {
                                    // The side-1 delta entry feeds the ask-based price into the
                                    // model.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerSell / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    // This model call produces the delta compared below.
                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-1 entry fires when the delta is at or below
                                    // NewOrder_Price_IV_Delta and is not 0.
                                    if (greek.delta <= singleOrderStgySetting.NewOrder_Price_IV_Delta && greek.delta != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 1;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerSell / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        // Delta entries also use OrderType 1.
                                        o1Leg.OrderType = 1;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);

                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // This ends the side-1 delta entry.
                                        objProcess.PlaceOrder1L(o1Leg);
                                    }
                                }
                                else if (singleOrderStgySetting.BuySellIndicator == 2)
                                {
                                    // The side-2 delta entry feeds the bid into the model.
                                    greeks g1 = new greeks();
                                    g1.token = singleOrderStgySetting.Token;
                                    g1.strikeprice = Convert.ToDouble(singleOrderStgySetting.StrikePrice) / 100;
                                    g1.underlying = singleOrderStgySetting.Scrip;
                                    g1.futtoken = singleOrderStgySetting.FutToken;
                                    g1.expiry = GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.Token].tick);
                                    g1.daysrem = GetDaysRemainingFromExpiry(GeneralHelper.ConvertExpiryDateInToString(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick));
                                    g1.optiontype = singleOrderStgySetting.OptType;
                                    g1.Ltp = spreadPerBuy / 100;
                                    g1.spotprice = Convert.ToDouble(dicTokenVsDepth[singleOrderStgySetting.FutToken].tick);
                                    g1.qty = existingQty1;
                                    g1.interestrate = 0;
                                    g1.exchg = singleOrderStgySetting.Exchange;

                                    greeks greek = new Helpers.BSModel().Calculate(g1);

                                    // A side-2 entry fires when the delta is at or above the
                                    // threshold and is not 0.
                                    if (greek.delta >= singleOrderStgySetting.NewOrder_Price_IV_Delta && greek.delta != 0)
                                    {
                                        Order1Leg o1Leg = new Order1Leg();
                                        o1Leg.strategyType = NamesListGen();
                                        o1Leg.Exchange = singleOrderStgySetting.Exchange;
                                        o1Leg.Segment = singleOrderStgySetting.Segment;
                                        o1Leg.Scrip = singleOrderStgySetting.Scrip;
                                        o1Leg.Token = singleOrderStgySetting.Token;
                                        o1Leg.OptionType = singleOrderStgySetting.OptType;
                                        o1Leg.StrikePrice = singleOrderStgySetting.StrikePrice;

                                        o1Leg.BuySellIndicator = 2;
                                        o1Leg.BookType = 1;
                                        o1Leg.Quantity = existingQty1;
                                        o1Leg.Price = (float)spreadPerBuy / 100;
                                        o1Leg.AllOrNone = false;
                                        o1Leg.FXOrderType = 0;
                                        o1Leg.DisclosedQuantity = singleOrderStgySetting.LotSize;
                                        o1Leg.ValidityType = TrdTigerModel.OrderLegValidity;
                                        o1Leg.OrderType = 1;

                                        dicUserIDvs1LStgyId.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), stgyID);
                                        OrderMaster1L schcorderMasters;
                                        if (dicStgyID1LOrderDetails.Has(stgyID))
                                        {
                                            dicStgyID1LOrderDetails[stgyID].dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                        }
                                        else
                                        {
                                            schcorderMasters = new OrderMaster1L();
                                            schcorderMasters.dicOrder1LStgywise.AddData(GlobalOrderWindowsModel.GetUserID(o1Leg), o1Leg);
                                            dicStgyID1LOrderDetails.Add(stgyID, schcorderMasters);
                                        }

                                        SingleOrder singleOrderStgySetting1 = dic1LegStgys[stgyID];
                                        lock (singleOrderStgySetting1)
                                        {
                                            dic1LegStgys[stgyID].StgyStatus = 2;
                                        }
                                        HelperLogger.Instance.LogInfo(string.Concat("", stgyID, "", stgyID));
                                        SpreadExecution(this, singleOrderStgySetting);
                                        buildLog(this, o1Leg, stgyID);

                                        // This is the last possible order placement in the method.
                                        objProcess.PlaceOrder1L(o1Leg);
                                    }
                                }
                            }
                        }
                    }
                }

                // A status still at 1 means no block sent an order in this pass, so it goes back
                // to 0. A status of 2, set by any placement, is left as it is.
                if (dic1LegStgys[stgyID].StgyStatus == 1)
                {
                    SingleOrder stgySetting = dic1LegStgys[stgyID];
                    // The reset uses the same lock on the SingleOrder instance as the other status
                    // writes.
                    lock (stgySetting)
                    {
                        dic1LegStgys[stgyID].StgyStatus = 0;
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception in the body is logged with this method's name and is not rethrown.
                // The caller sees a normal return, and the status is left at whatever value it had
                // when the exception occurred.
                HelperLogger.Instance.LogError(MethodBase.GetCurrentMethod().Name, e);
            }
        }
    }
}
