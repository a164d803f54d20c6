namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The margin kind of an order, from the segment its exchange trades in: cash on the cash
    /// exchanges, a derivative margin on the futures and options, currency and commodity ones.
    /// </summary>
    public static partial class Globals
    {
        public static Constants.SegmentType GetMarginType(Exchange exchange, ProductType productType)
        {
            switch (exchange)
            {
                case Exchange.NSEFO:
                case Exchange.BSEFO:
                    return Constants.SegmentType.Derivatives;
                case Exchange.NSECURR:
                case Exchange.MCXCURR:
                    return Constants.SegmentType.Currency;
                case Exchange.MCX:
                case Exchange.NCDEX:
                    return Constants.SegmentType.Commodity;
                default:
                    return Constants.SegmentType.Cash;
            }
        }

        public static bool IsDerivativeOrder(Constants.SegmentType marginType)
        {
            return marginType != Constants.SegmentType.Cash;
        }
    }
}
