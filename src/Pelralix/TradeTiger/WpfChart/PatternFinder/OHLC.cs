using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    /// <summary>
    /// Reads the values of a bar that the pattern checks compare.
    /// </summary>
    public static class OHLC
    {
        public static float Open(GraphDataItem item) { return item.OPrice; }
        public static float High(GraphDataItem item) { return item.HPrice; }
        public static float Low(GraphDataItem item) { return item.LPrice; }
        public static float Close(GraphDataItem item) { return item.CPrice; }
        public static int Date(GraphDataItem item) { return item.Date; }
        /// <summary>
        /// No data counts as no bars.
        /// </summary>
        public static int Count(List<GraphDataItem> data) { return data == null ? 0 : data.Count; }
    }
}
