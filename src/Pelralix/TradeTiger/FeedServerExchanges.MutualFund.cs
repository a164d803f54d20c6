using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// What the MF exchange's set-up and handlers (FeedServerExchanges.MFEXLog and the handlers it wires) read.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The log and message texts the MF handlers write: each is valued by its own name, as
        /// Global's Constants values the names it holds.
        /// </summary>
        private static class Strings
        {
            internal const string PelralixMain019 = "PelralixMain019";
            internal const string PelralixMain022 = "PelralixMain022";
            internal const string PelralixMain047 = "PelralixMain047";
            internal const string PelralixMain049 = "PelralixMain049";
            internal const string PelralixMain050 = "PelralixMain050";
            internal const string PelralixMain055 = "PelralixMain055";
            internal const string OnFeedFOUpdate = "OnFeedFOUpdate";
            internal const string MFDownloader = "MFDownloader";
            internal const string DownloadMasterMessageBoard = "DownloadMasterMessageBoard";
            internal const string Records = "Records";
            internal const string SpanCalCompletedMessageBoardTitle = "SpanCalCompletedMessageBoardTitle";
        }

        /// <summary>
        /// The chart of a scheme that the MF exchange asks for (OnGraphIntradayRequestHandler): opened as the MF ribbon's
        /// Chart item opens a scheme's chart (MainWindow.MFChart_Click, TradeTigerClient.InvokeGraph with the exchange and
        /// the scheme); the chart asks for its own data as its interval is, so the intraday flag and the module are not read.
        /// </summary>
        private void GRreqInfoLogic(MarketWatchItem item, bool isIntraday, Constants.TTModules module)
        {
            TradeTigerClient.Reference.InvokeGraph(item.Exchange, item.InstrumentIdentifier, false, false, false, false, null, null);
        }

        /// <summary>
        /// The open market depth window of a scrip (OnMFMarketDepthUpdate): the one of the feed's depth windows
        /// (DicMarketDepthCollection) whose depth has the exchange and token; null when none is open. The key the
        /// handler builds (exchange and token) is not a key of that collection and is not read.
        /// </summary>
        private MarketDepth.MarketDepthControl GetMarketDepthWindow(string exchange, string token, string key)
        {
            return DicMarketDepthCollection.Values.FirstOrDefault(window => window.BuySellDepthData != null
                && window.BuySellDepthData.Exchange == exchange && window.BuySellDepthData.Token == token);
        }
    }
}
