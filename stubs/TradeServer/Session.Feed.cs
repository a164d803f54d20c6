// TradeServer's answers on the feed link (part of the stand-in for the feed server): the requests that the client's feed
// link writes (CRawClient.CompressRequest: "Request_Start|CompressedRequestFlag|" + the request deflated and in base64 +
// "|EOT") are read, the feed sign-in and the (un)subscription of scrips answered (a chart's history request too: Session.Chart.cs;
// the news pages' requests: Session.News.cs), and the subscribed scrips get a tick a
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
                    string request = new CXceed().Decompress(parts.Last().Replace("EOTReplacement", MessageEnd));
                    AnswerFeedRequest(request);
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
            string history = ChartHistory(request.Split('|')), news = AnswerNews(request);
            int code;
            if (history != null)
            {
                SendFeed(history);
            }
            else if (news != null)
            {
                SendFeed(news);
            }
            else if (request.Contains("PasswordChangeFlag=" + (int)Constants.TradeRequestTranCode.LoginNew) || (fields.Length > 2 && fields[2] == LogOn.ToString()))
            {
                bool refused = !(fields.Length > 2 && fields[2] == LogOn.ToString()) && !request.Split('|').Any(field => field.StartsWith("UserID=") && field.Length > "UserID=".Length);
                SendFeed(FeedMessage("GE", LogOn, LogOn.ToString(), refused ? "1" : "0", refused ? "0" : server.NewSessionId().ToString(), refused ? "User ID is required." : "Feed sign-in accepted."));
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
        /// the transaction code, the request id, the compression flag, the exchange, the time, the message's type (the
        /// code again, or a tick's feed type), then the body, closed by "###" and EOT.
        /// </summary>
        private static string FeedMessage(string exchange, int code, string type, params object[] body)
        {
            return string.Join("|", new object[] { "~~~", "0", code, "0", "U", exchange, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), type }.Concat(body).Concat(new[] { "###" })) + MessageEnd;
        }

        /// <summary>
        /// A tick of the scrip at the round, in the layout the client's tick of an NC scrip reads (NCTick.ParseFeed: the
        /// feed type FULL_MARKET_SCRIP in field 7, the scrip in field 8, then total buy and sell quantities, best bid
        /// price and quantity, a reason, best offer quantity and price, the trade time, previous close, open, previous
        /// open, high, previous high, four bids, two offers, the change in percent and in value, the bid and offer times,
        /// the price change and its percent; prices in paise). The price steps up by 5 paise a round from the base price
        /// for 20 rounds and starts again; the quantity runs 1 to 10.
        /// </summary>
        private static string FeedTick(Scrip scrip, int round)
        {
            int price = scrip.Price + 5 * (round % 20), quantity = 1 + round % 10, change = price - scrip.Price;
            string now = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            return FeedMessage(scrip.Exchange, MarketFeed, "FULL_MARKET_SCRIP", scrip.Code, 10 * quantity, 20 * quantity, price - 5, quantity, string.Empty, quantity, price + 5, now,
                scrip.Price, scrip.Price, scrip.Price, scrip.Price + 95, scrip.Price + 95, price - 5, price - 10, price - 15, price - 20, price + 5, price + 10,
                change * 10000 / scrip.Price, change, now, 0, change, change * 10000 / scrip.Price);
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
