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
    }
}
