using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger.Global;
using BulkOrderRow = Pelralix.TradeTiger.BulkOrder.BulkOrderRow;
using BulkOrderRequestCommodity = Pelralix.TradeTiger.BulkOrder.BulkOrderRequestCommodity;
using RequestIDGenerator = Pelralix.TradeTiger.BulkOrder.RequestIDGenerator;
using Xunit;

namespace TradeTiger.Tests
{
    public class BulkOrderTests
    {
        // The commodity bulk order request: the header, then the request's values by position, each closed by <RS>.
        [Fact]
        public void CommodityBulkRequestWritesHeaderThenValuesInOrder()
        {
            var header = new OrderReportHeader { TranCode = "1221", UserID = "U1" };
            var request = new BulkOrderRequestCommodity { Header = header, OrderType = "N", Exchange = "MX", ClientType = "C" };

            Assert.Equal(header.ToString() + "N<RS>MX<RS><RS><RS><RS>C<RS></BULKORDERREQUEST>", request.ToString());
            Assert.Equal(string.Empty, new BulkOrderRequestCommodity { OrderType = "N" }.ToString());
        }

        // The last order of a commodity bulk request is closed by <RS> alone: its <FS> goes.
        [Fact]
        public void TheLastOrderOfACommodityBulkRequestIsClosedByTheRecordSeparator()
        {
            var header = new OrderReportHeader { TranCode = "1221", UserID = "U1" };
            var order = new BulkorderItemComm { OrderID = "R1_1", OrderQty = "10" };
            var request = new BulkOrderRequestCommodity { Header = header, OrderType = "N" };
            request.Orders.Add(order);

            Assert.StartsWith(header.ToString() + order + "<RS>N<RS>", request.ToString());
        }

        // Each order the composer sends gets a request id of its trans code, its exchange and a
        // count that rises with every request, so no two requests share an id.
        [Fact]
        public void EachSentOrderGetsItsTransCodeExchangeAndTheNextCount()
        {
            string first = RequestIDGenerator.getRequestID("1221", "NC");
            string second = RequestIDGenerator.getRequestID("1221", "NC");

            Assert.StartsWith("1221NC", first);
            Assert.Equal(int.Parse(first.Substring(6)) + 1, int.Parse(second.Substring(6)));
        }

        // The composer's order grid, with the columns its SetInstrumentsList gives the table it binds.
        internal static DataTable Grid(params object[][] rows)
        {
            var grid = new DataTable();
            grid.Columns.Add("IsBuy", typeof(bool));
            foreach (string column in new[] { "Instrument", "Quantity", "Diclose", "PriceCondition", "Price1", "Trigger1", "GTDActive" })
                grid.Columns.Add(column);
            grid.Columns.Add("DTEnd", typeof(DateTime));
            foreach (object[] row in rows)
                grid.Rows.Add(row);
            return grid;
        }

        // The rows the composer sends go out as one bulk request: the header, then one order a row with its scrip code,
        // side, quantity, price and validity.
        [Fact]
        public void TheComposedRowsGoOutAsOneBulkRequest()
        {
            DataTable grid = Grid(
                new object[] { true, "RELIANCE", "10", "", "LIMIT", "2450.5", "", "True", new DateTime(2026, 3, 5) },
                new object[] { false, "INFY", "5", "1", "MARKET", "0", "", "", DBNull.Value });

            var header = new OrderReportHeader { TranCode = "20191", RequestNumber = "R7" };
            BulkOrderRequestCommodity request = BulkOrderRow.ToRequest(grid.Rows.Cast<DataRow>(), "NC", s => s == "RELIANCE" ? "2885" : null, "C1", header);

            Assert.Equal(2, request.Orders.Count);
            BulkorderItemComm buy = request.Orders[0], sell = request.Orders[1];
            Assert.Equal(new[] { "R7_1", "C1", "2885", "NC", "B", "10", "2450.5", "LIMIT", "05/03/2026" }, new[] { buy.OrderID, buy.CustomerID, buy.Token, buy.ExchangeCode, buy.BuySell, buy.OrderQty, buy.OrderPrice, buy.OrderType, buy.GTD });
            Assert.Equal(new[] { "INFY", "S", "0", "MARKET", "1", "" }, new[] { sell.Token, sell.BuySell, sell.OrderPrice, sell.OrderType, sell.DisclosedQty, sell.GTD });
            string text = request.ToString();
            Assert.StartsWith(header.ToString() + buy + "<FS>" + sell, text);
            Assert.EndsWith("</BULKORDERREQUEST>", text);
        }
    }

    // A bulk of the composer's rows goes over the trading link (CRawSClient) to the stand-in server of stubs/TradeServer, as
    // btnSend_Click builds it (BulkOrderRow.ToRequest) on the exchange the composer chooses when it opens (the first of its
    // exchange list, BulkOrderRow.Exchanges), and is answered on that exchange's trade link (NCT, NSE cash) with a record for
    // each row; the header is read with the program's reader (OrderReportHeader.GetHeader). The records are the NC trade
    // link's to cut (NCTExchange.ParseData, which hands their order responses through OnBulkOrderReponse to the composer's
    // reader DispalyCashBulkOrder, matched to the sent rows by RowIndex): ParseData does not run under Mono (its body reads
    // TradeTigerClient, whose fields hold WPF types), so no test reads them; the order record's reader (OrderResponse) is
    // ReportServicesTests'. The composer, its order check IsAllValidated with it, is a WPF control and does not load under
    // Mono: the two rows are ones that check takes, one side, a quantity and the right price each.
    public class BulkOrderServerTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly TradeServer.Server server;
        private readonly Pelralix.TradeTiger.CRawSClient link = new Pelralix.TradeTiger.CRawSClient { EOL = "EOT" };
        private readonly List<string[]> replies = new List<string[]>();

        public BulkOrderServerTests()
        {
            File.WriteAllLines(scripsFile, new[] { "NC|EQ|2885|RELIANCE|245000" });
            server = new TradeServer.Server(TradeServer.Scrip.Load(scripsFile), 0);
            server.Start();
            var connected = new ManualResetEventSlim();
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

        [Fact]
        public void ABulkOfTwoRowsIsAnsweredOnItsExchangesTradeLinkWithARecordForEachRow()
        {
            DataTable grid = BulkOrderTests.Grid(
                new object[] { true, "RELIANCE", "10", "", "LIMIT", "2450.5", "", "", DBNull.Value },
                new object[] { true, "INFY", "5", "", "MARKET", "0", "", "", DBNull.Value });
            var header = new OrderReportHeader { TranCode = ((int)Constants.TradeRequestTranCode.BulkOrderRequest).ToString(), RequestNumber = "R9", SessionId = "1", UserID = "U1" };
            string exchange = BulkOrderRow.Exchanges[0].ExchShortName;
            BulkOrderRequestCommodity request = BulkOrderRow.ToRequest(grid.Rows.Cast<DataRow>(), exchange, s => s == "RELIANCE" ? "2885" : "1594", "C1", header);

            link.SendBytes(Encoding.Default.GetBytes(request.ToString()));
            string[] reply;
            lock (replies)
            {
                while (replies.Count == 0)
                    Assert.True(Monitor.Wait(replies, Wait));
                reply = replies[0];
            }

            OrderReportHeader replyHeader = OrderReportHeader.GetHeader(reply);
            Assert.Equal(new[] { "NCT", header.TranCode, "R9", "2" }, new[] { replyHeader.ExCode, replyHeader.ReplyCode, replyHeader.RequestNumber, replyHeader.TotalRecord });
            Assert.Equal(new[] { "0", "1" }, request.Orders.Select(order => order.RowIndex));
        }
    }
}
