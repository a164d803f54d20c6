// Part of a plain stand-in for DevExpress WPF 18.1: the edit settings that grid columns carry; they only hold what the code sets.
using System.Windows;

namespace DevExpress.Xpf.Editors.Settings
{
    public enum EditSettingsHorizontalAlignment { Default, Left, Right, Center }

    public class BaseEditSettings : DependencyObject
    {
        public EditSettingsHorizontalAlignment HorizontalContentAlignment { get; set; }
        public string DisplayFormat { get; set; }
    }

    public class TextEditSettings : BaseEditSettings
    {
        public MaskType MaskType { get; set; }
        public string Mask { get; set; }
        public bool MaskUseAsDisplayFormat { get; set; }
        public bool AllowExpandTextBox { get; set; }
        public bool IsFloatValue { get; set; }
        public bool ShowNullTextForEmptyValue { get; set; }
    }

    public class ComboBoxEditSettings : TextEditSettings
    {
        public static readonly DependencyProperty ItemsSourceProperty = DependencyProperty.Register("ItemsSource", typeof(object), typeof(ComboBoxEditSettings));
        public object ItemsSource { get => GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DisplayMember { get; set; }
        public string ValueMember { get; set; }
        public bool IsTextEditable { get; set; } = true;
    }
}
