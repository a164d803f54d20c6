using System;
using System.Windows.Forms;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Safe text steps on the chart's controls and senders.
    /// </summary>
    public static class ControlExtension
    {
        /// <summary>The sender's text ("" for none).</summary>
        public static string SafeToString(object value)
        {
            return Convert.ToString(value) ?? string.Empty;
        }

        /// <summary>Sets the combo box's text on the combo box's own thread.</summary>
        public static void SafeSetText(this ComboBox comboBox, string text)
        {
            if (comboBox.InvokeRequired)
            {
                comboBox.Invoke(new MethodInvoker(() => comboBox.Text = text));
            }
            else
            {
                comboBox.Text = text;
            }
        }
    }
}
