using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Subscribes (or unsubscribes) the scrips' feed for a module (Reference_OnFeedRequest); the scrips handed in.
        /// </summary>
        internal List<MarketWatchItem> SubscribeUnsubscribeScrip(List<MarketWatchItem> items, bool isSubscribe, Constants.TTModules module)
        {
            Reference_OnFeedRequest(items, isSubscribe, module);
            return items;
        }
    }
}
