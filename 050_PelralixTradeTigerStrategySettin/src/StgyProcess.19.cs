using System;
using System.Collections;
using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Registers a two-leg strategy once per strategy id. It builds the pair order and its
        /// custom entry/exit parameters, indexes both tokens, and subscribes to both price feeds. A
        /// repeat call for a registered id does nothing.
        /// </summary>
        public void Subscribe2LStgy(CStrategyMaster objstgy)
        {
            try
            {
                if (!dic2LegStgys.ContainsKey(objstgy.StgyMasterId))
                {
                    PairOrder pair = new PairOrder();
                    if (objstgy.Scrip1Exchange == ExchangeSegments.NCDEX || objstgy.Scrip1Exchange == ExchangeSegments.MCX)
                    {
                        CommScripMaster objComScrip1 = (CommScripMaster)BusinessLogicLayer.GetScripRefDetails(ExchangeSegmentLimits.ToExchangeSegmentLimits(objstgy.Scrip1Exchange), objstgy.Token1.ToString());

                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid;
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = BusinessLogicLayer.GetSegment(objComScrip1);
                        pair.Scrip1 = BusinessLogicLayer.GetScripName(objComScrip1);
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = BusinessLogicLayer.GetExpiry(objComScrip1);
                        pair.OptType1 = "";
                        pair.StrikePrice1 = "";
                        // For commodity scrips, lot size and multiplier come from the scrip
                        // reference data, not from the strategy.
                        pair.LotSize1 = Convert.ToUInt32(BusinessLogicLayer.GetLotSize(objComScrip1));
                        // Leg 1 buys (1) only for the two "Lst" initial positions; every other
                        // order type sells (2).
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = BusinessLogicLayer.GetMultiplier(objComScrip1);
                    }
                    else if (objstgy.Scrip1Exchange == ExchangeSegments.BSECurrency || objstgy.Scrip1Exchange == ExchangeSegments.BSEFno)
                    {
                        DerScripMaster objDerScrip1 = (DerScripMaster)BusinessLogicLayer.GetScripRefDetails(ExchangeSegmentLimits.ToExchangeSegmentLimits(objstgy.Scrip1Exchange), objstgy.Token1.ToString());

                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid;
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = BusinessLogicLayer.GetSegment(objDerScrip1);
                        pair.Scrip1 = objDerScrip1.Name;
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = BusinessLogicLayer.GetExpiry(objDerScrip1);
                        pair.OptType1 = BusinessLogicLayer.GetOptionType(objDerScrip1);
                        // Strike prices are carried as whole hundredths, so 123.45 is stored as
                        // "12345".
                        pair.StrikePrice1 = (BusinessLogicLayer.GetStrikePrice(objDerScrip1)*100).ToString();
                        pair.LotSize1 = objstgy.Scrip1LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = 1;
                    }
                    else if (objstgy.Scrip1Exchange == ExchangeSegments.CDSLCurrency || objstgy.Scrip1Exchange == ExchangeSegments.CDSLFno)
                    {
                        CurrencyScripMaster objCurrencyScrip1 = (CurrencyScripMaster)BusinessLogicLayer.GetScripRefDetails(ExchangeSegmentLimits.ToExchangeSegmentLimits(objstgy.Scrip1Exchange), objstgy.Token1.ToString());

                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid;
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = BusinessLogicLayer.GetSegment(objCurrencyScrip1);
                        pair.Scrip1 = objCurrencyScrip1.Name;
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = BusinessLogicLayer.GetExpiry(objCurrencyScrip1);
                        pair.OptType1 = BusinessLogicLayer.GetOptionType(objCurrencyScrip1);
                        pair.StrikePrice1 = (BusinessLogicLayer.GetStrikePrice(objCurrencyScrip1) * 100).ToString();
                        pair.LotSize1 = objstgy.Scrip1LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = 1;
                    }
                    else
                    {
                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid;
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = WPFConstants.DefaultSegment;
                        pair.Scrip1 = objstgy.ScripName1;
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = "";
                        pair.OptType1 = "";
                        pair.StrikePrice1 = "";
                        pair.LotSize1 = objstgy.Scrip1LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = 1;
                    }

                    if (objstgy.Scrip2Exchange == ExchangeSegments.NCDEX || objstgy.Scrip2Exchange == ExchangeSegments.MCX)
                    {
                        CommScripMaster objComScrip2 = (CommScripMaster)BusinessLogicLayer.GetScripRefDetails(ExchangeSegmentLimits.ToExchangeSegmentLimits(objstgy.Scrip2Exchange), objstgy.Token2.ToString());

                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = BusinessLogicLayer.GetSegment(objComScrip2);
                        pair.Scrip2 = BusinessLogicLayer.GetScripName(objComScrip2);
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = BusinessLogicLayer.GetExpiry(objComScrip2);
                        pair.OptType2 = "";
                        pair.StrikePrice2 = "";
                        pair.LotSize2 = Convert.ToUInt32(BusinessLogicLayer.GetLotSize(objComScrip2));
                        // Leg 2 uses a different pair of order types from leg 1: NewLimitLstInt or
                        // NewMarketSecInt. So under NewMarketLstInt the two legs trade opposite
                        // sides.
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketSecInt) pair.BuySell2 = 1;
                        else pair.BuySell2 = 2;
                        pair.Multipier2 = BusinessLogicLayer.GetMultiplier(objComScrip2);
                    }
                    else if (objstgy.Scrip2Exchange == ExchangeSegments.BSECurrency || objstgy.Scrip2Exchange == ExchangeSegments.BSEFno)
                    {
                        DerScripMaster objDerScrip2 = (DerScripMaster)BusinessLogicLayer.GetScripRefDetails(ExchangeSegmentLimits.ToExchangeSegmentLimits(objstgy.Scrip2Exchange), objstgy.Token2.ToString());

                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = BusinessLogicLayer.GetSegment(objDerScrip2);
                        pair.Scrip2 = objDerScrip2.Name;
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = BusinessLogicLayer.GetExpiry(objDerScrip2);
                        pair.OptType2 = BusinessLogicLayer.GetOptionType(objDerScrip2);
                        pair.StrikePrice2 = (BusinessLogicLayer.GetStrikePrice(objDerScrip2) * 100).ToString();
                        pair.LotSize2 = objstgy.Scrip2LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketSecInt) pair.BuySell2 = 1;
                        else pair.BuySell2 = 2;
                        pair.Multipier2 = 1;
                    }
                    else if (objstgy.Scrip2Exchange == ExchangeSegments.CDSLCurrency || objstgy.Scrip2Exchange == ExchangeSegments.CDSLFno)
                    {
                        CurrencyScripMaster objCurrencyScrip2 = (CurrencyScripMaster)BusinessLogicLayer.GetScripRefDetails(ExchangeSegmentLimits.ToExchangeSegmentLimits(objstgy.Scrip2Exchange), objstgy.Token2.ToString());

                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = BusinessLogicLayer.GetSegment(objCurrencyScrip2);
                        pair.Scrip2 = objCurrencyScrip2.Name;
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = BusinessLogicLayer.GetExpiry(objCurrencyScrip2);
                        pair.OptType2 = BusinessLogicLayer.GetOptionType(objCurrencyScrip2);
                        pair.StrikePrice2 = (BusinessLogicLayer.GetStrikePrice(objCurrencyScrip2) * 100).ToString();
                        pair.LotSize2 = objstgy.Scrip2LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketSecInt) pair.BuySell2 = 1;
                        else pair.BuySell2 = 2;
                        pair.Multipier2 = 1;
                    }
                    else
                    {
                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = WPFConstants.DefaultSegment;
                        pair.Scrip2 = objstgy.ScripName2;
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = "";
                        pair.OptType2 = "";
                        pair.StrikePrice2 = "";
                        pair.LotSize2 = objstgy.Scrip2LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketSecInt) pair.BuySell2 = 1;
                        else pair.BuySell2 = 2;
                        pair.Multipier2 = 1;
                    }
                    pair.MinOrderQty = 1;
                    pair.Price1Ratio = objstgy.Price1Ratio;
                    pair.Price2Ratio = objstgy.Price2Ratio;
                    pair.isCustomEE = false;
                    pair.NoOfEnts = 1;
                    pair.OrderType = objstgy.ExecutionType;
                    pair.isSqdAllowed = false;
                    pair.isQtyRatio = true;
                    pair.Ratio1 = objstgy.Scrip1Maxqty;
                    pair.Ratio2 = objstgy.Scrip2Maxqty;
                    pair.isLeg1First = true;
                    pair.isSqOffLeg1First = true;
                    pair.OrderPref = objstgy.NewOrderby;
                    pair.SqOff_1L_Allowed = false;
                    pair.MinPL1Leg = 1000;
                    pair.StgyStatus = EntryExitEngineStatus.Initial;
                    pair.isActive = false;

                    if (objstgy.ExecutionType < 4)
                    {
                        // Ratio of the two max quantities, used to size the smallest opening
                        // quantity of each leg. A zero Ratio2 gives infinity or NaN here, and the
                        // Convert.ToUInt32 below then throws; the outer catch only logs it.
                        double quantityDiff = ((double)pair.Ratio1 / (double)pair.Ratio2);

                        // Rounded to two places, so a ratio just under 1, such as 0.996, counts as
                        // 1 and takes the leg-1 branch.
                        if (Math.Round(quantityDiff, 2) >= 1)
                        {
                            if (objstgy.Scrip1LotSize > objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                // Leg 1 gets the leg-2 lot scaled by the ratio, then truncated
                                // down to a whole number of leg-1 lots. Example: lots 50 and 25
                                // with maxima 300 and 100 give ratio 3, so 25 * 3 = 75, then 75 /
                                // 50 = 1, then 1 * 50 = 50. This overwrites the value set two
                                // lines above.
                                pair.MinInitQty1 = Convert.ToUInt32(objstgy.Scrip2LotSize * Math.Round(quantityDiff, 2));
                                // Integer division drops the part lot. When the scaled quantity is
                                // below one leg-1 lot, the result is 0.
                                pair.MinInitQty1 = pair.MinInitQty1 / objstgy.Scrip1LotSize;
                                pair.MinInitQty1 = pair.MinInitQty1 * objstgy.Scrip1LotSize;
                            }
                            else if (objstgy.Scrip1LotSize <= objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                // Same sizing as the branch above. Both lot-size branches here end
                                // in the same formula and differ only in the values they
                                // overwrite.
                                pair.MinInitQty1 = Convert.ToUInt32(objstgy.Scrip2LotSize * Math.Round(quantityDiff, 2));
                                pair.MinInitQty1 = pair.MinInitQty1 / objstgy.Scrip1LotSize;
                                pair.MinInitQty1 = pair.MinInitQty1 * objstgy.Scrip1LotSize;
                            }
                        }
                        else
                        {
                            if (objstgy.Scrip1LotSize > objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                // Ratio below 1: leg 2 gets the leg-1 lot divided by the ratio,
                                // then truncated down to whole leg-2 lots. Example: lots 50 and 25
                                // with maxima 100 and 300 give ratio 0.33, so 50 / 0.33 rounds to
                                // 152, then 152 / 25 = 6, then 6 * 25 = 150.
                                pair.MinInitQty2 = Convert.ToUInt32(objstgy.Scrip1LotSize / Math.Round(quantityDiff, 2));
                                pair.MinInitQty2 = pair.MinInitQty2 / objstgy.Scrip2LotSize;
                                pair.MinInitQty2 = pair.MinInitQty2 * objstgy.Scrip2LotSize;
                            }
                            else if (objstgy.Scrip1LotSize <= objstgy.Scrip2LotSize)
                            {
                                // This branch sets no starting MinInitQty2 before overwriting it
                                // below, unlike the other three branches.
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;

                                pair.MinInitQty2 = Convert.ToUInt32(objstgy.Scrip1LotSize / Math.Round(quantityDiff, 2));
                                pair.MinInitQty2 = pair.MinInitQty2 / objstgy.Scrip2LotSize;
                                pair.MinInitQty2 = pair.MinInitQty2 * objstgy.Scrip2LotSize;
                            }
                        }
                    }
                    else
                    {
                        // Execution types 4 and above take the minimum quantities stored on the
                        // strategy as they are, with no lot sizing.
                        pair.MinInitQty1 = objstgy.Scrip1MinQty;
                        pair.MinInitQty2 = objstgy.Scrip2MinQty;
                    }

                    CustomPairParameters objCustCEE = ObjHelper.GetNewCustPairParameters();
                    // The parameter-set key is this processor's hash code. So a strategy
                    // registered here holds exactly one parameter set, and the hit-status
                    // dictionaries are keyed by that same value.
                    objCustCEE.C_ID = this.GetHashCode();
                    objCustCEE.StgyId = pair.StgyId;
                    objCustCEE.MaxQty = objstgy.Scrip1Maxqty;
                    objCustCEE.Depth1 = objstgy.Scrip1Depth;
                    objCustCEE.Depth2 = objstgy.Scrip2Depth;
                    objCustCEE.OptMktTol1 = 15;
                    objCustCEE.OptMktTol2 = 15;
                    // Tolerance is held in hundredths as an int. Both legs take the leg-1 order
                    // tolerance.
                    objCustCEE.Tol1 = Convert.ToInt32(Math.Round((objstgy.Scrip1OrderTol * 100), 2));
                    objCustCEE.Tol2 = Convert.ToInt32(Math.Round((objstgy.Scrip1OrderTol * 100), 2));
                    objCustCEE.isWtAvg = false;
                    objCustCEE.NoOfTries = objstgy.Nooftries;
                    objCustCEE.Leg1FillPct = 100;
                    objCustCEE.isNewOrderAllowed = objstgy.isNewOrderAllowed;
                    objCustCEE.isSqOffAllowed = objstgy.isSqOffAllowed;
                    objCustCEE.isStopLossAllowed = objstgy.isStoplossAllowed;

                    // A value of 5 selects a profit-and-loss based square-off. With it, SqOffValue
                    // goes to Profit instead of the diff ratios.
                    if (objstgy.Sqoffby == 5)
                        objCustCEE.isSqOfByPL = true;
                    else objCustCEE.isSqOfByPL = false;
                    if (objstgy.Stoplossby == 5)
                        objCustCEE.isStopLossByPL = true;
                    else objCustCEE.isStopLossByPL = false;
                    objCustCEE.OrderRange = 0;
                    // All prices, diffs and P&L handed to the engine are scaled by 100.
                    // UpdateDicStgyMaster divides by 100 again when writing them back.
                    objCustCEE.NewOrder_Diff_Ratio = objstgy.NewOrdervalue * 100;
                    objCustCEE.RetryOrder_Diff_Ratio = objstgy.NewOrdervalue * 100;

                    
                    if (objstgy.Sqoffby != 5)
                    {
                        objCustCEE.SqOffOrder_Diff_Ratio = objstgy.SqOffValue * 100;
                        objCustCEE.RetrySqOfOrder_Diff_Ratio = objstgy.SqOffValue * 100;  
                    }
                    else if (objstgy.Sqoffby == 5)
                    {
                        objCustCEE.Profit = Convert.ToInt64(objstgy.SqOffValue * 100);
                    }

                    if (objstgy.Stoplossby != 5)
                        objCustCEE.StopLoss_Diff_Ratio = objstgy.StoplossValue * 100;
                    else if (objstgy.Stoplossby == 5)
                        objCustCEE.StopLoss = Convert.ToInt64(objstgy.StoplossValue * 100);

                    objCustCEE.ExistingQty1 = objstgy.Scrip1ExistingQty;
                    objCustCEE.BlockedQtyNew1 = objstgy.Scrip1BlockedQty;
                    objCustCEE.BlockedQtySqOf1 = objstgy.Scrip1BlockedSqOffQty;
                    objCustCEE.ExistingQty2 = objstgy.Scrip2ExistingQty;
                    objCustCEE.BlockedQtyNew2 = objstgy.Scrip2BlockedQty;
                    objCustCEE.BlockedQtySqOf2 = objstgy.Scrip2BlockedSqOffQty;
                    objCustCEE.AvgExecPrice1 = (objstgy.Scrip1AvgPrice * 100);
                    objCustCEE.AvgExecPrice2 = (objstgy.Scrip2AvgPrice * 100);
                    objCustCEE.FinalPL = (objstgy.PL * 100);
                    objCustCEE.Scrip1Remarks = string.Empty;
                    objCustCEE.Scrip2Remarks = string.Empty;

                    CustomPairs objCustPair = ObjHelper.GetNewCustPairs();
                    objCustPair.objCustomPairs.Add(objCustCEE.C_ID, objCustCEE);
                    // Add throws if the strategy id already has parameters. The outer ContainsKey
                    // check guards only dic2LegStgys, so the two must stay in step.
                    dic2LegCustomEntr.Add(pair.StgyId, objCustPair);
                    // Hit-status entries are created only for immediate execution. EditQty2LStgy
                    // later sets them through the indexer, which adds them for the other types.
                    if(objstgy.ExecutionType == (int)NewExecutionType.NewImmediate)
                    {
                        dicHitCEEStatusNew.Add(objCustCEE.C_ID, (int)(HitCEEStatusNew.NotHit));
                        dicHitCEEStatusSqOff.Add(objCustCEE.C_ID, (int)(HitCEEStatusSqOff.NotHit));
                    }
                        
                    dic2LegStgys.Add(pair.StgyId, pair);

                    // Token-to-strategy index, so that a price tick on either leg can find every
                    // pair that uses it. Duplicate ids are skipped.
                    if (dicTokenVsStgys2Leg.ContainsKey(pair.Token1))
                    {
                        ArrayList tempArr = dicTokenVsStgys2Leg[pair.Token1];
                        if (!tempArr.Contains(pair.StgyId))
                        {
                            int index = tempArr.Add(pair.StgyId);
                            dicTokenVsStgys2Leg[pair.Token1] = tempArr;
                        }
                    }
                    else
                    {
                        ArrayList tempArr = new ArrayList();
                        int index = tempArr.Add(pair.StgyId);
                        dicTokenVsStgys2Leg[pair.Token1] = tempArr;
                    }

                    if (dicTokenVsStgys2Leg.ContainsKey(pair.Token2))
                    {
                        ArrayList tempArr = dicTokenVsStgys2Leg[pair.Token2];
                        if (!tempArr.Contains(pair.StgyId))
                        {
                            int index = tempArr.Add(pair.StgyId);
                            dicTokenVsStgys2Leg[pair.Token2] = tempArr;
                        }
                    }
                    else
                    {
                        ArrayList tempArr = new ArrayList();
                        int index = tempArr.Add(pair.StgyId);
                        dicTokenVsStgys2Leg[pair.Token2] = tempArr;
                    }


                    // The strategy must already be in the memory manager's map, or the indexer
                    // throws after the in-memory registration is done.
                    CStrategyMaster objStrategyMaster = MemoryManager.GetInstance().kStgyidvStrategyMaster[objCustCEE.StgyId];
                    objStrategyMaster.isActive = false;

                    MemoryManager.GetInstance().Update(objStrategyMaster);

                    // The stored strategy is marked inactive and refreshed in the grid before
                    // prices are requested. A new pair always starts stopped until Start2LStgy
                    // runs.
                    Global.GlobalDataTimer.GetInstance().KillStrategyEntry(objstgy);
                    BusinessLogicLayer.AddToGtBids(this, objStrategyMaster);
                    BusinessLogicLayer.ExternalRequestPrice(this, ExchangeSegmentLimits.ToExchangeSegmentLimits(pair.Exchange1), pair.Token1.ToString(), true);
                    BusinessLogicLayer.ExternalRequestPrice(this, ExchangeSegmentLimits.ToExchangeSegmentLimits(pair.Exchange2), pair.Token2.ToString(), true);

                }
            }
            catch (Exception ex)
            {
                LogWriter.GetInstance().SaveExceptionDetails(WPFConstants.DefaultProcessID, WPFConstants.DefaultExchgSessionID, ex);
            }
        }

        /// <summary>
        /// Only flips the active flag. Unknown ids are ignored.
        /// </summary>
        public void Start2LStgy(long StgyId)
        {
            try
            {
                if (dic2LegStgys.ContainsKey(StgyId))
                {
                    dic2LegStgys[StgyId].isActive = true;
                }

            }
            catch (Exception ex)
            {
                LogWriter.GetInstance().SaveExceptionDetails(WPFConstants.DefaultProcessID, WPFConstants.DefaultExchgSessionID, ex);
            }
        }

        public void Stop2LStgy(long StgyId)
        {
            try
            {
                if (dic2LegStgys.ContainsKey(StgyId))
                {
                    dic2LegStgys[StgyId].isActive = false;
                }

            }
            catch (Exception ex)
            {
                LogWriter.GetInstance().SaveExceptionDetails(WPFConstants.DefaultProcessID, WPFConstants.DefaultExchgSessionID, ex);
            }
        }

        /// <summary>
        /// Re-applies edited quantities and rules to a registered pair. It resets the engine status
        /// and both hit statuses, so the entry and square-off conditions are checked again.
        /// </summary>
        public void EditQty2LStgy(CStrategyMaster objstgy)
        {
            try
            {
                if (dic2LegStgys.ContainsKey(objstgy.StgyMasterId))
                {
                    PairOrder pair = dic2LegStgys[objstgy.StgyMasterId];

                    pair.StgyId = objstgy.StgyMasterId;
                    pair.Ratio1 = objstgy.Scrip1Maxqty;
                    pair.Ratio2 = objstgy.Scrip2Maxqty;
                    pair.OrderPref = objstgy.NewOrderby;                   

                    if (objstgy.ExecutionType < 4)
                    {
                        double quantityDiff = ((double)pair.Ratio1 / (double)pair.Ratio2);

                        if (Math.Round(quantityDiff, 2) >= 1)
                        {
                            if (objstgy.Scrip1LotSize > objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                pair.MinInitQty1 = Convert.ToUInt32(objstgy.Scrip2LotSize * Math.Round(quantityDiff, 2));
                                pair.MinInitQty1 = pair.MinInitQty1 / objstgy.Scrip1LotSize;
                                pair.MinInitQty1 = pair.MinInitQty1 * objstgy.Scrip1LotSize;
                            }
                            else if (objstgy.Scrip1LotSize <= objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                pair.MinInitQty1 = Convert.ToUInt32(objstgy.Scrip2LotSize * Math.Round(quantityDiff, 2));
                                pair.MinInitQty1 = pair.MinInitQty1 / objstgy.Scrip1LotSize;
                                pair.MinInitQty1 = pair.MinInitQty1 * objstgy.Scrip1LotSize;
                            }
                        }
                        else
                        {
                            if (objstgy.Scrip1LotSize > objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                pair.MinInitQty2 = Convert.ToUInt32(objstgy.Scrip1LotSize / Math.Round(quantityDiff, 2));
                                pair.MinInitQty2 = pair.MinInitQty2 / objstgy.Scrip2LotSize;
                                pair.MinInitQty2 = pair.MinInitQty2 * objstgy.Scrip2LotSize;
                            }
                            else if (objstgy.Scrip1LotSize <= objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;

                                pair.MinInitQty2 = Convert.ToUInt32(objstgy.Scrip1LotSize / Math.Round(quantityDiff, 2));
                                pair.MinInitQty2 = pair.MinInitQty2 / objstgy.Scrip2LotSize;
                                pair.MinInitQty2 = pair.MinInitQty2 * objstgy.Scrip2LotSize;
                            }
                        }
                    }
                    else {
                        pair.MinInitQty1 = objstgy.Scrip1MinQty;
                        pair.MinInitQty2 = objstgy.Scrip2MinQty;
                    }

                    // An RMS rejection flag is cleared only when new orders are allowed again.
                    if (objstgy.IsRMSRejection && objstgy.isNewOrderAllowed)
                    {
                        objstgy.IsRMSRejection = false;
                    }

                    pair.StgyStatus = EntryExitEngineStatus.Initial;

                    CustomPairs objCustPair = dic2LegCustomEntr[pair.StgyId];

                    foreach (KeyValuePair<int, CustomPairParameters> kvp in objCustPair.objCustomPairs)
                    {
                        kvp.Value.MaxQty = objstgy.Scrip1Maxqty;
                        kvp.Value.Depth1 = objstgy.Scrip1Depth;
                        kvp.Value.Depth2 = objstgy.Scrip2Depth;
                        kvp.Value.Tol1 = Convert.ToInt32(Math.Round((objstgy.Scrip1OrderTol * 100), 2));
                        kvp.Value.Tol2 = Convert.ToInt32(Math.Round((objstgy.Scrip1OrderTol * 100), 2));
                        kvp.Value.NoOfTries = objstgy.Nooftries;
                        kvp.Value.isNewOrderAllowed = objstgy.isNewOrderAllowed;
                        kvp.Value.isSqOffAllowed = objstgy.isSqOffAllowed;
                        kvp.Value.isStopLossAllowed = objstgy.isStoplossAllowed;

                        if (objstgy.Sqoffby == 5)
                            kvp.Value.isSqOfByPL = true;
                        else kvp.Value.isSqOfByPL = false;
                        if (objstgy.Stoplossby == 5)
                            kvp.Value.isStopLossByPL = true;
                        else kvp.Value.isStopLossByPL = false;

                        kvp.Value.NewOrder_Diff_Ratio = objstgy.NewOrdervalue * 100;
                        kvp.Value.RetryOrder_Diff_Ratio = objstgy.NewOrdervalue * 100;
                        if (objstgy.Sqoffby != 5)
                        {
                            kvp.Value.SqOffOrder_Diff_Ratio = objstgy.SqOffValue * 100;
                            kvp.Value.RetrySqOfOrder_Diff_Ratio = objstgy.SqOffValue * 100;   
                        }
                        else if (objstgy.Sqoffby == 5)
                        {
                            kvp.Value.Profit =  Convert.ToInt64(objstgy.SqOffValue * 100);
                        }

                        if (objstgy.Stoplossby != 5)
                            kvp.Value.StopLoss_Diff_Ratio = objstgy.StoplossValue * 100;
                        else if (objstgy.Stoplossby == 5)
                            kvp.Value.StopLoss =  Convert.ToInt64(objstgy.StoplossValue * 100);

                        // The quantities are converted to uint here, so negative values throw.
                        kvp.Value.ExistingQty1 = Convert.ToUInt32(objstgy.Scrip1ExistingQty);
                        kvp.Value.BlockedQtyNew1 = Convert.ToUInt32(objstgy.Scrip1BlockedQty);
                        kvp.Value.BlockedQtySqOf1 = Convert.ToUInt32(objstgy.Scrip1BlockedSqOffQty);
                        kvp.Value.ExistingQty2 = Convert.ToUInt32(objstgy.Scrip2ExistingQty);
                        kvp.Value.BlockedQtyNew2 = Convert.ToUInt32(objstgy.Scrip2BlockedQty);
                        kvp.Value.BlockedQtySqOf2 = Convert.ToUInt32(objstgy.Scrip2BlockedSqOffQty);
                        kvp.Value.AvgExecPrice1 = (objstgy.Scrip1AvgPrice * 100);
                        kvp.Value.AvgExecPrice2 = (objstgy.Scrip2AvgPrice * 100);
                        kvp.Value.FinalPL = (objstgy.PL * 100);

                        dicHitCEEStatusNew[kvp.Value.C_ID] = (int)(HitCEEStatusNew.NotHit);
                        dicHitCEEStatusSqOff[kvp.Value.C_ID] = (int)(HitCEEStatusSqOff.NotHit);
                    }
                }
            }
            catch (Exception ex)
            {
                LogWriter.GetInstance().SaveExceptionDetails(WPFConstants.DefaultProcessID, WPFConstants.DefaultExchgSessionID, ex);
            }
        }

        /// <summary>
        /// Writes the engine's fills, prices and P&amp;L back to the stored strategy, converting
        /// hundredths back to rupees at two decimals. It then refreshes the timer entry and the
        /// grid.
        /// </summary>
        public void UpdateDicStgyMaster(CustomPairParameters objCustCEE)
        {
            try
            {
                CStrategyMaster objStrategyMaster = MemoryManager.GetInstance().kStgyidvStrategyMaster[objCustCEE.StgyId];
                objStrategyMaster.Scrip1ExistingQty = objCustCEE.ExistingQty1;
                objStrategyMaster.Scrip1BlockedQty = objCustCEE.BlockedQtyNew1;
                objStrategyMaster.Scrip1BlockedSqOffQty = objCustCEE.BlockedQtySqOf1;
                objStrategyMaster.Scrip2ExistingQty = objCustCEE.ExistingQty2;
                objStrategyMaster.Scrip2BlockedQty = objCustCEE.BlockedQtyNew2;
                objStrategyMaster.Scrip2BlockedSqOffQty = objCustCEE.BlockedQtySqOf2;
                objStrategyMaster.Scrip1AvgPrice = Math.Round(((objCustCEE.AvgExecPrice1) / 100), 2);
                objStrategyMaster.Scrip2AvgPrice = Math.Round(((objCustCEE.AvgExecPrice2) / 100), 2);
                objStrategyMaster.PL = Math.Round(((objCustCEE.FinalPL) / 100), 2);
                objStrategyMaster.isNewOrderAllowed = objCustCEE.isNewOrderAllowed;
                objStrategyMaster.isSqOffAllowed = objCustCEE.isSqOffAllowed;
                objStrategyMaster.isStoplossAllowed = objCustCEE.isStopLossAllowed;
                objStrategyMaster.Scrip1Remarks = objCustCEE.Scrip1Remarks;
                objStrategyMaster.Scrip2Remarks = objCustCEE.Scrip2Remarks;
                objStrategyMaster.IsRMSRejection = objCustCEE.IsRMSRejection;
                objStrategyMaster.IsStoplossHit = objCustCEE.IsStoplossHit;


                // Both limit types add the two legs' weighted average prices, and both market
                // types take leg 2 minus leg 1. Any other order type leaves AvgExistingDiff
                // unchanged.
                if (objStrategyMaster.OrderType == NewInitPosition.NewLimitLstInt)
                {
                    objStrategyMaster.AvgExistingDiff = (objStrategyMaster.Scrip1AvgPrice * objStrategyMaster.Scrip1LotSize * objStrategyMaster.Price1Ratio) + (objStrategyMaster.Scrip2AvgPrice * objStrategyMaster.Scrip2LotSize * objStrategyMaster.Price2Ratio);
                }
                else if (objStrategyMaster.OrderType == NewInitPosition.NewMarketLstInt)
                    objStrategyMaster.AvgExistingDiff = (objStrategyMaster.Scrip2AvgPrice * objStrategyMaster.Scrip2LotSize * objStrategyMaster.Price2Ratio) - (objStrategyMaster.Scrip1AvgPrice * objStrategyMaster.Scrip1LotSize * objStrategyMaster.Price1Ratio);
                else if (objStrategyMaster.OrderType == NewInitPosition.NewMarketSecInt)
                    objStrategyMaster.AvgExistingDiff = (objStrategyMaster.Scrip2AvgPrice * objStrategyMaster.Scrip2LotSize * objStrategyMaster.Price2Ratio) - (objStrategyMaster.Scrip1AvgPrice * objStrategyMaster.Scrip1LotSize * objStrategyMaster.Price1Ratio);
                else if (objStrategyMaster.OrderType == NewInitPosition.NewLimitSecInt)
                    objStrategyMaster.AvgExistingDiff = (objStrategyMaster.Scrip1AvgPrice * objStrategyMaster.Scrip1LotSize * objStrategyMaster.Price1Ratio) + (objStrategyMaster.Scrip2AvgPrice * objStrategyMaster.Scrip2LotSize * objStrategyMaster.Price2Ratio);

                Global.GlobalDataTimer.GetInstance().KillStrategyEntry(objStrategyMaster);
                MemoryManager.GetInstance().Update(objStrategyMaster);
                BusinessLogicLayer.AddToGtBids(this, objStrategyMaster);
            }
            catch (Exception ex)
            {
                LogWriter.GetInstance().SaveExceptionDetails(WPFConstants.DefaultProcessID, WPFConstants.DefaultExchgSessionID, ex);
            }
        }
    }
}
