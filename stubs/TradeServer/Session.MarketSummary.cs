// The stand-in's answer to the market summary request of the feed link (TradeTigerClient.RequestAdvanceMarketSummary:
// "T=T", session, the MarketSummary code, the summary's exchange name, "T", the feed exchange, between RequestSplit, then
// RequestEnd): the scrips of the scrips file on that exchange, each as the summary's basic record that its view reads
// (AdvanceMarketSummary.UpdateMktSummaryData: from field 9, six fields a record: scrip code, last price, turnover, volume,
// change in percent, scrip name), priced as the feed's ticks of the round (Session.Feed.cs: up 5 paise a round from the
// base price for 20 rounds, the day's volume 100 a round). Field 8 holds the number of records; an exchange with no
// scrips is answered "No Data" in field 9, as the view reads it.
using System.Globalization;
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The code of the market summary request and reply (Constants.RequestTranCode.MarketSummary).</summary>
        private const int MarketSummaryCode = 3014;

        /// <summary>
        /// The reply message to a market summary request's fields (split at RequestSplit), or null when they are none:
        /// the records of the scrips of the feed exchange the request ends with.
        /// </summary>
        internal string MarketSummary(string[] fields)
        {
            if (fields.Length < 6 || fields[2] != MarketSummaryCode.ToString())
            {
                return null;
            }
            string exchange = fields[5].Replace("RequestEnd", string.Empty);
            Scrip[] scrips = server.Scrips.Where(s => s.Exchange == exchange).ToArray();
            int round = feedRound;
            object[] body = scrips.Length == 0 ? new object[] { 0, "No Data" } : new object[] { scrips.Length }.Concat(scrips.SelectMany(scrip => SummaryRecord(scrip, round))).ToArray();
            return FeedMessage(exchange, MarketSummaryCode, body);
        }

        /// <summary>A scrip's record at the round: code, last price, turnover (volume times price), volume, change in percent of the base price, name.</summary>
        private static object[] SummaryRecord(Scrip scrip, int round)
        {
            int price = scrip.Price + 5 * (round % 20);
            long volume = 100 * round + 1 + round % 10;
            decimal change = (price - scrip.Price) * 100m / scrip.Price;
            return new object[]
            {
                scrip.Code, Rupees(price), (volume * price / 100m).ToString("0.00", CultureInfo.InvariantCulture), volume,
                change.ToString("0.00", CultureInfo.InvariantCulture), scrip.Name
            };
        }
    }
}
