/*
 * Applies fill and rejection reports for two-leg pair orders to the matching custom pair's running
 * state: average prices, open quantities, blocked quantities and accumulated P/L. Both handlers
 * resolve the report the same way, from user ID to strategy ID to the PairOrder, its CustomPairs
 * and the CustomPairParameters selected by CustomPairId. Each handler picks one of four branches
 * from the order type (1 entry, 2 square-off) and the strategy's leg-order flag. It then runs a
 * hedge check that can hold back publishing. Otherwise it resets or deactivates the strategy and
 * saves and publishes the pair parameters.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Timers;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {       
        #region 2 Leg Strategy

        /// <summary>
        /// Handles an execution report. The four branch conditions exclude each other, so at most
        /// one of them runs. An OrderType other than 1 or 2 runs none of them but still reaches the
        /// hedge check and the publish step.
        /// </summary>
        private void Handle2LegOrderExecuted(Order2Leg e)
        {
            try
            {
                int iUserid = e.UserID;
                // The user ID on the report is the only link back to the strategy. All three
                // lookups below depend on it having been registered for this strategy beforehand.
                long lStgID = dicUserIDvs2LStgyId[iUserid];

                PairOrder po = dic2LegStgys[lStgID];
                CustomPairs cp = dic2LegCustomEntr[lStgID];
                // The parameters object is changed in place through this reference. The save and
                // publish calls at the end send these same mutated values.
                CustomPairParameters cpp = CustomPairParameterService.getCustomPair(cp.objCustomPairs, e.CustomPairId);
                Log.Info("StrategyID:" + lStgID + " Log Order Executed");
                // Called before any branch, so it runs for every report that gets this far,
                // whatever its order type or outcome.
                AddMarketDatqaaa(e, lStgID);
                // Entry with leg 1 placed first: the report's slot 1 fields belong to pair leg 1
                // and its slot 2 fields to pair leg 2.
                if (e.OrderType==1 && po.isLeg1First) // Leg-1 EXECUTION
                {
                    cpp.BlockedQtyNew1 -= e.RejectedQty1;


                    if (e.ExecutedQty1 > 0) // Updation of AvgExecPrice and BlockedQtyNew 1
                    {
                        // Quantity-weighted running average. For example, an average of 100 on 10
                        // units plus 5 filled at 106 gives (1000+530)/15 = 102. The ExecutedQty >
                        // 0 guard keeps the divisor from being zero when nothing is held yet.
                        cpp.AvgExecPrice1 = (cpp.AvgExecPrice1 * cpp.ExistingQty1 + e.ExecPrice1 * e.ExecutedQty1) / (e.ExecutedQty1 + cpp.ExistingQty1);
                        cpp.ExistingQty1 += e.ExecutedQty1;
                        cpp.BlockedQtyNew1 -= e.ExecutedQty1;
                    }
                    if (e.ExecutedQty2 > 0)
                    {
                        cpp.AvgExecPrice2 = (cpp.AvgExecPrice2 * cpp.ExistingQty2 + e.ExecPrice2 * e.ExecutedQty2) / (e.ExecutedQty2 + cpp.ExistingQty2);
                        cpp.ExistingQty2 += e.ExecutedQty2;
                        cpp.BlockedQtyNew2 -= e.ExecutedQty2;
                    }
                    // Releases the part of the order that was neither filled nor rejected, so no
                    // blocked quantity stays reserved for it.
                    cpp.BlockedQtyNew1 -= e.OrderQty1 - e.ExecutedQty1 - e.RejectedQty1;
                    cpp.BlockedQtyNew2 -= e.OrderQty2 - e.ExecutedQty2;
                    // For an exchange whose name contains FUT or OPT, the cost is scaled by the
                    // leg's multiplier. Any other exchange adds the raw ExecCost.
                    if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                        cpp.FinalPL += e.ExecCost * this.dic2LegStgys[lStgID].Multipier1;
                    else
                        cpp.FinalPL += e.ExecCost;
                    // Records the report in the strategy's per-order store, keyed by the user ID.
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);

                }
                // Entry with leg 2 placed first: the report's slot 1 fill is credited to pair leg
                // 2 and its slot 2 fill to pair leg 1. The P/L scaling uses leg 2's exchange and
                // multiplier.
                if (e.OrderType==1 && po.isLeg1First == false) // Leg-2 EXECUTION
                {
                    if (e.ExecutedQty1 > 0)
                    {
                        // Mirrors the weighted-average update above with the slots swapped:
                        // ExecPrice1 and ExecutedQty1 feed AvgExecPrice2 and ExistingQty2.
                        cpp.AvgExecPrice2 = (cpp.AvgExecPrice2 * cpp.ExistingQty2 + e.ExecPrice1 * e.ExecutedQty1) / (e.ExecutedQty1 + cpp.ExistingQty2);
                        cpp.ExistingQty2 += e.ExecutedQty1;
                        cpp.BlockedQtyNew2 -= e.ExecutedQty1;
                    }
                    if (e.ExecutedQty2 > 0)
                    {
                        cpp.AvgExecPrice1 = (cpp.AvgExecPrice1 * cpp.ExistingQty1 + e.ExecPrice2 * e.ExecutedQty2) / (e.ExecutedQty2 + cpp.ExistingQty1);
                        cpp.ExistingQty1 += e.ExecutedQty2;
                        cpp.BlockedQtyNew1 -= e.ExecutedQty2;
                    }
                    cpp.BlockedQtyNew2 -= e.OrderQty2 - e.ExecutedQty2;
                    cpp.BlockedQtyNew1 -= e.OrderQty1 - e.ExecutedQty1;
                    if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                        cpp.FinalPL += e.ExecCost * this.dic2LegStgys[lStgID].Multipier2;
                    else
                        cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }
                // Square-off with leg 1 closed first. BuySell decides the sign of the per-unit P/L
                // for each leg independently.
                if (e.OrderType==2 && po.isSqOffLeg1First == true)//SquareOff Leg1 Execution
                {
                    if (po.BuySell1 == 1)
                    {
                        // For BuySell1 == 1, the gain is the exit price minus the average entry.
                        // For example, an average of 102 closed at 105 on 5 units gives 3*5 = 15,
                        // or 750 with a multiplier of 50 on an FUT or OPT exchange.
                        double SqOff1PL = e.ExecPrice1 - cpp.AvgExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        // As with entry, the filled quantity plus the unfilled remainder release
                        // the whole OrderQty1 from the square-off block.
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    else // BuySell1==2
                    {
                        // For BuySell1 == 2, the sign is reversed: the average entry minus the
                        // exit price. Closing at 99 against an average of 102 yields +3 per unit.
                        double SqOff1PL = cpp.AvgExecPrice1 - e.ExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    if (po.BuySell2 == 1)
                    {
                        double SqOff2PL = e.ExecPrice2 - cpp.AvgExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    else // BuySell2==2
                    {
                        double SqOff2PL = cpp.AvgExecPrice2 - e.ExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    // In square-off branches, ExecCost is added once and unscaled, after both
                    // legs' price-difference P/L has been added.
                    cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }
                // Square-off where leg 2 is closed first. Quantities still go to their own legs,
                // and each leg's P/L uses that leg's own exchange and multiplier.
                if (e.OrderType==2 && po.isSqOffLeg1First == false)//SquareOff Leg2 Execution
                {
                    if (po.BuySell1 == 1)
                    {
                        double SqOff1PL = e.ExecPrice1 - cpp.AvgExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    else // BuySell1==2
                    {
                        double SqOff1PL = cpp.AvgExecPrice1 - e.ExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    if (po.BuySell2 == 1)
                    {
                        double SqOff2PL = e.ExecPrice2 - cpp.AvgExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    else // BuySell2==2
                    {
                        double SqOff2PL = cpp.AvgExecPrice2 - e.ExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }

                // Only when hedging is allowed can this flag become true. When it is true, nothing
                // is reset, saved or published, although the in-memory changes above stay in
                // place.
                bool isdisablepair = false;
                if (this.dic2LegStgys[lStgID].isHedgeAllowed)
                {
                    // Leg 1 fully closed while a hedge quantity is still set holds the pair back
                    // without consulting the hedge status check.
                    if (cpp.ExistingQty1 == 0 && cpp.HedgeQty > 0)
                    {
                        isdisablepair = true;
                    }
                    else if (e.ExecutedQty1 > 0 || e.ExecutedQty2 > 0)
                    {
                        // Consulted only when this report carried an actual fill on either leg. A
                        // report with no fills leaves the flag false.
                        isdisablepair = CheckHedgePairExecStatus(lStgID, e.CustomPairId);
                    }
                }
                if (!isdisablepair) // NOT putting disablePair 
                {
                    // po and this dictionary entry are the same object, so the lock guards the
                    // status write on the strategy itself. StgyStatus 0 is written regardless of
                    // which branch ran.
                    lock (this.dic2LegStgys[lStgID])
                    {
                        po.StgyStatus = 0;
                    }
                    PublishPairStrategyUpdate(this.dic2LegStgys[lStgID]);
                    // Saving comes before publishing the parameters, so listeners receive values
                    // that have already been persisted.
                    SaveCustomPairParameters(cpp);
                    PublishCustomPairParameters(cpp);
                }
            }
            catch (Exception ex)
            {
                // Any exception from a lookup or update is logged under the method name and the
                // remaining steps are skipped. Changes already made to cpp are not rolled back.
                Log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Handles a rejection report. It follows the same branch layout as the execution handler,
        /// since a rejected report can still carry partial fills. It adds RMS handling when
        /// rejection remarks are present.
        /// </summary>
        private void Handle2LegOrderRejected(Order2Leg e)
        {
            try
            {
                int iUserid = e.UserID;
                long lStgID = dicUserIDvs2LStgyId[iUserid];

                PairOrder po = dic2LegStgys[lStgID];
                CustomPairs cp = dic2LegCustomEntr[lStgID];
                CustomPairParameters cpp = CustomPairParameterService.getCustomPair(cp.objCustomPairs, e.CustomPairId);

                Log.Info("StrategyID:" + lStgID + " Log Order Rejected");
                AddMarketDatqaaa(e, lStgID);
                // In this handler, entry branches release blocked quantity only by the executed
                // and rejected amounts. No unfilled remainder is subtracted here.
                if (e.OrderType==1 && po.isLeg1First) // Leg-1 EXECUTION
                {
                    if (e.ExecutedQty1 > 0) // Updation of AvgExecPrice and BlockedQtyNew 1
                    {
                        cpp.AvgExecPrice1 = (cpp.AvgExecPrice1 * cpp.ExistingQty1 + e.ExecPrice1 * e.ExecutedQty1) / (e.ExecutedQty1 + cpp.ExistingQty1);
                        cpp.ExistingQty1 += e.ExecutedQty1;
                        cpp.BlockedQtyNew1 -= e.ExecutedQty1;
                    }
                    if (e.ExecutedQty2 > 0)
                    {
                        cpp.AvgExecPrice2 = (cpp.AvgExecPrice2 * cpp.ExistingQty2 + e.ExecPrice2 * e.ExecutedQty2) / (e.ExecutedQty2 + cpp.ExistingQty2);
                        cpp.ExistingQty2 += e.ExecutedQty2;
                        cpp.BlockedQtyNew2 -= e.ExecutedQty2;
                    }
                    // Rejected quantities are released per slot: RejectedQty1 from BlockedQtyNew1
                    // and RejectedQty2 from BlockedQtyNew2.
                    if (e.RejectedQty1 > 0)
                    {
                        cpp.BlockedQtyNew1 -= e.RejectedQty1;
                    }
                    if (e.RejectedQty2 > 0)
                    {
                        cpp.BlockedQtyNew2 -= e.RejectedQty2;
                    }
                    if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                        cpp.FinalPL += e.ExecCost * this.dic2LegStgys[lStgID].Multipier1;
                    else
                        cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }
                // With leg 2 first, fills are swapped across slots as in the execution handler.
                // Rejected quantities are still released slot for slot, 1 to 1 and 2 to 2.
                if (e.OrderType==1 && po.isLeg1First == false) // Leg-2 EXECUTION
                {
                    if (e.ExecutedQty1 > 0) // Updation of AvgExecPrice and BlockedQtyNew 2
                    {
                        cpp.AvgExecPrice2 = (cpp.AvgExecPrice2 * cpp.ExistingQty2 + e.ExecPrice1 * e.ExecutedQty1) / (e.ExecutedQty1 + cpp.ExistingQty2);
                        cpp.ExistingQty2 += e.ExecutedQty1;
                        cpp.BlockedQtyNew2 -= e.ExecutedQty1;
                    }
                    if (e.ExecutedQty2 > 0)
                    {
                        cpp.AvgExecPrice1 = (cpp.AvgExecPrice1 * cpp.ExistingQty1 + e.ExecPrice2 * e.ExecutedQty2) / (e.ExecutedQty2 + cpp.ExistingQty1);
                        cpp.ExistingQty1 += e.ExecutedQty2;
                        cpp.BlockedQtyNew1 -= e.ExecutedQty2;
                    }
                    if (e.RejectedQty1 > 0)
                    {
                        cpp.BlockedQtyNew1 -= e.RejectedQty1;
                    }
                    if (e.RejectedQty2 > 0)
                    {
                        cpp.BlockedQtyNew2 -= e.RejectedQty2;
                    }

                    if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                        cpp.FinalPL += e.ExecCost * this.dic2LegStgys[lStgID].Multipier2;
                    else
                        cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }
                // Square-off accounting here matches the execution handler: signed price
                // difference times filled quantity, scaled for FUT or OPT, then the full order
                // quantity released from the square-off block.
                if (e.OrderType==2 && po.isSqOffLeg1First == true) //SqLeg1Order Executed
                {
                    if (po.BuySell1 == 1)
                    {
                        double SqOff1PL = e.ExecPrice1 - cpp.AvgExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    else // BuySell1==2
                    {
                        double SqOff1PL = cpp.AvgExecPrice1 - e.ExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    if (po.BuySell2 == 1)
                    {
                        double SqOff2PL = e.ExecPrice2 - cpp.AvgExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;

                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    else // BuySell2==2
                    {
                        double SqOff2PL = cpp.AvgExecPrice2 - e.ExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }
                // Square-off with leg 2 closed first in a rejection report. Quantities, average
                // prices and blocked amounts stay on their own legs, as in the branch above.
                if (e.OrderType==2 && po.isSqOffLeg1First == false)//SqLeg2Order Executed
                {
                    if (po.BuySell1 == 1)
                    {
                        double SqOff1PL = e.ExecPrice1 - cpp.AvgExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    else // BuySell1==2
                    {
                        double SqOff1PL = cpp.AvgExecPrice1 - e.ExecPrice1;
                        cpp.ExistingQty1 -= e.ExecutedQty1;
                        if (this.dic2LegStgys[lStgID].Exchange2.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange2.Contains("OPT"))
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1 * this.dic2LegStgys[lStgID].Multipier2;
                        else
                            cpp.FinalPL += SqOff1PL * e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.ExecutedQty1;
                        cpp.BlockedQtySqOf1 -= e.OrderQty1 - e.ExecutedQty1;
                    }
                    // Reads BuySell2 through the dictionary rather than po. Both refer to the same
                    // PairOrder, so the value is identical.
                    if (this.dic2LegStgys[lStgID].BuySell2 == 1)
                    {
                        double SqOff2PL = e.ExecPrice2 - cpp.AvgExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    else // BuySell2==2
                    {
                        double SqOff2PL = cpp.AvgExecPrice2 - e.ExecPrice2;
                        cpp.ExistingQty2 -= e.ExecutedQty2;
                        if (this.dic2LegStgys[lStgID].Exchange1.Contains("FUT") || this.dic2LegStgys[lStgID].Exchange1.Contains("OPT"))
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2 * this.dic2LegStgys[lStgID].Multipier1;
                        else
                            cpp.FinalPL += SqOff2PL * e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.ExecutedQty2;
                        cpp.BlockedQtySqOf2 -= e.OrderQty2 - e.ExecutedQty2;
                    }
                    cpp.FinalPL += e.ExecCost;
                    this.dicStgyID2LOrderDetails[lStgID].dicOrder2LStgywise.Add(iUserid, e);
                }

                // Same hedge gate as the execution handler. When it holds the pair back, neither
                // the status reset nor the RMS handling below runs.
                bool isdisablepair = false;
                if (this.dic2LegStgys[lStgID].isHedgeAllowed)
                {
                    if (cpp.ExistingQty1 == 0 && cpp.HedgeQty > 0)
                    {
                        isdisablepair = true;
                    }
                    else if (e.ExecutedQty1 > 0 || e.ExecutedQty2 > 0)
                    {
                        isdisablepair = CheckHedgePairExecStatus(lStgID, e.CustomPairId);
                    }
                }
                if (!isdisablepair) // NOT putting disablePair
                {
                    // Empty remarks on both scrips count as a plain rejection and only reset the
                    // strategy status. Any non-empty remark on either leg takes the RMS path.
                    if ((e.Scrip1Remarks == string.Empty) && (e.Scrip2Remarks == string.Empty))
                    {
                        lock (this.dic2LegStgys[lStgID])
                        {
                            po.StgyStatus = 0;
                        }
                    }
                    else // RMS Rejection 
                    {
                        // The remarks are copied onto the pair parameters so they are included in
                        // the save and publish that follow.
                        cpp.Scrip1Remarks = e.Scrip1Remarks;
                        cpp.Scrip2Remarks = e.Scrip2Remarks;

                        // All four blocked quantities are zeroed at once, whatever their current
                        // values, so nothing stays reserved after an RMS rejection.
                        cpp.BlockedQtyNew1 = 0; //Non-dependent unblocking of Blocked Qty even if one leg is rejected via RMS.
                        cpp.BlockedQtyNew2 = 0;
                        cpp.BlockedQtySqOf1 = 0;
                        cpp.BlockedQtySqOf2 = 0;
                        cpp.IsRMSRejection = true;

                        // Deactivates both the pair strategy and the master record for cpp.StgyId.
                        // The master write is done under a lock on that record object.
                        this.dic2LegStgys[lStgID].isActive = false;
                        // The master instance is fetched again on each access. The lock and the
                        // write are safe only if both accesses return the same record for this ID.
                        lock (CStrategyMaster.getNewInstance().kStgyidvStrategyMaster[cpp.StgyId])
                        {
                            CStrategyMaster.getNewInstance().kStgyidvStrategyMaster[cpp.StgyId].isActive = false;
                        }
                    }
                    // Runs after either path, the plain status reset or the RMS deactivation, so
                    // listeners see the strategy's final state before the parameters are saved and
                    // published.
                    PublishPairStrategyUpdate(this.dic2LegStgys[lStgID]);
                    SaveCustomPairParameters(cpp);
                    PublishCustomPairParameters(cpp);
                }
            }
            catch (Exception ex)
            {
                Log.Error(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        #endregion
    }
}
