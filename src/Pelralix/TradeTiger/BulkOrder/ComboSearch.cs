using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Search-as-you-type in a combo box's items (the composer's customer list).
    /// </summary>
    internal static class ComboSearch
    {
        /// <summary>
        /// On a letter or digit key, selects the first item whose text starts with the combo's
        /// text and that key, ignoring case; with openDropDown the list is opened as well. Other
        /// keys are left to the combo box.
        /// </summary>
        internal static void ComboBoxKeyDown(ComboBox comboBox, KeyEventArgs e, bool openDropDown)
        {
            string typed = new KeyConverter().ConvertToInvariantString(e.Key);
            if (string.IsNullOrEmpty(typed) || typed.Length != 1 || !char.IsLetterOrDigit(typed[0]))
            {
                return;
            }
            string prefix = (comboBox.Text ?? string.Empty) + typed;
            object match = comboBox.Items.Cast<object>().FirstOrDefault(i => System.Convert.ToString(i).StartsWith(prefix, System.StringComparison.OrdinalIgnoreCase));
            if (match != null)
            {
                comboBox.SelectedItem = match;
                comboBox.IsDropDownOpen = openDropDown;
            }
        }
    }
}
