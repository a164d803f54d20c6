// TradeServer's answer to the scrip master request of the feed link (part of the stand-in for the feed server): the request
// that ScripMasterCache writes (code Master, 3002, after the second RequestSplit; the exchange's feed code after the fifth)
// gets the file's scrips of that exchange, index lines aside, in one message of the feed's text layout as the feed
// exchanges' parsers read it (NCExchange.ParseScripMasterData and its kind): field 8 the download's total, field 9 the count
// of this message (all of them), then two fields a scrip: its code and its record, space-separated. A cash scrip's record
// is its symbol (the first word of its name), its series (the segment), 1 and the action, as CashScripMaster reads it; an
// F&O contract's is its instrument type (the segment), underlying, expiry, strike and option type, then the action, as
// DerScripMaster reads it. The action is "add": 0, or k for BSE cash (BCExchange reads that flag).
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const int Master = 3002;

        /// <summary>The scrip master message of the request's exchange; null when the request is no scrip master request.</summary>
        private string FeedScripMaster(string[] fields)
        {
            if (fields.Length <= 5 || fields[2] != Master.ToString())
            {
                return null;
            }
            string exchange = fields[5].Replace("RequestEnd", string.Empty);
            Scrip[] scrips = server.Scrips.Where(scrip => scrip.Exchange == exchange && !scrip.IsIndex).ToArray();
            string add = exchange == "BC" ? "k" : "0";
            object[] records = scrips.SelectMany(scrip => new object[] { scrip.Code, string.Join(" ", scrip.Underlying == null
                ? new[] { scrip.Name.Split(' ')[0], scrip.Segment, "1", add }
                : new[] { scrip.Segment, scrip.Underlying, scrip.Expiry, scrip.Strike, scrip.OptionType, add }) }).ToArray();
            return FeedMessage(exchange, Master, new object[] { scrips.Length, scrips.Length }.Concat(records).ToArray());
        }
    }
}
