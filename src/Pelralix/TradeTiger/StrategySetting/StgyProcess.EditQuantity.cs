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
