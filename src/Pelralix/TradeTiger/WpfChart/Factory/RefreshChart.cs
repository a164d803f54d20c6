using System.Linq;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.WpfChart.Factory
{
    /// <summary>
    /// Moves a chart's end-point value label to the chart's current end point.
    /// </summary>
    public static class RefreshChart
    {
        /// <summary>
        /// drawLocation is the bottom of the chart in the margin's coordinates. The end-point
        /// label is the left label with a background (the axis labels have none).
        /// </summary>
        public static void RefreshCanvasDisplayWithNewOrientation(double drawLocation, ICharts chart)
        {
            TextBlock endLabel = chart.lstLeftLabels.LastOrDefault(label => label.Background != null);
            if (endLabel == null)
            {
                return;
            }
            endLabel.Text = chart.endPointContent;
            Canvas.SetTop(endLabel, drawLocation - chart.areaMax + chart.endPointLocation.Y - endLabel.Height / 2);
        }
    }
}
