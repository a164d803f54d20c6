/*
 * Handles the order report's grid clicks and menu commands: turning the selected order into a
 * cancel or modify request, opening a chart for a double-clicked row, collecting visible rows for
 * heat-map and chart-book events, and routing news links. Handlers read the focused or visible
 * rows of gridControl and its table view gvCash, build OrderInfo or MarketWatchItem values from
 * cell values, and pass them to delegates or members of the class such as EnsureOrderEntryOpened,
 * EventOpenHeatMap, RepLoadChartbook and LoadCashChartBook. The field fXamGridDoubleClicked is
 * shared state between handlers. The bracket, order-history and trade-history double-click
 * handlers set it, and gvCash_MouseDoubleClick consumes it once to skip its own chart load. Many
 * handlers catch exceptions and send them to HandleEvent or the error log instead of letting them
 * escape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.CustomMessageBox;
using System.Runtime.InteropServices;
using Pelralix.TradeTiger.OrderServices;
using DevExpress.Xpf.Grid;
using DevExpress.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindowRep.xaml
    /// </summary>
    public partial class CashReportWindowRep : UserControl
    {
        /// <summary>
        /// Builds an OrderInfo from the focused report row and sends it on as a cancel or modify
        /// request. A type of Normal ends by opening order entry through EnsureOrderEntryOpened,
        /// and any other type only reports the amend-request text. The outer try covers the lock
        /// and eligibility checks and the inner one covers the confirmation and row reading, each
        /// logging with its own message.
        /// </summary>
        private void CreateAMO(Constants.OrderType type)
        {
            try
            {
                // A locked terminal is view-only, so the user is warned and nothing is read from
                // the grid.
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult ShowMessegeBoxResult = CustomMessageBox.CustomMessageBox.Show(GeneralMessages.TerminalLockViewOnly, GeneralMessages.Warning, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                // A negative FocusedRowHandle means no data row is focused, for example in an
                // empty grid, so there is nothing to act on.
                int gridindex = gvCash.FocusedRowHandle;
                if (gridindex < 0)
                {
                    return;
                }

                OrderInfo orderInfo = new OrderInfo();
                string strOrderStatus = string.Empty;
                // The status is upper-cased once here; the later case-insensitive compares and the
                // case-sensitive switch below both work on this value.
                strOrderStatus = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Status)).ToUpper();
                // Exchange and Segment are stored upper-cased; the segment is then compared
                // case-sensitively with cOrderAMO and cOrderMod just below.
                orderInfo.Exchange = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Exchange)).ToUpper();
                orderInfo.Segment = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Segment)).ToUpper();

                // Eligibility gate: a row whose status contains cOrderNew, or whose segment is
                // cOrderAMO or cOrderMod, and whose status equals none of traded, part traded,
                // rejected, amend pending, cancelled or expired, stops here. Only a Normal request
                // shows the warning; other types return silently. Every other row reaches the
                // confirmation prompt, so a row with segment cOrderAMO and status cOrderCancelled
                // continues.
                if (strOrderStatus.ToUpper().Contains(Constants.cOrderNew) || orderInfo.Segment == Constants.cOrderAMO || orderInfo.Segment == Constants.cOrderMod)
                {
                    if (string.Compare(strOrderStatus, Constants.cOrderStatusTraded, true) != 0)
                    {
                        if (string.Compare(strOrderStatus, Constants.cOrderPartTrade, true) != 0)
                        {
                            if (string.Compare(strOrderStatus, Constants.cOrderRejected, true) != 0)
                            {
                                if (string.Compare(strOrderStatus, Constants.cOrderAmendPen, true) != 0)
                                {
                                    if (string.Compare(strOrderStatus, Constants.cOrderCancelled, true) != 0)
                                    {
                                        if (string.Compare(strOrderStatus, Constants.cOrderExpired, true) != 0)
                                        {
                                            if (type == Constants.OrderType.Normal)
                                            {
                                                CustomMessageBox.CustomMessageBox.MessageBoxResult ShowMessegeBoxResult = CustomMessageBox.CustomMessageBox.Show("This Order already placed in NSE", "Alert", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);

                                                bool isCancelClickFired = gvCash.IsCancelSearchPanelButtonClickFired;
                                            }

                                            return;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                // From here the user must confirm; No, or a closed box that returns None, ends the
                // method before any request is built.
                CustomMessageBox.CustomMessageBox.MessageBoxResult ShowMessageResult;
                try
                {
                    ShowMessageResult = CustomMessageBox.CustomMessageBox.Show("This  orders is no more eligible to get processed by exchange. \n Do you want to Process this Order", "Warning", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    if ((ShowMessageResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.No) || (ShowMessageResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.None))
                    {
                        return;
                    }
                    orderInfo.Symbol = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Symbol));
                    orderInfo.ScripCode = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.ScripCode));
                    orderInfo.ClientOrderID = this.GenerateClientOrderCode();


                    // A SendTo value other than cStrExchModNaDot makes this a cancel request whose
                    // OrderSource joins the user code, SendTo, cStrNA and cCancelOrderSource with
                    // '|' separators. Otherwise it becomes a modify request, and OrderSource is
                    // not assigned here.
                    if (Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo)) != Constants.cStrExchModNaDot)
                    {
                        orderInfo.Status = Constants.NewOrderStatus.Cancel;
                        orderInfo.OrderSource = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.UserCode)) + '|' + Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo)) + '|' + Constants.cStrNA + '|' + Constants.cCancelOrderSource;
                    }
                    else
                    {
                        orderInfo.Status = Constants.NewOrderStatus.Modify;
                    }

                    // ClientOrderID ends up as the row's OrderID column, and the row's exchange
                    // order id is carried as OldExchOrderID.
                    orderInfo.ClientOrderID = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.OrderID));
                    orderInfo.OldExchOrderID = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.ExchOrderID));
                    // The index key pairs the symbol with forward slashes removed and the scrip
                    // code, the same pairing the double-click chart handlers use for Cash and
                    // Derivative rows.
                    orderInfo.IndexKey = GeneralMethods.CreateKey(GeneralMethods.RemoveForwardSlash(orderInfo.Symbol), orderInfo.ScripCode);
                    orderInfo.OrderEntryType = type;
                    orderInfo.OrderedTime = GlobalMethods.GetTerminalTime(orderInfo.Exchange);

                    string expiryDate = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Expiry));
                    orderInfo.ExpiryTime = GlobalMethods.FormatDateTimedMMM(expiryDate);

                    orderInfo.AccountID = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.AccountIDs));

                    orderInfo.OldOrderMfgState = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.ExchState));

                    // This is an unboxing cast, not a conversion: a cell that does not hold a
                    // boxed int raises InvalidCastException, and a null cell raises
                    // NullReferenceException, both caught by the inner catch.
                    orderInfo.Quantity = (int)gridControl.GetCellValue(gridindex, Constants.Quantity);

                    orderInfo.OptionType = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.OptionType));
                    orderInfo.Broker = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Branch));
                    orderInfo.CashSegment = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.CashSegment));
                    orderInfo.OptionTypeDisplay = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.OptionTypeDisplay));
                    orderInfo.Remarks = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.UserCode));
                    orderInfo.Expired = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.cOrderExpired));
                    orderInfo.Validity = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Validity));

                    // IOC validity on a BSE row is replaced by Day for both the new and the old
                    // validity, and GTDDate becomes cStrNA. The validity test is case-sensitive,
                    // while the exchange test upper-cases both sides, so an exchange cell holding
                    // cBSE in any letter case matches.
                    if (orderInfo.Validity == Constants.cIOC && Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Exchange)).ToUpper() == Constants.cBSE.ToUpper())
                    {
                        orderInfo.Validity = Constants.cDay;
                        orderInfo.OldValidity = Constants.cDay;
                        orderInfo.GTDDate = Constants.cStrNA;
                    }
                    else
                    {
                        orderInfo.OldValidity = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Validity));
                        orderInfo.GTDDate = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.ValidityDate));
                    }

                    // Convert.ToString gives an empty string for a null cell, so a missing
                    // ValidityDate is stored as cStrNA and GTDDate is never empty after this
                    // point.
                    if (string.IsNullOrEmpty(orderInfo.GTDDate))
                    {
                        orderInfo.GTDDate = Constants.cStrNA;
                    }

                    orderInfo.StrikePrice = Utility.ConvertToDouble(Convert.ToString(gridControl.GetCellValue(gridindex, Constants.StrikePrice)));

                    // The switch matches the upper-cased status exactly, so a case applies only
                    // when its constant is upper case. New and open orders get cStrNA for executed
                    // quantity, executed price and trade time; part-traded and rejected orders
                    // also get cStrNA for OldOrderMfgState. Any other status keeps the values read
                    // above.
                    switch (strOrderStatus)
                    {
                        case Constants.cOrderNew:
                        case Constants.cOrderOpen:
                            orderInfo.ExecutedQty = Constants.cStrNA;
                            orderInfo.ExecutedPrice = Constants.cStrNA;
                            orderInfo.TradeTime = Constants.cStrNA;
                            break;

                        case Constants.cOrderPartTrade:
                        case Constants.cOrderRejected:
                            orderInfo.ExecutedQty = Constants.cStrNA;
                            orderInfo.ExecutedPrice = Constants.cStrNA;
                            orderInfo.TradeTime = Constants.cStrNA;
                            orderInfo.OldOrderMfgState = Constants.cStrNA;
                            break;
                    }

                    // GetOrderStatus receives the raw cell text, not the upper-cased copy held in
                    // strOrderStatus.
                    orderInfo.OrderStatus = this.GetOrderStatus(Convert.ToString(gridControl.GetCellValue(gridindex, Constants.Status)));

                    Constants.IsParenetgotExe = (orderInfo.ParentOrderId == "0") ? true : false;

                    // Channel selection for Normal requests: when UserInfo.UserId is
                    // Constants.User.Ignite, or SendTo is anything other than HORChannelCode,
                    // ChannelUserID is the row's SendTo. Only a HORChannelCode row for another
                    // user is mapped to Constants.IgniteChannelCode.
                    if (type == Constants.OrderType.Normal)
                    {
                        if (UserInfo.UserId == Constants.User.Ignite)
                        {
                            orderInfo.ChannelUserID = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo));
                        }
                        else if (string.Compare(Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo)), Constants.HORChannelCode) == 0)
                        {
                            orderInfo.ChannelUserID = Constants.IgniteChannelCode;
                        }
                        else if ((string.Compare(Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo)), Constants.HORChannelCode) != 0) && Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo)).Contains(Constants.PelraLixChannelCode))
                        {
                            orderInfo.ChannelUserID = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo));
                        }
                        else
                        {
                            orderInfo.ChannelUserID = Convert.ToString(gridControl.GetCellValue(gridindex, Constants.SendTo));
                        }

                        // Nothing happens when no handler is attached to EnsureOrderEntryOpened.
                        // Otherwise ValidateTimeForEntry for the row's exchange decides between
                        // opening order entry and an "Orders input time is over" alert.
                        if (this.EnsureOrderEntryOpened != null)
                        {
                            if (this.ValidateTimeForEntry(orderInfo.Exchange))
                            {
                                this.EnsureOrderEntryOpened(orderInfo, false);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult ShowTimeBoxResult = CustomMessageBox.CustomMessageBox.Show("Orders input time is over", "Alert", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);

                                bool isCancelClickFired12 = gvCash.IsCancelSearchPanelButtonClickFired;

                            }
                        }
                    }
                    else
                    {
                        // Non-Normal types build no order request here; they only report the
                        // amend-request text, formatted with the type, through HandleEvent.
                        this.HandleEvent(this, string.Format(Constants.Function_AmendOrderReq_S, type));
                    }
                }
                catch (Exception ex)
                {
                    // Failures after the prompt, such as the Quantity cast, are reported with
                    // ERR003 plus the message and source.
                    this.HandleEvent(this, GeneralMessages.ERR003 + ex.Message + Constants.Error + ex.Source);
                }
            }
            catch (Exception ex)
            {
                // Failures before the prompt, in the lock check or the status reads, are reported
                // with the full exception text.
                this.HandleEvent(this, Constants.Function_AMO_Click + Convert.ToString(ex));
            }
        }

        private void grdBracket_MouseUp(object sender, MouseButtonEventArgs e)
        {
        }

        /// <summary>
        /// Opens a chart for the focused row when a data row of the main report view is
        /// double-clicked.
        /// </summary>
        [Modifications("2014-01-10", "In report Double Click open chart window", "2.4.0.7")]
        private void gvCash_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // When a bracket, order-history or trade-history handler has just set
                // fXamGridDoubleClicked, this handler skips one call and clears the flag. A
                // double-click already handled there therefore does not also load a chart for the
                // focused gvCash row.
                if (fXamGridDoubleClicked == true)
                {
                    fXamGridDoubleClicked = false;
                    return;
                }

                // Double-clicks on headers, empty space or other non-row areas give a negative
                // RowHandle and are ignored; the focused row, not the hit row, then supplies the
                // values.
                TableViewHitInfo hitInfo = gvCash.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitInfo.RowHandle < 0)
                {
                    return;
                }

                // A view with no Grid has no cells to read, so the handler stops before calling
                // GetCellValue.
                if (gvCash.FocusedRowHandle < 0 || gvCash.Grid == null)
                {
                    return;
                }

                string symbol = string.Empty;
                string segment = string.Empty;
                string scripCode;
                // Cash and Derivative rows pass the slash-stripped symbol and a key made from it
                // and the scrip code. CO rows pass the scrip code cell itself as the second
                // argument. Any other report type leaves both strings empty and still calls
                // LoadCashChartBook with them.
                switch (Convert.ToString(this.cmbReportType.SelectedValue))
                {
                    case Constants.cCash:
                    case Constants.cDerivative:
                        symbol = GeneralMethods.RemoveForwardSlash(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Symbol)));
                        scripCode = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.ScripCode));
                        segment = GeneralMethods.CreateKey(symbol, scripCode);
                        break;

                    case Constants.cCO:
                        symbol = GeneralMethods.RemoveForwardSlash(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Symbol)));
                        segment = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.ScripCode));
                        break;
                }

                this.LoadCashChartBook(symbol, segment);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(Constants.Function_grdCash_MouseDoubleClick, ex);
            }
        }

        /// <summary>
        /// Opens a chart for a double-clicked bracket grid row. The grid is taken from sender
        /// rather than from a field.
        /// </summary>
        [Modifications("2014-01-10", "In report Double Click open chart window", "2.4.0.7")]
        private void grdBracket_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The outer try exists only for its finally, which sets fXamGridDoubleClicked on
                // every exit, including the early returns and caught errors. The next
                // gvCash_MouseDoubleClick call is therefore skipped.
                try
                {
                    GridControl gridControl = sender as GridControl;
                    // The as-cast yields null for a sender that is not a GridControl, and the View
                    // cast requires a TableView; either failure is caught and logged below.
                    TableViewHitInfo hitInfo = ((TableView)gridControl.View).CalcHitInfo(e.OriginalSource as DependencyObject);
                    if (hitInfo.RowHandle < 0)
                    {
                        return;
                    }

                    if (gridControl.ItemsSource == null)
                    {
                        return;
                    }

                    // Only the Cash report type loads a chart here. Unlike
                    // gvCash_MouseDoubleClick, the key is built from the symbol before slashes are
                    // removed, and the stripped form is used only as the chart symbol.
                    if (Convert.ToString(this.cmbReportType.SelectedValue) == Constants.cCash)
                    {
                        string symbol = Convert.ToString(gridControl.GetFocusedRowCellValue(Constants.Symbol));
                        string segment = GeneralMethods.CreateKey(symbol, Convert.ToString(gridControl.GetFocusedRowCellValue(Constants.ScripCode)));
                        string chartSymbol = GeneralMethods.RemoveForwardSlash(symbol);

                        this.LoadCashChartBook(chartSymbol, segment);
                    }

                    fXamGridDoubleClicked = true;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteErrorLog(Constants.Function_grdBracket_MouseDoubleClick, ex);
                }
            }
            finally
            {
                fXamGridDoubleClicked = true;
            }
        }

        /// <summary>
        /// Opens a chart for a double-clicked order-history row. The symbol and scrip code come
        /// from the order report table rather than from the grid cells.
        /// </summary>
        [Modifications("2014-01-10", "In report Double Click open chart window", "2.4.0.7")]
        private void grdOrderHistory_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                try
                {
                    GridControl gridControl = sender as GridControl;
                    TableViewHitInfo hitInfo = ((TableView)gridControl.View).CalcHitInfo(e.OriginalSource as DependencyObject);
                    if (hitInfo.RowHandle < 0)
                    {
                        return;
                    }

                    if (gridControl.ItemsSource == null)
                    {
                        return;
                    }

                    if (Convert.ToString(this.cmbReportType.SelectedValue) == Constants.cCash)
                    {

                        // The filter passed to DataTable.Select is Constants.OrderIDs, the focused
                        // OrderID and Constants.RandomKey concatenated. With no match the array is
                        // empty, indexing it throws and the catch logs the error; with several
                        // matches only the first row is used.
                        DataRow[] mDataColumn = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select(Constants.OrderIDs + Convert.ToString(gridControl.GetFocusedRowCellValue(Constants.OrderID)) + Constants.RandomKey);

                        string symbol = Convert.ToString(mDataColumn[0][Constants.Symbol]);
                        string scripCode = GeneralMethods.CreateKey(symbol, Convert.ToString(mDataColumn[0][Constants.ScripCode]));

                        // Here segment holds the slash-stripped symbol and scripCode holds the
                        // combined key, so the arguments reach LoadCashChartBook in the same order
                        // as in the sibling handlers.
                        string segment = GeneralMethods.RemoveForwardSlash(symbol);

                        this.LoadCashChartBook(segment, scripCode);
                    }

                    fXamGridDoubleClicked = true;
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.WriteErrorLog(Constants.Function_grdOrderHistory_RowDoubleClick, ex);
                }
            }
            finally
            {
                fXamGridDoubleClicked = true;
            }
        }

        /// <summary>
        /// Opens a chart for a double-clicked trade-history row, reading the colSymbol and
        /// colScripCode columns. There is no finally here, so fXamGridDoubleClicked is set only
        /// when the handler gets past both guards without an exception.
        /// </summary>
        [Modifications("2014-01-10", "In report Double Click open chart window", "2.4.0.7")]
        private void grdTradeHistory_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl gridControl = sender as GridControl;
                TableViewHitInfo hitInfo = ((TableView)gridControl.View).CalcHitInfo(e.OriginalSource as DependencyObject);
                if (hitInfo.RowHandle < 0)
                {
                    return;
                }

                if (gridControl.ItemsSource == null)
                {
                    return;
                }

                if (Convert.ToString(this.cmbReportType.SelectedValue) == Constants.cCash)
                {
                    string symbol = Convert.ToString(gridControl.GetFocusedRowCellValue(Constants.colSymbol));
                    string segment = GeneralMethods.CreateKey(symbol, Convert.ToString(gridControl.GetFocusedRowCellValue(Constants.colScripCode)));
                    string chartSymbol = GeneralMethods.RemoveForwardSlash(symbol);

                    this.LoadCashChartBook(chartSymbol, segment);
                }

                fXamGridDoubleClicked = true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(Constants.Function_grdTradeHistory_RowDoubleClick, ex);
            }
        }

        /// <summary>
        /// Records a user action for the current report. The report type string is the combo's
        /// display text followed directly by its selected value, so text "A" and value "B" give
        /// "AB". Errors are logged, not rethrown.
        /// </summary>
        private void HandleUATReport(Constants.eUserAction eUserAction)
        {
            try
            {
                UATReportData objReportData = new UATReportData() { ReportType = Convert.ToString(this.cmbReportType.Text + this.cmbReportType.SelectedValue), UserAction = eUserAction };
                UserActivityTracking.TrackUserActivity(objReportData);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(this, ex.Message + Constants.Function_HandleUATReport + Convert.ToString(ex.Source));
            }
        }

        /// <summary>
        /// Raises FundTransferWindowOpen only when a handler is subscribed; with no subscriber the
        /// click does nothing.
        /// </summary>
        private void btnFundTransfer_Click(object sender, RoutedEventArgs e)
        {
            if (FundTransferWindowOpen != null)
            {
                FundTransferWindowOpen();
            }
        }

        /// <summary>
        /// Collects the grid's visible data rows, in display order, into a new selectedItemList and
        /// passes it to EventOpenHeatMap. Group rows are skipped, and because the loop walks
        /// visible indexes only, rows that are not visible are never read.
        /// </summary>
        private void btnHeatMAp_Click(object sender, RoutedEventArgs e)
        {
            selectedItemList = new List<MarketWatchItem>();

            for (int dataIndex = 0; dataIndex < this.gridControl.VisibleRowCount; dataIndex++)
            {
                int rowHandle = this.gridControl.GetRowHandleByVisibleIndex(dataIndex);
                if (this.gridControl.IsGroupRowHandle(rowHandle))
                    continue;
                string inst = Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.ScripCode));
                string symbol = GeneralMethods.RemoveForwardSlash(Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.Symbol)));
                // The heat-map key pairs GetSegmentName of the symbol with the scrip code through
                // MarketWatchManager.CreateKey. The chart paths instead use
                // GeneralMethods.CreateKey with the symbol itself.
                string skey = MarketWatchManager.CreateKey(GeneralMethods.GetSegmentName(symbol), inst);

                selectedItemList.Add(new MarketWatchItem
                {
                    Inst = inst,
                    Name = symbol,
                    IndexKey = skey
                });
            }

            // The list is built and stored in the field even when no handler is attached.
            if ((this.EventOpenHeatMap != null))
            {
                this.EventOpenHeatMap(selectedItemList);
            }
        }

        /// <summary>
        /// Loads the chart book with the focused row as the selected instrument and the grid's
        /// visible data rows as the book's items.
        /// </summary>
        private void mnuAddToChartBook_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            if (gvCash.FocusedRowHandle < 0 || gvCash.Grid == null)
            {
                return;
            }

            string symbol = String.Empty;
            string segment = String.Empty;
            // Uses the same selection as gvCash_MouseDoubleClick. Other report types leave symbol
            // and segment empty, but the item list is still built and passed on.
            switch (Convert.ToString(this.cmbReportType.SelectedValue))
            {
                case Constants.cCash:
                case Constants.cDerivative:
                    symbol = GeneralMethods.RemoveForwardSlash(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Symbol)));
                    string scripCode = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.ScripCode));
                    segment = GeneralMethods.CreateKey(symbol, scripCode);
                    break;

                case Constants.cCO:
                    symbol = GeneralMethods.RemoveForwardSlash(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.Symbol)));
                    segment = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, Constants.ScripCode));
                    break;
            }

            // The shared chartBookItemList is cleared and refilled, so earlier contents are
            // replaced rather than appended to; the same list object is handed to
            // RepLoadChartbook.
            chartBookItemList.Clear();


            for (int dataIndex = 0; dataIndex < this.gridControl.VisibleRowCount; dataIndex++)
            {
                int rowHandle = this.gridControl.GetRowHandleByVisibleIndex(dataIndex);
                if (this.gridControl.IsGroupRowHandle(rowHandle))
                    continue;
                // Each row has its own try, so a row that throws is reported through HandleEvent
                // and skipped while the remaining rows are still added.
                try
                {
                    MarketWatchItem item = new MarketWatchItem();
                    // Segment keeps the raw symbol cell and Name its slash-stripped form.
                    item.Segment = Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.Symbol));
                    item.Name = GeneralMethods.RemoveForwardSlash(item.Segment);

                    // This test reads the combo's Text, whereas the switch above reads
                    // SelectedValue. For CO, Inst comes from NSESymbol and IndexKey is the scrip
                    // code as is. Otherwise Inst is the scrip code and IndexKey is built from the
                    // stripped name and that code.
                    if (this.cmbReportType.Text == Constants.cCO)
                    {
                        item.Inst = Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.NSESymbol));
                        item.IndexKey = Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.ScripCode));
                    }
                    else
                    {
                        item.Inst = Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.ScripCode));
                        item.IndexKey = GeneralMethods.CreateKey(item.Name, item.Inst);
                    }

                    chartBookItemList.Add(item);
                }
                catch (Exception ex)
                {
                    this.HandleEvent(this, Constants.MarketWatchPopupHeatMap + ex.Message + Constants.Error + ex.Source);
                }
            }
            this.RepLoadChartbook(symbol, segment, chartBookItemList);
        }

        /// <summary>
        /// Context-menu counterpart of btnHeatMAp_Click: a fresh list of the visible non-group rows
        /// goes to EventOpenHeatMap.
        /// </summary>
        private void mnuHeatMAp_ItemClick(object sender, DevExpress.Xpf.Bars.ItemClickEventArgs e)
        {
            selectedItemList = new List<MarketWatchItem>();

            for (int dataIndex = 0; dataIndex < this.gridControl.VisibleRowCount; dataIndex++)
            {
                int rowHandle = this.gridControl.GetRowHandleByVisibleIndex(dataIndex);
                if (this.gridControl.IsGroupRowHandle(rowHandle))
                    continue;
                string inst = Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.ScripCode));
                string symbol = GeneralMethods.RemoveForwardSlash(Convert.ToString(this.gridControl.GetCellValue(rowHandle, Constants.Symbol)));
                string skey = MarketWatchManager.CreateKey(GeneralMethods.GetSegmentName(symbol), inst);

                selectedItemList.Add(new MarketWatchItem
                {
                    Inst = inst,
                    Name = symbol,
                    IndexKey = skey
                });
            }

            if ((this.EventOpenHeatMap != null))
            {
                this.EventOpenHeatMap(selectedItemList);
            }
        }

        /// <summary>
        /// Opens the news, events, factbook or reports module for the instrument behind the clicked
        /// link.
        /// </summary>
        private void hlNews_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The sender must be a FrameworkContentElement whose DataContext is a DataRow. Any
                // other DataContext type fails the cast, and the catch logs the error.
                FrameworkContentElement ruledHeaderContentElement = sender as FrameworkContentElement;
                if (ruledHeaderContentElement != null)
                {
                    // Positions 2 and 3 of the row supply the instrument and the segment; the key
                    // and the display name are then derived from them.
                    object[] itemData = ((DataRow)ruledHeaderContentElement.DataContext).ItemArray;
                    MarketWatchItem marketwatchItem = new MarketWatchItem();
                    marketwatchItem.Inst = Convert.ToString(itemData[2]);
                    marketwatchItem.Segment = Convert.ToString(itemData[3]);
                    marketwatchItem.IndexKey = GeneralMethods.CreateKey(marketwatchItem.Segment, marketwatchItem.Inst);
                    marketwatchItem.Name = GlobalMethods.GetInstrumentName(GlobalMethods.GetScripKey(marketwatchItem.Segment));
                    if (OpenNewsEvent != null)
                    {
                        // The element's Name picks the module type. A name matching none of the
                        // four constants, or no OpenNewsEvent subscriber, means the click does
                        // nothing.
                        if (ruledHeaderContentElement.Name == Constants.NewsDetails)
                        {
                            OpenNewsEvent(Constants.NewsNeventsModuleType.Cash, marketwatchItem);
                        }
                        else if (ruledHeaderContentElement.Name == Constants.EventDetails)
                        {
                            OpenNewsEvent(Constants.NewsNeventsModuleType.Events, marketwatchItem);
                        }
                        else if (ruledHeaderContentElement.Name == Constants.StatisticsDetails)
                        {
                            OpenNewsEvent(Constants.NewsNeventsModuleType.Factbooks, marketwatchItem);
                        }
                        else if (ruledHeaderContentElement.Name == Constants.ReportsDetails)
                        {
                            OpenNewsEvent(Constants.NewsNeventsModuleType.Reports, marketwatchItem);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteErrorLog(Constants.Function_MarketWatchPopupOpen, ex.Message + Constants.Error + Convert.ToString(ex.Source));
            }
        }
    }
}
