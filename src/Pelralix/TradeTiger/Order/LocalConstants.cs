namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The order window's texts and order-type, validity and exchange names of another version's local constants; each holds its own name.
    /// </summary>
    public static class LocalConstants
    {
        public const string BULK_ORDER_ADD_MANUAL = "BULK_ORDER_ADD_MANUAL";
        public const string BULK_ORDER_REFERENCE_HEADER = "BULK_ORDER_REFERENCE_HEADER";
        public const string NSENDStrategiesTextConstant = "NSENDStrategiesTextConstant";
        public const string cAdvanceLimitOrder = "cAdvanceLimitOrder";
        public const string cAdvanceTSLModifyOrder = "cAdvanceTSLModifyOrder";
        public const string cAdvanceTSLOrder = "cAdvanceTSLOrder";
        public const string cExchangeTypeBSE = "cExchangeTypeBSE";
        public const string cExchangeTypeNFO = "cExchangeTypeNFO";
        public const string cExchangeTypeNSE = "cExchangeTypeNSE";
        public const string cIOCValidityLabel = "cIOCValidityLabel";
        public const string cIntradayProduct = "cIntradayProduct";
        public const string cInvalid2 = "cInvalid2";
        public const string cModifyOrderMode = "cModifyOrderMode";
        public const string cRegularOrder = "cRegularOrder";
        public const string cSLOrderType = "cSLOrderType";
        public const string cTargetProfit = "cTargetProfit";
        public const string cTargetProfitToolTip = "cTargetProfitToolTip";
        public const string cTrailingStopLossOrderType = "cTrailingStopLossOrderType";
        public const string cValidityGTC = "cValidityGTC";
        public const string cValidityIOC = "cValidityIOC";
        public const string cValidityLabel = "cValidityLabel";
        public const string cValidityNote = "cValidityNote";
        public const string strValueNA = "strValueNA";
        public const string targetProfitToolTip = "targetProfitToolTip";
    }
}
