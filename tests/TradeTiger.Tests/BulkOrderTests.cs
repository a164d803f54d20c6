using Pelralix.TradeTiger.Global;
using BulkOrderRequestCommodity = Pelralix.TradeTiger.BulkOrder.BulkOrderRequestCommodity;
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
    }
}
