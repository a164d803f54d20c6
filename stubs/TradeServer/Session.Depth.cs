// The stand-in's answer to the market depth request of the feed link (TradeTigerClient.GetMarketDepthSnapshot and
// MarketDepthControl.Subscribe: the start marker, the session, the code OATIGetMarketDepth, that code joined to the
// exchange, the request type, the exchange, the scrip code, the end marker, between '|'; the client's constants hold
// their own names as their texts): the scrip's market depth at the round, as the feed's depth record that FeedStructures'
// NC7210 reads (FeedExchange.ReadMarketDepth): code MarketDepth (7210) in field 7, then the segment, the scrip code, the
// total buy and sell quantities and five buy levels and five sell levels, each its price (rupees), quantity and orders.
// The scrip's price of the round is priced as its tick (Session.Feed.cs, FeedTick); level k bids k times 5 paise below it
// and offers k times 5 paise above it, so that level 1 is the tick's best bid and offer, for k times the tick's best
// quantities. A scrip the file does not list gets no record; the unsubscription gets no answer.
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const int MarketDepthCode = 7210;

        /// <summary>The reply to a depth request's fields (split at '|'), or null when they are none.</summary>
        internal string MarketDepth(string[] fields)
        {
            if (fields.Length < 7 || fields[2] != "OATIGetMarketDepth")
            {
                return null;
            }
            Scrip scrip = server.Scrips.FirstOrDefault(s => s.Exchange == fields[5] && s.Code == fields[6]);
            if (scrip == null)
            {
                return string.Empty;
            }
            int price = scrip.Price + 5 * (feedRound % 20), quantity = 1 + feedRound % 10;
            object[] levels = Enumerable.Range(1, 5).SelectMany(k => new object[] { Rupees(price - 5 * k), 10 * quantity * k, k })
                .Concat(Enumerable.Range(1, 5).SelectMany(k => new object[] { Rupees(price + 5 * k), 20 * quantity * k, k })).ToArray();
            return FeedMessage(scrip.Exchange, MarketDepthCode, new object[] { 1, scrip.Code, 1000 * quantity, 2000 * quantity }.Concat(levels).ToArray());
        }
    }
}
