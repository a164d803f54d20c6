/*
 * Handles one order update for a two-leg pair strategy. It resolves the strategy, the pair entry
 * and the hit tracker from the update's iUSBNum32, forwards the update through SendOrder1Process,
 * then acts on iOrdStatus. Statuses 21 to 24 track the fills of a new position's first and second
 * legs, 25 to 28 do the same for the square-off legs, and 29 and 30 re-check first-leg fills of
 * the new and square-off rounds. Each fill is folded into a quantity-weighted average price on the
 * PairHitTracker, which is the state carried between updates. A partly filled first leg is
 * re-priced and sent again, and once both legs of a round are fully filled the hit's existing,
 * blocked and profit figures are settled and the record is written through UpdateToConnection.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Resources;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {

        /// <summary>
        /// Order of work: six dictionary lookups keyed from the update, one unconditional forward
        /// of the update, then one status branch. Odd and even statuses in each group share logic,
        /// so a change to one branch usually has to be made to its partner as well.
        /// </summary>
        private void ProcessOrderTrack(Order1Leg myOrder1Lq)
        {
            // Any exception from a lookup or from the called processes goes to the catch below.
            // Tracker and hit fields already changed before the throw stay changed, because
            // nothing is rolled back.
            try
            {
                // iUSBNum32 is the key for two maps: it gives SheruId, which leads to the strategy
                // id, and it gives C_ID directly. A missing key in either chain stops the whole
                // update.
                int SheruId = dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32];
                long stgyid = dicUserIDvs2LStgyId[SheruId];
                int C_ID = dicUserIdvsCEnExId[myOrder1Lq.iUSBNum32];
                // myOrder2L supplies the entry directions BuySell1 and BuySell2 that the
                // square-off profit branches read. myPair holds the per-C_ID parameter entries.
                PairOrder myOrder2L = dic2LegStgys[stgyid];
                CustomPairs myPair = dic2LegCustomEntr[stgyid];
                // FirstOrDefault gives null when no entry has this C_ID. The branches below then
                // throw on their first use of myHit, and that exception is only logged.
                CustomPairParameters myHit = myPair.objCustomPairs.Where(p => p.C_ID == C_ID).FirstOrDefault();
                // The tracker is looked up by C_ID, not by strategy, so each hit keeps its own
                // running quantities, averages and in-process flags across calls.
                PairHitTracker PairTracker = dicCEEIdvsPairHitTracker[C_ID];
                _log.Write($"3. AERequestUpdate : Hit Changes 2 Leg Stgy Id Received  ... {stgyid} ");
                // The update is forwarded before any branch runs, so every status is passed on,
                // including ones that no branch below handles.
                SendOrder1Process(this, myOrder1Lq, stgyid);
                // Status 21: a fill on the new first leg. Status 22 below runs the same steps,
                // except that it sets status 4 after starting the second leg rather than before.
                if (myOrder1Lq.iOrdStatus == 21)
                {
                    // Folds this update into the running average price of the new first leg. The
                    // incoming price is weighted by the quantity added since the last update.
                    // Example: tracker at 100.00 for 10, update at 102.00 with iCumQty 20, gives
                    // (1000 + 1020) / 20 = 101.00.
                    PairTracker.NewLeg1ExecPrice = ((PairTracker.NewLeg1ExecPrice * PairTracker.NewLeg1ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.NewLeg1ExecQty))) / myOrder1Lq.iCumQty;
                    // The quantity is stored only after the average, because the average weights
                    // the old price by the old NewLeg1ExecQty.
                    PairTracker.NewLeg1ExecQty = myOrder1Lq.iCumQty;
                    dicHitCEEStatusNew.Update(C_ID, 4);
                    double myFinalPercetage = (double)PairTracker.NewLeg1ExecQty / PairTracker.NewLeg1Qty * 100;
                    // The flag makes NewLeg2Process start only on the first fill of the new first
                    // leg. Later fills skip it because the flag is never cleared here.
                    if (!PairTracker.isNewLeg2inProcess)
                    {
                        PairTracker.isNewLeg2inProcess = true;
                        NewLeg2Process(PairTracker, C_ID, stgyid);
                    }

                    // These run after the tracker has been updated, so they see the new executed
                    // quantity and price.
                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                    // Re-pricing happens only for a partial fill. A fully filled leg (100) or a
                    // zero fill is left alone.
                    if (myFinalPercetage < 100 && myFinalPercetage > 0)
                    {
                        Order2Leg myOrder2Lq;
                        int User_Ref_Id = PairTracker.User_Ref_Id;
                        // The second-leg order at the tracker's User_Ref_Id supplies the token and
                        // side used to pick the new price.
                        myOrder2Lq = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[User_Ref_Id];
                        // Only exchange IDs "100" and "2400" get a depth-based price. Any other ID
                        // falls to the zero price in the else branch.
                        if (myOrder2Lq.Exchange_ID == "100" || myOrder2Lq.Exchange_ID == "2400")
                        {
                            // A buy goes one tick above the best buy price, and a sell one tick
                            // below the best sell price. The tick is added in units of price times
                            // 100. For example, a best buy of 250.50 with a tick of 5 gives (25050
                            // + 5) / 100 = 250.55.
                            if (myOrder2Lq.iBuySell == 1)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestBuyPrice1 * 100) + (GetTickSize(PairTracker))) / 100;
                            else if (myOrder2Lq.iBuySell == 2)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestSellPrice1 * 100) - (GetTickSize(PairTracker))) / 100;
                        }
                        else
                        {
                            // For other exchanges the price is 0, and that 0 is carried unchanged
                            // into the re-sent first-leg order.
                            myOrder2Lq.dPrice = 0.00f;
                        }
                        PairTracker.NewLeg1Price = myOrder2Lq.dPrice * 100;
                        // The first-leg order is found through the tracker's NewLeg1SheruId,
                        // mapped by objProcess to a user id, within this strategy's one-leg
                        // orders.
                        Order1Leg myOrder1 = dicStgyID1LOrderDetails[stgyid].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[PairTracker.NewLeg1SheruId]];
                        // Only the unfilled rest is re-sent. For example, NewLeg1Qty 100 with 30
                        // executed sends 70.
                        myOrder1.iQty = PairTracker.NewLeg1Qty - PairTracker.NewLeg1ExecQty;
                        myOrder1.dPrice = ((float)PairTracker.NewLeg1Price) / 100;
                        // Action id 29 is the same number as the status handled by the retry
                        // branch further down.
                        myOrder1.iActionID = 29;
                        // ContainsKey decides between Update and Add, so this works whether or not
                        // the hit already has an entry. Either way the new round's status becomes
                        // 3.
                        if (dicHitCEEStatusNew.ContainsKey(myHit.C_ID))
                        {
                            dicHitCEEStatusNew.Update(myHit.C_ID, 3);
                        }
                        else
                        {
                            dicHitCEEStatusNew.Add(myHit.C_ID, 3);
                        }
                        _log.Write($"(21)4. AERequestUpdate : Hit Changes 2 Leg Stgy Id Received  ... {stgyid} ");
                        // The tracker is pushed again after the new price is stored, before the
                        // order goes out.
                        UpdateHitTracker(PairTracker, stgyid);
                        // The amended first-leg order goes through the same send path as the
                        // incoming update, and is then also passed to SendRevMoveToGroup.
                        SendOrder1Process(this, myOrder1, stgyid);
                        objProcess.SendRevMoveToGroup(myOrder1);
                    }
                }
                else if (myOrder1Lq.iOrdStatus == 22)
                {
                    PairTracker.NewLeg1ExecPrice = ((PairTracker.NewLeg1ExecPrice * PairTracker.NewLeg1ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.NewLeg1ExecQty))) / myOrder1Lq.iCumQty;
                    PairTracker.NewLeg1ExecQty = myOrder1Lq.iCumQty;
                    double myFinalPercetage = (double)PairTracker.NewLeg1ExecQty / PairTracker.NewLeg1Qty * 100;
                    if (!PairTracker.isNewLeg2inProcess)
                    {
                        PairTracker.isNewLeg2inProcess = true;
                        NewLeg2Process(PairTracker, C_ID, stgyid);
                    }
                    // Unlike status 21, status 4 is set here after NewLeg2Process has been
                    // started.
                    dicHitCEEStatusNew.Update(C_ID, 4);
                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                    // From here on the re-pricing and re-send steps match the status 21 branch.
                    if (myFinalPercetage < 100 && myFinalPercetage > 0)
                    {
                        Order2Leg myOrder2Lq;
                        int User_Ref_Id = PairTracker.User_Ref_Id;
                        myOrder2Lq = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[User_Ref_Id];

                        // The same exchange check and book side as status 21: a buy takes the best
                        // buy plus a tick, and a sell takes the best sell minus a tick.
                        if (myOrder2Lq.Exchange_ID == "100" || myOrder2Lq.Exchange_ID == "2400")
                        {
                            if (myOrder2Lq.iBuySell == 1)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestBuyPrice1 * 100) + (GetTickSize(PairTracker))) / 100;
                            else if (myOrder2Lq.iBuySell == 2)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestSellPrice1 * 100) - (GetTickSize(PairTracker))) / 100;
                        }
                        else
                        {
                            myOrder2Lq.dPrice = 0.00f;
                        }
                        PairTracker.NewLeg1Price = myOrder2Lq.dPrice * 100;
                        Order1Leg myOrder1 = dicStgyID1LOrderDetails[stgyid].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[PairTracker.NewLeg1SheruId]];
                        myOrder1.iQty = PairTracker.NewLeg1Qty - PairTracker.NewLeg1ExecQty;
                        myOrder1.dPrice = ((float)PairTracker.NewLeg1Price) / 100;
                        myOrder1.iActionID = 29;
                        if (dicHitCEEStatusNew.ContainsKey(myHit.C_ID))
                        {
                            dicHitCEEStatusNew.Update(myHit.C_ID, 3);
                        }
                        else
                        {
                            dicHitCEEStatusNew.Add(myHit.C_ID, 3);
                        }
                        _log.Write($"(22)4. AERequestUpdate : Hit Changes 2 Leg Stgy Id Received  ... {stgyid} ");
                        UpdateHitTracker(PairTracker, stgyid);
                        SendOrder1Process(this, myOrder1, stgyid);
                        objProcess.SendRevMoveToGroup(myOrder1);
                    }
                }
                else if (myOrder1Lq.iOrdStatus == 23)
                {
                    // Running average of the new second leg's execution price, using the same
                    // weighting as the first leg.
                    PairTracker.NewLeg2ExecPrice = ((PairTracker.NewLeg2ExecPrice * PairTracker.NewLeg2ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.NewLeg2ExecQty))) / myOrder1Lq.iCumQty;
                    // The new second leg adds to NewLeg2ExecQty. The first-leg figures are not
                    // changed in this branch.
                    PairTracker.NewLeg2ExecQty = myOrder1Lq.iCumQty;
                    // The round settles only when both new legs have executed their full quantity.
                    // A second-leg fill that arrives before the first leg is complete only updates
                    // the tracker.
                    if (PairTracker.NewLeg1Qty == PairTracker.NewLeg1ExecQty && PairTracker.NewLeg2Qty == PairTracker.NewLeg2ExecQty)
                    {
                        // update pnl
                        myHit.AvgExecPrice1 = ((myHit.AvgExecPrice1 * myHit.ExistingQty1) + (PairTracker.NewLeg1ExecQty * PairTracker.NewLeg1ExecPrice)) / (PairTracker.NewLeg1ExecQty + myHit.ExistingQty1);
                        // Each leg's average over the whole position is weighted by the existing
                        // quantity and the new executed quantity. For example, 10 existing at 100
                        // plus 10 new at 110 gives (1000 + 1100) / 20 = 105.
                        myHit.AvgExecPrice2 = ((myHit.AvgExecPrice2 * myHit.ExistingQty2) + (PairTracker.NewLeg2ExecQty * PairTracker.NewLeg2ExecPrice)) / (PairTracker.NewLeg2ExecQty + myHit.ExistingQty2);
                        // Existing quantities grow only after both averages are computed, because
                        // the averages need the old ExistingQty values.
                        myHit.ExistingQty1 = myHit.ExistingQty1 + PairTracker.NewLeg1ExecQty;
                        myHit.ExistingQty2 = myHit.ExistingQty2 + PairTracker.NewLeg2ExecQty;

                        // The executed new quantities are taken off the hit's blocked new
                        // quantities, which releases what was reserved for this round.
                        myHit.BlockedQtyNew1 = myHit.BlockedQtyNew1 - PairTracker.NewLeg1ExecQty;
                        myHit.BlockedQtyNew2 = myHit.BlockedQtyNew2 - PairTracker.NewLeg2ExecQty;

                        // update status and transaction table
                        Order2Leg myOrder2 = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32]];
                        // The record's fields carry the round's values: dOrg_Price and
                        // dOpTransactionCost hold the two executed prices, and iQty and
                        // iDisclosedQty hold the two executed quantities. The lookup key is the
                        // same SheruId found at the top.
                        myOrder2.dOrg_Price = PairTracker.NewLeg1ExecPrice;
                        myOrder2.dOpTransactionCost = PairTracker.NewLeg2ExecPrice;
                        myOrder2.iQty = PairTracker.NewLeg1ExecQty;
                        myOrder2.iDisclosedQty = PairTracker.NewLeg2ExecQty;
                        // The completed new round is written with the Hit command type.
                        myOrder2.UpdateToConnection(MyCommandType.Hit);
                        // Status 0 on the new-round map marks the round as settled for this hit.
                        dicHitCEEStatusNew.Update(myHit.C_ID, 0);
                        UpdateBlockedQty(this, myOrder2, stgyid);
                    }
                    // These run on every status 23 update, whether or not the round settled.
                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                }
                else if (myOrder1Lq.iOrdStatus == 24)
                {
                    // Status 24 repeats status 23. When the round settles it also resets the
                    // strategy status and may hedge.
                    PairTracker.NewLeg2ExecPrice = ((PairTracker.NewLeg2ExecPrice * PairTracker.NewLeg2ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.NewLeg2ExecQty))) / myOrder1Lq.iCumQty;
                    PairTracker.NewLeg2ExecQty = myOrder1Lq.iCumQty;
                    if (PairTracker.NewLeg1Qty == PairTracker.NewLeg1ExecQty && PairTracker.NewLeg2Qty == PairTracker.NewLeg2ExecQty)
                    {
                        // update pnl
                        myHit.AvgExecPrice1 = ((myHit.AvgExecPrice1 * myHit.ExistingQty1) + (PairTracker.NewLeg1ExecQty * PairTracker.NewLeg1ExecPrice)) / (PairTracker.NewLeg1ExecQty + myHit.ExistingQty1);
                        myHit.AvgExecPrice2 = ((myHit.AvgExecPrice2 * myHit.ExistingQty2) + (PairTracker.NewLeg2ExecQty * PairTracker.NewLeg2ExecPrice)) / (PairTracker.NewLeg2ExecQty + myHit.ExistingQty2);
                        myHit.ExistingQty1 = myHit.ExistingQty1 + PairTracker.NewLeg1ExecQty;
                        myHit.ExistingQty2 = myHit.ExistingQty2 + PairTracker.NewLeg2ExecQty;

                        myHit.BlockedQtyNew1 = myHit.BlockedQtyNew1 - PairTracker.NewLeg1ExecQty;
                        myHit.BlockedQtyNew2 = myHit.BlockedQtyNew2 - PairTracker.NewLeg2ExecQty;


                        // update status and transaction table
                        Order2Leg myOrder2 = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32]];
                        myOrder2.dOrg_Price = PairTracker.NewLeg1ExecPrice;
                        myOrder2.dOpTransactionCost = PairTracker.NewLeg2ExecPrice;
                        myOrder2.iQty = PairTracker.NewLeg1ExecQty;
                        myOrder2.iDisclosedQty = PairTracker.NewLeg2ExecQty;
                        myOrder2.UpdateToConnection(MyCommandType.Hit);

                        dicHitCEEStatusNew.Update(myHit.C_ID, 0);
                        // Only this branch resets StgyStatus to 0. Statuses 23 and 29 settle the
                        // round without doing so.
                        dic2LegStgys[stgyid].StgyStatus = 0;
                        UpdateBlockedQty(this, myOrder2, stgyid);
                        // Hedging runs after the blocked quantities are updated, and only if the
                        // strategy allows it.
                        if (dic2LegStgys[stgyid].isHedgeAllowed)
                            HedgeProcess(myHit);

                    }

                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                }
                else if (myOrder1Lq.iOrdStatus == 25)
                {
                    // Status 25: a fill on the square-off first leg. It has its own executed price
                    // and quantity on the tracker, separate from the new round's.
                    PairTracker.SqOffLeg1ExecPrice = ((PairTracker.SqOffLeg1ExecPrice * PairTracker.SqOffLeg1ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.SqOffLeg1ExecQty))) / myOrder1Lq.iCumQty;
                    PairTracker.SqOffLeg1ExecQty = myOrder1Lq.iCumQty;
                    // The same percentage rule as the new round, with the same NaN or infinity
                    // outcome when SqOffLeg1Qty is 0.
                    double myFinalPercetage = (double)PairTracker.SqOffLeg1ExecQty / PairTracker.SqOffLeg1Qty * 100;
                    // A separate flag from the new round, so SqOfLeg2Process starts once for each
                    // square-off round.
                    if (!PairTracker.isSqOffLeg2inProcess)
                    {
                        PairTracker.isSqOffLeg2inProcess = true;
                        SqOfLeg2Process(PairTracker, C_ID, stgyid);
                    }
                    // Square-off status is kept in its own map, dicHitCEEStatusSqOff, not in the
                    // new-round map.
                    dicHitCEEStatusSqOff.Update(C_ID, 4);
                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                    if (myFinalPercetage < 100 && myFinalPercetage > 0)
                    {
                        Order2Leg myOrder2Lq;
                        // The reference order for re-pricing comes from SqOfUser_Ref_Id, not from
                        // the new round's User_Ref_Id.
                        int User_Ref_Id = PairTracker.SqOfUser_Ref_Id;
                        myOrder2Lq = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[User_Ref_Id];

                        // The book sides are reversed from the new round: a buy goes one tick
                        // above the best sell, and a sell goes one tick below the best buy.
                        if (myOrder2Lq.Exchange_ID == "100" || myOrder2Lq.Exchange_ID == "2400")
                        {
                            if (myOrder2Lq.iBuySell == 1)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestSellPrice1 * 100) + (GetTickSize(PairTracker))) / 100;
                            else if (myOrder2Lq.iBuySell == 2)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestBuyPrice1 * 100) - (GetTickSize(PairTracker))) / 100;
                        }
                        else
                        {
                            // For other exchanges the re-sent square-off order carries a price of
                            // 0.
                            myOrder2Lq.dPrice = 0.00f;
                        }

                        PairTracker.SqOffLeg1Price = myOrder2Lq.dPrice * 100;
                        // The square-off first-leg order is found through SqOffLeg1SheruId.
                        Order1Leg myOrder1 = dicStgyID1LOrderDetails[stgyid].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[PairTracker.SqOffLeg1SheruId]];
                        myOrder1.iQty = PairTracker.SqOffLeg1Qty - PairTracker.SqOffLeg1ExecQty;
                        myOrder1.dPrice = ((float)PairTracker.SqOffLeg1Price) / 100;
                        // Action id 30 is the same number as the square-off retry status handled
                        // further down.
                        myOrder1.iActionID = 30;
                        if (dicHitCEEStatusSqOff.ContainsKey(myHit.C_ID))
                        {
                            dicHitCEEStatusSqOff.Update(myHit.C_ID, 3);
                        }
                        else
                        {
                            dicHitCEEStatusSqOff.Add(myHit.C_ID, 3);
                        }
                        // In this branch SetTradabality runs a second time, after the status is
                        // set to 3.
                        SetTradabality(myHit);
                        _log.Write($"((25)4. AERequestUpdate : Hit Changes 2 Leg Stgy ID Received  ... {stgyid} ");
                        UpdateHitTracker(PairTracker, stgyid);
                        // The amended square-off order goes through the same send path and then to
                        // SendRevMoveToGroup.
                        SendOrder1Process(this, myOrder1, stgyid);
                        objProcess.SendRevMoveToGroup(myOrder1);
                    }
                }
                else if (myOrder1Lq.iOrdStatus == 26)
                {
                    // Status 26 repeats status 25 step for step.
                    PairTracker.SqOffLeg1ExecPrice = ((PairTracker.SqOffLeg1ExecPrice * PairTracker.SqOffLeg1ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.SqOffLeg1ExecQty))) / myOrder1Lq.iCumQty;
                    PairTracker.SqOffLeg1ExecQty = myOrder1Lq.iCumQty;
                    double myFinalPercetage = (double)PairTracker.SqOffLeg1ExecQty / PairTracker.SqOffLeg1Qty * 100;
                    if (!PairTracker.isSqOffLeg2inProcess)
                    {
                        PairTracker.isSqOffLeg2inProcess = true;
                        // Starts the square-off second leg only on the first fill, as in status
                        // 25.
                        SqOfLeg2Process(PairTracker, C_ID, stgyid);
                    }
                    dicHitCEEStatusSqOff.Update(C_ID, 4);

                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                    if (myFinalPercetage < 100 && myFinalPercetage > 0)
                    {
                        Order2Leg myOrder2Lq;
                        int User_Ref_Id = PairTracker.SqOfUser_Ref_Id;
                        myOrder2Lq = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[User_Ref_Id];

                        if (myOrder2Lq.Exchange_ID == "100" || myOrder2Lq.Exchange_ID == "2400")
                        {
                            if (myOrder2Lq.iBuySell == 1)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestSellPrice1 * 100) + (GetTickSize(PairTracker))) / 100;
                            else if (myOrder2Lq.iBuySell == 2)
                                myOrder2Lq.dPrice = (float)((dicTokenVsDepth[myOrder2Lq.iToken].BestBuyPrice1 * 100) - (GetTickSize(PairTracker))) / 100;
                        }
                        else
                        {
                            myOrder2Lq.dPrice = 0.00f;
                        }

                        PairTracker.SqOffLeg1Price = myOrder2Lq.dPrice * 100;
                        Order1Leg myOrder1 = dicStgyID1LOrderDetails[stgyid].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[PairTracker.SqOffLeg1SheruId]];
                        myOrder1.iQty = PairTracker.SqOffLeg1Qty - PairTracker.SqOffLeg1ExecQty;
                        myOrder1.dPrice = ((float)PairTracker.SqOffLeg1Price) / 100;
                        myOrder1.iActionID = 30;
                        if (dicHitCEEStatusSqOff.ContainsKey(myHit.C_ID))
                        {
                            dicHitCEEStatusSqOff.Update(myHit.C_ID, 3);
                        }
                        else
                        {
                            dicHitCEEStatusSqOff.Add(myHit.C_ID, 3);
                        }

                        SetTradabality(myHit);
                        _log.Write($"(26)4. AERequestUpdate : Hit Changes 2 Leg Stgy Id Received  ... {stgyid} ");
                        UpdateHitTracker(PairTracker, stgyid);
                        SendOrder1Process(this, myOrder1, stgyid);
                        objProcess.SendRevMoveToGroup(myOrder1);
                    }
                }
                else if (myOrder1Lq.iOrdStatus == 27)
                {
                    // Status 27: a fill on the square-off second leg.
                    PairTracker.SqOffLeg2ExecPrice = ((PairTracker.SqOffLeg2ExecPrice * PairTracker.SqOffLeg2ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.SqOffLeg2ExecQty))) / myOrder1Lq.iCumQty;
                    PairTracker.SqOffLeg2ExecQty = myOrder1Lq.iCumQty;
                    // Profit is booked only when both square-off legs are fully executed.
                    if (PairTracker.SqOffLeg1Qty == PairTracker.SqOffLeg1ExecQty && PairTracker.SqOffLeg2Qty == PairTracker.SqOffLeg2ExecQty)
                    {

                        // update PnL

                        if (myOrder2L.BuySell1 == Status.BUY)
                        {
                            // The entry direction comes from the strategy's BuySell1. A bought leg
                            // earns the exit price minus the average entry, times the quantity,
                            // and NFO or MCD legs are also multiplied by Multipier1. For example,
                            // bought at 100 and squared off at 104 for 50 with a multiplier of 2
                            // gives 4 * 50 * 2 = 400.
                            if ((dic2LegStgys[stgyid].Exchange1 == "NFO" || dic2LegStgys[stgyid].Exchange1 == "MCD"))
                                myHit.FinalPL += (PairTracker.SqOffLeg1ExecPrice - myHit.AvgExecPrice1) * PairTracker.SqOffLeg1ExecQty * dic2LegStgys[stgyid].Multipier1;
                            else
                                myHit.FinalPL += (PairTracker.SqOffLeg1ExecPrice - myHit.AvgExecPrice1) * PairTracker.SqOffLeg1ExecQty;
                        }
                        else
                        {
                            // A sold leg earns the average entry minus the exit price, with the
                            // same multiplier rule.
                            if ((dic2LegStgys[stgyid].Exchange1 == "NFO" || dic2LegStgys[stgyid].Exchange1 == "MCD"))
                                myHit.FinalPL += (myHit.AvgExecPrice1 - PairTracker.SqOffLeg1ExecPrice) * PairTracker.SqOffLeg1ExecQty * dic2LegStgys[stgyid].Multipier1;
                            else
                                myHit.FinalPL += (myHit.AvgExecPrice1 - PairTracker.SqOffLeg1ExecPrice) * PairTracker.SqOffLeg1ExecQty;
                        }

                        // The second leg uses BuySell2, Exchange2 and Multipier2 in the same way.
                        if (myOrder2L.BuySell2 == Status.BUY)
                        {
                            if ((dic2LegStgys[stgyid].Exchange2 == "NFO" || dic2LegStgys[stgyid].Exchange2 == "MCD"))
                                myHit.FinalPL += (PairTracker.SqOffLeg2ExecPrice - myHit.AvgExecPrice2) * PairTracker.SqOffLeg2ExecQty * dic2LegStgys[stgyid].Multipier2;
                            else
                                myHit.FinalPL += (PairTracker.SqOffLeg2ExecPrice - myHit.AvgExecPrice2) * PairTracker.SqOffLeg2ExecQty;
                        }
                        else
                        {
                            if ((dic2LegStgys[stgyid].Exchange2 == "NFO" || dic2LegStgys[stgyid].Exchange2 == "MCD"))
                                myHit.FinalPL += (myHit.AvgExecPrice2 - PairTracker.SqOffLeg2ExecPrice) * PairTracker.SqOffLeg2ExecQty * dic2LegStgys[stgyid].Multipier2;
                            else
                                myHit.FinalPL += (myHit.AvgExecPrice2 - PairTracker.SqOffLeg2ExecPrice) * PairTracker.SqOffLeg2ExecQty;
                        }
                        // Existing quantities shrink by the square-off quantities after profit is
                        // computed, because profit uses the averages and not these counts.
                        myHit.ExistingQty1 = myHit.ExistingQty1 - PairTracker.SqOffLeg1ExecQty;
                        myHit.ExistingQty2 = myHit.ExistingQty2 - PairTracker.SqOffLeg2ExecQty;

                        // The square-off blocked quantities are reduced by the square-off executed
                        // quantities.
                        myHit.BlockedQtySqOf1 = myHit.BlockedQtySqOf1 - PairTracker.SqOffLeg1ExecQty;
                        myHit.BlockedQtySqOf2 = myHit.BlockedQtySqOf2 - PairTracker.SqOffLeg2ExecQty;

                        // update status and transaction table
                        Order2Leg myOrder2 = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32]];
                        // This record is filled from the new-round executed prices and quantities
                        // on the tracker, not from the square-off ones.
                        myOrder2.dOrg_Price = PairTracker.NewLeg1ExecPrice;
                        myOrder2.dOpTransactionCost = PairTracker.NewLeg2ExecPrice;
                        myOrder2.iQty = PairTracker.NewLeg1ExecQty;
                        myOrder2.iDisclosedQty = PairTracker.NewLeg2ExecQty;
                        // The settled square-off round is written with the UnHit command type.
                        myOrder2.UpdateToConnection(MyCommandType.UnHit);
                        // Clears the square-off status for this hit.
                        dicHitCEEStatusSqOff.Update(myHit.C_ID, 0);
                        UpdateBlockedQty(this, myOrder2, stgyid);
                    }
                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                }
                else if (myOrder1Lq.iOrdStatus == 28)
                {
                    // Status 28 repeats status 27. Unlike status 24, it does not reset StgyStatus
                    // and does not hedge.
                    PairTracker.SqOffLeg2ExecPrice = ((PairTracker.SqOffLeg2ExecPrice * PairTracker.SqOffLeg2ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.SqOffLeg2ExecQty))) / myOrder1Lq.iCumQty;
                    PairTracker.SqOffLeg2ExecQty = myOrder1Lq.iCumQty;
                    if (PairTracker.SqOffLeg1Qty == PairTracker.SqOffLeg1ExecQty && PairTracker.SqOffLeg2Qty == PairTracker.SqOffLeg2ExecQty)
                    {

                        // update PnL

                        if (myOrder2L.BuySell1 == Status.BUY)
                        {
                            // The same first-leg profit rule as status 27, chosen by BuySell1 and
                            // Exchange1.
                            if ((dic2LegStgys[stgyid].Exchange1 == "NFO" || dic2LegStgys[stgyid].Exchange1 == "MCD"))
                                myHit.FinalPL += (PairTracker.SqOffLeg1ExecPrice - myHit.AvgExecPrice1) * PairTracker.SqOffLeg1ExecQty * dic2LegStgys[stgyid].Multipier1;
                            else
                                myHit.FinalPL += (PairTracker.SqOffLeg1ExecPrice - myHit.AvgExecPrice1) * PairTracker.SqOffLeg1ExecQty;
                        }
                        else
                        {
                            if ((dic2LegStgys[stgyid].Exchange1 == "NFO" || dic2LegStgys[stgyid].Exchange1 == "MCD"))
                                myHit.FinalPL += (myHit.AvgExecPrice1 - PairTracker.SqOffLeg1ExecPrice) * PairTracker.SqOffLeg1ExecQty * dic2LegStgys[stgyid].Multipier1;
                            else
                                myHit.FinalPL += (myHit.AvgExecPrice1 - PairTracker.SqOffLeg1ExecPrice) * PairTracker.SqOffLeg1ExecQty;
                        }

                        if (myOrder2L.BuySell2 == Status.BUY)
                        {
                            if ((dic2LegStgys[stgyid].Exchange2 == "NFO" || dic2LegStgys[stgyid].Exchange2 == "MCD"))
                                myHit.FinalPL += (PairTracker.SqOffLeg2ExecPrice - myHit.AvgExecPrice2) * PairTracker.SqOffLeg2ExecQty * dic2LegStgys[stgyid].Multipier2;
                            else
                                myHit.FinalPL += (PairTracker.SqOffLeg2ExecPrice - myHit.AvgExecPrice2) * PairTracker.SqOffLeg2ExecQty;
                        }
                        else
                        {
                            if ((dic2LegStgys[stgyid].Exchange2 == "NFO" || dic2LegStgys[stgyid].Exchange2 == "MCD"))
                                myHit.FinalPL += (myHit.AvgExecPrice2 - PairTracker.SqOffLeg2ExecPrice) * PairTracker.SqOffLeg2ExecQty * dic2LegStgys[stgyid].Multipier2;
                            else
                                myHit.FinalPL += (myHit.AvgExecPrice2 - PairTracker.SqOffLeg2ExecPrice) * PairTracker.SqOffLeg2ExecQty;
                        }
                        // Positions shrink after profit is booked, as in status 27.
                        myHit.ExistingQty1 = myHit.ExistingQty1 - PairTracker.SqOffLeg1ExecQty;
                        myHit.ExistingQty2 = myHit.ExistingQty2 - PairTracker.SqOffLeg2ExecQty;

                        myHit.BlockedQtySqOf1 = myHit.BlockedQtySqOf1 - PairTracker.SqOffLeg1ExecQty;
                        myHit.BlockedQtySqOf2 = myHit.BlockedQtySqOf2 - PairTracker.SqOffLeg2ExecQty;

                        // update status and transaction table


                        Order2Leg myOrder2 = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32]];
                        // As in status 27, the record carries the new-round figures.
                        myOrder2.dOrg_Price = PairTracker.NewLeg1ExecPrice;
                        myOrder2.dOpTransactionCost = PairTracker.NewLeg2ExecPrice;
                        myOrder2.iQty = PairTracker.NewLeg1ExecQty;
                        myOrder2.iDisclosedQty = PairTracker.NewLeg2ExecQty;
                        // The record is stored as UnHit here, as in status 27.
                        myOrder2.UpdateToConnection(MyCommandType.UnHit);
                        // Clears the square-off status once the round settles.
                        dicHitCEEStatusSqOff.Update(myHit.C_ID, 0);
                        UpdateBlockedQty(this, myOrder2, stgyid);
                    }
                    SetTradabality(myHit);
                    UpdateHitTracker(PairTracker, stgyid);
                }
                else if (myOrder1Lq.iOrdStatus == 29)
                {
                    // The update is used only when cumulative minus remaining equals the last
                    // quantity. For example, iCumQty 50, iRemQty 20 and iLastQty 30 passes, but
                    // iLastQty 10 fails, and then the update changes nothing here.
                    if (myOrder1Lq.iCumQty - myOrder1Lq.iRemQty == myOrder1Lq.iLastQty)
                    {
                        // Folds the fill into the new first leg's average, the same way as
                        // statuses 21 and 22.
                        PairTracker.NewLeg1ExecPrice = ((PairTracker.NewLeg1ExecPrice * PairTracker.NewLeg1ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.NewLeg1ExecQty))) / myOrder1Lq.iCumQty;
                        PairTracker.NewLeg1ExecQty = myOrder1Lq.iCumQty;

                        // This branch does not start NewLeg2Process. It only checks whether both
                        // new legs are now complete.
                        if (PairTracker.NewLeg1Qty == PairTracker.NewLeg1ExecQty && PairTracker.NewLeg2Qty == PairTracker.NewLeg2ExecQty)
                        {
                            // update pnl
                            myHit.AvgExecPrice1 = ((myHit.AvgExecPrice1 * myHit.ExistingQty1) + (PairTracker.NewLeg1ExecQty * PairTracker.NewLeg1ExecPrice)) / (PairTracker.NewLeg1ExecQty + myHit.ExistingQty1);
                            myHit.AvgExecPrice2 = ((myHit.AvgExecPrice2 * myHit.ExistingQty2) + (PairTracker.NewLeg2ExecQty * PairTracker.NewLeg2ExecPrice)) / (PairTracker.NewLeg2ExecQty + myHit.ExistingQty2);
                            myHit.ExistingQty1 = myHit.ExistingQty1 + PairTracker.NewLeg1ExecQty;
                            myHit.ExistingQty2 = myHit.ExistingQty2 + PairTracker.NewLeg2ExecQty;

                            myHit.BlockedQtyNew1 = myHit.BlockedQtyNew1 - PairTracker.NewLeg1ExecQty;
                            myHit.BlockedQtyNew2 = myHit.BlockedQtyNew2 - PairTracker.NewLeg2ExecQty;


                            // update status and transaction table
                            Order2Leg myOrder2 = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32]];
                            myOrder2.dOrg_Price = PairTracker.NewLeg1ExecPrice;
                            myOrder2.dOpTransactionCost = PairTracker.NewLeg2ExecPrice;
                            myOrder2.iQty = PairTracker.NewLeg1ExecQty;
                            myOrder2.iDisclosedQty = PairTracker.NewLeg2ExecQty;
                            // The settled round is written with the UnHitTerminated command type,
                            // where statuses 23 and 24 use Hit.
                            myOrder2.UpdateToConnection(MyCommandType.UnHitTerminated);
                            // Clears the new-round status for this hit.
                            dicHitCEEStatusNew.Update(myHit.C_ID, 0);
                            UpdateBlockedQty(this, myOrder2, stgyid);
                        }

                        SetTradabality(myHit);
                        UpdateHitTracker(PairTracker, stgyid);
                        // Percentage after this update. A remaining partial fill calls
                        // NewLegRetryProcess instead of re-pricing in place.
                        double myFinalPercetage = (double)PairTracker.NewLeg1ExecQty / PairTracker.NewLeg1Qty * 100;
                        if (myFinalPercetage < 100 && myFinalPercetage > 0)
                        {
                            NewLegRetryProcess(PairTracker, C_ID, stgyid);
                        }
                    }
                }
                else if (myOrder1Lq.iOrdStatus == 30)
                {
                    // Status 30 applies the same cumulative-minus-remaining guard to the
                    // square-off first leg.
                    if (myOrder1Lq.iCumQty - myOrder1Lq.iRemQty == myOrder1Lq.iLastQty)
                    {
                        PairTracker.SqOffLeg1ExecPrice = ((PairTracker.SqOffLeg1ExecPrice * PairTracker.SqOffLeg1ExecQty) + (myOrder1Lq.dPrice * (myOrder1Lq.iCumQty - PairTracker.SqOffLeg1ExecQty))) / myOrder1Lq.iCumQty;
                        PairTracker.SqOffLeg1ExecQty = myOrder1Lq.iCumQty;

                        // When both square-off legs are complete, profit and positions settle as
                        // in status 27.
                        if (PairTracker.SqOffLeg1Qty == PairTracker.SqOffLeg1ExecQty && PairTracker.SqOffLeg2Qty == PairTracker.SqOffLeg2ExecQty)
                        {
                            // update PnL
                            if (myOrder2L.BuySell1 == Status.BUY)
                            {
                                if ((dic2LegStgys[stgyid].Exchange1 == "NFO" || dic2LegStgys[stgyid].Exchange1 == "MCD"))
                                    myHit.FinalPL += (PairTracker.SqOffLeg1ExecPrice - myHit.AvgExecPrice1) * PairTracker.SqOffLeg1ExecQty * dic2LegStgys[stgyid].Multipier1;
                                else
                                    myHit.FinalPL += (PairTracker.SqOffLeg1ExecPrice - myHit.AvgExecPrice1) * PairTracker.SqOffLeg1ExecQty;
                            }
                            else
                            {
                                if ((dic2LegStgys[stgyid].Exchange1 == "NFO" || dic2LegStgys[stgyid].Exchange1 == "MCD"))
                                    myHit.FinalPL += (myHit.AvgExecPrice1 - PairTracker.SqOffLeg1ExecPrice) * PairTracker.SqOffLeg1ExecQty * dic2LegStgys[stgyid].Multipier1;
                                else
                                    myHit.FinalPL += (myHit.AvgExecPrice1 - PairTracker.SqOffLeg1ExecPrice) * PairTracker.SqOffLeg1ExecQty;
                            }

                            if (myOrder2L.BuySell2 == Status.BUY)
                            {
                                if ((dic2LegStgys[stgyid].Exchange2 == "NFO" || dic2LegStgys[stgyid].Exchange2 == "MCD"))
                                    myHit.FinalPL += (PairTracker.SqOffLeg2ExecPrice - myHit.AvgExecPrice2) * PairTracker.SqOffLeg2ExecQty * dic2LegStgys[stgyid].Multipier2;
                                else
                                    myHit.FinalPL += (PairTracker.SqOffLeg2ExecPrice - myHit.AvgExecPrice2) * PairTracker.SqOffLeg2ExecQty;
                            }
                            else
                            {
                                if ((dic2LegStgys[stgyid].Exchange2 == "NFO" || dic2LegStgys[stgyid].Exchange2 == "MCD"))
                                    myHit.FinalPL += (myHit.AvgExecPrice2 - PairTracker.SqOffLeg2ExecPrice) * PairTracker.SqOffLeg2ExecQty * dic2LegStgys[stgyid].Multipier2;
                                else
                                    myHit.FinalPL += (myHit.AvgExecPrice2 - PairTracker.SqOffLeg2ExecPrice) * PairTracker.SqOffLeg2ExecQty;
                            }
                            myHit.ExistingQty1 = myHit.ExistingQty1 - PairTracker.SqOffLeg1ExecQty;
                            myHit.ExistingQty2 = myHit.ExistingQty2 - PairTracker.SqOffLeg2ExecQty;

                            myHit.BlockedQtySqOf1 = myHit.BlockedQtySqOf1 - PairTracker.SqOffLeg1ExecQty;
                            myHit.BlockedQtySqOf2 = myHit.BlockedQtySqOf2 - PairTracker.SqOffLeg2ExecQty;

                            // update status and transaction table


                            Order2Leg myOrder2 = dicStgyID2LOrderDetails[stgyid].dicOrder2LStgywise[dicSheruID1LvsUserID2LHit[myOrder1Lq.iUSBNum32]];
                            myOrder2.dOrg_Price = PairTracker.NewLeg1ExecPrice;
                            myOrder2.dOpTransactionCost = PairTracker.NewLeg2ExecPrice;
                            myOrder2.iQty = PairTracker.NewLeg1ExecQty;
                            myOrder2.iDisclosedQty = PairTracker.NewLeg2ExecQty;
                            // Written with UnHit, like statuses 27 and 28.
                            myOrder2.UpdateToConnection(MyCommandType.UnHit);
                            dicHitCEEStatusSqOff.Update(myHit.C_ID, 0);
                            UpdateBlockedQty(this, myOrder2, stgyid);
                        }

                        SetTradabality(myHit);
                        UpdateHitTracker(PairTracker, stgyid);
                        // A remaining partial square-off fill calls SqOfLegRetryProcess.
                        double myFinalPercetage = (double)PairTracker.SqOffLeg1ExecQty / PairTracker.SqOffLeg1Qty * 100;
                        if (myFinalPercetage < 100 && myFinalPercetage > 0)
                        {
                            SqOfLegRetryProcess(PairTracker, C_ID, stgyid);
                        }
                    }
                }
                else if (myOrder1Lq.iOrdStatus == 35)
                {


                }


            }
            catch (Exception ex1)
            {
                // The exception is logged with this method's name, and processing of this update
                // ends. Nothing is retried and the exception is not passed on.
                _log.Write(MethodBase.GetCurrentMethod().Name, ex1);
            }
        }
    }
}
