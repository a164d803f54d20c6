using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The number of scrips in all open market watches (the rows of each watch in DicMarketWatchCollection); the quick
        /// order buttons open the alert-to-trade window from the stock ideas link only when there is at least one.
        /// </summary>
        public int GetTotalScripsCount()
        {
            int count = 0;
            foreach (MarketWatchControl marketWatch in DicMarketWatchCollection.Values)
            {
                if (marketWatch != null)
                    count += marketWatch.marketWatchItems.Count;
            }
            return count;
        }
    }
}
