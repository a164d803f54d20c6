using System.Windows;
using System.Windows.Shapes;

namespace Pelralix.TradeTiger.WpfChart.Factory
{
    public static class WPFHelper
    {
        /// <summary>
        /// Appends the points, in order, to the polyline.
        /// </summary>
        public static void AddPoints(Polyline polyline, params Point[] points)
        {
            foreach (Point point in points)
            {
                polyline.Points.Add(point);
            }
        }
    }
}
