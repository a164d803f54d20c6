using System;
using System.Windows;
using DevExpress.Xpf.Grid;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Grid helpers the admin report's order code calls (AdminReportRep's row checks and expand and
    /// collapse steps).
    /// </summary>
    internal static class GeneralMethodsEvents
    {
        /// <summary>Clears the grid's selection after an operation on the selected row is refused.</summary>
        internal static void ResetSelection(GridControl grid)
        {
            if (grid != null)
                grid.UnselectAll();
        }

        /// <summary>
        /// A visibility cell's text as a Visibility (case ignored, so Constants.COLLAPSED reads as
        /// Collapsed); text that names none is Collapsed.
        /// </summary>
        internal static Visibility GetVisibility(string text)
        {
            Visibility visibility;
            return Enum.TryParse(text, true, out visibility) ? visibility : Visibility.Collapsed;
        }

        internal static bool IsVisible(Visibility visibility)
        {
            return visibility == Visibility.Visible;
        }

        /// <summary>
        /// Whether a report name is one of the bracket order reports (whose grid gets its child rows
        /// refreshed); chosen: the name holds "Bracket", as the ReportsName bracket members do.
        /// </summary>
        internal static bool IsBracketReport(string reportName)
        {
            return !string.IsNullOrEmpty(reportName) && reportName.IndexOf("Bracket", StringComparison.OrdinalIgnoreCase) >= 0;
        }
    }
}
