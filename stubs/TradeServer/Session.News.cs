// The stand-in's answers to the news pages' requests on the feed link (part of the stand-in for the feed server): the
// news page's headline request (NewsEvents.SendRequest), the IPO page's list requests (IPO.SendRequest, getRequest)
// and the macro events request (MacroEvents.SendRequest), which the client's NewEvents writes (the news header, the
// fields joined by \x0001, the end marker), are answered from the data file beside the program (news.txt) in the feed's
// text layout that the pages read (their UpdateData): the start token, the news type, the code, the request id, the
// compression flag, the exchange, the reply's time, the code the page's request was raised with (the client routes the
// reply on it: TradeTigerClient.IntegrateNewsData), the page's header fields, then its rows. A page that holds the data
// already (its marker or version is sent) gets what is newer, or an empty reply.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Pelralix.TradeTiger.NewsandEventsNew;
using ModuleType = Pelralix.TradeTiger.Global.Constants.ModuleType;
using RequestTranCode = Pelralix.TradeTiger.Global.Constants.RequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The lines of the data file (news.txt beside the program) split into their fields; '#' opens a comment.</summary>
        private static readonly Lazy<string[][]> NewsData = new Lazy<string[][]>(() =>
            File.ReadAllLines(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "news.txt")).Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith("#")).Select(line => line.Split('|')).ToArray());

        /// <summary>
        /// The reply (ended by EOT) to a news page's request, or null when the request is none of theirs (no news header):
        /// the macro events request names the common client in its second parameter, an IPO request starts with its
        /// index "0" after the five named fields, the news request with its operation.
        /// </summary>
        internal string AnswerNews(string request)
        {
            int start = request.IndexOf(CConstants.DataDelimeter), end = request.IndexOf(CConstants.EndDataDelimeter);
            if (!request.StartsWith(CConstants.StartDelimeter) || start < 0 || end < start)
            {
                return null;
            }
            start += CConstants.DataDelimeter.Length;
            string[] fields = request.Substring(start, end - start).Split('\x0001');
            if (fields.Length > 4 && fields[1] == ClientType.Common.ToString())
            {
                return MacroEvents(fields[4]);
            }
            if (fields.Length > 9 && fields[5] == "0")
            {
                return IpoList((ModuleType)int.Parse(fields[7]), fields.Skip(8).Take(2).Any(version => version != "0"));
            }
            return fields.Length > 9 && fields[8] == "0" ? Headlines(fields[9]) : null;
        }

        /// <summary>
        /// The headlines newer than the marker (the last news id the page holds, "0" for none): the counts of the whole
        /// batch, of this reply and the row reached (all one reply), the response type 0 (headlines), the last news id,
        /// then six fields a headline: news id, headline, scrip, date (today at the file's time), short header, exchange.
        /// </summary>
        private static string Headlines(string marker)
        {
            long held = long.Parse(marker);
            string[][] news = NewsData.Value.Where(f => f[0] == "news" && long.Parse(f[1]) > held).ToArray();
            string count = news.Length.ToString(), last = news.Length > 0 ? news.Last()[1] : marker;
            IEnumerable<object> rows = news.SelectMany(f => new object[] { f[1], f[2], f[3], DateTime.Today.Add(TimeSpan.Parse(f[4])).ToString("yyyy-MM-dd'T'HH:mm:ssK"), f[5], f[6] });
            return NewsMessage(RequestTranCode.SubscribeData, DateTime.Now.ToString("dd-MM-yyyy"), new object[] { count, count, count, count, "0", "0", last }.Concat(rows));
        }

        /// <summary>
        /// An IPO list (Constants.ModuleType): its records' count twice, none more, validated, the list, its version "1",
        /// then the records as the file gives them; a page that holds the list (a version sent) gets no records and no
        /// version.
        /// </summary>
        private static string IpoList(ModuleType list, bool isHeld)
        {
            string[][] records = isHeld ? new string[0][] : NewsData.Value.Where(f => f[0] == "ipo" && f[1] == list.ToString()).ToArray();
            string count = records.Length.ToString();
            return NewsMessage(RequestTranCode.Subscribe, DateTime.Now.ToString("yyyyMMddHHmmss"),
                new object[] { count, count, "0", "1", (int)list, isHeld ? string.Empty : "1" }.Concat(records.SelectMany(f => f.Skip(2))));
        }

        /// <summary>
        /// The macro events of the day: their count for the batch and this reply, one packet, none pending, the event
        /// layout 2, the batch's sequence number 1, then four fields an event: title, date (today at the file's time),
        /// description, status. A page that holds a batch (its sequence number sent) gets none, with the sequence number
        /// "0" of an empty reply.
        /// </summary>
        private static string MacroEvents(string sequenceNumber)
        {
            bool isHeld = sequenceNumber != "EXTERNAL" && sequenceNumber != string.Empty;
            string[][] events = isHeld ? new string[0][] : NewsData.Value.Where(f => f[0] == "macro").ToArray();
            string count = events.Length.ToString();
            IEnumerable<object> rows = events.SelectMany(f => new object[] { f[1], DateTime.Today.Add(TimeSpan.Parse(f[2])).ToString("d-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture), f[3], f[4] });
            return NewsMessage(RequestTranCode.EventsNews, DateTime.Now.ToString("dd-MMM-yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                new object[] { count, count, "1", "0", "2", isHeld ? "0" : "1" }.Concat(rows));
        }

        /// <summary>A news page's reply in the feed's text layout, news type 0, on the NSE cash exchange, closed by "###" and EOT.</summary>
        private static string NewsMessage(RequestTranCode code, string time, IEnumerable<object> body)
        {
            return string.Join("|", new object[] { "~~~", "0", (int)code, "0", "U", "NC", time, (int)code }.Concat(body).Concat(new[] { "###" })) + MessageEnd;
        }
    }
}
