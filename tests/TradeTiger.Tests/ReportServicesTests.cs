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
    }
}
