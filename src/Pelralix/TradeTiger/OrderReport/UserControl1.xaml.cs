/*
 * Drives a derivatives order report and its bracket child grid. It removes report rows when their
 * Exchange or IsRecordDeleted value changes, and re-lays out the bracket grid's columns each time
 * that grid gets a new items source. Each square-off handler first refuses to act while the
 * terminal is locked. It then builds an order from a report row with
 * GetOrderFromCurRowAsIOrderForCancelMargin, asks for a Yes/No confirmation, and passes the order
 * with oIOrderDetails to OrderExecutionManager.PlaceMarginOrder. Single-row square-offs use
 * NewToExecution, while square-off-all collects one order per qualifying row and sends each with
 * SeriesToExecution.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.TS.Equity;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for UserControl1.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {
        #region IsRecordDeleted

        /// <summary>
        /// The changed column is compared by reference with the columns of the shared
        /// dtNFOrderReport table. A change to Exchange or IsRecordDeleted hands the row to
        /// Utils.RemoveReportRows, and changes to any other column are ignored. Exceptions are
        /// logged rather than rethrown, so a failure here does not propagate back into the code
        /// that raised the column change.
        /// </summary>
        private void dtOrderReport_ColumnChanged(object sender, DataColumnChangeEventArgs e)
        {
            try
            {
                if (e.Column == RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Columns["Exchange"])
                {
                    Utils.RemoveReportRows(e.Row);
                }

                // This is a separate check rather than an else branch, but one event carries a
                // single column, so at most one of the two branches runs per change.
                if (e.Column == RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Columns["IsRecordDeleted"])
                {
                    Utils.RemoveReportRows(e.Row);
                }
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(string.Concat("dtOrderReport_ColumnChanged: ", ex.Message, " ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Reapplies the whole column layout on every rebind, because regenerated columns would
        /// otherwise lose these settings. A null new source (the grid being cleared) returns at
        /// once and leaves the columns as they are.
        /// </summary>
        private void grdBracket_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            try
            {
                if (e.NewSource == null)
                    return;
                // The handler takes the sender to be the GridControl itself and reads its Columns
                // collection directly.
                var view = sender as GridControl;
                // Every column is made editable first, so after each rebind the list below is the
                // complete set of locked columns. Any column not named there stays editable.
                foreach (GridColumn gc in view.Columns)
                {
                    Utils.SetReadOnly(gc, false);
                }
                // Each column is looked up by field name and skipped when the new source lacks it,
                // so a source missing some fields still gets the remaining columns configured.
                if (view.Columns["NFOMarginOrderNo"] != null) Utils.SetReadOnly(view.Columns["NFOMarginOrderNo"], true);
                if (view.Columns["CustomerId"] != null) Utils.SetReadOnly(view.Columns["CustomerId"], true);
                if (view.Columns["ScripName"] != null) Utils.SetReadOnly(view.Columns["ScripName"], true);
                if (view.Columns["IntegratedOrderNo"] != null) Utils.SetReadOnly(view.Columns["IntegratedOrderNo"], true);
                if (view.Columns["Strategy"] != null) Utils.SetReadOnly(view.Columns["Strategy"], true);
                if (view.Columns["Type"] != null) Utils.SetReadOnly(view.Columns["Type"], true);
                if (view.Columns["ClientID"] != null) Utils.SetReadOnly(view.Columns["ClientID"], true);
                if (view.Columns["Price"] != null) Utils.SetReadOnly(view.Columns["Price"], true);
                if (view.Columns["StopLossPrice"] != null) Utils.SetReadOnly(view.Columns["StopLossPrice"], true);
                if (view.Columns["CancelChildLeg"] != null) Utils.SetReadOnly(view.Columns["CancelChildLeg"], true);
                if (view.Columns["RejectionReason"] != null) Utils.SetReadOnly(view.Columns["RejectionReason"], true);
                if (view.Columns["Status"] != null) Utils.SetReadOnly(view.Columns["Status"], true);





                // Sequence numbers 0 to 11 fix the display order, from NFOMarginOrderNo first to
                // Status last. It is the same twelve columns in the same order as the read-only
                // list.
                if (view.Columns["NFOMarginOrderNo"] != null) Utils.SetSeq(view.Columns["NFOMarginOrderNo"], 0);
                if (view.Columns["CustomerId"] != null) Utils.SetSeq(view.Columns["CustomerId"], 1);
                if (view.Columns["ScripName"] != null) Utils.SetSeq(view.Columns["ScripName"], 2);
                if (view.Columns["IntegratedOrderNo"] != null) Utils.SetSeq(view.Columns["IntegratedOrderNo"], 3);
                if (view.Columns["Strategy"] != null) Utils.SetSeq(view.Columns["Strategy"], 4);
                if (view.Columns["Type"] != null) Utils.SetSeq(view.Columns["Type"], 5);
                if (view.Columns["ClientID"] != null) Utils.SetSeq(view.Columns["ClientID"], 6);
                if (view.Columns["Price"] != null) Utils.SetSeq(view.Columns["Price"], 7);
                if (view.Columns["StopLossPrice"] != null) Utils.SetSeq(view.Columns["StopLossPrice"], 8);
                if (view.Columns["CancelChildLeg"] != null) Utils.SetSeq(view.Columns["CancelChildLeg"], 9);
                if (view.Columns["RejectionReason"] != null) Utils.SetSeq(view.Columns["RejectionReason"], 10);
                if (view.Columns["Status"] != null) Utils.SetSeq(view.Columns["Status"], 11);


                // Widths are set per column. For example, Strategy gets the widest value (110) and
                // ScripName the narrowest (60).
                if (view.Columns["NFOMarginOrderNo"] != null) Utils.SetWidth(view.Columns["NFOMarginOrderNo"], 90.0);
                if (view.Columns["CustomerId"] != null) Utils.SetWidth(view.Columns["CustomerId"], 80.0);
                if (view.Columns["ScripName"] != null) Utils.SetWidth(view.Columns["ScripName"], 60.0);
                if (view.Columns["IntegratedOrderNo"] != null) Utils.SetWidth(view.Columns["IntegratedOrderNo"], 75.0);
                if (view.Columns["Strategy"] != null) Utils.SetWidth(view.Columns["Strategy"], 110.0);
                if (view.Columns["Type"] != null) Utils.SetWidth(view.Columns["Type"], 100.0);
                if (view.Columns["ClientID"] != null) Utils.SetWidth(view.Columns["ClientID"], 100.0);
                if (view.Columns["Price"] != null) Utils.SetWidth(view.Columns["Price"], 100.0);
                if (view.Columns["StopLossPrice"] != null) Utils.SetWidth(view.Columns["StopLossPrice"], 100.0);
                if (view.Columns["CancelChildLeg"] != null) Utils.SetWidth(view.Columns["CancelChildLeg"], 95.0);
                if (view.Columns["RejectionReason"] != null) Utils.SetWidth(view.Columns["RejectionReason"], 95.0);
                if (view.Columns["Status"] != null) Utils.SetWidth(view.Columns["Status"], 95.0);



                // Only these three columns get the "stringdefault" display format, and every other
                // column keeps its existing format.
                if (view.Columns["Strategy"] != null) Utils.SetDisplayFormat<GridColumn>(view.Columns["Strategy"], "stringdefault");
                if (view.Columns["Type"] != null) Utils.SetDisplayFormat<GridColumn>(view.Columns["Type"], "stringdefault");
                if (view.Columns["IntegratedOrderNo"] != null) Utils.SetDisplayFormat<GridColumn>(view.Columns["IntegratedOrderNo"], "stringdefault");



                // TryFindResource returns null when no "ChildBracketStyle" resource is in scope.
                // In that case ScripName simply keeps its default cell style and no error is
                // raised.
                var stle = view.TryFindResource("ChildBracketStyle") as Style;
                if (stle != null)
                {
                    if (view.Columns["ScripName"] != null) view.Columns["ScripName"].CellStyle = stle;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(string.Concat("grdBracket_ItemsSourceChanged: ", ex.Message, " ", ex.StackTrace));
            }
        }
        #endregion

        #region modify Curd-21022014
        /// <summary>
        /// Menu-click square-off that builds the order from the sender rather than from an explicit
        /// row.
        /// </summary>
        private void mnuSqrOffatMarket_Click(object sender, RoutedEventArgs e)
        {
            // The lock check comes before any row is read, so a locked terminal only shows the
            // lock message and builds no order.
            if (Constants.IsTerminalLocked)
            {
                var res = CustomMessageBox.CustomMessageBox.Show("", LocalizedStrings.TerminalLockUnlockMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }
            // A null result means no order could be built from the row, and the handler returns
            // without prompting.
            var lOrder = GetOrderFromCurRowAsIOrderForCancelMargin(OrderType.StopLoss, sender, true);
            if (lOrder != null)
            {
                var result = CustomMessageBox.CustomMessageBox.Show("Confirmation", "Are you sure to squareoff?", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                // A dialog closed without a choice (None) is treated the same as No.
                if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                    return;
                // If oIOrderDetails is null, the user has confirmed but no order is placed and no
                // message is shown.
                if (oIOrderDetails != null)
                {
                    OrderExecutionManager.PlaceMarginOrder(oIOrderDetails, lOrder, OrderInvoke.NewToExecution);
                }
            }
        }

        /// <summary>
        /// Button square-off for the row focused in gvFno.
        /// </summary>
        private void btnSqureoffBktCov_Click(object sender, RoutedEventArgs e)
        {
            if (Constants.IsTerminalLocked)
            {
                var res = CustomMessageBox.CustomMessageBox.Show("", LocalizedStrings.TerminalLockUnlockMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }
            // A negative FocusedRowHandle or a null FocusedRow (no data row focused) ends the
            // handler silently.
            if (gvFno.FocusedRowHandle < 0 || gvFno.FocusedRow == null)
                return;
            var drv = gvFno.FocusedRow as DataRowView;
            var dr = Utils.GetCurDataRow(drv);
            // Only rows whose stored order type decodes to "6" are squared off. Any other row
            // makes the button do nothing.
            if (Utils.DecodeOrderType(Convert.ToInt16(dr[Order.NFOOrderTypeLabel])) == "6")
            {
                var lOrder = GetOrderFromCurRowAsIOrderForCancelMargin(OrderType.StopLoss, true, dr,false);

                if (lOrder != null)
                {
                    var result = CustomMessageBox.CustomMessageBox.Show("Confirmation", "Are you sure to squareoff?", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                        return;
                    if (oIOrderDetails != null)
                    {
                        OrderExecutionManager.PlaceMarginOrder(oIOrderDetails, lOrder, OrderInvoke.NewToExecution);
                    }

                }
            }
        }

        /// <summary>
        /// Squares off every qualifying row of the report in one confirmed batch. The empty-grid
        /// check runs before the lock check, so an empty grid returns without the lock message.
        /// </summary>
        private void btnSqureoffAllBktCov_Click(object sender, RoutedEventArgs e)
        {
            if (gridControl.VisibleRowCount <= 0) return;

            if (Constants.IsTerminalLocked)
            {
                var res = CustomMessageBox.CustomMessageBox.Show("", LocalizedStrings.TerminalLockUnlockMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }
            var listRows = new List<IOrder>();
            // Rows come from the whole dtNFOrderReport table filtered on CancelChildLeg = false,
            // not from the grid's visible rows. VisibleRowCount only decides whether the action
            // runs at all.
            var dr = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select("CancelChildLeg = false");
            foreach (var dataRow in dr)
            {
                // Rows for which no order can be built return null and are left out of the batch.
                IOrder order = GetOrderFromCurRowAsIOrderForCancelMargin(OrderType.StopLoss, true, dataRow);
                if (order != null)
                {
                    listRows.Add(order);
                }
            }
            // If no row yields an order, a message is shown and nothing is confirmed or placed.
            if (listRows.Count == 0)
            {
                var res = CustomMessageBox.CustomMessageBox.Show("No orders in report", "Error", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }



            // One confirmation covers the whole batch, and answering No cancels every order in the
            // list.
            var result = CustomMessageBox.CustomMessageBox.Show("Confirmation", "Are you sure to squareoff?", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
            if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                return;
            if (oIOrderDetails != null)
            {
                // Orders are placed one call at a time in the order Select returned the rows, each
                // marked SeriesToExecution rather than NewToExecution.
                for (int i = 0; i < listRows.Count; i++)
                {
                    OrderExecutionManager.PlaceMarginOrder(oIOrderDetails, listRows[i], OrderInvoke.SeriesToExecution);
                }
            }
        }
        /// <summary>
        /// Bar-menu square-off that uses gridControl.CurrentRow instead of gvFno's focused row.
        /// Unlike btnSqureoffBktCov_Click, it applies no order-type filter before building the
        /// order.
        /// </summary>
        private void mnuSquareOffMarket_ItemClick(object sender, ItemClickEventArgs e)
        {
            if (Constants.IsTerminalLocked)
            {
                CustomMessageBox.CustomMessageBox.Show("", LocalizedStrings.TerminalLockUnlockMsg, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return;
            }

            var drv = gridControl.CurrentRow as DataRowView;
            // The row is resolved through Utils.GetCurDataRow, and the final false argument
            // matches the call in btnSqureoffBktCov_Click, so both handlers build the order the
            // same way.
            var lOrder = GetOrderFromCurRowAsIOrderForCancelMargin(OrderType.StopLoss, true, Utils.GetCurDataRow(drv), false);
            if (lOrder != null)
            {
                var result = CustomMessageBox.CustomMessageBox.Show("Confirmation", "Are you sure to squareoff?", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.None)
                    return;
                if (oIOrderDetails != null)
                {
                    OrderExecutionManager.PlaceMarginOrder(oIOrderDetails, lOrder, OrderInvoke.NewToExecution);
                }
            }
        }


        #endregion
    }
}
