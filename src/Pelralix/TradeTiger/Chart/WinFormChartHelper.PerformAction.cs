using System;
using System.Drawing;
using System.Text;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart window updates and the trend-line copy that the keyboard shortcuts of
    /// GraphContainer.PerformAction hand on to.
    /// </summary>
    public static class WinFormChartHelper
    {
        /// <summary>Redraws the chart window's pointer label.</summary>
        public static void UpdateMousePointer(GraphBaseContainer graphBase)
        {
            graphBase.tsMousePointerMain.Invalidate();
        }

        /// <summary>Redraws the chart window's graph area after a chart type change.</summary>
        public static void UpdateMDIGraphArea(GraphBaseContainer graphBase)
        {
            graphBase.Invalidate(true);
        }

        /// <summary>Drops the drawn picture of the chart, so the next paint draws it anew.</summary>
        public static void FreeGraph(GraphContainer graph)
        {
            graph.Invalidate();
        }

        /// <summary>Sets the intraday interval by its index in the chart's interval list.</summary>
        public static void SetIntervalTime(GraphContainer graph, int intervalIndex, bool isIgniteCall, GraphContainer sender)
        {
            graph.SetIntervalIndex(intervalIndex);
        }

        /// <summary>The chart's candlestick object, made for the chart when it has none.</summary>
        public static CandleStick GetCandlestick(GraphContainer graph)
        {
            return graph.oCandleStick ?? new CandleStick(graph);
        }

        /// <summary>
        /// A trend line between two bars of the chart, with the price levels and the opens and
        /// closes of its two bars as the copy of a trend line (CloneTrendline) carries them.
        /// </summary>
        public static TTTrendLineNew CreateTrendLine(string id, string drawnDate, string lastPrice, object alert, string exchange, string symbol,
            object endPrice, bool snap2Price, int startIndex, float startPrice, int endIndex, float endValue, bool isAlertSet, bool isIgniteChart,
            float bp1Value, float sd1Value, float sc2Value, string startOpen, string endOpen, string startClose, string endClose,
            StringBuilder bpOverride, StringBuilder slSetOverride, bool bull)
        {
            TTTrendLineNew trendLine = new TTTrendLineNew(startIndex, startPrice, endIndex, endValue, snap2Price, null, false, false,
                Color.Black, drawnDate, drawnDate, string.Empty, string.Empty);
            trendLine.Name = id;
            trendLine.Exchange = exchange;
            trendLine.ScripCode = symbol;
            trendLine.LastPrice = lastPrice;
            trendLine.XEndPrice = new StringBuilder(Convert.ToString(endPrice));
            trendLine.isIgniteChart = isIgniteChart;
            trendLine.Bp1value = bp1Value;
            trendLine.Sd1value = sd1Value;
            trendLine.Sc2value = sc2Value;
            trendLine.StartOpen = startOpen;
            trendLine.EndOpen = endOpen;
            trendLine.StartClose = startClose;
            trendLine.EndClose = endClose;
            trendLine.Bpoverride = bpOverride;
            trendLine.Slsetoverride = slSetOverride;
            trendLine.Bull = bull;
            return trendLine;
        }
    }
}
