using System.Globalization;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.OptionCalculator
{
    /// <summary>
    /// Key filtering and focus of the calculator's number boxes.
    /// </summary>
    internal static class AppFormat
    {
        /// <summary>
        /// Lets a key through only where the box stays a number from min to max: digits, one decimal
        /// point and the editing keys; any other key is marked handled.
        /// </summary>
        internal static void NumericOnly(string text, int caretIndex, int selectionLength, KeyEventArgs e, double min, double max)
        {
            Filter(text, caretIndex, selectionLength, e, min, max, true);
        }

        /// <summary>
        /// As NumericOnly, for whole numbers (days).
        /// </summary>
        internal static void NumericOnlyDT(string text, int caretIndex, KeyEventArgs e, double min, double max)
        {
            Filter(text, caretIndex, 0, e, min, max, false);
        }

        internal static void SetFocusForTextbox(TextBox textBox)
        {
            textBox.SelectAll();
        }

        private static void Filter(string text, int caretIndex, int selectionLength, KeyEventArgs e, double min, double max, bool allowDecimal)
        {
            Key key = e.Key;
            if (key == Key.Back || key == Key.Delete || key == Key.Tab || key == Key.Enter || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End)
                return;
            string typed = null;
            if (key >= Key.D0 && key <= Key.D9 && Keyboard.Modifiers == ModifierKeys.None)
                typed = (key - Key.D0).ToString();
            else if (key >= Key.NumPad0 && key <= Key.NumPad9)
                typed = (key - Key.NumPad0).ToString();
            else if (allowDecimal && (key == Key.OemPeriod || key == Key.Decimal))
                typed = ".";
            string current = text ?? string.Empty;
            int start = System.Math.Min(caretIndex, current.Length);
            string result = typed == null ? null : current.Remove(start, System.Math.Min(selectionLength, current.Length - start)).Insert(start, typed);
            double value;
            e.Handled = result == null || result.IndexOf('.') != result.LastIndexOf('.')
                || (double.TryParse(result, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && (value < min || value > max));
        }
    }
}
