namespace Pelralix.TradeTiger.OrderServices
{
    public static class OrderHelper
    {
        /// <summary>
        /// Margin figures apply to an order whose scrip info is of a margin kind (equity or
        /// derivative margin), not to the investment kinds or to an order without scrip info.
        /// </summary>
        public static bool IsMarginApplicable(IScripInfo scripInfo)
        {
            return scripInfo is EquityMarginScripInfo || scripInfo is DerivativeMarginScripInfo;
        }
    }
}
