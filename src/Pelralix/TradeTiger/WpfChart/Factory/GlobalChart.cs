using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.WpfChart.Factory
{
    /// <summary>
    /// Drawing state the charts share across calls: the last point drawn and the pen it was drawn
    /// with, so a new tick continues the line, and the colours of rising and falling segments.
    /// </summary>
    public static class GlobalChart
    {
        public static Point Lastpoint1;
        public static Pen LastColor;
        public static Visibility ValueLabelVisibility = Visibility.Visible;
        public static Brush cbreakupcolor = Brushes.Green;
        public static Brush cbreakDownColor = Brushes.Red;
        public static bool isLineChart;
    }
}
