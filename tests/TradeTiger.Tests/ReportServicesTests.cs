using System;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Xunit;

namespace TradeTiger.Tests
{
    using CommodityOrderResponse = Pelralix.TradeTiger.TS.Commodity.OrderResponse;
    using EquityOrderResponse = Pelralix.TradeTiger.TS.Equity.OrderResponse;
    using Pelralix.TradeTiger.TS.Equity;

    public class ReportServicesTests
    {
        // A reply body as the trading server sends it: records split by the "#!" record
        // delimiter, each record "key=value|" pairs, closed by the server's end-of-report text.
        private const string OrderDetailReply =
            "ExchngOrderNo=1100000012|ActivityType=New|OrderStatus=Open|FilledQty=0|PendingQty=50|OrderPrice=101.50|#!" +
            "ExchngOrderNo=1100000012|ActivityType=Trade|OrderStatus=Executed|FilledQty=50|PendingQty=0|OrderPrice=101.50|#!" +
            "END OF REPORT";

        [Fact]
        public void OrderDetailReplyIsParsedIntoItsRecordsUpToTheEndOfReportText()
        {
            var records = OrderDetailReply.Split(new[] { "#!" }, StringSplitOptions.RemoveEmptyEntries)
                .Select(record => new OrderDetails(record)).ToList();

            var rows = records.TakeWhile(r => r.IsOrderDetailStatus).ToList();
            Assert.Equal(2, rows.Count);
            Assert.Equal(new[] { "New", "Trade" }, rows.Select(r => r.ActivityType));
            Assert.Equal("Executed", rows[1].OrderStatus);
            Assert.Equal("50", rows[1].FilledQty);
            Assert.Equal("101.50", rows[0].OrderPrice);

            var end = records.Last();
            Assert.False(end.IsOrderDetailStatus);
            Assert.Equal("END OF REPORT", end.ReportFlow);
        }

        [Fact]
        public void CommodityOrderConfirmationReadsItsFiveFieldsByPosition()
        {
            var response = new CommodityOrderResponse("10:15:02|MX4431|R01|Accepted|");

            Assert.True(response.IsParsed);
            Assert.Equal("10:15:02", response.ServerTime);
            Assert.Equal("MX4431", response.OrderID);
            Assert.Equal("R01", response.RMSCode);
            Assert.Equal("Accepted", response.Status);
            Assert.Equal(string.Empty, response.ErrorMsg);
        }

        [Fact]
        public void ShortCommodityConfirmationIsNotParsedButKeepsTheFieldsBeforeTheGap()
        {
            var response = new CommodityOrderResponse("10:15:02|MX4431");

            Assert.False(response.IsParsed);
            Assert.Equal("MX4431", response.OrderID);
            Assert.Null(response.Status);
        }

        [Fact]
        public void EquityOrderConfirmationKeepsEachFieldAsItsKeyValuePiece()
        {
            var response = new EquityOrderResponse("SKOrderID=55012|ExchangeOrderID=1100000012|Tag=|Status=N4:SUCCESS");

            Assert.True(response.IsOrderResponseStatus);
            Assert.Equal("55012", response.SKOrderID.Split('=')[1]);
            Assert.Equal("ExchangeOrderID=1100000012", response.ExchangeOrderID);
            Assert.Equal("Tag=", response.Tag);
            // A field the item did not carry reads empty, so callers that test for it skip it.
            Assert.Equal(string.Empty, response.RejectionReason);
        }

        [Fact]
        public void EmptyOrMalformedRecordsCarryNoRow()
        {
            Assert.False(new ObligationReport(string.Empty).IsDetailStatus);
            Assert.False(new EquityOrderResponse("N4:SUCCESS_POST_BULK:").Validation);

            var status = new StatusDetail("Status=Rejected|broken");
            Assert.True(status.IsSDStatus);
            Assert.Equal("Rejected", status.Status);
        }

        [Fact]
        public void CancelRequestWritesHeaderThenItsFieldsInOrderAndItsTag()
        {
            var request = new CancelOrder { Header = new OrderReportHeader(), CustomerID = "C1001", OrderID = "55012" };

            string text = request.ToString();

            Assert.EndsWith("81060=]16=]29=C1001]50=55012]65=]82=]97=]112=]135=]158=158]161=][CancelOrder]", text);
        }

        [Fact]
        public void CancelRequestWithoutHeaderIsEmpty()
        {
            Assert.Equal(string.Empty, new CancelOrder { CustomerID = "C1001" }.ToString());
        }

        [Fact]
        public void ObligationResponseReplacesTheBoundRowsAndNotifiesTheObligationReport()
        {
            var obligation = new Pelralix.TradeTiger.ReportServices.CashObligationNew();
            obligation.lstObligation.Add(new ObligationReport("ExchangeType=NSE|"));
            ReportsName notified = ReportsName.None;
            Pelralix.TradeTiger.ReportServices.EventNotifier.DataNotifierHandler handler = (name, data) => notified = name;
            Pelralix.TradeTiger.ReportServices.EventNotifier.OnDataNotifier += handler;
            try
            {
                obligation.ObligatiReportResponse(new System.Collections.Generic.List<ObligationReport>
                    { new ObligationReport("ExchangeType=BSE|"), new ObligationReport("ExchangeType=NSE|") });
            }
            finally { Pelralix.TradeTiger.ReportServices.EventNotifier.OnDataNotifier -= handler; }

            Assert.Equal(new[] { "BSE", "NSE" }, obligation.lstObligation.Select(o => o.ExchangeType));
            Assert.Equal(ReportsName.ObligatiRpt, notified);
        }

        // The F&O net position's columns as its header page carries them (the page opening with OK, the last name closed by
        // the unit separator's token); 25 and 31 are the table's key.
        private static readonly string[] NetPositionColumns =
        {
            "OK", "Exchange", "ScripCode", "InstrumentName", "BuyQty", "BuyValue", "BuyAvgRate", "SellQty", "SellValue", "SellAvgRate", "NetQty",
            "CFOpenPL", "CFPL", "CFQty", "CFRate", "CFSquareOffPL", "LTP", "MTM", "Multiplier", "NetUnrealizedPL", "PositionType", "PrevClose",
            "ProductType", "RealizedPL", "StrikePrice", "ContractSymbol", "UnrealizedPL", "Column27", "Column28", "Column29", "Column30",
            "ExpiryDate", "AvgTradePrice", "Divisor", "UnitSeperator",
        };

        private static string[] NetPositionRow(string contract)
        {
            string[] row = Enumerable.Repeat(string.Empty, NetPositionColumns.Length).ToArray();
            new[] { "1", "NF", contract, string.Empty, "50", "5000.00", "100.00", "0", "0.00", "0.00", "50" }.CopyTo(row, 0);
            row[25] = "NF " + contract;
            row[32] = "1";
            row[33] = "50";
            row[34] = "UnitSeperator";
            return row;
        }

        // A reply page of the F&O net position: nine header fields, then its rows.
        private static string[] NetPositionPage(string requestId, int rows, int total, params string[][] body)
        {
            return new[] { "ExCode=NCT", "ReplyCode=1", "TranCode=1", "RequestNumber=" + requestId, "RequestId=" + requestId, "Message=L",
                "RowCount=" + rows, "TotalRowCount=" + total, "MsgType=1" }.Concat(body.SelectMany(row => row)).ToArray();
        }

        [Fact]
        public void FnoNetPositionKeepsTheHeaderPagesOwnRowsAfterReplayingDataPagesThatCameFirst()
        {
            var reader = new Pelralix.TradeTiger.ReportServices.NFNetPostion();
            reader.Init(ReportsName.NCFONetPositionRpt);
            Pelralix.TradeTiger.ReportServices.ReportsUtility.AddLastRequestedID("NP7", ReportsName.NFNetPosition);

            // Two of the three rows come before the header page, which carries the third after its column names.
            reader.PreRexponceFromServer(NetPositionPage("NP7", 2, 3, NetPositionRow("35001"), NetPositionRow("35002")));
            reader.PreRexponceFromServer(NetPositionPage("NP7", 1, 3, NetPositionColumns, NetPositionRow("35003")));

            Assert.Equal(new[] { "NF 35001", "NF 35002", "NF 35003" },
                reader.dtNFNetPostionReport.Rows.Cast<System.Data.DataRow>().Select(row => (string)row["ContractSymbol"]).OrderBy(name => name));
        }

        [Fact]
        public void PortfoliosReadBeforeAnyPortfolioReplyAreNone()
        {
            Pelralix.TradeTiger.ReportServices.PortfolioData.Reference.ClearData();

            Assert.Null(Pelralix.TradeTiger.ReportServices.PortfolioData.Reference.GetLivePortfolio());
            Assert.Empty(Pelralix.TradeTiger.ReportServices.PortfolioData.Reference.GetCustomPortfolio());
            Assert.Null(Pelralix.TradeTiger.ReportServices.PortfolioData.Reference.GetPortfolioById("P1"));
        }
    }
}
