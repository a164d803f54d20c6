using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Helpers of the settings controls: key filtering of number boxes and colour of a swatch.
    /// </summary>
    public static class ControlExtensions
    {
        /// <summary>
        /// Lets through digits, editing and moving keys and, where decimals are allowed, one decimal
        /// point; any other key is marked handled so it does not reach the box.
        /// </summary>
        public static bool IsNumericKey(this TextBox textBox, KeyEventArgs e, bool allowDecimal)
        {
            Key key = e.Key;
            bool isDigit = (key >= Key.D0 && key <= Key.D9 && Keyboard.Modifiers == ModifierKeys.None) || (key >= Key.NumPad0 && key <= Key.NumPad9);
            bool isEditing = key == Key.Back || key == Key.Delete || key == Key.Tab || key == Key.Enter || key == Key.Left || key == Key.Right || key == Key.Home || key == Key.End;
            bool isPoint = allowDecimal && (key == Key.OemPeriod || key == Key.Decimal) && !textBox.Text.Contains(".");
            bool accepted = isDigit || isEditing || isPoint;
            e.Handled = !accepted;
            return accepted;
        }

        /// <summary>
        /// The colour of a solid brush (with its alpha); any other brush gives an empty colour.
        /// </summary>
        public static System.Drawing.Color GetFromBackground(this Brush brush)
        {
            SolidColorBrush solid = brush as SolidColorBrush;
            return solid == null ? System.Drawing.Color.Empty : System.Drawing.Color.FromArgb(solid.Color.A, solid.Color.R, solid.Color.G, solid.Color.B);
        }
    }
}
