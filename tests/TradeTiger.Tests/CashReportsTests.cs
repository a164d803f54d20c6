using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using TradeServer;
using Xunit;
using OrderReportHeader = Pelralix.TradeTiger.Global.OrderReportHeader;
using ReportData = Pelralix.TradeTiger.Global.ReportData;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    // The cash reports of a session: the order window's text orders, then the requests the cash report windows send
    // (ReportData.CashReportRequest), answered by the stand-in server of stubs/TradeServer over the trading link
    // (CRawSClient) and read as the NC trade link reads them (NCTExchange.ParseData: the header, then the records from
    // field 9, joined with the '|' the link split them on and cut at "#!") with the program's report readers.
    public class CashReportsTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly CRawSClient link = new CRawSClient { EOL = "EOT" };
        private readonly List<string[]> replies = new List<string[]>();

        public CashReportsTests()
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

        // An order as the order window builds it (OrderControl.BuildOrder).
        private void Place(string orderId, string tradeType, string quantity, string price)
        {
            Send(new OrderReportHeader { SessionId = "1", TranCode = ((int)TradeRequestTranCode.NewOrder).ToString(), ClientCode = "C1", OrderID = orderId,
                ExchangeCode = "NC", ScripCode = "2885", ScripName = "RELIANCE", TradeType = tradeType, Quantity = quantity, Price = price }.ToString());
        }

        // A cash report as the report window asks for it; the reply's records, once its header is the one the NC link reads.
        private string[] Report(TradeRequestTranCode report)
        {
            string[] reply = Send(ReportData.CashReportRequest(report, "NC", "1", "C1"));
            OrderReportHeader header = OrderReportHeader.GetHeader(reply);
            Assert.Equal(new[] { "NCT", ((int)report).ToString(), ReportData.LastCashRequestID }, new[] { header.ExCode, header.ReplyCode, header.RequestNumber });
            string[] records = string.Join("|", reply, 9, reply.Length - 9).Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries);
            Assert.Equal(header.TotalRecord, records.Length.ToString());
            return records;
        }

        [Fact]
        public void TheOrderBookShowsTheOrderPlacedInTheSession()
        {
            Assert.Empty(Report(TradeRequestTranCode.OrderReport));
            Place("T8", "B", "10", "2450.00");
            Place("T9", "S", "0", "2450.00");

            OrderReportResponse row = new OrderReportResponse(Report(TradeRequestTranCode.OrderReport).Single());
            OrderReportHeader order = OrderReportHeader.Parse(row.ReportFlow);

            Assert.True(row.IsOrderReportStatus);
            Assert.Equal(new[] { "NC", "2885", "RELIANCE", "B", "10", "2450.00" }, new[] { order.ExchangeCode, order.ScripCode, order.ScripName, order.TradeType, order.Quantity, order.Price });
            Assert.Contains("SKOrderID=T8", row.ReportFlow.Split('|'));
            Assert.Contains("Status=Fully Executed", row.ReportFlow.Split('|'));
        }

        [Fact]
        public void TheTradeBookAndTheNetPositionShowTheSessionsFills()
        {
            Place("T1", "B", "10", "2450.00");
            Place("T2", "S", "4", "2460.50");

            // The trades in the tags TradeReportResponse reads (its dictionary helpers need WPF, so the pairs are read here).
            string[][] trades = Report(TradeRequestTranCode.TradeReport).Select(record => record.Split('|').Where(pair => pair.Length > 0).ToArray()).ToArray();
            Assert.Equal(2, trades.Length);
            Assert.Subset(new HashSet<string>(trades[0]), new HashSet<string> { "3438=T1-1", "15=T1", "111=B", "65=NC", "46=2885", "3477=10", "3518=2450.0000", "3537=24500.0000" });
            Assert.Subset(new HashSet<string>(trades[1]), new HashSet<string> { "15=T2", "111=S", "3477=4", "3518=2460.5000", "3537=9842.0000" });

            NetPositionReport position = new NetPositionReport(Report(TradeRequestTranCode.NetPositionReport).Single());
            string[] pairs = position.ReportFlow.Split('|');
            Assert.True(position.IsNetPosDetailStatus);
            Assert.Subset(new HashSet<string>(pairs), new HashSet<string> { "ScripCode=2885", "BuyQty=10", "BuyValue=24500.00", "SellQty=4", "SellValue=9842.00", "NetQty=6" });
        }

        [Fact]
        public void ReportsOpenOnlyInASessionTheLogInSet()
        {
            Assert.True(ReportData.HasSession(true, 3));
            Assert.False(ReportData.HasSession(false, 3));
            Assert.False(ReportData.HasSession(true, -1));
        }
    }
}
