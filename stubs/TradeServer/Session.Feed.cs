// TradeServer's answers on the feed link (part of the stand-in for the feed server): the requests that the client's feed
// link writes (CRawClient.CompressRequest: "Request_Start|CompressedRequestFlag|" + the request deflated and in base64 +
// "|EOT") are read, the feed sign-in and the (un)subscription of scrips answered (a chart's history request too: Session.Chart.cs;
// the news pages' requests: Session.News.cs; the market summary: Session.MarketSummary.cs; the relative strength page's
// request: Session.RelativeStrength.cs), and the subscribed scrips get a tick a
// round. Each answer is a raw packet as the client's feed link takes it in when no end-of-line marker is set
// (FeedDataProcessor.ExchangeEngineConnectionStatus, FeedServerExchanges.PutInByteQ, SplitTick): its whole length (4 bytes,
// little-endian), the flag 'U' (not compressed), then the feed's text messages, each ended by EOT. The client's constants
// hold their own names as their texts (Constants.RequestSplit is "RequestSplit"), and they are written as such here, as
// the trading link's "EOT" is: the class of those constants does not load where WPF is missing.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Pelralix.TradeTiger.Global;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const string FeedRequestStart = "Request_Start|", FeedRequestEnd = "|EOT", MessageEnd = "EOT";

        /// <summary>The codes of the feed requests (Constants.RequestTranCode).</summary>
        private const int LogOn = 2000, MultiFeedSubscribe = 3006, MultiFeedUnSubscribe = 3007, MarketFeed = 7208;

        private readonly StringBuilder feedText = new StringBuilder();
        private readonly List<Scrip> feedSubscribed = new List<Scrip>();
        private int feedRound;

        /// <summary>
        /// Text of the feed link: held until each request is whole, then answered. False when the text is none of
        /// the feed link's (it is answered as a request of the trading link).
        /// </summary>
        private bool AnswerFeed(string text)
        {
            lock (feedText)
            {
                if (feedText.Length == 0 && !text.StartsWith(FeedRequestStart))
                {
                    return false;
                }
                feedText.Append(text);
                string held = feedText.ToString();
                int end;
                while ((end = held.IndexOf(FeedRequestEnd)) >= 0)
                {
                    string[] parts = held.Substring(0, end).Split('|');
                    held = held.Substring(end + FeedRequestEnd.Length);
                    AnswerFeedRequest(new CXceed().Decompress(parts.Last().Replace("EOTReplacement", MessageEnd)));
                }
                feedText.Clear().Append(held);
                return true;
            }
        }

        /// <summary>
        /// A feed request: the sign-in (the log-in window's LoginNew request, granted for the user it names and refused
        /// without one, or the feed server authentication with the LogOn code) gets the LogOn answer: its status (0
        /// granted, 1 refused), a new connection id and a message; a subscription of scrips (their codes joined by "|" between the third and
        /// fourth RequestSplit, the exchange after the fifth) adds the file's scrips of that exchange, each with its first
        /// tick at once, and an unsubscription drops them.
        /// </summary>
        private void AnswerFeedRequest(string request)
        {
            string[] fields = request.Split(new[] { "RequestSplit" }, StringSplitOptions.None);
            string answer = ChartHistory(request.Split('|')) ?? MarketSummary(fields) ?? AnswerNews(request) ?? MutualFundMaster(fields) ?? MutualFundNav(fields) ?? FeedScripMaster(fields) ?? MarketDepth(request.Split('|')) ?? RelativeStrength(request);
            int code;
            if (answer != null)
            {
                SendFeed(answer);
            }
            else if (request.Contains("PasswordChangeFlag=" + (int)Constants.TradeRequestTranCode.LoginNew) || (fields.Length > 2 && fields[2] == LogOn.ToString()))
            {
                bool refused = !(fields.Length > 2 && fields[2] == LogOn.ToString()) && !request.Split('|').Any(field => field.StartsWith("UserID=") && field.Length > "UserID=".Length);
                feedSignedIn |= !refused;
                SendFeed(FeedMessage("GE", LogOn, refused ? "1" : "0", refused ? "0" : server.NewSessionId().ToString(), refused ? "User ID is required." : "Feed sign-in accepted."));
            }
            else if (fields.Length > 5 && int.TryParse(fields[2], out code) && (code == MultiFeedSubscribe || code == MultiFeedUnSubscribe))
            {
                string exchange = fields[5].Replace("RequestEnd", string.Empty);
                string[] codes = fields[3].Split('|');
                lock (feedSubscribed)
                {
                    foreach (Scrip scrip in server.Scrips.Where(s => s.Exchange == exchange && codes.Contains(s.Code)))
                    {
                        if (code == MultiFeedUnSubscribe)
                        {
                            feedSubscribed.Remove(scrip);
                        }
                        else if (!feedSubscribed.Contains(scrip))
                        {
                            feedSubscribed.Add(scrip);
                            SendFeed(FeedTick(scrip, feedRound));
                        }
                    }
                }
            }
            else
            {
                Console.WriteLine("TradeServer: no answer for feed request " + request.Split('|')[0]);
            }
        }

        /// <summary>A round of ticks for the scrips subscribed on the feed link, all in one packet.</summary>
        private void SendFeedTicks()
        {
            lock (feedSubscribed)
            {
                if (feedSubscribed.Count > 0)
                {
                    feedRound++;
                    SendFeed(string.Concat(feedSubscribed.Select(scrip => FeedTick(scrip, feedRound))));
                }
            }
        }

        /// <summary>
        /// A message of the feed in its text layout (as FeedStructures writes its records): the start "~~~", the session,
        /// the transaction code, the request id, the compression flag, the exchange, the time, the transaction code
        /// again (the field the client reads it from), then the body, closed by "###" and EOT.
        /// </summary>
        private static string FeedMessage(string exchange, int code, params object[] body)
        {
            return string.Join("|", new object[] { "~~~", "0", code, "0", "U", exchange, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), code }.Concat(body).Concat(new[] { "###" })) + MessageEnd;
        }

        /// <summary>
        /// A tick of the scrip at the round, as the feed's full market record (FeedStructures' NC7208 and NF7208): the market
        /// feed code 7208 in field 7, then the scrip code, book type, trading status, volume, last price, change indicator,
        /// price change, last quantity, last trade time, average price, best bid quantity and price, best offer quantity and
        /// price, close, open, high and low; then for an NSE cash or BSE scrip (the order of Constants.NCTickStruct) the
        /// yearly high and low, upper and lower circuit, previous trade time and quantity, total buy and sell quantities,
        /// price band and settlement price; for an NSE F&O contract (the order of Constants.NFTickStruct, which NFTick reads)
        /// the two costs of carry and the spot price (none given: 0), the open interest's time, value, high and low, previous
        /// trade time and quantity, the previous day's open interest, the change from it and its percent, total buy and sell
        /// quantities, settlement price, price change and its percent. Prices in rupees. The price steps up by 5 paise a round
        /// from the base price for 20 rounds and starts again; the quantity runs 1 to 10; the open interest runs from the
        /// previous day's 100000 up by 1000 a round with the price.
        /// </summary>
        private static string FeedTick(Scrip scrip, int round)
        {
            int price = scrip.Price + 5 * (round % 20), quantity = 1 + round % 10, change = price - scrip.Price, openInterest = 100000 + 1000 * (round % 20);
            Func<int, string> rupees = paise => (paise / 100m).ToString("0.00", System.Globalization.CultureInfo.InvariantCulture);
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            object[] rest = scrip.Exchange == "NF"
                ? new object[] { rupees(0), rupees(0), rupees(0), now, openInterest, 119000, 100000, now, quantity, 100000, openInterest - 100000,
                    rupees((openInterest - 100000) / 10), 1000 * quantity, 2000 * quantity, rupees(scrip.Price), rupees(change), rupees(change * 10000 / scrip.Price) }
                : new object[] { rupees(scrip.Price * 12 / 10), rupees(scrip.Price * 8 / 10), rupees(scrip.Price * 11 / 10), rupees(scrip.Price * 9 / 10), now,
                    quantity, 1000 * quantity, 2000 * quantity, 10, rupees(scrip.Price) };
            return FeedMessage(scrip.Exchange, MarketFeed, new object[] { scrip.Code, 1, 1, 100 * round + quantity, rupees(price), change < 0 ? "-" : "+",
                rupees(change), quantity, now, rupees(price), 10 * quantity, rupees(price - 5), 20 * quantity, rupees(price + 5), rupees(scrip.Price),
                rupees(scrip.Price), rupees(scrip.Price + 95), rupees(scrip.Price - 95) }.Concat(rest).ToArray());
        }

        /// <summary>The messages as one raw packet of the feed link: its whole length, the flag 'U', the messages.</summary>
        private void SendFeed(string messages)
        {
            byte[] payload = Encoding.Default.GetBytes(messages), packet = new byte[5 + payload.Length];
            Buffer.BlockCopy(BitConverter.GetBytes(packet.Length), 0, packet, 0, 4);
            packet[4] = (byte)'U';
            Buffer.BlockCopy(payload, 0, packet, 5, payload.Length);
            Send(packet);
        }
    }
}
