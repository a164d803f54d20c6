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
            [Fact]
        public void ACashOrderTradesAsIntradayOrCompulsoryDeliveryOnTheCashExchangesOnly()
        {
            var order = new NormalOrder(Exchange.NSE, ProductType.Compulsory_Delivery, null) { BuySell = BuySellType.Buy };
            Assert.Equal(OrderTradeType.P, order.GetOrderTradeType());
            order.BuySell = BuySellType.Sell;
            Assert.Equal(OrderTradeType.Z, order.GetOrderTradeType());

            // A commodity or currency order has no compulsory-delivery code: it trades as intraday.
            var commodity = new NormalOrder(Exchange.MCX, ProductType.Compulsory_Delivery, null) { BuySell = BuySellType.Buy };
            Assert.Equal(OrderTradeType.W, commodity.GetOrderTradeType());
            commodity.BuySell = BuySellType.Sell;
            Assert.Equal(OrderTradeType.X, commodity.GetOrderTradeType());

            // Any other sell is a regular sell, and a SAM sell wins over the product.
            var currency = new NormalOrder(Exchange.NSECURR, ProductType.Delivery, null) { BuySell = BuySellType.Sell };
            Assert.Equal(OrderTradeType.R, currency.GetOrderTradeType());
            currency.IsSAM = true;
            Assert.Equal(OrderTradeType.M, currency.GetOrderTradeType());
        }

        [Fact]
        public void AnOrderWithAnOrderPriceIsALimitOrderAndOneWithoutIsAMarketOrder()
        {
            var order = OrderFactory.GetOrderObject(Exchange.NSE, AdvOrderType.Normal, null, ProductType.Delivery);
            order.OrderPrice = 1250.50m;
            Assert.Equal(OrderPriceType.Limit, order.OrderPriceType);

            // A stop-loss market order: a trigger price but no order price.
            order.OrderPrice = 0m;
            order.TriggerPrice = 1240m;
            Assert.Equal(OrderPriceType.Market, order.OrderPriceType);
        }

        [Fact]
        public void ATrailingStopLossOrderTakesItsMarginKindFromItsExchangeAndDropsAStaleMargin()
        {
            var order = new TSLOrder(Exchange.NSE, ProductType.Futures, null);
            Assert.Equal(Constants.SegmentType.Cash, order.MarginType);
            order.RiskMargin = new DerivativeRiskMargin { BuyMarginReq = 1200m, DisplayBuyMarginReq = 1200m, SpanValue = 800m };

            order.Exchange = Exchange.NSEFO;

            Assert.Equal(Constants.SegmentType.Derivatives, order.MarginType);
            Assert.Equal(0m, order.RiskMargin.BuyMarginReq);
            Assert.Equal(0m, order.RiskMargin.DisplayBuyMarginReq);
            Assert.Equal(0m, ((DerivativeRiskMargin)order.RiskMargin).SpanValue);

            order.BuySell = BuySellType.Buy;
            Assert.Equal(OrderTradeType.BO, order.GetOrderTradeType());
            order.BuySell = BuySellType.Sell;
            order.IsSAM = true;
            Assert.Equal(OrderTradeType.SCO, order.GetOrderTradeType());
        }
    }
}
