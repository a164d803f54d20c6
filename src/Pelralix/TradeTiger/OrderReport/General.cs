using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Windows.Input;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Shared helper of the report windows: a caught failure written to the program's log through
    /// the events object the caller names.
    /// </summary>
    internal static class General
    {
        public static void WriteToFile(GeneralEvents events, object sender, object message)
        {
            events.ErrorLog(sender, message);
        }

        // The report windows' other log entry points: the events object, a tag and the message.
        public static void ShowErrorInLogFile(GeneralEvents events, object sender, object message) { events.ErrorLog(sender, message); }
        public static void LogException(GeneralEvents events, object sender, object message) { events.LogException(sender, message); }
        public static void Error(GeneralEvents events, object sender, object message) { events.Error(sender, message); }

        /// <summary>The program's string table (the hidden texts are read by offset, as NEGB.A reads them).</summary>
        public static string GetLocalizedText(int offset) { return global::TradeTiger.StringTable.Get(offset); }

        public static string GetApplicationTitle() { return GeneralParameters.ApplicationTitle; }

        public static string GetText(object value) { return Convert.ToString(value); }

        public static int GetCount(ICollection items) { return items == null ? 0 : items.Count; }

        // The cell menus the report windows build: a new item, its caption, the report option it stands for
        // (its Tag, which btnItemClick_Click reads), its shortcut and click handler, added to a view's menu.
        public static BarButtonItem GetNewBarButtonItem() { return new BarButtonItem(); }
        public static void SetBarButtonName(BarButtonItem item, object caption) { item.Content = caption; }
        public static void SetItemsource(BarButtonItem item, object option) { item.Tag = option; }
        public static KeyGesture GetKeyGesture(Key key, ModifierKeys modifiers) { return new KeyGesture(key, modifiers); }
        public static void SetBarButtonItemShortcuts(BarButtonItem item, KeyGesture gesture) { item.KeyGesture = gesture; }
        public static void AddItemClickEventHandler(BarButtonItem item, ItemClickEventHandler handler) { item.ItemClick += handler; }
        public static ObservableCollection<IBarManagerControllerAction> GetViewItems(DataViewBase view) { return view.RowCellMenuCustomizations; }
        public static void AddViewItems(ObservableCollection<IBarManagerControllerAction> items, IBarManagerControllerAction item) { items.Add(item); }

        // The report grids.
        public static GridColumnCollection GetColumns(GridControl grid) { return grid.Columns; }
        public static GridColumn GetColumn(GridColumnCollection columns, string fieldName) { return columns[fieldName]; }
        public static void AddColumn(GridColumnCollection columns, GridColumn column) { columns.Add(column); }
        public static void TrySetHeader(GridColumn column, object header) { column.Header = header; }
        public static DataViewBase GetView(GridControl grid) { return grid.View; }
        public static IList GetVisibleColumns(GridControl grid) { return (grid.View as GridViewBase)?.VisibleColumns; }
        public static int GetFocusedRowHandle(DataViewBase view) { return view.FocusedRowHandle; }
        public static object GetCellValue(GridControl grid, int rowHandle, string fieldName) { return grid.GetCellValue(rowHandle, fieldName); }
        public static void TrySetFilterCriteria(GridControl grid, CriteriaOperator criteria) { grid.FilterCriteria = criteria; }
        public static void TrySetGridFilterString(GridControl grid, string filter) { grid.FilterString = filter; }
        public static void TrySetAllowColumnFiltering(GridControl grid, bool allow) { if (grid.View != null) grid.View.AllowColumnFiltering = allow; }
        public static void TryBestFitColumns(DataViewBase view) { (view as TableView)?.BestFitColumns(); }
    }
}
