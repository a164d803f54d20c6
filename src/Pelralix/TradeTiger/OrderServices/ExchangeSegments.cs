using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The segment an order's exchange trades in, under the names the orders' SegmentName lists
    /// (NSECM, BSECM, NSEFO, NFOCD, BSEFO, BSECUR); other exchanges go by their own name.
    /// </summary>
    public static class ExchangeSegments
    {
        public static string GetExchangeSegment(Exchange exchange, ProductType productType)
        {
            switch (exchange)
            {
                case Exchange.NSE:
                case Exchange.NSECM:
                    return "NSECM";
                case Exchange.BSE:
                case Exchange.BSECM:
                    return "BSECM";
                case Exchange.NSECURR:
                    return "NFOCD";
                default:
                    return exchange.ToString();
            }
        }

        /// <summary>
        /// Whether the exchange is a cash market (CM) one.
        /// </summary>
        public static bool IsSegmentCMID(Exchange exchange)
        {
            return CommonFuctions.GetMarketSegmentID(exchange) == MarketSegmentID.CM;
        }
    }
}
