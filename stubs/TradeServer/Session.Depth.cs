// The stand-in's answer to the market depth request of the feed link (TradeTigerClient.GetMarketDepthSnapshot and
// MarketDepthControl.Subscribe: the start marker, the session, the code OATIGetMarketDepth, that code joined to the
// exchange, the request type, the exchange, the scrip code, the end marker, between '|'; the client's constants hold
// their own names as their texts): the scrip's tick of the round, the NSE cash full market record that the client's tick
// route reads (Session.Feed.cs, FeedTick) and hands to the scrip's depth windows (FeedServerExchanges.
// TickDistributionForMarketDepthObject). A scrip the file does not list gets no record; the unsubscription gets no answer.
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The reply to a depth request's fields (split at '|'), or null when they are none.</summary>
        internal string MarketDepth(string[] fields)
        {
            if (fields.Length < 7 || fields[2] != "OATIGetMarketDepth")
            {
                return null;
            }
            Scrip scrip = server.Scrips.FirstOrDefault(s => s.Exchange == fields[5] && s.Code == fields[6]);
            return scrip == null ? string.Empty : FeedTick(scrip, feedRound);
        }
    }
}
