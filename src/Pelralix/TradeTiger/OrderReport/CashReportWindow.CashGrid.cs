using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members that the window's grid, order-group and menu handlers read.
    /// </summary>
    public partial class CashReportWindow
    {
        /// <summary>
        /// The text helpers of the handlers' exception logs: Dot joins the parts one after another, Space is the
        /// separator between the method name and the messages, LCase lower-cases a text for the case-free compares.
        /// </summary>
        private static class Strings
        {
            internal static string Dot(object[] parts) { return string.Concat(parts); }
            internal static string Space() { return Constants.Space; }
            internal static string LCase(string text) { return text == null ? string.Empty : text.ToLower(); }
        }

        /// <summary>
        /// The field names of the order report's columns that the right-click and mouse-up handlers read:
        /// each is valued by its own name, as Global's Constants.ReportColumns are.
        /// </summary>
        private static class Columns
        {
            internal const string ORDER_QTY_REMAINING = "ORDER_QTY_REMAINING";
            internal const string ORDER_STATUS = "ORDER_STATUS";
            internal const string ORDER_TYPE_ORIG = "ORDER_TYPE_ORIG";
            internal const string PRODUCT = "PRODUCT";
            internal const string PRODUCT_TYPE = "PRODUCT_TYPE";
            internal const string QTY_TRADE = "QTY_TRADE";
        }

        /// <summary>
        /// The folder names under the layout path in which cboReportName_SelectionChanged keeps each report's grid
        /// layout (mo) and hover-grid layout (mp), valued by their own names.
        /// </summary>
        private static class Folder
        {
            internal const string GridDetailForUser = "GridDetailForUser\\";
            internal const string HoverGridDetails = "HoverGridDetails\\";
        }

        /// <summary>Grid helpers of the order-group switch (chkOrderGroup_Checked/Unchecked).</summary>
        private static class Ui
        {
            internal static class Utils
            {
                /// <summary>Lets or stops the user sorting the view's columns.</summary>
                internal static void SetSortProperty(TableView view, bool allowSorting)
                {
                    if (view != null)
                        view.AllowSorting = allowSorting;
                }

                /// <summary>Groups the grid by the given column; with none (null) every grouping is taken off.</summary>
                internal static void SetGrouppedView(GridControl grid, string groupField)
                {
                    if (grid == null)
                        return;
                    foreach (GridColumn column in grid.Columns)
                        column.GroupIndex = -1;
                    if (!string.IsNullOrEmpty(groupField))
                        grid.GroupBy(groupField);
                }
            }
        }

        /// <summary>Window helpers that the grid handlers share.</summary>
        private static class CommonMethods
        {
            /// <summary>Shows the window's context menu fully again (opacity 1) before another menu or report opens.</summary>
            internal static void ResetContextMenuOpacity(FrameworkElement window)
            {
                if (window != null && window.ContextMenu != null)
                    window.ContextMenu.Opacity = 1;
            }

            /// <summary>
            /// Shows every column of the view's grid (state 0, the default layout the order-group switch returns to), or
            /// hides its columns that are not grouped (any other state).
            /// </summary>
            internal static void ShowHideColumns(TableView view, int state)
            {
                GridControl grid = view == null ? null : view.DataControl as GridControl;
                if (grid == null)
                    return;
                foreach (GridColumn column in grid.Columns)
                {
                    if (state == 0)
                        column.Visible = true;
                    else if (column.GroupIndex < 0)
                        column.Visible = false;
                }
            }

            /// <summary>The cache key of a report: its name.</summary>
            internal static string GetReportCacheKeyForReportTag(ReportsName report)
            {
                return report.ToString();
            }

            /// <summary>Takes the keyboard focus off the report window (Escape in its grid).</summary>
            internal static void Ucl_LostFocus(GeneralEvents events, CashReportWindow window, string reportCacheKey, bool keepFocus)
            {
                if (!keepFocus && window != null)
                    Keyboard.ClearFocus();
            }
        }

        // The dynamic-report items of the pending, order-group and others cell menus (right-click on the order report).
        BarButtonItem sg;
        BarButtonItem ta;
        BarButtonItem tt;
        // The two sell buttons of the holding report's toolbar, switched between single and multi sell.
        Button oh;
        Button og;
        // Up while the other-reports grid populates its columns.
        bool na;
        // Up when TableView_MouseDoubleClick has already handled a double-click.
        bool mq;
        // The report selected before the current one, and the current one (cboReportName_SelectionChanged).
        ReportsName PreSelectedReportName;
        ReportsName ni;
        // The rows the report was last filled with; cleared when another report is chosen.
        object gridSource;
        // Set once the report's grid may take its saved layout; cleared when another report is chosen.
        bool IsGridEligible;
        // Rows received for the current report; cleared when another report is chosen.
        int mt;
        // The hover-grid layout file of the current report.
        string mp;
        // The name of the position-margin grid, which gets its own layout once its columns populate.
        const string btnPosMargin = "btnPosMargin";

        // The state of each option of the report's context menu, as the right-click handlers last set it.
        readonly Dictionary<ReportOptions, bool> contextOptions = new Dictionary<ReportOptions, bool>();

        /// <summary>Records that the option is offered on the context menu.</summary>
        private void UpdateContextOptionString(ReportOptions option)
        {
            UpdateContextOptionString(option, true);
        }

        /// <summary>Records whether the option is offered on the context menu.</summary>
        private void UpdateContextOptionString(ReportOptions option, bool enabled)
        {
            contextOptions[option] = enabled;
        }

        /// <summary>
        /// Whether the Add to AdvToStox option may be offered on a BO order: the window is given no such permission, so it
        /// is never offered.
        /// </summary>
        private bool CanEnableAddAdvToStoxBOOption()
        {
            return false;
        }

        /// <summary>
        /// Whether the Modify AdvToStox option may be offered on a BO order: the window is given no such permission, so it
        /// is never offered.
        /// </summary>
        private bool CanEanbleModifyAdvToStoxBOOption()
        {
            return false;
        }

        /// <summary>The order-group view (gvOrderGroup) that the order-group switch shows its columns in.</summary>
        private TableView SetOrderGroup()
        {
            return gvOrderGroup;
        }

        /// <summary>Shows every column of the three order grids again.</summary>
        private void AmendColumn()
        {
            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                foreach (GridColumn column in grid.Columns)
                    column.Visible = true;
        }

        /// <summary>Shows the amended-order column (Constants.ReportColumns.IsModified) in the three order grids that hold it.</summary>
        private void SetAmendedColumn()
        {
            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
            {
                GridColumn column = grid.Columns[Constants.ReportColumns.IsModified];
                if (column != null)
                    column.Visible = true;
            }
        }

        /// <summary>
        /// Sets whether the three order grids keep the order group's grouping: off (the only use, on either side of the
        /// order-group switch) takes their grouping off.
        /// </summary>
        private void SetGridsOrderGroup(bool grouped)
        {
            if (grouped)
                return;
            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                Ui.Utils.SetGrouppedView(grid, null);
        }

        /// <summary>Resets the right-click menu when the grids are switched.</summary>
        private void ResetRightClickMenuOnGridsShift()
        {
            contextOptions.Clear();
            CommonMethods.ResetContextMenuOpacity(this);
        }

        /// <summary>Clears the filters of the three order grids when the grids are switched.</summary>
        private void ResetFilterOnGridShift()
        {
            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                grid.FilterString = string.Empty;
        }

        /// <summary>Takes every grouping off the view's grid (a group count of 0) or groups it by its first columns.</summary>
        private void ResetGroupCount(TableView view, int groupCount)
        {
            GridControl grid = view == null ? null : view.DataControl as GridControl;
            if (grid == null)
                return;
            int index = 0;
            foreach (GridColumn column in grid.Columns)
                column.GroupIndex = index < groupCount ? index++ : -1;
        }

        /// <summary>The value of the filter chosen for the order view (cmbFilterType).</summary>
        private string getRperortModificationFilterValue()
        {
            return cmbFilterType.SelectedItem == null ? null : Utility.ConvertToString(cmbFilterType.SelectedItem is ComboBoxItem item ? item.Content : cmbFilterType.SelectedItem);
        }

        /// <summary>Opens the cancel window for the focused order through the window's report option event.</summary>
        private void ShowCancelWindow()
        {
            OnLoadReportWindow?.Invoke(ReportOptions.CancelOrder, null);
        }

        /// <summary>
        /// Shows or hides the other-reports grid's columns by the show/hide argument of the report: the window is given no
        /// such argument, so the columns stay as populated.
        /// </summary>
        private void HideOrShowColumnsBasedOnShowHideColumnsArgument()
        {
        }
        /// <summary>Refreshes the order report's list grid when its saved layout stands.</summary>
        private void UpdateMarketWatchListGrid()
        {
            grdPending.RefreshData();
        }

        /// <summary>Repaints the grid in the colours of the current theme, refreshing its rows first when asked.</summary>
        private void LoadMarketWatchSpecificColor(GridControl grid, bool reload)
        {
            if (grid == null)
                return;
            if (reload)
                grid.RefreshData();
            GridRePaint(grid);
        }

        /// <summary>Reloads the rows of the executed and others grids.</summary>
        private void Loadrecord()
        {
            grdExecuted.RefreshData();
            grdOthers.RefreshData();
        }

        /// <summary>Repaints the rows of the three order grids in their row style.</summary>
        private void ChangeRowStyle()
        {
            foreach (GridControl grid in new[] { grdPending, grdExecuted, grdOthers })
                GridRePaint(grid);
        }

        /// <summary>Focuses the first row of the pending grid, under its column headers.</summary>
        private void SelectHeader()
        {
            if (grdPending.VisibleRowCount > 0)
                gvPending.FocusedRowHandle = 0;
        }

        /// <summary>Restores the grid's columns from the report's saved layout file (mo) when it stands.</summary>
        private void LoadColumnSnapShotLayout(GridControl grid)
        {
            if (grid != null && !string.IsNullOrEmpty(mo) && System.IO.File.Exists(mo))
                grid.RestoreLayoutFromXml(mo);
        }

        /// <summary>Saves the grid's columns as the report's hover-grid layout (mp).</summary>
        private void CopyLayout(GridControl grid)
        {
            if (grid != null && !string.IsNullOrEmpty(mp))
                grid.SaveLayoutToXml(mp);
        }

        /// <summary>Takes the sort off the view's grid and scrolls the view to the given offset.</summary>
        private void SortingOnGridColumn(TableView view, double offset)
        {
            if (view == null)
                return;
            (view.DataControl as GridControl)?.ClearSorting();
            ScrollToTop(view, offset);
        }

        /// <summary>Asks for the data of the report just chosen, through the window's report option event.</summary>
        private void RequestForData()
        {
            OnLoadReportWindow?.Invoke(ReportOptions.RefreshReport, null);
        }

        /// <summary>Updates the holding summary to the filter just changed on the other-reports grid.</summary>
        private void CC()
        {
            RefreshSummary();
        }

        /// <summary>Redraws the focused row of the multicasting report after a right-click.</summary>
        private void DC()
        {
            gridOtherReports.RefreshRow(gvOtherReports.FocusedRowHandle);
        }

        /// <summary>Redraws the focused row of the multicasting report when the focus moves.</summary>
        private void J()
        {
            gridOtherReports.RefreshRow(gvOtherReports.FocusedRowHandle);
        }

        /// <summary>Updates the summary to the EMF row just checked or unchecked.</summary>
        private void AC()
        {
            RefreshSummary();
        }

        // Set once the first sort of the order book has been followed up.
        bool sortFollowedUp;

        /// <summary>Follows the order book's first default sort, once: focuses the first row.</summary>
        private void SingleExecutionDoOnce()
        {
            if (sortFollowedUp)
                return;
            sortFollowedUp = true;
            FocusFirstRowAfterSort();
        }

        /// <summary>Hands the focused row's scrip of the grid on to the market depth, as the window's OnMarketDepth event does.</summary>
        private void SearchSelectedScrip(GridControl grid)
        {
            MarketWatchItem item = grid == null ? null : grid.GetFocusedRow() as MarketWatchItem;
            if (item != null)
                OnMarketDepth?.Invoke(item);
        }
    }
}
