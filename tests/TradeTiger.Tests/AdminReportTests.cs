using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.Global;
using TradeServer;
using Xunit;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    // The admin report lists the server's reply rows, each a pipe-delimited record of its columns.
    public class AdminReportTests
    {
        [Fact]
        public void AnAdminReportRowIsSplitIntoItsColumnsAndANullRowIsNotParsed()
        {
            var row = new AdminReportResponse("C1001|NSE|2885|B|50|101.50|");

            Assert.True(row.IsParsed);
            Assert.Equal(new object[] { "C1001", "NSE", "2885", "B", "50", "101.50", "" }, row.Records);

            var broken = new AdminReportResponse(null);
            Assert.False(broken.IsParsed);
            Assert.Null(broken.Records);
        }

        // The admin report's request (AdminReportRep.btnShow_Click: the trading header with the report as TranCode, its
        // id as RequestNumber and the client asked for) goes over the trading link to the stand-in server, which lists
        // the orders it answered; the reply is read as the NSE cash trade link reads it (NCTExchange.ParseData): the
        // header, then the body from the tenth field, cut into records at "#!": the column row, then a row an order.
        [Fact]
        public void TheAdminOrderBookListsTheOrdersTheServerAnsweredForTheClientAsked()
        {
            string scrips = Path.GetTempFileName();
            File.WriteAllLines(scrips, new[] { "NC|EQ|2885|RELIANCE|245000" });
            using (Server server = new Server(Scrip.Load(scrips), 0))
            {
                server.Start();
                CRawSClient link = new CRawSClient { EOL = "EOT" };
                List<string[]> replies = new List<string[]>();
                ManualResetEventSlim connected = new ManualResetEventSlim();
                link.OnConnected += (sender, e) => connected.Set();
                link.OnDataIn += (sender, e) => { string[] fields = link.TakeReply(e); if (fields != null) lock (replies) { replies.Add(fields); Monitor.PulseAll(replies); } };
                link.Connect(IPAddress.Loopback.ToString(), server.Ports[0]);
                Assert.True(connected.Wait(TimeSpan.FromSeconds(10)));
                Func<OrderReportHeader, string[]> ask = request =>
                {
                    link.SendBytes(Encoding.Default.GetBytes(request.ToString()));
                    lock (replies)
                    {
                        while (replies.Count == 0)
                            Assert.True(Monitor.Wait(replies, TimeSpan.FromSeconds(10)));
                        string[] reply = replies[0];
                        replies.RemoveAt(0);
                        return reply;
                    }
                };
                string newOrder = ((int)TradeRequestTranCode.NewOrder).ToString(), orderBook = ((int)TradeRequestTranCode.ADMIN_ORDER_BOOK).ToString();
                ask(new OrderReportHeader { TranCode = newOrder, ClientCode = "C1", OrderID = "T1", ExchangeCode = "NC", ScripCode = "2885", ScripName = "RELIANCE", TradeType = "B", Quantity = "10", Price = "2450.00" });
                ask(new OrderReportHeader { TranCode = newOrder, ClientCode = "C2", OrderID = "T2", ExchangeCode = "NC", ScripCode = "2885", ScripName = "RELIANCE", TradeType = "S", Quantity = "0", Price = "2451.00" });
                Func<string, string[][]> report = client =>
                {
                    string[] reply = ask(new OrderReportHeader { TranCode = orderBook, RequestNumber = "R" + client, SessionId = "1", ClientCode = client });
                    OrderReportHeader header = OrderReportHeader.GetHeader(reply);
                    string[] records = string.Join("|", reply, 9, reply.Length - 9).Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries);
                    Assert.Equal(new[] { "NCT", orderBook, "R" + client, (records.Length - 1).ToString() }, new[] { header.ExCode, header.ReplyCode, header.RequestNumber, header.TotalRecord });
                    Assert.Equal("ClientCode|OrderID|Exchange|ScripCode|ScripName|BuySell|Quantity|Price|Status", records[0]);
                    return records.Skip(1).Select(record => new AdminReportResponse(record).Records.Cast<string>().ToArray()).ToArray();
                };

                Assert.Equal(new[] { new[] { "C1", "T1", "NC", "2885", "RELIANCE", "B", "10", "2450.00", "Accepted" } }, report("C1"));
                Assert.Equal(new[] { "T1 Accepted", "T2 Rejected" }, report(string.Empty).Select(row => row[1] + " " + row[8]));
                link.Disconnect();
            }
            File.Delete(scrips);
        }
    }
}
