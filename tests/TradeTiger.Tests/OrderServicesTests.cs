using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Xunit;

namespace TradeTiger.Tests
{
    public class OrderServicesTests
    {
        [Fact]
        public void AnNseFoBracketOrderTradesAsMisAndASamSellWins()
        {
            var order = new NFBracketOrder(Exchange.NSEFO, ProductType.MTF, null);
            order.BuySell = BuySellType.Buy;
            Assert.Equal(ProductType.TimeTrigger, order.ProductType);
            Assert.Equal(OrderTradeType.MISBuy, order.GetOrderTradeType());

            order.BuySell = BuySellType.Sell;
            Assert.Equal(OrderTradeType.MISSell, order.GetOrderTradeType());
            order.IsSAM = true;
            Assert.Equal(OrderTradeType.SAMSell, order.GetOrderTradeType());
        }
    }
}
