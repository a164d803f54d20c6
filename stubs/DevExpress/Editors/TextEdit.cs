// Part of a plain stand-in for DevExpress WPF 18.1: the text editors (TextEdit, SpinEdit, DateEdit); the text follows the edit value and back.
using System;
using System.Globalization;
using System.Windows;

namespace DevExpress.Xpf.Editors
{
    public enum MaskType { None, Numeric, DateTime }

    public class TextEdit : BaseEdit
    {
        public static readonly DependencyProperty TextProperty = DependencyProperty.Register("Text", typeof(string), typeof(TextEdit),
            new FrameworkPropertyMetadata("", FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((TextEdit)d).OnTextChanged((string)e.NewValue)));
        bool syncing;

        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public CultureInfo MaskCulture { get; set; }
        public string Mask { get; set; }
        public int SelectionStart { get; set; }
        public int SelectionLength { get; set; }

        public void Clear() => EditValue = null;
        public void SelectAll() { SelectionStart = 0; SelectionLength = (Text ?? "").Length; }

        void OnTextChanged(string text)
        {
            if (syncing) return;
            syncing = true;
            try { EditValue = TextToEditValue(text); } finally { syncing = false; }
        }

        protected virtual object TextToEditValue(string text) => text;
        protected virtual string EditValueToText(object value) => Convert.ToString(value, CultureInfo.CurrentCulture);

        protected void ShowText(string text)
        {
            syncing = true;
            try { Text = text; } finally { syncing = false; }
        }

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (!syncing) ShowText(EditValueToText(newValue));
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    public class SpinEdit : TextEdit
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register("Value", typeof(decimal), typeof(SpinEdit),
            new FrameworkPropertyMetadata(0m, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => { if (!((SpinEdit)d).valueFromEditValue) ((SpinEdit)d).EditValue = e.NewValue; }));
        bool valueFromEditValue;

        public decimal Value { get => (decimal)GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public decimal? MinValue { get; set; }
        public decimal? MaxValue { get; set; }
        public decimal Increment { get; set; } = 1m;

        protected override object TextToEditValue(string text) => decimal.TryParse(text, NumberStyles.Any, CultureInfo.CurrentCulture, out var d) ? d : (object)text;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            valueFromEditValue = true;
            try { Value = newValue == null || newValue is string s && s.Length == 0 ? 0m : Convert.ToDecimal(newValue, CultureInfo.CurrentCulture); }
            catch (FormatException) { }
            finally { valueFromEditValue = false; }
            base.OnEditValueChanged(oldValue, newValue);
        }
    }

    public class DateEdit : TextEdit
    {
        public static readonly DependencyProperty DateTimeProperty = DependencyProperty.Register("DateTime", typeof(DateTime), typeof(DateEdit),
            new FrameworkPropertyMetadata(DateTime.MinValue, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((DateEdit)d).EditValue = e.NewValue));

        public DateTime DateTime { get => (DateTime)GetValue(DateTimeProperty); set => SetValue(DateTimeProperty, value); }
        public DateTime? MinValue { get; set; }
        public DateTime? MaxValue { get; set; }
        public CultureInfo MaskCulture { get; set; }

        protected override object TextToEditValue(string text) => DateTime.TryParse(text, MaskCulture ?? CultureInfo.CurrentCulture, DateTimeStyles.None, out var d) ? d : (object)text;

        protected override void OnEditValueChanged(object oldValue, object newValue)
        {
            if (newValue is DateTime d) DateTime = d;
            base.OnEditValueChanged(oldValue, newValue);
        }
    }
}
