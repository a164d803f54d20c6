using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Adds the indices chosen in the all indices screen to the focused market watch.
        /// </summary>
        private void Custom_OnAddInMarketWatchhanlder(string sender, List<MarketWatchItem> marketWatchItems, string type)
        {
            FeedServerExchanges.AddScrip(marketWatchItems, true, Constants.TTModules.ExchangeIndices);
        }
    }
}
