/*
 * Turns single-leg execution and rejection responses into position and profit updates for two-leg
 * pair strategies, and builds and submits follow-up single-leg orders for a pair.
 * GetLoginDetailForUpdate resolves a response's User_Ref_Id through a chain of dictionaries to a
 * pair strategy, its entry/exit parameter slot and a PairHitTracker, then branches on Order_Cat.
 * Completed entry fills fold into a weighted average price and held quantity, completed square-off
 * fills add to FinalPL, partial fills go to the leg-matching methods, and rejections release
 * blocked quantity. clsAddLeg1NewOrderMatch and clsAddLeg2SqOfOrderMatch register new lookup
 * entries, mark the slot's status as 4 and submit through objProcess. A response can only be
 * resolved if those registrations already exist.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Timers;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.StrategySetting;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Handles one single-leg order response for a pair strategy by mapping it to the pair's
        /// state, then applying entry, square-off, after-market or rejection handling according to
        /// Order_Cat. The lookups are indexed directly, so a response whose User_Ref_Id was never
        /// registered throws KeyNotFoundException. The catch block logs it, and nothing after the
        /// failing lookup runs. A failure part way through a branch leaves the fields already
        /// written in place.
        /// </summary>
        private void GetLoginDetailForUpdate(Order1Leg get_LoginDetailMessage)
        {
            try
            {
                // Chain of lookups: the response's User_Ref_Id gives the two-leg hit id, that id
                // gives the strategy key l, and the response id separately gives the entry/exit
                // index intExEn that selects both the parameter slot and the tracker.
                int intCEEId = dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id];
                long l = dicUserIDvs2LStgyId[intCEEId];
                int intExEn = dicUserIdvsCEnExId[(int)get_LoginDetailMessage.User_Ref_Id];
                PairOrder objfull2LPairOrder = dic2LegStgys[l];
                CustomPairs customEntrExit = dic2LegCustomEntr[l];
                // paramExist carries the running position for this slot (held quantities, average
                // prices, blocked quantities, FinalPL). objService carries the requested and
                // executed quantities and prices of the hit in progress. The branches below update
                // both.
                CustomPairParameters paramExist = customEntrExit.objCustomPairs[intExEn];
                PairHitTracker objService = dicCEEIdvsPairHitTracker[intExEn];
                LCM.CurrentUserLog.LogInfo("SrvID : " + l + " Login Response Given");
                // Runs before the category branch, so every response, including rejections and
                // unmatched categories, reaches updatelogin even when no branch applies.
                updatelogin(get_LoginDetailMessage, l);

                // If Order_Cat matches none of the categories tested below, the method ends after
                // the log entry and updatelogin.
                if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.NEOrder_Cat)
                {
                    // Completion test used by every fill branch. The change from PrevStatus to
                    // Status must equal BlockedQty, and each leg's requested quantity must equal
                    // its executed quantity. For example, Status 15, PrevStatus 10 and BlockedQty
                    // 5 pass the first part only if both legs are also fully executed.
                    if ((get_LoginDetailMessage.Status - get_LoginDetailMessage.PrevStatus == get_LoginDetailMessage.BlockedQty) && (objService.NewLeg1Qty == objService.NewLeg1ExecQty) && (objService.NewLeg2Qty == objService.NewLeg2ExecQty))
                    {
                        // Weighted average of the held position and the new fill. Held 10 at 100
                        // plus a new fill of 5 at 106 gives (1000 + 530) / 15 = 102. This must run
                        // before ExistingQty1 is increased, because it reads the old held
                        // quantity.
                        paramExist.AvgExecPrice1 = ((paramExist.AvgExecPrice1 * paramExist.ExistingQty1) + (objService.NewLeg1ExecQty * objService.NewLeg1ExecPrice)) / (objService.NewLeg1ExecQty + paramExist.ExistingQty1);
                        paramExist.AvgExecPrice2 = ((paramExist.AvgExecPrice2 * paramExist.ExistingQty2) + (objService.NewLeg2ExecQty * objService.NewLeg2ExecPrice)) / (objService.NewLeg2ExecQty + paramExist.ExistingQty2);

                        // Held quantity grows by the executed entry quantity only after both
                        // averages have been computed from the old values.
                        paramExist.ExistingQty1 = paramExist.ExistingQty1 + objService.NewLeg1ExecQty;
                        paramExist.ExistingQty2 = paramExist.ExistingQty2 + objService.NewLeg2ExecQty;

                        // The executed quantity is no longer pending, so it is released from the
                        // quantity blocked for new entries.
                        paramExist.BlockedQtyNew1 = paramExist.BlockedQtyNew1 - objService.NewLeg1ExecQty;
                        paramExist.BlockedQtyNew2 = paramExist.BlockedQtyNew2 - objService.NewLeg2ExecQty;

                        // Resolves the pair order through the same User_Ref_Id chain used at the
                        // top, so the executed values are copied onto the pair order record before
                        // it is processed.
                        Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                        objOrder2L.Leg1ExecPrice = objService.NewLeg1ExecPrice;
                        objOrder2L.Leg2ExecPrice = objService.NewLeg2ExecPrice;
                        objOrder2L.Leg1ExecQty = objService.NewLeg1ExecQty;
                        objOrder2L.Leg2ExecQty = objService.NewLeg2ExecQty;
                        objOrder2L.NewLeg1Message1 = "Processing Order Response";

                        // Resets the entry status for this slot to 0 once the entry is complete.
                        // clsAddLeg1NewOrderMatch sets it to 4 when it submits a leg.
                        dicHitCEEStatusNew[paramExist.C_ID] = 0;
                        // Processes the pair order first, then the parameter calculation, then
                        // pair-wise P&L, after all position fields above have been updated.
                        FStgyProcessNormalOrderResponse(objOrder2L, l);
                        FStgyDhanjiOrderDetailsCalculation(paramExist);
                        pnLCalcForPairwiseOrder(objService, l);
                    }
                    else
                    {
                        // Not yet complete on both legs, so the tracker is passed on for further
                        // leg matching instead of updating the position.
                        clsNewLegOrderMatch(objService, intExEn, l);
                    }
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.NEOrderLeg2Cat)
                {
                    // Folds this response's Status quantity and ExecPrice into the tracker's
                    // NewLeg1 running average before the completion test. Executed 4 at 100 plus a
                    // response of 6 at 105 gives (400 + 630) / 10 = 103.
                    objService.NewLeg1ExecPrice = ((objService.NewLeg1ExecPrice * objService.NewLeg1ExecQty) + (get_LoginDetailMessage.ExecPrice * get_LoginDetailMessage.Status)) / (get_LoginDetailMessage.Status + objService.NewLeg1ExecQty);
                    objService.NewLeg1ExecQty = objService.NewLeg1ExecQty + get_LoginDetailMessage.Status;
                    // The test runs after the accumulation above, so this response itself can
                    // complete the hit.
                    if ((get_LoginDetailMessage.Status - get_LoginDetailMessage.PrevStatus == get_LoginDetailMessage.BlockedQty) && (objService.NewLeg1Qty == objService.NewLeg1ExecQty) && (objService.NewLeg2Qty == objService.NewLeg2ExecQty))
                    {
                        paramExist.AvgExecPrice1 = ((paramExist.AvgExecPrice1 * paramExist.ExistingQty1) + (objService.NewLeg1ExecQty * objService.NewLeg1ExecPrice)) / (objService.NewLeg1ExecQty + paramExist.ExistingQty1);
                        paramExist.AvgExecPrice2 = ((paramExist.AvgExecPrice2 * paramExist.ExistingQty2) + (objService.NewLeg2ExecQty * objService.NewLeg2ExecPrice)) / (objService.NewLeg2ExecQty + paramExist.ExistingQty2);

                        paramExist.ExistingQty1 = paramExist.ExistingQty1 + objService.NewLeg1ExecQty;
                        paramExist.ExistingQty2 = paramExist.ExistingQty2 + objService.NewLeg2ExecQty;

                        paramExist.BlockedQtyNew1 = paramExist.BlockedQtyNew1 - objService.NewLeg1ExecQty;
                        paramExist.BlockedQtyNew2 = paramExist.BlockedQtyNew2 - objService.NewLeg2ExecQty;

                        Order2Leg objOrder2LLeg2 = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                        objOrder2LLeg2.Leg1ExecPrice = objService.NewLeg1ExecPrice;
                        objOrder2LLeg2.Leg2ExecPrice = objService.NewLeg2ExecPrice;
                        objOrder2LLeg2.Leg1ExecQty = objService.NewLeg1ExecQty;
                        objOrder2LLeg2.Leg2ExecQty = objService.NewLeg2ExecQty;
                        objOrder2LLeg2.NewLeg1Message1 = "Processing Order Response";

                        dicHitCEEStatusNew[paramExist.C_ID] = 0;
                        FStgyProcessNormalOrderResponse(objOrder2LLeg2, l);
                        FStgyDhanjiOrderDetailsCalculation(paramExist);
                        pnLCalcForPairwiseOrder(objService, l);
                    }
                    else
                    {
                        clsNewLegOrderMatch(objService, intExEn, l);
                    }
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.SqOFFOrderLeg1Cat)
                {
                    // Square-off completion compares the SqOff requested and executed quantities
                    // instead of the New ones.
                    if ((get_LoginDetailMessage.Status - get_LoginDetailMessage.PrevStatus == get_LoginDetailMessage.BlockedQty) && (objService.SqOffLeg1Qty == objService.SqOffLeg1ExecQty) && (objService.SqOffLeg2Qty == objService.SqOffLeg2ExecQty))
                    {
                        // For BuySell1 equal to 1, profit is exit price minus average entry price;
                        // for any other value the sign is reversed. Average 102 and exit 110 on 15
                        // units gives 8 × 15 = 120; a non-1 side exiting at 98 gives (102 − 98) ×
                        // 15 = 60.
                        if (objfull2LPairOrder.BuySell1 == 1)
                        {
                            // Contains is a case-sensitive substring test, so any Exchange1
                            // containing "FO" or "CD" also scales by Multipier1. With multiplier
                            // 50, the 120 above becomes 8 × 15 × 50 = 6000.
                            if ((dic2LegStgys[l].Exchange1.Contains("FO")) || (dic2LegStgys[l].Exchange1.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg1ExecPrice - paramExist.AvgExecPrice1)) * objService.SqOffLeg1ExecQty * dic2LegStgys[l].Multipier1);
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg1ExecPrice - paramExist.AvgExecPrice1)) * objService.SqOffLeg1ExecQty);
                        }
                        else
                        {
                            if ((dic2LegStgys[l].Exchange1.Contains("FO")) || (dic2LegStgys[l].Exchange1.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice1 - objService.SqOffLeg1ExecPrice)) * objService.SqOffLeg1ExecQty * dic2LegStgys[l].Multipier1);
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice1 - objService.SqOffLeg1ExecPrice)) * objService.SqOffLeg1ExecQty);
                        }

                        // Leg 2 profit follows the same sign rule using BuySell2, Exchange2 and
                        // Multipier2, and is added to the same FinalPL.
                        if (objfull2LPairOrder.BuySell2 == 1)
                        {
                            if ((dic2LegStgys[l].Exchange2.Contains("FO")) || (dic2LegStgys[l].Exchange2.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg2ExecPrice - paramExist.AvgExecPrice2) * objService.SqOffLeg2ExecQty * dic2LegStgys[l].Multipier2));
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg2ExecPrice - paramExist.AvgExecPrice2) * objService.SqOffLeg2ExecQty));

                        }
                        else
                        {
                            if ((dic2LegStgys[l].Exchange2.Contains("FO")) || (dic2LegStgys[l].Exchange2.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice2 - objService.SqOffLeg2ExecPrice) * objService.SqOffLeg2ExecQty * dic2LegStgys[l].Multipier2));
                            else
                                paramExist.FinalPL = paramExist.FinalPL + ((paramExist.AvgExecPrice2 - objService.SqOffLeg2ExecPrice) * objService.SqOffLeg2ExecQty);

                        }



                        // Held quantity shrinks only after the profit is computed. The average
                        // prices are left unchanged, so later square-offs of the remainder use the
                        // same cost basis.
                        paramExist.ExistingQty1 = paramExist.ExistingQty1 - objService.SqOffLeg1ExecQty;
                        paramExist.ExistingQty2 = paramExist.ExistingQty2 - objService.SqOffLeg2ExecQty;

                        // Releases the squared-off quantity from the quantity blocked for
                        // square-off.
                        paramExist.BlockedQtySqOf1 = paramExist.BlockedQtySqOf1 - objService.SqOffLeg1ExecQty;
                        paramExist.BlockedQtySqOf2 = paramExist.BlockedQtySqOf2 - objService.SqOffLeg2ExecQty;

                        Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                        objOrder2L.Leg1ExecPrice = objService.NewLeg1ExecPrice;
                        objOrder2L.Leg2ExecPrice = objService.NewLeg2ExecPrice;
                        objOrder2L.Leg1ExecQty = objService.NewLeg1ExecQty;
                        objOrder2L.Leg2ExecQty = objService.NewLeg2ExecQty;
                        objOrder2L.NewLeg1Message1 = "Processing Order Response";
                        // Resets the square-off status for this slot to 0, mirroring the entry
                        // status reset.
                        dicHitCEEStatusSqOff[paramExist.C_ID] = 0;
                        FStgyProcessNormalOrderResponse(objOrder2L, l);
                        FStgyDhanjiOrderDetailsCalculation(paramExist);
                        pnLCalcForPairwiseOrder(objService, l);
                    }
                    else
                    {
                        clsSqOfLegOrderMatch(objService, intExEn, l);
                    }
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.SqOFFOrderLeg2Cat)
                {
                    // Uses the same square-off test and profit calculation as the leg 1 square-off
                    // category, so both categories close a hit the same way.
                    if ((get_LoginDetailMessage.Status - get_LoginDetailMessage.PrevStatus == get_LoginDetailMessage.BlockedQty) && (objService.SqOffLeg1Qty == objService.SqOffLeg1ExecQty) && (objService.SqOffLeg2Qty == objService.SqOffLeg2ExecQty))
                    {
                        if (objfull2LPairOrder.BuySell1 == 1)
                        {
                            if ((dic2LegStgys[l].Exchange1.Contains("FO")) || (dic2LegStgys[l].Exchange1.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg1ExecPrice - paramExist.AvgExecPrice1)) * objService.SqOffLeg1ExecQty * dic2LegStgys[l].Multipier1);
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg1ExecPrice - paramExist.AvgExecPrice1)) * objService.SqOffLeg1ExecQty);
                        }
                        else
                        {
                            if ((dic2LegStgys[l].Exchange1.Contains("FO")) || (dic2LegStgys[l].Exchange1.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice1 - objService.SqOffLeg1ExecPrice)) * objService.SqOffLeg1ExecQty * dic2LegStgys[l].Multipier1);
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice1 - objService.SqOffLeg1ExecPrice)) * objService.SqOffLeg1ExecQty);
                        }

                        if (objfull2LPairOrder.BuySell2 == 1)
                        {
                            if ((dic2LegStgys[l].Exchange2.Contains("FO")) || (dic2LegStgys[l].Exchange2.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg2ExecPrice - paramExist.AvgExecPrice2) * objService.SqOffLeg2ExecQty * dic2LegStgys[l].Multipier2));
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg2ExecPrice - paramExist.AvgExecPrice2) * objService.SqOffLeg2ExecQty));

                        }
                        else
                        {
                            if ((dic2LegStgys[l].Exchange2.Contains("FO")) || (dic2LegStgys[l].Exchange2.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice2 - objService.SqOffLeg2ExecPrice) * objService.SqOffLeg2ExecQty * dic2LegStgys[l].Multipier2));
                            else
                                paramExist.FinalPL = paramExist.FinalPL + ((paramExist.AvgExecPrice2 - objService.SqOffLeg2ExecPrice) * objService.SqOffLeg2ExecQty);

                        }



                        paramExist.ExistingQty1 = paramExist.ExistingQty1 - objService.SqOffLeg1ExecQty;
                        paramExist.ExistingQty2 = paramExist.ExistingQty2 - objService.SqOffLeg2ExecQty;

                        paramExist.BlockedQtySqOf1 = paramExist.BlockedQtySqOf1 - objService.SqOffLeg1ExecQty;
                        paramExist.BlockedQtySqOf2 = paramExist.BlockedQtySqOf2 - objService.SqOffLeg2ExecQty;

                        Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                        objOrder2L.Leg1ExecPrice = objService.NewLeg1ExecPrice;
                        objOrder2L.Leg2ExecPrice = objService.NewLeg2ExecPrice;
                        objOrder2L.Leg1ExecQty = objService.NewLeg1ExecQty;
                        objOrder2L.Leg2ExecQty = objService.NewLeg2ExecQty;
                        objOrder2L.NewLeg1Message1 = "Processing Order Response";
                        dicHitCEEStatusSqOff[paramExist.C_ID] = 0;
                        FStgyProcessNormalOrderResponse(objOrder2L, l);
                        FStgyDhanjiOrderDetailsCalculation(paramExist);
                        pnLCalcForPairwiseOrder(objService, l);
                    }
                    else
                    {
                        clsSqOfLegOrderMatch(objService, intExEn, l);
                    }
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.AMONOrderLeg1Cat)
                {
                    // After-market entry fill, with the same completion test and position update
                    // as a normal entry.
                    if((get_LoginDetailMessage.Status - get_LoginDetailMessage.PrevStatus == get_LoginDetailMessage.BlockedQty) && (objService.NewLeg1Qty == objService.NewLeg1ExecQty) && (objService.NewLeg2Qty == objService.NewLeg2ExecQty))
                    {
                        paramExist.AvgExecPrice1 = ((paramExist.AvgExecPrice1 * paramExist.ExistingQty1) + (objService.NewLeg1ExecQty * objService.NewLeg1ExecPrice)) / (objService.NewLeg1ExecQty + paramExist.ExistingQty1);
                        paramExist.AvgExecPrice2 = ((paramExist.AvgExecPrice2 * paramExist.ExistingQty2) + (objService.NewLeg2ExecQty * objService.NewLeg2ExecPrice)) / (objService.NewLeg2ExecQty + paramExist.ExistingQty2);

                        paramExist.ExistingQty1 = paramExist.ExistingQty1 + objService.NewLeg1ExecQty;
                        paramExist.ExistingQty2 = paramExist.ExistingQty2 + objService.NewLeg2ExecQty;

                        paramExist.BlockedQtyNew1 = paramExist.BlockedQtyNew1 - objService.NewLeg1ExecQty;
                        paramExist.BlockedQtyNew2 = paramExist.BlockedQtyNew2 - objService.NewLeg2ExecQty;

                        Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                        objOrder2L.Leg1ExecPrice = objService.NewLeg1ExecPrice;
                        objOrder2L.Leg2ExecPrice = objService.NewLeg2ExecPrice;
                        objOrder2L.Leg1ExecQty = objService.NewLeg1ExecQty;
                        objOrder2L.Leg2ExecQty = objService.NewLeg2ExecQty;
                        objOrder2L.NewLeg1Message1 = "Processing Order Response";

                        dicHitCEEStatusNew[paramExist.C_ID] = 0;

                        FStgyProcessNormalOrderResponse(objOrder2L, l);
                    }
                    // Unlike the normal categories, these two calls run whether or not the hit is
                    // complete.
                    FStgyDhanjiOrderDetailsCalculation(paramExist);
                    pnLCalcForPairwiseOrder(objService, l);
                    // Leg 1 executed share as a percentage. The double cast keeps the fraction, so
                    // 3 of 10 gives 30 rather than 0. Only a strictly partial fill, between 0 and
                    // 100, is passed on. When NewLeg1Qty is 0 the double division yields NaN or
                    // infinity, and both comparisons fail.
                    double dnExecPerc = ((double)objService.NewLeg1ExecQty / objService.NewLeg1Qty) * 100;
                    if (dnExecPerc < 100 && dnExecPerc > 0)
                    {
                        clsAmoNewOrderMatch(objService, intExEn, l);
                    }
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.AMONOrderLeg2Cat)
                {
                    // After-market leg 2 category, tested and settled with the square-off
                    // quantities and the same profit rules as a square-off fill.
                    if ((get_LoginDetailMessage.Status - get_LoginDetailMessage.PrevStatus == get_LoginDetailMessage.BlockedQty) && (objService.SqOffLeg1Qty == objService.SqOffLeg1ExecQty) && (objService.SqOffLeg2Qty == objService.SqOffLeg2ExecQty))
                    {
                        if (objfull2LPairOrder.BuySell1 == 1)
                        {
                            if ((dic2LegStgys[l].Exchange1.Contains("FO")) || (dic2LegStgys[l].Exchange1.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg1ExecPrice - paramExist.AvgExecPrice1)) * objService.SqOffLeg1ExecQty * dic2LegStgys[l].Multipier1);
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg1ExecPrice - paramExist.AvgExecPrice1)) * objService.SqOffLeg1ExecQty);
                        }
                        else
                        {
                            if ((dic2LegStgys[l].Exchange1.Contains("FO")) || (dic2LegStgys[l].Exchange1.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice1 - objService.SqOffLeg1ExecPrice)) * objService.SqOffLeg1ExecQty * dic2LegStgys[l].Multipier1);
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice1 - objService.SqOffLeg1ExecPrice)) * objService.SqOffLeg1ExecQty);
                        }

                        if (objfull2LPairOrder.BuySell2 == 1)
                        {
                            if ((dic2LegStgys[l].Exchange2.Contains("FO")) || (dic2LegStgys[l].Exchange2.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg2ExecPrice - paramExist.AvgExecPrice2) * objService.SqOffLeg2ExecQty * dic2LegStgys[l].Multipier2));
                            else
                                paramExist.FinalPL = paramExist.FinalPL + (((objService.SqOffLeg2ExecPrice - paramExist.AvgExecPrice2) * objService.SqOffLeg2ExecQty));

                        }
                        else
                        {
                            if ((dic2LegStgys[l].Exchange2.Contains("FO")) || (dic2LegStgys[l].Exchange2.Contains("CD")))
                                paramExist.FinalPL = paramExist.FinalPL + (((paramExist.AvgExecPrice2 - objService.SqOffLeg2ExecPrice) * objService.SqOffLeg2ExecQty * dic2LegStgys[l].Multipier2));
                            else
                                paramExist.FinalPL = paramExist.FinalPL + ((paramExist.AvgExecPrice2 - objService.SqOffLeg2ExecPrice) * objService.SqOffLeg2ExecQty);

                        }



                        paramExist.ExistingQty1 = paramExist.ExistingQty1 - objService.SqOffLeg1ExecQty;
                        paramExist.ExistingQty2 = paramExist.ExistingQty2 - objService.SqOffLeg2ExecQty;

                        paramExist.BlockedQtySqOf1 = paramExist.BlockedQtySqOf1 - objService.SqOffLeg1ExecQty;
                        paramExist.BlockedQtySqOf2 = paramExist.BlockedQtySqOf2 - objService.SqOffLeg2ExecQty;

                        Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                        objOrder2L.Leg1ExecPrice = objService.NewLeg1ExecPrice;
                        objOrder2L.Leg2ExecPrice = objService.NewLeg2ExecPrice;
                        objOrder2L.Leg1ExecQty = objService.NewLeg1ExecQty;
                        objOrder2L.Leg2ExecQty = objService.NewLeg2ExecQty;
                        objOrder2L.NewLeg1Message1 = "Processing Order Response";
                        // This category also sets the square-off message on the pair order, in
                        // addition to the entry message.
                        objOrder2L.SqOfLeg1Message1 = "Processing Order Response";

                        dicHitCEEStatusSqOff[paramExist.C_ID] = 0;

                        FStgyProcessNormalOrderResponse(objOrder2L, l);
                    }
                    FStgyDhanjiOrderDetailsCalculation(paramExist);
                    pnLCalcForPairwiseOrder(objService, l);
                    // Same strictly-partial test as the entry case, using the square-off leg 1
                    // quantities.
                    double dnExecPerc = ((double)objService.SqOffLeg1ExecQty / objService.SqOffLeg1Qty) * 100;
                    if (dnExecPerc < 100 && dnExecPerc > 0)
                    {
                        clsAmoSqOfOrderMatch(objService, intExEn, l);
                    }
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.EntryRejected)
                {
                    // Entry rejection marks the pair order with the "3002-ERR1" message and
                    // records the requested leg 1 quantity. Held quantities and averages are not
                    // touched.
                    Order2Leg objOrder2LRejected = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                    objOrder2LRejected.NewLeg1Message1 = "3002-ERR1";
                    objOrder2LRejected.NewLeg1Qty = objService.NewLeg1Qty;

                    // Releases only the unfilled remainder. Requested 10 with 4 executed reduces
                    // BlockedQtyNew1 by 6, leaving the 4 already filled still counted as blocked.
                    paramExist.BlockedQtyNew1 = paramExist.BlockedQtyNew1 - (objService.NewLeg1Qty - objService.NewLeg1ExecQty);
                    paramExist.BlockedQtyNew2 = paramExist.BlockedQtyNew2 - (objService.NewLeg2Qty - objService.NewLeg2ExecQty);

                    // Clears the entry status so the slot is no longer marked as pending.
                    dicHitCEEStatusNew[paramExist.C_ID] = 0;
                }
                else if (get_LoginDetailMessage.Order_Cat == (int)Order1LegXMLEnums.ExitRejected)
                {
                    // Exit rejection, mirroring the entry rejection with the square-off message,
                    // quantities and status dictionary.
                    Order2Leg objOrder2LRejected = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[(int)get_LoginDetailMessage.User_Ref_Id]];
                    objOrder2LRejected.SqOfLeg1Message1 = "3002-ERR1";
                    objOrder2LRejected.NewLeg1Qty = objService.SqOffLeg1Qty;

                    // Releases the unfilled square-off remainder for both legs. Requested 8 with 3
                    // executed reduces BlockedQtySqOf1 by 5.
                    paramExist.BlockedQtySqOf1 = paramExist.BlockedQtySqOf1 - (objService.SqOffLeg1Qty - objService.SqOffLeg1ExecQty);
                    paramExist.BlockedQtySqOf2 = paramExist.BlockedQtySqOf2 - (objService.SqOffLeg2Qty - objService.SqOffLeg2ExecQty);

                    dicHitCEEStatusSqOff[paramExist.C_ID] = 0;
                }

            }
            catch (Exception ex)
            {
                // Every failure in the lookups or branches above ends here and is only logged; no
                // exception reaches the caller.
                LCM.CurrentUserLog.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        

        /// <summary>
        /// Builds a single-leg entry order from the pair order recorded under the tracker's
        /// User_Ref_Id, using the tracker's NewLeg2 quantity and price moved by dnMaxPerStgy. It
        /// registers the new order in the lookup dictionaries, marks the slot's entry status as 4
        /// and submits it through objProcess.ProcessNormalOrder.
        /// </summary>
        private void clsAddLeg1NewOrderMatch(PairHitTracker get_LoginDetailMessage, int intExEn, long l)
        {
            try
            {
                // Account, trader, client and period fields are copied from the pair order, so the
                // new leg goes out under the same account as the pair.
                Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[get_LoginDetailMessage.User_Ref_Id];
                Order1Leg objOrder1L = new Order1Leg();

                objOrder1L.Cus_Name = master_CUST_NAME;
                objOrder1L.CustomerID = objOrder2L.CustomerID;
                objOrder1L.AccNumber = objOrder2L.AccNumber;
                objOrder1L.ExchTraderID = objOrder2L.ExchTraderID;
                objOrder1L.UCC = objOrder2L.UCC;
                objOrder1L.CTCLID = objOrder2L.CTCLID;
                objOrder1L.ClientCode = objOrder2L.ClientCode;
                objOrder1L.PeriodCode = objOrder2L.PeriodCode;
                // Any BuySell value other than 1 is mapped to 2, so New_BuySell is always 1 or 2
                // and exactly one of the price adjustments below applies.
                objOrder1L.New_BuySell = (objOrder2L.BuySell == 1 ? 1 : 2);
                objOrder1L.Exch = 1;
                objOrder1L.New_Quantity = get_LoginDetailMessage.NewLeg2Qty;
                // The cast to float happens before the division, and the stored price is divided
                // by 100. A stored 10050 becomes 100.5.
                objOrder1L.New_Price = (float)get_LoginDetailMessage.NewLeg2Price / 100;
                objOrder1L.IsSqOff = false;
                objOrder1L.SqOff_Qty = 0;
                objOrder1L.Message = "A02";

                objOrder1L.Order_Cat = (int)Order1LegXMLEnums.NEOrder_Cat;

                // A buy moves the limit up and a sell moves it down by dnMaxPerStgy. With 100.5
                // and dnMaxPerStgy 0.5, a buy goes out at 101.0 and a sell at 100.0.
                if (objOrder1L.New_BuySell == 1)
                    objOrder1L.New_Price = (float)(objOrder1L.New_Price + get_LoginDetailMessage.dnMaxPerStgy);
                else if (objOrder1L.New_BuySell == 2)
                    objOrder1L.New_Price = (float)(objOrder1L.New_Price - get_LoginDetailMessage.dnMaxPerStgy);
                // Writes the adjusted price back onto the tracker, replacing the value read above.
                get_LoginDetailMessage.NewLeg2Price = objOrder1L.New_Price;

                // These two additions are guarded, so a key that is already registered is kept
                // unchanged.
                if (!dicUserIDvs2LStgyId.ContainsKey(objOrder2L.User_Ref_Id))
                    dicUserIDvs2LStgyId.Add(objOrder2L.User_Ref_Id, l);
                if (!dicUserIdvsCEnExId.ContainsKey(objOrder1L.User_Ref_Id))
                    dicUserIdvsCEnExId.Add(objOrder1L.User_Ref_Id, intExEn);

                // These Add calls are unguarded. If the new order's User_Ref_Id is already a key,
                // Add throws ArgumentException, the catch logs it and the order is not submitted.
                // The entries must exist before the response arrives, because
                // GetLoginDetailForUpdate reads them directly.
                dicSheruID1LvsUserID2LHit.Add(objOrder1L.User_Ref_Id, objOrder2L.User_Ref_Id);
                dicUserIDvs2LStgyId.Add(objOrder1L.User_Ref_Id, l);

                // Creates the strategy's single-leg order master on first use; later orders are
                // added to the existing master's dictionary.
                if (dicStgyID1LOrderDetails.ContainsKey(l))
                {
                    dicStgyID1LOrderDetails[l].dicOrder1LStgywise.Add(objOrder1L.User_Ref_Id, objOrder1L);
                }
                else
                {
                    OrderMaster1L objOrder1LMaster = new OrderMaster1L();
                    objOrder1LMaster.dicOrder1LStgywise.Add(objOrder1L.User_Ref_Id, objOrder1L);
                    dicStgyID1LOrderDetails.Add(l, objOrder1LMaster);
                }
                LCM.CurrentUserLog.LogInfo("SrvID : " + l + " Send for Leg2 NEOrder");
                updatelogin(objOrder1L, l);
                // Status 4 is set before submission, so the slot already shows as pending while
                // ProcessNormalOrder runs. GetLoginDetailForUpdate resets it to 0 on completion or
                // rejection.
                dicHitCEEStatusNew[dic2LegCustomEntr[l].objCustomPairs[intExEn].C_ID] = 4;
                // Submission is the last step, so it only happens when every registration above
                // succeeded.
                objProcess.ProcessNormalOrder(objOrder1L);
            }
            catch (Exception ex)
            {
                LCM.CurrentUserLog.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Mirrors clsAddLeg1NewOrderMatch for square-off. The pair order is found by
        /// SqOfUser_Ref_Id, the quantity and price come from the SqOffLeg2 fields, Order_Cat is set
        /// to the leg 1 square-off category, and the pending status is written to the square-off
        /// status dictionary.
        /// </summary>
        private void clsAddLeg2SqOfOrderMatch(PairHitTracker get_LoginDetailMessage, int intExEn, long l)
        {
            try
            {
                Order2Leg objOrder2L = dicStgyID2LOrderDetails[l].dicOrder2LStgywise[get_LoginDetailMessage.SqOfUser_Ref_Id];
                Order1Leg objOrder1L = new Order1Leg();

                objOrder1L.Cus_Name = master_CUST_NAME;
                objOrder1L.CustomerID = objOrder2L.CustomerID;
                objOrder1L.AccNumber = objOrder2L.AccNumber;
                objOrder1L.ExchTraderID = objOrder2L.ExchTraderID;
                objOrder1L.UCC = objOrder2L.UCC;
                objOrder1L.CTCLID = objOrder2L.CTCLID;
                objOrder1L.ClientCode = objOrder2L.ClientCode;
                objOrder1L.PeriodCode = objOrder2L.PeriodCode;
                objOrder1L.New_BuySell = (objOrder2L.BuySell == 1 ? 1 : 2);
                objOrder1L.Exch = 1;
                objOrder1L.New_Quantity = get_LoginDetailMessage.SqOffLeg2Qty;
                // Same scaling as the entry path: a stored 9800 becomes 98.0, then a sell with
                // dnMaxPerStgy 0.5 goes out at 97.5.
                objOrder1L.New_Price = (float)get_LoginDetailMessage.SqOffLeg2Price / 100;
                objOrder1L.IsSqOff = false;
                objOrder1L.SqOff_Qty = 0;
                objOrder1L.Message = "A02";

                objOrder1L.Order_Cat = (int)Order1LegXMLEnums.SqOFFOrderLeg1Cat;

                if (objOrder1L.New_BuySell == 1)
                    objOrder1L.New_Price = (float)(objOrder1L.New_Price + get_LoginDetailMessage.dnMaxPerStgy);
                else if (objOrder1L.New_BuySell == 2)
                    objOrder1L.New_Price = (float)(objOrder1L.New_Price - get_LoginDetailMessage.dnMaxPerStgy);
                // The adjusted price replaces the tracker's SqOffLeg2Price.
                get_LoginDetailMessage.SqOffLeg2Price = objOrder1L.New_Price;

                if (!dicUserIDvs2LStgyId.ContainsKey(objOrder2L.User_Ref_Id))
                    dicUserIDvs2LStgyId.Add(objOrder2L.User_Ref_Id, l);
                if (!dicUserIdvsCEnExId.ContainsKey(objOrder1L.User_Ref_Id))
                    dicUserIdvsCEnExId.Add(objOrder1L.User_Ref_Id, intExEn);

                // The same unguarded Add calls as the entry path. A repeated User_Ref_Id throws,
                // is logged, and stops the order from being submitted.
                dicSheruID1LvsUserID2LHit.Add(objOrder1L.User_Ref_Id, objOrder2L.User_Ref_Id);
                dicUserIDvs2LStgyId.Add(objOrder1L.User_Ref_Id, l);

                if (dicStgyID1LOrderDetails.ContainsKey(l))
                {
                    dicStgyID1LOrderDetails[l].dicOrder1LStgywise.Add(objOrder1L.User_Ref_Id, objOrder1L);
                }
                else
                {
                    OrderMaster1L objOrder1LMaster = new OrderMaster1L();
                    objOrder1LMaster.dicOrder1LStgywise.Add(objOrder1L.User_Ref_Id, objOrder1L);
                    dicStgyID1LOrderDetails.Add(l, objOrder1LMaster);
                }
                LCM.CurrentUserLog.LogInfo("SrvID : " + l + " Send for Leg2 SqOffOrder");
                updatelogin(objOrder1L, l);
                // Marks the slot's square-off status as 4 before submission;
                // GetLoginDetailForUpdate resets it to 0 on completion or exit rejection.
                dicHitCEEStatusSqOff[dic2LegCustomEntr[l].objCustomPairs[intExEn].C_ID] = 4;
                objProcess.ProcessNormalOrder(objOrder1L);
            }
            catch (Exception ex)
            {
                LCM.CurrentUserLog.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        private void FStgyDhanjiOrderDetailsCalculation(CustomPairParameters e)
        {
            try
            {
            }
            catch (Exception ex)
            {
                LCM.CurrentUserLog.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
    }
}
