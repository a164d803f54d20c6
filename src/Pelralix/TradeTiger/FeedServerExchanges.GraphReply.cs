using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The replies to the chart data requests (TradeTigerClient.BuildAndSendGraphRequest) that come on the feed link:
    /// their bars gather in the exchange's chart data holder under the request's code and exchange, and on the last
    /// packet they become the scrip's bars, which the open charts of the scrip take.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// A message of the feed link whose code (GraphHeaderStruct.TranCode) is a daily or intraday chart reply: its
        /// bars (ChartDataHolder.ReadGraphReply) are added to the holder entry its request made (its code and the
        /// exchange of field 5); the last packet (IsLastRecord 1) ends the request and hands the bars to the charts.
        /// A reply no request waits for is dropped. False for any other message.
        /// </summary>
        internal bool IntegrateGraphData(string[] fields, string message)
        {
            int code;
            if (fields.Length <= (int)Constants.GraphHeaderStruct.Count || !int.TryParse(fields[(int)Constants.GraphHeaderStruct.TranCode], out code)
                || (code != (int)Constants.RequestTranCode.DailyGraph && code != (int)Constants.RequestTranCode.IntradayGraph))
            {
                return false;
            }
            try
            {
                string exchange = fields[5];
                string key = code + exchange;
                FeedExchange feedExchange = GraphExchange(exchange);
                GraphData data;
                if (feedExchange == null || !feedExchange.GraphDataHolder.TryGetValue(key, out data))
                {
                    return true;
                }
                data.Data.AddRange(ChartDataHolder.ReadGraphReply(fields, message));
                if (fields[(int)Constants.GraphHeaderStruct.IsLastRecord] == "1" && feedExchange.GraphDataHolder.TryRemove(key, out data))
                {
                    GraphKey request = new GraphKey();
                    request.Exchange = exchange;
                    request.MarketWatchToken = fields[(int)Constants.GraphHeaderStruct.ScripCode];
                    request.GraphDataType = code == (int)Constants.RequestTranCode.DailyGraph ? Constants.GraphDataType.DAILY : Constants.GraphDataType.INTRADAY;
                    GraphRequestManager.RemoveRequestKey(request);
                    LoadGraphBars(request, data);
                }
            }
            catch (Exception ex)
            {
                Global.ErrorLogger.Error("FeedServerExchanges.IntegrateGraphData() exception: " + ex.ToString());
            }
            return true;
        }

        /// <summary>
        /// The bars of a scrip's chart data (oldest first) become the bars held for its key, and each open chart of the
        /// scrip computes its own from them.
        /// </summary>
        private void LoadGraphBars(GraphKey key, GraphData data)
        {
            CommonLogic.SortData(key.GraphDataType, data.Data);
            ChartDataHolder.Reference.GetGraphData(key).SetData(data.Data);
            foreach (GraphContainer graph in DicGraphCollection.Values.ToList())
            {
                if (graph.GraphKey.Exchange == key.Exchange && graph.GraphKey.ScripCode == key.ScripCode)
                {
                    graph.LoadChartBuffer();
                }
            }
        }

        /// <summary>The feed exchange whose chart data holder a request of the exchange code uses, as the request picks it.</summary>
        private FeedExchange GraphExchange(string exchange)
        {
            switch (exchange)
            {
                case Constants.NCText: return NCExchange;
                case Constants.NFText: return NFExchange;
                case Constants.BCText: return BCExchange;
                case Constants.BFText: return BFExchange;
                case Constants.MXText: return MXExchange;
                case Constants.NXText: return NXExchange;
                case Constants.MFText: return MFExchange;
                case Constants.RNText: return RNExchange;
                case Constants.RMText: return RMExchange;
            }
            return null;
        }
    }
}
