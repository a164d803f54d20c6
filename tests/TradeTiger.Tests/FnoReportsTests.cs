using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using Pelralix.TradeTiger;
using Pelralix.TradeTiger.OrderReport;
using TradeServer;
using Xunit;
using Constants = Pelralix.TradeTiger.Global.Constants;
using OrderReportHeader = Pelralix.TradeTiger.Global.OrderReportHeader;
using PreRequest = Pelralix.TradeTiger.ReportServices.PreRequest;
using ReportData = Pelralix.TradeTiger.Global.ReportData;
using ReportsName = Pelralix.TradeTiger.Global.ReportsName;
using RequestUtilityNew = Pelralix.TradeTiger.ReportServices.RequestUtilityNew;
using TradeRequestTranCode = Pelralix.TradeTiger.Global.Constants.TradeRequestTranCode;

namespace TradeTiger.Tests
{
    // The F&O reports of a session: the order window's text orders, then the reports as the program asks for them and
    // reads them (RequestUtilityNew's readers: NFOrders, NFNetPostion), answered by the stand-in server over the trading link.
    public class FnoReportsTests : IDisposable
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(10);
        private readonly string scripsFile = Path.GetTempFileName();
        private readonly Server server;
        private readonly CRawSClient link = new CRawSClient { EOL = "EOT" };
        private readonly List<string[]> replies = new List<string[]>();

        private static readonly RequestUtilityNew Reports = RequestUtilityNew.ObjRequestUtilityNew;

        // The client registers the report readers once (TradeTigerClient.InitApp); each test's session starts with them cleared.
        static FnoReportsTests()
        {
            Reports.ProcessAddIntoHashtablePreRequest();
        }

        public FnoReportsTests()
        {
            Reports.ClearRptDataTables();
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

        // A report as the program asks for it and reads it: the reader builds the request (PreRequest.PreRequestToServer,
        // which files the request's id under the report), the client sends it on the trading link and hands the reply to the
        // report services (NCTExchange: RequestUtilityNew.UpdateReportResponce), which give it to the reader by that id.
        private OrderReportHeader Report(PreRequest reader, ReportsName name)
        {
            string[] reply = Send(reader.PreRequestToServer(name));
            Reports.UpdateReportResponce(reply);
            return OrderReportHeader.GetHeader(reply);
        }

        [Fact]
        public void TheFnoOrderBookShowsTheDerivativeOrdersPlacedInTheSession()
        {
            Place("F1", "NF", "B", "50", "101.50");
            Place("F2", "NF", "S", "0", "101.50");
            Place("C1", "NC", "B", "10", "2450.00");

            OrderReportHeader header = Report(Reports.oNFOrders, ReportsName.NCFOOrderReport);
            DataTable table = Reports.oNFOrders.dtNFOrderReport;

            Assert.Equal(new[] { "1", "1" }, new[] { header.DataRecordCnt, header.TotalRecordCnt });
            Assert.Equal(new[] { "13230", "ClOrdId", "Exchange", "ScripCode", "TradeType", "Quantity" }, table.Columns.Cast<DataColumn>().Take(6).Select(column => column.ColumnName));
            DataRow order = table.Rows.Cast<DataRow>().Single();
            Assert.Equal(new object[] { "1", "F1", "NF", "35001", "B", "50" }, order.ItemArray.Take(6));
            Assert.Equal("101.50", order["Price"]);
            Assert.Equal("ClOrdId", table.PrimaryKey.Single().ColumnName);
        }

        [Fact]
        public void ACommodityReportListsTheSessionsCommodityOrders()
        {
            Place("M1", "MX", "B", "10", "5400.00");
            Place("X1", "NX", "S", "5", "3100.00");
            Place("R1", "RN", "B", "1", "83.25");
            Place("F1", "NF", "B", "50", "101.50");

            Report(Reports.oNFOrders, ReportsName.NCFOOrderReport);

            // The commodity ribbon's reports open under the NCDEX name (MainWindow.StringResources.NCDName): their rows are
            // the MCX and NCDEX orders, whose Exchange column holds the exchange codes.
            DataView rows = new GeneralVM { Exchange = Constants.NCDEX }.ExchangeRows(Reports.oNFOrders.dtNFOrderReport);
            Assert.Equal(new[] { "M1", "X1" }, rows.Cast<DataRowView>().Select(row => (string)row["ClOrdId"]));
        }

        [Fact]
        public void TheFnoNetPositionNetsTheSessionsFillsOfAContract()
        {
            Place("F1", "NF", "B", "50", "100.00");
            Place("F2", "NF", "S", "20", "110.00");

            OrderReportHeader header = Report(Reports.oNFNetPostion, ReportsName.NCFONetPositionRpt);
            DataRow position = Reports.oNFNetPostion.dtNFNetPostionReport.Rows.Cast<DataRow>().Single();

            Assert.Equal(new[] { "1", "1" }, new[] { header.RowCount, header.TotalRowCount });
            Assert.Equal(new object[] { "50", "5000.00", "20", "2200.00", "30", "NF 35001" },
                new[] { position["BuyQty"], position["BuyValue"], position["SellQty"], position["SellValue"], position["NetQty"], position["ContractSymbol"] });
            // The reader divides field 32 by field 33: the average traded price, 7200 / 70.
            Assert.Equal(7200m / 70, Convert.ToDecimal(position[32]));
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
