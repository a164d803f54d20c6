using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Puts the admin report's data into its grids (AdminReportRep.RefreshGrid).
    /// </summary>
    internal static class GridDataGenerator
    {
        /// <summary>
        /// Reloads the main report data the grid is bound to (the grid's rows are read again from its
        /// source); the report name says which report the grid holds.
        /// </summary>
        internal static void ShowAdminReportMainNoteData(GridControl grid, string reportName)
        {
            if (grid != null && grid.ItemsSource != null)
                grid.RefreshData();
        }
    }
}
