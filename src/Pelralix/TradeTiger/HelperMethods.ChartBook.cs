using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger
{
    /// <summary>The captions of the chart book's navigation bar (ChartBook.SetChartBookTtle).</summary>
    internal static partial class HelperMethods
    {
        /// <summary>The chart's scrip name, or its scrip code when it has no name.</summary>
        internal static string GetSecondOrTokenName(GraphContainer graph)
        {
            return string.IsNullOrEmpty(graph.GraphKey.ScripName) ? graph.GraphKey.ScripCode : graph.GraphKey.ScripName;
        }

        /// <summary>The name of the chart book the chart window shows.</summary>
        internal static string GetCBTitle(GraphBaseContainer graphBase)
        {
            return graphBase.ChartBookName;
        }
    }
}
