// TradeServer's index ticks on the feed link (part of the stand-in for the feed server): once a feed sign-in is granted on a
// link, each round sends it a tick of each index line of the scrips file (segment IDX), all in one packet, as the feed's
// index record that FeedStructures' NC7207 reads (FeedExchange.UpdateMarketIndex): code MarketIndex (7207) in field 7, one
// record (field 8), then the index's code, name, value, high, low, open, close, change in percent, yearly high and low,
// advances, declines, turnover and the change's sign. The base price is the previous close (and the day's open and low);
// in round n the value stands (1 + n mod 20) tenths of a percent above it.
using System.Globalization;
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const int MarketIndexCode = 7207;

        /// <summary>Whether a feed sign-in was granted on this link (Session.Feed.cs).</summary>
        private bool feedSignedIn;
        private int indexRound;

        private void SendIndexTicks()
        {
            Scrip[] indices = server.Scrips.Where(scrip => scrip.IsIndex).ToArray();
            if (feedSignedIn && indices.Length > 0)
            {
                indexRound++;
                SendFeed(string.Concat(indices.Select(index => IndexTick(index, indexRound))));
            }
        }

        private static string IndexTick(Scrip index, int round)
        {
            int close = index.Price, value = close + close / 1000 * (1 + round % 20);
            string percent = ((value - close) * 100m / close).ToString("0.00", CultureInfo.InvariantCulture);
            return FeedMessage(index.Exchange, MarketIndexCode, 1, index.Code, index.Name, Rupees(value), Rupees(value), Rupees(close), Rupees(close),
                Rupees(close), percent, Rupees(close * 12 / 10), Rupees(close * 8 / 10), 25 + round % 20, 25 - round % 20, Rupees(close * 10), "+");
        }
    }
}
