/*
 * Handles the expand and collapse menu of the admin report grid, along with the row checks and
 * exchange checks used around it. The right-click handler enables or disables each menu entry
 * based on the focused row's status and a scan of the rows of aa. A menu click parses the item's
 * Tag into a ReportOptions value and gets a three-state flag from GetExpandState.
 * ExpandCollapseRow then either toggles the focused row or goes through ExpandCollapseAll to
 * SetAllRowsExpanded. Expansion is held in two places, the row's visibility column and the grid's
 * master-row state, and every expand or collapse path writes both. Exceptions are caught in each
 * method and reported through RaiseUserGeneratedExceptions instead of being thrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.DataModel;
using CustomMsgBox = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        /// <summary>
        /// Returns true to let an action on the row go ahead and false to block it; most blocked
        /// paths show a warning and call ResetSelection(dy) first. The status is lowercased before
        /// it is matched against the case constants, and a status that matches neither case falls
        /// through to true. Any exception is reported and gives false.
        /// </summary>
        bool IsEmptyRow(DataRow drRow)
        {
            // TryParse writes 0 here when the open quantity cannot be parsed, so an unparsable
            // quantity takes the same break path as an open quantity of zero.
            decimal decOrderQty = 0;
            try
            {
                switch (drRow[Constants.STATUS_COLUMN].ToString().ToLower())
                {
                    // Open orders are always blocked: the warning is shown, the selection is reset
                    // and false is returned.
                    case Constants.OPEN_STATUS:
                        if (string.Compare(drRow[Constants.STATUS_COLUMN].ToString().ToLower(), Constants.OPEN_STATUS, true) == 0)
                        {
                            CustomMsgBox.MessageBoxResult msgResult = CustomMsgBox.Show("BSE does not provide any service for admin cancellation", Constants.PRODUCT_NAME_TT, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                        }
                        GeneralMethodsEvents.ResetSelection(dy);
                        return false;
                    case Constants.PENDING_STATUS:
                        // Pending square-off single or basket orders are allowed at once, before
                        // any order-type or segment check.
                        if (Constants.SQUAREOFF_SINGLE_ORDER == drRow[Constants.TYPE_COLUMN].ToString() ||
                            Constants.SQUAREOFF_BASKET_ORDER == drRow[Constants.TYPE_COLUMN].ToString())
                        {
                            return true;
                        }
                        // Normal orders pass only in the equity segment; the segment is lowercased
                        // before it is compared with INSTRUMENT_TYPE_EQ, and any other segment is
                        // blocked.
                        if (drRow[Constants.ORDER_TYPE_COLUMN].ToString().ToLower() == Constants.NORMAL_ORDER.ToLower())
                        {
                            if (Constants.INSTRUMENT_TYPE_EQ != drRow[Constants.SEGMENT_COLUMN].ToString().ToLower())
                            {
                                CustomMsgBox.MessageBoxResult msgResult = CustomMsgBox.Show("Square Off is not supported for currency segment!",
                                    Constants.PRODUCT_NAME_TT, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                                GeneralMethodsEvents.ResetSelection(dy);
                                return false;
                            }
                        }
                        else
                        {
                            // Of the other order types, only a basket order in the equity segment
                            // with an open quantity of zero gets through, by breaking out of the
                            // switch. For example, a basket order with open quantity "0" breaks
                            // and returns true, while an open quantity of "5" reaches the general
                            // warning and returns false.
                            if (drRow[Constants.ORDER_TYPE_COLUMN].ToString().Equals(Constants.BASKET_ORDER))
                            {
                                if (Constants.INSTRUMENT_TYPE_EQ != drRow[Constants.SEGMENT_COLUMN].ToString().ToLower())
                                {
                                    CustomMsgBox.MessageBoxResult msgResult = CustomMsgBox.Show("Square Off is not supported for currency segment!",
                                        Constants.PRODUCT_NAME_TT, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                                    GeneralMethodsEvents.ResetSelection(dy);
                                    return false;
                                }
                                decimal.TryParse(drRow[Constants.OPEN_QUANTITY_COLUMN].ToString(), out decOrderQty);
                                if (decOrderQty == 0)
                                {
                                    break;
                                }
                            }
                            // Reached by every non-normal order type except an equity basket order
                            // with zero open quantity.
                            CustomMsgBox.MessageBoxResult msgResultOther = CustomMsgBox.Show("You can not perform this operation at this time.", Constants.PRODUCT_NAME_TT, CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                            GeneralMethodsEvents.ResetSelection(dy);
                            return false;
                        }
                        // A pending normal order in the equity segment ends up here and returns
                        // true below.
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.IsEmptyRow", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the data for report type bt into the given grid, then shows the child columns and
        /// applies card expansion to the rows just loaded. Errors are reported, not thrown.
        /// </summary>
        private void RefreshGrid(GridControl referenceGridControl)
        {
            try
            {
                GridDataGenerator.ShowAdminReportMainNoteData(referenceGridControl, bt.ToString());
                ShowHideChildColumns(referenceGridControl, true);
                ExpandCollapseAllCard(referenceGridControl);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.RefreshGrid", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Acts on the grid that owns the view. For ExpandCollapse, isExpanded holds the row's
        /// current state: null or true collapses the focused row, and false expands it, but only if
        /// it is pending. The two all-options pass the direction on to ExpandCollapseAll.
        /// </summary>
        private void ExpandCollapseRow(ReportOptions option, bool? isExpanded, TableView view)
        {
            try
            {
                GridControl grid = view.Grid;
                switch (option)
                {
                    case ReportOptions.ExpandCollapse:
                        // A null state (no visibility value on the row) is handled like an
                        // expanded row, so the first toggle collapses it. For example, an empty
                        // visibility makes GetExpandState return null, which leads here.
                        if (!isExpanded.HasValue || isExpanded.Value)
                        {
                            try
                            {
                                // The visibility column is set before the master row is touched,
                                // and the IsMasterRowExpanded check skips rows that are already
                                // collapsed.
                                grid.SetCellValue(view.FocusedRowHandle, Constants.VISIBILITY_COLUMN, Visibility.Collapsed);
                                if (grid.IsMasterRowExpanded(view.FocusedRowHandle, null))
                                    grid.CollapseMasterRow(view.FocusedRowHandle, null);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.CollapseRow", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                            }
                        }
                        else
                        {
                            try
                            {
                                // Only rows whose status equals PENDING_STATUS are expanded; for
                                // any other row, an expanded detail is collapsed instead.
                                if (grid.GetCellValue(view.FocusedRowHandle, Constants.STATUS_COLUMN).ToString() == Constants.PENDING_STATUS)
                                {
                                    grid.SetCellValue(view.FocusedRowHandle, Constants.VISIBILITY_COLUMN, Visibility.Visible);
                                    if (!grid.IsMasterRowExpanded(view.FocusedRowHandle, null))
                                        grid.ExpandMasterRow(view.FocusedRowHandle, null);
                                }
                                else if (grid.IsMasterRowExpanded(view.FocusedRowHandle, null))
                                {
                                    grid.CollapseMasterRow(view.FocusedRowHandle, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.CollapseRow", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                            }
                        }
                        break;
                    // Both options share one path. GetExpandState sets true for ExpandAll and
                    // false for CollapseAll, so on the click path the value is never null here.
                    case ReportOptions.ExpandAll:
                    case ReportOptions.CollapseAll:
                        ExpandCollapseAll(isExpanded.Value);
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.ExpandCollapseRow", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Always acts on dy, not on the view the menu was raised from.
        /// </summary>
        private void ExpandCollapseAll(bool isExpand)
        {
            try
            {
                SetAllRowsExpanded(dy, isExpand);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.ExpandCollapseAll", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Walks row handles from 0 to VisibleRowCount - 1. Expanding opens pending rows and closes
        /// all others, while collapsing closes every row. Each row has its own try block, so one
        /// failing row does not stop the rest.
        /// </summary>
        private void SetAllRowsExpanded(GridControl grid, bool isExpand)
        {
            try
            {
                // With no visible rows, nothing is changed.
                int rowCount = grid.VisibleRowCount;
                if (rowCount > 0)
                {
                    if (isExpand)
                    {
                        for (int rowHandle = 0; rowHandle < rowCount; rowHandle++)
                        {
                            string status = grid.GetCellValue(rowHandle, Constants.STATUS_COLUMN).ToString();
                            // An empty visibility cell is read as COLLAPSED, so GetVisibility
                            // always gets a value.
                            string visibility = string.IsNullOrEmpty(grid.GetCellValue(rowHandle, Constants.VISIBILITY_COLUMN).ToString())
                                ? Constants.COLLAPSED
                                : grid.GetCellValue(rowHandle, Constants.VISIBILITY_COLUMN).ToString();
                            try
                            {
                                // The visibility is read once, before any write, so the
                                // non-pending branch below acts on the row's original state.
                                bool isVisible = GeneralMethodsEvents.IsVisible(GeneralMethodsEvents.GetVisibility(visibility));
                                if (!isVisible)
                                {
                                    if (status == Constants.PENDING_STATUS)
                                        grid.SetCellValue(rowHandle, Constants.VISIBILITY_COLUMN, Visibility.Visible);
                                }
                                if (status == Constants.PENDING_STATUS)
                                {
                                    if (!grid.IsMasterRowExpanded(rowHandle, null))
                                        grid.ExpandMasterRow(rowHandle, null);
                                }
                                else
                                {
                                    // Non-pending rows are collapsed even during Expand All, which
                                    // leaves only pending rows open afterwards.
                                    if (isVisible)
                                        grid.SetCellValue(rowHandle, Constants.VISIBILITY_COLUMN, Visibility.Collapsed);
                                    if (grid.IsMasterRowExpanded(rowHandle, null))
                                        grid.CollapseMasterRow(rowHandle, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.ExpandRow", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                            }
                        }
                    }
                    else
                    {
                        // The collapse path ignores status and closes every visible row.
                        for (int rowHandle = 0; rowHandle < rowCount; rowHandle++)
                        {
                            bool isVisible = GeneralMethodsEvents.IsVisible(GeneralMethodsEvents.GetVisibility(
                                string.IsNullOrEmpty(grid.GetCellValue(rowHandle, Constants.VISIBILITY_COLUMN).ToString())
                                    ? Constants.COLLAPSED
                                    : grid.GetCellValue(rowHandle, Constants.VISIBILITY_COLUMN).ToString()));
                            try
                            {
                                if (isVisible)
                                    grid.SetCellValue(rowHandle, Constants.VISIBILITY_COLUMN, Visibility.Collapsed);
                                if (grid.IsMasterRowExpanded(rowHandle, null))
                                    grid.CollapseMasterRow(rowHandle, null);
                            }
                            catch (Exception ex)
                            {
                                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.CollapseRow", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.SetAllRowsExpanded", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Does nothing unless there is a selected row, a BarItem sender and a GridCellMenuInfo
        /// DataContext. The item's Tag must be the name of a ReportOptions member; otherwise
        /// Enum.Parse throws and the error is reported.
        /// </summary>
        private void ExpandCollapse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView selectedRow = dy.SelectedItem as DataRowView;
                if (selectedRow != null)
                {
                    BarItem optionItem = sender as BarItem;
                    if (optionItem != null)
                    {
                        ReportOptions option = (ReportOptions)Enum.Parse(typeof(ReportOptions), optionItem.Tag.ToString());
                        BarItem menuItem = sender as BarItem;
                        if (menuItem != null)
                        {
                            GridCellMenuInfo menuInfo = menuItem.DataContext as GridCellMenuInfo;
                            if (menuInfo != null)
                            {
                                TableView view = menuInfo.View as TableView;
                                // The state is read from the selected row's DataRow, while
                                // ExpandCollapseRow acts on the view's focused row.
                                bool? isExpanded = GetExpandState(option, selectedRow.Row);
                                ExpandCollapseRow(option, isExpanded, view);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.ExpandCollapse_Click", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Gives a three-state answer. For ExpandCollapse it returns the row's current visibility
        /// (true if visible, false if not, null if the cell is null or empty). It returns true for
        /// ExpandAll, false for CollapseAll and false for any other option. On an exception the
        /// value set so far is returned.
        /// </summary>
        private static bool? GetExpandState(ReportOptions option, DataRow row)
        {
            bool? isExpanded = null;
            try
            {
                switch (option)
                {
                    case ReportOptions.ExpandCollapse:
                        // A database null comes back as DBNull, whose ToString is empty, so such a
                        // value skips the branch below and leaves null as well.
                        if (row[Constants.VISIBILITY_COLUMN] == null)
                        {
                            isExpanded = null;
                        }
                        else if (!string.IsNullOrEmpty(row[Constants.VISIBILITY_COLUMN].ToString()))
                        {
                            isExpanded = GeneralMethodsEvents.IsVisible(GeneralMethodsEvents.GetVisibility(row[Constants.VISIBILITY_COLUMN].ToString()));
                        }
                        break;
                    case ReportOptions.ExpandAll:
                        isExpanded = true;
                        break;
                    case ReportOptions.CollapseAll:
                        isExpanded = false;
                        break;
                    default:
                        return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.GetExpandState", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
            return isExpanded;
        }

        /// <summary>
        /// Returns true only when bv.SelectedIndex is 0 and aa holds a bracket or cover row that is
        /// pending and collapsed. On an exception it returns true, which leaves Expand All enabled.
        /// </summary>
        private bool CanExpandAll()
        {
            try
            {
                if (bv.SelectedIndex == 0)
                {
                    foreach (DataRow row in aa.Rows)
                    {
                        if (row[Constants.REPORT_TYPE_COLUMN].ToString() == Constants.REPORT_TYPE_BRACKET ||
                            row[Constants.REPORT_TYPE_COLUMN].ToString() == Constants.REPORT_TYPE_COVER)
                        {
                            if (row[Constants.STATUS_COLUMN].ToString() == Constants.PENDING_STATUS)
                            {
                                // The visibility must equal the COLLAPSED text exactly; a row with
                                // an empty visibility does not count here, although
                                // SetAllRowsExpanded reads empty as collapsed.
                                if (row[Constants.VISIBILITY_COLUMN].ToString() == Constants.COLLAPSED)
                                {
                                    return true;
                                }
                            }
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.CanExpandAll", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                return true;
            }
        }

        /// <summary>
        /// Recomputes the menu state from the current data on each right button press. The focused
        /// row's status is lowercased before the pending check, and a null status disables
        /// ExpandCollapse.
        /// </summary>
        private void gridAdminReport_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (dy.GetFocusedRowCellValue(Constants.STATUS_COLUMN) != null &&
                    dy.GetFocusedRowCellValue(Constants.STATUS_COLUMN).ToString().ToLower() == Constants.PENDING_STATUS)
                {
                    EnableMenuOption(ReportOptions.ExpandCollapse, true);
                }
                else
                {
                    EnableMenuOption(ReportOptions.ExpandCollapse, false);
                }

                if (CanExpandAll())
                {
                    EnableMenuOption(ReportOptions.ExpandAll, true);
                }
                else
                {
                    EnableMenuOption(ReportOptions.ExpandAll, false);
                }

                if (CanCollapseAll())
                {
                    EnableMenuOption(ReportOptions.CollapseAll, true);
                }
                else
                {
                    EnableMenuOption(ReportOptions.CollapseAll, false);
                }

                // fd is shown only when bv.SelectedIndex is 0 and the selected value of bx is the
                // all, bracket or cover report type.
                if (bv.SelectedIndex == 0 &&
                    (bx.SelectedValue.ToString() == Constants.REPORT_TYPE_ALL ||
                     bx.SelectedValue.ToString() == Constants.REPORT_TYPE_BRACKET ||
                     bx.SelectedValue.ToString() == Constants.REPORT_TYPE_COVER))
                {
                    fd.Visibility = Visibility.Visible;
                }
                else
                {
                    fd.Visibility = Visibility.Collapsed;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.gridAdminReport_MouseRightButtonDown", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Unlike CanExpandAll, this does not check bv.SelectedIndex. It returns true if any
        /// pending bracket or cover row has the VISIBLE text, and true on an exception.
        /// </summary>
        private bool CanCollapseAll()
        {
            try
            {
                foreach (DataRow row in aa.Rows)
                {
                    if (row[Constants.REPORT_TYPE_COLUMN].ToString() != Constants.REPORT_TYPE_BRACKET &&
                        row[Constants.REPORT_TYPE_COLUMN].ToString() != Constants.REPORT_TYPE_COVER)
                    {
                        continue;
                    }
                    if (row[Constants.STATUS_COLUMN].ToString() == Constants.PENDING_STATUS)
                    {
                        if (row[Constants.VISIBILITY_COLUMN].ToString() == Constants.VISIBLE)
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.CanCollapseAll", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
                return true;
            }
        }

        /// <summary>
        /// Maps each option to one control: ExpandCollapse, ExpandAll and CollapseAll set IsEnabled
        /// on ez, fa and fb, while ViewDetails sets the Visibility of fc. Any other option is
        /// ignored.
        /// </summary>
        void EnableMenuOption(ReportOptions act, bool val)
        {
            try
            {
                switch (act)
                {
                    case ReportOptions.ExpandCollapse:
                        ez.IsEnabled = val;
                        break;
                    case ReportOptions.ViewDetails:
                        fc.Visibility = val ? Visibility.Visible : Visibility.Collapsed;
                        break;
                    case ReportOptions.ExpandAll:
                        fa.IsEnabled = val;
                        break;
                    case ReportOptions.CollapseAll:
                        fb.IsEnabled = val;
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.EnableMenuOption", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Groups are expanded as soon as the source changes. With a non-null source, bracket
        /// reports are refreshed, and the type column then gets its cell style from a resource
        /// looked up through dy.
        /// </summary>
        private void grdBracket_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            try
            {
                GridControl referenceGridControl = sender as GridControl;
                if (referenceGridControl != null)
                {
                    referenceGridControl.ExpandAllGroups();
                    if (referenceGridControl.ItemsSource != null)
                    {
                        // The null check on bt guards the ToString call for the bracket-report
                        // test.
                        if (bt != null && GeneralMethodsEvents.IsBracketReport(bt.ToString()))
                        {
                            RefreshGrid(referenceGridControl);
                        }
                        // TryFindResource returns null when the resource is missing, and in that
                        // case the type column's cell style is set to null.
                        Style rowStyle = dy.TryFindResource(Constants.WWC_ADMIN_STYLE) as Style;
                        if (referenceGridControl != null)
                            if (referenceGridControl.Columns[Constants.TYPE_COLUMN] != null)
                                referenceGridControl.Columns[Constants.TYPE_COLUMN].CellStyle = rowStyle;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.grdBracket_ItemsSourceChanged", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Filters the static dtReportChild by symbol and returns the first row found in a working
        /// state (pending, booked, partially complete or placed). It returns null when none is
        /// found, when a completed row comes first, or on an exception.
        /// </summary>
        static DataRow SelectWorkingOrder(string symbol)
        {
            DataRow drFilteredRow = null;
            try
            {
                foreach (DataRow dr in dtReportChild.Select(Constants.SYMBOL_COLUMN + Constants.EQUAL_TO + symbol + Constants.SINGLE_QUOTE))
                {
                    // The order status is taken from the row's status column.
                    OrderCurrentStatus status = Utility.GetOrdertatus(dr[Constants.STATUS_COLUMN].ToString());
                    // A completed row met before any working row ends the search with null, even
                    // if later rows are working. For example, rows in the order Completed, Pending
                    // give null.
                    if (status == OrderCurrentStatus.Completed)
                    {
                        break;
                    }
                    if (status == OrderCurrentStatus.Pending ||
                        status == OrderCurrentStatus.Booked ||
                        status == OrderCurrentStatus.PartiallyComplete ||
                        status == OrderCurrentStatus.Placed)
                    {
                        drFilteredRow = dr;
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("AdminReportRep.SelectWorkingOrder", ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
            return drFilteredRow;
        }

        /// <summary>
        /// Each option group checks its own exchange. The first group needs NCTradeStatus and
        /// ReverseNCScripMaster, and the second needs BCTradeStatus and ReverseBCScripMaster. If
        /// the status is NotAvailable, a warning is shown and false is returned at once. Otherwise
        /// the result is true only if the lowercased scrip name is a key in that master.
        /// </summary>
        public static bool ValidateExchange(string scripName, ReportOptions act)
        {
            bool ret = false;
            try
            {
                switch (act)
                {
                    case ReportOptions.Modify:
                    case ReportOptions.Square_Off:
                    case ReportOptions.ModifyOrder:
                    case ReportOptions.ModifyBoth:
                    case ReportOptions.Cancel:
                    case ReportOptions.CancelOrder:
                        if (Constants.NCTradeStatus == Constants.TradeStatus.NotAvailable)
                        {
                            CustomMsgBox.MessageBoxResult msg = CustomMsgBox.Show("BSE servers are not available for performing this operation!!!",
                               "Pelralix - Trade Tiger", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                            return false;
                        }
                        else if (MarketData.ReverseNCScripMaster.ContainsKey(scripName.ToLower()))
                        {
                            ret = true;
                        }
                        break;
                    case ReportOptions.DMM_Qty_Modify:
                    case ReportOptions.DMM_Price_Modify:
                    case ReportOptions.ModifyBCOrder:
                    case ReportOptions.CancelBCOrder:
                    case ReportOptions.BC_Square_Off:
                    case ReportOptions.BC_ModifyBoth:
                        if (Constants.BCTradeStatus == Constants.TradeStatus.NotAvailable)
                        {
                            CustomMsgBox.MessageBoxResult msg = CustomMsgBox.Show("BSE servers are not available for performing this operation!!!",
                               "Pelralix - Trade Tiger", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                            return false;
                        }
                        else if (MarketData.ReverseBCScripMaster.ContainsKey(scripName.ToLower()))
                        {
                            ret = true;
                        }
                        break;
                }
                // This also runs for options outside both groups, where ret stays false, so they
                // get the "does not belong" warning too.
                if (!ret)
                {
                    CustomMsgBox.MessageBoxResult myMsg = CustomMsgBox.Show("Scrip does not belong to selected exchange.\nChange your login preference.",
                        "Pelralix - Trade Tiger", CustomMsgBox.MessageBoxButton.OK, CustomMsgBox.MessageBoxIcon.Warning, CustomMsgBox.SetButtonFocus.None);
                }
            }
            catch (Exception ex)
            {
                // After an exception, ret is returned as it stood when the exception was raised.
                GeneralEvents.Reference.RaiseUserGeneratedExceptions("", "Error:" + " [" + ex.Message + "\nStack Trace:\n" + ex.StackTrace);
            }
            return ret;
        }
    }
}
