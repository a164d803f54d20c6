using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.Chat
{
    /// <summary>Key filters for the order and message entry boxes.</summary>
    public static class Validator
    {
        /// <summary>
        /// Lets a price box take digits, one decimal point and the editing and moving keys; any
        /// other key is swallowed.
        /// </summary>
        public static void PriceValidator(TextBox textBox, KeyEventArgs e)
        {
            Key key = e.Key;
            bool digit = (key >= Key.D0 && key <= Key.D9 && Keyboard.Modifiers != ModifierKeys.Shift) || (key >= Key.NumPad0 && key <= Key.NumPad9);
            bool point = (key == Key.OemPeriod || key == Key.Decimal) && !textBox.Text.Contains(".");
            bool editing = key == Key.Back || key == Key.Delete || key == Key.Tab || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End;
            e.Handled = !(digit || point || editing);
        }
    }
}
