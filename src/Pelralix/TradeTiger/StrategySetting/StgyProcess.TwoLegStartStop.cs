/*
 * Registers a two-leg strategy from its stored master record and lets callers switch it on and
 * off. Subscribe2LStgy turns a CStrategyMaster into a PairOrder (per-leg scrip, side, lot and
 * quantity data) and a CustomPairParameters set (tolerances, thresholds, positions). It stores
 * both in the shared dictionaries, indexes the strategy under each leg's token, persists the
 * master as inactive, raises an update and requests ticks for both tokens. A subscribed pair
 * starts inactive, so Start2LStgy must be called after Subscribe2LStgy before the pair is treated
 * as active; Stop2LStgy clears the flag again.
 */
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
        /// Counter behind each parameter set's C_ID. It starts at 0 and is advanced with
        /// Interlocked.Increment, so the first registration gets 1 and concurrent registrations on
        /// this instance get distinct values.
        /// </summary>
        private int next2LegCustCeeId;
        /// <summary>
        /// Every exception inside is caught and only logged, so the caller gets no sign that
        /// registration failed. A scrip lookup that returns null or a different master type throws
        /// on the cast or on the first member read and ends up in that catch.
        /// </summary>
        public void Subscribe2LStgy(CStrategyMaster objstgy)
        {
            try
            {
                // A strategy ID that is already registered is ignored entirely: nothing is
                // rebuilt, re-persisted or re-requested.
                if (!dic2LegStgys.ContainsKey(objstgy.StgyMasterId))
                {
                    PairOrder pair = new PairOrder();
                    // Leg 1 is filled from one of four sources chosen by exchange: commodity
                    // masters for NCDEX and MCX, derivative masters for BSE currency and F&O,
                    // currency masters for CDSL, and otherwise the strategy record alone.
                    if (objstgy.Scrip1Exchange == ExchangeSegments.NCDEX || objstgy.Scrip1Exchange == ExchangeSegments.MCX)
                    {
                        CommScripMaster objComScrip1 = (CommScripMaster)MarketData.FetchScrip(objstgy.Scrip1Exchange, objstgy.Token1.ToString());

                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid.ToString();
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = objComScrip1.Segment;
                        pair.Scrip1 = objComScrip1.ScripName;
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = objComScrip1.ExpiryDate;
                        pair.OptType1 = "";
                        pair.StrikePrice1 = "";
                        // Only the commodity branch takes lot size and multiplier from the scrip
                        // master; the other branches use the strategy's own lot size and a
                        // multiplier of 1.
                        pair.LotSize1 = Convert.ToInt32(objComScrip1.LotSize);
                        // Side code 1 is used for the two leg-1 order types listed and 2 for every
                        // other type; the same test is repeated in each exchange branch.
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = Convert.ToInt32(objComScrip1.Multiplier);
                    }
                    else if (objstgy.Scrip1Exchange == ExchangeSegments.BSECurrency || objstgy.Scrip1Exchange == ExchangeSegments.BSEFno)
                    {
                        DerScripMaster objDerScrip1 = (DerScripMaster)MarketData.FetchScrip(objstgy.Scrip1Exchange, objstgy.Token1.ToString());

                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid.ToString();
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = objDerScrip1.Segment;
                        pair.Scrip1 = objDerScrip1.Name;
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = objDerScrip1.ExpiryDate;
                        pair.OptType1 = objDerScrip1.OptionType;
                        // Strike is stored as text scaled by 100, so a strike of 72.5 becomes
                        // "7250".
                        pair.StrikePrice1 = (objDerScrip1.StrikePrice*100).ToString();
                        pair.LotSize1 = objstgy.Scrip1LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = 1;
                    }
                    else if (objstgy.Scrip1Exchange == ExchangeSegments.CDSLCurrency || objstgy.Scrip1Exchange == ExchangeSegments.CDSLFno)
                    {
                        CurrencyScripMaster objCurrencyScrip1 = (CurrencyScripMaster)MarketData.FetchScrip(objstgy.Scrip1Exchange, objstgy.Token1.ToString());

                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid.ToString();
                        pair.StgyName = objstgy.StgyName;
                        pair.Exchange1 = objstgy.Scrip1Exchange;
                        pair.Segment1 = objCurrencyScrip1.Segment;
                        pair.Scrip1 = objCurrencyScrip1.Name;
                        pair.Token1 = objstgy.Token1;
                        pair.Expiry1 = objCurrencyScrip1.ExpiryDate;
                        pair.OptType1 = objCurrencyScrip1.OptionType;
                        pair.StrikePrice1 = (objCurrencyScrip1.StrikePrice * 100).ToString();
                        pair.LotSize1 = objstgy.Scrip1LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketLstInt) pair.BuySell1 = 1;
                        else pair.BuySell1 = 2;
                        pair.Multipier1 = 1;
                    }
                    else
                    {
                        // With no matching scrip master, the default segment is used and expiry,
                        // option type and strike are left as empty strings.
                        pair.StgyId = objstgy.StgyMasterId;
                        pair.CustId = objstgy.customerid.ToString();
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

                    // Leg 2 follows the same four-way exchange split as leg 1, drawing on the
                    // Token2 and Scrip2 fields.
                    if (objstgy.Scrip2Exchange == ExchangeSegments.NCDEX || objstgy.Scrip2Exchange == ExchangeSegments.MCX)
                    {
                        CommScripMaster objComScrip2 = (CommScripMaster)MarketData.FetchScrip(objstgy.Scrip2Exchange, objstgy.Token2.ToString());

                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = objComScrip2.Segment;
                        pair.Scrip2 = objComScrip2.ScripName;
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = objComScrip2.ExpiryDate;
                        pair.OptType2 = "";
                        pair.StrikePrice2 = "";
                        pair.LotSize2 = Convert.ToInt32(objComScrip2.LotSize);
                        // Leg 2 gets side code 1 for NewLimitLstInt or NewMarketSecInt, a
                        // different pair of order types from the leg-1 test, and 2 otherwise.
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketSecInt) pair.BuySell2 = 1;
                        else pair.BuySell2 = 2;
                        pair.Multipier2 = Convert.ToInt32(objComScrip2.Multiplier);
                    }
                    else if (objstgy.Scrip2Exchange == ExchangeSegments.BSECurrency || objstgy.Scrip2Exchange == ExchangeSegments.BSEFno)
                    {
                        DerScripMaster objDerScrip2 = (DerScripMaster)MarketData.FetchScrip(objstgy.Scrip2Exchange, objstgy.Token2.ToString());

                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = objDerScrip2.Segment;
                        pair.Scrip2 = objDerScrip2.Name;
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = objDerScrip2.ExpiryDate;
                        pair.OptType2 = objDerScrip2.OptionType;
                        pair.StrikePrice2 = (objDerScrip2.StrikePrice * 100).ToString();
                        pair.LotSize2 = objstgy.Scrip2LotSize;
                        if (objstgy.OrderType == NewInitPosition.NewLimitLstInt || objstgy.OrderType == NewInitPosition.NewMarketSecInt) pair.BuySell2 = 1;
                        else pair.BuySell2 = 2;
                        pair.Multipier2 = 1;
                    }
                    else if (objstgy.Scrip2Exchange == ExchangeSegments.CDSLCurrency || objstgy.Scrip2Exchange == ExchangeSegments.CDSLFno)
                    {
                        CurrencyScripMaster objCurrencyScrip2 = (CurrencyScripMaster)MarketData.FetchScrip(objstgy.Scrip2Exchange, objstgy.Token2.ToString());

                        pair.Exchange2 = objstgy.Scrip2Exchange;
                        pair.Segment2 = objCurrencyScrip2.Segment;
                        pair.Scrip2 = objCurrencyScrip2.Name;
                        pair.Token2 = objstgy.Token2;
                        pair.Expiry2 = objCurrencyScrip2.ExpiryDate;
                        pair.OptType2 = objCurrencyScrip2.OptionType;
                        pair.StrikePrice2 = (objCurrencyScrip2.StrikePrice * 100).ToString();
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
                    // These settings are fixed for every pair registered here, whatever the
                    // strategy record holds.
                    pair.MinOrderQty = 1;
                    pair.Price1Ratio = objstgy.Price1Ratio;
                    pair.Price2Ratio = objstgy.Price2Ratio;
                    pair.isCustomEE = false;
                    pair.NoOfEnts = 1;
                    pair.OrderType = objstgy.ExecutionType;
                    pair.isSqdAllowed = false;
                    pair.isQtyRatio = true;
                    // The leg max quantities double as the quantity ratio, which is why isQtyRatio
                    // is set.
                    pair.Ratio1 = objstgy.Scrip1Maxqty;
                    pair.Ratio2 = objstgy.Scrip2Maxqty;
                    pair.isLeg1First = true;
                    pair.isSqOffLeg1First = true;
                    pair.OrderPref = objstgy.NewOrderby;
                    pair.SqOff_1L_Allowed = false;
                    pair.MinPL1Leg = 1000;
                    // The pair is created in its initial engine state and inactive; only
                    // Start2LStgy sets it active.
                    pair.StgyStatus = EntryExitEngineStatus.Initial;
                    pair.isActive = false;

                    if (objstgy.ExecutionType < 4)
                    {
                        // Ratio of the two max quantities, used to size the smallest opening
                        // quantity of each leg. A zero Ratio2 gives infinity or NaN here, and the
                        // Convert.ToInt32 below then throws; the outer catch only logs it.
                        double quantityDiff = ((double)pair.Ratio1 / (double)pair.Ratio2);

                        // Both branches below use the ratio rounded to two places. The lot-size
                        // comparison inside each branch leads to the same arithmetic either way.
                        if (Math.Round(quantityDiff, 2) >= 1)
                        {
                            if (objstgy.Scrip1LotSize > objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                // Leg 1's minimum is leg 2's lot times the ratio, rounded to the
                                // nearest integer and then floored to a whole multiple of leg 1's
                                // lot by the integer divide and multiply. Example: ratio 3, lot2
                                // 50, lot1 100 gives 150, then 1, then 100. Leg 2 keeps its lot of
                                // 50.
                                pair.MinInitQty1 = Convert.ToInt32(objstgy.Scrip2LotSize * Math.Round(quantityDiff, 2));
                                // If the product is below leg 1's lot, the result floors to 0. For
                                // example, ratio 1.5 and lot2 25 give 38; with lot1 50 that floors
                                // to 0. A zero lot1 makes this division throw.
                                pair.MinInitQty1 = pair.MinInitQty1 / objstgy.Scrip1LotSize;
                                pair.MinInitQty1 = pair.MinInitQty1 * objstgy.Scrip1LotSize;
                            }
                            else if (objstgy.Scrip1LotSize <= objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                // Same computation as the branch above, so the result does not
                                // depend on which lot is larger.
                                pair.MinInitQty1 = Convert.ToInt32(objstgy.Scrip2LotSize * Math.Round(quantityDiff, 2));
                                pair.MinInitQty1 = pair.MinInitQty1 / objstgy.Scrip1LotSize;
                                pair.MinInitQty1 = pair.MinInitQty1 * objstgy.Scrip1LotSize;
                            }
                        }
                        else
                        {
                            // With the ratio below 1, leg 1 keeps its lot and leg 2's minimum is
                            // derived instead.
                            if (objstgy.Scrip1LotSize > objstgy.Scrip2LotSize)
                            {
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;
                                pair.MinInitQty2 = objstgy.Scrip2LotSize;

                                // Leg 2's minimum is leg 1's lot divided by the rounded ratio,
                                // floored to a multiple of leg 2's lot. Example: ratio 0.25, lot1
                                // 50 gives 200; with lot2 75 that gives 2, then 150. A ratio that
                                // rounds to 0.00 gives infinity, and Convert.ToInt32 then throws.
                                pair.MinInitQty2 = Convert.ToInt32(objstgy.Scrip1LotSize / Math.Round(quantityDiff, 2));
                                pair.MinInitQty2 = pair.MinInitQty2 / objstgy.Scrip2LotSize;
                                pair.MinInitQty2 = pair.MinInitQty2 * objstgy.Scrip2LotSize;
                            }
                            else if (objstgy.Scrip1LotSize <= objstgy.Scrip2LotSize)
                            {
                                // Unlike the other branches, MinInitQty2 is not preset here, but
                                // it is assigned on the next line anyway.
                                pair.MinInitQty1 = objstgy.Scrip1LotSize;

                                pair.MinInitQty2 = Convert.ToInt32(objstgy.Scrip1LotSize / Math.Round(quantityDiff, 2));
                                pair.MinInitQty2 = pair.MinInitQty2 / objstgy.Scrip2LotSize;
                                pair.MinInitQty2 = pair.MinInitQty2 * objstgy.Scrip2LotSize;
                            }
                        }
                    }
                    else
                    {
                        // For execution types 4 and above, the minimum opening quantities are
                        // taken as stored rather than derived from the ratio.
                        pair.MinInitQty1 = objstgy.Scrip1MinQty;
                        pair.MinInitQty2 = objstgy.Scrip2MinQty;
                    }

                    CustomPairParameters objCustCEE = new CustomPairParameters();
                    // The parameter-set key is a per-strategy sequence number. So a strategy
                    // registered here holds exactly one parameter set, and the hit-status
                    // dictionaries are keyed by that same value.
                    objCustCEE.C_ID = System.Threading.Interlocked.Increment(ref next2LegCustCeeId);
                    objCustCEE.StgyId = pair.StgyId;
                    // Only leg 1's max quantity is carried into the parameter set.
                    objCustCEE.MaxQty = objstgy.Scrip1Maxqty;
                    objCustCEE.Depth1 = objstgy.Scrip1Depth;
                    objCustCEE.Depth2 = objstgy.Scrip2Depth;
                    objCustCEE.OptMktTol1 = 15;
                    objCustCEE.OptMktTol2 = 15;
                    // Tolerance is scaled by 100 and rounded, so 0.05 becomes 5. Both Tol1 and
                    // Tol2 are computed from Scrip1OrderTol.
                    objCustCEE.Tol1 = Convert.ToInt32(Math.Round((objstgy.Scrip1OrderTol * 100), 2));
                    objCustCEE.Tol2 = Convert.ToInt32(Math.Round((objstgy.Scrip1OrderTol * 100), 2));
                    objCustCEE.isWtAvg = false;
                    objCustCEE.NoOfTries = objstgy.Nooftries;
                    objCustCEE.Leg1FillPct = 100;
                    objCustCEE.isNewOrderAllowed = objstgy.isNewOrderAllowed;
                    objCustCEE.isSqOffAllowed = objstgy.isSqOffAllowed;
                    objCustCEE.isStopLossAllowed = objstgy.isStoplossAllowed;

                    // Mode 5 means a square-off or stop-loss by P&L. Any other mode uses the
                    // difference-ratio fields set below.
                    if (objstgy.Sqoffby == 5)
                        objCustCEE.isSqOfByPL = true;
                    else objCustCEE.isSqOfByPL = false;
                    if (objstgy.Stoplossby == 5)
                        objCustCEE.isStopLossByPL = true;
                    else objCustCEE.isStopLossByPL = false;
                    objCustCEE.OrderRange = 0;
                    // Difference thresholds are scaled by 100, like the prices, and the new-order
                    // and retry thresholds get the same value.
                    objCustCEE.NewOrder_Diff_Ratio = objstgy.NewOrdervalue * 100;
                    objCustCEE.RetryOrder_Diff_Ratio = objstgy.NewOrdervalue * 100;

                    
                    // Exactly one of the two square-off representations is filled: a diff ratio
                    // for the retry and first orders, or an absolute Profit target as a whole
                    // number after scaling by 100.
                    if (objstgy.Sqoffby != 5)
                    {
                        objCustCEE.SqOffOrder_Diff_Ratio = objstgy.SqOffValue * 100;
                        objCustCEE.RetrySqOfOrder_Diff_Ratio = objstgy.SqOffValue * 100;  
                    }
                    else if (objstgy.Sqoffby == 5)
                    {
                        objCustCEE.Profit = Convert.ToInt64(objstgy.SqOffValue * 100);
                    }

                    // Stop-loss follows the same split: a diff ratio for other modes, or an
                    // absolute StopLoss value for mode 5.
                    if (objstgy.Stoplossby != 5)
                        objCustCEE.StopLoss_Diff_Ratio = objstgy.StoplossValue * 100;
                    else if (objstgy.Stoplossby == 5)
                        objCustCEE.StopLoss = Convert.ToInt64(objstgy.StoplossValue * 100);

                    // Existing and blocked quantities are copied unscaled, while the average
                    // prices and P&L below are multiplied by 100 to match the other price fields.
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

                    // The set is keyed by C_ID inside a CustomPairs container, and that container
                    // is stored under the strategy ID. Dictionary.Add throws if either key is
                    // already present.
                    CustomPairs objCustPair = new CustomPairs();
                    objCustPair.objCustomPairs.Add(objCustCEE.C_ID, objCustCEE);
                    dic2LegCustomEntr.Add(pair.StgyId, objCustPair);
                    // Hit-status entries are created only for the immediate execution type. Other
                    // types get no entry in either status dictionary.
                    if(objstgy.ExecutionType == (int)NewExecutionType.NewImmediate)
                    {
                        dicHitCEEStatusNew.Add(objCustCEE.C_ID, (int)(HitCEEStatusNew.NotHit));
                        dicHitCEEStatusSqOff.Add(objCustCEE.C_ID, (int)(HitCEEStatusSqOff.NotHit));
                    }
                        
                    // The pair is stored only after its parameter set is in place, and this is the
                    // entry that the duplicate check at the top tests.
                    dic2LegStgys.Add(pair.StgyId, pair);

                    // The token index maps each token to the strategy IDs trading it. The Contains
                    // test keeps an ID from being listed twice, including when both legs share one
                    // token.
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

                    // Leg 2's token is indexed the same way, so tick handling for either leg can
                    // find this strategy.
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


                    // The strategy must already be in the strategy holder's map, or the indexer
                    // throws after the in-memory registration is done.
                    CStrategyMaster objStrategyMaster = CStgyHolder.Reference.kStgyidvStrategyMaster[objCustCEE.StgyId];
                    // The stored master is marked inactive to match the new pair before it is
                    // written out.
                    objStrategyMaster.isActive = false;

                    // The inactive state is persisted through the holder before listeners are
                    // notified.
                    CStgyHolder.Reference.UpdateXMLRecord(objStrategyMaster);

                    RaiseonStgyUpdate(objStrategyMaster);
                    // Ticks are requested separately for each leg's exchange and token, with the
                    // token string also used as the scrip code.
                    RaiseTickReq(new List<MarketWatchItem> { new MarketWatchItem { Exchange = pair.Exchange1, ScripCode = pair.Token1.ToString(), Token = pair.Token1.ToString() } }, true);
                    RaiseTickReq(new List<MarketWatchItem> { new MarketWatchItem { Exchange = pair.Exchange2, ScripCode = pair.Token2.ToString(), Token = pair.Token2.ToString() } }, true);

                }
            }
            catch (Exception ex)
            {
                // Logging here swallows the failure, and any dictionaries filled before the
                // exception keep their entries.
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), ex);
            }
        }

        /// <summary>
        /// Marks a registered pair active. An unknown ID is silently ignored, and only the
        /// in-memory pair changes; the stored master is not updated here.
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
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), ex);
            }
        }

        /// <summary>
        /// Marks a registered pair inactive. An unknown ID is silently ignored, and the pair stays
        /// registered with its token index and parameters intact.
        /// </summary>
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
                StrategyMasterLogger.StrategyMasterLogInfo(StrategyMasterLogger.GetFileAndLine(), ex);
            }
        }
    }
}
