using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ticker;

namespace Pelralix.TradeTiger
{
    /// <summary>The ticker's scrips that MainWindow.OpenTickerWindow reads, written from that call.</summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The scrips the ticker of the segment shows, keyed by scrip code: the market watches' scrips of the segment's
        /// exchanges (FeedServerExchanges.GetMarketWatchScripInTicker).
        /// </summary>
        public Dictionary<string, TickerData> GetTickerScrips(Constants.Segement segment)
        {
            return FeedServerExchanges.GetMarketWatchScripInTicker(segment);
        }
    }
}
