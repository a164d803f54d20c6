using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Commodity;
using Xunit;

namespace TradeTiger.Tests
{
    // Cancelling a commodity order from the order book: the request is the header, then its twelve
    // fields in a fixed order as "key=value|", then CRLF.
    public class CommodityTests
    {
        [Fact]
        public void ACancelRequestCarriesTheOrderItCancelsInItsFixedFieldOrder()
        {
            var request = new CancelOrder { Header = new OrderReportHeader(), CustomerID = "C1001", OrderID = "MX4431", ExchangeCode = "MCX", TriggerPrice = "0" };
            // A field set twice keeps the last value.
            request.OrderID = "MX4432";

            Assert.Equal("ExchCd=C1001|DPId=|DPClntId=|SKOrdNo=MX4432|ExchSegCd=MCX|DiscQty=|TriggerPrice=0|ExeQty=|Uniqe_Ref_No=|Uniqe_Ref_Id=|RMS_Cd=|CTCL_NO=|\r\n", request.ToString());
        }

        [Fact]
        public void ACancelRequestWithoutHeaderIsEmpty()
        {
            Assert.Equal(string.Empty, new CancelOrder { OrderID = "MX4431" }.ToString());
        }
    }
}
