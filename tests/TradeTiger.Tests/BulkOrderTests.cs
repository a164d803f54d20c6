using Pelralix.TradeTiger.Global;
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
    }
}
