/*
 * Sizes and sends a market hedge order for one custom entry of a two-leg option pair, then folds
 * its fills and exchange acknowledgements back into the pair's state. DoPlaceHedge2LOrder adds up
 * the greeks of both legs, weighted by quantity, and takes away any hedge already held. It divides
 * the chosen greek by the live per-unit greek of the hedge option, rounds the result to whole lots
 * under a fill-percentage rule, and sends a single-leg order. Before sending, it records the
 * order's UserRefId against the strategy id and the custom entry id, and the execution and
 * acknowledgement handlers later look up both through that UserRefId. The pair's StgyStatus is set
 * to Processed when an order goes out or is acknowledged, and back to New once the stored order's
 * quantity equals its traded plus acknowledged quantity.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.SheruAmibroker;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {

        /// <summary>
        /// This method will take the custom entries send by admin console  
        /// and place the hedge order on Exchange respecitively
        /// </summary>
        private Boolean DoPlaceHedge2LOrder(Int64 _intStgyId, Int32 _intCEEId)
        {
            Boolean blnReturn = false;
            try
            {
                #region To Place New Orders

                // These lookups use the strategy id and entry id as keys, so an unknown id throws
                // KeyNotFoundException. The catch block at the end logs it and no order is placed.
                PairOrder obj2Stgy = dic2LegStgys[_intStgyId];
                CustomPairs objCE = dic2LegCustomEntr[_intStgyId];
                CustomPairParameters objCEE = objCE.objCustomPairs[_intCEEId];

                //Define the delta, gamme, vega, theta
                double dblNetDelta = 0;
                double dblNetGamma = 0;
                double dblNetVega = 0;
                double dblNetTheta = 0;

                //ce/pe 1 Geeks
                greeks objGeekLeg1 = new greeks();
                objGeekLeg1.token = obj2Stgy.Token1;
                // Strike and average prices are stored scaled by 100, so a stored 2500 becomes
                // 25.00 here before it goes to the volatility calculation.
                objGeekLeg1.strikeprice = Convert.ToDouble(obj2Stgy.StrikePrice1) / 100.0;
                objGeekLeg1.underlying = obj2Stgy.Scrip1;
                objGeekLeg1.futtoken = obj2Stgy.FutToken;
                // Expiry comes from the option token's own depth tick, but days remaining is
                // measured from the future token's tick, and the spot price is also read from the
                // future's depth.
                objGeekLeg1.expiry = dicTokenVsDepth[obj2Stgy.Token1].tick.Epoch2DateTime();
                objGeekLeg1.daysrem = GetDaysRemaining(dicTokenVsDepth[obj2Stgy.FutToken].tick.Epoch2DateTime());
                objGeekLeg1.optiontype = obj2Stgy.OptType1;
                objGeekLeg1.Ltp = objCEE.AvgExecPrice1 / 100.0;
                objGeekLeg1.spotprice = dicTokenVsDepth[obj2Stgy.FutToken].tick.DepthEpoch2Price();
                objGeekLeg1.qty = objCEE.ExistingQty1;
                objGeekLeg1.interestrate = 0;
                objGeekLeg1.exchg = obj2Stgy.Exchange1;
                BsiCalculation objImpVolatility = new BsiCalculation();
                // ImpliedVolatility returns a greeks object with delta, gamma, vega and theta
                // filled in, and that object replaces the input here.
                objGeekLeg1 = objImpVolatility.ImpliedVolatility(objGeekLeg1);
                // Each greek is multiplied by the quantity already held on leg 1. For example,
                // delta 0.45 on 100 units adds 45 to the net delta.
                dblNetDelta += objGeekLeg1.delta * objCEE.ExistingQty1;
                dblNetGamma += objGeekLeg1.gamma * objCEE.ExistingQty1;
                dblNetVega += objGeekLeg1.vega * objCEE.ExistingQty1;
                dblNetTheta += objGeekLeg1.theta * objCEE.ExistingQty1;



                //ce/pe 2 Geeks
                greeks objGeekLeg2 = new greeks();
                objGeekLeg2.token = obj2Stgy.Token2;
                objGeekLeg2.strikeprice = Convert.ToDouble(obj2Stgy.StrikePrice2) / 100.0;
                objGeekLeg2.underlying = obj2Stgy.Scrip2;
                objGeekLeg2.futtoken = obj2Stgy.FutToken;
                objGeekLeg2.expiry = dicTokenVsDepth[obj2Stgy.Token2].tick.Epoch2DateTime();
                objGeekLeg2.daysrem = GetDaysRemaining(dicTokenVsDepth[obj2Stgy.FutToken].tick.Epoch2DateTime());
                objGeekLeg2.optiontype = obj2Stgy.OptType2;
                objGeekLeg2.Ltp = objCEE.AvgExecPrice2 / 100.0;
                objGeekLeg2.spotprice = dicTokenVsDepth[obj2Stgy.FutToken].tick.DepthEpoch2Price();
                objGeekLeg2.qty = objCEE.ExistingQty2;
                objGeekLeg2.interestrate = 0;
                objGeekLeg2.exchg = obj2Stgy.Exchange2;
                BsiCalculation objImpVolatilityLeg2 = new BsiCalculation();
                objGeekLeg2 = objImpVolatilityLeg2.ImpliedVolatility(objGeekLeg2);
                dblNetDelta += objGeekLeg2.delta * objCEE.ExistingQty2;
                dblNetGamma += objGeekLeg2.gamma * objCEE.ExistingQty2;
                dblNetVega += objGeekLeg2.vega * objCEE.ExistingQty2;
                dblNetTheta += objGeekLeg2.theta * objCEE.ExistingQty2;

                //deduct the hedge leg greeks if any
                if (objCEE.HedgeQty > 0)
                {

                    //hedge leg geeks
                    greeks objGeekLegH1 = new greeks();
                    // This block runs only when a hedge is already held. It prices that hedge at
                    // its average fill price, so the hedge's existing exposure is valued on the
                    // same basis as the two legs.
                    objGeekLegH1.token = obj2Stgy.HedgeToken;
                    objGeekLegH1.strikeprice = Convert.ToDouble(obj2Stgy.HedgeStrikePrice) / 100.0;
                    objGeekLegH1.underlying = obj2Stgy.HedgeScrip;
                    objGeekLegH1.futtoken = obj2Stgy.HedgeFutToken;
                    objGeekLegH1.expiry = dicTokenVsDepth[obj2Stgy.HedgeToken].tick.Epoch2DateTime();
                    objGeekLegH1.daysrem = GetDaysRemaining(dicTokenVsDepth[obj2Stgy.FutToken].tick.Epoch2DateTime());
                    objGeekLegH1.optiontype = obj2Stgy.HedgeOptType;
                    objGeekLegH1.Ltp = objCEE.AvgHedgePrice / 100.0;
                    objGeekLegH1.spotprice = dicTokenVsDepth[obj2Stgy.HedgeFutToken].tick.DepthEpoch2Price();
                    objGeekLegH1.qty = objCEE.HedgeQty;
                    objGeekLegH1.interestrate = 0;
                    objGeekLegH1.exchg = obj2Stgy.HedgeExch;
                    BsiCalculation obj1LImpVolatility = new BsiCalculation();
                    objGeekLegH1 = obj1LImpVolatility.ImpliedVolatility(objGeekLegH1);
                    // The existing hedge's weighted greeks are subtracted. What is left is the
                    // exposure that is still unhedged, which the new order must cover.
                    dblNetDelta -= objGeekLegH1.delta * objCEE.HedgeQty;
                    dblNetGamma -= objGeekLegH1.gamma * objCEE.HedgeQty;
                    dblNetVega -= objGeekLegH1.vega * objCEE.HedgeQty;
                    dblNetTheta -= objGeekLegH1.theta * objCEE.HedgeQty;

                }

                // The hedge option is priced again here, this time at its live LTP from the depth,
                // to get the current per-unit greek that the remaining exposure is divided by.
                greeks objGeekLegH = new greeks();
                objGeekLegH.token = obj2Stgy.HedgeToken;
                objGeekLegH.strikeprice = Convert.ToDouble(obj2Stgy.HedgeStrikePrice) / 100.0;
                objGeekLegH.underlying = obj2Stgy.HedgeScrip;
                objGeekLegH.futtoken = obj2Stgy.HedgeFutToken;
                objGeekLegH.expiry = dicTokenVsDepth[obj2Stgy.HedgeToken].tick.Epoch2DateTime();
                objGeekLegH.daysrem = GetDaysRemaining(dicTokenVsDepth[obj2Stgy.FutToken].tick.Epoch2DateTime());
                objGeekLegH.optiontype = obj2Stgy.HedgeOptType;
                objGeekLegH.Ltp = dicTokenVsDepth[obj2Stgy.HedgeToken].DepthLTP2Price();
                objGeekLegH.spotprice = dicTokenVsDepth[obj2Stgy.HedgeFutToken].tick.DepthEpoch2Price();
                objGeekLegH.qty = objCEE.HedgeQty;
                objGeekLegH.interestrate = 0;
                objGeekLegH.exchg = obj2Stgy.HedgeExch;
                BsiCalculation objImpVolatilityHedge = new BsiCalculation();
                objGeekLegH = objImpVolatilityHedge.ImpliedVolatility(objGeekLegH);
                //Lets calculate the hedge qty required
                Int32 intOrderHedgeQty = 0;
                Int32 intHedgeBuySell = 0;
                Int32 intHedgeRatio = 0;
                // OrdHedgeType chooses which net greek to neutralise. Any value that is not listed
                // falls to default, which repeats the Delta sizing without logging.
                switch (obj2Stgy.OrdHedgeType)
                {
                    case (Int32)OrderHedgeType.Delta:
                        // The Int32 cast truncates toward zero. For example, a net delta of -37.6
                        // divided by a hedge delta of 0.4 gives -94.
                        intHedgeRatio = (Int32)(dblNetDelta / objGeekLegH.delta);
                        EventLogger.LogWriterInfo.HLL("Delta condition is " + dblNetDelta + " Greek " + objGeekLegH.delta);
                        intOrderHedgeQty = intHedgeRatio.RoundToLotSize();
                        // For Delta, the side depends on the hedge option type. For a CE, a
                        // negative ratio sells and any other ratio buys; for a PE, the sides are
                        // reversed.
                        if (obj2Stgy.HedgeOptType == "CE")
                            intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.SELL : (Int32)OrderBuySell.BUY;
                        else
                            intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.BUY : (Int32)OrderBuySell.SELL;
                        break;
                    case (Int32)OrderHedgeType.Gamma:
                        intHedgeRatio = (Int32)(dblNetGamma / objGeekLegH.gamma);
                        EventLogger.LogWriterInfo.HLL("Gamma condition " + dblNetGamma + " Greek" + objGeekLegH.gamma);
                        intOrderHedgeQty = intHedgeRatio.RoundToLotSize();
                        // Gamma and Vega both buy when the ratio is negative and sell otherwise,
                        // whatever the option type.
                        intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.BUY : (Int32)OrderBuySell.SELL;
                        break;
                    case (Int32)OrderHedgeType.Vega:
                        intHedgeRatio = (Int32)(dblNetVega / objGeekLegH.vega);
                        EventLogger.LogWriterInfo.HLL("Vega condition is " + dblNetVega + " Greek" + objGeekLegH.vega);
                        intOrderHedgeQty = intHedgeRatio.RoundToLotSize();
                        intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.BUY : (Int32)OrderBuySell.SELL;
                        break;
                    case (Int32)OrderHedgeType.Theta:
                        intHedgeRatio = (Int32)(dblNetTheta / objGeekLegH.theta);
                        EventLogger.LogWriterInfo.HLL("Theta condition is " + dblNetTheta + " Greek" + objGeekLegH.theta);
                        intOrderHedgeQty = intHedgeRatio.RoundToLotSize();
                        // Theta uses the opposite mapping to Gamma and Vega: a negative ratio
                        // sells and any other ratio buys.
                        intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.SELL : (Int32)OrderBuySell.BUY;
                        break;
                    default:
                        intHedgeRatio = (Int32)(dblNetDelta / objGeekLegH.delta);
                        intOrderHedgeQty = intHedgeRatio.RoundToLotSize();
                        if (obj2Stgy.HedgeOptType == "CE")
                            intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.SELL : (Int32)OrderBuySell.BUY;
                        else
                            intHedgeBuySell = intHedgeRatio < 0 ? (Int32)OrderBuySell.BUY : (Int32)OrderBuySell.SELL;
                        break;
                }
                // An order is considered only when the value returned by RoundToLotSize is
                // positive; otherwise nothing is sent and the pair status is left unchanged.
                if (intOrderHedgeQty > 0)
                {

                    //Lets find the order hedge qty to be executed after considering the fill percentage
                    Int32 intTemp = 0;
                    // The quantity is split into whole lots plus a leftover part. A final lot is
                    // added only if the leftover reaches HedgeFillPercent of one lot. Example:
                    // with 130 units, lot size 50 and 60 percent, there are 2 whole lots, 30 left
                    // over, and a threshold of 30, so 150 is sent.
                    Int32 intRemaingingQty = intOrderHedgeQty / obj2Stgy.HedgeLotSize;
                    Int32 intRemaining = intRemaingingQty == 0 ? intOrderHedgeQty : intOrderHedgeQty - intRemaingingQty * obj2Stgy.HedgeLotSize;
                    // Integer arithmetic truncates this threshold. A lot of 25 at 50 percent gives
                    // 12, not 12.5.
                    Int32 intLotFillPer = (obj2Stgy.HedgeLotSize * obj2Stgy.HedgeFillPercent) / 100;
                    // When the quantity is smaller than one lot, the whole of it counts as the
                    // leftover. For example, 20 units against a threshold of 30 gives 0, so no
                    // order is sent.
                    intTemp = intRemaining >= intLotFillPer ? obj2Stgy.HedgeLotSize : 0;
                    intTemp += (intRemaingingQty * obj2Stgy.HedgeLotSize);

                    //Place final order
                    if (intTemp > 0)
                    {
                        //Lets place the order
                        Order1Leg objOrder = new Order1Leg();
                        // A fresh UserRefId is the key that the execution and acknowledgement
                        // handlers use to find this order's strategy and custom entry.
                        objOrder.UserRefId = GetNextUserRefId();
                        objOrder.Exchange = obj2Stgy.HedgeExch;
                        objOrder.Segment = obj2Stgy.HedgeSegment;
                        objOrder.Scrip = obj2Stgy.HedgeScrip;
                        objOrder.Token = obj2Stgy.HedgeToken;
                        objOrder.OptType = obj2Stgy.HedgeOptType;
                        objOrder.StrikePrice = obj2Stgy.HedgeStrikePrice;
                        objOrder.LotSize = obj2Stgy.HedgeLotSize;
                        objOrder.BS = intHedgeBuySell;
                        objOrder.OrderType = 1; //market order
                        objOrder.Qty = intTemp;
                        // The price limit moves 0.15 away from the market. With BS 1, it is the
                        // LTP plus 0.15, so 120.40 becomes 120.55; with any other BS, it is the
                        // best bid minus 0.15.
                        if (objOrder.BS == 1)
                            objOrder.Price = (float)(dicTokenVsDepth[objOrder.Token].DepthLTP2Price() * 100f + 15f) / 100f;
                        else
                            objOrder.Price = (float)(dicTokenVsDepth[objOrder.Token].DepthBid2Price() * 100f - 15f) / 100f;
                        objOrder.IsProcessed = false;
                        objOrder.Status = 0;
                        objOrder.StrategyCode = "PenP_2";
                        objOrder.indx = 11;

                        // Both maps must be filled before the order is sent, because the handlers
                        // below index them directly by UserRefId. Dictionary.Add throws on a
                        // UserRefId that is already present; the exception goes to the catch block
                        // and the order is not sent.
                        dicUserIDvs2LStgyId.Add(objOrder.UserRefId, obj2Stgy.StgyId);
                        dicUserIdvsCEnExId.Add(objOrder.UserRefId, _intCEEId);

                        //Add this order to the master 1 leg, so that we can keep track of remaining order qty of 1 Leg
                        OrderMaster1L objMaster1L;
                        // Each strategy id has one OrderMaster1L, which is created on the first
                        // hedge order. Later orders for the same strategy are added to its
                        // dicOrder1LStgywise map.
                        if (dicStgyID1LOrderDetails.ContainsKey(obj2Stgy.StgyId))
                            //Update dictionary
                            dicStgyID1LOrderDetails[obj2Stgy.StgyId].dicOrder1LStgywise.Add(objOrder.UserRefId, objOrder);
                        else
                        {
                            // Add to dictionary
                            objMaster1L = new OrderMaster1L();
                            objMaster1L.dicOrder1LStgywise.Add(objOrder.UserRefId, objOrder);
                            dicStgyID1LOrderDetails.Add(obj2Stgy.StgyId, objMaster1L);
                        }

                        // The lock is taken on the PairOrder instance itself, which is the same
                        // object the execution handler locks when it sets the status back to New.
                        lock (dic2LegStgys[obj2Stgy.StgyId])
                        {
                            // Update the pair status
                            dic2LegStgys[obj2Stgy.StgyId].StgyStatus = (Int32)StrategyStatus.Processed;
                        }

                        //Send this order
                        objProcess.AddNew1LegOrder(objOrder);
                    }
                }
                #endregion
            }
            catch (Exception expn)
            {
                // Every exception on the path is logged here, including a missing key, missing
                // depth, or a duplicate UserRefId. Any maps or status updated before the exception
                // keep their changes.
                EventLogger.LogWriterDebug.DebugLogger(ConstantParameters.LoggingPath, expn);
            }
            return blnReturn;


        }

        //Handle the hedge order execution
        private void DonHedgeExecution(Order1Leg _objOrder1L)
        {

            try
            {

                // Both keys must have been stored when the order was placed; a UserRefId that was
                // never recorded throws, and the exception is logged below.
                Int64 intStgyID = dicUserIDvs2LStgyId[_objOrder1L.UserRefId];
                int intCEEID = dicUserIdvsCEnExId[_objOrder1L.UserRefId];

                PairOrder obj2Stgy = dic2LegStgys[intStgyID];
                CustomPairs objCE = dic2LegCustomEntr[intStgyID];
                CustomPairParameters objCEE = objCE.objCustomPairs[intCEEID];

                // A fill on the same side as the hedge position adds to it at a weighted average.
                // For example, holding 50 at 10.00 and filling 50 at 12.00 gives 100 at 11.00.
                if (_objOrder1L.BS == obj2Stgy.HedgeBuySell)
                {
                    //Same side as the hedge position, average the price
                    double dblAvgPrice = (_objOrder1L.TradedPrice * _objOrder1L.TradedQty + objCEE.HedgeQty * objCEE.AvgHedgePrice) / (objCEE.HedgeQty + _objOrder1L.TradedQty);
                    objCEE.AvgHedgePrice = dblAvgPrice;
                    objCEE.HedgeQty = objCEE.HedgeQty + _objOrder1L.TradedQty;
                }
                else
                {
                    // A fill on the opposite side reduces the position. This branch handles fills
                    // that do not exceed the held quantity, so the average price stays unchanged
                    // and only the closed quantity is booked to FinalPL.
                    if (!(objCEE.HedgeQty < _objOrder1L.TradedQty))
                    {
                        // For a parent buy, profit is the fill price minus the average price; for
                        // a parent sell, it is the average price minus the fill price. For
                        // example, buying at 10.00 and closing 50 at 12.00 adds 100 to FinalPL.
                        if (obj2Stgy.HedgeBuySell == 1) //parent buy
                        {
                            double dblDiff = _objOrder1L.TradedPrice - objCEE.AvgHedgePrice;
                            objCEE.HedgeQty = objCEE.HedgeQty - _objOrder1L.TradedQty;
                            objCEE.FinalPL = objCEE.FinalPL + dblDiff * _objOrder1L.TradedQty;
                        }
                        else //parent sell
                        {
                            double dblDiff = objCEE.AvgHedgePrice - _objOrder1L.TradedPrice;
                            objCEE.HedgeQty = objCEE.HedgeQty - _objOrder1L.TradedQty;
                            objCEE.FinalPL = objCEE.FinalPL + dblDiff * _objOrder1L.TradedQty;
                        }
                    }
                    else
                    {
                        // The fill exceeds the held quantity, so the whole held quantity is closed
                        // first and booked to FinalPL. PL is booked only when HedgeBuySell is
                        // exactly 1 or 2.
                        if (obj2Stgy.HedgeBuySell == 1 && objCEE.HedgeQty > 0)
                        {
                            double dblDiff = _objOrder1L.TradedPrice - objCEE.AvgHedgePrice;
                            objCEE.FinalPL = objCEE.FinalPL + dblDiff * objCEE.HedgeQty;
                        }
                        else if (obj2Stgy.HedgeBuySell == 2 && objCEE.HedgeQty > 0)
                        {
                            double dblDiff = objCEE.AvgHedgePrice - _objOrder1L.TradedPrice;
                            objCEE.FinalPL = objCEE.FinalPL + dblDiff * objCEE.HedgeQty;
                        }
                        _objOrder1L.I = _objOrder1L.TradedQty - objCEE.HedgeQty;
                        objCEE.HedgeQty = _objOrder1L.TradedQty - objCEE.HedgeQty;
                        objCEE.AvgHedgePrice = _objOrder1L.TradedPrice;
                    }
                }

                //Check if all the orders have been executed or not
                if (dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[_objOrder1L.UserRefId].OrderQty == dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[_objOrder1L.UserRefId].TradedQty + dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[_objOrder1L.UserRefId].AckQty)
                {
                    // This is reached when the stored copy of the order, not the incoming fill,
                    // shows its OrderQty equal to TradedQty plus AckQty. The pair then goes back
                    // to New.
                    lock (obj2Stgy)
                    {
                        // Update the pair status
                        obj2Stgy.StgyStatus = (Int32)StrategyStatus.New;
                    }
                }
            }
            catch (Exception expn)
            {
                EventLogger.LogWriterDebug.DebugLogger(ConstantParameters.LoggingPath, expn);
            }

        }

        /// <summary>
        /// Handles an acknowledgement by resolving the strategy from the incoming order's
        /// UserRefId. The stored order that it adds AckQty to and then checks is the one keyed by
        /// User_Ref_Id; the AckQty is added to that order's J value. When OrderQty equals TradedQty
        /// plus AckQty on that stored order, the pair returns to New under the same PairOrder lock
        /// used elsewhere.
        /// </summary>
        private void DonStrategy21Acknowledgement(Order1Leg _objOrder1L)
        {

            try
            {

                Int64 intStgyID = dicUserIDvs2LStgyId[_objOrder1L.UserRefId];
                int intCEEID = dicUserIdvsCEnExId[_objOrder1L.UserRefId];

                PairOrder obj2Stgy = dic2LegStgys[intStgyID];
                CustomPairs objCE = dic2LegCustomEntr[intStgyID];
                //Write the exchange data
                dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[User_Ref_Id].J += _objOrder1L.AckQty;

                //Check if all the orders have been placed or not
                if (dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[User_Ref_Id].OrderQty == dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[User_Ref_Id].TradedQty + dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[User_Ref_Id].AckQty)
                {
                    lock (obj2Stgy)
                    {
                        // Update the pair status
                        obj2Stgy.StgyStatus = (Int32)StrategyStatus.New;
                    }

                }
            }
            catch (Exception expn)
            {
                EventLogger.LogWriterDebug.DebugLogger(ConstantParameters.LoggingPath, expn);
            }

        }

        //Handle the exchange acknowledgement
        private void DonStrategy24Acknowledgement(Order1Leg _objOrder1L)
        {
            try
            {
                // StgyOrderType sets the handling: 21 to 24 are new-entry orders, 25 to 28 are
                // square-off orders, and 29 only refreshes the stored order. Any other type does
                // nothing.
                int intType = _objOrder1L.StgyOrderType;
                if (intType == 21 || intType == 22 || intType == 23 || intType == 24)
                {
                    Int64 intStgyID = dicUserIDvs2LStgyId[_objOrder1L.UserRefId];
                    int intCEEID = dicUserIdvsCEnExId[_objOrder1L.UserRefId];

                    // The incoming order object replaces the stored entry for its UserRefId, so
                    // later completion checks read this object's quantities.
                    dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[_objOrder1L.UserRefId] = _objOrder1L;

                    EventLogger.LogWriterInfo.HLL("Order Execution Recieved from Exchange " + intStgyID);
                    //Update the Ace details to which Leg1Rms Code corresponds to
                    UpdateADRMaps(_objOrder1L, intStgyID);

                    // Only types 21 and 22 record the exchange order id, RMS code and Sheru ids as
                    // the new leg 1 identifiers on the pair hit tracker; types 23 and 24 skip
                    // this.
                    if (intType == 21 || intType == 22)
                    {
                        dicCEEIdvsPairHitTracker[intCEEID].NewLeg1ExchID = _objOrder1L.ExchangeOrderId;
                        dicCEEIdvsPairHitTracker[intCEEID].NewLeg1OrderRMSCode = _objOrder1L.RMSOrderCode;
                        dicCEEIdvsPairHitTracker[intCEEID].NewLeg1SheruId = _objOrder1L.SheruId;
                        dicCEEIdvsPairHitTracker[intCEEID].NewLeg1TTSheruId = _objOrder1L.TTToken;
                    }

                    // The custom entry's new-order status and the pair's status are both set to
                    // Processed. An entry id missing from dicCEEIdvsPairHitTracker throws before
                    // this point for types 21 and 22.
                    dicHitCEEStatusNew[intCEEID] = (Int32)StrategyStatus.Processed;

                    dic2LegStgys[intStgyID].StgyStatus = (int)StrategyStatus.Processed;

                }
                else if (intType == 25 || intType == 26 || intType == 27 || intType == 28)
                {
                    // The square-off path follows the same steps as the new-entry path, but writes
                    // to the SqOff fields and to dicHitCEEStatusSqOff instead.
                    Int64 intStgyID = dicUserIDvs2LStgyId[_objOrder1L.UserRefId];
                    int intCEEID = dicUserIdvsCEnExId[_objOrder1L.UserRefId];

                    dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[_objOrder1L.UserRefId] = _objOrder1L;
                    
                    EventLogger.LogWriterInfo.HLL("Order Execution Recieved from Exchange " + intStgyID);
                    //Update the Ace details to which Leg1Rms Code corresponds to
                    UpdateADRMaps(_objOrder1L, intStgyID);

                    // As with 21 and 22, only types 25 and 26 store the leg 1 square-off
                    // identifiers; types 27 and 28 skip this.
                    if (intType == 25 || intType == 26)
                    {
                        dicCEEIdvsPairHitTracker[intCEEID].SqOffLeg1ExchID = _objOrder1L.ExchangeOrderId;
                        dicCEEIdvsPairHitTracker[intCEEID].SqOffLeg1OrderRMSCode = _objOrder1L.RMSOrderCode;
                        dicCEEIdvsPairHitTracker[intCEEID].SqOffLeg1SheruId = _objOrder1L.SheruId;
                        dicCEEIdvsPairHitTracker[intCEEID].SqOffLeg1TTSheruId = _objOrder1L.TTToken;
                        
                    }

                    //Wait to complete the execution
                    dicHitCEEStatusSqOff[intCEEID] = (Int32)StrategyStatus.Processed;
                    // The pair is set to Processed here without taking the PairOrder lock that the
                    // other status changes use.
                    dic2LegStgys[intStgyID].StgyStatus = (int)StrategyStatus.Processed;

                }
                else if (intType == 29)
                {
                    // Type 29 still requires both UserRefId mappings. It only replaces the stored
                    // order and marks the pair Processed, with no ADR map or tracker update.
                    Int64 intStgyID = dicUserIDvs2LStgyId[_objOrder1L.UserRefId];
                    int intCEEID = dicUserIdvsCEnExId[_objOrder1L.UserRefId];

                    dicStgyID1LOrderDetails[intStgyID].dicOrder1LStgywise[_objOrder1L.UserRefId] = _objOrder1L;
                    dic2LegStgys[intStgyID].StgyStatus = (int)StrategyStatus.Processed;
                }
            }
            catch (Exception expn)
            {
                // Any failure in these branches is logged and the handler returns. Any dictionary
                // entry already replaced before the failure keeps its new value.
                EventLogger.LogWriterDebug.DebugLogger(ConstantParameters.LoggingPath, expn);
            }

        }

    }
}
