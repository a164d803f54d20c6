/*
 * Turns rows of the admin report tables into order objects and passes them in bulk to the
 * onProcessAllOrder handler. Each order comes either from CreateOrder, from another ProcessOrder
 * overload, or from fields copied one by one from the row. The batch goes through
 * ValidateAndCreateOrder first. If that drops any order, the user must confirm before the reduced
 * list is sent. CheckOneSide and CheckNewApproved are yes/no guards that show warnings. Errors are
 * logged through GeneralHandler.WriteReference, and the caller gets null, true or false, or the
 * method simply stops.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows.Controls;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using MessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {
        #region Methods

        /// <summary>
        /// Builds one regular order from a report row. The exchange comes from ExchTypeReverse and
        /// the product type defaults to MIS. The result is null when the product is MARGIN or MTF,
        /// or when reading or converting any column throws, so callers must check for null.
        /// </summary>
        private IOrder ProcessCreateORder(DataRow drRow, ReportsName objReport, ReportOptions objReportOption)
        {
            IOrder objOrder = null;
            try
            {
                Exchange enmExchange = MISAPI.GetExchangeType(Convert.ToString(drRow["ExchTypeReverse"]));
                ProductType enmProductType = ProductType.MIS;

                // The square-off options override the row's exchange only for pro forma and trade
                // reports. Any other report, or any other option, keeps the exchange parsed from
                // ExchTypeReverse.
                if (objReport == ReportsName.ProforaOrderReport || objReport == ReportsName.TradeReport)
                {
                    switch (objReportOption)
                    {
                        case ReportOptions.SquareOffNSECM:
                            enmExchange = Exchange.NSECM;
                            break;
                        case ReportOptions.SquareOffBSECM:
                            enmExchange = Exchange.BSECM;
                            break;
                    }
                }

                if (objReport == ReportsName.ProforaOrderReport)
                {
                    enmProductType = MISAPI.GetProductType(Convert.ToString(drRow["ExchangeOrderCode"]), enmExchange, false);
                    // MARGIN and MTF positions are refused with a message, and objOrder is
                    // returned while it is still null.
                    if (enmProductType == ProductType.MARGIN || enmProductType == ProductType.MTF)
                    {
                        var objCheck = Tuple.Create(true, "Current order with " + enmProductType + " product is not allowed through MIS system", (IOrder)null);
                        ShowOrderFailed(objCheck, global::Pelralix.TradeTiger.Global.OrderInvoke.Manual);
                        return objOrder;
                    }
                }
                // For trade reports the product type is never re-derived, so those orders are
                // always created as MIS.
                objOrder = MISAPI.GetOrderType(enmExchange, AdvOrderType.Regular, null, enmProductType);
                if (objReport == ReportsName.ProforaOrderReport)
                {
                    objOrder.ExchangeGivenOrderID = Convert.ToString(drRow["SyncOrderId"]);
                    objOrder.ScripName = Convert.ToString(drRow["ScripName"]);
                    objOrder.Expiry = Convert.ToString(drRow["Expiry"]);
                    // The sign of NetQty gives the side and its magnitude gives the quantity. For
                    // example, -25 gives Sell with quantity 25. A NetQty of 0 gives Sell with
                    // quantity 0, because only a positive value selects Buy.
                    int qty = Convert.ToInt32(drRow["NetQty"]);
                    objOrder.Quanitity = Math.Abs(qty);
                    if (qty > 0)
                    {
                        objOrder.TransactionType = BuySellType.Buy;
                    }
                    else
                    {
                        objOrder.TransactionType = BuySellType.Sell;
                    }

                    // ProRata is set only when SquareOffRate has text. Text that is not a whole
                    // number makes Convert.ToInt32 throw, and the catch then returns null for the
                    // whole order.
                    if (!string.IsNullOrEmpty(Convert.ToString(drRow["SquareOffRate"])))
                    {
                        objOrder.ProRata = Convert.ToInt32(Convert.ToString(drRow["SquareOffRate"]));
                    }
                }
                else
                {
                    // Trade report rows use TradeId as the exchange-given ID, while pro forma rows
                    // use SyncOrderId.
                    objOrder.ExchangeGivenOrderID = Convert.ToString(drRow["TradeId"]);
                    objOrder.TransactionType = BuySellType.Buy;
                    objOrder.ScripName = Convert.ToString(drRow["ScripName"]);
                    objOrder.Expiry = Convert.ToString(drRow["Expiry"]);
                    int qty = Convert.ToInt32(drRow["NetQty"]);
                    objOrder.Quanitity = Math.Abs(qty);
                    if (qty > 0)
                    {
                        objOrder.TransactionType = BuySellType.Buy;
                    }
                    else
                    {
                        objOrder.TransactionType = BuySellType.Sell;
                    }
                }
            }
            catch (Exception exp)
            {
                // Any failure, such as a missing column or a bad conversion, is logged, and the
                // caller gets null instead of a half-filled order.
                GeneralHandler.WriteReference(GeneralEvents.Reference, "ProcessCreateORder", exp.ToString());
                objOrder = null;
            }
            return objOrder;
        }

        /// <summary>
        /// Returns true when the row must not be processed and false when it may go ahead. A row is
        /// blocked when its product is MARGIN (checked only when bv.SelectedIndex is 1), when
        /// NetQty is zero, or when reading the row throws. isProcess true suppresses the warning
        /// boxes so bulk callers can skip rows silently.
        /// </summary>
        private bool CheckOneSide(DataRow objRow, bool isProcess = false, string processType = "Square off")
        {
            try
            {
                int netQty = 0;
                if (bv.SelectedIndex == 1)
                {
                    Exchange enmExchange = MISAPI.GetExchangeType(Convert.ToString(objRow["ExchTypeReverse"]));
                    ProductType enmProductType = ProductType.MIS;
                    // Every case of this switch derives the product type from ExchangeOrderCode
                    // and reads NetQty, so the selected text of bx does not change the outcome.
                    switch (Convert.ToString(bx.SelectedItem))
                    {
                        case "Square Off":
                        case "Square off":
                        case "Exit with MIS product":
                            enmProductType = MISAPI.GetProductType(Convert.ToString(objRow["ExchangeOrderCode"]), enmExchange, false);
                            if (bv.SelectedIndex == 1)
                            {
                                netQty = Convert.ToInt32(objRow["NetQty"]);
                            }
                            else
                            {
                                netQty = Convert.ToInt32(objRow["NetQty"]);
                            }
                            break;
                        default:
                            enmProductType = MISAPI.GetProductType(Convert.ToString(objRow["ExchangeOrderCode"]), enmExchange, false);
                            netQty = Convert.ToInt32(objRow["NetQty"]);
                            break;
                    }
                    // Only MARGIN is blocked here. MTF and all other product types fall through to
                    // the NetQty check.
                    if (enmProductType == ProductType.MARGIN)
                    {
                        if (isProcess)
                        {
                            return true;
                        }
                        else
                        {
                            MessageBoxResult objCheck = CustomMessageBoxWindow.ShowCustomMessage("Cannot Square off with non MIS product",
                                "Please check client wise report.",
                                MessageBoxButton.Ok, MessageBoxIcon.Warning, SetButtonFocus.None);
                            return true;
                        }
                    }
                }
                else
                {
                    netQty = Convert.ToInt32(objRow["NetQty"]);
                }

                // Zero NetQty means there is no open position to act on. With the default
                // processType, the message reads "Cannot Square off this client".
                if (netQty == 0)
                {
                    if (!isProcess)
                    {
                        MessageBoxResult objCheck = CustomMessageBoxWindow.ShowCustomMessage("Cannot " + processType + " this client",
                            "Please check client wise report.",
                            MessageBoxButton.Ok, MessageBoxIcon.Warning, SetButtonFocus.None);
                        return true;
                    }
                    else
                    {
                        return true;
                    }
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                // If the row cannot be read, it is treated as blocked, so the caller skips it
                // instead of ordering from bad data.
                GeneralHandler.WriteReference(GeneralEvents.Reference, this, ex.ToString());
                return true;
            }
        }

        /// <summary>
        /// Returns true when processing may continue. When any row of aa has info New or Approved,
        /// the user gets a Yes/No warning. No or Cancel returns false, and Yes continues anyway. If
        /// the filter or dialog throws, the result is false.
        /// </summary>
        private bool CheckNewApproved()
        {
            try
            {
                if (aa.Select("info IN ('New', 'Approved')").Length > 0)
                {
                    MessageBoxResult objCheck = CustomMessageBoxWindow.ShowCustomMessage("New/Approved orders can't be Processed", Environment.NewLine,
                        MessageBoxButton.YesNo, MessageBoxIcon.Warning, SetButtonFocus.None);
                    if (objCheck == MessageBoxResult.No || objCheck == MessageBoxResult.Cancel)
                        return false;
                }
                return true;
            }
            catch (Exception e)
            {
                GeneralHandler.WriteReference(GeneralEvents.Reference, "", String.Concat("####### Block Name: - ", e.Message, ": Detail Error: - ", e.StackTrace));
                return false;
            }
        }

        /// <summary>
        /// Bulk order placement for a pro forma or trade report. PENDING rows with a non-zero
        /// NetQty are taken from dtResult. After one confirmation, each row is matched to its first
        /// child row in dtChild by ClientID. Orders are built by a futures-and-options path or a
        /// field-by-field path, then validated and passed to ProcessAllOrder.
        /// </summary>
        private void ProcessOrder(int oppositeQty, DataTable dtResult, DataTable dtChild, OrderType objOrderType)
        {
            try
            {
                StringBuilder objFilter = new StringBuilder();
                string type = string.Empty;
                // An oppositeQty of exactly 1 titles the confirmation "Pro Forma Order". Any other
                // value titles it "Trade Report".
                if (oppositeQty == 1)
                {
                    type = "Pro Forma Order";
                    objFilter.Append("info = '");
                    objFilter.Append("PENDING");
                    objFilter.Append("' AND ");
                    objFilter.Append("NetQty <> 0");
                }
                else
                {
                    type = "Trade Report";
                    objFilter.Append("info = '");
                    objFilter.Append("PENDING");
                    objFilter.Append("' AND ");
                    objFilter.Append("NetQty <> 0");
                }

                // The filter text is "info = 'PENDING' AND NetQty <> 0", so rows with no position
                // and rows in other states never become orders.
                DataRow[] drrRow1 = dtResult.Select(objFilter.ToString());
                // When no row qualifies, the user gets the failure message and the method returns
                // before the confirmation dialog.
                if (drrRow1.Length == 0)
                {
                    var objCheck = Tuple.Create(true, "In Order Book tab, the Client ID is selected based on your search criteria, but either it's already USQ (Net Qty = 0) or not available.", (IOrder)null);
                    ShowOrderFailed(objCheck, OrderInvoke.Manual);
                    return;
                }

                // No or Cancel stops the method before any order object is built.
                MessageBoxResult objCheck1 = CustomMessageBoxWindow.ShowCustomMessage(type, "Please confirm if you want to place the orders for all the clients with the Opposite Qty (As of now) or USQ Qty.", MessageBoxButton.YesNo, MessageBoxIcon.Warning, SetButtonFocus.None);
                if (objCheck1 == MessageBoxResult.No || objCheck1 == MessageBoxResult.Cancel)
                {
                    return;
                }

                List<IOrder> objList = new List<IOrder>();
                for (int i = 0; i < drrRow1.Length; i++)
                {
                    DataRow objRow = drrRow1[i];
                    string strInfo = string.Empty;
                    StringBuilder objFilter1 = new StringBuilder();
                    objFilter1.Append("ClientID");
                    objFilter1.Append(" = ");
                    objFilter1.Append("'");
                    objFilter1.Append(objRow["ClientId"]);
                    objFilter1.Append("'");
                    // Only the first matching child row, drrChildResult[0], is used in the rest of
                    // this iteration.
                    DataRow[] drrChildResult = dtChild.Select(objFilter1.ToString());

                    // A client with no child row is skipped silently, and no order or message is
                    // produced for it.
                    if (drrChildResult.Length == 0)
                    {
                        continue;
                    }

                    // For NFO or BFO, dtReportChildTemp decides the source. With no temp row, the
                    // order comes from the child row. With a temp row, it comes from the temp row
                    // only when the child's NetQty is non-zero. A temp row with a zero child
                    // NetQty adds nothing.
                    if (Convert.ToString(drrChildResult[0]["ExchType"]).ToUpper() == "NFO" || Convert.ToString(drrChildResult[0]["ExchType"]).ToUpper() == "BFO")
                    {
                        DataRow[] drrTempResult = dtReportChildTemp.Select("ClientID = '" + Convert.ToString(objRow["ClientId"]) + "'");
                        if (drrTempResult.Length == 0)
                        {
                            IOrder objf = CreateOrder(drrChildResult[0], objOrderType, false, false);
                            if (objf != null)
                                objList.Add(objf);
                        }
                        else if (Convert.ToDecimal(Convert.ToString(drrChildResult[0]["NetQty"])) != decimal.Zero)
                        {
                            IOrder objOrder = CreateOrder(drrTempResult[0], objOrderType, false, true);
                            if (objOrder != null)
                                objList.Add(objOrder);
                        }
                    }
                    else
                    {
                        // Other exchanges build the order by hand. The exchange, order type and
                        // product type come from the result row, and the product type and side are
                        // derived from its ExchType column.
                        Exchange enmExchange = MISAPI.GetExchangeType(Convert.ToString(objRow["ExchTypeReverse"]));
                        AdvOrderType enmOrderType = MISAPI.GetOrderType(objRow, true);
                        ProductType enmProductType = MISAPI.GetProductType(Convert.ToString(objRow["ExchType"]), enmExchange, false);
                        IOrder objOrder = MISAPI.GetOrderType(enmExchange, enmOrderType, null, enmProductType);
                        objOrder.TransactionType = MISAPI.GetTransactionType(Convert.ToString(objRow["ExchType"]));
                        // The disclosed quantity is looked up with the option "Inactive" when the
                        // child row is partially executed, and with "Active" otherwise.
                        objOrder.DisclosedQuantity = MISAPI.GetDisclosedQty(GetReportOption(Convert.ToString(drrChildResult[0]["info"]).ToUpper() == "PARTIALLY EXECUTED" ? "Inactive" : "Active"));
                        string strChildInfo = Convert.ToString(drrChildResult[0]["info"]).ToUpper();
                        // For partial fills, objRow is replaced by the child row, so every field
                        // read below, including info and quantities, comes from the child.
                        if (strChildInfo == "PARTIALLY EXECUTED" || strChildInfo == "PART TRADED" || strChildInfo == "PARTIAL")
                        {
                            objOrder.RecommendedSource = RecommendedSource.None;
                            objRow = drrChildResult[0];
                            objOrder.ClientId = Convert.ToString(objRow["ClientID"]);
                        }
                        else
                        {
                            objOrder.RecommendedSource = RecommendedSource.MISReports;
                            objOrder.ClientId = Convert.ToString(objRow["ClientId"]);
                        }
                        // This inner try limits a failure to the current client. That client's
                        // order is logged and left out, and the loop moves on to the next row.
                        try
                        {
                            // GroupID is copied from AssociateID in every case but one. For a user
                            // other than CommonReport, an AssociateID of exactly "IGN" is replaced
                            // by Constants.IgniteChannelCode.
                            if (MISAPI.GetConstantUser() == Constants.User.CommonReport)
                            {
                                objOrder.GroupID = Convert.ToString(objRow["AssociateID"]);
                            }
                            else if (Convert.ToString(objRow["AssociateID"]) == "IGN")
                            {
                                objOrder.GroupID = Constants.IgniteChannelCode;
                            }
                            else
                            {
                                if (Convert.ToString(objRow["AssociateID"]).Contains("IGN") && Convert.ToString(objRow["AssociateID"]).StartsWith("IG"))
                                {
                                    objOrder.GroupID = Convert.ToString(objRow["AssociateID"]);
                                }
                                else
                                    objOrder.GroupID = Convert.ToString(objRow["AssociateID"]);

                            }

                            // An AssociateID containing "APICHN" overrides the earlier source with
                            // APIOrder. The reference then joins client and associate; for
                            // example, client C1 with APICHN01 gives "C1 (APICHN01)".
                            if ((Convert.ToString(objRow["AssociateID"]).Contains("APICHN")))
                            {
                                objOrder.RecommendedSource = RecommendedSource.APIOrder;
                                objOrder.RecommendedRef = String.Concat(objOrder.ClientId, " (" + Convert.ToString(objRow["AssociateID"]) + ")");
                            }
                            // strInfo is read after the possible switch to the child row, so the
                            // quantity switch below uses the child's status for partial fills.
                            strInfo = Convert.ToString(objRow["info"]).ToUpper();

                            objOrder.ScripName = Convert.ToString(objRow["ScripName"]);
                            objOrder.Expiry = Convert.ToString(objRow["Expiry"]);
                            objOrder.TradeID = Convert.ToString(objRow["TradeId"]);
                            objOrder.OrderType = OrderType.Regular;
                            objOrder.OrderSource = Convert.ToString(objRow["OrderSource"]);
                            // The row's Rate becomes the stop-loss trigger. The partial-fill case
                            // below resets it to zero.
                            objOrder.StoplossTriggerRate = Convert.ToDecimal(Convert.ToString(objRow["Rate"]));
                            // The direct cast needs the ScripCode column to hold a boxed int. Any
                            // other stored type throws InvalidCastException, and the inner catch
                            // drops this client.
                            objOrder.ScripCode = (int)objRow["ScripCode"];
                            objOrder.SyncOrderID = Convert.ToString(objRow["OrderId"]);
                            objOrder.TradedQty = Convert.ToString(objRow["TradedQty"]);
                            objOrder.NetQty = Convert.ToDecimal(Convert.ToString(objRow["NetQty"]));
                            objOrder.ActivityType = Convert.ToString(objRow["ActivityType"]);
                            objOrder.Validity = MISAPI.GetValidity(Convert.ToString(objRow["Validity"]));
                            // GTC is turned into a day order. An empty, null or "DAY" ValidityDate
                            // also gives "DAY". Any other value must parse as dd/MM/yyyy, and a
                            // value that does not throws into the inner catch.
                            if (objOrder.Validity == OrderValidity.GTC)
                            {
                                objOrder.Validity = OrderValidity.DayOrder;
                                objOrder.OrderValidity = "DAY";
                            }
                            else if (objRow["ValidityDate"] == null || Convert.ToString(objRow["ValidityDate"]) == "" || Convert.ToString(objRow["ValidityDate"]) == "DAY")
                            {
                                objOrder.OrderValidity = "DAY";
                            }
                            else
                            {
                                objOrder.OrderValidity = DateTimeFormatConvertor.DateTime2STripleDigitYear(DateTime.ParseExact(Convert.ToString(objRow["ValidityDate"]), "dd/MM/yyyy", CultureInfo.InvariantCulture));
                            }

                            // If the date formatter yields null or an empty string, the validity
                            // falls back to "DAY".
                            if (string.IsNullOrEmpty(objOrder.OrderValidity))
                            {
                                objOrder.OrderValidity = "DAY";
                            }

                            // Qty is the default quantity. For partial statuses it becomes the
                            // unfilled remainder; for example, Qty 100 with TradedQty 40 gives 60.
                            objOrder.Quanitity = Convert.ToInt32(Convert.ToString(objRow["Qty"]));

                            switch (strInfo)
                            {
                                case "PENDING":
                                case "OPEN":
                                    objOrder.Quanitity = Convert.ToInt32(Convert.ToString(objRow["Qty"]));
                                    break;
                                case "PARTIAL":
                                case "PART TRADED":
                                case "PARTIALLY EXECUTED":
                                    objOrder.StoplossTriggerRate = decimal.Zero;
                                    objOrder.Quanitity = Convert.ToInt32(Convert.ToString(objRow["Qty"])) - Convert.ToInt32(Convert.ToString(objRow["TradedQty"]));
                                    break;
                            }

                            objList.Add(objOrder);
                        }
                        catch (Exception exp)
                        {
                            GeneralHandler.WriteReference(GeneralEvents.Reference, "ProcessOrder", exp.Message + " ##### " + exp.StackTrace);
                        }
                    }
                }

                // ValidateAndCreateOrder returns the orders that passed. Equal counts send the
                // original list, and any difference sends the returned list only after the user
                // says Yes.
                if (objList.Count > 0)
                {
                    List<IOrder> objList1 = ValidateAndCreateOrder(objList);
                    if (objList.Count == objList1.Count)
                    {
                        ProcessAllOrder(objList, OrderType.Regular, OrderInvoke.Bulk, string.Empty);
                    }
                    else
                    {
                        // Answering No here places no orders and shows no further message.
                        var objCheck = CustomMessageBoxWindow.ShowCustomMessage("Due to price band or quote lot issue, the system can't place order with the report Qty, you will be placing order with USQ Qty.", Environment.NewLine, MessageBoxButton.YesNo, MessageBoxIcon.Question, SetButtonFocus.None);
                        if (objCheck == MessageBoxResult.Yes)
                        {
                            ProcessAllOrder(objList1, OrderType.Regular, OrderInvoke.Bulk, string.Empty);
                        }
                    }
                }
                else
                {
                    // With an empty list, ProcessAllOrder shows this text instead of placing
                    // anything.
                    ProcessAllOrder(objList, OrderType.Regular, OrderInvoke.Bulk, "In Order Book tab, the Client ID is selected based on your search criteria, but either it's already USQ (Net Qty = 0) or not available.");
                }
            }
            catch (Exception exp)
            {
                // A failure outside the per-client try abandons the whole batch after it is
                // logged.
                GeneralHandler.WriteReference(GeneralEvents.Reference, "ProcessOrder", exp.Message + " ##### " + exp.StackTrace);
            }
        }

        /// <summary>
        /// Hands the orders on for placing, or shows the given message when there are none
        /// </summary>
        /// <param name="objList">orders to place</param>
        /// <param name="objOrderType">OrderType enum as Regular or StopLoss</param>
        /// <param name="objOrderInvoke">how the orders were invoked</param>
        /// <param name="strMessage">message shown when there is no order</param>
        private void ProcessAllOrder(List<IOrder> objList, OrderType objOrderType, OrderInvoke objOrderInvoke, string strMessage)
        {
            // When no handler is attached, nothing is sent and no message is shown either.
            if (onProcessAllOrder != null)
            {
                if (objList.Count > 0)
                {
                    onProcessAllOrder(objList, objOrderType, objOrderInvoke);
                    return;
                }
                Tuple<bool, string, IOrder> objCheck = Tuple.Create(true, strMessage, (IOrder)null);
                ShowOrderFailed(objCheck, OrderInvoke.Manual);
            }
        }

        /// <summary>
        /// Process order function calling
        /// </summary>
        /// <param name="objDataRow"> base class reference variable of source DataRow as IOrder class object</param>
        private void ProcessOrder(DataRow[] objDataRow)
        {
            try
            {
                // Order book path: an empty array returns without a message. Otherwise stop-loss
                // orders are built from the rows, validated and sent to onProcessAllOrder with
                // OrderInvoke.Manual.
                if (objDataRow.Length == 0)
                {
                    return;
                }
                List<IOrder> objList = new List<IOrder>();
                // Each non-null row is routed by ProdType and upper-cased info. Rows matching
                // neither branch below add nothing.
                foreach (DataRow objRow in objDataRow)
                {
                    if (objRow != null)
                    {
                        string strReportType = Convert.ToString(objRow["ProdType"]);
                        string status = Convert.ToString(objRow["info"]).ToUpper();
                        IOrder objSourceOrder = null;
                        // Pending CO or BO rows are rebuilt from the client's first row in
                        // dtReportChild. If that row is NFO or BFO, CreateOrder builds the order;
                        // otherwise the three-argument ProcessOrder overload does.
                        if ((strReportType == "CO" || strReportType == "BO") && status == "Pending".ToUpper())
                        {
                            StringBuilder objFilter = new StringBuilder();
                            objFilter.Append("ClientID = '").Append(objRow["ClientId"]);
                            objFilter.Append("'");
                            DataRow[] drResult = dtReportChild.Select(objFilter.ToString());

                            if (drResult.Length == 0)
                            {
                                // A CO or BO client without a child row is skipped silently.
                                continue;
                            }

                            if (Convert.ToString(drResult[0]["ExchType"]).ToUpper() == "NFO" ||
                                Convert.ToString(drResult[0]["ExchType"]).ToUpper() == "BFO")
                            {
                                objSourceOrder = CreateOrder(drResult[0], OrderType.StopLoss, true, false);
                            }
                            else
                            {
                                objSourceOrder = ProcessOrder(drResult[0], OrderType.StopLoss, true);
                            }
                        }
                        else if (status == "Inactive".ToUpper() || status == "Trigger Pending".ToUpper() || status == "Open".ToUpper() || status == "Partially Executed".ToUpper())
                        {
                            // Inactive, Trigger Pending, Open and Partially Executed rows are
                            // built directly from the order book row itself.
                            objSourceOrder = ProcessOrder(objRow, OrderType.StopLoss, false, OrderInvoke.Manual);
                        }

                        if (objSourceOrder != null)
                            objList.Add(objSourceOrder);
                    }
                }

                // With no handler attached, the built orders are discarded without any message.
                if (onProcessAllOrder != null)
                {
                    if (objList.Count > 0)
                    {
                        // As in the bulk path, the validated list replaces the original only when
                        // the counts differ and the user answers Yes.
                        List<IOrder> objList1 = ValidateAndCreateOrder(objList);
                        if (objList.Count == objList1.Count)
                        {
                            onProcessAllOrder(objList, OrderType.StopLoss, OrderInvoke.Manual);
                        }
                        else
                        {
                            var objCheck = CustomMessageBoxWindow.ShowCustomMessage("Due to basket ordering validation or quote lot or price band or tick issue, the system can't place all the orders in Order Book report, you will be placing order with the following combination. ", Environment.NewLine, MessageBoxButton.YesNo, MessageBoxIcon.Question, SetButtonFocus.None);
                            if (objCheck == MessageBoxResult.Yes)
                            {
                                onProcessAllOrder(objList1, OrderType.StopLoss, OrderInvoke.Manual);
                            }
                        }
                    }
                    else
                    {
                        // An empty list means no selected row had an accepted type and status, or
                        // none produced an order, so the user is told square-off needs placed
                        // orders.
                        Tuple<bool, string, IOrder> objCheck1 = Tuple.Create(true, "Square-off is allowed only on orders that are already placed.", (IOrder)null);
                        ShowOrderFailed(objCheck1, OrderInvoke.Manual);
                    }
                }

            }
            catch (Exception exp)
            {
                // Any exception while building or sending is logged, and no orders are sent.
                GeneralHandler.WriteReference(GeneralEvents.Reference, "ProcessOrder", exp.Message + " ##### " + exp.StackTrace);
            }
        }
        #endregion
    }
}
