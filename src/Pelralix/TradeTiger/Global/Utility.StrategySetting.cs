using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.Global
{
    public static partial class Utility
    {
        /// <summary>A strategy's price or difference as the setting screen shows it: four decimals when given as a
        /// "Percentage" (and for currency), two as an amount.</summary>
        public static string Convert2Price(double value, string valueBy)
        {
            return value.ToString(valueBy == "Percentage" ? "0.0000" : "0.00", CultureInfo.InvariantCulture);
        }

        /// <summary>Brings the bound text boxes of an element (and of its children) up to their sources again, after code changed them.</summary>
        public static void UpdateObjBinding(DependencyObject element)
        {
            foreach (object child in LogicalTreeHelper.GetChildren(element))
            {
                TextBox box = child as TextBox;
                if (box != null && box.GetBindingExpression(TextBox.TextProperty) != null)
                    box.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
                if (child is DependencyObject)
                    UpdateObjBinding((DependencyObject)child);
            }
        }
    }
}
