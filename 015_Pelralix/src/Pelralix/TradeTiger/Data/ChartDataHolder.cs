using System.Collections.Generic;
using System.Globalization;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Data
{
    /// <summary>
    /// A chart key's bars, as ChartBuffer reads them (written from its callers: no file holds this
    /// ChartDataHolder, and the stores of stored bars, GraphDataStore/GraphDataAgent, are repeats).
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
