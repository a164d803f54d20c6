namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The product codes an F&amp;O order row carries in its OrderType column; NFOrders rescales the
    /// prices of the commodity MIS and NRML rows. Each code holds its own name.
    /// </summary>
    public static class AccessCode
    {
        public static class EquitySubProductCode
        {
            public const string COMMODITY_MIS_SUBPRODUCT_CODE = "COMMODITY_MIS_SUBPRODUCT_CODE";
            public const string COMMODITY_NRML_SUBPRODUCT_CODE = "COMMODITY_NRML_SUBPRODUCT_CODE";
        }
    }
}
