// TradeServer: the stand-in for the Ignite scan server. The scanner's requests come on the trading link, in the layout
// TradeTigerClient.Scanner writes them: "CustomerLogin,<session>,<code>,<code>|,NEW_ORDER_ID_LABEL,9441|<client>|...",
// fields split on ',' and '|' and closed by the text 13993 the client writes last. A scan is registered or deleted under
// the code 3027 or 3059 (field 8 the action, 1 or 2): a registration carries the picked indices (11), the scan's query
// (12), its name (14) and its trade type (15); a deletion the scan's id (10). A scan is run under the code 3028 with its id
// (8). The query is the scan's conditions as the scanner window writes them, "_<operator>_<left>_<right>__", joined by
// " AND" or " OR ": each operator and study under its code, which is its name (ScannerConstant.gq), the right side a
// study or a plain number. The answers go on the client's feed link, as feed messages (Session.Feed.cs: FeedMessage):
// to a registration or deletion, under the request's code, field 8 the action, 9 SUCCESS (IgniteConst.SUCCESS) and 10
// the scan's id, name, trade type and update time joined by '$', or a reason after another result; to a run, under the
// scanner result code (RequestTranCode.SCANNERRESULTRESPONSE), field 8 PARAM_MAXREC, 9 and 10 the number of scrips, 11
// the scan's name, 12 its id and 13 the codes of the NSE cash scrips of the file whose current values meet the scan
// (the values of their latest tick on that link: last, open, high, low and average price, volume), joined by ':'; a
// scan it does not know gets field 8 FAILURE, 9 its id, 10 the reason.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace TradeServer
{
    internal sealed partial class Session
    {
        private const string ScanRequestStart = "CustomerLogin,", ScanRequestEnd = "13993", ScanSucceeded = "SUCCESS", ScanFailed = "FAILURE";

        /// <summary>The codes of the scanner's requests and of a scan's result (Constants.RequestTranCode).</summary>
        private const int ScanRegister = 3027, ScanRun = 3028, ScanNormal = 3059, ScanResult = 3047222;

        /// <summary>The studies a condition names, each with the place of its value in a tick (FeedTick: the NC7208 record).</summary>
        private static readonly Dictionary<string, int> ScanStudies = new Dictionary<string, int>
        {
            { "NULL_LTP", 12 }, { "NULL_ATP", 17 }, { "NULL_OPN", 23 }, { "NULL_HGP", 24 }, { "High", 24 }, { "NULL_LWP", 25 }, { "Low", 25 }, { "NULL_V", 11 },
        };

        /// <summary>The sessions that are clients' feed links, where the scan server's answers go.</summary>
        private static readonly List<Session> feedLinks = new List<Session>();

        /// <summary>The scans registered on this link: id, then name, trade type and query.</summary>
        private readonly Dictionary<string, string[]> scans = new Dictionary<string, string[]>();

        /// <summary>
        /// A scanner request of the trading link, answered on the client's feed link; false when the text is none. A
        /// session whose text is the feed link's is kept as the feed link of its server.
        /// </summary>
        private bool AnswerScanner(string request)
        {
            if (request.StartsWith(FeedRequestStart))
            {
                lock (feedLinks)
                {
                    if (!feedLinks.Contains(this))
                    {
                        feedLinks.Add(this);
                    }
                }
                return false;
            }
            if (!request.StartsWith(ScanRequestStart))
            {
                return false;
            }
            string[] fields = request.Split(',', '|');
            int last = fields.Length - 1;
            fields[last] = fields[last].EndsWith(ScanRequestEnd) ? fields[last].Substring(0, fields[last].Length - ScanRequestEnd.Length) : fields[last];
            Session link = FeedLink();
            int code;
            string answer = null;
            if (link != null && fields.Length > 10 && int.TryParse(fields[2], out code))
            {
                if (code == ScanRun)
                {
                    answer = link.RunScan(fields[8], scans);
                }
                else if ((code == ScanRegister || code == ScanNormal) && fields[8] == "1" && fields.Length > 15)
                {
                    answer = Register(code, fields[12], fields[14], fields[15]);
                }
                else if ((code == ScanRegister || code == ScanNormal) && fields[8] == "2")
                {
                    string[] scan;
                    bool known = scans.TryGetValue(fields[10], out scan) && scans.Remove(fields[10]);
                    answer = known ? ScanAnswer(code, "2", fields[10], scan) : FeedMessage("NC", code, "2", ScanFailed, "No scan " + fields[10] + " is registered.");
                }
            }
            try
            {
                if (answer == null)
                {
                    Console.WriteLine("TradeServer: no answer for scanner request " + request);
                }
                else
                {
                    link.SendFeed(answer);
                }
            }
            catch (IOException)
            {
                link.Close();
            }
            catch (ObjectDisposedException)
            {
            }
            return true;
        }

        /// <summary>The client's feed link on this server: the latest one still open.</summary>
        private Session FeedLink()
        {
            lock (feedLinks)
            {
                feedLinks.RemoveAll(link => !link.client.Connected);
                return feedLinks.LastOrDefault(link => link.server == server);
            }
        }

        /// <summary>A scan registered: a new id, or the id of the scan of that name already registered, which it replaces.</summary>
        private string Register(int code, string query, string name, string tradeType)
        {
            if (string.IsNullOrEmpty(query))
            {
                return FeedMessage("NC", code, "1", ScanFailed, "The scan " + name + " has no condition.");
            }
            string id = scans.Where(scan => scan.Value[0] == name).Select(scan => scan.Key).FirstOrDefault() ?? "US" + (scans.Count + 1);
            scans[id] = new[] { name, tradeType, query };
            return ScanAnswer(code, "1", id, scans[id]);
        }

        private static string ScanAnswer(int code, string action, string id, string[] scan)
        {
            return FeedMessage("NC", code, action, ScanSucceeded, string.Join("$", id, scan[0], scan[1], DateTime.Now.ToString("yyyyMMddHHmmss")));
        }

        /// <summary>The result of a registered scan over the NSE cash scrips of the file, at this feed link's latest tick.</summary>
        private string RunScan(string id, Dictionary<string, string[]> registered)
        {
            string[] scan;
            if (!registered.TryGetValue(id, out scan))
            {
                return FeedMessage("NC", ScanResult, ScanFailed, id, "No scan " + id + " is registered.");
            }
            List<string> codes = server.Scrips.Where(scrip => scrip.Exchange == "NC" && Meets(scan[2], FeedTick(scrip, feedRound).Split('|'))).Select(scrip => scrip.Code).ToList();
            return FeedMessage("NC", ScanResult, "PARAM_MAXREC", codes.Count, codes.Count, scan[0], id, string.Join(":", codes));
        }

        /// <summary>Whether a tick meets the query: all of its conditions when they are joined by AND, one when by OR.</summary>
        private static bool Meets(string query, string[] tick)
        {
            bool any = query.Contains("__ OR ");
            IEnumerable<bool> met = query.Split(new[] { " AND", " OR " }, StringSplitOptions.RemoveEmptyEntries).Select(condition => MeetsCondition(condition.Trim(), tick));
            return any ? met.Any(value => value) : met.All(value => value);
        }

        /// <summary>
        /// One condition "_operator_left_right__": the left study's value in the tick compared with the right study's or
        /// the number. An operator that needs past values (Inside, CrossOver, CrossUnder, Between) or a study it does not
        /// compute is not met.
        /// </summary>
        private static bool MeetsCondition(string condition, string[] tick)
        {
            string[] parts = condition.Trim('_').Split(new[] { '_' }, 2);
            string left = parts.Length < 2 ? null : ScanStudies.Keys.FirstOrDefault(study => parts[1].StartsWith(study + "_"));
            decimal a, b;
            if (left == null || !ScanValue(left, tick, out a) || !ScanValue(parts[1].Substring(left.Length + 1), tick, out b))
            {
                return false;
            }
            switch (parts[0])
            {
                case "Equal": return a == b;
                case "NotEqual": return a != b;
                case "GreaterThan": return a > b;
                case "GreaterThanOrEqual": return a >= b;
                case "LessThan": return a < b;
                case "LessThanOrEqual": return a <= b;
                default: return false;
            }
        }

        private static bool ScanValue(string operand, string[] tick, out decimal value)
        {
            int place;
            return decimal.TryParse(ScanStudies.TryGetValue(operand, out place) ? tick[place] : operand, NumberStyles.Number, CultureInfo.InvariantCulture, out value);
        }
    }
}
