// Part of a plain stand-in for DevExpress WPF 18.1: the look-up editors' base, ComboBoxEdit and its items; selection, edit value and text follow one another.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace DevExpress.Xpf.Editors
{
    public delegate void ClosePopupEventHandler(object sender, ClosePopupEventArgs e);
    public delegate void CustomDisplayTextEventHandler(object sender, CustomDisplayTextEventArgs e);

    public class ClosePopupEventArgs : RoutedEventArgs { }

    public class CustomDisplayTextEventArgs : RoutedEventArgs
    {
        public CustomDisplayTextEventArgs(object value, string displayText) { Value = value; DisplayText = displayText; }
        public object Value { get; }
        public string DisplayText { get; set; }
    }

    public class ProcessNewValueEventArgs : RoutedEventArgs { }

    public class BaseEditStyleSettings : DependencyObject { }
    public class CheckedComboBoxStyleSettings : BaseEditStyleSettings { }

    public class ComboBoxEditItem : ContentControl
    {
        public object Value { get; set; }
        public bool IsSelected { get; set; }
    }

    public class LookUpEditBase : TextEdit
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(LookUpEditBase),
            new PropertyMetadata(null, (d, e) => ((LookUpEditBase)d).SelectByValue(((LookUpEditBase)d).EditValue)));
        public static readonly DependencyProperty SelectedItemProperty = DependencyProperty.Register("SelectedItem", typeof(object), typeof(LookUpEditBase),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((LookUpEditBase)d).OnSelectedItemChanged(e.NewValue)));
        public static readonly DependencyProperty SelectedIndexProperty = DependencyProperty.Register("SelectedIndex", typeof(int), typeof(LookUpEditBase),
            new FrameworkPropertyMetadata(-1, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((LookUpEditBase)d).OnSelectedIndexChanged((int)e.NewValue)));
        public static readonly DependencyProperty DisplayMemberProperty = DependencyProperty.Register("DisplayMember", typeof(string), typeof(LookUpEditBase));
        public static readonly DependencyProperty ValueMemberProperty = DependencyProperty.Register("ValueMember", typeof(string), typeof(LookUpEditBase));
        public static readonly DependencyProperty IsTextEditableProperty = DependencyProperty.Register("IsTextEditable", typeof(bool), typeof(LookUpEditBase), new PropertyMetadata(true));
        bool selecting;

        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public object SelectedItem { get => GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public string DisplayMember { get => (string)GetValue(DisplayMemberProperty); set => SetValue(DisplayMemberProperty, value); }
        public string ValueMember { get => (string)GetValue(ValueMemberProperty); set => SetValue(ValueMemberProperty, value); }
        public bool IsTextEditable { get => (bool)GetValue(IsTextEditableProperty); set => SetValue(IsTextEditableProperty, value); }
        public ObservableCollection<object> Items { get; } = new ObservableCollection<object>();
        public bool IsPopupOpen { get; private set; }

        public event RoutedEventHandler SelectedIndexChanged;
        public event RoutedEventHandler PopupOpened;
        public event ClosePopupEventHandler PopupClosed;
        public event CustomDisplayTextEventHandler CustomDisplayText;

        protected IList<object> List => ItemsSource is IEnumerable source ? source.Cast<object>().ToList() : (IList<object>)Items;

        public int GetIndexByKeyValue(object keyValue) => List.Select(ValueOf).ToList().IndexOf(keyValue);

        public void ClosePopup() => IsPopupOpen = false;

        protected object ValueOf(object item) => item is ComboBoxEditItem editItem ? editItem.Value ?? editItem.Content : Member(item, ValueMember);
        static object Member(object item, string member) => item == null || string.IsNullOrEmpty(member) ? item : item.GetType().GetProperty(member)?.GetValue(item, null);

        void OnSelectedIndexChanged(int index)
        {
            var list = List;
            SelectedItem = index >= 0 && index < list.Count ? list[index] : null;
            SelectedIndexChanged?.Invoke(this, new RoutedEventArgs());
        }

        void OnSelectedItemChanged(object item)
        {
            if (selecting) return;
            selecting = true;
            try
            {
                SelectedIndex = item == null ? -1 : List.IndexOf(item);
                EditValue = ValueOf(item);
            }
            finally { selecting = false; }
        }

        protected string DisplayText(object item, object value)
        {
            string text = item is ComboBoxEditItem editItem ? Convert.ToString(editItem.Content) : Convert.ToString(item == null ? value : Member(item, DisplayMember));
            if (CustomDisplayText == null) return text;
            var args = new CustomDisplayTextEventArgs(value, text);
            CustomDisplayText(this, args);
            return args.DisplayText;
        }

        protected override string EditValueToText(object value) => DisplayText(SelectedItem, value);

        void SelectByValue(object value)
        {
            selecting = true;
            try { var list = List; var item = list.FirstOrDefault(i => Equals(ValueOf(i), value)); SelectedItem = item; SelectedIndex = item == null ? -1 : list.IndexOf(item); }
            finally { selecting = false; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!selecting) SelectByValue(newValue);
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    public class ComboBoxEdit : LookUpEditBase
    {
        public static readonly DependencyProperty StyleSettingsProperty = DependencyProperty.Register("StyleSettings", typeof(BaseEditStyleSettings), typeof(ComboBoxEdit));

        public ComboBoxEdit()
        {
            SelectedItems.CollectionChanged += (sender, e) =>
            {
                if (StyleSettings is CheckedComboBoxStyleSettings) ShowText(string.Join(SeparatorString, SelectedItems.Select(item => DisplayText(item, ValueOf(item)))));
            };
        }

        public BaseEditStyleSettings StyleSettings { get => (BaseEditStyleSettings)GetValue(StyleSettingsProperty); set => SetValue(StyleSettingsProperty, value); }
        public ObservableCollection<object> SelectedItems { get; } = new ObservableCollection<object>();
        public string SeparatorString { get; set; } = ", ";

        public void SelectAllItems() { SelectedItems.Clear(); foreach (var item in List) SelectedItems.Add(item); }
        public void DeselectAll() { SelectedItems.Clear(); SelectedItem = null; }
    }
}
