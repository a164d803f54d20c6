using System;
using System.Drawing;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// What the chart's template save (mnuGraph_SaveTemplate_Click) stores on a graph object beyond its constructor:
    /// the VWAP's calculation and the bar's OHLC colours, and reads back the graph a compare chart hangs on and whether the object is drawn on
    /// the price chart.
    /// </summary>
    public partial class GraphObject
    {
        /// <summary>How a VWAP graph is calculated (the price input of the VWAP study).</summary>
        public string CalculationType { get; set; }

        /// <summary>Sets how a VWAP graph is calculated.</summary>
        public void SetTclculationType(string calculationType) { CalculationType = calculationType; }

        /// <summary>The colour of a bar's high.</summary>
        public Color HighColor { get; set; }

        /// <summary>The colour of a bar's close.</summary>
        public Color CloseColor { get; set; }

        /// <summary>The colour of a bar's open.</summary>
        public Color OpenColor { get; set; }

        /// <summary>The colour of a bar's low.</summary>
        public Color LowColor { get; set; }

        /// <summary>The graph a compare chart is drawn on (its host graph).</summary>
        public string GetCallingObjNameOfCompareChart => HostGraphName;

        /// <summary>True when the object is drawn on the price chart, not in a panel of its own.</summary>
        public bool GetChartTypObjectHeight => !IsSelfGraph;
    }
}
