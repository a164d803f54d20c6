using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The market segments of the order exchanges: cash market, futures and options, currency
    /// derivatives and commodity.
    /// </summary>
    public enum MarketSegmentID
    {
        CM,
        FO,
        CD,
        CO
    }

    public static class CommonFuctions
    {
        /// <summary>The segment of the exchange, as Global's margin type names it.</summary>
        public static MarketSegmentID GetMarketSegmentID(Exchange exchange)
        {
            switch (Globals.GetMarginType(exchange, default(Global.ProductType)))
            {
                case Constants.SegmentType.Derivatives:
                    return MarketSegmentID.FO;
                case Constants.SegmentType.Currency:
                    return MarketSegmentID.CD;
                case Constants.SegmentType.Commodity:
                    return MarketSegmentID.CO;
                default:
                    return MarketSegmentID.CM;
            }
        }
    }
}
