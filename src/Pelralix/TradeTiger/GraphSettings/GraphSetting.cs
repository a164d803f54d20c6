using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.GraphSettings
{
    /// <summary>
    /// Helpers the chart settings window's value boxes call (ChartSettingsNew's Daily ATR first and second
    /// values).
    /// </summary>
    public static class GraphSetting
    {
        /// <summary>
        /// Arrow-key stepping of a value box: Up adds and Down takes away one unit of the last of the given
        /// decimal places (0.01 for two, 0.0001 for four, as the callers pass for other and currency charts),
        /// and the value is written back with that many decimals. Other keys, and a box whose text is no
        /// number, are left as they are.
        /// </summary>
        public static void UpdateValueByArrowKeys(TextBox textBox, KeyEventArgs e, int decimals)
        {
            if (e.Key != Key.Up && e.Key != Key.Down)
            {
                return;
            }
            decimal value;
            if (!decimal.TryParse(textBox.Text, out value))
            {
                return;
            }
            decimal step = new decimal(1, 0, 0, false, (byte)decimals);
            value = e.Key == Key.Up ? value + step : value - step;
            textBox.Text = value.ToString("F" + decimals);
            textBox.CaretIndex = textBox.Text.Length;
            e.Handled = true;
        }
    }
}
