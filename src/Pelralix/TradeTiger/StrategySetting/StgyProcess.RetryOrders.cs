/*
 * Builds and sends retry orders for two-leg pair strategies, for both entry and square-off, and
 * routes order updates to handlers by fill status. Each placing method copies the strategy's
 * instruments from dic2LegStgys into a new Order2Leg, and a flag picks which strategy leg becomes
 * the order's first leg. It then registers the order in dicUserIDvs2LStgyId and
 * dicStgyID2LOrderDetails, marks the strategy as processing, adds the quantities to the blocked
 * totals in the custom parameters and refreshes the grids, and only then sends the order.
 * EntryOrderRequired later uses the same dicUserIDvs2LStgyId registration to decide whether an
 * incoming order update belongs to a strategy placed here.
 */
namespace Pelralix.TradeTiger.StrategySetting
{
    using System;
    using System.Reflection;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;


    public partial class StgyProcess
    {
        /// <summary>
        /// Places an entry retry for strategy StgyId. Here price, Qty and Tol1 belong to strategy
        /// leg 1, and price2, Qty2 and Tol2 belong to strategy leg 2. The two prices are integers
        /// in hundredths. A StgyId that is absent from dic2LegStgys throws KeyNotFoundException at
        /// the first lookup, which the catch logs, so nothing is registered or sent. An exception
        /// at a later step stops the method after whatever bookkeeping has already run.
        /// </summary>
        private void PlaceEntryRetryOrder(long StgyId, int price, int Qty, int price2 ,int Qty2, CustomPairParameters customParams)
        {
            try
            {
                // When isLeg1First is set, strategy leg 1 is sent as the order's first leg.
                // Otherwise the else branch mirrors every leg-specific field so that strategy leg
                // 2 goes first.
                if (dic2LegStgys[StgyId].isLeg1First)
                {
                    var objPairOrder = dic2LegStgys[StgyId];
                    var objOrder = Order2Leg.CreateNewOrder();
                    objOrder.CompID_1L = compID1L;
                    objOrder.C_ID = customParams.C_ID;
                    objOrder.CustId = objPairOrder.CustId;
                    objOrder.Exchange_1L = objPairOrder.Exchange1;
                    objOrder.Segment_1L = objPairOrder.Segment1;
                    objOrder.Scrip_1L = objPairOrder.Scrip1;
                    objOrder.ScripToken_1L = objPairOrder.Token1;
                    objOrder.OptType_1L = objPairOrder.OptType1;
                    objOrder.Strikeprice_1L = objPairOrder.StrikePrice1;
                    objOrder.Lotsize_1L = objPairOrder.LotSize1;
                    objOrder.BuySell_1L = objPairOrder.BuySell1;
                    objOrder.OrderQty_1L = Qty;
                    // The integer price is scaled down by 100, so 12345 becomes 123.45. The float
                    // cast happens before the division, so the fraction is kept instead of being
                    // lost to integer division.
                    objOrder.Price_1L = (float)price / 100;
                    objOrder.Exchange_2L = objPairOrder.Exchange2;
                    objOrder.Segment_2L = objPairOrder.Segment2;
                    objOrder.Scrip_2L = objPairOrder.Scrip2;
                    objOrder.ScripToken_2L = objPairOrder.Token2;
                    objOrder.OptType_2L = objPairOrder.OptType2;
                    objOrder.Strikeprice_2L = objPairOrder.StrikePrice2;
                    objOrder.Lotsize_2L = objPairOrder.LotSize2;
                    objOrder.BuySell_2L = objPairOrder.BuySell2;
                    objOrder.OrderQty_2L = Qty2;
                    objOrder.Price_2L = (float)price2 / 100;
                    objOrder.OptMktTol_1L = customParams.OptMktTol1;
                    objOrder.OptMktTol_2L = customParams.OptMktTol2;
                    objOrder.Tol_Points_1L = customParams.Tol1;
                    objOrder.Tol_Points_2L = customParams.Tol2;
                    objOrder.OrderType = (int)Shared.OrderTypes.PairOrder;
                    objOrder.IsAMO = false;
                    objOrder.StatusReason = "";
                    objOrder.Remarks = "";
                    objOrder.Status = (int)Shared.StgyStatus.Entry_Order_Processing;
                    objOrder.OptimizationLevel = 3;
                    objOrder.RetryOrder_Diff_Ratio = customParams.RetryOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objPairOrder.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objPairOrder.SqOff_1L_Allowed;
                    objOrder.isWtAvg = customParams.isWtAvg;
                    objOrder.Depth1 = customParams.Depth1;
                    objOrder.Depth2 = customParams.Depth2;
                    objOrder.Leg1FillPct = Shared.ConvertCPPercentToFloat(customParams.Leg1FillPct); 

                    // check for chasing buy and sell
                    if (objOrder.BuySell_1L == 1)
                        objOrder.Price_1L = objOrder.LTP_1L + customParams.Tol1;
                    else
                        objOrder.Price_1L = objOrder.LTP_1L - customParams.Tol1;

                    // The chase step above replaces the Price_1L just derived from price. A buy
                    // (BuySell 1) is priced at LTP_1L plus Tol1, and any other side at LTP_1L
                    // minus Tol1. For example, LTP 250.00 and Tol 0.50 give 250.50 for a buy and
                    // 249.50 for a sell. For the first leg, the passed price therefore survives
                    // only in the log line. The order id is then mapped to its strategy, and
                    // Dictionary.Add throws if the id is already present; the catch logs that and
                    // the order is not sent.
                    dicUserIDvs2LStgyId.Add(objOrder.Order2LID, StgyId);

                    // Each strategy keeps one OrderMaster2L that holds all its pair orders by
                    // order id. The first order for a strategy creates it, and later orders are
                    // appended to it.
                    if (dicStgyID2LOrderDetails.ContainsKey(StgyId))
                        dicStgyID2LOrderDetails[StgyId]
                            .dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                    else
                    {
                        var objOrderMaster2L = OrderMaster2L.CreateNewOrderMaster2L();
                        objOrderMaster2L.dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                        dicStgyID2LOrderDetails.Add(StgyId, objOrderMaster2L);
                    }

                    // The status write happens under a lock on the strategy object itself, so it
                    // is serialised with any other code that locks the same instance.
                    lock (dic2LegStgys[StgyId])
                    {
                        dic2LegStgys[StgyId].StgyStatus = (int)Shared.StgyStatus.Entry_Order_Processing;

                    }

                    // Blocked quantities accumulate on every call, so two retries of 10 each leave
                    // BlockedQtyNew1 20 higher. The totals are kept per strategy leg, not per
                    // order leg.
                    customParams.BlockedQtyNew1 = customParams.BlockedQtyNew1 + Qty;
                    customParams.BlockedQtyNew2 = customParams.BlockedQtyNew2 + Qty2;

                    UpdateGridWithCustParms(customParams);
                    // Send NEw Order FIX message for Leg1
                    StrategyMasterLogger.Instance.AppendToLogFile("validateExposureAndplaceOrder() NOL EntryRetryOrder Stgy# " +
                                                         StgyId + " Order# " + objOrder.Order2LID + " Price_1L " + price + " Qty_1L " + Qty + " Price_2L " + price2 + " Qty_2L " + Qty2);

                    // The order is already registered in both dictionaries before the grid and
                    // table updates and before sendMessageNOL. A reply carrying this Order2LID can
                    // therefore be matched back to StgyId by EntryOrderRequired.
                    UpdateFixMessagesTableWithNewOrder2L(objPairOrder);
                    UpdateCustomBckGridControlWithCustParms(customParams);

                    // send message
                    objProcess.sendMessageNOL(objOrder);
                }
                else
                {
                    // The same steps run here with the legs swapped. Strategy leg 2's instrument,
                    // side, Qty2, price2, Tol2 and OptMktTol2 fill the order's _1L fields, and
                    // strategy leg 1 fills the _2L fields.
                    var objPairOrder = dic2LegStgys[StgyId];
                    var objOrder = Order2Leg.CreateNewOrder();
                    objOrder.CompID_1L = compID1L;
                    objOrder.C_ID = customParams.C_ID;
                    objOrder.CustId = objPairOrder.CustId;
                    objOrder.Exchange_1L = objPairOrder.Exchange2;
                    objOrder.Segment_1L = objPairOrder.Segment2;
                    objOrder.Scrip_1L = objPairOrder.Scrip2;
                    objOrder.ScripToken_1L = objPairOrder.Token2;
                    objOrder.OptType_1L = objPairOrder.OptType2;
                    objOrder.Strikeprice_1L = objPairOrder.StrikePrice2;
                    objOrder.Lotsize_1L = objPairOrder.LotSize2;
                    objOrder.BuySell_1L = objPairOrder.BuySell2;
                    objOrder.OrderQty_1L = Qty2;
                    objOrder.Price_1L = (float)price2 / 100;
                    objOrder.Exchange_2L = objPairOrder.Exchange1;
                    objOrder.Segment_2L = objPairOrder.Segment1;
                    objOrder.Scrip_2L = objPairOrder.Scrip1;
                    objOrder.ScripToken_2L = objPairOrder.Token1;
                    objOrder.OptType_2L = objPairOrder.OptType1;
                    objOrder.Strikeprice_2L = objPairOrder.StrikePrice1;
                    objOrder.Lotsize_2L = objPairOrder.LotSize1;
                    objOrder.BuySell_2L = objPairOrder.BuySell1;
                    objOrder.OrderQty_2L = Qty;
                    objOrder.Price_2L = (float)price / 100;
                    objOrder.OptMktTol_1L = customParams.OptMktTol2;
                    objOrder.OptMktTol_2L = customParams.OptMktTol1;
                    objOrder.Tol_Points_1L = customParams.Tol2;
                    objOrder.Tol_Points_2L = customParams.Tol1;
                    objOrder.OrderType = (int)Shared.OrderTypes.PairOrder;
                    objOrder.IsAMO = false;
                    objOrder.StatusReason = "";
                    objOrder.Remarks = "";
                    objOrder.Status = (int)Shared.StgyStatus.Entry_Order_Processing;
                    objOrder.OptimizationLevel = 3;
                    objOrder.RetryOrder_Diff_Ratio = customParams.RetryOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objPairOrder.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objPairOrder.SqOff_1L_Allowed;
                    objOrder.isWtAvg = customParams.isWtAvg;
                    objOrder.Depth1 = customParams.Depth1;
                    objOrder.Depth2 = customParams.Depth2;
                    objOrder.Leg1FillPct = Shared.ConvertCPPercentToFloat(customParams.Leg1FillPct);

                    // The chase uses Tol2 because the order's first leg is strategy leg 2. A buy
                    // at LTP 80.00 with Tol2 0.25 is priced at 80.25.
                    if (objOrder.BuySell_1L == 1)
                        objOrder.Price_1L = objOrder.LTP_1L + customParams.Tol2;
                    else
                        objOrder.Price_1L = objOrder.LTP_1L - customParams.Tol2;

                    dicUserIDvs2LStgyId.Add(objOrder.Order2LID, StgyId);
                    if (dicStgyID2LOrderDetails.ContainsKey(StgyId))
                        dicStgyID2LOrderDetails[StgyId]
                            .dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                    else
                    {
                        var objOrderMaster2L = OrderMaster2L.CreateNewOrderMaster2L();
                        objOrderMaster2L.dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                        dicStgyID2LOrderDetails.Add(StgyId, objOrderMaster2L);
                    }

                    lock (dic2LegStgys[StgyId])
                    {
                        dic2LegStgys[StgyId].StgyStatus = (int)Shared.StgyStatus.Entry_Order_Processing;

                    }

                    // Although the legs are swapped in the order, Qty still goes to BlockedQtyNew1
                    // and Qty2 to BlockedQtyNew2, which keeps the totals in strategy-leg terms.
                    customParams.BlockedQtyNew1 = customParams.BlockedQtyNew1 + Qty;
                    customParams.BlockedQtyNew2 = customParams.BlockedQtyNew2 + Qty2;

                    UpdateGridWithCustParms(customParams);
                    StrategyMasterLogger.Instance.AppendToLogFile("validateExposureAndplaceOrder() NOL EntryRetryOrder Stgy# " +
                                                         StgyId + " Order# " + objOrder.Order2LID + " Price_1L " + price + " Qty_1L " + Qty + " Price_2L " + price2 + " Qty_2L " + Qty2);

                    UpdateFixMessagesTableWithNewOrder2L(objPairOrder);
                    UpdateCustomBckGridControlWithCustParms(customParams);
                    // send message
                    objProcess.sendMessageNOL(objOrder);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged under this method's name, taken from
                // MethodBase.GetCurrentMethod().Name. It is not rethrown, so the caller gets no
                // signal that the retry was not placed.
                StrategyMasterLogger.Instance.AppendToLogFile(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Places a square-off retry using the same construction as the entry retry, with four
        /// differences. Each leg's side is reversed to close the position, isSqOffLeg1First picks
        /// the first leg, RetrySqOfOrder_Diff_Ratio replaces the entry ratio, and the quantities go
        /// to the square-off blocked totals. A missing StgyId or a duplicate order id ends the
        /// method in the catch, as on the entry path.
        /// </summary>
        private void PlaceSqOfRetryOrder(long StgyId, int price, int Qty, int price2, int Qty2, CustomPairParameters customParams)
        {
            try
            {
                if (dic2LegStgys[StgyId].isSqOffLeg1First)
                {
                    var objPairOrder = dic2LegStgys[StgyId];
                    var objOrder = Order2Leg.CreateNewOrder();
                    objOrder.CompID_1L = compID1L;
                    objOrder.C_ID = customParams.C_ID;
                    objOrder.CustId = objPairOrder.CustId;
                    objOrder.Exchange_1L = objPairOrder.Exchange1;
                    objOrder.Segment_1L = objPairOrder.Segment1;
                    objOrder.Scrip_1L = objPairOrder.Scrip1;
                    objOrder.ScripToken_1L = objPairOrder.Token1;
                    objOrder.OptType_1L = objPairOrder.OptType1;
                    objOrder.Strikeprice_1L = objPairOrder.StrikePrice1;
                    objOrder.Lotsize_1L = objPairOrder.LotSize1;
                    // The side is inverted: 1 becomes 2 and every other value becomes 1, so a
                    // value outside 1 and 2 also maps to 1.
                    objOrder.BuySell_1L = (objPairOrder.BuySell1 == 1) ? 2 : 1;
                    objOrder.OrderQty_1L = Qty;
                    objOrder.Price_1L = (float)price / 100;
                    objOrder.Exchange_2L = objPairOrder.Exchange2;
                    objOrder.Segment_2L = objPairOrder.Segment2;
                    objOrder.Scrip_2L = objPairOrder.Scrip2;
                    objOrder.ScripToken_2L = objPairOrder.Token2;
                    objOrder.OptType_2L = objPairOrder.OptType2;
                    objOrder.Strikeprice_2L = objPairOrder.StrikePrice2;
                    objOrder.Lotsize_2L = objPairOrder.LotSize2;
                    objOrder.BuySell_2L = (objPairOrder.BuySell2 == 1) ? 2 : 1;
                    objOrder.OrderQty_2L = Qty2;
                    objOrder.Price_2L = (float)price2 / 100;
                    objOrder.OptMktTol_1L = customParams.OptMktTol1;
                    objOrder.OptMktTol_2L = customParams.OptMktTol2;
                    objOrder.Tol_Points_1L = customParams.Tol1;
                    objOrder.Tol_Points_2L = customParams.Tol2;
                    objOrder.OrderType = (int)Shared.OrderTypes.PairOrder;
                    objOrder.IsAMO = false;
                    objOrder.StatusReason = "";
                    objOrder.Remarks = "";
                    // The order carries the square-off processing status. Further down, the
                    // strategy's own status is set to Entry_Order_Processing, the same value the
                    // entry path writes.
                    objOrder.Status = (int)Shared.StgyStatus.Positional_SqOf_Order_Processing;
                    objOrder.OptimizationLevel = 3;
                    objOrder.RetryOrder_Diff_Ratio = customParams.RetrySqOfOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objPairOrder.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objPairOrder.SqOff_1L_Allowed;
                    objOrder.isWtAvg = customParams.isWtAvg;
                    objOrder.Depth1 = customParams.Depth1;
                    objOrder.Depth2 = customParams.Depth2;
                    objOrder.Leg1FillPct = Shared.ConvertCPPercentToFloat(customParams.Leg1FillPct);

                    // check for chasing buy and sell
                    if (objOrder.BuySell_1L == 1)
                        objOrder.Price_1L = objOrder.LTP_1L + customParams.Tol1;
                    else
                        objOrder.Price_1L = objOrder.LTP_1L - customParams.Tol1;

                    // Because the side was inverted, the chase above follows the closing side. A
                    // leg with BuySell1 of 1 is now a sell, priced at LTP_1L minus Tol1, so LTP
                    // 120.00 with Tol1 0.40 gives 119.60.
                    dicUserIDvs2LStgyId.Add(objOrder.Order2LID, StgyId);

                    if (dicStgyID2LOrderDetails.ContainsKey(StgyId))
                        dicStgyID2LOrderDetails[StgyId]
                            .dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                    else
                    {
                        var objOrderMaster2L = OrderMaster2L.CreateNewOrderMaster2L();
                        objOrderMaster2L.dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                        dicStgyID2LOrderDetails.Add(StgyId, objOrderMaster2L);
                    }

                    lock (dic2LegStgys[StgyId])
                    {
                        dic2LegStgys[StgyId].StgyStatus = (int)Shared.StgyStatus.Entry_Order_Processing;
                    }

                    // Square-off quantities accumulate in BlockedQtySqOf1 and BlockedQtySqOf2,
                    // separate from the entry totals in BlockedQtyNew1 and BlockedQtyNew2. As on
                    // the entry path, Qty and Qty2 stay in strategy-leg terms.
                    customParams.BlockedQtySqOf1 = customParams.BlockedQtySqOf1 + Qty;
                    customParams.BlockedQtySqOf2 = customParams.BlockedQtySqOf2 + Qty2;

                    // For a stop-loss strategy, placing the square-off also blocks further new
                    // orders and records that the stop-loss was hit. Both flags are set before the
                    // grid refresh, so the grid shows them.
                    if (objPairOrder.isStoplossOrder)
                    {
                        customParams.isNewOrderAllowed = false;
                        customParams.IsStoplossHit = true;
                    }

                    UpdateGridWithCustParms(customParams);
                    // Send NEw Order FIX message for Leg1
                    StrategyMasterLogger.Instance.AppendToLogFile("validateExposureAndplaceOrder() NOL SqOffRetryOrder Stgy# " +
                                                         StgyId + " Order# " + objOrder.Order2LID);

                    UpdateFixMessagesTableWithNewOrder2L(objPairOrder);
                    UpdateCustomBckGridControlWithCustParms(customParams);

                    // send message
                    objProcess.sendMessageNOL(objOrder);
                }
                else
                {
                    var objPairOrder = dic2LegStgys[StgyId];
                    var objOrder = Order2Leg.CreateNewOrder();
                    objOrder.CompID_1L = compID1L;
                    objOrder.C_ID = customParams.C_ID;
                    objOrder.CustId = objPairOrder.CustId;
                    objOrder.Exchange_1L = objPairOrder.Exchange2;
                    objOrder.Segment_1L = objPairOrder.Segment2;
                    objOrder.Scrip_1L = objPairOrder.Scrip2;
                    objOrder.ScripToken_1L = objPairOrder.Token2;
                    objOrder.OptType_1L = objPairOrder.OptType2;
                    objOrder.Strikeprice_1L = objPairOrder.StrikePrice2;
                    objOrder.Lotsize_1L = objPairOrder.LotSize2;
                    // Strategy leg 2 goes first here, with its side inverted the same way. Its
                    // Qty2, price2, Tol2 and OptMktTol2 move to the order's _1L fields.
                    objOrder.BuySell_1L = (objPairOrder.BuySell2 == 1) ? 2 : 1;
                    objOrder.OrderQty_1L = Qty2;
                    objOrder.Price_1L = (float)price2 / 100;
                    objOrder.Exchange_2L = objPairOrder.Exchange1;
                    objOrder.Segment_2L = objPairOrder.Segment1;
                    objOrder.Scrip_2L = objPairOrder.Scrip1;
                    objOrder.ScripToken_2L = objPairOrder.Token1;
                    objOrder.OptType_2L = objPairOrder.OptType1;
                    objOrder.Strikeprice_2L = objPairOrder.StrikePrice1;
                    objOrder.Lotsize_2L = objPairOrder.LotSize1;
                    objOrder.BuySell_2L = (objPairOrder.BuySell1 == 1) ? 2 : 1;
                    objOrder.OrderQty_2L = Qty;
                    objOrder.Price_2L = (float)price / 100;
                    objOrder.OptMktTol_1L = customParams.OptMktTol2;
                    objOrder.OptMktTol_2L = customParams.OptMktTol1;
                    objOrder.Tol_Points_1L = customParams.Tol2;
                    objOrder.Tol_Points_2L = customParams.Tol1;
                    objOrder.OrderType = (int)Shared.OrderTypes.PairOrder;
                    objOrder.IsAMO = false;
                    objOrder.StatusReason = "";
                    objOrder.Remarks = "";
                    objOrder.Status = (int)Shared.StgyStatus.Positional_SqOf_Order_Processing;
                    objOrder.OptimizationLevel = 3;
                    objOrder.RetryOrder_Diff_Ratio = customParams.RetrySqOfOrder_Diff_Ratio;
                    objOrder.MinPL1Leg = objPairOrder.MinPL1Leg;
                    objOrder.SqOff_1L_Allowed = objPairOrder.SqOff_1L_Allowed;
                    objOrder.isWtAvg = customParams.isWtAvg;
                    objOrder.Depth1 = customParams.Depth1;
                    objOrder.Depth2 = customParams.Depth2;
                    objOrder.Leg1FillPct = Shared.ConvertCPPercentToFloat(customParams.Leg1FillPct);

                    // The chase uses Tol2 because the first order leg is strategy leg 2 after the
                    // side inversion.
                    if (objOrder.BuySell_1L == 1)
                        objOrder.Price_1L = objOrder.LTP_1L + customParams.Tol2;
                    else
                        objOrder.Price_1L = objOrder.LTP_1L - customParams.Tol2;

                    dicUserIDvs2LStgyId.Add(objOrder.Order2LID, StgyId);
                    if (dicStgyID2LOrderDetails.ContainsKey(StgyId))
                        dicStgyID2LOrderDetails[StgyId]
                            .dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                    else
                    {
                        var objOrderMaster2L = OrderMaster2L.CreateNewOrderMaster2L();
                        objOrderMaster2L.dicOrder2LStgywise.Add(objOrder.Order2LID, objOrder);
                        dicStgyID2LOrderDetails.Add(StgyId, objOrderMaster2L);
                    }

                    lock (dic2LegStgys[StgyId])
                    {
                        dic2LegStgys[StgyId].StgyStatus = (int)Shared.StgyStatus.Entry_Order_Processing;
                    }

                    customParams.BlockedQtySqOf1 = customParams.BlockedQtySqOf1 + Qty;
                    customParams.BlockedQtySqOf2 = customParams.BlockedQtySqOf2 + Qty2;

                    // In this branch, a stop-loss square-off only clears isNewOrderAllowed, and
                    // IsStoplossHit is left as it was.
                    if (objPairOrder.isStoplossOrder)
                    {
                        customParams.isNewOrderAllowed = false;
                    }

                    UpdateGridWithCustParms(customParams);
                    StrategyMasterLogger.Instance.AppendToLogFile("validateExposureAndplaceOrder() NOL SqOffRetryOrder Stgy# " +
                                                         StgyId + " Order# " + objOrder.Order2LID);

                    UpdateFixMessagesTableWithNewOrder2L(objPairOrder);
                    UpdateCustomBckGridControlWithCustParms(customParams);
                    // send message
                    objProcess.sendMessageNOL(objOrder);
                }
            }
            catch (Exception ex)
            {
                // Failures are logged and swallowed here, as on the entry path, so no order is
                // sent and the caller is not told.
                StrategyMasterLogger.Instance.AppendToLogFile(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Dispatches an order update to the handler for its fill state. Updates whose Order2LID
        /// was never registered by the placing methods are ignored, as are statuses outside the
        /// four cases handled below.
        /// </summary>
        private void EntryOrderRequired(Order2Leg newOrder, int i)
        {
            try
            {
                if (dicUserIDvs2LStgyId.ContainsKey(newOrder.Order2LID))
                {
                    // Shared.GetCurrentOrderStatus derives the status from the order itself. Entry
                    // fills and square-off fills go to separate handlers.
                    switch (Shared.GetCurrentOrderStatus(newOrder))
                    {
                        case (int)Shared.StgyStatus.Leg1Filled:
                            EntryOrderRequired_Leg1Filled(newOrder);
                            break;
                        case (int)Shared.StgyStatus.Leg2Filled:
                            EntryOrderRequired_Leg2Filled(newOrder);
                            break;
                        case (int)Shared.StgyStatus.Square_Off_Leg1Filled:
                            EntryOrderRequired_SqOf_Leg1Filled(newOrder);
                            break;
                        case (int)Shared.StgyStatus.Square_Off_Leg2Filled:
                            EntryOrderRequired_SqOf_Leg2Filled(newOrder);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                StrategyMasterLogger.Instance.AppendToLogFile(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        private void EntryOrderRequired_Leg1Filled(Order2Leg newOrder)
        {
        }

        private void EntryOrderRequired_Leg2Filled(Order2Leg newOrder)
        {
        }
    }
}
