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
        public static MarketSegmentID GetMarketSegmentID(Exchange exchange)
        {
            switch (exchange)
            {
                case Exchange.NSEFO:
                case Exchange.BSEFO:
                    return MarketSegmentID.FO;
                case Exchange.NSECURR:
                case Exchange.MCXCURR:
                    return MarketSegmentID.CD;
                case Exchange.MCX:
                case Exchange.NCDEX:
                    return MarketSegmentID.CO;
                default:
                    return MarketSegmentID.CM;
            }
        }
    }
}
