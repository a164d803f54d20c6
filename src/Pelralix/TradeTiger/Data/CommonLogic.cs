using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// The sort and the cached series ChartBuffer reads. Nothing keeps a cache of feed bars, so the
    /// cache of a daily update is the
    /// bars it brings; an intraday update is gathered into bars of the key's periodicity.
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

        /// <summary>
        /// The key's bars from the bars of an update (oldest first): those of one span of the key's
        /// periodicity (in minutes, counted from midnight) make one bar, stamped a second before the
        /// span's end as ChartBuffer stamps the bars it adds; its open is the first bar's, high and
        /// low the extremes, close the last bar's, quantity and turnover the sums. A periodicity that
        /// is not a number of minutes above one keeps the bars as they are.
        /// </summary>
        public List<GraphDataItem> GetCachedHistoryDataForIntraday(GraphKey key, GraphData gd)
        {
            int minutes;
            if (!int.TryParse(key.Periodicity, out minutes) || minutes <= 1)
            {
                return new List<GraphDataItem>(gd.Data);
            }
            int span = minutes * 60;
            List<GraphDataItem> bars = new List<GraphDataItem>();
            GraphDataItem bar = null;
            foreach (GraphDataItem item in gd.Data)
            {
                int end = (item.TimeInSec / span + 1) * span;
                if (bar == null || bar.Date != item.Date || bar.TimeInSec != end - 1)
                {
                    bar = new GraphDataItem(item);
                    bar.TimeInSec = end - 1;
                    bars.Add(bar);
                    continue;
                }
                bar.HPrice = System.Math.Max(bar.HPrice, item.HPrice);
                bar.LPrice = System.Math.Min(bar.LPrice, item.LPrice);
                bar.CPrice = item.CPrice;
                bar.Quantity += item.Quantity;
                bar.TrdValue += item.TrdValue;
            }
            return bars;
        }
    }
}
