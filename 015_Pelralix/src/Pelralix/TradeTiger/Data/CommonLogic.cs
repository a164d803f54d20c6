using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// The sort and the cached series ChartBuffer reads (written from its callers: no file holds
    /// CommonLogic). No cache of feed bars stands in any file, so the cache of an update is the
    /// bars it brings.
    /// </summary>
    internal class CommonLogic
    {
        public static readonly CommonLogic Reference = new CommonLogic();

        /// <summary>Oldest first: by date, then (not for daily bars) by time of day.</summary>
        public static void SortData(Constants.GraphDataType dataType, List<GraphDataItem> data)
        {
            data.Sort((a, b) => a.Date != b.Date || dataType == Constants.GraphDataType.Daily ? a.Date.CompareTo(b.Date) : a.TimeInSec.CompareTo(b.TimeInSec));
        }

        public static List<GraphDataItem> GetCachedFtickFeedWithOHLC(GraphKey key, GraphData gd) { return new List<GraphDataItem>(gd.Data); }

        public List<GraphDataItem> GetCachedHistoryDataForIntraday(GraphKey key, GraphData gd) { return new List<GraphDataItem>(gd.Data); }
    }
}
