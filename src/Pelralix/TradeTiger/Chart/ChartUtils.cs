using System.Collections.Generic;

namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Helpers the drawing tools share.
    /// </summary>
    internal static class ChartUtils
    {
        /// <summary>
        /// True when the tool's replication intervals already hold the given interval.
        /// </summary>
        internal static bool ToolIntervalsContainsCurrentInterval(List<string> intervals, string interval)
        {
            return intervals != null && intervals.Contains(interval);
        }
    }
}
