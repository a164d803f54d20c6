/*
 * Keeps the order book's three grids (grdPending, grdExecuted, grdOthers) in step when the user
 * sorts, hides or moves columns, and reports which grid, row and cell currently hold focus. The
 * column-change handlers start from the grid that owns the changed column. Changes made on the
 * order book grid are copied by field name to grdExecuted and grdOthers, but only while
 * chkOrderGroup is checked. The visibility handlers then refit columns, and the sort handler
 * refits only on the second of two calls coordinated through mv and mw. The focus helpers check
 * gvPending first, then gvExecuted, then gvOthers, and use gvOtherReports whenever ReportName is
 * not the order book. Every method catches and logs its own exceptions, so a failure leaves its
 * initial value or a partly applied change rather than throwing.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OrderServices;
using System;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {

        #region Dashboard Grid Events

        /// <summary>
        /// Copies a sort change from the order book grid to the other two grids and schedules a
        /// refit through the mv/mw flags. Time gets special handling on the executed grid: while mv
        /// is false, sorting Time clears Time's sort there and sorts Status descending instead. Any
        /// other column clears Status's sort on the executed grid and copies the sender's order.
        /// </summary>
        private void View_SortOrderColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var view = sender as GridColumn; if (view == null) return;
                // The explicit cast throws if the column's parent is not a GridControl, and the
                // catch below handles it. The null check only covers a column with no parent.
                var senderTableView = (GridControl)view.Parent; if (senderTableView == null) return;

                if (senderTableView.Name == Global.Constants.OrderBookViewName)
                {
                    var checkboxChecked = this.chkOrderGroup.IsChecked;
                    if (checkboxChecked == true)
                    {
                        // Example: with grouping on and mv false, the user sorts Time.
                        // grdExecuted's Time sort becomes None and its Status sort becomes
                        // Descending, so executed rows follow Status rather than Time.
                        if (view.FieldName == "Time" && mv == false)
                        {
                            if (this.grdExecuted.Columns["Time"] != null) this.grdExecuted.Columns["Time"].SortOrder = ColumnSortOrder.None;
                            if (this.grdExecuted.Columns["Status"] != null)
                            {
                                if (this.grdExecuted.Columns["Status"].SortOrder != ColumnSortOrder.Descending)
                                {
                                    this.grdExecuted.Columns["Status"].SortOrder = ColumnSortOrder.Descending;
                                }
                            }
                        }
                        else
                        {
                            if (this.grdExecuted.Columns["Status"] != null)//For order book child order sorting issue
                            {
                                if (this.grdExecuted.Columns["Status"].SortOrder != ColumnSortOrder.None)
                                {
                                    this.grdExecuted.Columns["Status"].SortOrder = ColumnSortOrder.None;
                                }
                            }
                            if (this.grdExecuted.Columns[view.FieldName] != null)
                            {
                                // The order is read back through the sender grid's own column
                                // collection for the same field name, not from the column object
                                // held in view.
                                this.grdExecuted.Columns[view.FieldName].SortOrder = senderTableView.Columns[view.FieldName].SortOrder;
                            }
                        }
                        // grdOthers takes the sender's order for every field, including Time, so
                        // on a Time sort the others grid follows Time while the executed grid
                        // follows Status.
                        if (this.grdOthers.Columns[view.FieldName] != null)
                        {
                            this.grdOthers.Columns[view.FieldName].SortOrder = senderTableView.Columns[view.FieldName].SortOrder;
                        }
                    }
                }

                // Two-call sequence: when mv is true, the first call only sets mw (below). The
                // next call sees both flags, refits, clears them and returns before mw can be set
                // again. While mv is false, this handler never refits.
                if ((mv == true) && (mw == true))
                {
                    if (senderTableView.Name == Global.Constants.PendingReportViewName)
                    {
                        ResizingGridColumns(senderTableView);
                    }
                    else if (mx == false)
                    {
                        ResizingGridvwAllOrders(true);
                    }
                    mv = false;
                    mw = false;

                    return;
                }

                if (mv == true)
                {
                    mw = true;
                }
            }
            catch (Exception ex)
            {
                // Both flags are cleared on failure so the next sort change starts the two-call
                // sequence from the beginning.
                mv = false;
                mw = false;
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        /// <summary>
        /// Copies visibility and position changes from the order book grid to the executed and
        /// others grids while grouping is on, then refits either the pending report grid or
        /// grdPending.
        /// </summary>
        private void View_VisibleColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var view = sender as GridColumn; if (view == null) return;
                var senderTableView = (GridControl)view.Parent; if (senderTableView == null) return;

                if (ReportName == ReportsName.OrderBook)
                {
                    if (senderTableView.Name == Global.Constants.OrderBookViewName)
                    {
                        var checkboxChecked = this.chkOrderGroup.IsChecked;
                        if (checkboxChecked == true)
                        {
                            // These four assignments index the other grids without null checks. A
                            // field missing from either grid throws here, the catch logs it, and
                            // the refit below is skipped.
                            this.grdExecuted.Columns[view.FieldName].Visible = view.Visible;
                            this.grdOthers.Columns[view.FieldName].Visible = view.Visible;
                            this.grdExecuted.Columns[view.FieldName].VisibleIndex = view.VisibleIndex;
                            this.grdOthers.Columns[view.FieldName].VisibleIndex = view.VisibleIndex;
                        }
                    }
                    // The pending report grid refits its own columns. A change on any other grid,
                    // the order book grid included, refits grdPending, unless mx is true, in which
                    // case nothing is refitted.
                    if (senderTableView.Name == Global.Constants.PendingReportViewName)
                    {
                        ResizingGridColumns(senderTableView);
                    }
                    else if (mx == false)
                    {
                        ResizingGridvwAllOrders(true);
                    }
                }
                else if (mx == false)
                {
                    ResizingGridvwAllOrders(true);
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        /// <summary>
        /// Same flow as the visibility handler but only the column position is copied. Each target
        /// grid is checked separately, so a field present in just one grid still moves there.
        /// </summary>
        private void View_VisibleIndexColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var view = sender as GridColumn; if (view == null) return;
                var senderTableView = (GridControl)view.Parent; if (senderTableView == null) return;

                if (ReportName == ReportsName.OrderBook)
                {
                    if (senderTableView.Name == Global.Constants.OrderBookViewName)
                    {
                        var checkboxChecked = this.chkOrderGroup.IsChecked;
                        if (checkboxChecked == true)
                        {
                            if (this.grdExecuted.Columns[view.FieldName] != null)
                            {
                                this.grdExecuted.Columns[view.FieldName].VisibleIndex = view.VisibleIndex;
                            }
                            if (this.grdOthers.Columns[view.FieldName] != null)
                            {
                                this.grdOthers.Columns[view.FieldName].VisibleIndex = view.VisibleIndex;
                            }
                        }
                    }
                    if (senderTableView.Name == Global.Constants.PendingReportViewName)
                    {
                        ResizingGridColumns(senderTableView);
                    }
                    else if (mx == false)
                    {
                        ResizingGridvwAllOrders(true);
                    }
                }
                else if (mx == false)
                {
                    ResizingGridvwAllOrders(true);
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        #endregion

        #region Other/Detail Grid and Child Order Grids


        #endregion

        #region Pending Orders Log Grid Events



        #endregion

        #region Sort Functions


        /// <summary>
        /// Pushes width, visibility, position and sort from each grdPending column to the matching
        /// columns of grdExecuted and grdOthers. Only fields present in both grids are handled.
        /// </summary>
        private void SyncSortGridsColumns()
        {
            try
            {
                foreach (var column in this.grdPending.Columns)
                {
                    if (this.grdExecuted.Columns[column.FieldName] != null)
                    {
                        if (this.grdOthers.Columns[column.FieldName] != null)
                        {
                            // ActualWidth is the rendered width, so the executed and others
                            // columns take the width grdPending is actually showing rather than
                            // its configured value.
                            this.grdExecuted.Columns[column.FieldName].Width = column.ActualWidth;

                            this.grdOthers.Columns[column.FieldName].Width = column.ActualWidth;

                            this.grdExecuted.Columns[column.FieldName].Visible = column.Visible;

                            this.grdOthers.Columns[column.FieldName].Visible = column.Visible;

                            this.grdExecuted.Columns[column.FieldName].VisibleIndex = column.VisibleIndex;

                            this.grdOthers.Columns[column.FieldName].VisibleIndex = column.VisibleIndex;

                            // grdOthers always takes the pending sort unchanged; only grdExecuted
                            // has the Time/Status rules below.
                            this.grdOthers.Columns[column.FieldName].SortOrder = column.SortOrder;

                            if (column.FieldName == "Time")
                            {
                                // A descending Time sort with mv false turns into a descending
                                // Status sort on grdExecuted. The continue skips copying Time's
                                // own order there, so the executed Time column keeps whatever sort
                                // it already had.
                                if (column.SortOrder == ColumnSortOrder.Descending && !mv)
                                {
                                    this.grdExecuted.Columns["Status"].SortOrder = ColumnSortOrder.Descending;
                                    continue;
                                }
                            }
                            // Status's order reaches grdExecuted only when its Status sort is None
                            // or mv is true. Example: pending has Time Descending and Status
                            // Ascending, Time is visited first and mv is false. Executed Status is
                            // set Descending at the Time step, so pending's Ascending is not
                            // copied over it. The result depends on the order of grdPending's
                            // columns.
                            if (column.FieldName != "Status" || this.grdExecuted.Columns["Status"].SortOrder == ColumnSortOrder.None || mv)
                            {
                                this.grdExecuted.Columns[column.FieldName].SortOrder = column.SortOrder;
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        /// <summary>
        /// Copies only column widths from grdPending. A field missing from either target grid
        /// throws on the first such column, so the catch ends the loop and the remaining columns
        /// keep their old widths.
        /// </summary>
        private void ResertSortGridsColumns()
        {
            try
            {
                foreach (var column in this.grdPending.Columns)
                {
                    this.grdExecuted.Columns[column.FieldName].Width = column.ActualWidth;

                    this.grdOthers.Columns[column.FieldName].Width = column.ActualWidth;
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        /// <summary>
        /// Clears the focused row on the two views that do not belong to the given grid, so only
        /// one view keeps focus. The Get* helpers below rely on this because they take the first
        /// focused view in a fixed order. Outside the order book report nothing is cleared.
        /// </summary>
        private void ClearOtherGridsFocusedRow(GridControl grid)
        {
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    if (grid.Name == Global.Constants.OrderBookViewName)
                    {
                        this.gvExecuted.FocusedRow = null;
                        this.gvOthers.FocusedRow = null;
                    }
                    else if (grid.Name == Global.Constants.ViewPendingOrdersGridName)
                    {
                        this.gvPending.FocusedRow = null;
                        this.gvOthers.FocusedRow = null;
                    }
                    else
                    {
                        this.gvPending.FocusedRow = null;
                        this.gvExecuted.FocusedRow = null;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        #endregion

        #region Others Functions

        /// <summary>
        /// Returs the Detail Table View or the TableView selected in Order Book Report
        /// </summary>
        /// <returns></returns>
        private TableView GetActiveTableView()
        {
            // With grouping off, only gvPending is considered. With grouping on, the order is
            // pending, then executed, then others. The result is null when none of the candidates
            // has a focused row or an exception was logged. Outside the order book, gvOtherReports
            // is returned whether or not it has focus.
            TableView activeGrid = null;
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    var checkboxChecked = this.chkOrderGroup.IsChecked;
                    if (checkboxChecked != true)
                    {
                        if (gvPending.FocusedRow != null) activeGrid = gvPending;
                    }
                    else if (gvPending.FocusedRow != null) activeGrid = gvPending;
                    else if (gvExecuted.FocusedRow != null) activeGrid = gvExecuted;
                    else if (gvOthers.FocusedRow != null) activeGrid = gvOthers;
                }
                else
                {
                    activeGrid = gvOtherReports;
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }

            return activeGrid;
        }

        /// <summary>
        /// Uses the same checks and order as GetActiveTableView but returns the focused row object
        /// itself, or null when no candidate view has focus.
        /// </summary>
        private object GetActiveGrid()
        {
            object activeGrid = null;
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    var checkboxChecked = this.chkOrderGroup.IsChecked;
                    if (checkboxChecked != true)
                    {
                        if (gvPending.FocusedRow != null) activeGrid = gvPending.FocusedRow;
                    }
                    else if (gvPending.FocusedRow != null) activeGrid = gvPending.FocusedRow;
                    else if (gvExecuted.FocusedRow != null) activeGrid = gvExecuted.FocusedRow;
                    else if (gvOthers.FocusedRow != null) activeGrid = gvOthers.FocusedRow;
                }
                else
                {
                    activeGrid = gvOtherReports.FocusedRow;
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }

            return activeGrid;
        }

        /// <summary>
        /// Returns the Active Grid Index as Rows selected in Order Book Report
        /// </summary>
        /// <returns></returns>
        private int GetActiveGridIndex()
        {
            // int.MinValue is returned when no candidate view has a focused row or an exception
            // occurs. Outside the order book, gvOtherReports' handle is returned even if nothing
            // is focused there.
            var index = int.MinValue;
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    var checkboxChecked = this.chkOrderGroup.IsChecked;
                    if (checkboxChecked != true)
                    {
                        if (gvPending.FocusedRow != null) index = gvPending.FocusedRowHandle;
                    }
                    else if (gvPending.FocusedRow != null) index = gvPending.FocusedRowHandle;
                    else if (gvExecuted.FocusedRow != null) index = gvExecuted.FocusedRowHandle;
                    else if (gvOthers.FocusedRow != null) index = gvOthers.FocusedRowHandle;
                }
                else
                {
                    index = gvOtherReports.FocusedRowHandle;
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }

            return index;
        }

        /// <summary>
        /// Get the Active Grid Count in Order Book Report
        /// </summary>
        /// <returns></returns>
        private int GetActiveGridCount()
        {
            // For the order book, the three grids' visible row counts are summed regardless of
            // grouping or focus. Example: 5 pending, 3 executed and 2 others rows give 10.
            var count = 0;
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    count = this.grdPending.VisibleRowCount + this.grdExecuted.VisibleRowCount +
                        this.grdOthers.VisibleRowCount;
                }
                else
                {
                    count = this.gridOtherReports.VisibleRowCount;
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }

            return count;
        }

        /// <summary>
        /// Get the Active Grid Selected Filed Value With Specfic Index in Order Book Report
        /// </summary>
        /// <returns></returns>
        private object GetActiveGridSelectedFieldValue(string fieldName)
        {
            // Unlike the helpers above, this ignores chkOrderGroup. It falls back to grdOthers
            // whenever pending and executed have no focused row, even if others has none either. A
            // negative handle skips the lookup and returns null. Example: gvPending focused at
            // handle 4 reads grdPending.GetCellValue(4, fieldName).
            var index = int.MinValue;
            object value = null;
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    if (gvPending.FocusedRow != null)
                    {
                        index = gvPending.FocusedRowHandle;
                        if (index >= 0) value = this.grdPending.GetCellValue(index, fieldName);
                    }
                    else if (gvExecuted.FocusedRow != null)
                    {
                        index = gvExecuted.FocusedRowHandle;
                        if (index >= 0) value = this.grdExecuted.GetCellValue(index, fieldName);
                    }
                    else
                    {
                        index = gvOthers.FocusedRowHandle;
                        if (index >= 0) value = this.grdOthers.GetCellValue(index, fieldName);
                    }
                }
                else
                {
                    index = gvOtherReports.FocusedRowHandle;
                    if (index >= 0) value = this.gridOtherReports.GetCellValue(index, fieldName);
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
            return value;
        }

        /// <summary>
        /// Get the Active Grid Selected Filed Value With Specfic Index in Order Book Report
        /// </summary>
        /// <param name="index">row index</param>
        /// <returns></returns>
        private object GetActiveGridSelectedFieldValue(int index, string fieldName)
        {
            // The grid is chosen by the same focus order as the single-argument overload, but the
            // caller's index is passed to GetCellValue as given, with no range check. It must
            // therefore be a handle belonging to the grid that this order selects.
            object value = null;
            try
            {
                if (ReportName == ReportsName.OrderBook)
                {
                    if (gvPending.FocusedRow != null)
                    {
                        value = this.grdPending.GetCellValue(index, fieldName);
                    }
                    else if (gvExecuted.FocusedRow != null)
                    {
                        value = this.grdExecuted.GetCellValue(index, fieldName);
                    }
                    else
                    {
                        value = this.grdOthers.GetCellValue(index, fieldName);
                    }
                }
                else
                {
                    value = this.gridOtherReports.GetCellValue(index, fieldName);
                }
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
            return value;
        }

        /// <summary>
        /// Refits the columns of the given grid; the column-change handlers call it for the pending
        /// report, whose columns are refitted on their own grid (ResizingGridvwAllOrders refits the main grid).
        /// </summary>
        private void ResizingGridColumns(GridControl gridControl)
        {
            try
            {
                // Dispatcher.Invoke runs the refit synchronously on the grid's UI thread, so this
                // can be called from a background thread. When already on that thread, the
                // delegate runs directly.
                gridControl.Dispatcher.Invoke(() =>
                {
                    gridControl.BestFitColumns();
                });
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        /// <summary>
        /// Refits grdPending's columns through its dispatcher. The column handlers call this for
        /// changes outside the pending report grid whenever mx is false.
        /// </summary>
        private void ResizingGridvwAllOrders(bool column = false)
        {
            try
            {
                grdPending.Dispatcher.Invoke(() =>
                {
                    grdPending.BestFitColumns();
                });
            }
            catch (Exception ex)
            {
                CommonFunctions.LogMessage(GeneralEvents.Reference, MessageConstants.IDS_UnExpected, ex.Message + " type - " + ex.GetType());
            }
        }

        #endregion
    }
}
