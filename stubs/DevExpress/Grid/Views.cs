// Part of a plain stand-in for DevExpress WPF 18.1: the grid views; they hold the focused row, the options the code sets and the menu customizations, and raise the events the code's own calls cause.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using DevExpress.Utils;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Editors;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Grid
{
    public enum ShowFilterPanelMode { Default, ShowAlways, Never }
    public enum NewItemRowPosition { None, Top }

    public abstract class DataViewBase : Control, IPrintableControl
    {
        public static bool DisableOptimizedModeVerification { get; set; }

        public static readonly DependencyProperty IsFocusedRowProperty = DependencyProperty.RegisterAttached("IsFocusedRow", typeof(bool), typeof(DataViewBase));

        public static readonly DependencyProperty FocusedRowHandleProperty = DependencyProperty.Register("FocusedRowHandle", typeof(int), typeof(DataViewBase),
            new FrameworkPropertyMetadata(DataControlBase.InvalidRowHandle, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataViewBase)d).OnFocusedRowHandleChanged((int)e.OldValue, (int)e.NewValue)));
        public static readonly DependencyProperty AllowEditingProperty = DependencyProperty.Register("AllowEditing", typeof(bool), typeof(DataViewBase), new PropertyMetadata(true));
        public static readonly DependencyProperty ShowTotalSummaryProperty = DependencyProperty.Register("ShowTotalSummary", typeof(bool), typeof(DataViewBase));

        public DataControlBase DataControl { get; internal set; }
        public GridControl Grid => DataControl as GridControl;
        public int FocusedRowHandle { get => (int)GetValue(FocusedRowHandleProperty); set => SetValue(FocusedRowHandleProperty, value); }
        public object FocusedRow { get => DataControl?.GetRow(FocusedRowHandle); set => FocusedRowHandle = DataControl?.FindRow(value) ?? DataControlBase.InvalidRowHandle; }
        GridColumn focusedColumn;
        public GridColumn FocusedColumn
        {
            get => focusedColumn;
            set { if (focusedColumn == value) return; focusedColumn = value; FocusedColumnChanged?.Invoke(this, new FocusedColumnChangedEventArgs()); }
        }
        public bool AllowEditing { get => (bool)GetValue(AllowEditingProperty); set => SetValue(AllowEditingProperty, value); }
        public bool ShowTotalSummary { get => (bool)GetValue(ShowTotalSummaryProperty); set => SetValue(ShowTotalSummaryProperty, value); }
        public bool ShowFixedTotalSummary { get; set; }
        public bool ShowColumnHeaders { get; set; } = true;
        public bool AllowSorting { get; set; } = true;
        public bool AllowColumnFiltering { get; set; } = true;
        public bool AllowMoving { get; set; } = true;
        public DefaultBoolean AllowFilterEditor { get; set; }
        public bool IsColumnMenuEnabled { get; set; } = true;
        public ShowFilterPanelMode ShowFilterPanelMode { get; set; }
        public bool AllowConditionalFormattingMenu { get; set; }
        public bool AllowPerPixelScrolling { get; set; }
        public bool IsFocusedView => IsKeyboardFocusWithin;
        public bool IsRootView => true;
        public object FocusedRowData => FocusedRow;
        public BaseEdit ActiveEditor { get; internal set; }
        public bool IsEditing => ActiveEditor != null;
        public ObservableCollection<IBarManagerControllerAction> RowCellMenuCustomizations { get; } = new ObservableCollection<IBarManagerControllerAction>();
        public ObservableCollection<IBarManagerControllerAction> CellMenuCustomizations => RowCellMenuCustomizations;

        public event FocusedRowChangedEventHandler FocusedRowChanged;
        public event FocusedColumnChangedEventHandler FocusedColumnChanged;
        public event GridMenuEventHandler ShowGridMenu;
        public event ShowingEditorEventHandler ShowingEditor;
        public event EditorEventHandler ShownEditor;
        public event CellValueChangedEventHandler CellValueChanged;
        public event ColumnHeaderClickEventHandler ColumnHeaderClick;
        public event FilterPopupEventHandler ShowFilterPopup;

        protected virtual void OnFocusedRowHandleChanged(int oldHandle, int newHandle)
        {
            var grid = DataControl;
            if (grid == null) return;
            object oldRow = grid.GetRow(oldHandle), newRow = grid.GetRow(newHandle);
            if (!Equals(grid.CurrentItem, newRow)) grid.CurrentItem = newRow;
            FocusedRowChanged?.Invoke(this, new FocusedRowChangedEventArgs(this, oldRow, newRow));
        }

        internal void SyncFocusedRow(int rowHandle) { if (FocusedRowHandle != rowHandle) FocusedRowHandle = rowHandle < 0 ? DataControlBase.InvalidRowHandle : rowHandle; }

        public void MoveFocusedRow(int rowHandle) => FocusedRowHandle = rowHandle;
        public void MoveNextRow() { if (DataControl != null && FocusedRowHandle + 1 < DataControl.VisibleRowCount) FocusedRowHandle++; }
        public void MovePrevRow() { if (FocusedRowHandle > 0) FocusedRowHandle--; }
        public void MoveFirstRow() { if (DataControl?.VisibleRowCount > 0) FocusedRowHandle = 0; }
        public void MoveNextPage() { if (DataControl?.VisibleRowCount > 0) FocusedRowHandle = DataControl.VisibleRowCount - 1; }
        public void ScrollIntoView(int rowHandle) { }
        public void ScrollIntoView(object row) { }

        public void ShowEditor()
        {
            var args = new ShowingEditorEventArgs(FocusedRowHandle, FocusedColumn);
            ShowingEditor?.Invoke(this, args);
            if (args.Cancel || !AllowEditing) return;
            ActiveEditor = new TextEdit { EditValue = DataControl?.GetCellValue(FocusedRowHandle, FocusedColumn) };
            ShownEditor?.Invoke(this, new EditorEventArgs(FocusedRowHandle, FocusedColumn, ActiveEditor));
        }

        public void PostEditor()
        {
            if (ActiveEditor == null || DataControl == null || FocusedColumn == null) return;
            var args = new CellValueChangedEventArgs(FocusedRowHandle, FocusedColumn, DataControl.GetRow(FocusedRowHandle), ActiveEditor.EditValue);
            DataControl.SetCellValue(FocusedRowHandle, FocusedColumn, ActiveEditor.EditValue);
            CellValueChanged?.Invoke(this, args);
        }

        public void CloseEditor() { PostEditor(); ActiveEditor = null; }
        public bool CommitEditing() { CloseEditor(); return true; }
        public void CancelRowEdit() => ActiveEditor = null;

        public void ExportToXls(string filePath) { }
        public void ExportToXls(string filePath, XlsExportOptions options) { }
        public void ExportToXlsx(string filePath) { }
        public void ExportToXlsx(string filePath, XlsxExportOptionsEx options) { }
        public void ExportToCsv(string filePath) => ExportText(filePath, ",");
        public void ExportToCsv(string filePath, CsvExportOptions options) => ExportText(filePath, options.Separator);
        public void ExportToHtml(string filePath, HtmlExportOptions options) { }
        public void ExportToText(string filePath, TextExportOptions options) => ExportText(filePath, options.Separator);

        void ExportText(string filePath, string separator)
        {
            var columns = Grid?.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList() ?? new System.Collections.Generic.List<GridColumn>();
            var lines = new[] { string.Join(separator, columns.Select(c => Convert.ToString(c.Header ?? c.FieldName))) }
                .Concat(Enumerable.Range(0, DataControl?.VisibleRowCount ?? 0).Select(i => string.Join(separator, columns.Select(c => Convert.ToString(DataControl.GetCellValue(i, c))))));
            System.IO.File.WriteAllLines(filePath, lines);
        }
        public void ExportToPdf(string filePath) { }
        public void ShowPrintPreview(FrameworkElement owner) { }
        public void Print() { }
    }

    public abstract class GridDataViewBase : DataViewBase
    {
        public IList SelectedRows => DataControl?.SelectedItems;
        public int[] SelectedRowHandles => DataControl?.GetSelectedRowHandles() ?? new int[0];
        public int[] GetSelectedRowHandles() => DataControl?.GetSelectedRowHandles() ?? new int[0];
        public void SelectRow(int rowHandle) => DataControl?.SelectItem(rowHandle);
        public void UnselectRow(int rowHandle) => DataControl?.UnselectItem(rowHandle);
        public void ClearSelection() => DataControl?.UnselectAll();
        public object GetRow(int rowHandle) => DataControl?.GetRow(rowHandle);
        public object GetFocusedRow() => FocusedRow;
        public object GetFocusedRowCellValue(string fieldName) => DataControl?.GetCellValue(FocusedRowHandle, fieldName);
        public object GetCellValue(int rowHandle, string fieldName) => DataControl?.GetCellValue(rowHandle, fieldName);
        public int VisibleRowCount => DataControl?.VisibleRowCount ?? 0;
        public int DataRowCount => DataControl?.DataRowCount ?? 0;
        public GridColumnCollection Columns => Grid?.Columns;
        public GridSummaryItemCollection TotalSummary => Grid?.TotalSummary;
        public void RefreshData() => DataControl?.RefreshData();
        public void Refresh(int rowHandle) { }
        public void UpdateTotalSummary() => Grid?.UpdateTotalSummary();
        public void ClearSorting() => Grid?.ClearSorting();
        public void ClearSorting(int columnIndex) => ClearSorting();

        public void DeleteRow(int rowHandle)
        {
            var row = DataControl?.GetRow(rowHandle);
            if (row == null) return;
            if (row is System.Data.DataRowView drv) drv.Delete(); else (DataControl.ItemsSource as IList)?.Remove(row);
        }
    }

    public abstract class GridViewBase : GridDataViewBase
    {
        public static readonly DependencyProperty VisibleColumnsProperty = DependencyProperty.Register("VisibleColumns", typeof(IList), typeof(GridViewBase));
        public static readonly DependencyProperty ShowGroupPanelProperty = DependencyProperty.Register("ShowGroupPanel", typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));
        public static readonly DependencyProperty AllowGroupingProperty = DependencyProperty.Register("AllowGrouping", typeof(bool), typeof(GridViewBase), new PropertyMetadata(true));

        public IList VisibleColumns => Grid?.Columns.Where(c => c.Visible).OrderBy(c => c.VisibleIndex).ToList();
        public bool ShowGroupPanel { get => (bool)GetValue(ShowGroupPanelProperty); set => SetValue(ShowGroupPanelProperty, value); }
        public bool AllowGrouping { get => (bool)GetValue(AllowGroupingProperty); set => SetValue(AllowGroupingProperty, value); }
        public bool AutoExpandGroups { get; set; }
        public bool FreezeGrouping { get; set; }
        public void UnGroup() { foreach (var column in Grid?.Columns ?? Enumerable.Empty<GridColumn>()) column.GroupIndex = -1; }
        public void UnGroup(bool keepGroupSummary) => UnGroup();
        public void ClearRemovedProperties() { }
    }

    public class TableView : GridViewBase
    {
        public static readonly DependencyProperty RowStyleProperty = DependencyProperty.Register("RowStyle", typeof(Style), typeof(TableView));
        public static readonly DependencyProperty AutoWidthProperty = DependencyProperty.Register("AutoWidth", typeof(bool), typeof(TableView));
        public static readonly DependencyProperty ColumnHeaderTemplateProperty = DependencyProperty.Register("ColumnHeaderTemplate", typeof(DataTemplate), typeof(TableView));

        public Style RowStyle { get => (Style)GetValue(RowStyleProperty); set => SetValue(RowStyleProperty, value); }
        public bool AutoWidth { get => (bool)GetValue(AutoWidthProperty); set => SetValue(AutoWidthProperty, value); }
        public DataTemplate ColumnHeaderTemplate { get => (DataTemplate)GetValue(ColumnHeaderTemplateProperty); set => SetValue(ColumnHeaderTemplateProperty, value); }
        public bool ShowIndicator { get; set; } = true;
        public bool ShowHorizontalLines { get; set; } = true;
        public bool ShowAutoFilterRow { get; set; }
        public NewItemRowPosition NewItemRowPosition { get; set; }
        public bool ShowFixedRowsOnTop { get; set; }
        public bool ShowCheckBoxSelectorColumn { get; set; }
        public bool AllowBestFit { get; set; } = true;
        public BestFitMode BestFitMode { get; set; }
        public bool AllowResizing { get; set; } = true;
        public bool AllowDragDrop { get; set; }
        public bool PrintAutoWidth { get; set; } = true;
        public double RowMinHeight { get; set; }
        public double ActualRowHeight => RowMinHeight;
        public int TopRowIndex { get; set; }
        public int FocusedRowIndex { get => FocusedRowHandle; set => FocusedRowHandle = value; }
        public bool ShowRowHeaders { get; set; } = true;
        public bool ShowGridLines { get; set; } = true;
        public bool IsCancelSearchPanelButtonClickFired { get; private set; }
        public FrameworkElement DataPresenter => null;
        public FrameworkElement ScrollContentPresenter => null;
        public FrameworkElement ScrollElement => null;
        public FrameworkElement ScrollInfo => null;
        public FrameworkElement Panel => null;
        public FrameworkElement GridScrollContentPresenter => null;
        public ScrollBarVisibility HorizontalScrollbarVisibility { get; set; } = ScrollBarVisibility.Auto;

        public event RowDoubleClickEventHandler RowDoubleClick;
        public event GridRowValidationEventHandler ValidateRow;
        public event InvalidRowExceptionEventHandler InvalidRowException;
        public event GridSelectionChangedEventHandler SelectionChanged;

        public TableViewHitInfo CalcHitInfo(DependencyObject d) => new TableViewHitInfo(this, d);

        public int GetRowHandleByMouseEventArgs(MouseEventArgs e) => CalcHitInfo(e.OriginalSource as DependencyObject).RowHandle;
        public ColumnBase GetColumnByMouseEventArgs(MouseEventArgs e) => CalcHitInfo(e.OriginalSource as DependencyObject).Column;
        public int GetRowHandleByTreeElement(DependencyObject d) => CalcHitInfo(d).RowHandle;
        public FrameworkElement GetRowElementByMouseEventArgs(MouseEventArgs e) => null;
        public FrameworkElement GetRowElementByTreeElement(DependencyObject d) => null;
        public FrameworkElement GetRowElementByMouseEventArgs(DependencyObject d) => CalcHitInfo(d).InRow ? d as FrameworkElement : null;
        public void MakeRowVisible(int rowHandle) { if (rowHandle >= 0) TopRowIndex = rowHandle; }
        public void BestFitColumns() { }
        public void ShowColumnChooser() { }

        internal void RaiseSelectionChanged() => SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
    }

    public class CardView : GridViewBase { }

    public class TableViewHitInfo
    {
        internal TableViewHitInfo(TableView view, DependencyObject d)
        {
            for (var e = d; e != null && e != view; e = e is Visual || e is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(e) : LogicalTreeHelper.GetParent(e))
            {
                if (e is FrameworkElement fe && fe.DataContext != null && view.DataControl != null)
                {
                    int handle = view.DataControl.FindRow(fe.DataContext);
                    if (handle >= 0) { RowHandle = handle; break; }
                }
            }
        }

        public int RowHandle { get; } = DataControlBase.InvalidRowHandle;
        public GridColumn Column { get; }
        public bool InRow => RowHandle != DataControlBase.InvalidRowHandle;
        public bool InRowCell => InRow && Column != null;
        public bool InColumnHeader => false;
        public bool InColumn => InColumnHeader;
        public bool InColumnPanel => false;
        public Visibility Visibility => InColumnHeader ? Visibility.Visible : Visibility.Collapsed;
    }

    public class RowControl : ContentControl { }

    public class GridRowContent : ContentControl { }

    public class GridColumnHeader : ContentControl { }

    public class CellEditor : ContentControl { }

    public class EditGridCellData
    {
        public object Row { get; set; }
    }

    /// <summary>A row as its cells' bindings see it: the row's handle and the view that shows it.</summary>
    public class RowData : DependencyObject
    {
        public RowHandle RowHandle { get; set; }
        public DataViewBase View { get; set; }
    }

    public class RowHandle
    {
        public RowHandle(int value) { Value = value; }
        public int Value { get; }
    }
}
