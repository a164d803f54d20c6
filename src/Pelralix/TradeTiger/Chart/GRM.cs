using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Reads a chart's graph information for mnuGraph_SaveTemplate_Click (only the member it calls).
    /// </summary>
    internal static class GRM
    {
        /// <summary>The kind of data the chart shows; the template is saved under it (Intraday or EOD folder).</summary>
        public static Constants.GraphDataType GetGraphType(ChartGraphInfo info)
        {
            return info.DataType;
        }
    }
}
