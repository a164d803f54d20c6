using System.Windows.Controls;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The panel's place in the chart: the row it is drawn in, its caption panel, the indicator
    /// it shows and its chart type, as ChartContainer reads and moves them when rows are
    /// rearranged.
    /// </summary>
    public partial class cCanvasInfo
    {
        /// <summary>
        /// The chart row of the panel; DicCaptionStackPanel holds each row's captions under it.
        /// </summary>
        public int CanvasRowIndex { get; set; }

        /// <summary>
        /// The panel's caption, moved between the rows' caption panels with the panel.
        /// </summary>
        public StackPanel CLabelStackPanel { get; set; }

        /// <summary>
        /// The key of the indicator drawn on the panel (its DicStudies and DicICharts key).
        /// </summary>
        public string ConnectedIndicator { get; set; }

        /// <summary>
        /// The chart type the panel is drawn with (a study panel is drawn as a line graph).
        /// </summary>
        public WPFChartConstants.ChartTypes ChartType { get; set; }
    }
}
