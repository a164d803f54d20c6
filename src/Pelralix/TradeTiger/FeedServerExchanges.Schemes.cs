using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// Adds schemes to the mutual fund watch last focused (the market watch's Add Scheme item, which shows that
        /// watch first); nothing when no such watch is open.
        /// </summary>
        public void AddSchemes(List<MarketWatchItem> items, bool isNew, Constants.TTModules module)
        {
            if (DicMFMarketWatchCollection != null && DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].AddSchemesInWatchWindow(items);
        }
    }
}
