using System.Collections.Generic;
using System.Globalization;
using FeedStructures;
using Pelralix.TradeTiger.Global;
using Constants = Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// A chart key's bars, as ChartBuffer reads them (apart from the stores of stored bars,
    /// GraphDataStore/GraphDataAgent).
    /// Each key's series is held once; a key not seen yet gets an empty series.
    /// </summary>
    internal class ChartDataHolder
    {
        public static readonly ChartDataHolder Reference = new ChartDataHolder();

        private readonly Dictionary<string, GraphData> held = new Dictionary<string, GraphData>();

        public GraphData GetGraphData(GraphKey key)
        {
            lock (held)
            {
                GraphData data;
                if (!held.TryGetValue(key.ToString(), out data))
                    held[key.ToString()] = data = new GraphData();
                return data;
            }
        }

        /// <summary>
        /// The bars of a chart data reply of the feed link (its text split at '|'): a daily reply
        /// (RequestTranCode.DailyGraph) as FeedStructures.Chart3012 reads it, its records' prices in
        /// paise; an intraday reply (IntradayGraph) by the fields of GraphHeaderStruct, its records from
        /// Count on, nine fields each in the order of GraphDataItem's OHLC constructor (date, time,
        /// price, quantity, average, open, high, low, close). Records that do not parse are left out;
        /// any other reply has none.
        /// </summary>
        internal static List<GraphDataItem> ReadGraphReply(string[] fields, string message)
        {
            List<GraphDataItem> bars = new List<GraphDataItem>();
            int code;
            if (fields.Length <= (int)Constants.GraphHeaderStruct.Count || !int.TryParse(fields[(int)Constants.GraphHeaderStruct.TranCode], out code))
            {
                return bars;
            }
            if (code == (int)Constants.RequestTranCode.DailyGraph)
            {
                Chart3012 reply = new Chart3012();
                reply.SetValue(message);
                foreach (DailyChart record in reply.DailyChart)
                {
                    bars.Add(new GraphDataItem(record.TradedDate, record.OpenPrice / 100f, record.HighPrice / 100f, record.LowPrice / 100f, record.LastTradedPrice / 100f, record.Quantity, record.TradedValue));
                }
            }
            else if (code == (int)Constants.RequestTranCode.IntradayGraph)
            {
                for (int i = (int)Constants.GraphHeaderStruct.Count; i + 9 <= fields.Length; i += 9)
                {
                    GraphDataItem bar = new GraphDataItem(fields[i], fields[i + 1], fields[i + 2], fields[i + 3], fields[i + 4], fields[i + 5], fields[i + 6], fields[i + 7], fields[i + 8]);
                    if (bar.IsParsed)
                    {
                        bars.Add(bar);
                    }
                }
            }
            return bars;
        }

        /// <summary>The key's bars dated from startPeriod to endPeriod (yyyyMMdd), both included.</summary>
        public GraphData GetGraphData(GraphKey key, string startPeriod, string endPeriod)
        {
            int start = int.Parse(startPeriod, CultureInfo.InvariantCulture), end = int.Parse(endPeriod, CultureInfo.InvariantCulture);
            GraphData result = new GraphData();
            result.Data.AddRange(GetGraphData(key).Data.FindAll(d => d.Date >= start && d.Date <= end));
            return result;
        }
    }
}
