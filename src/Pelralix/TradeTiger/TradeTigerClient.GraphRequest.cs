using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The names the chart data request (TradeTigerClient.BuildAndSendGraphRequest) reads: the module that holds the
    /// feed exchanges, the link the request goes out on, the
    /// requests in flight, the scrip lookup, the continuous chart settings and the chart's feed subscription.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>The module that holds the feed exchanges and their chart data holders: the feed server exchanges.</summary>
        private FeedServerExchanges ObjTradeTigerModule
        {
            get { return FeedServerExchanges; }
        }

        /// <summary>The link chart data requests go out on: the feed server's link.</summary>
        private FeedServer GraphConnection
        {
            get { return FeedServer; }
        }

        /// <summary>Whether the link chart data requests go out on is connected.</summary>
        private bool IsGraphConnected
        {
            get { return FeedServer != null && FeedServer.PrimClient != null && FeedServer.PrimClient.IsConnected; }
        }

        /// <summary>
        /// The daily and tick chart requests of the derivatives exchange (NF) still waiting for their data.
        /// </summary>
        private sealed class GraphDataHolder
        {
            public static readonly GraphDataHolder Instance = new GraphDataHolder();

            public readonly List<GraphKey> lstRequestComp = new List<GraphKey>();
        }
    }

    public partial class FeedServer
    {
        /// <summary>Sends a chart data request on the feed link (SendRawRequest); every request goes out at once.</summary>
        internal void SendRequest(string request, bool isPriority)
        {
            SendRawRequest(request);
        }
    }

    /// <summary>
    /// The chart data requests in flight, by scrip: for each the requests sent (their keys as text), so that the same
    /// request is not sent again before its data has come (RemoveRequestKey, when the reply's last packet is read).
    /// </summary>
    internal static class GraphRequestManager
    {
        private static readonly Dictionary<GraphKey, List<string>> requests = new Dictionary<GraphKey, List<string>>();

        public static List<GraphKey> RequestKeyList
        {
            get { lock (requests) { return requests.Keys.ToList(); } }
        }

        /// <summary>The requests sent for the scrip of the key.</summary>
        public static List<string> GetSubRequestTimeToken(GraphKey key)
        {
            lock (requests)
            {
                List<string> sent;
                return requests.TryGetValue(key, out sent) ? sent : new List<string>();
            }
        }

        /// <summary>Keeps the requests sent for the key's scrip; a scrip already kept keeps its list.</summary>
        public static void AddRequestKey(GraphKey key, List<string> sent)
        {
            lock (requests)
            {
                if (!requests.Keys.Any(k => k.MarketWatchToken == key.MarketWatchToken))
                {
                    requests.Add(key, sent);
                }
            }
        }

        /// <summary>A request whose data has come is no longer in flight.</summary>
        public static void RemoveRequestKey(GraphKey key)
        {
            lock (requests)
            {
                foreach (List<string> sent in requests.Values)
                {
                    sent.RemoveAll(r => r.StartsWith(key.ToString()));
                }
            }
        }
    }

    /// <summary>The state of each chart data request (pending until its data has come), by its key.</summary>
    internal sealed class GraphRequestTracker
    {
        public static readonly GraphRequestTracker Instance = new GraphRequestTracker();

        private readonly Dictionary<string, string> status = new Dictionary<string, string>();

        public void UpdateRequestStatus(GraphKey key, string requestStatus)
        {
            lock (status)
            {
                status[key.ToString()] = requestStatus;
            }
        }
    }

    /// <summary>The chart requests' log: the program's log.</summary>
    internal sealed class LoggerUtility
    {
        public static readonly LoggerUtility Instance = new LoggerUtility();

        public void Debug(string message)
        {
            GeneralEvents.Reference.Debug(message);
        }

        public void Loggers(Exception ex)
        {
            GeneralEvents.Reference.LogError(ex.ToString());
        }
    }

    /// <summary>The scrip of an exchange and scrip code in the exchange's scrip master (MarketData.FetchScrip).</summary>
    internal static class GlobalDataHandler
    {
        public static object GetScripObject(string exchange, string scripCode)
        {
            return MarketData.FetchScrip(exchange, scripCode);
        }
    }

    /// <summary>
    /// Whether futures charts ask for continuous intraday or historical data; no setting of the program holds these
    /// choices, so both stay off.
    /// </summary>
    internal sealed class AppsWorkspace
    {
        public static readonly AppsWorkspace Instance = new AppsWorkspace();

        public bool IsContinuousIntradayChart { get; set; }

        public bool IsContinuousHistoricalChart { get; set; }
    }

    /// <summary>A chart's feed: the scrip's feed subscription (or its end) through the module's feed request.</summary>
    internal static class ReqToGraph
    {
        public static bool ReqGraph(FeedServerExchanges module, MarketWatchItem item, bool isSubscribe, Constants.TTModules ttModule)
        {
            module.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { item }, isSubscribe, ttModule);
            return true;
        }
    }
}
