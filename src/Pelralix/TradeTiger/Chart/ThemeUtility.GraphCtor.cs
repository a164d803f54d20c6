using System.Drawing;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The colours of the active theme for the chart's WinForms dialogs.
    /// </summary>
    public static class ThemeUtility
    {
        /// <summary>
        /// The panel colour of the active theme: the chart's back colour (ChartSettings.BackColor) when one is set,
        /// else the system's control colour.
        /// </summary>
        public static Color GetActiveThemePanelColor()
        {
            return ChartSettings.BackColor.IsEmpty ? SystemColors.Control : ChartSettings.BackColor;
        }
    }
}
