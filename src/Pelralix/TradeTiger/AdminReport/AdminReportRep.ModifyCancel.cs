/*
 * Builds and sends modify or cancel requests for orders selected in the admin report.
 * IsOrderStatusForModifyCancel finds the parent rows of a selected child row by ParentSequenceNo
 * and checks each parent's OrderCondition against a set of allowed statuses. It then hands the
 * first parent that qualifies to ModifyCancelOrder, or reports a message through
 * CheckModifyCancelSuccessfull. ModifyCancelOrder turns that row into an IOrder, using
 * CreateAMODummyOrder for AMO rows and CreateDummyOrder otherwise, and raises OnModifyCancelOrder
 * tagged as Admin. The last handler maps a bar button's caption to a ReportOptions value for the
 * column chooser.
 */
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using System;
using System.Data;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Returns true once a request has been started or a message shown, and false when no
        /// parent row has an allowed status. Parent rows are matched by putting the row's
        /// ParentSequenceNo into a DataTable filter string.
        /// </summary>
        private bool IsOrderStatusForModifyCancel(DataRow drOrder, OrderType ordType, bool IsChildModyCancel, bool isAMO = false)
        {
            DataRow[] drParentOrder = dtReportChild.Select("SequenceNo='" + drOrder["ParentSequenceNo"] + "'");

            // When the SequenceNo lookup does not find exactly two parent rows,
            // UtilityFunction.ChildOrderBySequenceNo is called with the parent sequence number
            // before the checks below.
            if (drParentOrder.Length != 2)
            {
                DataView dv = UtilityFunction.ChildOrderBySequenceNo(this, drOrder["ParentSequenceNo"].ToString());
            }

            if (!isAMO)
            {
                // For rows that are not AMO, the same Select runs again and each parent row is
                // tested in turn. The first one that is OPEN, PARTIALLY_CHANGED, MODIFY_CONFIRMED
                // or ORDER_FREEZE is sent as a regular request with the child flag set to false.
                foreach (DataRow dr in dtReportChild.Select("SequenceNo='" + drOrder["ParentSequenceNo"] + "'"))
                {
                    OrderCurrentStatus orderCurrentStatus = (OrderCurrentStatus)Convert.ToInt16(dr["OrderCondition"]);
                    if (orderCurrentStatus == OrderCurrentStatus.OPEN || orderCurrentStatus == OrderCurrentStatus.PARTIALLY_CHANGED || orderCurrentStatus
                   == OrderCurrentStatus.MODIFY_CONFIRMED || orderCurrentStatus == OrderCurrentStatus.ORDER_FREEZE)
                    {
                        // Only the first qualifying parent is processed, because the method
                        // returns right after it.
                        ModifyCancelOrder(dr, ordType, isAMO, false);
                        return true;
                    }
                }
            }
            else
            {
                isAMO = true;
                // For AMO rows the parent is first looked up in dtReportChildTemp by OrderNo
                // instead of SequenceNo. Whether any such row exists decides which of the two
                // branches below runs.
                DataRow[] drOrderParent = dtReportChildTemp.Select("OrderNo='" + drOrder["ParentSequenceNo"]
               + "'");
                if (drOrderParent.Length == 0)
                {
                    // With no match in the temp table, the lookup falls back to dtReportChild.
                    // Here TRADE_CONFIRMED is also accepted, and the caller's child flag is passed
                    // through unchanged.
                    foreach (DataRow dr in dtReportChild.Select("SequenceNo='" + drOrder["ParentSequenceNo"] + "'"))
                    {
                        OrderCurrentStatus orderCurrentStatus = (OrderCurrentStatus)Convert.ToInt16(dr["OrderCondition"]);
                        if (orderCurrentStatus == OrderCurrentStatus.OPEN || orderCurrentStatus == OrderCurrentStatus.PARTIALLY_CHANGED || orderCurrentStatus
                       == OrderCurrentStatus.MODIFY_CONFIRMED || orderCurrentStatus == OrderCurrentStatus.ORDER_FREEZE || orderCurrentStatus == OrderCurrentStatus.TRADE_CONFIRMED)
                        {
                            ModifyCancelOrder(dr, ordType, isAMO, IsChildModyCancel);
                            return true;
                        }
                    }
                }
                else
                {
                    // Only the first temp-table match is checked. Its allowed set is narrower and
                    // leaves out PARTIALLY_CHANGED and TRADE_CONFIRMED.
                    OrderCurrentStatus currentStatus1 = (OrderCurrentStatus)Convert.ToInt16(drOrderParent[0]["OrderCondition"]);
                    if (currentStatus1 == OrderCurrentStatus.OPEN || currentStatus1 == OrderCurrentStatus.MODIFY_CONFIRMED || currentStatus1
                   == OrderCurrentStatus.ORDER_FREEZE)
                    {
                        // A zero LIMITPRICE stops the request. A tuple whose first item is true
                        // makes CheckModifyCancelSuccessfull show the EQ_msg_34 text instead of
                        // raising the event, and the method still returns true.
                        if (Convert.ToDecimal(drOrderParent[0]["LIMITPRICE"]) == 0)
                        {
                            var msgboxResult = Tuple.Create(true, ResourceHelper.GetString("EQ_msg_34"), (IOrder)null);
                            CheckModifyCancelSuccessfull(msgboxResult);
                            return true;
                        }
                        else
                        {
                            // Otherwise the temp-table row itself is sent, and on this path the
                            // child flag is always true.
                            ModifyCancelOrder(drOrderParent[0], ordType, isAMO, true);
                            return true;
                        }
                    }
                }
            }
            // Reached when no examined row had an allowed status, which includes the case where no
            // parent rows were found at all.
            return false;
        }

        /// <summary>
        /// Builds the IOrder for an AMO modify or cancel from the selected row drOrder and its
        /// parent row found in aa. It returns null when a status check fails, when no parent row
        /// exists, when a TSL modify targets an N or B row, when a non-admin MODIFY of a One
        /// Cancels plan has TslModifyTagForGTT set to N/A, or when any exception is thrown and
        /// logged.
        /// </summary>
        private IOrder CreateAMODummyOrder(DataRow drOrder, OrderType ordType, bool IsChildTSL = false, bool IsChildModyCancel = false)
        {
            try
            {
                OrderCurrentStatus parentOrderCurrentStatus = (OrderCurrentStatus)Convert.ToInt16(drOrder["OrderCondition"]);
                // The first status check uses the selected row's own OrderCondition. Its result is
                // only acted on after the TSL check below, so the TSL message can appear even when
                // the status is not allowed.
                Boolean IsConditionAllowed = IsOrderStatusForModifyCancel(parentOrderCurrentStatus, ordType, IsChildTSL, false);
                if (ordType == OrderType.TSL_MODIFY)
                {
                    // A TSL modify is refused for rows whose trimmed InstrumentIdentifier is N or
                    // B. A child TSL call returns quietly, while a direct call shows EQ_tslmsg_2
                    // through CheckModifyCancelSuccessfull.
                    if (drOrder["InstrumentIdentifier"].ToString().Trim() == "N" || drOrder["InstrumentIdentifier"].ToString().Trim() == "B")
                    {
                        if (IsChildTSL)
                        {
                            return null;
                        }
                        else
                        {
                            var msgboxResult1 = Tuple.Create(true, ResourceHelper.GetString("EQ_tslmsg_2"), (IOrder)null);
                            CheckModifyCancelSuccessfull(msgboxResult1);
                            return null;
                        }
                    }
                }
                if (!IsConditionAllowed)
                    return null;
                IOrder clonedOrder = null;
                DataRow[] drOrderParent = null;
                // For a child modify, the parent is matched on the row's SequenceNo; otherwise it
                // is matched on its OrderNumber. In both cases only the first match is used.
                if (IsChildModyCancel)
                {
                    drOrderParent = aa.Select("OrderNumber='" + drOrder["SequenceNo"].ToString() + "'");
                }
                else
                {
                    drOrderParent = aa.Select("OrderNumber='" + drOrder["OrderNumber"].ToString() + "'");
                }
                if (drOrderParent.Length == 0)
                    return null;
                DataRow dr = drOrderParent[0];
                // From here on, parentOrderCurrentStatus holds the parent's status. It is checked
                // again with the last argument true, then decides which branch runs and is copied
                // into the order.
                parentOrderCurrentStatus = (OrderCurrentStatus)Convert.ToInt16(dr["OrderCondition"]);
                IsConditionAllowed = IsOrderStatusForModifyCancel(parentOrderCurrentStatus, ordType, IsChildTSL, true);
                // Because && binds tighter than ||, this is true for ORDER_ACCEPTED, or for
                // PARTIALLY_TRADED with a FilledQuantity above zero. It is applied only in the
                // branch for statuses other than TRADE_CONFIRMED.
                Boolean IsModificationAllowed = parentOrderCurrentStatus == OrderCurrentStatus.ORDER_ACCEPTED || parentOrderCurrentStatus == OrderCurrentStatus.PARTIALLY_TRADED && Convert.ToInt64(dr["FilledQuantity"].ToString()) > 0;
                if (!IsConditionAllowed)
                    return null;
                IPlan objOrderPlan = null;
                // A plan object is built only when the GTT tag contains One Cancels. Admins always
                // get it; other users doing a MODIFY are stopped with an information box when
                // TslModifyTagForGTT is N/A.
                if (Convert.ToString(dr["OrderTagForGTT"]).Contains("One Cancels"))
                {
                    if (ValuesHolder.UserType == Constants.UserType.Admin)
                    {
                        objOrderPlan = Plan.OrderPlanSequenceNumber(Plan.Count, dr);
                    }
                    else
                    {
                        if (ordType == OrderType.MODIFY)
                        {
                            if (Convert.ToString(dr["TslModifyTagForGTT"]) == "N/A")
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult res = CustomMessageBox.CustomMessageBox.Show(ResourceHelper.GetString("EQ_tslmsg_6") + ordType.ToString() + ResourceHelper.GetString("EQ_tslmsg_15"), ResourceHelper.GetString("EQ_CST_MBOX_Caption_01"),
                                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return null;
                            }
                        }

                        objOrderPlan = Plan.OrderPlanSequenceNumber(Plan.Count, dr);
                    }
                }
                AdvOrderType advOrderType;
                // In the TRADE_CONFIRMED branch, the order type and every price come from the
                // parent row. The factory call creates the order as MIS, and the product type is
                // then recomputed from InstrumentIdentifier.
                if (parentOrderCurrentStatus == OrderCurrentStatus.TRADE_CONFIRMED)
                {
                    advOrderType = HelperFunction.OrderAdvOrderTypeReturn(dr, true);
                    clonedOrder = OrderFactory.GetOrderObject(OrderReports.Common.CommonFunctions.GetExchangeType(dr["MarketSegmentID"].ToString()), advOrderType, objOrderPlan, ProductType.MIS);
                    clonedOrder.SequenceNo = dr["ParentSequenceNo"].ToString();

                    parentOrderCurrentStatus = (OrderCurrentStatus)Convert.ToInt16(dr["OrderCondition"]);
                    if (parentOrderCurrentStatus == OrderCurrentStatus.PARTIALLY_CHANGED)
                    {
                        clonedOrder.LeavesQuantity = Convert.ToInt32(drOrderParent[0]["LEAVESQUANTITY"].ToString()) - Convert.ToInt32(drOrderParent[0]["FilledQuantity"].ToString());
                    }
                    else
                    {
                        clonedOrder.LeavesQuantity = Convert.ToInt32(drOrderParent[0]["LEAVESQUANTITY"].ToString());
                    }
                    // PendingQuantity is set to zero for traded parents, whereas the other branch
                    // copies PENDINGQUANTITY from the selected row.
                    clonedOrder.PendingQuantity = 0;
                    clonedOrder.BuySell = Utility.GetBuySellType(dr["InstrumentIdentifier"].ToString());
                    clonedOrder.ProductType = Utility.GetProductType(dr["InstrumentIdentifier"].ToString(), clonedOrder.Exchange, false);
                    clonedOrder.BoardLotQuantity = OrderReports.Common.CommonFunctions.GetMarketLot(dr["InstrumentIdentifier"].ToString());
                    clonedOrder.OrderPrice = Convert.ToDecimal(dr["LIMITPRICE"].ToString());

                    // For TSL orders, both the limit price and the trigger price take the parent's
                    // TriggerPrice. A positive POINTS value selects the POINTS strategy, and zero
                    // or a negative value selects PERCENTAGE.
                    if (clonedOrder.AdvOrderType == AdvOrderType.TSL)
                    {
                        ITSLOrder tslOrder = (clonedOrder as ITSLOrder);
                        if (tslOrder != null)
                        {
                            tslOrder.LimitPrice = tslOrder.TriggerPrice = Convert.ToDecimal(dr["TriggerPrice"].ToString());
                            tslOrder.TSLPoint = Convert.ToDecimal(dr["POINTS"].ToString());
                            if (tslOrder.TSLPoint > 0)
                            {
                                tslOrder.TSLStatergy = TSLStatergy.POINTS;
                            }
                            else
                            {
                                tslOrder.TSLStatergy = TSLStatergy.PERCENTAGE;
                            }
                        }
                    }
                    else
                    {
                        if (clonedOrder.AdvOrderType == AdvOrderType.BRACKET || clonedOrder.AdvOrderType == AdvOrderType.BRACKET_TSL)
                        {
                            IBracketOrder bktOrd = (clonedOrder as IBracketOrder);
                            if (bktOrd != null)
                            {
                                // For NRML, a zero bracket profit price or stop-loss price is
                                // stored as null. Other product types keep the zero value.
                                if (clonedOrder.ProductType == ProductType.NRML)
                                {
                                    decimal bktProfitPriceValue = Convert.ToDecimal(dr["BRACKETPROFITPRICE"].ToString());
                                    decimal bktStopLossPriceValue = Convert.ToDecimal(dr["BRACKETSTOPLOSSPRICE"].ToString());
                                    bktOrd.BracketProfitPrice = bktProfitPriceValue == 0 ? null : (decimal?)bktProfitPriceValue;
                                    bktOrd.BracketStopLossPrice = bktStopLossPriceValue == 0 ? null : (decimal?)bktStopLossPriceValue;
                                }
                                else
                                {
                                    bktOrd.BracketProfitPrice = Convert.ToDecimal(dr["BRACKETPROFITPRICE"].ToString());
                                    bktOrd.BracketStopLossPrice = Convert.ToDecimal(dr["BRACKETSTOPLOSSPRICE"].ToString());
                                }
                                bktOrd.BracketTriggerPrice = Convert.ToDecimal(dr["BRACKETTRIGGERPRICE"].ToString());
                                clonedOrder.CurrentStatus = parentOrderCurrentStatus;

                                if (clonedOrder.AdvOrderType == AdvOrderType.BRACKET_TSL)
                                {
                                    ITSLOrder tslOrder = (clonedOrder as ITSLOrder);
                                    if (tslOrder != null)
                                    {
                                        // The trigger price comes from the selected row, not the
                                        // parent, while the TSL points below come from the
                                        // parent's TSLPOINTS.
                                        tslOrder.TriggerPrice = Convert.ToDecimal(drOrder["TriggerPrice"].ToString());
                                        // For bracket TSL the limit price is the lower of the
                                        // bracket trigger and the trigger for a sell, and the
                                        // higher for a buy, for example max(101.5, 102) = 102.
                                        if (clonedOrder.BuySell == BuySellType.Sell)
                                        {
                                            tslOrder.LimitPrice = Math.Min(bktOrd.BracketTriggerPrice, tslOrder.TriggerPrice);
                                        }
                                        else
                                        {
                                            tslOrder.LimitPrice = Math.Max(bktOrd.BracketTriggerPrice, tslOrder.TriggerPrice);
                                        }
                                        tslOrder.TSLPoint = Convert.ToDecimal(dr["TSLPOINTS"].ToString());
                                        if (tslOrder.TSLPoint > 0)
                                        {
                                            tslOrder.TSLStatergy = TSLStatergy.POINTS;
                                        }
                                        else
                                        {
                                            tslOrder.TSLStatergy = TSLStatergy.PERCENTAGE;
                                        }
                                    }
                                }
                            }
                        }
                        // A Validity Date tag marks the order as GTD and appends the whole tag,
                        // wrapped in pipes, to PlacedBy. The GTDDate step near the end reads it
                        // back from there.
                        if (dr["OrderTagForGTT"].ToString().Contains("Validity Date: "))
                        {
                            clonedOrder.RecommendedSource = RecommendedSource.GTD;
                            clonedOrder.PlacedBy = clonedOrder.PlacedBy + "|" + dr["OrderTagForGTT"].ToString() + "|";
                        }
                    }
                    // An empty or N/A ClientID becomes N/A, and a DBNull value also lands here
                    // because its ToString is empty. Otherwise each space is replaced by the
                    // dealer code before GetClientID, so "AB 12" with dealer code D1 becomes
                    // "ABD112".
                    if (dr["ClientID"] == null || dr["ClientID"].ToString() == "" || dr["ClientID"].ToString() == "N/A")
                    {
                        clonedOrder.ClientID = "N/A";
                    }
                    else
                    {
                        clonedOrder.ClientID = OrderReports.Common.CommonFunctions.GetClientID(dr["ClientID"].ToString().Replace(" ", ValuesHolder.DealerCode));
                    }
                    clonedOrder.MessageID = OrderReports.Common.CommonFunctions.GetMessageId(dr["MessageID"].ToString());
                    clonedOrder.MarketProtectionPercentage = Convert.ToDecimal(dr["MARKETPROTECTION"].ToString());
                    clonedOrder.DisclosedQuantity = dr["DISCLOSEDQUANTITY"].ToString();
                    clonedOrder.TotalTradedQuantity = dr["FilledQuantity"].ToString();
                }
                else
                {
                    // For other statuses the type starts as REGULAR and is refined only for N or B
                    // rows, compared here without trimming. The BracketOrCoverOrder1.0 tag gives
                    // BRACKET_TSL, having no plan gives BRACKET, and otherwise the type is derived
                    // from the parent row.
                    AdvOrderType type = AdvOrderType.REGULAR;
                    if (drOrder["InstrumentIdentifier"].ToString() == "N" || drOrder["InstrumentIdentifier"].ToString() == "B")
                    {
                        if (dr["TslModifyTagForGTT"].ToString() == "BracketOrCoverOrder1.0")
                        {
                            type = AdvOrderType.BRACKET_TSL;
                        }
                        else if (objOrderPlan == null)
                        {
                            type = AdvOrderType.BRACKET;
                        }
                        else
                        {
                            type = HelperFunction.OrderAdvOrderTypeReturn(dr, true);
                        }
                    }
                    // In this branch, the exchange, product type, quantities, message id and
                    // client id are read from the selected row, while the TSL points are read from
                    // the parent.
                    Exchange exchange = OrderReports.Common.CommonFunctions.GetExchangeType(drOrder["MarketSegmentID"].ToString());
                    ProductType productType = Utility.GetProductType(drOrder["InstrumentIdentifier"].ToString(), exchange, false);
                    clonedOrder = OrderFactory.GetOrderObject(exchange, type, objOrderPlan, productType);
                    clonedOrder.IsModificationAllowed = IsModificationAllowed;

                    clonedOrder.SequenceNo = drOrder["ParentSequenceNo"].ToString();
                    // The leaves quantity is net of fills: a LEAVESQUANTITY of 100 with a
                    // FilledQuantity of 30 gives 70.
                    clonedOrder.LeavesQuantity = Convert.ToInt32(drOrder["LEAVESQUANTITY"].ToString()) - Convert.ToInt32(drOrder["FilledQuantity"].ToString());
                    clonedOrder.PendingQuantity = Convert.ToInt32(drOrder["PENDINGQUANTITY"].ToString());
                    clonedOrder.MessageID = OrderReports.Common.CommonFunctions.GetMessageId(drOrder["MessageID"].ToString());
                    if (drOrder["ClientID"].ToString() == null || drOrder["ClientID"].ToString() == "" ||
                            drOrder["ClientID"].ToString() == "N/A")
                    {
                        clonedOrder.ClientID = "N/A";
                    }
                    else
                    {
                        clonedOrder.ClientID = OrderReports.Common.CommonFunctions.GetClientID(drOrder["ClientID"].ToString().Replace(" ", ValuesHolder.DealerCode));
                    }
                    clonedOrder.TSLPrice = dr["TSLPOINTS"].ToString();
                    clonedOrder.TotalTradedQuantity = drOrder["FilledQuantity"].ToString();
                    // For NRML, the side, market protection and price come from the parent row and
                    // the bracket legs are filled in. Other product types take these values from
                    // the selected row instead.
                    if (clonedOrder.ProductType == ProductType.NRML)
                    {
                        clonedOrder.BuySell = Utility.GetBuySellType(dr["InstrumentIdentifier"].ToString());
                        clonedOrder.MarketProtectionPercentage = Convert.ToDecimal(dr["MARKETPROTECTION"].ToString());
                        clonedOrder.OrderPrice = Convert.ToDecimal(dr["LIMITPRICE"].ToString());
                        IBracketOrder bktOrd = (clonedOrder as IBracketOrder);
                        if (bktOrd != null)
                        {
                            bktOrd.BuySellType = Utility.GetBuySellType(drOrder["InstrumentIdentifier"].ToString());
                            // On a child modify, the selected row's LIMITPRICE becomes the bracket
                            // trigger. Its POINTS value goes to the stop-loss leg for a buy or the
                            // profit leg for a sell, and zero is stored as null.
                            if (IsChildModyCancel)
                            {
                                bktOrd.BracketTriggerPrice = Convert.ToDecimal(drOrder["LIMITPRICE"].ToString());
                                decimal pointsPrice = Convert.ToDecimal(drOrder["POINTS"].ToString());
                                if (bktOrd.BuySellType == BuySellType.Buy)
                                {
                                    bktOrd.BracketStopLossPrice = pointsPrice == 0 ? null : (decimal?)pointsPrice;
                                }
                                else
                                {
                                    bktOrd.BracketProfitPrice = pointsPrice == 0 ? null : (decimal?)pointsPrice;
                                }
                                bktOrd.TSLPoints = Convert.ToDecimal(drOrder["TSLPOINTS"].ToString());
                                bktOrd.BuySellType = Utility.GetBuySellType(drOrder["InstrumentIdentifier"].ToString());
                            }
                            else
                            {
                                bktOrd.BracketTriggerPrice = Convert.ToDecimal(dr["BRACKETTRIGGERPRICE"].ToString());
                                // Otherwise the parent's bracket trigger is used and only one leg
                                // is copied: the profit price when the selected
                                // InstrumentIdentifier is N, and the stop-loss price for any other
                                // value.
                                if (drOrder["InstrumentIdentifier"].ToString() == "N")
                                {
                                    decimal profitPrice = Convert.ToDecimal(dr["BRACKETPROFITPRICE"].ToString());
                                    bktOrd.BracketProfitPrice = profitPrice == 0 ? null : (decimal?)profitPrice;
                                }
                                else
                                {
                                    decimal stopLossPrice = Convert.ToDecimal(dr["BRACKETSTOPLOSSPRICE"].ToString());
                                    bktOrd.BracketStopLossPrice = stopLossPrice == 0 ? null : (decimal?)stopLossPrice;
                                }
                            }
                            bktOrd.OrderType = OrderType.MODIFY;
                        }
                        if (clonedOrder.AdvOrderType == AdvOrderType.BRACKET_TSL)
                        {
                            IBracketTSLOrder bktTSLOrd = (clonedOrder as IBracketTSLOrder);
                            if (bktTSLOrd != null)
                            {
                                bktTSLOrd.TriggerPrice = Convert.ToDecimal(drOrder["TriggerPrice"].ToString());
                                // This uses the same limit rule as the traded branch, so a sell
                                // takes the lower of the bracket trigger and the trigger price,
                                // and a buy takes the higher.
                                if (clonedOrder.BuySell == BuySellType.Sell)
                                {
                                    bktTSLOrd.LimitPrice = Math.Min(bktTSLOrd.BracketTriggerPrice, bktTSLOrd.TriggerPrice);
                                }
                                else
                                {
                                    bktTSLOrd.LimitPrice = Math.Max(bktTSLOrd.BracketTriggerPrice, bktTSLOrd.TriggerPrice);
                                }
                                // TSLPoint is taken from the parent row's TSLPOINTS, and the
                                // strategy follows from it.
                                bktTSLOrd.TSLPoint = Convert.ToDecimal(dr["TSLPOINTS"].ToString());
                                if (bktTSLOrd.TSLPoint > 0)
                                {
                                    bktTSLOrd.TSLStatergy = TSLStatergy.POINTS;
                                }
                                else
                                {
                                    bktTSLOrd.TSLStatergy = TSLStatergy.PERCENTAGE;
                                }
                            }
                        }
                    }
                    else
                    {
                        clonedOrder.BuySell = Utility.GetBuySellType(drOrder["InstrumentIdentifier"].ToString());
                        clonedOrder.MarketProtectionPercentage = Convert.ToDecimal(drOrder["MARKETPROTECTION"].ToString());
                        clonedOrder.OrderPrice = Convert.ToDecimal(drOrder["LIMITPRICE"].ToString());
                    }
                }
                // Fields shared by both branches are taken from the selected row, and the status
                // written is the parent's.
                clonedOrder.CurrentStatus = parentOrderCurrentStatus;
                clonedOrder.TimeID = drOrder["TimeID"].ToString();
                clonedOrder.OrderNote = drOrder["Remarks"].ToString();
                clonedOrder.ISINSYMBOL = drOrder["MarketType"].ToString();
                clonedOrder.OrderType = ordType;
                clonedOrder.OfflineOrder = drOrder["OFFLINEORDER"].ToString();
                clonedOrder.DisclosedQuantity = drOrder["DISCLOSEDQUANTITY"].ToString();
                // GTDDate is left as it is for Web. For GTD it is the second pipe-separated part
                // of PlacedBy, so "X|Validity Date: T|" yields "Validity Date: T", and any other
                // source clears it.
                if (clonedOrder.RecommendedSource != RecommendedSource.Web)
                {
                    if (clonedOrder.RecommendedSource == RecommendedSource.GTD)
                    {
                        clonedOrder.GTDDate = clonedOrder.PlacedBy.Split(new char[] { '|' })[1];
                    }
                    else
                    {
                        clonedOrder.GTDDate = string.Empty;
                    }
                }
                return clonedOrder;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing column or a number that cannot be converted, is
                // logged and gives null, which ModifyCancelOrder treats as nothing to send.
                Logger.Logger.LogFatal(GeneralEvents.Reference, "Error occured while replacing Order", ex.Message + "\r\n" + ex.StackTrace);
                return null;
            }
        }
        /// <summary>
        /// Builds the order with CreateAMODummyOrder when isAMO is set, passing the child flag, or
        /// with CreateDummyOrder otherwise, always with the TSL-child flag false. It raises
        /// OnModifyCancelOrder as Admin only if a handler is attached and an order was built, and
        /// it logs exceptions instead of rethrowing them.
        /// </summary>
        private void ModifyCancelOrder(DataRow drOrder, OrderType ordType, bool isAMO = false, bool IsChildModyCancel = false)
        {
            try
            {
                IOrder clonedOrder = null;
                if (isAMO)
                {
                    clonedOrder = CreateAMODummyOrder(drOrder, ordType, false, IsChildModyCancel);
                }
                else
                {
                    clonedOrder = CreateDummyOrder(drOrder, ordType, false);
                }
                if (OnModifyCancelOrder != null && clonedOrder != null)
                {
                    OnModifyCancelOrder(clonedOrder, OrderInvoke.Admin);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogFatal(GeneralEvents.Reference, "Error occurs when calling ModifyCancelOrder.", ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        /// <summary>
        /// Reads the tuple as (show message, text, order). True shows the text in an OK information
        /// box and sends nothing; false raises OnModifyCancelOrder with the order and the given
        /// OrderInvoke, even when that order is null.
        /// </summary>
        private void CheckModifyCancelSuccessfull(Tuple<bool, string, IOrder> msgboxResult, OrderInvoke OrderInvoke = OrderInvoke.Admin)
        {
            try
            {
                var flag = msgboxResult.Item1;
                var message = msgboxResult.Item2;
                IOrder clonedOrder = msgboxResult.Item3;
                if (flag)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult msgboxResult1 = CustomMessageBox.CustomMessageBox.Show(message,
                        ResourceHelper.GetString("EQ_CST_MBOX_Caption_01"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);

                }
                else
                {
                    if (OnModifyCancelOrder != null)
                    {
                        OnModifyCancelOrder(clonedOrder, OrderInvoke);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogFatal(GeneralEvents.Reference, "Error occurs when CheckModifyCancelSuccessfull.", ex.Message + "\r\n" + ex.StackTrace);
            }
        }

        #region other function

        /// <summary>
        /// Parses the clicked BarButtonItem's Content as a ReportOptions name and opens the
        /// matching column chooser. A caption that is not an exact enum name makes Enum.Parse
        /// throw, which is logged, and the click is then ignored.
        /// </summary>
        private void btnItemClick_Click(object sender, ItemClickEventArgs e)
        {
            try
            {
                BarButtonItem header = sender as BarButtonItem;
                if (header != null)
                {
                    ReportOptions reportOptions = (ReportOptions)Enum.Parse(typeof(ReportOptions), Convert.ToString(header.Content));
                    SelectedReportColumnChooser(reportOptions);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogFatal(GeneralEvents.Reference, "Error occurs when btnItemClick_Click.", ex.Message + "\r\n" + ex.StackTrace);
            }
        }
        #endregion other function
    }
}
