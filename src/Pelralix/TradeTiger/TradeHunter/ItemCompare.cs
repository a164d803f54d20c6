using Pelralix.TradeTiger.Global;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Two watch-list items count as equal when Token and Exchange both match.
    /// </summary>
    public class ItemCompare : IEqualityComparer<MarketWatchItem>
    {
        public bool Equals(MarketWatchItem b1, MarketWatchItem b2)
        {
            if (b1.Token == b2.Token && b1.Exchange == b2.Exchange)
                return true;
            else
                return false;
        }

        public int GetHashCode(MarketWatchItem bx)
        {
            // The hash uses the same two fields as Equals, so equal items always land in the same
            // bucket.
            int hCode = bx.Token.GetHashCode() ^ bx.Exchange.GetHashCode();
            return hCode.GetHashCode();
        }

    }
}
