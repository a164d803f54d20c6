using Pelralix.TradeTiger.TS.Derivatives;
using Xunit;

namespace TradeTiger.Tests
{
    // The F&O order report: each reply row is "key=value|" pairs read over the row's defaults.
    public class DerivativesTests
    {
        [Fact]
        public void OrderReportRowIsReadOverItsDefaultsAndWrittenBackInTheirOrder()
        {
            var row = new OrderReportResponse("Status=F| OrderQty = 50 |noise|Remark=late|");

            Assert.True(row.IsParsed);
            string text = row.ToString();
            Assert.StartsWith("OrderToken=|DateTime=|Status=F|OrderType=|", text);
            Assert.Contains("|OrderQty=50|OrderPrice=0.00|ExecQty=0|", text);
            Assert.EndsWith("|RMSCode=|Remark=late|", text);

            Assert.False(new OrderReportResponse("END OF REPORT").IsParsed);
        }
            [Fact]
        public void AnOrderRequestGoesOutAsItsTypeThenEveryKeyInItsSeededOrder()
        {
            var order = new NewOrder { Header = new Pelralix.TradeTiger.Global.OrderReportHeader(), CustomerID = "C1001", TranType = "B", OrderQty = "50", OrderPrice = "101.50" };

            string text = order.ToString();

            // The header stays out of the text; unset keys go out empty and the message ends with its terminator.
            Assert.StartsWith("Pelralix.TradeTiger.TS.Derivatives.NewOrderAAI\u00a5\u00a7CLICODE\u00a5C1001\u00a7DP_ID\u00a5\u00a7", text);
            Assert.Contains("TRANTYPE\u00a5B\u00a7ORDERQTY\u00a550\u00a7DQORDERQTY\u00a5\u00a7ORDERPRICE\u00a5101.50\u00a7", text);
            Assert.EndsWith("MSGRDATA\u00a5\u00a7\u00f8", text);
        }

        [Fact]
        public void ATradeBookRowIsReadOverItsDefaultsAndAMissingAmountIsZero()
        {
            var row = new TradeDetailReportResponse("SDSBCD=T7781|SDORBPID=55012|SDEXCH=NSEFO|SDEXQT=75|SDEXPR=101.5|SDOPTTYP = CE |");

            Assert.True(row.IsParsed);
            Assert.Equal("T7781", row.TradeId);
            Assert.Equal("55012", row.OrderId);
            Assert.Equal("NSEFO", row.Exchange);
            Assert.Equal(75L, row.ExecQty);
            Assert.Equal(101.5f, row.ExecPrice);
            Assert.Equal("CE", row.OptionType);
            Assert.Equal(0f, row.TradeValue);

            Assert.False(new TradeDetailReportResponse("END OF REPORT").IsParsed);
        }

        [Fact]
        public void ABulkOrderRepliesErrorTextKeepsItsEqualsSigns()
        {
            var reply = new BulkOrderResponse("OrderID=O1|ErrorString=Qty=0 not allowed|");

            Assert.True(reply.IsParsed);
            Assert.Equal("Qty=0 not allowed", reply.ErrorString);
        }
    }
}
