using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using System;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        /// <summary>
        /// The address the window's link opens (Hyperlink_Click hands it to LaunchWeb as the page and
        /// its title).
        /// </summary>
        public string LinkUrl { get; set; }

        /// <summary>
        /// Raised by Hyperlink_Click to open LinkUrl in the browser (address, browser option, title,
        /// module). Optional: with nothing attached, the link does nothing.
        /// </summary>
        public event Action<string, Constants.BrowserOption, string, string> LaunchWeb;

        /// <summary>
        /// Redraws a grid beside the one that scrolled (gvOthers_ScrollChanged), so its rows are
        /// painted again at the new position.
        /// </summary>
        private void GridRePaint(GridControl grid)
        {
            if (grid != null)
            {
                grid.InvalidateVisual();
            }
        }

        /// <summary>
        /// The focused row of the other-reports grid (ExpandCollapse_Click reads it as a DataRowView).
        /// </summary>
        private object GetFocusedRow()
        {
            return gridOtherReports.GetFocusedRow();
        }

        /// <summary>
        /// Applies the tree view choice of the grid menu (ExpandCollapse_Click) to the view it was
        /// opened on: expand all or collapse all every master row; for a single row the state that
        /// FocusRowState read (true expands, false collapses, none leaves the row as it is).
        /// </summary>
        private void ChangeExpandStatus(ReportOptions reportOption, bool? expandState, TableView tableView)
        {
            GridControl grid = tableView.Grid;
            if (grid == null || expandState == null)
            {
                return;
            }
            if (reportOption == ReportOptions.TreeViewExpandAll || reportOption == ReportOptions.TreeViewCollapseAll)
            {
                ExpandCollapseAllRow(grid, expandState.Value);
            }
            else if (expandState.Value)
            {
                grid.ExpandMasterRow(tableView.FocusedRowHandle);
            }
            else
            {
                grid.CollapseMasterRow(tableView.FocusedRowHandle);
            }
        }
    }
}
