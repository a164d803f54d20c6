// Part of a plain stand-in for DevExpress WPF 18.1: the grid control; it holds its items, columns, selection, filter and layout, and reads cells by reflection over the row objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Automation.Peers;
using System.Windows.Markup;
using System.Xml.Linq;
using DevExpress.Data;
using DevExpress.Data.Filtering;

namespace DevExpress.Xpf.Grid
{
    public enum MultiSelectMode { None, Row, MultipleRow, Cell }

    public enum AutoGenerateColumnsMode { None, AddNew, KeepOld, RemoveOld }

    public abstract class DataControlBase : Control
    {
        internal const int InvalidRowHandle = int.MinValue;
        public const int NewItemRowHandle = -2147483647;
        public const int AutoFilterRowHandle = -2147483646;

        public static bool AllowInfiniteGridSize { get; set; }

        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnItemsSourceChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty CurrentItemProperty = DependencyProperty.Register("CurrentItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DataControlBase)d).OnCurrentItemChanged(e.OldValue, e.NewValue)));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(DataControlBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(IList), typeof(DataControlBase));
        public static readonly DependencyProperty SelectionModeProperty = DependencyProperty.Register("SelectionMode", typeof(MultiSelectMode), typeof(DataControlBase));
        public static readonly DependencyProperty FilterStringProperty = DependencyProperty.Register("FilterString", typeof(string), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnFilterStringChanged()));
        public static readonly DependencyProperty FilterCriteriaProperty = DependencyProperty.Register("FilterCriteria", typeof(CriteriaOperator), typeof(DataControlBase),
            new PropertyMetadata(null, (d, e) => ((DataControlBase)d).OnFilterCriteriaChanged()));
        public static readonly DependencyProperty AutoGenerateColumnsProperty = DependencyProperty.Register("AutoGenerateColumns", typeof(AutoGenerateColumnsMode), typeof(DataControlBase));
        public static readonly DependencyProperty ShowBorderProperty = DependencyProperty.Register("ShowBorder", typeof(bool), typeof(DataControlBase), new PropertyMetadata(true));

        protected DataControlBase() { SelectedItems = new ObservableCollection<object>(); }

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object DataSource { get => ItemsSource; set => ItemsSource = value; }
        public object CurrentItem { get => GetValue(CurrentItemProperty); set => SetValue(CurrentItemProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public IList SelectedItems { get => (IList)GetValue(SelectedItemsProperty); set => SetValue(SelectedItemsProperty, value); }
        public MultiSelectMode SelectionMode { get => (MultiSelectMode)GetValue(SelectionModeProperty); set => SetValue(SelectionModeProperty, value); }
        public string FilterString { get => (string)GetValue(FilterStringProperty); set => SetValue(FilterStringProperty, value); }
        public CriteriaOperator FilterCriteria { get => (CriteriaOperator)GetValue(FilterCriteriaProperty); set => SetValue(FilterCriteriaProperty, value); }
        public AutoGenerateColumnsMode AutoGenerateColumns { get => (AutoGenerateColumnsMode)GetValue(AutoGenerateColumnsProperty); set => SetValue(AutoGenerateColumnsProperty, value); }
        public bool ShowBorder { get => (bool)GetValue(ShowBorderProperty); set => SetValue(ShowBorderProperty, value); }
        public bool AutoPopulateColumns { get; set; }
        public bool EnableSmartColumnsGeneration { get; set; }
        public bool IsFilterEnabled { get; set; } = true;
        public DetailDescriptorBase DetailDescriptor { get; set; }

        public event ItemsSourceChangedEventHandler ItemsSourceChanged;
        public event RoutedEventHandler FilterChanged;
        public event GridSelectionChangedEventHandler SelectionChanged;

        internal IList Rows
        {
            get
            {
                switch (ItemsSource)
                {
                    case IList list: return list;
                    case IListSource source: return source.GetList();
                    case IEnumerable items: return items.Cast<object>().ToList();
                    default: return new object[0];
                }
            }
        }

        public int VisibleRowCount => Rows.Count;
        public int DataRowCount => Rows.Count;

        public bool IsValidRowHandle(int rowHandle) => rowHandle >= 0 && rowHandle < Rows.Count;
        public int GetRowHandleByListIndex(int listIndex) => IsValidRowHandle(listIndex) ? listIndex : InvalidRowHandle;
        public int GetListIndexByRowHandle(int rowHandle) => IsValidRowHandle(rowHandle) ? rowHandle : -1;
        public int GetRowHandleByVisibleIndex(int visibleIndex) => GetRowHandleByListIndex(visibleIndex);
        public int GetRowVisibleIndexByHandle(int rowHandle) => GetListIndexByRowHandle(rowHandle);
        public object GetRow(int rowHandle) => IsValidRowHandle(rowHandle) ? Rows[rowHandle] : null;
        internal int FindRow(object row) => Rows.IndexOf(row);

        public object GetCellValue(int rowHandle, string fieldName) => ReadCell(this, GetRow(rowHandle), rowHandle, fieldName);
        public object GetCellValue(int rowHandle, ColumnBase column) => column == null ? null : GetCellValue(rowHandle, column.FieldName);
        public object GetRowCellValue(int rowHandle, string fieldName) => GetCellValue(rowHandle, fieldName);
        public object GetFocusedRowCellValue(string fieldName) => GetCellValue(FocusedRowHandle, fieldName);
        public object GetFocusedRowCellValue(ColumnBase column) => GetCellValue(FocusedRowHandle, column);
        public object GetFocusedRow() => GetRow(FocusedRowHandle);
        public void SetCellValue(int rowHandle, string fieldName, object value) => WriteCell(GetRow(rowHandle), fieldName, value);
        public void SetCellValue(int rowHandle, ColumnBase column, object value) => SetCellValue(rowHandle, column.FieldName, value);

        public int FindRowByValue(string fieldName, object value)
        {
            for (int i = 0; i < Rows.Count; i++) if (Equals(Convert.ToString(GetCellValue(i, fieldName)), Convert.ToString(value))) return i;
            return InvalidRowHandle;
        }

        internal int FocusedRowHandle => View?.FocusedRowHandle ?? (Rows.IndexOf(CurrentItem) is int i && i >= 0 ? i : InvalidRowHandle);

        public int[] GetSelectedRowHandles()
        {
            var rows = Rows;
            var handles = SelectedItems.Cast<object>().Select(r => rows.IndexOf(r)).Where(i => i >= 0).ToArray();
            return handles.Length == 0 && IsValidRowHandle(FocusedRowHandle) ? new[] { FocusedRowHandle } : handles;
        }

        public void SelectItem(int rowHandle) { var row = GetRow(rowHandle); if (row != null && !SelectedItems.Contains(row)) { SelectedItems.Add(row); RaiseSelectionChanged(); } }
        public void UnselectItem(int rowHandle) { var row = GetRow(rowHandle); if (row != null && SelectedItems.Contains(row)) { SelectedItems.Remove(row); RaiseSelectionChanged(); } }
        public void SelectRow(int rowHandle) => SelectItem(rowHandle);
        public void UnselectRow(int rowHandle) => UnselectItem(rowHandle);
        public void UnselectAll() { if (SelectedItems.Count == 0) return; SelectedItems.Clear(); RaiseSelectionChanged(); }

        public void RefreshData() { (ItemsSource as ICollectionView)?.Refresh(); }
        public void RefreshRow(int rowHandle) { }
        public void BeginDataUpdate() { }
        public void EndDataUpdate() { }

        DataViewBase view;
        public DataViewBase View
        {
            get => view;
            set
            {
                if (view != null) { view.DataControl = null; RemoveLogicalChild(view); }
                view = value;
                if (view != null) { view.DataControl = this; AddLogicalChild(view); view.SyncFocusedRow(Rows.IndexOf(CurrentItem)); }
            }
        }

        protected virtual void OnItemsSourceChanged(object oldValue, object newValue)
        {
            SelectedItems.Clear();
            CurrentItem = VisibleRowCount > 0 ? Rows[0] : null;
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(newValue));
        }

        protected virtual void OnCurrentItemChanged(object oldValue, object newValue)
        {
            View?.SyncFocusedRow(Rows.IndexOf(newValue));
        }

        void RaiseSelectionChanged()
        {
            SelectionChanged?.Invoke(this, new GridSelectionChangedEventArgs());
            (View as TableView)?.RaiseSelectionChanged();
        }

        bool syncingFilter;
        void OnFilterStringChanged()
        {
            if (syncingFilter) return;
            syncingFilter = true; FilterCriteria = CriteriaOperator.Parse(FilterString); syncingFilter = false;
            FilterChanged?.Invoke(this, new RoutedEventArgs());
        }

        void OnFilterCriteriaChanged()
        {
            if (syncingFilter) return;
            syncingFilter = true; FilterString = FilterCriteria?.ToString(); syncingFilter = false;
            FilterChanged?.Invoke(this, new RoutedEventArgs());
        }

        internal static object ReadCell(DataControlBase grid, object row, int rowHandle, string fieldName)
        {
            var column = (grid as GridControl)?.Columns[fieldName];
            if (column != null && column.UnboundType != UnboundColumnType.Bound && grid is GridControl gridControl)
                return gridControl.RaiseUnboundColumnData(column, rowHandle, true, null);
            if (row == null || string.IsNullOrEmpty(fieldName)) return null;
            if (row is DataRowView drv) return drv.Row.Table.Columns.Contains(fieldName) ? drv[fieldName] : null;
            if (row is DataRow dr) return dr.Table.Columns.Contains(fieldName) ? dr[fieldName] : null;
            if (row is IDictionary dictionary) return dictionary[fieldName];
            object value = row;
            foreach (var name in fieldName.Split('.'))
            {
                var property = value?.GetType().GetProperty(name, BindingFlags.Public | BindingFlags.Instance);
                value = property != null ? property.GetValue(value, null) : value?.GetType().GetField(name)?.GetValue(value);
            }
            return value;
        }

        internal static void WriteCell(object row, string fieldName, object value)
        {
            if (row == null || string.IsNullOrEmpty(fieldName)) return;
            if (row is DataRowView drv) { drv[fieldName] = value ?? DBNull.Value; return; }
            if (row is DataRow dr) { dr[fieldName] = value ?? DBNull.Value; return; }
            if (row is IDictionary dictionary) { dictionary[fieldName] = value; return; }
            var property = row.GetType().GetProperty(fieldName);
            if (property == null || !property.CanWrite) return;
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            property.SetValue(row, value == null || type.IsInstanceOfType(value) ? value : Convert.ChangeType(value, type), null);
        }

        public static DataControlBase GetOriginationElement(DependencyObject element) => element as DataControlBase;
    }

    [ContentProperty("Columns")]
    public class GridControl : DataControlBase
    {
        protected AutomationPeer automationPeer;

        public GridControl()
        {
            Columns = new GridColumnCollection(this);
            TotalSummary = new GridSummaryItemCollection();
            GroupSummary = new GridSummaryItemCollection();
            SortInfo = new GridSortInfoCollection();
            Bands = new ObservableCollection<GridControlBand>();
        }

        public GridColumnCollection Columns { get; }
        public GridSummaryItemCollection TotalSummary { get; }
        public GridSummaryItemCollection GroupSummary { get; }
        public GridSortInfoCollection SortInfo { get; }
        public ObservableCollection<GridControlBand> Bands { get; }
        public GridColumn CurrentColumn { get; set; }
        public BaseGridController DataController { get; } = new BaseGridController();

        public event RoutedEventHandler ColumnsPopulated;
        public event RoutedEventHandler AutoGeneratedColumns;
        public event GridColumnDataEventHandler CustomUnboundColumnData;
        public event RowEventHandler MasterRowExpanded;
        public event RowEventHandler MasterRowCollapsed;
        public event RoutedEventHandler StartSorting;
        public event RoutedEventHandler EndSorting;
        public event CustomSummaryEventHandler CustomSummary;

        protected override void OnItemsSourceChanged(object oldValue, object newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            var mode = AutoGenerateColumns;
            if (newValue != null && (AutoPopulateColumns || mode == AutoGenerateColumnsMode.AddNew || mode == AutoGenerateColumnsMode.RemoveOld || mode == AutoGenerateColumnsMode.KeepOld && Columns.Count == 0)) PopulateColumns();
        }

        public void PopulateColumns()
        {
            if (AutoGenerateColumns == AutoGenerateColumnsMode.RemoveOld) Columns.Clear();
            foreach (var name in FieldNames())
                if (Columns[name] == null) Columns.Add(new GridColumn { FieldName = name, Header = name });
            ColumnsPopulated?.Invoke(this, new RoutedEventArgs());
            AutoGeneratedColumns?.Invoke(this, new RoutedEventArgs());
        }

        IEnumerable<string> FieldNames()
        {
            if (Rows is ITypedList typed) return typed.GetItemProperties(null).Cast<PropertyDescriptor>().Select(p => p.Name);
            var first = Rows.Cast<object>().FirstOrDefault();
            if (first is DataRowView drv) return drv.Row.Table.Columns.Cast<DataColumn>().Select(c => c.ColumnName);
            return first == null ? Enumerable.Empty<string>() : TypeDescriptor.GetProperties(first).Cast<PropertyDescriptor>().Select(p => p.Name);
        }

        internal object RaiseUnboundColumnData(GridColumn column, int rowHandle, bool isGetData, object value)
        {
            var args = new GridColumnDataEventArgs(column, GetListIndexByRowHandle(rowHandle), isGetData, value);
            CustomUnboundColumnData?.Invoke(this, args);
            return args.Value;
        }

        internal object RaiseCustomSummary(object item, CustomSummaryProcess process)
        {
            var args = new CustomSummaryEventArgs(item, process);
            CustomSummary?.Invoke(this, args);
            return args.TotalValue;
        }

        public void UpdateTotalSummary() { foreach (var item in TotalSummary.Where(i => i.SummaryType == SummaryItemType.Custom)) RaiseCustomSummary(item, CustomSummaryProcess.Finalize); }

        readonly HashSet<int> expandedMasterRows = new HashSet<int>();
        public bool IsMasterRowExpanded(int rowHandle, DetailDescriptorBase descriptor = null) => expandedMasterRows.Contains(rowHandle);
        public void ExpandMasterRow(int rowHandle, DetailDescriptorBase descriptor = null) { if (expandedMasterRows.Add(rowHandle)) MasterRowExpanded?.Invoke(this, new RowEventArgs(rowHandle, GetRow(rowHandle))); }
        public void CollapseMasterRow(int rowHandle, DetailDescriptorBase descriptor = null) { if (expandedMasterRows.Remove(rowHandle)) MasterRowCollapsed?.Invoke(this, new RowEventArgs(rowHandle, GetRow(rowHandle))); }
        public void ExpandMasterDetailHierarchy(int rowHandle, bool expand) { if (expand) ExpandMasterRow(rowHandle); else CollapseMasterRow(rowHandle); }

        readonly HashSet<int> collapsedGroupRows = new HashSet<int>();
        public bool IsGroupRowExpanded(int rowHandle, bool? recursive = null) => !collapsedGroupRows.Contains(rowHandle);
        public void ExpandGroupRow(int rowHandle, bool? recursive = null) => collapsedGroupRows.Remove(rowHandle);
        public void CollapseGroupRow(int rowHandle, bool? recursive = null) => collapsedGroupRows.Add(rowHandle);
        public void ExpandAllGroups() => collapsedGroupRows.Clear();
        public int GetTopLevelGroupCount()
        {
            var column = Columns.Where(c => c.GroupIndex >= 0).OrderBy(c => c.GroupIndex).FirstOrDefault();
            return column == null ? 0 : Enumerable.Range(0, VisibleRowCount).Select(i => GetCellValue(i, column.FieldName)).Distinct().Count();
        }

        public void SortBy(GridColumn column, ColumnSortOrder sortOrder)
        {
            StartSorting?.Invoke(this, new RoutedEventArgs());
            if (column != null) column.SortOrder = sortOrder;
            if (column != null && sortOrder == ColumnSortOrder.None) SortInfo.Where(i => i.FieldName == column.FieldName).ToList().ForEach(i => SortInfo.Remove(i));
            else if (column != null) SortInfo.ClearAndAddRange(new GridSortInfo(column.FieldName, sortOrder == ColumnSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending));
            EndSorting?.Invoke(this, new RoutedEventArgs());
        }
        public void SortBy(string fieldName, ColumnSortOrder sortOrder) => SortBy(Columns[fieldName], sortOrder);

        public void ClearSorting()
        {
            StartSorting?.Invoke(this, new RoutedEventArgs());
            SortInfo.Clear();
            foreach (var column in Columns) column.SortOrder = ColumnSortOrder.None;
            EndSorting?.Invoke(this, new RoutedEventArgs());
        }

        public void GroupBy(string fieldName, ListSortDirection direction = ListSortDirection.Ascending) { var column = Columns[fieldName]; if (column != null) column.GroupIndex = Columns.Max(c => c.GroupIndex) + 1; }
        public void UngroupBy(string fieldName) { var column = Columns[fieldName]; if (column != null) column.GroupIndex = -1; }
        public void ClearColumnFilter(string fieldName) { }
        public void ClearColumnFilter(GridColumn column) { }
        public void MergeColumnFilters(CriteriaOperator filterCriteria) { FilterCriteria = FilterCriteria == null ? filterCriteria : new GroupOperator { Operands = { FilterCriteria, filterCriteria } }; }

        public void BestFitColumns() { }
        public void ShowColumnChooser() { }

        public void SaveLayoutToStream(Stream stream) { var bytes = Encoding.UTF8.GetBytes(LayoutXml().ToString()); stream.Write(bytes, 0, bytes.Length); }
        public void SaveLayoutToXml(string path) => LayoutXml().Save(path);
        public void RestoreLayoutFromStream(Stream stream) => ApplyLayout(XElement.Load(stream));
        public void RestoreLayoutFromXml(string path) => ApplyLayout(XElement.Load(path));

        XElement LayoutXml() =>
            new XElement("Layout", new XAttribute("FilterString", FilterString ?? ""),
                Columns.Select(c => new XElement("Column", new XAttribute("FieldName", c.FieldName ?? ""), new XAttribute("Visible", c.Visible),
                    new XAttribute("VisibleIndex", c.VisibleIndex), new XAttribute("Width", c.Width), new XAttribute("SortOrder", c.SortOrder))));

        void ApplyLayout(XElement layout)
        {
            foreach (var element in layout.Elements("Column"))
            {
                var column = Columns[(string)element.Attribute("FieldName")];
                if (column == null) continue;
                column.Visible = (bool)element.Attribute("Visible");
                column.VisibleIndex = (int)element.Attribute("VisibleIndex");
                column.Width = (double)element.Attribute("Width");
                column.SortOrder = (ColumnSortOrder)Enum.Parse(typeof(ColumnSortOrder), (string)element.Attribute("SortOrder"));
            }
            var filter = (string)layout.Attribute("FilterString");
            FilterString = string.IsNullOrEmpty(filter) ? null : filter;
        }
    }

    [ContentProperty("Columns")]
    public class GridControlBand : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(GridControlBand));
        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public ObservableCollection<GridColumn> Columns { get; } = new ObservableCollection<GridColumn>();
    }

    public abstract class DetailDescriptorBase : FrameworkContentElement { }

    [ContentProperty("DataControl")]
    public class DataControlDetailDescriptor : DetailDescriptorBase
    {
        public DataControlBase DataControl { get; set; }
        public BindingBase ItemsSourceBinding { get; set; }
        public string ItemsSourcePath { get; set; }
    }

    public class ContentDetailDescriptor : DetailDescriptorBase
    {
        public static readonly DependencyProperty ContentTemplateProperty = DependencyProperty.Register("ContentTemplate", typeof(DataTemplate), typeof(ContentDetailDescriptor));
        public DataTemplate ContentTemplate { get => (DataTemplate)GetValue(ContentTemplateProperty); set => SetValue(ContentTemplateProperty, value); }
    }
}
