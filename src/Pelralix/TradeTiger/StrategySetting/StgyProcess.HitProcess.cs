/*
 * Turns a hit on a two-leg pair strategy into square-off or error-handling orders and keeps the
 * shared tracking dictionaries and saved state in step with them. HitProcessSqOf must run first
 * for a given CEE.C_ID: it builds a reversed two-leg record, a market-type one-leg order for the
 * hit leg and a PairHitTracker, then registers, saves and queues the order for placement.
 * HitProcessSL1SqOf reprices that tracked square-off and queues a modify for the unfilled
 * quantity. HitProcessNew2Of2Error and HitProcessSL1New2Of2 look up a one-leg order through the
 * tracker and queue a cancel. Prices arrive as integers in hundredths.
 */
using DevExpress.Xpf.Bars;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.Tools;
using System;
using System.Windows;

namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// isLeg1Hit picks which strategy leg becomes leg 1 of the new square-off records: true
        /// keeps the strategy's leg order, false swaps every leg-1 and leg-2 field, quantity, price
        /// and depth. Leg1Price and Leg2Price are hundredths, for example 12345 for 123.45.
        /// </summary>
        private void HitProcessSqOf(long Stgy2L_ID, int Leg1Price, int Leg1Qty, int Leg2Price, int Leg2Qty, CustomPairParameters CEE, bool isLeg1Hit)
        {
            try
            {
                // Throws KeyNotFoundException for an unknown Stgy2L_ID; the catch at the end logs
                // it and nothing is registered or queued.
                PairOrder T2LStgy = dic2LegStgys[Stgy2L_ID];
                // The two-leg record mirrors the whole pair with each side reversed; it is stored
                // per strategy and its User_Ref_Id becomes the tracker's SqOfUser_Ref_Id.
                Order2Leg objOrder2Leg = new Order2Leg();

                if (isLeg1Hit)
                {
                    if (true)
                    {
                        // The one-leg order below makes its own GetNewUser_Ref_Id call; both ids
                        // are later passed to dicUserIdvsCEnExId.Add, which throws if either id is
                        // already present.
                        objOrder2Leg.User_Ref_Id = GetNewUser_Ref_Id();
                        objOrder2Leg.Exchange1 = T2LStgy.Exchange1;
                        objOrder2Leg.Segment1 = T2LStgy.Segment1;
                        objOrder2Leg.Scrip1 = T2LStgy.Scrip1;
                        objOrder2Leg.Token1 = T2LStgy.Token1;
                        objOrder2Leg.OptType1 = T2LStgy.OptType1;
                        objOrder2Leg.StrikePrice1 = T2LStgy.StrikePrice1;
                        objOrder2Leg.LotSize1 = T2LStgy.LotSize1;
                        // Reverses the original side to close the position: Buy becomes Sell, and
                        // any other value becomes Buy.
                        objOrder2Leg.BuySell1 = T2LStgy.BuySell1 == (int)Enum_BuySell.Buy ? (int)Enum_BuySell.Sell : (int)Enum_BuySell.Buy; ;
                        objOrder2Leg.Qty1 = Leg1Qty;
                        // The float cast comes before the division so the fraction survives: 12345
                        // gives 123.45, where integer division would give 123.
                        objOrder2Leg.OrderPrice1 = (float)Leg1Price / 100f;
                        objOrder2Leg.Exchange2 = T2LStgy.Exchange2;
                        objOrder2Leg.Segment2 = T2LStgy.Segment2;
                        objOrder2Leg.Scrip2 = T2LStgy.Scrip2;
                        objOrder2Leg.Token2 = T2LStgy.Token2;
                        objOrder2Leg.OptType2 = T2LStgy.OptType2;
                        objOrder2Leg.StrikePrice2 = T2LStgy.StrikePrice2;
                        objOrder2Leg.LotSize2 = T2LStgy.LotSize2;
                        objOrder2Leg.BuySell2 = T2LStgy.BuySell2 == (int)Enum_BuySell.Buy ? (int)Enum_BuySell.Sell : (int)Enum_BuySell.Buy;
                        objOrder2Leg.Qty2 = Leg2Qty;
                        objOrder2Leg.OrderPrice2 = (float)Leg2Price / 100f;
                        // The two-leg record is a Limit order with pending status and HIT_NEW
                        // request status; the one-leg order built below is the one that is
                        // actually queued.
                        objOrder2Leg.OderType = (int)Enum_OrderType.Limit;
                        objOrder2Leg.isFarLeg = false;
                        objOrder2Leg.Active = (int)Enum_Active.Live_Pending;
                        objOrder2Leg.ProductType = Convert.ToInt32(Fc4Ec2.Library.GlobalVariable.Product_Types.MIS);
                        objOrder2Leg.RqStatus = Convert.ToInt32(Fc4Ec2.Library.GlobalVariable.GROUP_ENUM.HIT_NEW);
                        objOrder2Leg.NoOfTries = CEE.NoOfTries;
                        objOrder2Leg.RetrySqOfOrder_Diff_Ratio = CEE.RetrySqOfOrder_Diff_Ratio;
                        objOrder2Leg.MinPL1Leg = T2LStgy.MinPL1Leg;
                        objOrder2Leg.SqOff_1L_Allowed = T2LStgy.SqOff_1L_Allowed;
                        objOrder2Leg.isWtAvg = CEE.isWtAvg;
                        objOrder2Leg.Depth1 = CEE.Depth1;
                        objOrder2Leg.Depth2 = CEE.Depth2;
                        // Leg1FillPct on the parameters is parsed into an int here through
                        // General.ParseToInt.
                        objOrder2Leg.Leg1FillPct = General.ParseToInt(CEE.Leg1FillPct);

                        PairHitTracker objPHTForThisStgy;
                        // Creates the strategy's OrderMaster2L on first use; Add throws if this
                        // User_Ref_Id is already in the strategy's dictionary.
                        if (dicStgyID2LOrderDetails.ContainsKey(Stgy2L_ID))
                        {
                            dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise.Add(objOrder2Leg.User_Ref_Id, objOrder2Leg);
                        }
                        else
                        {
                            OrderMaster2L objNewOrderM2L = new OrderMaster2L();
                            objNewOrderM2L.dicOrder2LStgywise.Add(objOrder2Leg.User_Ref_Id, objOrder2Leg);
                            dicStgyID2LOrderDetails.Add(Stgy2L_ID, objNewOrderM2L);
                        }

                        // An existing tracker for this CEE is reused and reset for a new
                        // square-off: it marks square-off leg 1 in process, clears leg 2's flag,
                        // zeroes ids, retry counters and executed figures, and refreshes
                        // tolerances from CEE.
                        if (dicCEEIdvsPairHitTracker.ContainsKey(CEE.C_ID))
                        {
                            objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                            objPHTForThisStgy.SqOfUser_Ref_Id = objOrder2Leg.User_Ref_Id;
                            objPHTForThisStgy.isSqOffLeg1inProcess = true;
                            objPHTForThisStgy.SqOffLeg1Qty = Leg1Qty;
                            objPHTForThisStgy.SqOffLeg1Price = Leg1Price;
                            objPHTForThisStgy.SqOffLeg2Qty = Leg2Qty;
                            objPHTForThisStgy.SqOffLeg2Price = Leg2Price;
                            objPHTForThisStgy.SqOffLeg1SheruId = 0;
                            objPHTForThisStgy.SqOffLeg1TTSheruId = string.Empty;
                            objPHTForThisStgy.SqOffLeg1OrderRMSCode = string.Empty;
                            objPHTForThisStgy.SqOffLeg1ExchID = 0;
                            objPHTForThisStgy.SqOffLeg2RetryCounter = 0;
                            objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                            objPHTForThisStgy.SqOffLeg1RetryCounter = 0;
                            objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                            objPHTForThisStgy.SqOffLeg1ExecPrice = 0;
                            objPHTForThisStgy.SqOffLeg2ExecQty = 0;
                            objPHTForThisStgy.SqOffLeg2ExecPrice = 0;
                            objPHTForThisStgy.OptMktTol1 = CEE.OptMktTol1;
                            objPHTForThisStgy.OptMktTol2 = CEE.OptMktTol2;
                            objPHTForThisStgy.Tol1 = CEE.Tol1;
                            objPHTForThisStgy.Tol2 = CEE.Tol2;
                            objPHTForThisStgy.isSqOffLeg2inProcess = false;
                        }
                        else
                        {
                            // With no tracker yet, a new one is created with isNewLeg1inProcess
                            // set, given the same square-off figures and tolerances, and added
                            // under CEE.C_ID.
                            objPHTForThisStgy = new PairHitTracker();
                            objPHTForThisStgy.SqOfUser_Ref_Id = objOrder2Leg.User_Ref_Id;
                            objPHTForThisStgy.isNewLeg1inProcess = true;
                            objPHTForThisStgy.SqOffLeg1Qty = Leg1Qty;
                            objPHTForThisStgy.SqOffLeg1Price = Leg1Price;
                            objPHTForThisStgy.SqOffLeg2Qty = Leg2Qty;
                            objPHTForThisStgy.SqOffLeg2Price = Leg2Price;

                            // NEW INITIALISE
                            objPHTForThisStgy.SqOffLeg1SheruId = 0;
                            objPHTForThisStgy.SqOffLeg1TTSheruId = string.Empty;
                            objPHTForThisStgy.SqOffLeg1OrderRMSCode = string.Empty;
                            objPHTForThisStgy.SqOffLeg1ExchID = 0;
                            objPHTForThisStgy.SqOffLeg2RetryCounter = 0;
                            objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                            objPHTForThisStgy.SqOffLeg1RetryCounter = 0;
                            objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                            objPHTForThisStgy.SqOffLeg1ExecPrice = 0;
                            objPHTForThisStgy.SqOffLeg2ExecQty = 0;
                            objPHTForThisStgy.SqOffLeg2ExecPrice = 0;
                            objPHTForThisStgy.OptMktTol1 = CEE.OptMktTol1;
                            objPHTForThisStgy.OptMktTol2 = CEE.OptMktTol2;
                            objPHTForThisStgy.Tol1 = CEE.Tol1;
                            objPHTForThisStgy.Tol2 = CEE.Tol2;

                            dicCEEIdvsPairHitTracker.Add(CEE.C_ID, objPHTForThisStgy);
                        }

                        // This one-leg order carries only the hit leg, with the reversed side, a
                        // Market order type and the hit-confirmed active state; it is the order
                        // sent to the placement queue.
                        Order1Leg objNewOrder1SqOffLeg = new Order1Leg
                        {
                            User_Ref_Id = GetNewUser_Ref_Id(),
                            Exchange = T2LStgy.Exchange1,
                            Segment = T2LStgy.Segment1,
                            Scrip = T2LStgy.Scrip1,
                            Token = T2LStgy.Token1,
                            OptType = T2LStgy.OptType1,
                            StrikePrice = T2LStgy.StrikePrice1,
                            LotSize = T2LStgy.LotSize1,
                            BuySell = T2LStgy.BuySell1 == (int)Enum_BuySell.Buy ? (int)Enum_BuySell.Sell : (int)Enum_BuySell.Buy,
                            OderType = (int)Enum_OrderType.Market,
                            Qty = Leg1Qty,
                            Price = (float)Leg1Price / 100f,
                            isFarLeg = false,
                            Active = (int)Enum_Active.HitConfirmed_To_Switch_to_Sq_Off_Mode,
                            RqStatus = Convert.ToInt32(Fc4Ec2.Library.GlobalVariable.GROUP_ENUM.REQ_NEW_ORDER),
                            AlertCode = Convert.ToInt32(Enum_AlertCode.SQOFF_ORDER_LEG_1)
                        };

                        // Moves the price against the order's side by the tracker's
                        // SlippageOrderModify: with 123.45 and a slippage of 0.5, a Buy goes to
                        // 123.95 and a Sell to 122.95. A new tracker supplies whatever slippage
                        // its constructor leaves.
                        if (objNewOrder1SqOffLeg.BuySell == (int)Enum_BuySell.Buy)
                            objNewOrder1SqOffLeg.Price = objNewOrder1SqOffLeg.Price + objPHTForThisStgy.SlippageOrderModify;
                        else if (objNewOrder1SqOffLeg.BuySell == (int)Enum_BuySell.Sell)
                            objNewOrder1SqOffLeg.Price = objNewOrder1SqOffLeg.Price - objPHTForThisStgy.SlippageOrderModify;
                        // Replaces the hundredths value stored at tracker setup with the slipped
                        // price actually sent on the order.
                        objPHTForThisStgy.SqOffLeg1Price = objNewOrder1SqOffLeg.Price;
                        // These totals accumulate across calls for the same CEE, and
                        // isNewOrderAllowed is cleared; SaveCustomPairParameters persists both
                        // changes below.
                        CEE.BlockedQtySqOf1 += Leg1Qty;
                        CEE.BlockedQtySqOf2 += Leg2Qty;
                        CEE.isNewOrderAllowed = false;

                        // The strategy lookup uses the indexer and overwrites any existing entry,
                        // while the CEE lookup and the one-leg to two-leg link use Add and throw
                        // on a repeated id, skipping every later step.
                        dicUserIDvs2LStgyId[objOrder2Leg.User_Ref_Id] = Stgy2L_ID;
                        dicUserIdvsCEnExId.Add(objOrder2Leg.User_Ref_Id, CEE.C_ID);
                        // Links the one-leg order's id to the two-leg record's id.
                        dicSheruID1LvsUserID2LHit.Add(objNewOrder1SqOffLeg.User_Ref_Id, objOrder2Leg.User_Ref_Id);

                        dicUserIDvs2LStgyId[objNewOrder1SqOffLeg.User_Ref_Id] = Stgy2L_ID;
                        dicUserIdvsCEnExId.Add(objNewOrder1SqOffLeg.User_Ref_Id, CEE.C_ID);

                        // Creates the strategy's OrderMaster1L on first use, the same pattern as
                        // the two-leg store above.
                        if (dicStgyID1LOrderDetails.ContainsKey(Stgy2L_ID))
                        {
                            dicStgyID1LOrderDetails[Stgy2L_ID].dicOrder1LStgywise.Add(objNewOrder1SqOffLeg.User_Ref_Id, objNewOrder1SqOffLeg);
                        }
                        else
                        {
                            OrderMaster1L objNewOrderM1L = new OrderMaster1L();
                            objNewOrderM1L.dicOrder1LStgywise.Add(objNewOrder1SqOffLeg.User_Ref_Id, objNewOrder1SqOffLeg);
                            dicStgyID1LOrderDetails.Add(Stgy2L_ID, objNewOrderM1L);
                        }

                        // Marks this CEE's square-off stage as order placed; the indexer path
                        // overwrites any earlier stage.
                        if (dicHitCEEStatusSqOff.ContainsKey(CEE.C_ID))
                            dicHitCEEStatusSqOff[CEE.C_ID] = (int)Enum_CEEStatusSqOff.SqOffOrderPlaced;
                        else
                            dicHitCEEStatusSqOff.Add(CEE.C_ID, (int)Enum_CEEStatusSqOff.SqOffOrderPlaced);
                        SaveHitCEEStatus(CEE);

                        // Appends a progress line to the daily log file.
                        General.AppendToFile(General.PathDailyLoggingTT, Fc4Ec2.Library.GlobalVariable.CONSTV.PIPEv + General.GetHoursMinutesSeconds(ref Stgy2L_ID) + "[LEG 1 : HIT-NEW!]");

                        // Each save precedes the queue write, so an exception from any save
                        // reaches the catch before the order is queued.
                        SavePairOrder(T2LStgy);
                        SaveCustomPairParameters(CEE);
                        SavePairHitTracker(objPHTForThisStgy, Stgy2L_ID);
                        SaveOrder1Leg(objNewOrder1SqOffLeg, Stgy2L_ID);
                        // Queues the one-leg order for placement through objProcess.
                        MainWindow.OrderPlaceQueueWriteXML(objProcess, objNewOrder1SqOffLeg);

                    }
                }
                else
                {
                    // Mirror of the branch above with the legs swapped: the strategy's leg 2 fills
                    // leg 1 of the order records, and its leg 1 fills leg 2.
                    objOrder2Leg.User_Ref_Id = GetNewUser_Ref_Id();
                    objOrder2Leg.Exchange1 = T2LStgy.Exchange2;
                    objOrder2Leg.Segment1 = T2LStgy.Segment2;
                    objOrder2Leg.Scrip1 = T2LStgy.Scrip2;
                    objOrder2Leg.Token1 = T2LStgy.Token2;
                    objOrder2Leg.OptType1 = T2LStgy.OptType2;
                    objOrder2Leg.StrikePrice1 = T2LStgy.StrikePrice2;
                    objOrder2Leg.LotSize1 = T2LStgy.LotSize2;
                    objOrder2Leg.BuySell1 = T2LStgy.BuySell2 == (int)Enum_BuySell.Buy ? (int)Enum_BuySell.Sell : (int)Enum_BuySell.Buy;
                    objOrder2Leg.Qty1 = Leg2Qty;
                    objOrder2Leg.OrderPrice1 = (float)Leg2Price / 100f;
                    objOrder2Leg.Exchange2 = T2LStgy.Exchange1;
                    objOrder2Leg.Segment2 = T2LStgy.Segment1;
                    objOrder2Leg.Scrip2 = T2LStgy.Scrip1;
                    objOrder2Leg.Token2 = T2LStgy.Token1;
                    objOrder2Leg.OptType2 = T2LStgy.OptType1;
                    objOrder2Leg.StrikePrice2 = T2LStgy.StrikePrice1;
                    objOrder2Leg.LotSize2 = T2LStgy.LotSize1;
                    objOrder2Leg.BuySell2 = T2LStgy.BuySell1 == (int)Enum_BuySell.Buy ? (int)Enum_BuySell.Sell : (int)Enum_BuySell.Buy;
                    objOrder2Leg.Qty2 = Leg1Qty;
                    objOrder2Leg.OrderPrice2 = (float)Leg1Price / 100f;
                    objOrder2Leg.OderType = (int)Enum_OrderType.Limit;
                    objOrder2Leg.isFarLeg = false;
                    objOrder2Leg.Active = (int)Enum_Active.Live_Pending;
                    objOrder2Leg.ProductType = Convert.ToInt32(Fc4Ec2.Library.GlobalVariable.Product_Types.MIS);
                    objOrder2Leg.RqStatus = Convert.ToInt32(Fc4Ec2.Library.GlobalVariable.GROUP_ENUM.HIT_NEW);
                    objOrder2Leg.NoOfTries = CEE.NoOfTries;
                    objOrder2Leg.RetrySqOfOrder_Diff_Ratio = CEE.RetrySqOfOrder_Diff_Ratio;
                    objOrder2Leg.MinPL1Leg = T2LStgy.MinPL1Leg;
                    objOrder2Leg.SqOff_1L_Allowed = T2LStgy.SqOff_1L_Allowed;
                    objOrder2Leg.isWtAvg = CEE.isWtAvg;
                    // Depths are swapped to follow the swapped legs.
                    objOrder2Leg.Depth1 = CEE.Depth2;
                    objOrder2Leg.Depth2 = CEE.Depth1;
                    objOrder2Leg.Leg1FillPct = General.ParseToInt(CEE.Leg1FillPct);

                    PairHitTracker objPHTForThisStgy;

                    if (dicStgyID2LOrderDetails.ContainsKey(Stgy2L_ID))
                    {
                        dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise.Add(objOrder2Leg.User_Ref_Id, objOrder2Leg);
                    }
                    else
                    {
                        OrderMaster2L objNewOrderM2L = new OrderMaster2L();
                        objNewOrderM2L.dicOrder2LStgywise.Add(objOrder2Leg.User_Ref_Id, objOrder2Leg);
                        dicStgyID2LOrderDetails.Add(Stgy2L_ID, objNewOrderM2L);
                    }

                    // Tracker reuse and reset as in the first branch, with square-off leg 1 taking
                    // the strategy's leg 2 quantity and price.
                    if (dicCEEIdvsPairHitTracker.ContainsKey(CEE.C_ID))
                    {
                        objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                        objPHTForThisStgy.SqOfUser_Ref_Id = objOrder2Leg.User_Ref_Id;
                        objPHTForThisStgy.isSqOffLeg1inProcess = true;
                        objPHTForThisStgy.SqOffLeg1Qty = Leg2Qty;
                        objPHTForThisStgy.SqOffLeg1Price = Leg2Price;
                        objPHTForThisStgy.SqOffLeg2Qty = Leg1Qty;
                        objPHTForThisStgy.SqOffLeg2Price = Leg1Price;

                        // NEW INITIALISE
                        objPHTForThisStgy.SqOffLeg1SheruId = 0;
                        objPHTForThisStgy.SqOffLeg1TTSheruId = string.Empty;
                        objPHTForThisStgy.SqOffLeg1OrderRMSCode = string.Empty;
                        objPHTForThisStgy.SqOffLeg1ExchID = 0;
                        objPHTForThisStgy.SqOffLeg2RetryCounter = 0;
                        objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg1RetryCounter = 0;
                        objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg1ExecPrice = 0;
                        objPHTForThisStgy.SqOffLeg2ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg2ExecPrice = 0;
                        objPHTForThisStgy.OptMktTol1 = CEE.OptMktTol1;
                        objPHTForThisStgy.OptMktTol2 = CEE.OptMktTol2;
                        objPHTForThisStgy.Tol1 = CEE.Tol1;
                        objPHTForThisStgy.Tol2 = CEE.Tol2;
                        objPHTForThisStgy.isSqOffLeg2inProcess = false;
                    }
                    else
                    {
                        // New tracker as in the first branch, again with the strategy's leg 2
                        // figures stored as square-off leg 1.
                        objPHTForThisStgy = new PairHitTracker();
                        objPHTForThisStgy.SqOfUser_Ref_Id = objOrder2Leg.User_Ref_Id;
                        objPHTForThisStgy.isNewLeg1inProcess = true;
                        objPHTForThisStgy.SqOffLeg1Qty = Leg2Qty;
                        objPHTForThisStgy.SqOffLeg1Price = Leg2Price;
                        objPHTForThisStgy.SqOffLeg2Qty = Leg1Qty;
                        objPHTForThisStgy.SqOffLeg2Price = Leg1Price;

                        // NEW INITIALISE
                        objPHTForThisStgy.SqOffLeg1SheruId = 0;
                        objPHTForThisStgy.SqOffLeg1TTSheruId = string.Empty;
                        objPHTForThisStgy.SqOffLeg1OrderRMSCode = string.Empty;
                        objPHTForThisStgy.SqOffLeg1ExchID = 0;
                        objPHTForThisStgy.SqOffLeg2RetryCounter = 0;
                        objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg1RetryCounter = 0;
                        objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg1ExecPrice = 0;
                        objPHTForThisStgy.SqOffLeg2ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg2ExecPrice = 0;
                        objPHTForThisStgy.OptMktTol1 = CEE.OptMktTol1;
                        objPHTForThisStgy.OptMktTol2 = CEE.OptMktTol2;
                        objPHTForThisStgy.Tol1 = CEE.Tol1;
                        objPHTForThisStgy.Tol2 = CEE.Tol2;
                        objPHTForThisStgy.SqOffLeg1RetryCounter = 0;
                        objPHTForThisStgy.SqOffLeg1ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg1ExecPrice = 0;
                        objPHTForThisStgy.SqOffLeg2ExecQty = 0;
                        objPHTForThisStgy.SqOffLeg2ExecPrice = 0;
                        objPHTForThisStgy.OptMktTol1 = CEE.OptMktTol1;
                        objPHTForThisStgy.OptMktTol2 = CEE.OptMktTol2;
                        objPHTForThisStgy.Tol1 = CEE.Tol1;
                        objPHTForThisStgy.Tol2 = CEE.Tol2;

                        dicCEEIdvsPairHitTracker.Add(CEE.C_ID, objPHTForThisStgy);
                    }

                    // The queued one-leg order is built from strategy leg 2 with its side
                    // reversed; the alert code is the same as in the first branch.
                    Order1Leg objNewOrder1SqOffLeg = new Order1Leg
                    {
                        User_Ref_Id = GetNewUser_Ref_Id(),
                        Exchange = T2LStgy.Exchange2,
                        Segment = T2LStgy.Segment2,
                        Scrip = T2LStgy.Scrip2,
                        Token = T2LStgy.Token2,
                        OptType = T2LStgy.OptType2,
                        StrikePrice = T2LStgy.StrikePrice2,
                        LotSize = T2LStgy.LotSize2,
                        BuySell = T2LStgy.BuySell2 == (int)Enum_BuySell.Buy ? (int)Enum_BuySell.Sell : (int)Enum_BuySell.Buy,
                        OderType = (int)Enum_OrderType.Market,
                        Qty = Leg2Qty,
                        Price = (float)Leg2Price / 100f,
                        isFarLeg = false,
                        Active = (int)Enum_Active.HitConfirmed_To_Switch_to_Sq_Off_Mode,
                        RqStatus = Convert.ToInt32(Fc4Ec2.Library.GlobalVariable.GROUP_ENUM.REQ_NEW_ORDER),
                        AlertCode = Convert.ToInt32(Enum_AlertCode.SQOFF_ORDER_LEG_1)
                    };

                    // Same side-dependent slippage as the first branch, applied to the leg 2
                    // price.
                    if (objNewOrder1SqOffLeg.BuySell == (int)Enum_BuySell.Buy)
                        objNewOrder1SqOffLeg.Price = objNewOrder1SqOffLeg.Price + objPHTForThisStgy.SlippageOrderModify;
                    else if (objNewOrder1SqOffLeg.BuySell == (int)Enum_BuySell.Sell)
                        objNewOrder1SqOffLeg.Price = objNewOrder1SqOffLeg.Price - objPHTForThisStgy.SlippageOrderModify;
                    objPHTForThisStgy.SqOffLeg1Price = objNewOrder1SqOffLeg.Price;
                    // The blocked totals take the incoming Leg1Qty and Leg2Qty as passed, so they
                    // follow the strategy's leg numbering rather than the swapped order's.
                    CEE.BlockedQtySqOf1 += Leg1Qty;
                    CEE.BlockedQtySqOf2 += Leg2Qty;
                    CEE.isNewOrderAllowed = false;

                    // Same registrations as the first branch, with the same throw-on-duplicate
                    // behaviour for the Add calls.
                    dicUserIDvs2LStgyId[objOrder2Leg.User_Ref_Id] = Stgy2L_ID;
                    dicUserIdvsCEnExId.Add(objOrder2Leg.User_Ref_Id, CEE.C_ID);
                    dicSheruID1LvsUserID2LHit.Add(objNewOrder1SqOffLeg.User_Ref_Id, objOrder2Leg.User_Ref_Id);

                    dicUserIDvs2LStgyId[objNewOrder1SqOffLeg.User_Ref_Id] = Stgy2L_ID;
                    dicUserIdvsCEnExId.Add(objNewOrder1SqOffLeg.User_Ref_Id, CEE.C_ID);

                    // Stores the one-leg order in the strategy's OrderMaster1L, creating that
                    // store on first use.
                    if (dicStgyID1LOrderDetails.ContainsKey(Stgy2L_ID))
                    {
                        dicStgyID1LOrderDetails[Stgy2L_ID].dicOrder1LStgywise.Add(objNewOrder1SqOffLeg.User_Ref_Id, objNewOrder1SqOffLeg);
                    }
                    else
                    {
                        OrderMaster1L objNewOrderM1L = new OrderMaster1L();
                        objNewOrderM1L.dicOrder1LStgywise.Add(objNewOrder1SqOffLeg.User_Ref_Id, objNewOrder1SqOffLeg);
                        dicStgyID1LOrderDetails.Add(Stgy2L_ID, objNewOrderM1L);
                    }

                    // Records the square-off stage, saves it, logs, saves the other objects and
                    // queues placement in the same order as the first branch.
                    if (dicHitCEEStatusSqOff.ContainsKey(CEE.C_ID))
                        dicHitCEEStatusSqOff[CEE.C_ID] = (int)Enum_CEEStatusSqOff.SqOffOrderPlaced;
                    else
                        dicHitCEEStatusSqOff.Add(CEE.C_ID, (int)Enum_CEEStatusSqOff.SqOffOrderPlaced);
                    SaveHitCEEStatus(CEE);

                    General.AppendToFile(General.PathDailyLoggingTT, Fc4Ec2.Library.GlobalVariable.CONSTV.PIPEv + General.GetHoursMinutesSeconds(ref Stgy2L_ID) + "[LEG 1 : HIT-NEW!]");

                    SavePairOrder(T2LStgy);
                    SaveCustomPairParameters(CEE);
                    SavePairHitTracker(objPHTForThisStgy, Stgy2L_ID);
                    SaveOrder1Leg(objNewOrder1SqOffLeg, Stgy2L_ID);
                    MainWindow.OrderPlaceQueueWriteXML(objProcess, objNewOrder1SqOffLeg);
                }

            }
            catch (Exception e)
            {
                // Exceptions are logged with the method name and go no further, so the caller gets
                // no failure signal and any dictionary entries added before the throw remain.
                General.PublishExceptionMsg(General.PathDailyLoggingTT, General.GetmethodName(General.Getmyfullname()), e);
            }
        }

        /// <summary>
        /// Reprices an existing square-off. It needs a tracker for CEE.C_ID and a two-leg record
        /// under the tracker's SqOfUser_Ref_Id; a missing key throws and is only logged. isLeg1Hit
        /// maps the incoming prices onto square-off legs the same way HitProcessSqOf does.
        /// </summary>
        private void HitProcessSL1SqOf(long Stgy2L_ID, int Leg1Price, int Leg1Qty, int Leg2Price, int Leg2Qty, CustomPairParameters CEE, bool isLeg1Hit)
        {
            try
            {
                Order2Leg objOrder2Leg;
                PairHitTracker objPHTForThisStgy;
                if (isLeg1Hit)
                {
                    // Tracker prices take the raw hundredths values here; the one-leg price below
                    // is derived from them.
                    objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                    objPHTForThisStgy.isSqOffLeg1inProcess = true;
                    objPHTForThisStgy.SqOffLeg1Price = Leg1Price;
                    objPHTForThisStgy.SqOffLeg2Price = Leg2Price;
                    int User_Ref_Id = objPHTForThisStgy.SqOfUser_Ref_Id;

                    // Updates the tracked two-leg record in place, converting from hundredths.
                    objOrder2Leg = dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise[User_Ref_Id];
                    objOrder2Leg.OrderPrice1 = (float)Leg1Price / 100f;
                    objOrder2Leg.OrderPrice2 = (float)Leg2Price / 100f;
                }
                else
                {
                    // Swapped mapping: the strategy's leg 2 price becomes square-off leg 1.
                    objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                    objPHTForThisStgy.isSqOffLeg1inProcess = true;
                    objPHTForThisStgy.SqOffLeg1Price = Leg2Price;
                    objPHTForThisStgy.SqOffLeg2Price = Leg1Price;
                    int User_Ref_Id = objPHTForThisStgy.SqOfUser_Ref_Id;
                    objOrder2Leg = dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise[User_Ref_Id];
                    objOrder2Leg.OrderPrice1 = (float)Leg2Price / 100f;
                    objOrder2Leg.OrderPrice2 = (float)Leg1Price / 100f;
                }

                // Only an unfilled remainder is modified: with SqOffLeg1Qty 75 and
                // SqOffLeg1ExecQty 25 the order is reset to 50. With nothing left, the price
                // changes above stay in memory but nothing is saved or queued.
                if (objPHTForThisStgy.SqOffLeg1Qty - objPHTForThisStgy.SqOffLeg1ExecQty > 0)
                {
                    // Resolves the one-leg order in two steps, first SqOffLeg1SheruId to a user
                    // reference id through objProcess.dicSheruIDvsUserID, then that id in the
                    // strategy's one-leg store; either lookup throws if the id is not mapped.
                    Order1Leg objOrder1SqOffLeg = dicStgyID1LOrderDetails[Stgy2L_ID].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[objPHTForThisStgy.SqOffLeg1SheruId]];
                    objOrder1SqOffLeg.Qty = objPHTForThisStgy.SqOffLeg1Qty - objPHTForThisStgy.SqOffLeg1ExecQty;
                    // SqOffLeg1Price still holds the hundredths value set above, so 12345 becomes
                    // 123.45 before slippage.
                    objOrder1SqOffLeg.Price = (float)objPHTForThisStgy.SqOffLeg1Price / 100f;
                    objOrder1SqOffLeg.ExecQty = objPHTForThisStgy.SqOffLeg1ExecQty;
                    objOrder1SqOffLeg.AlertCode = Convert.ToInt32(Enum_AlertCode.SQOFFSL_ORDER_LEG_1);

                    // Same side-dependent slippage as in HitProcessSqOf, and the slipped result is
                    // written back to the tracker.
                    if (objOrder1SqOffLeg.BuySell == (int)Enum_BuySell.Buy)
                        objOrder1SqOffLeg.Price = objOrder1SqOffLeg.Price + objPHTForThisStgy.SlippageOrderModify;
                    else if (objOrder1SqOffLeg.BuySell == (int)Enum_BuySell.Sell)
                        objOrder1SqOffLeg.Price = objOrder1SqOffLeg.Price - objPHTForThisStgy.SlippageOrderModify;
                    objPHTForThisStgy.SqOffLeg1Price = objOrder1SqOffLeg.Price;


                    // Moves this CEE's square-off stage to SL1SqOffOrderPlaced and saves it before
                    // the log line.
                    if (dicHitCEEStatusSqOff.ContainsKey(CEE.C_ID))
                        dicHitCEEStatusSqOff[CEE.C_ID] = (int)Enum_CEEStatusSqOff.SL1SqOffOrderPlaced;
                    else
                        dicHitCEEStatusSqOff.Add(CEE.C_ID, (int)Enum_CEEStatusSqOff.SL1SqOffOrderPlaced);
                    SaveHitCEEStatus(CEE);
                    General.AppendToFile(General.PathDailyLoggingTT, Fc4Ec2.Library.GlobalVariable.CONSTV.PIPEv + General.GetHoursMinutesSeconds(ref Stgy2L_ID) + "[LEG 1 : Cancel Pending Orders!]");

                    // Saves happen before the modify is queued, so a failed save stops the modify.
                    SavePairHitTracker(objPHTForThisStgy, Stgy2L_ID);
                    SaveOrder1Leg(objOrder1SqOffLeg, Stgy2L_ID);
                    // Queues a modify of the existing order rather than a new placement.
                    MainWindow.OrderModifyQueueWriteXML(objProcess, objOrder1SqOffLeg);
                }
            }
            catch (Exception e)
            {
                General.PublishExceptionMsg(General.PathDailyLoggingTT, General.GetmethodName(General.Getmyfullname()), e);
            }
        }

        /// <summary>
        /// Cancels the one-leg order tracked on the entry side: it reads the tracker's User_Ref_Id
        /// and NewLeg1SheruId, not the square-off ids. Both isLeg1Hit branches do the same lookups.
        /// </summary>
        private void HitProcessNew2Of2Error(long Stgy2L_ID, CustomPairParameters CEE, bool isLeg1Hit)
        {
            try
            {
                Order2Leg objOrder2Leg;
                PairHitTracker objPHTForThisStgy;
                if (isLeg1Hit)
                {
                    // Throws if no tracker exists for CEE.C_ID; the catch only logs it.
                    objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                    objPHTForThisStgy.isNewLeg1inProcess = true;
                    int User_Ref_Id = objPHTForThisStgy.User_Ref_Id;


                    // This lookup throws if the strategy has no two-leg store or no record under
                    // the tracker's User_Ref_Id, which stops the cancel.
                    objOrder2Leg = dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise[User_Ref_Id];
                }
                else
                {
                    objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                    objPHTForThisStgy.isNewLeg1inProcess = true;
                    int User_Ref_Id = objPHTForThisStgy.User_Ref_Id;

                    objOrder2Leg = dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise[User_Ref_Id];
                }

                // Goes from NewLeg1SheruId to a user reference id, then to the one-leg order; the
                // alert code is set before that order is saved and queued.
                Order1Leg objOrder1SqOffLeg = dicStgyID1LOrderDetails[Stgy2L_ID].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[objPHTForThisStgy.NewLeg1SheruId]];
                objOrder1SqOffLeg.AlertCode = Convert.ToInt32(Enum_AlertCode.NEW2OF2ERROR_ORDER_LEG_1);



                // Writes the entry-side stage map, dicHitCEEStatusNew, not the square-off map.
                if (dicHitCEEStatusNew.ContainsKey(CEE.C_ID))
                    dicHitCEEStatusNew[CEE.C_ID] = (int)Enum_CEEStatusNew.New2Of2ErrorOrderPlaced;
                else
                    dicHitCEEStatusNew.Add(CEE.C_ID, (int)Enum_CEEStatusNew.New2Of2ErrorOrderPlaced);
                SaveHitCEEStatus(CEE);
                General.AppendToFile(General.PathDailyLoggingTT, Fc4Ec2.Library.GlobalVariable.CONSTV.PIPEv + General.GetHoursMinutesSeconds(ref Stgy2L_ID) + "[LEG 1 : 2Of2 ERROR!]");

                SavePairHitTracker(objPHTForThisStgy, Stgy2L_ID);
                SaveOrder1Leg(objOrder1SqOffLeg, Stgy2L_ID);
                // Queues a cancel for the order after the tracker and order have been saved.
                MainWindow.OrderCancelQueueWriteXML(objProcess, objOrder1SqOffLeg);
            }
            catch (Exception e)
            {
                General.PublishExceptionMsg(General.PathDailyLoggingTT, General.GetmethodName(General.Getmyfullname()), e);
            }
        }

        /// <summary>
        /// Same cancel flow as HitProcessNew2Of2Error, but driven by the square-off ids
        /// SqOfUser_Ref_Id and SqOffLeg1SheruId, and it sets isSqOffLeg1inProcess.
        /// </summary>
        private void HitProcessSL1New2Of2(long Stgy2L_ID, CustomPairParameters CEE, bool isLeg1Hit)
        {
            try
            {
                Order2Leg objOrder2Leg;
                PairHitTracker objPHTForThisStgy;
                if (isLeg1Hit)
                {
                    // Both branches read the same tracker fields, so isLeg1Hit does not change the
                    // outcome.
                    objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                    objPHTForThisStgy.isSqOffLeg1inProcess = true;
                    int User_Ref_Id = objPHTForThisStgy.SqOfUser_Ref_Id;
                    objOrder2Leg = dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise[User_Ref_Id];
                }
                else
                {
                    objPHTForThisStgy = dicCEEIdvsPairHitTracker[CEE.C_ID];
                    objPHTForThisStgy.isSqOffLeg1inProcess = true;
                    int User_Ref_Id = objPHTForThisStgy.SqOfUser_Ref_Id;

                    objOrder2Leg = dicStgyID2LOrderDetails[Stgy2L_ID].dicOrder2LStgywise[User_Ref_Id];
                }

                // Resolves the square-off one-leg order through objProcess.dicSheruIDvsUserID; an
                // unmapped id throws and is logged.
                Order1Leg objOrder1SqOffLeg = dicStgyID1LOrderDetails[Stgy2L_ID].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[objPHTForThisStgy.SqOffLeg1SheruId]];
                objOrder1SqOffLeg.AlertCode = Convert.ToInt32(Enum_AlertCode.SL1NEW2OF2_ORDER_LEG_1);


                // Stores New2Of2ErrorOrderPlaced in the entry-side stage map, the same value
                // HitProcessNew2Of2Error stores.
                if (dicHitCEEStatusNew.ContainsKey(CEE.C_ID))
                    dicHitCEEStatusNew[CEE.C_ID] = (int)Enum_CEEStatusNew.New2Of2ErrorOrderPlaced;
                else
                    dicHitCEEStatusNew.Add(CEE.C_ID, (int)Enum_CEEStatusNew.New2Of2ErrorOrderPlaced);
                SaveHitCEEStatus(CEE);
                General.AppendToFile(General.PathDailyLoggingTT, Fc4Ec2.Library.GlobalVariable.CONSTV.PIPEv + General.GetHoursMinutesSeconds(ref Stgy2L_ID) + "[LEG 1 : SL1New2Of2!]");

                SavePairHitTracker(objPHTForThisStgy, Stgy2L_ID);
                SaveOrder1Leg(objOrder1SqOffLeg, Stgy2L_ID);
                // The cancel is queued last, after both saves succeed.
                MainWindow.OrderCancelQueueWriteXML(objProcess, objOrder1SqOffLeg);


            }
            catch (Exception e)
            {
                General.PublishExceptionMsg(General.PathDailyLoggingTT, General.GetmethodName(General.Getmyfullname()), e);
            }
        }
    }
}
