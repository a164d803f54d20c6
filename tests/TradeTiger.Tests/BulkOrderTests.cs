using System;
using System.Data;
using System.Linq;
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
        private static DataTable Grid(params object[][] rows)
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

        // The rows the composer sends are checked, then go out as one bulk request: the header, then one order a row
        // with its scrip code, side, quantity, price and validity.
        [Fact]
        public void TheComposedRowsAreCheckedAndGoOutAsOneBulkRequest()
        {
            DataTable grid = Grid(
                new object[] { true, "RELIANCE", "10", "", "LIMIT", "2450.5", "", "True", new DateTime(2026, 3, 5) },
                new object[] { false, "INFY", "5", "1", "MARKET", "0", "", "", DBNull.Value });
            Assert.All(grid.Rows.Cast<DataRow>(), row => Assert.Null(BulkOrderRow.Validate(row)));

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

        // A row without a whole positive quantity, a limit row without a price and a market row with one stop the send.
        [Fact]
        public void ARowWithoutQuantityOrWithTheWrongPriceIsRefused()
        {
            DataTable grid = Grid(
                new object[] { true, "A", "0", "", "LIMIT", "10", "", "", DBNull.Value },
                new object[] { true, "B", "1.5", "", "LIMIT", "10", "", "", DBNull.Value },
                new object[] { true, "C", "3", "", "LIMIT", "0", "", "", DBNull.Value },
                new object[] { true, "D", "3", "", "MARKET", "5", "", "", DBNull.Value });

            Assert.Equal(new[] { BulkOrderRow.NoQuantity, BulkOrderRow.NoQuantity, BulkOrderRow.NoPrice, BulkOrderRow.MarketPrice },
                grid.Rows.Cast<DataRow>().Select(BulkOrderRow.Validate));
        }
    }
}
