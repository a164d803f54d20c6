// Part of a plain stand-in for DevExpress WPF 18.1: CheckEdit, ToggleSwitch, HyperlinkEdit and DataPager.
using System;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class CheckEdit : BaseEdit
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CheckEdit)d).EditValue = e.NewValue));
        public static readonly DependencyProperty ContentProperty = DependencyProperty.Register("Content", typeof(object), typeof(CheckEdit));

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }
        public object Content { get => GetValue(ContentProperty); set => SetValue(ContentProperty, value); }

        public event RoutedEventHandler Checked;
        public event RoutedEventHandler Unchecked;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            bool? value = newValue as bool?;
            IsChecked = value;
            base.OnEditValueChanged(oldValue, newValue);
            if (value == true) Checked?.Invoke(this, new RoutedEventArgs());
            else if (value == false) Unchecked?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class ToggleSwitch : CheckEdit { }

    public delegate void HyperlinkEditRequestNavigationEventHandler(object sender, HyperlinkEditRequestNavigationEventArgs e);

    public class HyperlinkEditRequestNavigationEventArgs : RoutedEventArgs
    {
        public HyperlinkEditRequestNavigationEventArgs(string navigationUrl) { NavigationUrl = navigationUrl; }
        public string NavigationUrl { get; }
    }

    public class HyperlinkEdit : TextEdit
    {
        public event HyperlinkEditRequestNavigationEventHandler RequestNavigation;
    }

    public class DataPager : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty PageIndexProperty = DependencyProperty.Register("PageIndex", typeof(int), typeof(DataPager), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(int), typeof(DataPager), new PropertyMetadata(10));
        public int PageIndex { get => (int)GetValue(PageIndexProperty); set => SetValue(PageIndexProperty, value); }
        public int PageSize { get => (int)GetValue(PageSizeProperty); set => SetValue(PageSizeProperty, value); }
    }
}
