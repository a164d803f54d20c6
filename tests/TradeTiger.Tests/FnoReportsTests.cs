using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using TradeServer;
using Xunit;
using DynaPreRequestHeader = Pelralix.TradeTiger.Global.DynaPreRequestHeader;
using OrderReportHeader = Pelralix.TradeTiger.Global.OrderReportHeader;
using ReportData = Pelralix.TradeTiger.Global.ReportData;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    // The F&O reports of a session: the order window's text orders, then the report services' requests (the fetch
    // header and the DynaPreRequestHeader fields, as PreRequest.GetMXRepRequest builds them and the client's
    // OnPreReqsend sends them), answered by the stand-in server over the trading link and read as the report's reader
    // reads its page (NFOrders, NFNetPostion: they read Global.Constants, whose WPF fields do not load under Mono).
    public class FnoReportsTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly CRawSClient link = new CRawSClient { EOL = "EOT" };
        private readonly List<string[]> replies = new List<string[]>();

        public FnoReportsTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000" });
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

        private string[] Send(string request)
        {
            link.SendBytes(Encoding.Default.GetBytes(request));
            lock (replies)
            {
                while (replies.Count == 0)
                    Assert.True(Monitor.Wait(replies, Wait));
                string[] reply = replies[0];
                replies.RemoveAt(0);
                return reply;
            }
        }

        private void Place(string orderId, string exchange, string tradeType, string quantity, string price)
        {
            Send(new OrderReportHeader { SessionId = "1", TranCode = ((int)TradeRequestTranCode.NewOrder).ToString(), ClientCode = "C1", OrderID = orderId,
                ExchangeCode = exchange, ScripCode = exchange == "NC" ? "2885" : "35001", ScripName = "NIFTY FUT", TradeType = tradeType, Quantity = quantity, Price = price }.ToString());
        }

        // The report's page, once its header is the one the report route reads (NCTExchange: ExCode, the report reply
        // code; RequestUtilityNew.UpdateReportResponce: Message L and the request's id): the column names from field 9 up
        // to the first holding the row end, then the rows of that many fields.
        private List<string[]> Report(string type, string rowEnd, out OrderReportHeader header)
        {
            string id = type + "N" + DateTime.Now.Ticks;
            string[] reply = Send(new DynaPreRequestHeader { Header = new OrderReportHeader { FetchSessionId = "1", RequestId = id, ReportSegment = "N" }, PType = type }.ToString());
            header = OrderReportHeader.GetHeader(reply);
            Assert.Equal(new[] { "NCT", ((int)TradeRequestTranCode.ADMIN_SHARE_OBLIGATIONS).ToString(), "L", id }, new[] { header.ExCode, header.ReplyCode, header.Message, header.RequestId });
            string[] page = reply.Skip(9).ToArray();
            int width = Array.FindIndex(page, field => field.Contains(rowEnd)) + 1;
            Assert.Equal(0, page.Length % width);
            return Enumerable.Range(0, page.Length / width).Select(row => page.Skip(row * width).Take(width).ToArray()).ToList();
        }

        [Fact]
        public void TheFnoOrderBookShowsTheDerivativeOrdersPlacedInTheSession()
        {
            OrderReportHeader header;
            Assert.Single(Report("903", "RE", out header));
            Place("F1", "NF", "B", "50", "101.50");
            Place("F2", "NF", "S", "0", "101.50");
            Place("C1", "NC", "B", "10", "2450.00");

            List<string[]> page = Report("903", "RE", out header);

            Assert.Equal(new[] { "13230", "ClOrdId", "Exchange", "ScripCode", "TradeType", "Quantity" }, page[0].Take(6));
            Assert.Equal(new[] { "1", "F1", "NF", "35001", "B", "50" }, page[1].Take(6));
            Assert.Equal("101.50", page[1][Array.IndexOf(page[0], "Price")]);
            Assert.Equal(new[] { "1", "1" }, new[] { header.DataRecordCnt, header.TotalRecordCnt });
        }

        [Fact]
        public void TheFnoNetPositionNetsTheSessionsFillsOfAContract()
        {
            Place("F1", "NF", "B", "50", "100.00");
            Place("F2", "NF", "S", "20", "110.00");

            OrderReportHeader header;
            List<string[]> page = Report("904", "UnitSeperator", out header);
            Func<string, string> column = name => page[1][Array.IndexOf(page[0], name)];

            Assert.Equal(35, page[0].Length);
            Assert.Equal(new[] { "OK", "ContractSymbol", "ExpiryDate" }, new[] { page[0][0], page[0][25], page[0][31] });
            Assert.Equal(new[] { "50", "5000.00", "20", "2200.00", "30" }, new[] { column("BuyQty"), column("BuyValue"), column("SellQty"), column("SellValue"), column("NetQty") });
            // The reader divides field 32 by field 33: the average traded price, 7200 / 70.
            Assert.Equal(new[] { "NF 35001", "7200.00", "70" }, new[] { page[1][25], page[1][32], page[1][33] });
            Assert.Equal(new[] { "1", "1" }, new[] { header.RowCount, header.TotalRowCount });
        }

        [Fact]
        public void TheLimitStatementShowsTheStartingLimitLessWhatTheOrdersUsed()
        {
            Place("C1", "NC", "B", "10", "2450.00");
            Place("C2", "NC", "S", "4", "2460.50");
            Place("F1", "NF", "B", "50", "100.00");

            // The limit statement window's request (CashReportWindow.ShowWindow), answered on the NC link's margin reply
            // (NCTExchange: MarginResponse, the last cash request's number, one record of MarginReport's pairs).
            string[] reply = Send(ReportData.CashReportRequest(TradeRequestTranCode.MarginResponse, "NC", "1", "C1"));
            OrderReportHeader header = OrderReportHeader.GetHeader(reply);
            string[] limits = string.Join("|", reply, 9, reply.Length - 9).Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries).Single().Split('|');

            Assert.Equal(new[] { "NCT", ((int)TradeRequestTranCode.MarginResponse).ToString(), ReportData.LastCashRequestID }, new[] { header.ExCode, header.ReplyCode, header.RequestNumber });
            Assert.Subset(new HashSet<string>(limits), new HashSet<string> { "CurrentCashBalance=1000000.00", "IntraDayUsedEQ=14658.00", "IntraDayUsedFO=5000.00", "Total=980342.00" });
        }
    }
}
