/*
 * Turns rows of a futures-and-options order report grid into order objects and hands them on
 * through the delegates bo, bp and cl. The entry points C(OrderType), C(OrderInvoke), N and O
 * check the terminal lock and the grid selection, locate the matching DataRow, and pass it to the
 * row builder C(DataRow, ...). The builder checks the status, creates the order object and fills
 * it. All of these share the grid controls dq and gvFno and the static Constants.IsTerminalLocked
 * flag, and they log failures through E. The exchange combo handler only shows or hides two
 * buttons depending on the exchange and segment selections.
 */
namespace Pelralix.TradeTiger.OrderReport {
    
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {

        /// <summary>
        /// Builds the order for a row of the report.
        /// </summary>
        private Pelralix.TradeTiger.OrderServices.IOrder C(System.Data.DataRow drRow, Pelralix.TradeTiger.Global.OrderType ordType, Pelralix.TradeTiger.Global.OrderInvoke invoke = Pelralix.TradeTiger.Global.OrderInvoke.CancelOrder, bool myInvoked = false) {
            // The lock is tested before the null-row check, so a locked terminal shows its message
            // even when drRow is null, and the caller then gets null.
            if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked) {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not be processed because terminal functions are locked: \r\n" +
                            "Off Fridays, Saturdays and Sundays", Pelralix.TradeTiger.Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return null;
            }

            // A null row gives null with no message.
            if ((drRow == null)) {
                return null;
            }

            // status starts as Pending and is only overwritten for CancelOrder, so a GroupBuyOrder
            // call never enters the status gate below.
            var status = Pelralix.TradeTiger.Global.OrderCurrentStatus.Pending;

            var bkr = Pelralix.TradeTiger.Global.AdvOrderType.Regular;

            // The Exchange column holds numeric text that is cast to the Exchange enum. This runs
            // outside the try block, so text that is not numeric throws FormatException to the
            // caller instead of being logged.
            var oExchange = ((Pelralix.TradeTiger.Global.Exchange)(global::System.Convert.ToInt16(drRow["Exchange"].ToString())));

            // The bracket type read from the row decides below whether MCX gets a bracket order
            // object, and it feeds the product type on the cancel path.
            bkr = Pelralix.TradeTiger.OrderServices.NFOHelper.GetBrktTypeFromId(drRow, false);

            if ((invoke == Pelralix.TradeTiger.Global.OrderInvoke.CancelOrder)) {
                status = ((Pelralix.TradeTiger.Global.OrderCurrentStatus)(global::System.Convert.ToInt16(drRow["CurrentStatus"].ToString())));

                string message = string.Empty;

                // PELRALIX and TRADETIGER both get the equity wording, and any other AppID gets
                // the NFO wording. The text is only used as the caption of the message boxes in
                // the switch below.
                if ((Pelralix.TradeTiger.Global.Constants.AppID == Pelralix.TradeTiger.Global.Constants.AppIDs.PELRALIX)) {
                    message = "Equity cancellation order will be initiated";
                }
                else if ((Pelralix.TradeTiger.Global.Constants.AppID == Pelralix.TradeTiger.Global.Constants.AppIDs.TRADETIGER)) {
                    message = "Equity cancellation order will be initiated";
                }
                else {
                    message = "NFO cancellation order will be initiated";
                }

                // Rows in Pending, PartiallyConfirmed, Queued or TriggerPending go on to build an
                // order. Any other status enters the switch, and the method then returns null
                // whatever the switch did.
                if (((status != Pelralix.TradeTiger.Global.OrderCurrentStatus.Pending) 
                            && (status != Pelralix.TradeTiger.Global.OrderCurrentStatus.PartiallyConfirmed) 
                            && (status != Pelralix.TradeTiger.Global.OrderCurrentStatus.Queued) 
                            && (status != Pelralix.TradeTiger.Global.OrderCurrentStatus.TriggerPending))) {
                    // Only Cancel and ForceCancel have a case. Any other order type skips the
                    // switch and the method returns null.
                    switch (ordType) {
                        case Pelralix.TradeTiger.Global.OrderType.Cancel:
                            // Cancel is handled for NFO, OLS and MCX. Every other exchange goes to
                            // the message in the else branch.
                            if (((oExchange == Pelralix.TradeTiger.Global.Exchange.NFO) 
                                            || ((oExchange == Pelralix.TradeTiger.Global.Exchange.OLS) 
                                            || (oExchange == Pelralix.TradeTiger.Global.Exchange.MCX)))) {
                                // The comparison with "Open" is exact and case-sensitive, so any
                                // other MarketStatus text counts as closed.
                                if (System.Convert.ToString(drRow["MarketStatus"].ToString()).Equals("Open")) {
                                    // The four-argument overload is called with OrderType.Cancel.
                                    // Its result goes to bo only when both the result and bo are
                                    // non-null.
                                    Pelralix.TradeTiger.OrderServices.IOrder cancelOrder = this.C(Pelralix.TradeTiger.Global.OrderType.Cancel, false, drRow, myInvoked);
                                    if (((cancelOrder != null) 
                                                && (this.bo != null))) {
                                        this.bo(cancelOrder);
                                    }
                                }
                                else if (!myInvoked) {
                                    // myInvoked true suppresses this message, so bulk callers stay
                                    // silent. Focus returns to the grid after the box closes.
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Cancel Order failed: \r\nCancel Order is not p" +
                                                "ermitted on system off time.", message, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    this.gvFno.Focus();
                                }
                            }
                            else if (!myInvoked) {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Cancel Order failed: \r\nCancel Order is not p" +
                                            "ermitted on system off time.", message, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                this.gvFno.Focus();
                            }
                            break;
                        case Pelralix.TradeTiger.Global.OrderType.ForceCancel:
                            // ForceCancel covers only NFO and OLS, so an MCX row falls to the else
                            // message, unlike the Cancel case.
                            if (((oExchange == Pelralix.TradeTiger.Global.Exchange.NFO) 
                                            || (oExchange == Pelralix.TradeTiger.Global.Exchange.OLS))) {
                                if (System.Convert.ToString(drRow["MarketStatus"].ToString()).Equals("Open")) {
                                    // The same overload is called with OrderType.Cancel. A
                                    // non-null result here only raises the message and refocuses
                                    // the grid; it is not passed to bo.
                                    Pelralix.TradeTiger.OrderServices.IOrder forceCancelOrder = this.C(Pelralix.TradeTiger.Global.OrderType.Cancel, false, drRow, myInvoked);
                                    if ((forceCancelOrder != null)) {
                                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not process the order, contact support: \r\nForce Cancel of " +
                                                    "the order is not permitted as the order is not pending.", message, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                        this.gvFno.Focus();
                                    }
                                }
                                else if (!myInvoked) {
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Force Cancel Order failed: \r\nForce Cancel Order is not permitte" +
                                                "d on system off time.", message, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                    this.gvFno.Focus();
                                }
                            }
                            else if (!myInvoked) {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Force Cancel Order failed: \r\nForce Cancel Order is not permitted on syste" +
                                            "m off time.", message, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                this.gvFno.Focus();
                            }
                            break;
                    }

                    // Every status outside the four allowed values ends here with null.
                    return null;
                }
            }

            Pelralix.TradeTiger.OrderServices.IOrder order = null;

            // A bracket order object is requested only for MCX combined with BracketCover. Every
            // other pairing gets a Regular object, even when bkr is BracketCover.
            if (((oExchange == Pelralix.TradeTiger.Global.Exchange.MCX) 
                        && (bkr == Pelralix.TradeTiger.Global.AdvOrderType.BracketCover))) {
                order = Pelralix.TradeTiger.OrderServices.OrderFactory.GetOrderObject(oExchange, Pelralix.TradeTiger.Global.AdvOrderType.BracketCover, null);
            } else {
                order = Pelralix.TradeTiger.OrderServices.OrderFactory.GetOrderObject(oExchange, Pelralix.TradeTiger.Global.AdvOrderType.Regular, null);
            }

            // Any exception thrown while filling the order, including a null order from the
            // factory, is logged through E. Execution then falls through to the final return null.
            try {
                // ClientCode is only assigned when the column is non-empty, so a blank value keeps
                // whatever the order object already holds.
                order.CustomerNumber = drRow["CustomerNumber"].ToString();

                if ((global::System.String.IsNullOrEmpty(drRow["ClientCode"].ToString()) == false)) {
                    order.ClientCode = drRow["ClientCode"].ToString();
                }

                // GroupBuyOrder builds a fresh order from the pending quantity, and CancelOrder
                // copies the existing order's fields. Any other invoke value returns null.
                switch (invoke) {
                    case Pelralix.TradeTiger.Global.OrderInvoke.GroupBuyOrder:
                        // The sign of PendingQty carries the side. For example, -200 gives
                        // Quantity 200 and, further down, Sell.
                        int quantity = global::System.Convert.ToInt32(drRow["PendingQty"].ToString());

                        order.Quantity = System.Math.Abs(quantity);

                        order.OrderType = ordType;

                        // The group path looks the scrip up by the ScripTitle column; the cancel
                        // path uses InternalTitle instead.
                        Pelralix.TradeTiger.Global.ScripMaster scrip = ((Pelralix.TradeTiger.Global.ScripMaster)(Pelralix.TradeTiger.Global.Scrips.GetScripFromInternalTitle(order.Exchange.ToString(), drRow["ScripTitle"].ToString())));

                        order.InstrumentId = Pelralix.TradeTiger.Global.Scrips.GetScripName(scrip);

                        // NnfIssueType takes the second space-separated token of the scrip name.
                        // For example, "A B C" gives "B". A name without a space throws
                        // IndexOutOfRangeException, which is caught and leads to null.
                        var m_ScripListSplitWithSpace = Pelralix.TradeTiger.Global.Scrips.GetScripName(scrip).Split(' ');

                        order.NnfIssueType = m_ScripListSplitWithSpace[1];

                        order.ScripCode = Pelralix.TradeTiger.Global.Scrips.GetScripCode(scrip);

                        // NFO and OLS cast the scrip to DerScripMaster, and ICEX and BSECD cast it
                        // to CurrencyScripMaster. Other exchanges leave OptionCode and Series
                        // unset. A scrip of a different type throws InvalidCastException, which is
                        // caught.
                        if ((order.Exchange == Pelralix.TradeTiger.Global.Exchange.NFO 
                                    || (order.Exchange == Pelralix.TradeTiger.Global.Exchange.OLS))) {
                            order.OptionCode = Pelralix.TradeTiger.Global.Scrips.GetScripCode((Pelralix.TradeTiger.Global.DerScripMaster)(scrip));

                            order.Series = ((Pelralix.TradeTiger.Global.DerScripMaster)(scrip)).GetSeries();
                        } else if ((order.Exchange == Pelralix.TradeTiger.Global.Exchange.ICEX || (order.Exchange == Pelralix.TradeTiger.Global.Exchange.BSECD))) {
                            order.OptionCode = Pelralix.TradeTiger.Global.Scrips.GetScripCode((Pelralix.TradeTiger.Global.CurrencyScripMaster)(scrip));

                            order.Series = ((Pelralix.TradeTiger.Global.CurrencyScripMaster)(scrip)).GetSeries();
                        }

                        // Group orders are always built as DAY orders, with GTDDate set to "NA".
                        order.GTDDate = ("NA");

                        order.NnfMarketType = global::System.Convert.ToString(drRow["MarketType"]);

                        order.Validity = Pelralix.TradeTiger.Global.OrderValidity.DAY;

                        // RMSCustomerId is not assigned in this method; it is read after the other
                        // fields are set. A value of 0 aborts with null, and the message appears
                        // only for interactive calls.
                        if ((order.RMSCustomerId == 0)) {
                            if ((myInvoked == false)) {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Cancel Order could not be processed : \r\nPlease enter your Client Code.", "Order Operation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            }
                            return null;
                        }

                        // A positive pending quantity gives Buy, and zero or a negative value
                        // gives Sell. A zero row therefore becomes a Sell order of quantity 0.
                        if ((quantity > 0)) {
                            order.BuySell = Pelralix.TradeTiger.Global.BuySellType.Buy;
                        } else {
                            order.BuySell = Pelralix.TradeTiger.Global.BuySellType.Sell;
                        }

                        // OrderStatus "N" gives a Cash product, and any other text gives
                        // Derivative.
                        if (drRow["OrderStatus"].ToString().Equals("N")) {
                            order.ProductType = Pelralix.TradeTiger.Global.ProductType.Cash;
                        } else {
                            order.ProductType = Pelralix.TradeTiger.Global.ProductType.Derivative;
                        }

                        return order;
                    case Pelralix.TradeTiger.Global.OrderInvoke.CancelOrder:
                        order.BuySell = Pelralix.TradeTiger.OrderServices.NFOHelper.GetBuySellTypeFromString(drRow["BuySell"].ToString());

                        // The product type is derived from the BuySell column together with the
                        // exchange and whether the row is a bracket order.
                        order.ProductType = Pelralix.TradeTiger.OrderServices.NFOHelper.GetProductTypeFromString(drRow["BuySell"].ToString(), order.Exchange, (bkr == Pelralix.TradeTiger.Global.AdvOrderType.BracketCover));

                        Pelralix.TradeTiger.Global.ScripMaster scripMaster = ((Pelralix.TradeTiger.Global.ScripMaster)(Pelralix.TradeTiger.Global.Scrips.GetScripFromInternalTitle(order.Exchange.ToString(), drRow["InternalTitle"].ToString())));

                        order.InstrumentId = Pelralix.TradeTiger.Global.Scrips.GetScripName(scripMaster);

                        order.ScripCode = Pelralix.TradeTiger.Global.Scrips.GetScripCode(scripMaster);

                        // Exchange-specific fields come from the concrete scrip type. NFO and OLS
                        // set Series, PAN and NnfIssueType; MCX and NCDEX set only NnfIssueType,
                        // from OptionType; ICEX and BSECD mirror NFO using the currency scrip.
                        // Other exchanges leave all three untouched.
                        switch (order.Exchange) {
                            case Pelralix.TradeTiger.Global.Exchange.NFO:
                            case Pelralix.TradeTiger.Global.Exchange.OLS:
                                order.Series = ((Pelralix.TradeTiger.Global.DerScripMaster)(scripMaster)).GetSeries();

                                order.PAN = ((Pelralix.TradeTiger.Global.DerScripMaster)(scripMaster)).SegmentType;

                                order.NnfIssueType = ((Pelralix.TradeTiger.Global.DerScripMaster)(scripMaster)).InstrumentType;
                                break;

                            case Pelralix.TradeTiger.Global.Exchange.MCX:
                            case Pelralix.TradeTiger.Global.Exchange.NCDEX:
                                order.NnfIssueType = ((Pelralix.TradeTiger.Global.CommScripMaster)(scripMaster)).OptionType;
                                break;

                            case Pelralix.TradeTiger.Global.Exchange.ICEX:
                            case Pelralix.TradeTiger.Global.Exchange.BSECD:
                                order.Series = ((Pelralix.TradeTiger.Global.CurrencyScripMaster)(scripMaster)).GetSeries();

                                order.PAN = ((Pelralix.TradeTiger.Global.CurrencyScripMaster)(scripMaster)).SegmentType;

                                order.NnfIssueType = ((Pelralix.TradeTiger.Global.CurrencyScripMaster)(scripMaster)).InstrumentType;
                                break;
                        }

                        // Price comes from Price and OrderPrice from LimitPrice, both parsed.
                        // TriggerPrice and DisclosedQuantity are copied as text without parsing.
                        order.Price = Pelralix.TradeTiger.Common.MathHelper.StringToDecimal(drRow["Price"].ToString());

                        order.OrderType = ordType;

                        order.TriggerPrice = drRow["TriggerPrice"].ToString();

                        order.DisclosedQuantity = drRow["DisclosedQty"].ToString();

                        order.OrderPrice = Pelralix.TradeTiger.Common.MathHelper.StringToDecimal(drRow["LimitPrice"].ToString());

                        order.OrderNote = drRow["Remarks"].ToString();

                        order.OrderNumber = drRow["OrderNumber"].ToString();

                        // Validity must be set before the date block, because each branch there
                        // checks for GTD.
                        order.Validity = Pelralix.TradeTiger.Common.MathHelper.StringToValidity(drRow["Validity"].ToString());

                        // A DataRow returns DBNull rather than null for a missing value, and
                        // DBNull's ToString gives an empty string. A missing value, an empty
                        // string or "NA" therefore all clear GTDDate whatever the validity.
                        if (((drRow["ValidityDate"] == null) 
                                    || global::System.String.IsNullOrEmpty(drRow["ValidityDate"].ToString()) 
                                    || drRow["ValidityDate"].ToString().Equals("NA"))) {
                            order.GTDDate = string.Empty;
                        } else if ((order.Exchange == Pelralix.TradeTiger.Global.Exchange.NCDEX)) {
                            if ((order.Validity == Pelralix.TradeTiger.Global.OrderValidity.GTD)) {
                                // For NCDEX, the text before any '/' is split on '-' and its parts
                                // are reversed. For example, "aa-bb-cccc" becomes "cccc-bb-aa".
                                // Fewer than three parts throws IndexOutOfRangeException, which is
                                // caught.
                                var dateParts = drRow["ValidityDate"].ToString().Split('/')[0].Split('-');
                                order.GTDDate = (dateParts[2] + ("-" + (dateParts[1] + ("-" + dateParts[0]))));
                            }
                            else {
                                order.GTDDate = string.Empty;
                            }
                        } else {
                            if ((order.Validity == Pelralix.TradeTiger.Global.OrderValidity.GTD)) {
                                // Other exchanges require exactly the dd/MM/yyyy layout. Any other
                                // layout throws FormatException, which is caught, and the method
                                // returns null.
                                order.GTDDate = Pelralix.TradeTiger.Common.DateHelper.StringToLongDateString(System.DateTime.ParseExact(drRow["ValidityDate"].ToString(), "dd/MM/yyyy", System.Globalization.CultureInfo.InvariantCulture));
                            }
                            else {
                                order.GTDDate = string.Empty;
                            }
                        }

                        order.AccountCode = drRow["AccountCode"].ToString();

                        // The order quantity is the row's Quantity; for example Quantity 500 with
                        // DisclosedQty 100 gives 500. The column must parse as an integer or the
                        // catch below logs the error and null is returned.
                        order.Quantity = global::System.Convert.ToInt32(drRow["Quantity"].ToString());

                        // The bracket fields are filled only when the order object reports
                        // BracketCover. A Sell sets the stop-loss trigger; any other side sets
                        // ProfitLossPrice from TargetPrice. Each value is scaled by 100, so a
                        // parsed 12.5 is stored as 1250.
                        if ((order.AdvOrderType == Pelralix.TradeTiger.Global.AdvOrderType.BracketCover)) {
                            Pelralix.TradeTiger.OrderServices.IBracketOrder bracketOrder = order as Pelralix.TradeTiger.OrderServices.IBracketOrder;

                            if ((Pelralix.TradeTiger.OrderServices.NFOHelper.GetBuySellType(order) == Pelralix.TradeTiger.Global.BuySellType.Sell)) {
                                bracketOrder.StopLossTriggerPrice = Pelralix.TradeTiger.Common.MathHelper.StringToDecimal(drRow["StopLossPrice"].ToString()) * 100;
                            }
                            else {
                                bracketOrder.ProfitLossPrice = Pelralix.TradeTiger.Common.MathHelper.StringToDecimal(drRow["TargetPrice"].ToString()) * 100;
                            }

                            // The trailing value is set for both sides, scaled by 100 in the same
                            // way.
                            bracketOrder.SquareOfProfitLoss = Pelralix.TradeTiger.Common.MathHelper.StringToDecimal(drRow["TrailingStopLoss"].ToString()) * 100;
                        }

                        return order;
                    default:
                        return null;
                }
            } catch (System.Exception ex) {
                // The log text includes the stack trace. Nothing is rethrown, so the caller only
                // sees null.
                this.E("NFO Error: " + ex.Message + ex.StackTrace);
            }

            return null;
        }

        /// <summary>
        /// Builds the order of the focused row and raises the pop-up order event.
        /// </summary>
        /// <param name="ordType"></param>
        private void C(Pelralix.TradeTiger.Global.OrderType ordType) {
            try {
                // A negative handle or a null focused row means nothing is selected, so the method
                // returns without any message.
                if (((this.gvFno.FocusedRowHandle < 0) 
                            || (this.gvFno.FocusedRow == null))) {
                    return;
                }

                // The builder checks the lock again; this earlier check avoids the table lookup.
                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked) {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not be processed because terminal functions are locked: \r\n" +
                                "Off Fridays, Saturdays and Sundays", Pelralix.TradeTiger.Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                // A null OrderNumber cell ends the method without any message.
                object orderNumber = this.dq.GetCellValue(this.gvFno.FocusedRowHandle, "OrderNumber");

                if ((orderNumber == null)) {
                    return;
                }

                // The order number is concatenated without quotes into the Select filter, and rows
                // whose DataRowState column holds '9' are excluded. Only the first match is used.
                // A malformed filter throws, and the catch below logs it.
                System.Data.DataRow[] drRows = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select(("OrderNumber = " + (orderNumber + " AND DataRowState <> \'9\'")));

                if ((drRows.Length > 0)) {
                    // CancelOrder with myInvoked false lets the builder show its message boxes to
                    // the user.
                    Pelralix.TradeTiger.OrderServices.IOrder a = this.C(drRows[0], ordType, Pelralix.TradeTiger.Global.OrderInvoke.CancelOrder, false);
                    if (((a != null) 
                                && (this.bo != null))) {
                        this.bo(a);
                    }
                }
            }
            catch (System.Exception ex) {
                this.E("Error: " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the order from the selected grid item for the given invoke kind and passes it to
        /// bp. There is no try block, so a failed Exchange conversion here reaches the caller.
        /// </summary>
        private void C(Pelralix.TradeTiger.Global.OrderInvoke invoke) {
            if (((this.gvFno.FocusedRowHandle < 0) 
                        || (this.gvFno.FocusedRow == null))) {
                return;
            }

            if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked) {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not be processed because terminal functions are locked: \r\n" +
                            "Off Fridays, Saturdays and Sundays", Pelralix.TradeTiger.Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }

            // This overload reads dq.SelectedItem rather than the focused row handle. A selection
            // that is not a DataRowView is treated as no selection.
            System.Data.DataRowView drv = this.dq.SelectedItem as System.Data.DataRowView;

            if ((drv != null)) {
                Pelralix.TradeTiger.Global.Exchange oExchange = ((Pelralix.TradeTiger.Global.Exchange)(global::System.Convert.ToInt16(drv["Exchange"].ToString())));

                if (((oExchange == Pelralix.TradeTiger.Global.Exchange.NFO) 
                            || (oExchange == Pelralix.TradeTiger.Global.Exchange.OLS))) {
                    // NFO and OLS rows with OrderStatus "N" are refused here. Other exchanges
                    // continue even when their OrderStatus is "N".
                    if (drv["OrderStatus"].ToString().Equals("N")) {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not process the order: \r\nCancel Order is not permitted on Settlement days!", "Settlement Day Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        return;
                    }
                }

                // bp is called even when the builder returns null, unlike bo, which is guarded.
                Pelralix.TradeTiger.OrderServices.IOrder order = this.C(drv.Row, Pelralix.TradeTiger.Global.OrderType.Normal, invoke, false);

                if ((this.bp != null)) {
                    this.bp(order, invoke);
                }
            }
        }

        // Force cancels all the pending and partially filled orders.
        private void N() {
            try {
                // An empty grid returns without any message.
                if ((this.dq.VisibleRowCount <= 0)) {
                    return;
                }

                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked) {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not be processed because terminal functions are locked: \r\n" +
                                "Off Fridays, Saturdays and Sundays", Pelralix.TradeTiger.Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                System.Collections.Generic.List<Pelralix.TradeTiger.OrderServices.IOrder> lstOrder = new System.Collections.Generic.List<Pelralix.TradeTiger.OrderServices.IOrder>();

                // The rows are looked up in the table returned for the DataCollection instance
                // with argument 6, not in dtNFOrderReport as C(OrderType) does.
                System.Data.DataTable dt = Pelralix.TradeTiger.Common.OrderHelper.GetDataTableFromOutGoingDataType(Pelralix.TradeTiger.Global.DataCollection.Instance, 6);

                // The loop index 0 to VisibleRowCount - 1 is passed to GetCellValue as the row
                // handle.
                for (int nIndex = 0; (nIndex < this.dq.VisibleRowCount); nIndex++) {
                    // The same unquoted filter as in C(OrderType) is used, again excluding rows
                    // whose DataRowState column holds '9'.
                    System.Data.DataRow[] drRows = dt.Select(("OrderNumber = " + (this.dq.GetCellValue(nIndex, "OrderNumber") + " AND DataRowState <> \'9\'")));

                    if ((drRows != null && drRows.Length > 0)) {
                        System.Data.DataRow dr = drRows[0];

                        string currentStatus = global::System.Convert.ToString(dr["CurrentStatus"].ToString());

                        Pelralix.TradeTiger.OrderServices.IOrder order = null;

                        // Only rows whose CurrentStatus text is "1", "2", "4" or "9" are built.
                        // Any other row leaves order null and is skipped.
                        if ((((currentStatus == System.Convert.ToString("1")) 
                                    || ((currentStatus == System.Convert.ToString("2")) 
                                    || ((currentStatus == System.Convert.ToString("4")) 
                                    || (currentStatus == System.Convert.ToString("9"))))))) {
                            // myInvoked true suppresses the builder's per-row messages on the
                            // Cancel and client-code paths, so a batch does not show one box per
                            // row.
                            bool myInvoked = true;

                            order = this.C(dr, Pelralix.TradeTiger.Global.OrderType.ForceCancel, Pelralix.TradeTiger.Global.OrderInvoke.CancelOrder, myInvoked);
                        }

                        if ((order != null)) {
                            lstOrder.Add(order);
                        }
                    }
                }

                // When cl is null, nothing is sent and no message appears. Otherwise a non-empty
                // list is sent in one call, and an empty list shows the failure box.
                if ((this.cl != null)) {
                    if ((lstOrder.Count > 0)) {
                        this.cl(lstOrder, Pelralix.TradeTiger.Global.OrderType.ForceCancel, Pelralix.TradeTiger.Global.OrderInvoke.CancelOrder);
                    }
                    else {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Force Cancel Order failed: \r\nForce Cancel Order is not permitted on system off time.", "Order Operation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException dtException) {
                this.E(string.Format("General Error: {0}", dtException.Message));
            }
            catch (System.ArgumentNullException ane) {
                this.E(string.Format("General Error: {0}", ane.Message));
            }
            catch (System.ArgumentException ae) {
                this.E(string.Format("General Error: {0}", ae.Message));
            }
            catch (System.Exception e) {
                this.E(string.Format("General Error: {0}", e.Message));
            }
        }

        /// <summary>
        /// Processes the orders of all rows that still have a pending quantity.
        /// </summary>
        private void O() {
            try {
                // An empty grid returns without any message.
                if ((this.dq.VisibleRowCount <= 0)) {
                    return;
                }

                if (Pelralix.TradeTiger.Global.Constants.IsTerminalLocked) {
                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not be processed because terminal functions are locked: \r\n" +
                                "Off Fridays, Saturdays and Sundays", Pelralix.TradeTiger.Global.Constants.ApplicationName, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                System.Collections.Generic.List<Pelralix.TradeTiger.OrderServices.IOrder> lstOrder = new System.Collections.Generic.List<Pelralix.TradeTiger.OrderServices.IOrder>();

                bool NSEWithoutPAN = false;

                for (int nIndex = 0; (nIndex < this.dq.VisibleRowCount); nIndex++) {
                    // Each visible row is read by index and cast to DataRowView. Any other row
                    // object throws InvalidCastException, which the last catch logs.
                    System.Data.DataRow dr = ((System.Data.DataRowView)(this.dq.GetRow(nIndex))).Row;

                    Pelralix.TradeTiger.Global.Exchange oExchange = ((Pelralix.TradeTiger.Global.Exchange)(System.Convert.ToInt16(dr["Exchange"].ToString())));

                    // Rows whose PendingQty is "NA" are skipped silently.
                    if (!dr["PendingQty"].ToString().Equals("NA")) {
                        // NFO and OLS rows with OrderStatus "N" are not built. They only set the
                        // flag, which later adds the settlement message.
                        if ((dr["OrderStatus"].ToString().Equals("N") 
                                    && ((oExchange == Pelralix.TradeTiger.Global.Exchange.NFO) 
                                    || (oExchange == Pelralix.TradeTiger.Global.Exchange.OLS)))) {
                            NSEWithoutPAN = true;

                            continue;
                        }

                        Pelralix.TradeTiger.OrderServices.IOrder order = null;

                        // The group path uses OrderType.Normal, and myInvoked true keeps the
                        // builder silent per row.
                        order = this.C(dr, Pelralix.TradeTiger.Global.OrderType.Normal, Pelralix.TradeTiger.Global.OrderInvoke.GroupBuyOrder, true);

                        if ((order != null)) {
                            // Only orders for which C(order) returns ONLINE_ORDER are collected;
                            // the rest are dropped without a message.
                            if (this.C(order).Equals(Pelralix.TradeTiger.Global.Constants.ONLINE_ORDER)) {
                                lstOrder.Add(order);
                            }
                        }
                    }
                }

                // With a non-empty list and a non-null cl, the settlement message, if flagged, is
                // shown before the batch is sent. With an empty list, or with cl null, the user
                // sees either the settlement message or the no-pending message, and nothing is
                // sent.
                if ((this.cl != null)) {
                    if ((lstOrder.Count > 0)) {
                        if (NSEWithoutPAN) {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not process the order: \r\nCancel Order is not pe" +
                                        "rmitted on Settlement days!", "Settlement Day Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        }

                        this.cl(lstOrder, Pelralix.TradeTiger.Global.OrderType.Normal, Pelralix.TradeTiger.Global.OrderInvoke.GroupBuyOrder);
                    }
                    else {
                        if (NSEWithoutPAN) {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not process the order: \r\nCancel Order is not permit" +
                                        "ted on Settlement days!", "Settlement Day Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        } else {
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("There is no pending order in the selected row(s).", "Order Operation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                        }
                    }
                }
                else {
                    if (NSEWithoutPAN) {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Could not process the order: \r\nCancel Order is not permitted on Set" +
                                    "tlement days!", "Settlement Day Order", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    }
                    else {
                        Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("There is no pending order in the selected row(s).", "Order Operation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException dtException) {
                // The three Argument handlers log "Argument Error", and only the last one logs
                // "General Error".
                this.E(string.Format("Argument Error: {0}", dtException.Message));
            }
            catch (System.ArgumentNullException ane) {
                this.E(string.Format("Argument Error: {0}", ane.Message));
            }
            catch (System.ArgumentException ae) {
                this.E(string.Format("Argument Error: {0}", ae.Message));
            }
            catch (System.Exception e) {
                this.E(string.Format("General Error: {0}", e.Message));
            }
        }

        /// <summary>
        /// Empty handler: a scrip selection change does nothing here.
        /// </summary>
        private void cmbScripName_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
        }

        /// <summary>
        /// Empty handler: an order type selection change does nothing here.
        /// </summary>
        private void cmbOrderType_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
        }

        /// <summary>
        /// The two buttons db and dc are shown only when co is "NSE" and dj is CA, CM, SF or CP;
        /// every other choice, or no exchange or segment selected, collapses them.
        /// </summary>
        private void cmbExchange_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
            // The dj null check sits before the ToString calls, so short-circuit evaluation skips
            // them when no segment is selected. The parentheses group the four segment tests as a
            // single alternative.
            if ((this.co.SelectedItem != null)) {
                if ((this.co.SelectedItem.ToString().Equals("NSE") 
                            && (this.dj.SelectedItem != null) 
                            && (this.dj.SelectedItem.ToString().Equals("CA") 
                            || (this.dj.SelectedItem.ToString().Equals("CM") 
                            || (this.dj.SelectedItem.ToString().Equals("SF") 
                            || this.dj.SelectedItem.ToString().Equals("CP")))))) {
                    this.db.Visibility = System.Windows.Visibility.Visible;
                    this.dc.Visibility = System.Windows.Visibility.Visible;
                    // The early return keeps the code from falling through to the collapse below.
                    return;
                }
            }

            this.db.Visibility = System.Windows.Visibility.Collapsed;
            this.dc.Visibility = System.Windows.Visibility.Collapsed;
        }

        /// <summary>
        /// Empty handler: a status selection change does nothing here.
        /// </summary>
        private void cmbStatus_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e) {
        }
    }
}
