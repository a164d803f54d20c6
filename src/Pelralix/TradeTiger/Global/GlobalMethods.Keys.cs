using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The client list's key, theme and focus helpers (ClientList.xaml.cs): a digit key, a function key handed
    /// on to the program's function-key handler, the program's theme, and focus.
    /// </summary>
    public static partial class GlobalMethods
    {
        public static bool IsNumeric(KeyEventArgs e)
        {
            return (e.Key >= Key.D0 && e.Key <= Key.D9) || (e.Key >= Key.NumPad0 && e.Key <= Key.NumPad9);
        }

        public static bool IsBroadCastEnabled(GeneralEvents events, object sender, System.Windows.Forms.Keys key)
        {
            return events.ExecuteFunctionKeys(sender, key);
        }

        public static void ApplyTheme(FrameworkElement element, object clients)
        {
            element.Resources.MergedDictionaries.Clear();
            element.Resources.MergedDictionaries.Add(Themes.ResourceDictionary);
        }

        public static bool GetFocus(Control control) { return control.Focus(); }
    }

    /// <summary>
    /// Type-ahead in a client box: the keys typed gather in the box's PressedKey (cleared by its callers on
    /// focus loss and mouse-down) and the first item whose text starts with them is selected.
    /// </summary>
    public static class ComboBoxHandler
    {
        public static void KeyHandler(XComboBox box, KeyEventArgs e, bool markHandled)
        {
            string text = new KeyConverter().ConvertToInvariantString(e.Key);
            if (string.IsNullOrEmpty(text) || text.Length != 1)
                return;
            box.PressedKey = (box.PressedKey ?? string.Empty) + text;
            object match = box.Items.Cast<object>().FirstOrDefault(item => Convert.ToString(item).StartsWith(box.PressedKey, StringComparison.OrdinalIgnoreCase));
            if (match != null)
            {
                box.SelectedItem = match;
                e.Handled = markHandled;
            }
        }
    }
}
