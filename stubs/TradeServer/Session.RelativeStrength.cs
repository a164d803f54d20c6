// TradeServer's answer to the relative strength page's request on the feed link (part of the stand-in for the feed
// server). The request is the text the page builds (UCRelativeStrength: SAConstants.Header, then frmOffline_Trade's
// fields), sent as it stands by TradeTigerClient.Request_From_MW_To_MC: the scrip codes (comma-separated), the request's
// kind (1 all indices, 2 stock, 3 scrip: SAConstants.FeedData), the session, the exchange and the graph type, between the
// page's record separators, closed by its separator and end delimiter. Each scrip asked for (none named: every scrip of
// the file, indices and MF schemes aside; an exchange named: only its scrips) gets its relative strength, a plain RSI
// over the rounds of its ticks' prices (Session.Feed.cs: 5 paise up a round for 20 rounds, then back to the base price):
// the 14 changes up to the feed's current round (before round 0 the same cycle), 100 x gains / (gains + losses), two
// decimals. The answer, one message an exchange, is the record that FeedStructures' RSI reads
// (FeedExchange.ReadRelativeStrength): code RelativeStrength (3042) in field 7, the rows of the answer and of the message,
// the request's kind, then each scrip's exchange, code, price of the round (its close) and RSI. Other kinds get no answer.
using System;
using System.Globalization;
using System.Linq;
using Pelralix.TradeTiger.RelativeStrength;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const int RelativeStrengthCode = 3042, RsiPeriod = 14;

        /// <summary>The answer to a relative strength request, or null when the request is none (or asks for no scrip of the file).</summary>
        private string RelativeStrength(string request)
        {
            if (!request.StartsWith(SAConstants.Header))
            {
                return null;
            }
            string[] fields = request.Substring(SAConstants.Header.Length).Split(new[] { SAConstants.RecordSeperator }, StringSplitOptions.None);
            int kind;
            if (fields.Length < 5 || !int.TryParse(fields[1], out kind) || kind < 1 || kind > 3)
            {
                return null;
            }
            string[] codes = fields[0].Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            int round = feedRound;
            var exchanges = server.Scrips.Where(s => !s.IsIndex && s.Exchange != "MF" && (codes.Length == 0 || codes.Contains(s.Code)) && (fields[3].Length == 0 || s.Exchange == fields[3]))
                .GroupBy(s => s.Exchange).ToArray();
            return exchanges.Length == 0 ? null : string.Concat(exchanges.Select(scrips => FeedMessage(scrips.Key, RelativeStrengthCode, new object[] { scrips.Count(), scrips.Count(), kind }
                .Concat(scrips.SelectMany(scrip => new object[] { scrip.Exchange, scrip.Code, Rupees(TickPrice(scrip, round)), Rsi(scrip, round) })).ToArray())));
        }

        /// <summary>The price of the scrip's tick in the round (paise), the cycle of 20 rounds taken back before round 0 too.</summary>
        private static int TickPrice(Scrip scrip, int round)
        {
            return scrip.Price + 5 * ((round % 20 + 20) % 20);
        }

        /// <summary>The RSI of the scrip's tick prices over the 14 changes up to the round.</summary>
        private static string Rsi(Scrip scrip, int round)
        {
            int gains = 0, losses = 0;
            for (int r = round - RsiPeriod + 1; r <= round; r++)
            {
                int change = TickPrice(scrip, r) - TickPrice(scrip, r - 1);
                gains += Math.Max(change, 0);
                losses += Math.Max(-change, 0);
            }
            return (100m * gains / (gains + losses)).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
