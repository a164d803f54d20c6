using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Adds scrips to the focused market watch (Constants.LastFocusedMarketWatch), the relative strength's bull and
        /// bear lists, the add scrip pane's picks: each is handed to the watch as a scrip added by hand (its exchange, or the pane's
        /// segment when it has none, and token).
        /// </summary>
        public void AddScrip(List<MarketWatchItem> items, bool isSubscribe, Constants.TTModules module)
        {
            MarketWatchControl marketWatch = DicMarketWatchCollection[Constants.LastFocusedMarketWatch];
            foreach (MarketWatchItem item in items)
                marketWatch.RaiseOnSingleScripAdded(string.IsNullOrEmpty(item.Exchange) ? item.Segment : item.Exchange, item.Token);
        }
    }
}
