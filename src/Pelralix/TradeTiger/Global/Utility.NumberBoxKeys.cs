using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Global
{
    // Key helpers of XltOptAddScrip's price and lot boxes.
    public static partial class Utility
    {
        /// <summary>
        /// Lets digits, the editing keys and one decimal point through to a number box, and a digit after the point
        /// only while fewer than the given number of decimals stand there.
        /// </summary>
        public static void AllowOnlyNumbers(TextBox textBox, KeyEventArgs e, int decimals)
        {
            NumericCheck(textBox, e);
            int point = textBox.Text.IndexOf('.');
            if (!e.Handled && IsDigitKey(e.Key) && point >= 0 && textBox.CaretIndex > point && textBox.SelectionLength == 0)
            {
                e.Handled = textBox.Text.Length - point - 1 >= decimals;
            }
        }

        /// <summary>Enter in the box clicks its window's default (order) button.</summary>
        public static void ClickOnEnterToOrder(TextBox textBox, KeyEventArgs e)
        {
            if (e.Key != Key.Enter)
                return;
            Window window = Window.GetWindow(textBox);
            Button button = window == null ? null : FindDefaultButton(window);
            if (button != null)
            {
                button.RaiseEvent(new RoutedEventArgs(ButtonBase.ClickEvent));
                e.Handled = true;
            }
        }

        private static Button FindDefaultButton(DependencyObject parent)
        {
            foreach (DependencyObject child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                Button button = child as Button;
                if (button != null && button.IsDefault)
                    return button;
                button = FindDefaultButton(child);
                if (button != null)
                    return button;
            }
            return null;
        }
    }
}
