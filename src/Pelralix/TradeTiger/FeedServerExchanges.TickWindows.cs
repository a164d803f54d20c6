using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The tick route's branches of the advance option chains and the portfolio greeks watches: the ticks of the scrips
    /// that the exchange's lists name for a window (FeedExchange.ScripInAdvanceOptionChain, ScripInPortFolioGreekwatch)
    /// go to that window (a watch takes its ticks through UpdateInMarketWatch). UpdateAdvanceOptionChain and
    /// UpdatePortfolioGreekWatch are what the tick queue (FeedServerExchanges.BroadCastMarketWatchVO) calls for each window
    /// of a tick.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>The tick goes to the advance option chain of the key, when one is open.</summary>
        private void UpdateAdvanceOptionChain(string requestId, MarketWatchVO tick)
        {
            new MarketWatchUpdate { MarketWatch = tick, Feed = this }.UpdateAdvancedOptionChain(requestId);
        }

        /// <summary>The tick goes to the portfolio greeks watch of the key, when one is open.</summary>
        private void UpdatePortfolioGreekWatch(string requestId, MarketWatchVO tick)
        {
            new MarketWatchUpdate { MarketWatch = tick, Feed = this }.UpdatePortfolioGreeks(requestId);
        }

        private sealed partial class MarketWatchUpdate
        {
            public MarketWatchVO MarketWatch;
            public FeedServerExchanges Feed;

            internal void UpdatePortfolioGreeks(string requestId)
            {
                // The ContainsKey guard means a request id with no portfolio greeks watch is
                // ignored rather than throwing.
                if (Feed.DicPortFGreeksWatchCollection.ContainsKey(requestId))
                {
                    Feed.DicPortFGreeksWatchCollection[requestId].UpdateInMarketWatch(MarketWatch);
                }
            }

            internal void UpdateAdvancedOptionChain(string requestId)
            {
                // The ContainsKey guard means a request id with no advanced option chain is
                // ignored rather than throwing.
                if (Feed.DicAdvOptionChainCollection.ContainsKey(requestId))
                {
                    Feed.DicAdvOptionChainCollection[requestId].UpdateFeed(MarketWatch);
                }
            }
        }
    }
}
