using System;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.WpfChart.Tools
{
    /// <summary>
    /// Operations shared by the WPF chart tools.
    /// </summary>
    public static class WPFChartGlobalOperation
    {
        /// <summary>
        /// Every minute of a day as "HH:mm", the choices of a tool's time in a property grid.
        /// </summary>
        public static ObservableCollection<string> GetMinuteList()
        {
            ObservableCollection<string> minutes = new ObservableCollection<string>();
            for (int minute = 0; minute < 24 * 60; minute++)
            {
                minutes.Add(TimeSpan.FromMinutes(minute).ToString(@"hh\:mm"));
            }
            return minutes;
        }
    }
}
