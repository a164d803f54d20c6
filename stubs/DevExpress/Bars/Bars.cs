// Part of a plain stand-in for DevExpress WPF 18.1: bar items, the popup menu and BarManager's context-menu property; they hold what the code sets.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;

namespace DevExpress.Xpf.Bars
{
    public delegate void ItemClickEventHandler(object sender, ItemClickEventArgs e);

    public class ItemClickEventArgs : RoutedEventArgs
    {
        public ItemClickEventArgs(BarItem item) { Item = item; }
        public BarItem Item { get; }
    }

    public interface IBarManagerControllerAction { }

    public class BarItemLinkSeparator : FrameworkContentElement, IBarManagerControllerAction { }

    public class BarItem : FrameworkContentElement, IBarManagerControllerAction
    {
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(BarItem));
        public static readonly DependencyProperty IsVisibleProperty = DependencyProperty.Register("IsVisible", typeof(bool), typeof(BarItem), new PropertyMetadata(true));

        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }
        public bool IsVisible { get => (bool)GetValue(IsVisibleProperty); set => SetValue(IsVisibleProperty, value); }
        public bool Visible { get => IsVisible; set => IsVisible = value; }
        public string Caption { get => Convert.ToString(Content); set => Content = value; }
        public string MenuCaption { get => Caption; set => Caption = value; }
        public string Id { get; set; }
        public ImageSource Glyph { get; set; }
        public KeyGesture KeyGesture { get; set; }
        public object CommandParameter { get; set; }

        public event ItemClickEventHandler ItemClick;

        public override string ToString() => Caption;
    }

    public class BarButtonItem : BarItem { }

    public class BarItemLink
    {
        internal BarItemLink(BarItem item) { Item = item; }
        public BarItem Item { get; }
        public bool Visible { get => Item.IsVisible; set => Item.IsVisible = value; }
        public override string ToString() => Item.ToString();
    }

    [ContentProperty("Items")]
    public class PopupMenu : FrameworkContentElement
    {
        public ObservableCollection<BarItem> Items { get; } = new ObservableCollection<BarItem>();
        public IList<BarItemLink> ItemLinks => Items.Select(item => new BarItemLink(item)).ToList();
    }

    public static class BarManager
    {
        public static readonly DependencyProperty DXContextMenuProperty = DependencyProperty.RegisterAttached("DXContextMenu", typeof(PopupMenu), typeof(BarManager));
        public static PopupMenu GetDXContextMenu(UIElement element) => (PopupMenu)element.GetValue(DXContextMenuProperty);
        public static void SetDXContextMenu(UIElement element, PopupMenu value) => element.SetValue(DXContextMenuProperty, value);
    }
}
