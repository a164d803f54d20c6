using System.Collections;

namespace Pelralix.TradeTiger.Global
{
    public static partial class MarketData
    {
        /// <summary>
        /// The BSE national indices' latest ticks, by scrip code (FeedServerExchanges.NCExchange_OnMarketWatch keeps
        /// them here through UpdateIndices).
        /// </summary>
        public static Hashtable BSENationalIndexHT = new Hashtable();
    }
}
