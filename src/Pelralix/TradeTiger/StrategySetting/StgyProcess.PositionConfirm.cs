/*
 * Builds and records the orders for a two-leg pair strategy. GenerateOMCP builds square-off orders
 * that reverse each leg. GenerateNOMCP builds new entry orders whose first-sent leg also gets a
 * one-leg child order. ConfirmOrderPosn2Leg reprices and resends that leg's unfilled remainder.
 * Each method reads the pair from dic2LegStgys by strategy id and records its orders and reference
 * ids in shared dictionaries keyed by reference id, strategy id or C_ID. Prices arrive as integers
 * in hundredths and are divided by 100, and limit prices are moved by a tolerance, up for buys and
 * down for sells. ConfirmOrderPosn2Leg depends on the tracker, parent order and child order that
 * GenerateNOMCP leaves for the same pair, and every method catches and logs its own exceptions, so
 * a failed lookup stops it part-way without reaching the caller.
 */
using System;
using System.Diagnostics;
using System.Timers;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.TradeTigerLayer;


namespace Pelralix.TradeTiger.StrategySetting
{
    public partial class StgyProcess
    {
        /// <summary>
        /// Builds one square-off limit order covering both legs. isSqOffLeg1First picks which leg
        /// goes in the primary fields and which goes in the SE_ fields, and the else branch is the
        /// mirror image. BuyPrice and BuyQty always belong to leg 1 and SellPrice and SellQty to
        /// leg 2, whichever leg is sent first.
        /// </summary>
        private void GenerateOMCP(long PId, int BuyPrice, int BuyQty, int SellPrice, int SellQty, CustomPairParameters objCPParm)
        {
            try
            {
                // dic2LegStgys[PId] throws KeyNotFoundException for an unknown strategy id, which
                // goes straight to the catch before anything is recorded.
                if (dic2LegStgys[PId].isSqOffLeg1First == true)
                {
                    PairOrder objet = dic2LegStgys[PId];
                    Order2Leg objOrder = new Order2Leg();
                    // User_Ref_Id is read once and becomes the key in both dicUserIDvs2LStgyId and
                    // the strategy's order map, so it must not already be present in either.
                    objOrder.User_Ref_Id = User_Ref_Id;
                    objOrder.C_ID = objCPParm.C_ID;
                    objOrder.CustId = objet.CustId;
                    objOrder.Exchange = objet.Exchange1;
                    objOrder.Segment = objet.Segment1;
                    objOrder.Scrip = objet.Scrip1;
                    objOrder.Token = objet.Token1;
                    objOrder.OptType = objet.OptType1;
                    objOrder.StrikePrice = objet.StrikePrice1;
                    objOrder.LotSize = objet.LotSize1;
                    // A square-off reverses the entry side: when BuySell1 is 1, which
                    // GenerateNOMCP sends as a buy, this order sells, and any other value makes it
                    // buy.
                    objOrder.BuySell = objet.BuySell1 == 1 ? (int)BuySell.SELL : (int)BuySell.BUY;
                    objOrder.OrderQty = BuyQty;
                    // Prices arrive as integers in hundredths; a BuyPrice of 10050 becomes 100.50.
                    objOrder.OrderPrice = BuyPrice / 100f;

                    objOrder.SE_Exchange = objet.Exchange2;
                    objOrder.SE_Segment = objet.Segment2;
                    objOrder.SE_Scrip = objet.Scrip2;
                    objOrder.SE_Token = objet.Token2;
                    objOrder.SE_OptType = objet.OptType2;
                    objOrder.SE_StrikePrice = objet.StrikePrice2;
                    objOrder.SE_LotSize = objet.LotSize2;
                    objOrder.SE_BuySell = objet.BuySell2 == 1 ? (int)BuySell.SELL : (int)BuySell.BUY;
                    objOrder.SE_OrderQty = SellQty;
                    objOrder.SE_OrderPrice = SellPrice / 100f;

                    // Tolerances are stored by send order: the Leg1 fields hold the primary leg's
                    // tolerances, which is why the else branch swaps Tol1 with Tol2 and OptMktTol1
                    // with OptMktTol2.
                    objOrder.Leg1MktOrder_Tolerance = objCPParm.OptMktTol1;
                    objOrder.Leg2MktOrder_Tolerance = objCPParm.OptMktTol2;
                    objOrder.Leg1LmtOrder_Tolerance = objCPParm.Tol1;
                    objOrder.Leg2LmtOrder_Tolerance = objCPParm.Tol2;

                    objOrder.OrderType = (int)OrderType.SQOFF_LIMIT;
                    objOrder.isStoplossOrder = false;
                    objOrder.PCC = (int)PCC_Info.SQOFF;
                    objOrder.SE_RemoteOrderId = "";
                    objOrder.RMSCode = Helpers.StaticValues.Const_Option;
                    // Square-off orders get a fixed three retries, whereas new entries in
                    // GenerateNOMCP take NoOfTries from the parameters.
                    objOrder.RetryCounter = 3;
                    objOrder.RetrySqOfOrder_Diff_Ratio = objCPParm.RetrySqOfOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objet.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objet.SqOff_1L_Allowed;
                    objOrder.isWtAvg = objCPParm.isWtAvg;
                    objOrder.Depth_Qty = objCPParm.Depth1;
                    objOrder.SE_Depth_Qty = objCPParm.Depth2;
                    objOrder.SE_FillPct = StaticMethods.RatioToPercent(objCPParm.Leg1FillPct);
                    // A buy pays up and a sell gives way by the limit tolerance, to improve the
                    // chance of a fill. For example, an order price of 100.00 with Tol1 of 0.50
                    // gives a buy at 100.50 or a sell at 99.50.
                    if (objOrder.BuySell == (int)BuySell.BUY)  // LONG
                        objOrder.OrderPrice = objOrder.OrderPrice + objCPParm.Tol1;
                    else
                        objOrder.OrderPrice = objOrder.OrderPrice - objCPParm.Tol1;

                    // Dictionary.Add throws on a reference id that is already a key; up to this
                    // point nothing shared has been changed, but anything added after it stays in
                    // place if a later step throws.
                    dicUserIDvs2LStgyId.Add(objOrder.User_Ref_Id, PId);

                    // Creates the strategy's OrderMaster2L with its first order and appends to it
                    // on later calls, keying each order by its reference id.
                    if (dicStgyID2LOrderDetails.ContainsKey(PId))
                    {
                        dicStgyID2LOrderDetails[PId].dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                    }
                    else
                    {
                        OrderMaster2L objom = new OrderMaster2L();
                        objom.dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                        dicStgyID2LOrderDetails.Add(PId, objom);
                    }

                    // Reads the same PairOrder as objet and sets its status under that object's
                    // lock, so the write is serialized with any other code that locks this
                    // PairOrder; the other writes in this method are not locked.
                    PairOrder objTemp = dic2LegStgys[PId];
                    lock (objTemp)
                    {
                        objTemp.StgyStatus = (int)StgyStatus.REATEMPT_STARTED_1L;
                    }

                    // Adds the quantities now in flight to the running square-off blocks; a
                    // failure after this line leaves them added.
                    objCPParm.BlockedQtySqOf1 += BuyQty;
                    objCPParm.BlockedQtySqOf2 += SellQty;
                    // A stop-loss pair also closes itself to new entries by clearing
                    // isNewOrderAllowed.
                    if (objet.isStoplossOrder == true)
                        objCPParm.isNewOrderAllowed = false;
                    // State is saved before the order reaches objProcess.LogOrder, which runs only
                    // if every save before it returns normally.
                    SaveCPParmInDT(objCPParm);
                    LogManager.LogFileWrite(Globals.strategyLogger,
                              "Pair Stgy : " + PId + " submitted to SE-" + objOrder.User_Ref_Id);
                    SavePairOrderInDT(objet);
                    UpdateCPParmInDT(objCPParm);
                    objProcess.LogOrder(objOrder);
                }
                else
                {
                    // Mirror of the branch above with leg 2 as primary: leg 2's data, SellQty and
                    // SellPrice fill the main fields, and leg 1's data fills the SE_ fields.
                    PairOrder objet = dic2LegStgys[PId];
                    Order2Leg objOrder = new Order2Leg();
                    objOrder.User_Ref_Id = User_Ref_Id;
                    objOrder.C_ID = objCPParm.C_ID;
                    objOrder.CustId = objet.CustId;
                    objOrder.Exchange = objet.Exchange2;
                    objOrder.Segment = objet.Segment2;
                    objOrder.Scrip = objet.Scrip2;
                    objOrder.Token = objet.Token2;
                    objOrder.OptType = objet.OptType2;
                    objOrder.StrikePrice = objet.StrikePrice2;
                    objOrder.LotSize = objet.LotSize2;
                    objOrder.BuySell = objet.BuySell2 == 1 ? (int)BuySell.SELL : (int)BuySell.BUY;
                    objOrder.OrderQty = SellQty;
                    objOrder.OrderPrice = SellPrice / 100f;

                    objOrder.SE_Exchange = objet.Exchange1;
                    objOrder.SE_Segment = objet.Segment1;
                    objOrder.SE_Scrip = objet.Scrip1;
                    objOrder.SE_Token = objet.Token1;
                    objOrder.SE_OptType = objet.OptType1;
                    objOrder.SE_StrikePrice = objet.StrikePrice1;
                    objOrder.SE_LotSize = objet.LotSize1;
                    objOrder.SE_BuySell = objet.BuySell1 == 1 ? (int)BuySell.SELL : (int)BuySell.BUY;
                    objOrder.SE_OrderQty = BuyQty;
                    objOrder.SE_OrderPrice = BuyPrice / 100f;

                    objOrder.Leg1MktOrder_Tolerance = objCPParm.OptMktTol2;
                    objOrder.Leg2MktOrder_Tolerance = objCPParm.OptMktTol1;
                    objOrder.Leg1LmtOrder_Tolerance = objCPParm.Tol2;
                    objOrder.Leg2LmtOrder_Tolerance = objCPParm.Tol1;

                    objOrder.OrderType = (int)OrderType.SQOFF_LIMIT;
                    objOrder.isStoplossOrder = false;
                    objOrder.PCC = (int)PCC_Info.SQOFF;
                    objOrder.SE_RemoteOrderId = "";
                    objOrder.RMSCode = Helpers.StaticValues.Const_Option;
                    objOrder.RetryCounter = 3;
                    objOrder.RetrySqOfOrder_Diff_Ratio = objCPParm.RetrySqOfOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objet.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objet.SqOff_1L_Allowed;
                    objOrder.isWtAvg = objCPParm.isWtAvg;
                    // Depths swap along with the legs, so Depth_Qty always follows the primary
                    // leg.
                    objOrder.Depth_Qty = objCPParm.Depth2;
                    objOrder.SE_Depth_Qty = objCPParm.Depth1;
                    objOrder.SE_FillPct = StaticMethods.RatioToPercent(objCPParm.Leg1FillPct);
                    // Tol2 is the limit tolerance here because leg 2 is the primary leg in this
                    // branch.
                    if (objOrder.BuySell == (int)BuySell.BUY)  // LONG
                        objOrder.OrderPrice = objOrder.OrderPrice + objCPParm.Tol2;
                    else
                        objOrder.OrderPrice = objOrder.OrderPrice - objCPParm.Tol2;

                    dicUserIDvs2LStgyId.Add(objOrder.User_Ref_Id, PId);

                    if (dicStgyID2LOrderDetails.ContainsKey(PId))
                    {
                        dicStgyID2LOrderDetails[PId].dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                    }
                    else
                    {
                        OrderMaster2L objom = new OrderMaster2L();
                        objom.dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                        dicStgyID2LOrderDetails.Add(PId, objom);
                    }

                    PairOrder objTemp = dic2LegStgys[PId];
                    lock (objTemp)
                    {
                        objTemp.StgyStatus = (int)StgyStatus.REATEMPT_STARTED_1L;
                    }

                    // The blocks stay keyed to the strategy leg, as in GenerateNOMCP: BuyQty is
                    // leg 1's and SellQty leg 2's, though leg 2 is sent first here.
                    objCPParm.BlockedQtySqOf1 += BuyQty;
                    objCPParm.BlockedQtySqOf2 += SellQty;
                    if (objet.isStoplossOrder == true)
                        objCPParm.isNewOrderAllowed = false;
                    SaveCPParmInDT(objCPParm);
                    LogManager.LogFileWrite(Globals.strategyLogger,
                              "Pair Stgy : " + PId + " submitted to SE-" + objOrder.User_Ref_Id);
                    SavePairOrderInDT(objet);
                    UpdateCPParmInDT(objCPParm);
                    objProcess.LogOrder(objOrder);
                }

            }
            catch (Exception ex)
            {
                // Logs with the current stack frame; the method then returns normally, so a caller
                // sees no difference between a failed build and a successful one.
                StrategyLayer.LogError(Globals.strategyLogger, new StackTrace(new StackFrame(true)), ex);
            }
        }


        /// <summary>
        /// Builds a new entry in two layers: an Order2Leg parent describing both legs, and an
        /// Order1Leg child for the leg that isLeg1tobesent chooses to send first. It primes the
        /// PairHitTracker for the C_ID, in which NewLeg1 always means the first-sent leg, and sets
        /// the hit status to Leg1First_ATTEMPTED. Unlike GenerateOMCP, sides are kept as entered,
        /// so BuySell 1 gives a buy.
        /// </summary>
        private void GenerateNOMCP(long PId, int BuyPrice, int BuyQty, int SellPrice, int SellQty, CustomPairParameters objCPParm, bool isLeg1tobesent)
        {
            try
            {
                // The strategy lookup happens before either branch, so an unknown PId is caught
                // before any dictionary is touched.
                PairOrder objet = dic2LegStgys[PId];
                Order2Leg objOrder = new Order2Leg();
                if (isLeg1tobesent == true)
                {
                    objOrder.User_Ref_Id = User_Ref_Id;
                    objOrder.Exchange = objet.Exchange1;
                    objOrder.Segment = objet.Segment1;
                    objOrder.Scrip = objet.Scrip1;
                    objOrder.Token = objet.Token1;
                    objOrder.OptType = objet.OptType1;
                    objOrder.StrikePrice = objet.StrikePrice1;
                    objOrder.LotSize = objet.LotSize1;
                    objOrder.BuySell = objet.BuySell1 == 1 ? (int)BuySell.BUY : (int)BuySell.SELL;
                    objOrder.OrderQty = BuyQty;
                    objOrder.OrderPrice = BuyPrice / 100f;

                    objOrder.SE_Exchange = objet.Exchange2;
                    objOrder.SE_Segment = objet.Segment2;
                    objOrder.SE_Scrip = objet.Scrip2;
                    objOrder.SE_Token = objet.Token2;
                    objOrder.SE_OptType = objet.OptType2;
                    objOrder.SE_StrikePrice = objet.StrikePrice2;
                    objOrder.SE_LotSize = objet.LotSize2;
                    objOrder.SE_BuySell = objet.BuySell2 == 1 ? (int)BuySell.BUY : (int)BuySell.SELL;
                    objOrder.SE_OrderQty = SellQty;
                    objOrder.SE_OrderPrice = SellPrice / 100f;

                    // The parent is a plain limit order with NoOfTries retries, and no tolerance
                    // is added to its price, unlike the child below.
                    objOrder.OrderType = (int)OrderType.LIMIT;
                    objOrder.isStoplossOrder = false;
                    objOrder.PCC = (int)PCC_Info.NORMAL;
                    objOrder.SE_RemoteOrderId = "";
                    objOrder.RMSCode = Helpers.StaticValues.Const_Option;
                    objOrder.RetryCounter = objCPParm.NoOfTries;
                    objOrder.RetrySqOfOrder_Diff_Ratio = objCPParm.RetrySqOfOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objet.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objet.SqOff_1L_Allowed;
                    objOrder.isWtAvg = objCPParm.isWtAvg;
                    objOrder.Depth_Qty = objCPParm.Depth1;
                    objOrder.SE_Depth_Qty = objCPParm.Depth2;
                    objOrder.SE_FillPct = StaticMethods.RatioToPercent(objCPParm.Leg1FillPct);

                    if (dicStgyID2LOrderDetails.ContainsKey(PId))
                    {
                        dicStgyID2LOrderDetails[PId].dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                    }
                    else
                    {
                        OrderMaster2L objom = new OrderMaster2L();
                        objom.dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                        dicStgyID2LOrderDetails.Add(PId, objom);
                    }
                    PairHitTracker objHit;

                    // One tracker per C_ID is reused across entries: every progress field is reset
                    // to zero or empty so counts from an earlier hit do not carry into this one,
                    // and then the new quantities and prices are loaded.
                    if (dicCEEIdvsPairHitTracker.ContainsKey(objCPParm.C_ID))
                    {
                        objHit = dicCEEIdvsPairHitTracker[objCPParm.C_ID];
                        objHit.User_Ref_Id = objOrder.User_Ref_Id;
                        objHit.isNewLeg1inProcess = true;
                        // NewLeg1 is leg 1 in this branch, so it takes BuyQty and BuyPrice, with
                        // the price still in hundredths.
                        objHit.NewLeg1Qty = BuyQty;
                        objHit.NewLeg1Price = BuyPrice;
                        objHit.NewLeg2Qty = SellQty;
                        objHit.NewLeg2Price = SellPrice;
                        // NewLeg1SheruId starts at 0; ConfirmOrderPosn2Leg looks it up in
                        // objProcess.dicSheruIDvsUserID, and that lookup succeeds only once the id
                        // is a key of that map.
                        objHit.NewLeg1SheruId = 0;
                        objHit.NewLeg1TTSheruId = "";
                        objHit.NewLeg1OrderRMSCode = "";
                        objHit.NewLeg1ExchID = 0;
                        objHit.NewLeg2RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1ExecPrice = 0;
                        objHit.NewLeg2ExecQty = 0;
                        objHit.NewLeg2ExecPrice = 0;
                        // Tolerances go in leg-number order, not send order: in both branches the
                        // Leg1 fields take Tol1 and OptMktTol1.
                        objHit.Leg1MktOrder_Tolerance = objCPParm.OptMktTol1;
                        objHit.Leg2MktOrder_Tolerance = objCPParm.OptMktTol2;
                        objHit.Leg1LmtOrder_Tolerance = objCPParm.Tol1;
                        objHit.Leg2LmtOrder_Tolerance = objCPParm.Tol2;
                        objHit.isNewLeg2inProcess = false;
                    }
                    else
                    {
                        // First hit for this C_ID: the tracker gets the same starting values and
                        // is then registered under C_ID.
                        objHit = new PairHitTracker();
                        objHit.User_Ref_Id = objOrder.User_Ref_Id;
                        objHit.isNewLeg1inProcess = true;
                        objHit.NewLeg1Qty = BuyQty;
                        objHit.NewLeg1Price = BuyPrice;
                        objHit.NewLeg2Qty = SellQty;
                        objHit.NewLeg2Price = SellPrice;
                        objHit.NewLeg1SheruId = 0;
                        objHit.NewLeg1TTSheruId = "";
                        objHit.NewLeg1OrderRMSCode = "";
                        objHit.NewLeg1ExchID = 0;
                        objHit.NewLeg2RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1ExecPrice = 0;
                        objHit.NewLeg2ExecQty = 0;
                        objHit.NewLeg2ExecPrice = 0;
                        objHit.Leg1MktOrder_Tolerance = objCPParm.OptMktTol1;
                        objHit.Leg2MktOrder_Tolerance = objCPParm.OptMktTol2;
                        objHit.Leg1LmtOrder_Tolerance = objCPParm.Tol1;
                        objHit.Leg2LmtOrder_Tolerance = objCPParm.Tol2;
                        objHit.isNewLeg2inProcess = false;
                        dicCEEIdvsPairHitTracker.Add(objCPParm.C_ID, objHit);
                    }
                    // The child repeats the first leg as a one-leg limit order with market
                    // protection. Its reference id is a second read of User_Ref_Id, and both ids
                    // become keys in dicUserIDvs2LStgyId and dicUserIdvsCEnExId below, so the two
                    // reads must give different values or the second Add throws.
                    Order1Leg objChld = new Order1Leg();
                    objChld.User_Ref_Id = User_Ref_Id;
                    objChld.Exchange = objet.Exchange1;
                    objChld.Segment = objet.Segment1;
                    objChld.Scrip = objet.Scrip1;
                    objChld.Token = objet.Token1;
                    objChld.OptType = objet.OptType1;
                    objChld.StrikePrice = objet.StrikePrice1;
                    objChld.LotSize = objet.LotSize1;
                    objChld.BuySell = objet.BuySell1 == 1 ? (int)BuySell.BUY : (int)BuySell.SELL;
                    objChld.OrderType = (int)OrderType.LIMIT_MKT_PROTECT;
                    objChld.OrderQty = BuyQty;
                    objChld.OrderPrice = BuyPrice / 100f;
                    objChld.isStopLossOrder = false;
                    objChld.ExSegCode = (int)ExchSegment.NSECM;
                    objChld.RemoteOrderId = Helpers.StaticValues.Const_Option;
                    objChld.OrderOrigin = (int)OrderOrigin.AUTO_STGY;
                    // The child price is moved by the tracker's NewLeg1Tolerance, up for a buy and
                    // down for a sell; a BuySell that is neither leaves the price unchanged.
                    if (objChld.BuySell == (int)BuySell.BUY)  // LONG
                        objChld.OrderPrice = objChld.OrderPrice + objHit.NewLeg1Tolerance;
                    else if (objChld.BuySell == (int)BuySell.SELL)
                        objChld.OrderPrice = objChld.OrderPrice - objHit.NewLeg1Tolerance;
                    // NewLeg1Price now holds the child's adjusted price after the division by 100,
                    // replacing the hundredths value stored on the tracker above.
                    objHit.NewLeg1Price = objChld.OrderPrice;
                    // New-entry blocks are keyed by strategy leg: in both branches BuyQty adds to
                    // BlockedQtyNew1 and SellQty adds to BlockedQtyNew2.
                    objCPParm.BlockedQtyNew1 = objCPParm.BlockedQtyNew1 + BuyQty;
                    objCPParm.BlockedQtyNew2 = objCPParm.BlockedQtyNew2 + SellQty;
                    // Registers both reference ids against the strategy and the C_ID, and maps the
                    // child's id to the parent's in dicSheruID1LvsUserID2LHit, so the parent can
                    // be found from the child's id.
                    dicUserIDvs2LStgyId.Add(objOrder.User_Ref_Id, PId);
                    dicUserIdvsCEnExId.Add(objOrder.User_Ref_Id, objCPParm.C_ID);
                    dicSheruID1LvsUserID2LHit.Add(objChld.User_Ref_Id, objOrder.User_Ref_Id);
                    dicUserIDvs2LStgyId.Add(objChld.User_Ref_Id, PId);
                    dicUserIdvsCEnExId.Add(objChld.User_Ref_Id, objCPParm.C_ID);
                    // The child goes into the strategy's OrderMaster1L, which is created on first
                    // use; ConfirmOrderPosn2Leg later finds the child there.
                    if (dicStgyID1LOrderDetails.ContainsKey(PId))
                    {
                        dicStgyID1LOrderDetails[PId].dicOrder1LStgywise.Add(objChld.User_Ref_Id, objChld);
                    }
                    else
                    {
                        OrderMaster1L objom = new OrderMaster1L();
                        objom.dicOrder1LStgywise.Add(objChld.User_Ref_Id, objChld);
                        dicStgyID1LOrderDetails.Add(PId, objom);
                    }
                    // Whatever the C_ID's hit status held before is replaced with
                    // Leg1First_ATTEMPTED.
                    if (dicHitCEEStatusNew.ContainsKey(objCPParm.C_ID))
                        dicHitCEEStatusNew[objCPParm.C_ID] = (int)CPHitStatusNEW.Leg1First_ATTEMPTED;
                    else
                        dicHitCEEStatusNew.Add(objCPParm.C_ID, (int)CPHitStatusNEW.Leg1First_ATTEMPTED);

                    // Saves the parameters, pair, recovery record, tracker and child in that
                    // order. The method then passes the child to objProcess.LogOrderInFile,
                    // whereas ConfirmOrderPosn2Leg ends by sending its child with SendOrderto1L.
                    SaveCPParmInDT(objCPParm);
                    LogManager.LogFileWrite(Globals.strategyLogger, "NewCP : " + PId + ": Leg1 to be processed first");
                    SavePairOrderInDT(objet);
                    RecoveryPageLogger(objOrder, PId);
                    UpdateCPParmInDT(objCPParm);
                    SavePairHitTrackerInDT(objHit, PId);
                    SaveLeg1OrderInDT(objChld, PId);
                    objProcess.LogOrderInFile(objChld);
                }
                else
                {
                    // Mirror of the leg-1 branch with leg 2 sent first: leg 2's data, SellQty and
                    // SellPrice fill the parent's main fields and the child.
                    objOrder.User_Ref_Id = User_Ref_Id;
                    objOrder.Exchange = objet.Exchange2;
                    objOrder.Segment = objet.Segment2;
                    objOrder.Scrip = objet.Scrip2;
                    objOrder.Token = objet.Token2;
                    objOrder.OptType = objet.OptType2;
                    objOrder.StrikePrice = objet.StrikePrice2;
                    objOrder.LotSize = objet.LotSize2;
                    objOrder.BuySell = objet.BuySell2 == 1 ? (int)BuySell.BUY : (int)BuySell.SELL;
                    objOrder.OrderQty = SellQty;
                    objOrder.OrderPrice = SellPrice / 100f;

                    objOrder.SE_Exchange = objet.Exchange1;
                    objOrder.SE_Segment = objet.Segment1;
                    objOrder.SE_Scrip = objet.Scrip1;
                    objOrder.SE_Token = objet.Token1;
                    objOrder.SE_OptType = objet.OptType1;
                    objOrder.SE_StrikePrice = objet.StrikePrice1;
                    objOrder.SE_LotSize = objet.LotSize1;
                    objOrder.SE_BuySell = objet.BuySell1 == 1 ? (int)BuySell.BUY : (int)BuySell.SELL;
                    objOrder.SE_OrderQty = BuyQty;
                    objOrder.SE_OrderPrice = BuyPrice / 100f;

                    objOrder.OrderType = (int)OrderType.LIMIT;
                    objOrder.isStoplossOrder = false;
                    objOrder.PCC = (int)PCC_Info.NORMAL;
                    objOrder.SE_RemoteOrderId = "";
                    objOrder.RMSCode = Helpers.StaticValues.Const_Option;
                    objOrder.RetryCounter = objCPParm.NoOfTries;
                    objOrder.RetrySqOfOrder_Diff_Ratio = objCPParm.RetrySqOfOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objet.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objet.SqOff_1L_Allowed;
                    objOrder.isWtAvg = objCPParm.isWtAvg;
                    objOrder.Depth_Qty = objCPParm.Depth2;
                    objOrder.SE_Depth_Qty = objCPParm.Depth1;
                    objOrder.SE_FillPct = StaticMethods.RatioToPercent(objCPParm.Leg1FillPct);

                    if (dicStgyID2LOrderDetails.ContainsKey(PId))
                    {
                        dicStgyID2LOrderDetails[PId].dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                    }
                    else
                    {
                        OrderMaster2L objom = new OrderMaster2L();
                        objom.dicOrder2LStgywise.Add(objOrder.User_Ref_Id, objOrder);
                        dicStgyID2LOrderDetails.Add(PId, objom);
                    }
                    PairHitTracker objHit;

                    if (dicCEEIdvsPairHitTracker.ContainsKey(objCPParm.C_ID))
                    {
                        objHit = dicCEEIdvsPairHitTracker[objCPParm.C_ID];
                        objHit.User_Ref_Id = objOrder.User_Ref_Id;
                        objHit.isNewLeg1inProcess = true;
                        // NewLeg1 is the first-sent leg, so here it takes leg 2's SellQty and
                        // SellPrice, and NewLeg2 takes leg 1's BuyQty and BuyPrice.
                        objHit.NewLeg1Qty = SellQty;
                        objHit.NewLeg1Price = SellPrice;
                        objHit.NewLeg2Qty = BuyQty;
                        objHit.NewLeg2Price = BuyPrice;
                        objHit.NewLeg1SheruId = 0;
                        objHit.NewLeg1TTSheruId = "";
                        objHit.NewLeg1OrderRMSCode = "";
                        objHit.NewLeg1ExchID = 0;
                        objHit.NewLeg2RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1ExecPrice = 0;
                        objHit.NewLeg2ExecQty = 0;
                        objHit.NewLeg2ExecPrice = 0;
                        objHit.Leg1MktOrder_Tolerance = objCPParm.OptMktTol1;
                        objHit.Leg2MktOrder_Tolerance = objCPParm.OptMktTol2;
                        objHit.Leg1LmtOrder_Tolerance = objCPParm.Tol1;
                        objHit.Leg2LmtOrder_Tolerance = objCPParm.Tol2;
                        objHit.isNewLeg2inProcess = false;
                    }
                    else
                    {
                        objHit = new PairHitTracker();
                        objHit.User_Ref_Id = objOrder.User_Ref_Id;
                        objHit.isNewLeg1inProcess = true;
                        objHit.NewLeg1Qty = SellQty;
                        objHit.NewLeg1Price = SellPrice;
                        objHit.NewLeg2Qty = BuyQty;
                        objHit.NewLeg2Price = BuyPrice;
                        objHit.NewLeg1SheruId = 0;
                        objHit.NewLeg1TTSheruId = "";
                        objHit.NewLeg1OrderRMSCode = "";
                        objHit.NewLeg1ExchID = 0;
                        objHit.NewLeg2RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1RetryCounter = 0;
                        objHit.NewLeg1ExecQty = 0;
                        objHit.NewLeg1ExecPrice = 0;
                        objHit.NewLeg2ExecQty = 0;
                        objHit.NewLeg2ExecPrice = 0;
                        objHit.Leg1MktOrder_Tolerance = objCPParm.OptMktTol1;
                        objHit.Leg2MktOrder_Tolerance = objCPParm.OptMktTol2;
                        objHit.Leg1LmtOrder_Tolerance = objCPParm.Tol1;
                        objHit.Leg2LmtOrder_Tolerance = objCPParm.Tol2;
                        objHit.isNewLeg2inProcess = false;
                        dicCEEIdvsPairHitTracker.Add(objCPParm.C_ID, objHit);
                    }



                    // The child here is leg 2 with SellQty, priced from SellPrice, and the
                    // tolerance applied to it is still the tracker's NewLeg1Tolerance.
                    Order1Leg objChld = new Order1Leg();
                    objChld.User_Ref_Id = User_Ref_Id;
                    objChld.Exchange = objet.Exchange2;
                    objChld.Segment = objet.Segment2;
                    objChld.Scrip = objet.Scrip2;
                    objChld.Token = objet.Token2;
                    objChld.OptType = objet.OptType2;
                    objChld.StrikePrice = objet.StrikePrice2;
                    objChld.LotSize = objet.LotSize2;
                    objChld.BuySell = objet.BuySell2 == 1 ? (int)BuySell.BUY : (int)BuySell.SELL;
                    objChld.OrderType = (int)OrderType.LIMIT_MKT_PROTECT;
                    objChld.OrderQty = SellQty;
                    objChld.OrderPrice = SellPrice / 100f;
                    objChld.isStopLossOrder = false;
                    objChld.ExSegCode = (int)ExchSegment.NSECM;
                    objChld.RemoteOrderId = Helpers.StaticValues.Const_Option;
                    objChld.OrderOrigin = (int)OrderOrigin.AUTO_STGY;
                    if (objChld.BuySell == (int)BuySell.BUY)  // LONG
                        objChld.OrderPrice = objChld.OrderPrice + objHit.NewLeg1Tolerance;
                    else if (objChld.BuySell == (int)BuySell.SELL)
                        objChld.OrderPrice = objChld.OrderPrice - objHit.NewLeg1Tolerance;
                    objHit.NewLeg1Price = objChld.OrderPrice;
                    // Blocks stay keyed by strategy leg even though leg 2 is sent first.
                    objCPParm.BlockedQtyNew1 = objCPParm.BlockedQtyNew1 + BuyQty;
                    objCPParm.BlockedQtyNew2 = objCPParm.BlockedQtyNew2 + SellQty;

                    dicUserIDvs2LStgyId.Add(objOrder.User_Ref_Id, PId);
                    dicUserIdvsCEnExId.Add(objOrder.User_Ref_Id, objCPParm.C_ID);
                    dicSheruID1LvsUserID2LHit.Add(objChld.User_Ref_Id, objOrder.User_Ref_Id);
                    dicUserIDvs2LStgyId.Add(objChld.User_Ref_Id, PId);
                    dicUserIdvsCEnExId.Add(objChld.User_Ref_Id, objCPParm.C_ID);
                    if (dicStgyID1LOrderDetails.ContainsKey(PId))
                    {
                        dicStgyID1LOrderDetails[PId].dicOrder1LStgywise.Add(objChld.User_Ref_Id, objChld);
                    }
                    else
                    {
                        OrderMaster1L objom = new OrderMaster1L();
                        objom.dicOrder1LStgywise.Add(objChld.User_Ref_Id, objChld);
                        dicStgyID1LOrderDetails.Add(PId, objom);
                    }
                    if (dicHitCEEStatusNew.ContainsKey(objCPParm.C_ID))
                        dicHitCEEStatusNew[objCPParm.C_ID] = (int)CPHitStatusNEW.Leg1First_ATTEMPTED;
                    else
                        dicHitCEEStatusNew.Add(objCPParm.C_ID, (int)CPHitStatusNEW.Leg1First_ATTEMPTED);
                    SaveCPParmInDT(objCPParm);
                    LogManager.LogFileWrite(Globals.strategyLogger, "NewCP : " + PId + ": Leg2 to be processed first");
                    SavePairOrderInDT(objet);
                    RecoveryPageLogger(objOrder, PId);
                    UpdateCPParmInDT(objCPParm);
                    SavePairHitTrackerInDT(objHit, PId);
                    SaveLeg1OrderInDT(objChld, PId);
                    objProcess.LogOrderInFile(objChld);
                }
            }
            catch (Exception ex)
            {
                StrategyLayer.LogError(Globals.strategyLogger, new StackTrace(new StackFrame(true)), ex);
            }
        }

        /// <summary>
        /// Reprices an entry built by GenerateNOMCP and resends the unfilled part of its first-sent
        /// leg. It writes the new prices into the tracker for the C_ID and into the parent
        /// Order2Leg found under the tracker's reference id. Then, if any of the first leg is still
        /// open, it cuts the child down to the remainder, reprices it with tolerance, marks it as
        /// market-protect and sends it. isLeg1tobesent must match the value given to GenerateNOMCP,
        /// since it decides which price becomes NewLeg1Price.
        /// </summary>
        private void ConfirmOrderPosn2Leg(long PId, int BuyPrice, int BuyQty, int SellPrice, int SellQty, CustomPairParameters objCPParm, bool isLeg1tobesent)
        {
            try
            {
                Order2Leg objOrder;
                PairHitTracker objHit;
                int refId = 0;
                if (isLeg1tobesent == true)
                {
                    // The tracker lookup throws when no tracker exists for this C_ID; the parent
                    // lookup below runs after the tracker has already been changed, so a throw
                    // there leaves those changes in place.
                    objHit = dicCEEIdvsPairHitTracker[objCPParm.C_ID];
                    objHit.isNewLeg1inProcess = true;
                    // Tracker prices are kept in hundredths here, and the parent's prices are
                    // divided by 100.
                    objHit.NewLeg1Price = BuyPrice;
                    objHit.NewLeg2Price = SellPrice;
                    refId = objHit.User_Ref_Id;
                    objOrder = dicStgyID2LOrderDetails[PId].dicOrder2LStgywise[refId];
                    objOrder.OrderPrice = BuyPrice / 100f;
                    objOrder.SE_OrderPrice = SellPrice / 100f;
                }
                else
                {
                    objHit = dicCEEIdvsPairHitTracker[objCPParm.C_ID];
                    objHit.isNewLeg1inProcess = true;
                    objHit.NewLeg1Price = SellPrice;
                    objHit.NewLeg2Price = BuyPrice;
                    refId = objHit.User_Ref_Id;
                    objOrder = dicStgyID2LOrderDetails[PId].dicOrder2LStgywise[refId];
                    objOrder.OrderPrice = SellPrice / 100f;
                    objOrder.SE_OrderPrice = BuyPrice / 100f;
                }
                // Only the unfilled remainder of the first leg is resent: with NewLeg1Qty 75 and
                // NewLeg1ExecQty 25, the child goes out for 50 with OrderExecQty 25. If nothing
                // remains, only the in-memory tracker and parent prices change; nothing is saved
                // or sent and the hit status stays as it was.
                if (objHit.NewLeg1Qty - objHit.NewLeg1ExecQty > 0)
                {
                    // Finds the child by mapping NewLeg1SheruId to a reference id through
                    // objProcess.dicSheruIDvsUserID; an id that is not a key throws, and the catch
                    // logs it.
                    Order1Leg objChld = dicStgyID1LOrderDetails[PId].dicOrder1LStgywise[objProcess.dicSheruIDvsUserID[objHit.NewLeg1SheruId]];
                    objChld.OrderQty = objHit.NewLeg1Qty - objHit.NewLeg1ExecQty;
                    // The tracker price is in hundredths at this point, so 10050 becomes 100.50; a
                    // buy with a tolerance of 0.50 then goes out at 101.00.
                    objChld.OrderPrice = (float)objHit.NewLeg1Price / 100f;
                    objChld.OrderExecQty = objHit.NewLeg1ExecQty;
                    
                    // The child is reused rather than recreated, so its reference id and its
                    // entries in the maps stay the same; only quantity, price, executed quantity
                    // and origin change.
                    objChld.OrderOrigin = (int)OrderOrigin.AUTO_STGY_MKT_PROTECT;
                    if (objChld.BuySell == (int)BuySell.BUY)  // LONG
                        objChld.OrderPrice = objChld.OrderPrice + objHit.NewLeg1Tolerance;
                    else if (objChld.BuySell == (int)BuySell.SELL)
                        objChld.OrderPrice = objChld.OrderPrice - objHit.NewLeg1Tolerance;
                    objHit.NewLeg1Price = objChld.OrderPrice;

                    // The status moves to Leg1MktProt_ATTEMPTED before the save and the send.
                    if (dicHitCEEStatusNew.ContainsKey(objCPParm.C_ID))
                        dicHitCEEStatusNew[objCPParm.C_ID] = (int)CPHitStatusNEW.Leg1MktProt_ATTEMPTED;
                    else
                        dicHitCEEStatusNew.Add(objCPParm.C_ID, (int)CPHitStatusNEW.Leg1MktProt_ATTEMPTED);
                    SaveCPParmInDT(objCPParm);
                    LogManager.LogFileWrite(Globals.strategyLogger, "NewCP : " + PId + ": Leg1 - ConfirmOrderPositionIn2Leg");
                    SavePairHitTrackerInDT(objHit, PId);
                    SaveLeg1OrderInDT(objChld, PId);
                    // The send comes last, after the tracker and child are saved, so the stored
                    // state already describes the resent order.
                    objProcess.SendOrderto1L(objChld);
                }
            }
            catch (Exception ex)
            {
                // Logs and returns normally, so the caller cannot tell whether the resend
                // happened.
                StrategyLayer.LogError(Globals.strategyLogger, new StackTrace(new StackFrame(true)), ex);
            }
        }
    }
}
