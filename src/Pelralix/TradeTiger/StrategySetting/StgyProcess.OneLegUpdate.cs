/*
 * Applies order-update events for one-leg orders to strategy state and, when allowed, places a
 * greek-sized hedge order. UpdateExisting1LStgys finds the strategy id for the event's
 * _tradeExchangeKey, first in the one-leg map and then in the two-leg map, runs ReconOrders1L,
 * then dispatches on isHedgeMethod and NseOrderStatus. On the one-leg path, UpdateDIC1LStgys books
 * quantity, average price and FinalPL from the event, while UpdateHedgedIDIC1LStgys only checks
 * completion. For statuses 1 and 2 both may call hedgeCombiOrder once the tracked order's
 * _quantity equals its F plus O. StgyStatus is shared state: it is reset to 0 when an order
 * completes without a hedge, and set to 3 when a hedge is sent.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using System;
using System.Reflection;
using Pelralix.TradeTiger.SheruAmibroker;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Routes one order event to the strategy that owns it. The one-leg map is checked before
        /// the two-leg map, so a key present in both is handled only as one-leg. isHedgeMethod
        /// picks the handler, and on the two-leg path NseOrderStatus further filters which handler
        /// runs.
        /// </summary>
        private void UpdateExisting1LStgys(Order1Leg e, int isHedgeMethod)
        {
            try
            {
                if (dicUserIDvs1LStgyId.ContainsKey(e._tradeExchangeKey))
                {
                    StrategyMasterLogger.Instance.Log("Existing 1L Stgy -> SendingStgyID for LTP : " + dicUserIDvs1LStgyId[e._tradeExchangeKey].ToString() + " | " + isHedgeMethod.ToString() + " |");

                    // Reconciliation always runs before any state update, so the handlers below
                    // see the reconciled order records.
                    this.ReconOrders1L(e, this.dicUserIDvs1LStgyId[e._tradeExchangeKey]);

                    switch (isHedgeMethod)
                    {
                        // For a one-leg strategy, method 1 does nothing beyond the reconciliation
                        // above.
                        case 1:
                            break;
                        case 2:
                            this.UpdateDIC1LStgys(e);
                            break;
                        case 3:
                            this.UpdateHedgedIDIC1LStgys(e);
                            break;
                    }
                }
                else
                {
                    if (!dicUserIDvs2LStgyId.ContainsKey(e._tradeExchangeKey))
                    {
                        // An event whose key is in neither map is only logged; no strategy state
                        // changes.
                        StrategyMasterLogger.Instance.Log("No Strategy Found");
                    }
                    else
                    {
                        StrategyMasterLogger.Instance.Log("Existing 1L Stgy -> SendingStgyID for LTP : " + dicUserIDvs2LStgyId[e._tradeExchangeKey].ToString() + " | " + isHedgeMethod.ToString() + " |");

                        ReconOrders1L(e, dicUserIDvs2LStgyId[e._tradeExchangeKey]);

                        switch (isHedgeMethod)
                        {
                            case 1:
                                // Both bounds are inclusive, so statuses 21 through 29 square the
                                // hedge and any other status is ignored for method 1.
                                if (e.NseOrderStatus >= 21 && e.NseOrderStatus <= 29)
                                    SquareHedge(e);
                                break;

                            case 2:
                                // Status 11 updates the two-leg strategy and statuses 21 to 29
                                // square it. Any other status changes nothing after
                                // reconciliation.
                                if (e.NseOrderStatus == 11)
                                {
                                    UpdateDIC2LStgys(e);
                                }
                                else if (e.NseOrderStatus >= 21 && e.NseOrderStatus <= 29)
                                {
                                    SquareDIC2LStgys(e);
                                }
                                break;

                            case 3:
                                if (e.NseOrderStatus == 11)
                                {
                                    UpdateHedgedDIC2LStgys(e);
                                }
                                else if (e.NseOrderStatus == 23 || e.NseOrderStatus == 24 || (e.NseOrderStatus >= 27 && e.NseOrderStatus <= 32))
                                {
                                    SquareHedgedDIC2LStgys(e);
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception, including a missing dictionary key in a handler that does not
                // catch it, is logged under this method's name and the event is dropped.
                StrategyMasterLogger.Instance.CatchLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Books a one-leg fill into the strategy's running position. Status 1 adds to ExistingQty
        /// at a weighted average price, status 2 reduces it and realises P/L, and status 3 tracks
        /// the hedge position separately. Each branch checks whether the order tracked under
        /// User_Ref_Id is complete before releasing or hedging the strategy.
        /// </summary>
        private void UpdateDIC1LStgys(Order1Leg e)
        {
            try
            {
                // Throws KeyNotFoundException if the key was removed after UpdateExisting1LStgys
                // checked it; the catch below logs it.
                int _stgyId = dicUserIDvs1LStgyId[e._tradeExchangeKey];

                SingleOrder _1LStgy = dic1LegStgys[_stgyId];

                if (e.NseOrderStatus == 1)
                {
                    // Weighted average of the old position and the new fill. Example: 50 held at
                    // 100 plus e.F of 25 at 106 gives (2650 + 5000) / 75 = 102.
                    double requiredPrice = ((double)(e.orderPrice * e.F) + (double)(_1LStgy.ExistingQty * _1LStgy.AvgExecPrice)) / (double)(_1LStgy.ExistingQty + e.F);

                    _1LStgy.AvgExecPrice = requiredPrice;
                    _1LStgy.ExistingQty = _1LStgy.ExistingQty + e.F;

                    // Completion test: the tracked order's _quantity must equal F plus O. For
                    // example, 100 equals 60 + 40, so it is complete, while 60 + 30 is not and the
                    // strategy stays in its current status.
                    if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id]._quantity) == Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) + Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].O))
                    {
                        //order complete
                        if (_1LStgy.OrderType == 3 && _1LStgy.ExistingQty >= _1LStgy.MaxQty)
                            _1LStgy.flagMaxHit = true;

                        // isHedged stays false unless hedgeCombiOrder actually sent an order. That
                        // decides whether StgyStatus is reset to 0 here or left at the 3 set by
                        // hedgeCombiOrder.
                        bool isHedged = false;

                        if (_1LStgy.isHedgeAllowed)
                        {
                            //Order Hedge
                            isHedged = hedgeCombiOrder(_1LStgy);
                        }

                        if (!isHedged)
                        {
                            // The status write is locked on the strategy object, the same lock
                            // hedgeCombiOrder takes when it sets status 3.
                            lock (_1LStgy)
                            {
                                _1LStgy.StgyStatus = 0;
                            }
                        }
                    }
                }
                else if (e.NseOrderStatus == 2)
                {
                    // P/L sign depends on BuySellIndicator. Example with indicator 1: average 102,
                    // exit 110, e.F 25 gives 8 × 25 = 200 added to FinalPL, and ExistingQty drops
                    // by 25. With any other indicator the difference is reversed.
                    if (_1LStgy.BuySellIndicator == 1)
                    {
                        double differenceRate = (double)e.orderPrice - (double)_1LStgy.AvgExecPrice;

                        _1LStgy.ExistingQty = _1LStgy.ExistingQty - e.F;

                        _1LStgy.FinalPL = _1LStgy.FinalPL + (differenceRate * e.F);
                    }
                    else
                    {
                        double differenceRate = _1LStgy.AvgExecPrice - (double)e.orderPrice;

                        _1LStgy.ExistingQty = _1LStgy.ExistingQty - e.F;

                        _1LStgy.FinalPL = _1LStgy.FinalPL + (differenceRate * e.F);
                    }

                    // Same completion rule as the status 1 branch. Here flagMaxHit is cleared only
                    // when the position is back to exactly zero.
                    if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id]._quantity) == Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) + Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].O))
                    {
                        // order complete
                        if (_1LStgy.OrderType == 3 && _1LStgy.ExistingQty == 0)
                            _1LStgy.flagMaxHit = false;

                        // After a reducing fill, the remaining position is re-hedged when allowed,
                        // because hedgeCombiOrder sizes from the current ExistingQty.
                        bool isHedged = false;

                        if (_1LStgy.isHedgeAllowed)
                        {
                            isHedged = hedgeCombiOrder(_1LStgy);
                        }

                        if (!isHedged)
                        {
                            lock (_1LStgy)
                            {
                                _1LStgy.StgyStatus = 0;
                            }
                        }

                    }
                }
                else if (e.NseOrderStatus == 3)
                {
                    //Hedged Calculate
                    if (_1LStgy.ExistingHedgeQty == 0)
                        _1LStgy.HedgeBuySell = e._tranType;

                    //same Order
                    if (e._tranType == _1LStgy.HedgeBuySell)
                    {
                        // Same weighted-average rule as the main leg, applied to ExecHedgePrice
                        // and ExistingHedgeQty.
                        double requiredPrice = ((double)e.orderPrice * e.F + (double)_1LStgy.ExistingHedgeQty * (double)_1LStgy.ExecHedgePrice) / ((double)_1LStgy.ExistingHedgeQty + (double)e.F);

                        _1LStgy.ExecHedgePrice = requiredPrice;

                        _1LStgy.ExistingHedgeQty = _1LStgy.ExistingHedgeQty + e.F;
                    }
                    else
                    {
                        // An opposite fill no larger than the hedge only reduces it. P/L is
                        // realised on e.F at the difference from ExecHedgePrice, signed by
                        // HedgeBuySell.
                        if (_1LStgy.ExistingHedgeQty >= e.F)
                        {
                            if (_1LStgy.HedgeBuySell == 1)
                            {
                                double differenceRate = (double)e.orderPrice - _1LStgy.ExecHedgePrice;

                                _1LStgy.ExistingHedgeQty = _1LStgy.ExistingHedgeQty - e.F;

                                _1LStgy.FinalPL = _1LStgy.FinalPL + (differenceRate * e.F);
                            }
                            else
                            {
                                double differenceRate = _1LStgy.ExecHedgePrice - (double)e.orderPrice;

                                _1LStgy.ExistingHedgeQty = _1LStgy.ExistingHedgeQty - e.F;

                                _1LStgy.FinalPL = _1LStgy.FinalPL + (differenceRate * e.F);
                            }
                        }
                        else
                        {
                            // The opposite fill is larger than the hedge, so the whole hedge
                            // closes and the excess opens a new hedge in the incoming direction.
                            // Example: 20 held with HedgeBuySell 1 at 50, 30 arrive at 55: FinalPL
                            // gains 5 × 20 = 100, e.I and ExistingHedgeQty become 10,
                            // ExecHedgePrice becomes 55.
                            if (_1LStgy.HedgeBuySell == 1)
                            {
                                if (_1LStgy.ExistingHedgeQty > 0)
                                {
                                    double differenceRate = (double)e.orderPrice - _1LStgy.ExecHedgePrice;

                                    _1LStgy.FinalPL = _1LStgy.FinalPL + (differenceRate * _1LStgy.ExistingHedgeQty);
                                }
                            }
                            else if (_1LStgy.HedgeBuySell == 2)
                            {
                                if (_1LStgy.ExistingHedgeQty > 0)
                                {
                                    double differenceRate = _1LStgy.ExecHedgePrice - (double)e.orderPrice;

                                    _1LStgy.FinalPL = _1LStgy.FinalPL + (differenceRate * _1LStgy.ExistingHedgeQty);
                                }
                            }

                            e.I = e.F - _1LStgy.ExistingHedgeQty;

                            _1LStgy.ExistingHedgeQty = e.F - _1LStgy.ExistingHedgeQty;
                            _1LStgy.ExecHedgePrice = e.orderPrice;
                            _1LStgy.HedgeBuySell = e._tranType;
                        }
                    }

                    // Hedge fills never trigger another hedge. On completion the strategy is
                    // simply released to status 0.
                    if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id]._quantity) == Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) + Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].O))
                    {
                        lock (_1LStgy)
                        {
                            _1LStgy.StgyStatus = 0;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Instance.CatchLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Handles method 3 for one-leg strategies. Unlike UpdateDIC1LStgys, it changes no
        /// quantities, prices or P/L and only decides, on completion, whether to hedge or to
        /// release the strategy.
        /// </summary>
        private void UpdateHedgedIDIC1LStgys(Order1Leg e)
        {
            try
            {
                int _stgyId = dicUserIDvs1LStgyId[e._tradeExchangeKey];

                SingleOrder _1LStgy = dic1LegStgys[_stgyId];

                if (e.NseOrderStatus == 1)
                {
                    if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id]._quantity) == Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) + Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].O))
                    {
                        bool isHedged = false;

                        if (_1LStgy.isHedgeAllowed)
                        {
                            // A completed order with F of zero is not hedged and falls through to
                            // the status 0 reset.
                            if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) > 0)
                            {
                                isHedged = hedgeCombiOrder(_1LStgy);
                            }
                        }

                        if (!isHedged)
                        {
                            lock (_1LStgy)
                            {
                                _1LStgy.StgyStatus = 0;
                            }
                        }
                    }
                }
                else if (e.NseOrderStatus == 2)
                {
                    if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id]._quantity) == Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) + Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].O))
                    {
                        bool isHedged = false;

                        if (_1LStgy.isHedgeAllowed)
                        {
                            if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) > 0)
                            {
                                isHedged = hedgeCombiOrder(_1LStgy);
                            }
                        }

                        if (!isHedged)
                        {
                            lock (_1LStgy)
                            {
                                _1LStgy.StgyStatus = 0;
                            }
                        }

                    }
                }
                else if (e.NseOrderStatus == 3)
                {
                    // Status 3 events only release the strategy on completion and never start a
                    // hedge.
                    if (Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id]._quantity) == Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].F) + Convert.ToInt32(dicStgyID1LOrderDetails[_stgyId].dicOrder1LStgywise[User_Ref_Id].O))
                    {
                        lock (_1LStgy)
                        {
                            _1LStgy.StgyStatus = 0;
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Instance.CatchLog(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Builds position greeks for the main leg and any held hedge, sizes a hedge order against
        /// one greek chosen by OrdHedgeType, rounds it to whole lots and sends it. Returns true
        /// only when an order was sent. Any exception is logged and returns false.
        /// </summary>
        private bool hedgeCombiOrder(SingleOrder _1LStgy)
        {
            bool isHedged = false;

            try
            {
                double deltaPos = 0.0;
                double gammaPos = 0.0;
                double vegaPos = 0.0;
                double thetaPos = 0.0;

                // Greeks for the main leg use AvgExecPrice scaled down by 100, and expiry and spot
                // from the depth entry of FutToken.
                greeks greek = GlobalClass.GetNewgreeks();

                greek.token = _1LStgy.Token;
                // Strike is stored scaled by 100, for example 1850000 becomes 18500.0.
                greek.strikeprice = Convert.ToDouble(_1LStgy.StrikePrice) / 100.0;
                greek.underlying = _1LStgy.Scrip;
                greek.futtoken = _1LStgy.FutToken;
                greek.expiry = NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.FutToken].tick);
                greek.daysrem = GetDaysRemaining(NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.FutToken].tick));
                greek.optiontype = _1LStgy.OptType;
                greek.Ltp = (double)_1LStgy.AvgExecPrice / 100.0;
                greek.spotprice = (double)NumberFormat.GetJdResult(dicTokenVsDepth[_1LStgy.FutToken].tick);
                greek.qty = _1LStgy.ExistingQty;
                greek.interestrate = (double)0;
                greek.exchg = _1LStgy.Exchange;

                CallFunc cFunc = new CallFunc();

                greek = cFunc.getgreeks1(greek);

                // Each greek is multiplied by ExistingQty to give a position total; the hedge's
                // contribution is added below.
                deltaPos = deltaPos + ((double)greek.delta * (double)_1LStgy.ExistingQty);
                gammaPos = gammaPos + ((double)greek.gamma * (double)_1LStgy.ExistingQty);
                vegaPos = vegaPos + ((double)greek.vega * (double)_1LStgy.ExistingQty);
                thetaPos = thetaPos + ((double)greek.theta * (double)_1LStgy.ExistingQty);

                //Add Hedge Positions

                if (_1LStgy.ExistingHedgeQty > 0)
                {
                    // When HedgeStrikePrice differs from the StrMethods.GetFrequent value, the
                    // held hedge gets its own greeks from getgreeks1. Otherwise only delta
                    // changes, by plus or minus ExistingHedgeQty according to HedgeBuySell.
                    if (_1LStgy.HedgeStrikePrice != StrMethods.GetFrequent("910"))
                    {
                        greek = GlobalClass.GetNewgreeks();

                        greek.token = _1LStgy.HedgeToken;
                        greek.strikeprice = Convert.ToDouble(_1LStgy.HedgeStrikePrice) / 100.0;
                        greek.underlying = _1LStgy.HedgeScrip;
                        greek.futtoken = _1LStgy.HedgeToken;
                        greek.expiry = NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.HedgeToken].tick);
                        greek.daysrem = GetDaysRemaining(NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.HedgeFutToken].tick));
                        greek.optiontype = _1LStgy.HedgeOptType;
                        // The held hedge is priced at its ExecHedgePrice scaled by 100, while the
                        // sizing greek below uses the live Ltp from dicTokenVsDepth.
                        greek.Ltp = (double)_1LStgy.ExecHedgePrice / 100.0;
                        greek.spotprice = (double)NumberFormat.GetJdResult(dicTokenVsDepth[_1LStgy.HedgeFutToken].tick);
                        greek.qty = _1LStgy.ExistingHedgeQty;
                        greek.interestrate = 0;
                        greek.exchg = _1LStgy.Exchange;

                        cFunc = new CallFunc();

                        greek = cFunc.getgreeks1(greek);

                        //Hedge Calculation

                        deltaPos = deltaPos + ((double)greek.delta * (double)_1LStgy.ExistingHedgeQty);
                        gammaPos = gammaPos + ((double)greek.gamma * (double)_1LStgy.ExistingHedgeQty);
                        vegaPos = vegaPos + ((double)greek.vega * (double)_1LStgy.ExistingHedgeQty);
                        thetaPos = thetaPos + ((double)greek.theta * (double)_1LStgy.ExistingHedgeQty);
                    }
                    else
                    {
                        deltaPos = _1LStgy.HedgeBuySell == 1 ? deltaPos + _1LStgy.ExistingHedgeQty : deltaPos + (-1 * _1LStgy.ExistingHedgeQty);
                    }
                }

                // hedgeGreek holds per-unit greeks for the hedge instrument. Dividing a position
                // greek by it gives the hedge quantity.
                greeks hedgeGreek;

                if (_1LStgy.HedgeStrikePrice != StrMethods.GetFrequent("910"))
                {
                    hedgeGreek = GlobalClass.GetNewgreeks();

                    hedgeGreek.token = _1LStgy.HedgeToken;
                    hedgeGreek.strikeprice = Convert.ToDouble(_1LStgy.HedgeStrikePrice) / 100.0;
                    hedgeGreek.underlying = _1LStgy.HedgeScrip;
                    hedgeGreek.futtoken = _1LStgy.HedgeToken;
                    hedgeGreek.expiry = NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.HedgeToken].tick);
                    hedgeGreek.daysrem = GetDaysRemaining(NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.HedgeFutToken].tick));
                    hedgeGreek.optiontype = _1LStgy.HedgeOptType;
                    hedgeGreek.Ltp = dicTokenVsDepth[_1LStgy.HedgeToken].Ltp;
                    hedgeGreek.spotprice = (double)NumberFormat.GetJdResult(dicTokenVsDepth[_1LStgy.HedgeFutToken].tick);
                    hedgeGreek.qty = _1LStgy.ExistingHedgeQty;
                    hedgeGreek.interestrate = 0;
                    hedgeGreek.exchg = _1LStgy.Exchange;

                    cFunc = new CallFunc();

                    hedgeGreek = cFunc.getgreeks1(hedgeGreek);
                }
                else
                {
                    hedgeGreek = GlobalClass.GetNewgreeks();

                    hedgeGreek.token = _1LStgy.HedgeToken;
                    hedgeGreek.strikeprice = Convert.ToDouble(_1LStgy.HedgeStrikePrice) / 100.0;
                    hedgeGreek.underlying = _1LStgy.HedgeScrip;
                    hedgeGreek.futtoken = _1LStgy.HedgeToken;
                    hedgeGreek.expiry = NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.HedgeToken].tick);
                    hedgeGreek.daysrem = GetDaysRemaining(NumberFormat.ddMMyyDDMMM(dicTokenVsDepth[_1LStgy.HedgeFutToken].tick));
                    hedgeGreek.optiontype = _1LStgy.HedgeOptType;
                    hedgeGreek.Ltp = dicTokenVsDepth[_1LStgy.HedgeToken].Ltp;
                    hedgeGreek.spotprice = (double)NumberFormat.GetJdResult(dicTokenVsDepth[_1LStgy.HedgeFutToken].tick);
                    hedgeGreek.qty = _1LStgy.ExistingHedgeQty;
                    hedgeGreek.interestrate = 0;
                    hedgeGreek.exchg = _1LStgy.Exchange;
                    // In this branch no greeks are computed; delta is fixed at 1.0, so the default
                    // sizing case orders deltaPos units directly.
                    hedgeGreek.delta = 1.0;
                }

                // Order for Hedging

                int execSell = 0;
                int execOptType = 0;
                int hedgeOrd = 0;

                // OrdHedgeType 2, 3 and 4 size on gamma, vega and theta; any other value sizes on
                // delta. The int cast truncates toward zero, for example 37.9 becomes 37. The sign
                // of hedgeOrd picks the direction _tranType takes, and the mapping is reversed for
                // theta and for the delta case when HedgeOptType matches the GetFrequent value.
                switch (_1LStgy.OrdHedgeType)
                {
                    case 2:
                        hedgeOrd = (int)(gammaPos / hedgeGreek.gamma);
                        execSell = Math.Abs(hedgeOrd);
                        execOptType = hedgeOrd < 0 ? 1 : 2;
                        break;
                    case 3:
                        hedgeOrd = (int)(vegaPos / hedgeGreek.vega);
                        execSell = Math.Abs(hedgeOrd);
                        execOptType = hedgeOrd < 0 ? 1 : 2;
                        break;
                    case 4:
                        hedgeOrd = (int)(thetaPos / hedgeGreek.theta);
                        execSell = Math.Abs(hedgeOrd);
                        execOptType = hedgeOrd < 0 ? 2 : 1;
                        break;
                    default:
                        hedgeOrd = (int)(deltaPos / hedgeGreek.delta);
                        execSell = Math.Abs(hedgeOrd);
                        if (_1LStgy.HedgeOptType == StrMethods.GetFrequent("686"))
                            execOptType = hedgeOrd < 0 ? 2 : 1;
                        else
                            execOptType = hedgeOrd < 0 ? 1 : 2;
                        break;
                }

                if (execSell > 0)
                {
                    int pendHedg = 0;
                    // Rounds to lots: full lots are always ordered, and a partial lot is rounded
                    // up only if it reaches HedgeFillPercent of a lot. Example: execSell 130, lot
                    // 50, percent 60 gives 2 full lots with 30 left and a threshold of 30, so 150
                    // is ordered. With 20 left it would be 100, and an execSell of 20 alone orders
                    // nothing.
                    int fullLots = execSell / _1LStgy.HedgeLotSize;
                    int remainingQty = fullLots == 0 ? execSell : execSell - (fullLots * _1LStgy.HedgeLotSize);
                    int execSellFill = _1LStgy.HedgeLotSize * _1LStgy.HedgeFillPercent / 100;

                    pendHedg = remainingQty >= execSellFill ? _1LStgy.HedgeLotSize : 0;
                    pendHedg = pendHedg + (fullLots * _1LStgy.HedgeLotSize);

                    if (pendHedg > 0)
                    {
                        // The hedge is sent with orderPrice 0 and orderType false, and orderSource
                        // 3.
                        Order1Leg obj1L = new Order1Leg();

                        obj1L.userID = this.UserCode;
                        obj1L._exch = _1LStgy.HedgeExch;
                        obj1L._segment = _1LStgy.HedgeSegment;
                        obj1L._symbol = _1LStgy.HedgeScrip;
                        obj1L._token = _1LStgy.HedgeToken;
                        obj1L._optType = _1LStgy.HedgeOptType;
                        obj1L._strikePrice = _1LStgy.HedgeStrikePrice;
                        obj1L._lotSize = _1LStgy.HedgeLotSize;
                        obj1L._tranType = execOptType;
                        obj1L._orderTriggerStatus = 1;
                        obj1L.F = pendHedg;
                        obj1L.orderPrice = 0f;
                        obj1L.orderType = false;
                        obj1L._disclosedQty = 0;
                        obj1L.PCode = "";
                        obj1L.orderSource = 3;

                        // Mapping the new order's key to this strategy id routes its later events
                        // back through UpdateExisting1LStgys into the one-leg handlers.
                        dicUserIDvs1LStgyId[obj1L._tradeExchangeKey] = _1LStgy.StgyId;

                        OrderMaster1L objMaster1L;

                        if (dicStgyID1LOrderDetails.ContainsKey(_1LStgy.StgyId))
                        {
                            // Dictionary.Add throws if the key already exists. The exception is
                            // caught below, so nothing is sent, StgyStatus is not changed and
                            // false is returned.
                            dicStgyID1LOrderDetails[_1LStgy.StgyId].dicOrder1LStgywise.Add(obj1L._tradeExchangeKey, obj1L);
                        }
                        else
                        {
                            objMaster1L = new OrderMaster1L();
                            objMaster1L.dicOrder1LStgywise.Add(obj1L._tradeExchangeKey, obj1L);
                            dicStgyID1LOrderDetails.Add(_1LStgy.StgyId, objMaster1L);
                        }

                        // Status 3 is set before sending, so a fast update for this order already
                        // sees the strategy as hedging. Because true is then returned, callers
                        // skip their reset to 0.
                        lock (dic1LegStgys[_1LStgy.StgyId])
                        {
                            dic1LegStgys[_1LStgy.StgyId].StgyStatus = 3;
                        }

                        objProcess.ProcessSendingOrder1LegMethod(obj1L);

                        isHedged = true;

                        StrategyMasterLogger.Instance.Log("Hedging order sent");
                    }
                }
            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Instance.CatchLog(MethodBase.GetCurrentMethod().Name, ex);
            }

            return isHedged;
        }
    }
}
