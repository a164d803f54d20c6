// Part of a plain stand-in for DevExpress WPF 18.1: the grid's event handlers and arguments, holding what the raiser and the handlers set.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Editors;

namespace DevExpress.Xpf.Grid
{
    public delegate void ItemsSourceChangedEventHandler(object sender, ItemsSourceChangedEventArgs e);
    public delegate void GridSelectionChangedEventHandler(object sender, GridSelectionChangedEventArgs e);
    public delegate void GridColumnDataEventHandler(object sender, GridColumnDataEventArgs e);
    public delegate void RowEventHandler(object sender, RowEventArgs e);
    public delegate void FocusedRowChangedEventHandler(object sender, FocusedRowChangedEventArgs e);
    public delegate void FocusedColumnChangedEventHandler(object sender, FocusedColumnChangedEventArgs e);
    public delegate void GridMenuEventHandler(object sender, GridMenuEventArgs e);
    public delegate void ShowingEditorEventHandler(object sender, ShowingEditorEventArgs e);
    public delegate void EditorEventHandler(object sender, EditorEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);
    public delegate void ColumnHeaderClickEventHandler(object sender, ColumnHeaderClickEventArgs e);
    public delegate void FilterPopupEventHandler(object sender, FilterPopupEventArgs e);
    public delegate void RowDoubleClickEventHandler(object sender, RowDoubleClickEventArgs e);
    public delegate void GridRowValidationEventHandler(object sender, GridRowValidationEventArgs e);
    public delegate void InvalidRowExceptionEventHandler(object sender, InvalidRowExceptionEventArgs e);

    public enum GridMenuType { Column, RowCell, GroupPanel, TotalSummary, Band }

    public enum ExceptionMode { DisplayError, ThrowException, NoAction, Ignore }

    public class ItemsSourceChangedEventArgs : RoutedEventArgs
    {
        public ItemsSourceChangedEventArgs(object newSource) { NewSource = newSource; }
        public object NewSource { get; }
    }

    public class CurrentItemChangedEventArgs : RoutedEventArgs { }

    public class GridSelectionChangedEventArgs : RoutedEventArgs { }

    public class GridColumnDataEventArgs : EventArgs
    {
        public GridColumnDataEventArgs(GridColumn column, int listSourceRowIndex, bool isGetData, object value) { Column = column; ListSourceRowIndex = listSourceRowIndex; IsGetData = isGetData; Value = value; }
        public GridColumn Column { get; }
        public int ListSourceRowIndex { get; }
        public bool IsGetData { get; }
        public bool IsSetData => !IsGetData;
        public object Value { get; set; }
    }

    public class RowEventArgs : RoutedEventArgs
    {
        public RowEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
    }

    public class FocusedRowChangedEventArgs : RoutedEventArgs
    {
        public FocusedRowChangedEventArgs(DataViewBase view, object oldRow, object newRow) { View = view; OldRow = oldRow; NewRow = newRow; }
        public DataViewBase View { get; }
        public object OldRow { get; }
        public object NewRow { get; }
    }

    public class FocusedColumnChangedEventArgs : RoutedEventArgs { }

    public class GridMenuEventArgs : RoutedEventArgs
    {
        public GridMenuEventArgs(DataViewBase view, GridMenuType menuType, GridColumn column, PopupMenu menu)
        {
            View = view; MenuType = menuType; Menu = menu ?? new PopupMenu();
            MenuInfo = new GridCellMenuInfo(view, column);
            Customizations = view.RowCellMenuCustomizations.OfType<BarItem>().ToList().AsReadOnly();
        }

        public DataViewBase View { get; }
        public GridMenuType MenuType { get; }
        public PopupMenu Menu { get; }
        public GridCellMenuInfo MenuInfo { get; }
        public GridColumn Column => MenuInfo.Column;
        public ReadOnlyCollection<BarItem> Customizations { get; }
        public ReadOnlyCollection<BarItem> Items => Menu.Items.OfType<BarItem>().ToList().AsReadOnly();
        public ReadOnlyCollection<BarItem> DefaultMenuItems => Items;
        public object MenuClassId => GetType();
        public bool ShowCustomItems { get; set; } = true;
    }

    public class GridCellMenuInfo : DependencyObject
    {
        public GridCellMenuInfo(DataViewBase view, GridColumn column) { View = view; Column = column; }
        public DataViewBase View { get; }
        public GridColumn Column { get; }
        public int RowHandle => View?.FocusedRowHandle ?? DataControlBase.InvalidRowHandle;
    }

    public class GridPopupMenu : PopupMenu
    {
        public static readonly DependencyProperty GridMenuInfoProperty = DependencyProperty.RegisterAttached("GridMenuInfo", typeof(GridCellMenuInfo), typeof(GridPopupMenu));
        public static GridCellMenuInfo GetGridMenuInfo(DependencyObject element) => (GridCellMenuInfo)element.GetValue(GridMenuInfoProperty);
        public static void SetGridMenuInfo(DependencyObject element, GridCellMenuInfo value) => element.SetValue(GridMenuInfoProperty, value);
    }

    public class ShowingEditorEventArgs : RoutedEventArgs
    {
        public ShowingEditorEventArgs(int rowHandle, ColumnBase column) { RowHandle = rowHandle; Column = column; }
        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public bool Cancel { get; set; }
    }

    public class EditorEventArgs : RoutedEventArgs
    {
        public EditorEventArgs(int rowHandle, ColumnBase column, BaseEdit editor) { RowHandle = rowHandle; Column = column; Editor = editor; }
        public int RowHandle { get; }
        public ColumnBase Column { get; }
        public BaseEdit Editor { get; }
    }

    public class CellValueChangedEventArgs : RoutedEventArgs
    {
        public CellValueChangedEventArgs(int rowHandle, ColumnBase column, object row, object value) { RowHandle = rowHandle; Column = column as GridColumn; Row = row; Value = value; }
        public int RowHandle { get; }
        public GridColumn Column { get; }
        public object Row { get; }
        public object Value { get; }
    }

    public class ColumnHeaderClickEventArgs : RoutedEventArgs
    {
        public ColumnHeaderClickEventArgs(ColumnBase column) { Column = column; }
        public ColumnBase Column { get; }
    }

    public class FilterPopupEventArgs : RoutedEventArgs
    {
        public FilterPopupEventArgs(ColumnBase column) { Column = column; }
        public ColumnBase Column { get; }
    }

    public class RowDoubleClickEventArgs : RoutedEventArgs
    {
        public RowDoubleClickEventArgs(TableViewHitInfo hitInfo) { HitInfo = hitInfo; }
        public TableViewHitInfo HitInfo { get; }
    }

    public class GridRowValidationEventArgs : RoutedEventArgs
    {
        public GridRowValidationEventArgs(int rowHandle, object row) { RowHandle = rowHandle; Row = row; }
        public int RowHandle { get; }
        public object Row { get; }
        public bool IsValid { get; set; } = true;
    }

    public class InvalidRowExceptionEventArgs : RoutedEventArgs
    {
        public InvalidRowExceptionEventArgs(int rowHandle, string errorText) { RowHandle = rowHandle; ErrorText = errorText; }
        public int RowHandle { get; }
        public string ErrorText { get; set; }
        public ExceptionMode ExceptionMode { get; set; }
    }

    public class InitNewRowEventArgs : RoutedEventArgs { }

    public class CustomColumnSortEventArgs : EventArgs
    {
        public ColumnBase Column { get; set; }
        public object Value1 { get; set; }
        public object Value2 { get; set; }
        public int Result { get; set; }
        public bool Handled { get; set; }
    }
}
