using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger.IgniteScanner
{
    /// <summary>
    /// The market watch helpers that the feed's broadcast of a tick reads as Common (FeedServerExchanges.BroadCastMarketWatchVO,
    /// whose usings name this class).
    /// </summary>
    public static partial class Common
    {
        /// <summary>
        /// Whether the scrip is an index (one of the market indices) or another scrip of the exchange's scrip master;
        /// null when neither holds it.
        /// </summary>
        internal static bool? IsIndexScrip(string exchange, string token)
        {
            if (MarketData.IndexValues.Values.Any(index => index != null && index.ExchangeName == exchange && index.Code == token))
                return true;
            return MarketData.FetchScrip(exchange, token) != null ? false : (bool?)null;
        }

        /// <summary>
        /// Redraws the rows that show the tick in the open market watches (their row is the tick itself); called on
        /// the interface thread.
        /// </summary>
        internal static void RefreshMarketWatchRow(MarketWatchVO tick)
        {
            foreach (MarketWatchControl marketWatch in TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Values)
            {
                int row = marketWatch.marketWatchItems.IndexOf(tick.Tick);
                if (row >= 0)
                    marketWatch.marketWatchItems.ResetItem(row);
            }
        }
    }
}
