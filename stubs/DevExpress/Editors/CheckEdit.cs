// Part of a plain stand-in for DevExpress WPF 18.1: CheckEdit, ToggleSwitch, HyperlinkEdit and DataPager.
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public class CheckEdit : BaseEdit
    {
        public static readonly DependencyProperty IsCheckedProperty = DependencyProperty.Register("IsChecked", typeof(bool?), typeof(CheckEdit),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((CheckEdit)d).EditValue = e.NewValue));

        public bool? IsChecked { get => (bool?)GetValue(IsCheckedProperty); set => SetValue(IsCheckedProperty, value); }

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

    public class HyperlinkEditRequestNavigationEventArgs : RoutedEventArgs { }

    public class HyperlinkEdit : TextEdit { }

    public class DataPager : System.Windows.Controls.Control
    {
        public static readonly DependencyProperty PageIndexProperty = DependencyProperty.Register("PageIndex", typeof(int), typeof(DataPager), new FrameworkPropertyMetadata(0, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));
        public static readonly DependencyProperty PageSizeProperty = DependencyProperty.Register("PageSize", typeof(int), typeof(DataPager), new PropertyMetadata(10));
        public int PageIndex { get => (int)GetValue(PageIndexProperty); set => SetValue(PageIndexProperty, value); }
        public int PageSize { get => (int)GetValue(PageSizeProperty); set => SetValue(PageSizeProperty, value); }
    }
}
