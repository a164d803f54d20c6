using System;
using System.Drawing;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Members the panes' painting (GraphDesigner.PlotGraph, DrawNiftyGraph, DrawSensexGraph) reads from its chart:
    /// the width of a bar's slot, the border below the price pane, the compared key, and
    /// the colouring steps that PlotGraph runs over the TZI candles and the high/low markers.
    /// </summary>
    public partial class GraphContainer
    {
        /// <summary>The width of one bar's slot: the chart's width shared by the shown bars (StartRecord up to GraphPoints).</summary>
        public double GetLinesWidth()
        {
            return (double)this.Width / Math.Max(1, this.graphData.GraphPoints - this.graphData.StartRecord);
        }

        /// <summary>The y where the panes of their own begin: the bottom of the price pane (PRICEBAR_1).</summary>
        public int GetSelfYPos()
        {
            GraphDesigner pane;
            return this.graphInstContainer.TryGetValue("PRICEBAR_1", out pane) ? pane.RecClientArea.Bottom : 0;
        }

        /// <summary>The key of the scrip the chart compares with (its DataType is the compared data).</summary>
        public GraphKey GetComparisionType()
        {
            return this.PRGraphKey;
        }

        /// <summary>The TZI candles take their colours: each TZI candle pane's study results over its candles.</summary>
        public void drawTZICandle(Graphics g)
        {
            this.DrawStudyResults(g, WinFormChartConstant.GraphType.TZICandle);
        }

        /// <summary>The TZI+ candles take their colours: each TZI+ pane's study results over its candles.</summary>
        public void drawTZIPlus(Graphics g)
        {
            this.DrawStudyResults(g, WinFormChartConstant.GraphType.TZIPlus);
        }

        /// <summary>The support and resistance semafors of the high/low marker: its study's results over its pane.</summary>
        public void drawSupportResistenceSemafor(Graphics g)
        {
            this.DrawStudyResults(g, WinFormChartConstant.GraphType.HLMarker);
        }

        /// <summary>Each visible pane of the type draws its study's results (GraphDesigner.DrawSuperTrendGraph's line painter).</summary>
        private void DrawStudyResults(Graphics g, WinFormChartConstant.GraphType type)
        {
            foreach (GraphDesigner pane in this.graphInstContainer.Values.Where(p => p.IsVisible && p.GraphType == type).ToList())
            {
                pane.DrawSuperTrendGraph(g, this.graphData);
            }
        }
    }
}
