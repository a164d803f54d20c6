using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace A
{
    // The obfuscated call proxies of AdminReportRep's grid layouts and rows: each hands on to the member
    // its arguments and use name (the same steps the order report grids take through their own proxies).
    internal sealed class PNB { internal static GridColumnCollection A(GridControl grid) { return grid.Columns; } }
    internal sealed class ONB { internal static GridColumn A(GridColumnCollection columns, string fieldName) { return columns[fieldName]; } }
    // A column's caption (the relative strength screen's proxy of the same name, IXB, sets a scrip row's description).
    internal static partial class IXB { internal static void A(GridColumn column, string header) { column.Header = header; } }
    // A column's place in display order, numbered 0, 1, … (the relative strength screen's HXB marks a scrip row selected).
    internal static partial class HXB { internal static void A(GridColumn column, int index) { column.VisibleIndex = index; } }
    internal sealed class FQB { internal static void A(GridColumn column, ColumnSortOrder order) { column.SortOrder = order; } }
    internal sealed class MXB { internal static void A(GridColumn column, ControlTemplate template) { column.DisplayTemplate = template; } }
    internal sealed class QNB { internal static object B(FrameworkElement element, object key) { return element.FindResource(key); } }
    internal sealed class QMB { internal static int A(GridControl grid) { return grid.VisibleRowCount; } }
    internal sealed class CQB { internal static GridSummaryItemCollection A(GridControl grid) { return grid.TotalSummary; } }
    internal sealed class BQB { internal static GridSummaryItem A(GridSummaryItemCollection summary, SummaryItemType type, string fieldName) { return summary.Add(type, fieldName); } }
    internal sealed class AQB { internal static void A(GridSummaryItem item, string format) { item.DisplayFormat = format; } }
    internal sealed class EQB { internal static void A(GridSummaryItemCollection summary) { summary.Clear(); } }
    internal sealed class WLB { internal static object A(DataRow row, string column) { return row[column]; } }
    internal sealed class RJB { internal static bool A(string first, string second) { return first == second; } }
    // The user's settings (which client code columns the report shows: CustID, S2kID).
    internal sealed class LQB { internal static UserSettings A() { return UserSettings.Reference; } }
}
