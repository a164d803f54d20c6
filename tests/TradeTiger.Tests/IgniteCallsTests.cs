using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.TradeHunter;
using Pelralix.TradeTiger.XltOption;
using TradeServer;
using Xunit;
using MessengerHeader = Pelralix.TradeTiger.Global.MessengerHeader;
using OrderReportHeader = Pelralix.TradeTiger.Global.OrderReportHeader;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    // The Ignite calls of a session: the XLT option and TradeHunter requests (RequestforXltOption, RequestforTradeHunter:
    // a messenger header over the order report header, then the request's data) and a generated hit list, answered by the stand-in of
    // stubs/TradeServer over the trading link and read as the general trade link reads them (GETExchange.IgniteReply: the
    // body from field 9, its records read by IgniteReplyParsers).
    public class IgniteCallsTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly CRawSClient link = new CRawSClient { EOL = "EOT" };
        private readonly List<string[]> replies = new List<string[]>();

        public IgniteCallsTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000", "NC|EQ|1594|INFY|150000" });
            server = new Server(Scrip.Load(scripsFile), 0);
            server.Start();
            ManualResetEventSlim connected = new ManualResetEventSlim();
            link.OnConnected += (sender, e) => connected.Set();
            link.OnDataIn += (sender, e) => { string[] fields = link.TakeReply(e); if (fields != null) lock (replies) { replies.Add(fields); Monitor.PulseAll(replies); } };
            link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
            Assert.True(connected.Wait(Wait));
        }

        public void Dispose()
        {
            link.Disconnect();
            server.Dispose();
            File.Delete(scripsFile);
        }

        // The body of the reply under the code asked for, as GETExchange.IgniteReply joins it.
        private string Ask(OrderReportHeader header, string data, TradeRequestTranCode reply)
        {
            return Ask(new MessengerHeader { Header = header }.ToString() + data + "|", reply);
        }

        private string Ask(string request, TradeRequestTranCode reply)
        {
            link.SendBytes(Encoding.Default.GetBytes(request));
            string[] fields;
            lock (replies)
            {
                while (replies.Count == 0)
                    Assert.True(Monitor.Wait(replies, Wait));
                fields = replies[0];
                replies.RemoveAt(0);
            }
            Assert.Equal(((int)reply).ToString(), OrderReportHeader.GetHeader(fields).TranCode);
            return string.Join("|", fields, 9, fields.Length - 9);
        }

        private string AskXlt(TradeRequestTranCode code, string data, TradeRequestTranCode reply)
        {
            return Ask(new OrderReportHeader { SessionId = "1", MessageID = ((int)code).ToString(), UserID = "U1", ClientCode = "U1" }, data, reply);
        }

        // XltOptCall (the program's reader of these records) does not load under Mono: the fields are read at the places its
        // constructor reads them.
        private static string[][] Records(string body)
        {
            return body.Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries).Select(record => record.Split('|')).ToArray();
        }

        [Fact]
        public void XltCallsComeFromTheirReplyAndAnUpdatedCallComesBack()
        {
            string core = AskXlt(TradeRequestTranCode.XltOptionCoreRequest, "U1|0", TradeRequestTranCode.XltOptionCoreRequest);
            Assert.StartsWith("1|EOM|1|Momentum|Strategy|1|EOR|", core);

            string[][] calls = Records(AskXlt(TradeRequestTranCode.XltOptionCallRequest, "U1", TradeRequestTranCode.XltOptionCallRequest));
            Assert.Equal(new[] { "1", "2" }, calls.Select(call => call[0]));
            Assert.All(calls, call => Assert.Equal(38, call.Length));
            Assert.Equal(new[] { "2885", "RELIANCE" }, new[] { calls[0][2], calls[0][3] });
            Assert.Equal(new[] { "2450.00", "2499.00", "2548.00", "2425.50" }, calls[0].Skip(14).Take(4));
            Assert.Equal(DateTime.Today, DateTime.ParseExact(calls[0][13], "dd-MM-yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture).Date);

            // The call watch's update item sends the call's record (XltOptCall.ToString: each field closed by '|'); the
            // server sends it back as a call.
            calls[1][26] = "Book half";
            string[] updated = Records(AskXlt(TradeRequestTranCode.IgniteLiveUpdated, string.Concat(calls[1].Select(field => field + "|")), TradeRequestTranCode.XltOptionCallRequest)).Single();
            Assert.Equal(calls[1], updated);
        }

        [Fact]
        public void GeneratedHitListComesBackWithItsIdsAndFillsItsRows()
        {
            // The generator's new hit list (IgniteHitListGenerate.btnCreate_Click): its record, '$', each row (the twelve
            // fields of IgniteHitListDetail.ToString) followed by ':' and the detail separator, the last two characters cut;
            // sent as TradeTigerClient.SendTradeRequest sends it.
            IgniteHitList hitList = new IgniteHitList { Name = "Levels", Exchange = "NC", ScripCode = 2885, ScripName = "RELIANCE", TransType = 2, ActionType = "I" };
            Func<string, string> row = zone => "0\t0\t" + zone + "\tDaily\t101.5\t99.25\t2\tBand\t2021-02-01\t2021-02-05\t2021-02-03 02:30:00\t0:DSEX_FS";
            string request = hitList + "$" + row("Demand") + row("Supply");
            OrderReportHeader header = new OrderReportHeader { SessionId = "1", TransactionCode = ((int)TradeRequestTranCode.TTIgniteHitListNew).ToString(), Message = request.Substring(0, request.Length - 2) };

            List<IgniteHitListDetail> rows;
            IgniteHitList reply = IgniteReplyParsers.HitList(Ask(header.ToString(), TradeRequestTranCode.TTIgniteHitListNew), out rows);

            // Read as GETExchange.HitListReply reads it before the hit list stores take it: a new id, marked inserted
            // (IgniteBusinessObjects.AddIgniteHitList adds only those), the rows under their hit list with ids of their own.
            Assert.True(reply.HitListID > 0);
            Assert.Equal((byte)DataItemAction.Inserted, reply.UpdateFlag);
            Assert.Equal(new object[] { "Levels", "NC", 2885, "RELIANCE", 2 }, new object[] { reply.Name, reply.Exchange, reply.ScripCode, reply.ScripName, reply.TransType });
            Assert.Equal(new[] { "Demand", "Supply" }, rows.Select(level => level.ZoneName));
            Assert.All(rows, level => Assert.Equal(reply.HitListID, level.IhlHitListID));
            Assert.Equal(2, rows.Select(level => level.DetailID).Where(id => id > 0).Distinct().Count());
            Assert.Equal(101.5m, rows[1].PriceOne);
        }

        [Fact]
        public void TradeHunterCallsComeFromTheirReply()
        {
            OrderReportHeader header = new OrderReportHeader { LoggedInSessionID = "1", TransactionCode = ((int)TradeRequestTranCode.TradeHunterCallWatch).ToString(), SessionID = "1001" };
            List<THCallDetails> calls = IgniteReplyParsers.TradeHunterCalls(Ask(header, "U1|0|0", TradeRequestTranCode.TradeHunterCallWatch));

            Assert.Equal(2, calls.Count);
            THCallDetails call = calls[1];
            Assert.Equal(2, call.CallID);
            Assert.Equal((int)Pelralix.TradeTiger.TradeHunter.CallStatuses.Open_Ideas, call.CallStatus);
            Assert.True(call.IsLive);
            Assert.Equal("INFY", call.Symbol);
            Assert.Equal(1594, call.ScripCode);
            Assert.Equal(1530f, call.Target1);
            Assert.Equal(1485f, call.Stoploss);
            Assert.Equal(DateTime.Today, call.CallInitiatedDateTime.Date);
        }
    }
}
