/*
 * Builds order objects from rows of order data for modify, cancel and update requests, and
 * rewrites stop-loss, target and price-difference columns in place. ConvertDataRowToOrderInfo
 * turns one row into an IOrder. It refuses rows whose status is not pending-like. For an
 * execution-pending row it rebuilds the order from the matching row in aa. GetOrderInfo reads
 * cells of dy for one row and returns an OrderInfo marked as an UPDATE. GetPreOrderValue and
 * AssignVALUE edit LEXSTOPLOSS, LEXTARGET and LEXPRODIFF in rows of ab and aa, and every method
 * catches its own exceptions and passes the text to L.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing.Printing;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Core;
using DevExpress.XtraPrinting;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using System.Windows.Markup;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {

        #region Private Function
        /// <summary>
        /// Returns null in three cases: the row's status cannot be changed, no original row is
        /// found, or any step throws. Callers therefore get the same null for a refusal and for a
        /// failure. The e argument is copied into the order's OrderType, and it also picks the
        /// refusal text.
        /// </summary>
        private IOrder ConvertDataRowToOrderInfo(DataRow dr, OrderType e, bool isSquareOff = false)
        {
            try
            {
                // Only Pending, PartialBuy, PartialSell, TriggerPending and ExecutionPending pass
                // the check below. Any other status ends the method here.
                OrderCurrentStatus enumOrderStatus = GlobalMethods.GetOrderStatus(TtmcHelperMethods.ConvertToString(dr["LEXOSTATUSNO"]));
                if (enumOrderStatus != OrderCurrentStatus.Pending && enumOrderStatus != OrderCurrentStatus.PartialBuy && enumOrderStatus != OrderCurrentStatus.PartialSell && enumOrderStatus != OrderCurrentStatus.TriggerPending && enumOrderStatus != OrderCurrentStatus.ExecutionPending)
                {
                    // When isSquareOff is true the refusal is silent, but null is still returned.
                    // Otherwise the user sees a message matching e, and then SetTableViewBusy is
                    // called with gv.
                    if (!isSquareOff)
                    {
                        string msg = string.Empty;
                        switch (e)
                        {
                            case OrderType.Modify:
                                msg = "This order can not be modified.";
                                break;
                            case OrderType.Cancel:
                                msg = "This order can not be cancelled.";
                                break;
                        }
                        CustomMessageBox.CustomMessageBox.MessageBoxResult Result = Tools.ShowMessage.ShowConfirmationMessageBox(msg, "Pelralix Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        bool SetTableViewBusy = BaseClass.SetTableViewBusy(gv);
                    }
                    return null;
                }
                // Stays null until one of the two branches below creates it through
                // OrderTypes.GetOrder.
                IOrder oOrderInfo = null;

                #region if order is exicution pending then find original order details

                // An execution-pending order is rebuilt from the row in aa with the same
                // LEXORDERNO, not from dr. Most fields then come from drOrder, while the common
                // fields set after the branches still come from dr.
                if (enumOrderStatus == OrderCurrentStatus.ExecutionPending)
                {
                    DataRow[] dr1 = aa.Select("LEXORDERNO='" + Convert.ToString(dr["LEXORDERNO"]) + "'");
                    // No matching row means nothing can be rebuilt, so null is returned without
                    // telling the user.
                    if (dr1.Count() == 0)
                    {
                        return null;
                    }

                    // If several rows share the order number, only the first is used.
                    DataRow drOrder = dr1[0];
                    IPlan plan = null;
                    AdvOrderType advOrderType = GlobalMethods.GetAdvOrderType(drOrder, true);

                    // A plan is looked up only for SmartApp orders that are not being cancelled. A
                    // cancel request, and any other order type, passes a null plan to GetOrder.
                    if (e != OrderType.Cancel)
                    {
                        if (Convert.ToString(drOrder["LEXORDERTYPE"]) == "SmartApp")
                        {
                            // Android users skip the strategy-id check. For everyone else a
                            // LEXSTRATEGYID of "0" stops the request with a message naming e.
                            if (TSPDetails.ApplicationType == Constants.UserType.ANDROID_USER)
                                plan = TSPDetails.GetPlanInfoFromplanCode(drOrder);
                            else if (Convert.ToString(drOrder["LEXSTRATEGYID"]) == "0")
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult Result = Tools.ShowMessage.ShowConfirmationMessageBox("This Order can not be " + e.ToString() + " : Invalid Strategy Id.", "Pelralix Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return null;
                            }
                            else
                                plan = TSPDetails.GetPlanInfoFromplanCode(drOrder);
                        }
                    }


                    // ProductType.Cash only serves to create the object. ProductType is replaced a
                    // few lines down from LEXTRADETYPE and the exchange segment.
                    oOrderInfo = OrderTypes.GetOrder(Equity.GEN_DataAccess.GetExchangeCode(Convert.ToString(drOrder["LEXEXCHANGE"])), advOrderType, plan, ProductType.Cash);
                    oOrderInfo.TransactionRef = Convert.ToString(drOrder["LEXORDERNO"]);
                    // The status is read again from the original row, so it is no longer
                    // ExecutionPending. This re-read value is what ends up in OrderStatus.
                    enumOrderStatus = GlobalMethods.GetOrderStatus(TtmcHelperMethods.ConvertToString(drOrder["LEXOSTATUSNO"]));
                    if (enumOrderStatus == OrderCurrentStatus.PartialBuy || enumOrderStatus == OrderCurrentStatus.PartialSell)
                    {
                        // Only PartialBuy and PartialSell subtract the pending quantity. For example, a total of
                        // 100 with 40 pending gives a fill of 60. Every other status takes the
                        // full total as filled.
                        oOrderInfo.FillQuantity = Convert.ToInt32(drOrder["LEXTOTQTY"]) - Convert.ToInt32(drOrder["LEXPENDINGQTY"]);
                    }
                    else
                    {
                        // A total of 100 with any pending amount still yields a fill of 100 here.
                        oOrderInfo.FillQuantity = Convert.ToInt32(drOrder["LEXTOTQTY"]);
                    }

                    oOrderInfo.DisclosedQuantity = Convert.ToInt32(drOrder["LEXDISCLOSEQTY"]);
                    oOrderInfo.TransactionType = Equity.GEN_DataAccess.GetTransactionType(Convert.ToString(drOrder["LEXTRADETYPE"]));
                    oOrderInfo.ProductType = Equity.GEN_DataAccess.GetProductType(Convert.ToString(drOrder["LEXTRADETYPE"]), oOrderInfo.ExchSegmentCode, false);
                    oOrderInfo.CoverOrderType = Equity.GEN_DataAccess.GetCoverOrderType(Convert.ToString(drOrder["LEXTRADETYPE"]));
                    oOrderInfo.Price = Convert.ToDecimal(drOrder["LEXPRICE"]);
                    // Trailing orders fill only the TSL fields. The bracket handling and the
                    // BestIndia check in the else part are skipped for them.
                    if (oOrderInfo.AdvancedOrderType == AdvOrderType.Trailing)
                    {
                        ITSLOrder oTSLOrder = oOrderInfo as ITSLOrder;
                        if (oTSLOrder != null)
                        {
                            // TSLValue and TSLMovementValue both receive LEXPRODIFF, so the two
                            // start out equal.
                            oTSLOrder.TSLMovementValue = oTSLOrder.TSLValue = Convert.ToDecimal(drOrder["LEXPRODIFF"]);
                            oTSLOrder.TSLPrice = Convert.ToDecimal(drOrder["LEXTSLPRICE"]);
                            // A positive movement selects a fixed value. Zero or a negative number
                            // selects percentage, so 2.5 gives Value and 0 gives Percentage.
                            if (oTSLOrder.TSLMovementValue > 0)
                            {
                                oTSLOrder.TSLStatergy = TSLStatergy.Value;
                            }
                            else
                            {
                                oTSLOrder.TSLStatergy = TSLStatergy.Percentage;
                            }
                        }
                    }
                    else
                    {
                        // Target, stop loss and trailing stop loss are copied only when the object
                        // really implements IBracketOrder. A failed cast leaves them at their
                        // defaults without an error.
                        if (oOrderInfo.AdvancedOrderType == AdvOrderType.Bracket || oOrderInfo.AdvancedOrderType == AdvOrderType.BracketWithTrailing)
                        {
                            IBracketOrder oBOOrder = oOrderInfo as IBracketOrder;
                            if (oBOOrder != null)
                            {
                                oBOOrder.TargetValue = Convert.ToDecimal(drOrder["LEXTARGET"]);
                                oBOOrder.StoplossValue = Convert.ToDecimal(drOrder["LEXSTOPLOSS"]);
                                oBOOrder.TrailingStoploss = Convert.ToDecimal(drOrder["LEXTRAILINGSL"]);
                            }
                            oOrderInfo.OrderStatus = enumOrderStatus;
                            if (oOrderInfo.AdvancedOrderType == AdvOrderType.BracketWithTrailing)
                            {
                                IBracketTSLOrder oBOTOrder = oOrderInfo as IBracketTSLOrder;
                                if (oBOTOrder != null)
                                {
                                    oBOTOrder.TSLMovementValue = Convert.ToDecimal(drOrder["LEXTSLMOVEVALUE"]);
                                    // Same rule as for trailing orders: above zero means Value,
                                    // otherwise Percentage.
                                    if (oBOTOrder.TSLMovementValue > 0)
                                    {
                                        oBOTOrder.TSLStatergy = TSLStatergy.Value;
                                    }
                                    else
                                    {
                                        oBOTOrder.TSLStatergy = TSLStatergy.Percentage;
                                    }
                                }
                            }
                        }
                        // Remarks gets ":TTMC:BestIndia:Pro" appended, so "X" becomes
                        // "X:TTMC:BestIndia:Pro". The BestIndia source set here later decides how
                        // OrderSourceInfo is filled.
                        if (Convert.ToString(drOrder["LEXORDERTYPE"]) == "BestIndia")
                        {
                            oOrderInfo.OrderSourceType = RecommendedSource.BestIndia;
                            oOrderInfo.Remarks = oOrderInfo.Remarks + ":TTMC:" + Convert.ToString(drOrder["LEXORDERTYPE"]) + ":Pro";
                        }
                    }
                    oOrderInfo.OrderDuration = Equity.GEN_DataAccess.GetOrderDuration(Convert.ToString(drOrder["LEXVALIDITY_CODE"]));
                    // A DBNull cell turns into "" through Convert.ToString, so a missing validity
                    // date also gives "NONE".
                    if (drOrder["LEXVALIDTILL"] == null || Convert.ToString(drOrder["LEXVALIDTILL"]) == "" || Convert.ToString(drOrder["LEXVALIDTILL"]) == "NONE")
                    {
                        oOrderInfo.ValidTill = "NONE";
                    }
                    else if (oOrderInfo.OrderDuration == OrderValidity.DAY || oOrderInfo.OrderDuration == OrderValidity.IMMEDIATE)
                    {
                        // Only DAY and IMMEDIATE orders carry a real date, parsed strictly as
                        // day/month/year. A value in any other form throws and the method returns
                        // null. Other durations get an empty string.
                        oOrderInfo.ValidTill = DateTime.ParseExact(Convert.ToString(drOrder["LEXVALIDTILL"]), "dd/MM/yyyy", CultureInfo.InvariantCulture).Date;
                    }
                    else
                    {
                        oOrderInfo.ValidTill = "";
                    }
                    oOrderInfo.TriggerPrice = Convert.ToDecimal(drOrder["LEXTRIGGERPRICE"]);
                    // OrderNo comes from LEXORDERID, while TransactionRef was taken from
                    // LEXORDERNO. The two columns hold different identifiers.
                    oOrderInfo.OrderNo = Convert.ToString(drOrder["LEXORDERID"]);
                    oOrderInfo.PendingQuantity = Convert.ToString(drOrder["LEXPENDINGQTY"]);
                }

            #endregion

                #region New Order Information
                else
                {        
                    // A pending-like row is converted directly. Exchange and product come from the
                    // row itself, with no advanced order type and no plan.
                    Exchange objExchAdmin = Equity.GEN_DataAccess.GetExchangeCode(TtmcHelperMethods.ConvertToString(dr["LEXEXCHANGE"]));
                    ProductType objProdAdmin = Equity.GEN_DataAccess.GetProductType(TtmcHelperMethods.ConvertToString(dr["LEXTRADETYPE"]), objExchAdmin, false);

                    oOrderInfo = OrderTypes.GetOrder(objExchAdmin, AdvOrderType.None, null, objProdAdmin);

                    oOrderInfo.OrderDuration = Equity.GEN_DataAccess.GetOrderDuration(TtmcHelperMethods.ConvertToString(dr["LEXVALIDITY_CODE"]));
                    // Same validity rule as the execution-pending branch, but applied to dr.
                    if (TtmcHelperMethods.ConvertToString(dr["LEXVALIDTILL"]) == null || TtmcHelperMethods.ConvertToString(dr["LEXVALIDTILL"]) == "" || TtmcHelperMethods.ConvertToString(dr["LEXVALIDTILL"]) == "NONE")
                    {
                        oOrderInfo.ValidTill = "NONE";
                    }
                    else if (oOrderInfo.OrderDuration == OrderValidity.DAY || oOrderInfo.OrderDuration == OrderValidity.IMMEDIATE)
                    {
                        oOrderInfo.ValidTill = DateTime.ParseExact(TtmcHelperMethods.ConvertToString(dr["LEXVALIDTILL"]), "dd/MM/yyyy", CultureInfo.InvariantCulture).Date;
                    }
                    else
                    {
                        oOrderInfo.ValidTill = "";
                    }
                    oOrderInfo.TransactionType = Equity.GEN_DataAccess.GetTransactionType(TtmcHelperMethods.ConvertToString(dr["LEXTRADETYPE"]));
                    oOrderInfo.OrderNo = Convert.ToString(dr["LEXORDERID"]);
                    oOrderInfo.TriggerPrice = Convert.ToDecimal(dr["LEXTRIGGERPRICE"]);
                    oOrderInfo.DisclosedQuantity = Convert.ToInt32(dr["LEXDISCLOSEQTY"]);
                    oOrderInfo.Market = Convert.ToString(dr["LEXMARKETTYPE"]);
                    oOrderInfo.PendingQuantity = Convert.ToString(dr["LEXPENDINGQTY"]);
                    oOrderInfo.Price = Convert.ToDecimal(dr["LEXPRICE"]);
                    oOrderInfo.TransactionRef = Convert.ToString(dr["LEXORDERNO"]);
                    // Unlike the branch above, this always subtracts pending from total. For
                    // example, 250 total with 250 pending gives a fill of 0.
                    oOrderInfo.FillQuantity = Convert.ToInt32(dr["LEXTOTQTY"]) - Convert.ToInt32(dr["LEXPENDINGQTY"]);

                }
                #endregion

                // These fields come from dr in both branches. For execution-pending orders, the
                // status is the one re-read from the original row.
                oOrderInfo.OrderStatus = enumOrderStatus;
                oOrderInfo.ScripCode = Convert.ToString(dr["LEXSCRIP_CODE"]);
                oOrderInfo.UserID = Convert.ToString(dr["LEXCLIENT_CODE"]);
                // ClientID is taken from LEXTRADERID and UserID from LEXCLIENT_CODE. GetOrderInfo
                // maps these same two columns the same way.
                oOrderInfo.ClientID = Convert.ToString(dr["LEXTRADERID"]);
                oOrderInfo.OrderType = e;
                oOrderInfo.LocalFlag = Convert.ToString(dr["LEXLOCALFLAG"]);

                // Chart-trading orders keep whatever OrderSourceInfo they already have. Every
                // other source has it overwritten.
                if (oOrderInfo.OrderSourceType != RecommendedSource.ChartTrading)
                {
                    if (oOrderInfo.OrderSourceType == RecommendedSource.BestIndia)
                    {
                        // Uses the second '|'-separated part of LocalFlag. For "a|b|c" that is
                        // "b".
                        oOrderInfo.OrderSourceInfo = oOrderInfo.LocalFlag.Split('|')[1];
                    }
                    else
                    {
                        oOrderInfo.OrderSourceInfo = string.Empty;
                    }
                }
                return oOrderInfo;
            }
            catch (Exception Err)
            {
                // Any failure during conversion, including a bad date or a non-numeric quantity,
                // ends up here and yields null.
                L("ERROR : while modifying the orders details, Msg : " + Convert.ToString(Err));
                return null;
            }
        }
        /// <summary>
        /// Changes rows of ab in place for the order number given and returns nothing. When aa has
        /// no row for that number, nothing happens.
        /// </summary>
        private void GetPreOrderValue(string sExchangeOrderID)
        {
            try
            {
                decimal newValue;
                decimal tempValue;
                DataRow[] dr = aa.Select("LEXORDERNO='" + sExchangeOrderID + "'");
                if (dr.Length != 0)
                {
                    DataRow[] dr2;
                    // The status text of the first matching row in aa decides which rewrite runs.
                    // Statuses other than the five listed leave ab untouched.
                    switch (Convert.ToString(dr[0]["LEXOSTATUSNO"]))
                    {
                        case "3":
                        case "4":
                        case "11":
                            // All rows of ab with this order number are handled. If there are
                            // none, the switch ends.
                            dr2 = ab.Select("LEXORDERNO='" + sExchangeOrderID + "'");
                            if (dr2.Length == 0)
                            {
                                break;
                            }
                            foreach (DataRow dr1 in dr2)
                            {
                                // The trade type is read from the aa row, so every row of ab gets
                                // the same treatment.
                                switch (Convert.ToString(dr[0]["LEXTRADETYPE"]))
                                {
                                    case "BOBR":
                                    case "MOBR":
                                    case "COBR":
                                        // For these trade types stop loss and target swap values:
                                        // 90 and 110 become 110 and 90.
                                        tempValue = Convert.ToDecimal(dr1["LEXSTOPLOSS"]);
                                        newValue = Convert.ToDecimal(dr1["LEXTARGET"]);
                                        dr1["LEXSTOPLOSS"] = newValue;
                                        dr1["LEXTARGET"] = tempValue;
                                        break;
                                    // BOSR and MOSR rows keep their stop loss and target
                                    // unchanged.
                                    case "BOSR":
                                    case "MOSR":
                                        break;
                                }
                            }
                            break;
                        case "16":
                        case "17":
                            // For these statuses LEXPRODIFF is rebuilt from LEXPREORDVALUE. Only
                            // rows of ab with a positive LEXPREORDVALUE are changed.
                            foreach (DataRow dr1 in ab.Select("LEXORDERNO='" + Convert.ToString(dr[0]["LEXORDERNO"]) + "'"))
                            {
                                if (Convert.ToDecimal(dr1["LEXPREORDVALUE"]) > 0)
                                {
                                    switch (Convert.ToString(dr[0]["LEXTRADETYPE"]))
                                    {
                                        case "BOSR":
                                        case "MOSR":
                                            // Pre-order value 100 with a difference of 5 becomes
                                            // 105.
                                            dr1["LEXPRODIFF"] = Convert.ToDecimal(dr1["LEXPREORDVALUE"]) + Convert.ToDecimal(dr1["LEXPRODIFF"]);
                                            break;
                                        case "BOBR":
                                        case "MOBR":
                                        case "COBR":
                                            // Pre-order value 100 with a difference of 5 becomes
                                            // 95.
                                            dr1["LEXPRODIFF"] = Convert.ToDecimal(dr1["LEXPREORDVALUE"]) - Convert.ToDecimal(dr1["LEXPRODIFF"]);
                                            break;
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are not passed on; the message and stack trace go to L and the method
                // simply returns.
                L("Error While Getting The Pre Order Value From" + e.Message + "\r\n" + e.StackTrace);
            }
        }
        /// <summary>
        /// Returns null when the row index is negative, when the exchange is one of the listed
        /// ones, when the quantity or scrip code is invalid, or when any step throws.
        /// </summary>
        private OrderInfo GetOrderInfo(Constants.OrderType OrderReportType, int nCurrentRow)
        {
            if (nCurrentRow < 0)
            {
                return null;
            }
            OrderInfo oOrderInfo = new OrderInfo();
            try
            {
                // The exchange is read first, because orders for the six listed exchanges are
                // refused before anything else is read.
                oOrderInfo.Exchange = Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXEXCHANGE"));

                switch (oOrderInfo.Exchange)
                {
                    case "EXCH_1":
                    case "EXCH_2":
                    case "EXCH_3":
                    case "EXCH_4":
                    case "EXCH_5":
                    case "EXCH_6":
                        CustomMessageBox.CustomMessageBox.MessageBoxResult Result = Tools.ShowMessage.ShowConfirmationMessageBox("Order can not be updated for exchange : " + oOrderInfo.Exchange, "Pelralix Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return null;
                }
    
                // bv.SelectedIndex picks how the row is read. Index 1 reads total quantity and
                // client mapping; any other index reads LEXQTY and looks up the scrip code.
                if (bv.SelectedIndex == 1)
                {
                    // The client columns come from gv.FocusedRowHandle, not from nCurrentRow.
                    // Depending on the login kind, one code is read from the grid and the other is
                    // looked up from it.
                    if (GlobalVariables.LoggedIn.CustID)
                    {
                        if (dy.GetCellValue(gv.FocusedRowHandle, "LEXCLIENT_CODE") != null)
                        {
                            oOrderInfo.UserID = Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, "LEXCLIENT_CODE"));
                        }
                        oOrderInfo.ClientID = GlobalMethods.GetPelralixClientCode(Convert.ToInt64(oOrderInfo.UserID));

                    }
                    else if (GlobalVariables.LoggedIn.S2kID)
                    {
                        if (dy.GetCellValue(gv.FocusedRowHandle, "LEXTRADERID") != null)
                        {
                            oOrderInfo.ClientID = Convert.ToString(dy.GetCellValue(gv.FocusedRowHandle, "LEXTRADERID"));
                        }
                        oOrderInfo.UserID = Convert.ToString(GlobalMethods.GetTradeTigerClientCode(oOrderInfo.ClientID));
                    }
                    oOrderInfo.Symbol = Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXSYMBOL"));
                    oOrderInfo.ScripCode = Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXSCRIP_CODE"));

                    // The sign of LEXTOTQTY decides buy or sell: above zero is a buy, zero or
                    // below is a sell. SmartApp orders use the MIS variants.
                    switch (Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXORDERTYPE_CD")))
                    {
                        case "SmartApp":
                            if (Convert.ToInt32(dy.GetCellValue(nCurrentRow, "LEXTOTQTY")) > 0)
                            {
                                oOrderInfo.OrderTradeType = Constants.OrderTradeType.BUYMIS;
                            }
                            else
                            {
                                oOrderInfo.OrderTradeType = Constants.OrderTradeType.SELLMIS;
                            }
                            break;
                        default:
                            if (Convert.ToInt32(dy.GetCellValue(nCurrentRow, "LEXTOTQTY")) > 0)
                            {
                                oOrderInfo.OrderTradeType = Constants.OrderTradeType.Buy;
                            }
                            else
                            {
                                oOrderInfo.OrderTradeType = Constants.OrderTradeType.Sell;
                            }
                            break;
                    }
                    // A total of -75 gives a Sell with quantity 75. A total of 0 gives a Sell with
                    // quantity 0, which the check below rejects.
                    oOrderInfo.OrderQty = Math.Abs(Convert.ToInt32(dy.GetCellValue(nCurrentRow, "LEXTOTQTY")));
                    // DisclosedQuantity is filled from LEXPENDINGQTY, and only when that cell is
                    // not empty.
                    if (!string.IsNullOrEmpty(Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXPENDINGQTY"))))
                    {
                        oOrderInfo.DisclosedQuantity = Convert.ToInt32(dy.GetCellValue(nCurrentRow, "LEXPENDINGQTY"));
                    }
                }
                else
                {
                    // Here LEXSCRIP_CODE holds the symbol, and the scrip code is looked up from
                    // the exchange and that symbol. The trade type is always BUYMIS.
                    oOrderInfo.Symbol = Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXSCRIP_CODE"));
                    oOrderInfo.ScripCode = GlobalMethods.GetScripCode(GlobalMethods.GetExchange(oOrderInfo.Exchange), oOrderInfo.Symbol);
                    oOrderInfo.OrderTradeType = Constants.OrderTradeType.BUYMIS;
                    oOrderInfo.UserID = Convert.ToString(dy.GetCellValue(nCurrentRow, "LEXCLIENT_CODE"));
                    // LEXQTY is used as is, so a negative value is rejected by the quantity check
                    // below.
                    oOrderInfo.OrderQty = Convert.ToInt32(dy.GetCellValue(nCurrentRow, "LEXQTY"));
                }
                // Both checks run after either branch, so each branch must leave a positive
                // OrderQty and a non-empty ScripCode.
                if (oOrderInfo.OrderQty <= 0)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Result = Tools.ShowMessage.ShowConfirmationMessageBox("Please enter valid quantity!", "Pelralix Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return null;
                }
                if (string.IsNullOrEmpty(oOrderInfo.ScripCode))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult Result = Tools.ShowMessage.ShowConfirmationMessageBox("Invalid scrip code!", "Pelralix Trade Tiger", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    return null;
                }

                // Every returned object is marked as an update with status UserInitiatedRecall. It
                // is then passed to i with true before being returned.
                oOrderInfo.OrderType = Constants.OrderType.UPDATE;
                oOrderInfo.TradeType = Constants.OrderTradeType.UPDATE;
                oOrderInfo.OrderStatus = Constants.NewOrderStatus.UserInitiatedRecall;
                i(oOrderInfo, true);
            }
            catch (Exception e)
            {
                // An exception thrown inside the call to i also ends here, so the caller gets null
                // even if that call had already started.
                L("Error While Getting The Order Info From" + e.Message + "\r\n" + e.StackTrace);

                return null;
            }
            return oOrderInfo;
        }
        /// <summary>
        /// Rewrites LEXPRODIFF in aa for Bracket, BOTSL and Cover rows, turning the stored
        /// difference into a price level. Each call works on whatever value is currently stored.
        /// </summary>
        private void AssignVALUE()
        {
            try
            {
                decimal dValue;
                foreach (DataRow dr in aa.Select("LEXORDERTYPE='Bracket' OR LEXORDERTYPE='BOTSL' OR LEXORDERTYPE='Cover'"))
                {
                    if (Convert.ToString(dr["LEXTRADETYPE"]) != "BOSR" && Convert.ToString(dr["LEXTRADETYPE"]) != "MOSR")
                    {
                        // Price 500 with a difference of 10 becomes 490. The BOSR and MOSR rows in
                        // the else part become 510.
                        dValue = Convert.ToDecimal(dr["LEXPRICE"]) - Convert.ToDecimal(dr["LEXPRODIFF"]);
                        dr["LEXPRODIFF"] = dValue;
                    }
                    else
                    {
                        dValue = Convert.ToDecimal(dr["LEXPRICE"]) + Convert.ToDecimal(dr["LEXPRODIFF"]);
                        dr["LEXPRODIFF"] = dValue;
                    }

                    // Commits the edit row by row, so the rewritten rows are no longer marked as
                    // modified.
                    aa.AcceptChanges();
                }
            }
            catch (Exception e)
            {
                // A failure stops the loop. Rows already rewritten and committed keep their new
                // values.
                L("Error While Assigning The value For BOOK PROFIT," + e.Message + "\r\n" + e.StackTrace);
            }
        }
        #endregion
    }
}
