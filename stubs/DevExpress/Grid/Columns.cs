// Part of a plain stand-in for DevExpress WPF 18.1: grid columns, summary items and sort infos; they hold what the code and the XAML set.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using DevExpress.Data;
using DevExpress.Utils;
using DevExpress.Xpf.Editors.Settings;

namespace DevExpress.Xpf.Grid
{
    public enum FixedStyle { None, Left, Right }

    public abstract class BaseColumn : FrameworkContentElement
    {
        public static readonly DependencyProperty HeaderProperty = DependencyProperty.Register("Header", typeof(object), typeof(BaseColumn));
        public static readonly DependencyProperty VisibleProperty = DependencyProperty.Register("Visible", typeof(bool), typeof(BaseColumn), new PropertyMetadata(true));
        public static readonly DependencyProperty VisibleIndexProperty = DependencyProperty.Register("VisibleIndex", typeof(int), typeof(BaseColumn), new PropertyMetadata(-1));
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register("Width", typeof(double), typeof(BaseColumn), new PropertyMetadata(double.NaN, (d, e) => d.SetValue(ActualWidthProperty, e.NewValue)));
        public static readonly DependencyProperty ActualWidthProperty = DependencyProperty.Register("ActualWidth", typeof(double), typeof(BaseColumn), new PropertyMetadata(double.NaN));
        public static readonly DependencyProperty FixedProperty = DependencyProperty.Register("Fixed", typeof(FixedStyle), typeof(BaseColumn));
        public static readonly DependencyProperty HeaderTemplateProperty = DependencyProperty.Register("HeaderTemplate", typeof(DataTemplate), typeof(BaseColumn));
        public static readonly DependencyProperty HeaderStyleProperty = DependencyProperty.Register("HeaderStyle", typeof(Style), typeof(BaseColumn));

        public object Header { get => GetValue(HeaderProperty); set => SetValue(HeaderProperty, value); }
        public bool Visible { get => (bool)GetValue(VisibleProperty); set => SetValue(VisibleProperty, value); }
        public int VisibleIndex { get => (int)GetValue(VisibleIndexProperty); set => SetValue(VisibleIndexProperty, value); }
        public double Width { get => (double)GetValue(WidthProperty); set => SetValue(WidthProperty, value); }
        public double ActualWidth { get => (double)GetValue(ActualWidthProperty); set => SetValue(ActualWidthProperty, value); }
        public FixedStyle Fixed { get => (FixedStyle)GetValue(FixedProperty); set => SetValue(FixedProperty, value); }
        public FixedStyle FixedStyle { get => Fixed; set => Fixed = value; }
        public DataTemplate HeaderTemplate { get => (DataTemplate)GetValue(HeaderTemplateProperty); set => SetValue(HeaderTemplateProperty, value); }
        public Style HeaderStyle { get => (Style)GetValue(HeaderStyleProperty); set => SetValue(HeaderStyleProperty, value); }
        public double MinWidth { get; set; }
        public bool ShowInColumnChooser { get; set; } = true;
        public DefaultBoolean AllowResizing { get; set; }
        public bool AllowHide { get; set; } = true;
        public DefaultBoolean AllowMoving { get; set; }
        public bool AllowPrinting { get; set; } = true;
        public EditSettingsHorizontalAlignment HorizontalHeaderContentAlignment { get; set; }
        public object HeaderCaption => Header;
    }

    public abstract class ColumnBase : BaseColumn
    {
        public static readonly DependencyProperty FieldNameProperty = DependencyProperty.Register("FieldName", typeof(string), typeof(ColumnBase));
        public static readonly DependencyProperty SortOrderProperty = DependencyProperty.Register("SortOrder", typeof(ColumnSortOrder), typeof(ColumnBase));
        public static readonly DependencyProperty SortIndexProperty = DependencyProperty.Register("SortIndex", typeof(int), typeof(ColumnBase), new PropertyMetadata(-1));
        public static readonly DependencyProperty CellStyleProperty = DependencyProperty.Register("CellStyle", typeof(Style), typeof(ColumnBase));
        public static readonly DependencyProperty CellTemplateProperty = DependencyProperty.Register("CellTemplate", typeof(DataTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty DisplayTemplateProperty = DependencyProperty.Register("DisplayTemplate", typeof(ControlTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty EditTemplateProperty = DependencyProperty.Register("EditTemplate", typeof(ControlTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty RenderTemplateProperty = DependencyProperty.Register("RenderTemplate", typeof(ControlTemplate), typeof(ColumnBase));
        public static readonly DependencyProperty EditSettingsProperty = DependencyProperty.Register("EditSettings", typeof(BaseEditSettings), typeof(ColumnBase));
        public static readonly DependencyProperty ReadOnlyProperty = DependencyProperty.Register("ReadOnly", typeof(bool), typeof(ColumnBase));

        public string FieldName { get => (string)GetValue(FieldNameProperty); set => SetValue(FieldNameProperty, value); }
        public ColumnSortOrder SortOrder { get => (ColumnSortOrder)GetValue(SortOrderProperty); set => SetValue(SortOrderProperty, value); }
        public int SortIndex { get => (int)GetValue(SortIndexProperty); set => SetValue(SortIndexProperty, value); }
        public Style CellStyle { get => (Style)GetValue(CellStyleProperty); set => SetValue(CellStyleProperty, value); }
        public DataTemplate CellTemplate { get => (DataTemplate)GetValue(CellTemplateProperty); set => SetValue(CellTemplateProperty, value); }
        public ControlTemplate DisplayTemplate { get => (ControlTemplate)GetValue(DisplayTemplateProperty); set => SetValue(DisplayTemplateProperty, value); }
        public ControlTemplate EditTemplate { get => (ControlTemplate)GetValue(EditTemplateProperty); set => SetValue(EditTemplateProperty, value); }
        public ControlTemplate RenderTemplate { get => (ControlTemplate)GetValue(RenderTemplateProperty); set => SetValue(RenderTemplateProperty, value); }
        public BaseEditSettings EditSettings { get => (BaseEditSettings)GetValue(EditSettingsProperty); set => SetValue(EditSettingsProperty, value); }
        public BaseEditSettings ActualEditSettings => EditSettings;
        public bool ReadOnly { get => (bool)GetValue(ReadOnlyProperty); set => SetValue(ReadOnlyProperty, value); }
        public DefaultBoolean AllowEditing { get; set; }
        public DefaultBoolean AllowSorting { get; set; }
        public DefaultBoolean AllowGrouping { get; set; }
        public DefaultBoolean AllowColumnFiltering { get; set; }
        public bool AllowAutoFilter { get; set; } = true;
        public bool IsFilterEnabled { get; set; } = true;
        public bool AllowHeaderContextMenu { get; set; } = true;
        public UnboundColumnType UnboundType { get; set; }
        public object AutoFilterValue { get; set; }
        public System.Type FieldType { get; set; }
        public System.Type ActualType => FieldType ?? typeof(object);
        public BindingBase Binding { get; set; }
        public GridControl GridControl { get; internal set; }
        public DataViewBase View => GridControl?.View;
        public string ColumnChooserHeaderCaption { get; set; }
        public bool ShowInCustomizationForm { get; set; } = true;
        public bool IsSmart { get; set; }
    }

    public class GridColumn : ColumnBase
    {
        public int GroupIndex { get; set; } = -1;
    }

    public class GridColumnCollection : ObservableCollection<GridColumn>
    {
        readonly GridControl owner;
        internal GridColumnCollection(GridControl owner) { this.owner = owner; }

        public GridColumn this[string fieldName] => this.FirstOrDefault(c => c.FieldName == fieldName);
        public GridColumn GetColumnByFieldName(string fieldName) => this[fieldName];

        protected override void InsertItem(int index, GridColumn item)
        {
            item.GridControl = owner;
            base.InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            this[index].GridControl = null;
            base.RemoveItem(index);
        }
    }

    public class GridSummaryItem : FrameworkContentElement
    {
        public string FieldName { get; set; }
        public SummaryItemType SummaryType { get; set; }
        public string DisplayFormat { get; set; }
        public string ShowInColumn { get; set; }
        public GridSummaryItemAlignment Alignment { get; set; }
    }

    public enum GridSummaryItemAlignment { Default, Left, Right }

    public class GridSummaryItemCollection : ObservableCollection<GridSummaryItem>
    {
        public GridSummaryItem Add(SummaryItemType summaryType, string fieldName)
        {
            var item = new GridSummaryItem { SummaryType = summaryType, FieldName = fieldName };
            Add(item);
            return item;
        }

        public GridSummaryItem FindItemByTag(object tag) => this.FirstOrDefault(i => Equals(i.Tag, tag));
    }

    public class GridSortInfo
    {
        public GridSortInfo() { }
        public GridSortInfo(string fieldName, ListSortDirection sortOrder) { FieldName = fieldName; SortOrder = sortOrder; }
        public string FieldName { get; set; }
        public ListSortDirection SortOrder { get; set; }
    }

    public class ColumnSortInfo : GridSortInfo
    {
        public ColumnSortInfo(GridColumn column, ColumnSortOrder sortOrder) : base(column?.FieldName, sortOrder == ColumnSortOrder.Descending ? ListSortDirection.Descending : ListSortDirection.Ascending) { }
    }

    public class GridSortInfoCollection : ObservableCollection<GridSortInfo>
    {
        public void AddRange(params GridSortInfo[] sortInfos) { foreach (var info in sortInfos) Add(info); }
        public void ClearAndAddRange(params GridSortInfo[] sortInfos) { Clear(); AddRange(sortInfos); }
    }
}
