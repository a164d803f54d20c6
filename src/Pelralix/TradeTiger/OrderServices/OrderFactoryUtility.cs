using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Builds the order objects the per-exchange factories hand out: a normal order, a stop (trailing stop-loss) order,
    /// a triggered bracket order (its NSEFO form on NSEFO), a bracket with trailing stop and the NSEFO cover order.
    /// </summary>
    public static class OrderFactoryUtility
    {
        public static NormalOrder GetNormalOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            return new NormalOrder(exchange, productType, plan);
        }

        public static IOrder GetOnStopOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            return new TSLOrder(exchange, productType, plan);
        }

        public static IOrder GetCashOnStopOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            return new TSLOrder(exchange, productType, plan);
        }

        public static IOrder GetOnTriggerOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            if (exchange == Exchange.NSEFO)
                return new NFBracketOrder(exchange, productType, plan);
            return new BracketOrder(exchange, productType, plan);
        }

        public static IOrder GetOnTriggerStopOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            return new BracketTSLOrder(exchange, productType, plan);
        }

        public static IOrder GetCashOnTriggerStopOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            return new BracketTSLOrder(exchange, productType, plan);
        }

        public static IOrder GetShareesBasketOrder(Exchange exchange, ProductType productType, IPlan plan)
        {
            return new NFCoverOrder(exchange, productType, plan);
        }

        /// <summary>
        /// Cash orders go out with the terminal's CTCL id, which is the platform id of this program.
        /// </summary>
        public static void SetCTCLID(IOrder order, ProductType productType)
        {
            if (order != null) order.CTCLID = GeneralParameters.iTC64Id;
        }

        public static void SetOriginalPlatForm(IOrder order, string platform)
        {
            if (order != null) order.OriginalPlatform = platform;
        }
    }
}
