using System.Collections.Generic;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The look-up of a scrip's market watch entry that the client's screens read (the scanner's alert and option chain).
    /// </summary>
    public abstract partial class FeedExchange
    {
        /// <summary>
        /// Gives the market watch entry (with its tick) that this exchange holds for a token; false and null when the
        /// token is not in its market watch.
        /// </summary>
        public bool GetSymbol(string token, out MarketWatchVO symbol)
        {
            symbol = null;
            Dictionary<string, MarketWatchVO> marketWatch = AddedMarketWatch;
            return token != null && marketWatch != null && marketWatch.TryGetValue(token, out symbol);
        }
    }
}
