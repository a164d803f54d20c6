// The stand-in's answer to a chart's history request: the feed link's request (CRawClient.CompressRequest: Request_Start,
// CompressedRequestFlag, the request compressed by CXceed, EOT) that TradeTigerClient.BuildAndSendGraphRequest builds
// (GraphRequestHeader, session, code, code and exchange, GraphRequestFlag, exchange, scrip, GraphRequestTerminator) is
// answered for a scrip of the scrips file with bars computed from its base price and a counter, in the feed's text
// layout that the client reads (ChartDataHolder.ReadGraphReply): a daily reply (DailyGraph) written by the program's own
// FeedStructures.Chart3012, an intraday reply (IntradayGraph) with GraphHeaderStruct's fields and nine fields a bar. The
// reply goes as a raw packet of the feed link (Session.Feed.cs reads the request and sends the packet).
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using FeedStructures;
using Pelralix.TradeTiger.Global;
using RequestTranCode = Pelralix.TradeTiger.Global.Constants.RequestTranCode;

namespace TradeServer
{
    internal sealed partial class Session
    {
        /// <summary>The bars of a history reply: one a minute from the open for an intraday reply, one a day for a daily one.</summary>
        internal const int HistoryBars = 30;

        // The value of the client's Constants.GraphRequestHeader that the history request carries: Constants also holds
        // WPF brushes, so the stand-in, which runs where WPF is missing, does not read it.
        private const string GraphRequestHeader = "GraphRequestHeader";

        /// <summary>
        /// The reply message to a history request's fields (ended by EOT), or null when they are no history request of
        /// a known scrip: the request's code (field 2, DailyGraph or IntradayGraph), its exchange and scrip (fields 5
        /// and 6). The message opens with the feed's start token (FeedStructures' StartDelimiter).
        /// </summary>
        internal string ChartHistory(string[] request)
        {
            int code;
            if (request.Length < 7 || request[0] != GraphRequestHeader || !int.TryParse(request[2], out code))
            {
                return null;
            }
            Scrip scrip = server.Scrips.FirstOrDefault(s => s.Exchange == request[5] && s.Code == request[6]);
            if (scrip == null)
            {
                return null;
            }
            string sessionId = request[1];
            if (code == (int)RequestTranCode.DailyGraph)
            {
                return DailyHistory(scrip, sessionId) + MessageEnd;
            }
            return code == (int)RequestTranCode.IntradayGraph ? IntradayHistory(scrip, sessionId) + MessageEnd : null;
        }

        /// <summary>The price of the counter'th bar: up 5 paise a bar from the base price for 20 bars, then again.</summary>
        private static int BarPrice(Scrip scrip, int counter)
        {
            return scrip.Price + 5 * (counter % 20);
        }

        /// <summary>The trading day of the bars: today, or the Friday before a weekend.</summary>
        private static DateTime TradingDay()
        {
            DateTime day = DateTime.Today;
            while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
            {
                day = day.AddDays(-1);
            }
            return day;
        }

        /// <summary>
        /// Minute bars of the trading day from the open (09:15): the counter'th opens at the close before it (the
        /// base price for the first) and closes at BarPrice, its range 5 paise wider on each side, 1 to 10 traded.
        /// </summary>
        private static string IntradayHistory(Scrip scrip, string sessionId)
        {
            int code = (int)RequestTranCode.IntradayGraph;
            DateTime day = TradingDay();
            StringBuilder reply = new StringBuilder("~~~|");
            reply.Append(string.Join("|", sessionId, code, "0", "U", scrip.Exchange, day.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture),
                code, HistoryBars, HistoryBars, 1, scrip.Code)).Append('|');
            for (int counter = 0; counter < HistoryBars; counter++)
            {
                int close = BarPrice(scrip, counter), open = counter == 0 ? scrip.Price : BarPrice(scrip, counter - 1);
                reply.Append(string.Join("|", day.ToString("yyyyMMdd"), day.AddMinutes(9 * 60 + 15 + counter).ToString("HH:mm:ss"), Rupees(close),
                    1 + counter % 10, Rupees(close), Rupees(open), Rupees(Math.Max(open, close) + 5), Rupees(Math.Min(open, close) - 5), Rupees(close))).Append('|');
            }
            return reply.Append("###").ToString();
        }

        /// <summary>The daily bars of the last trading days up to the trading day, oldest first, priced as the minute bars.</summary>
        private static string DailyHistory(Scrip scrip, string sessionId)
        {
            Chart3012 reply = new Chart3012();
            reply.Header.SessionID = sessionId;
            reply.Header.TranCode = (int)RequestTranCode.DailyGraph;
            reply.Header.RequestId = "0";
            reply.Header.CompressionIndicator = "U";
            reply.Exchange = scrip.Exchange;
            reply.DateTime = (TradingDay() - new DateTime(1980, 1, 1)).TotalSeconds;
            reply.TranCode = (int)RequestTranCode.DailyGraph;
            reply.TotalRecord = reply.CurrentRecord = HistoryBars;
            reply.IsLastPacket = 1;
            reply.Scripcode = int.Parse(scrip.Code);
            DateTime day = TradingDay();
            for (int counter = HistoryBars - 1; counter >= 0; counter--, day = day.AddDays(-1))
            {
                while (day.DayOfWeek == DayOfWeek.Saturday || day.DayOfWeek == DayOfWeek.Sunday)
                {
                    day = day.AddDays(-1);
                }
                int close = BarPrice(scrip, counter), open = counter == 0 ? scrip.Price : BarPrice(scrip, counter - 1);
                reply.DailyChart.Insert(0, new DailyChart { TradedDate = int.Parse(day.ToString("yyyyMMdd")), OpenPrice = open, HighPrice = Math.Max(open, close) + 5,
                    LowPrice = Math.Min(open, close) - 5, LastTradedPrice = close, Quantity = 1 + counter % 10, TradedValue = (1 + counter % 10) * close / 100 });
            }
            DailyChart last = reply.DailyChart.Last();
            reply.Open = last.OpenPrice;
            reply.High = last.HighPrice;
            reply.Low = last.LowPrice;
            reply.Close = last.LastTradedPrice;
            reply.Quantity = last.Quantity;
            reply.CAData.Add(new CADataBase());
            return reply.ToString();
        }

        private static string Rupees(int paise)
        {
            return (paise / 100m).ToString("0.00", CultureInfo.InvariantCulture);
        }
    }
}
