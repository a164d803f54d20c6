using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the relative strength and trade calculator handlers (TradeTigerClient.UcRelativeStrength_OnTradeCalculator and
    /// the others) and the relative strength's opener (MainWindow.CreateRelativeStrengthToolWindow) read.
    /// </summary>
    public partial class TradeTigerClient
    {
        /// <summary>
        /// The relative strength page's request (its OnFeedRequest: the text the page builds, HEADER, the scrips, the
        /// request's kind, session, exchange and graph type between its separators), sent on the feed link as the page
        /// built it; its answer comes back to the feed exchange's ReadRelativeStrength. The page's only call sends no stop.
        /// </summary>
        public void Request_From_MW_To_MC(string request, bool isUnsubscribe)
        {
            FeedServer.SendRawRequest(request);
        }

        /// <summary>The chart data request of a scrip that the relative strength or trade calculator invokes a chart for.</summary>
        public void Request_From_RS_To_MC_FOR_CHART(object sender, string exchange, string scripCode, params object[] chartOptions)
        {
            SendFeedLinkRequest(APIConstants.TransCode.IntraDayChart, exchange, scripCode);
        }

        /// <summary>The best five (market depth) subscription of a scrip the trade calculator asks for.</summary>
        public void Request_From_RS_To_MC_FOR_BEST_5(object sender, string exchange, string scripCode, params object[] depthOptions)
        {
            SendFeedLinkRequest(APIConstants.TransCode.MarketDepthSubscripe, exchange, scripCode);
        }

        /// <summary>
        /// The number of relative strength pages the main window may hold, which its opener (MainWindow
        /// CreateRelativeStrengthToolWindow) reads before it makes or reuses the page: the client keeps one page
        /// (UcRelativeStrength), which every opening shows, so one.
        /// </summary>
        internal int GetMaxRelativeStrengthToolWindowLimit(MainWindow window)
        {
            return 1;
        }

        /// <summary>Sends a request of the code for a scrip on the feed link: a request header with the code and session.</summary>
        void SendFeedLinkRequest(APIConstants.TransCode code, string exchange, string scripCode)
        {
            FeedServer.SendRawRequest(new OrderReportHeader
            {
                TransCode = ((int)code).ToString(),
                SessionId = Convert.ToString(Constants.SessionID),
                Exchange = exchange,
                ScripCode = scripCode
            }.ToString());
        }
    }

    /// <summary>The values of a keyed collection as a list (the relative strength handler counts the open market watches).</summary>
    internal static class ObservableBinder
    {
        internal static List<TValue> GetList<TKey, TValue>(Dictionary<TKey, TValue> dictionary)
        {
            return new List<TValue>(dictionary.Values);
        }
    }
}
