namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The order window's bracket, trailing stop-loss and validity check messages (another version's
    /// message class); each holds its own name, and a message about a
    /// trailing value is followed by the trailing type's text it is given.
    /// </summary>
    public static class CNCMessages
    {
        public const string Bracket_StopLossCanNotBeBlankForBracket = "Bracket_StopLossCanNotBeBlankForBracket";
        public const string Bracket_StopLossCanNotBeGreaterThanMarketPriceForBuy = "Bracket_StopLossCanNotBeGreaterThanMarketPriceForBuy";
        public const string Bracket_StopLossCanNotBeLessThanLimitPriceForBuy = "Bracket_StopLossCanNotBeLessThanLimitPriceForBuy";
        public const string Bracket_StopLossCanNotBeLessThanLimitPriceForSell = "Bracket_StopLossCanNotBeLessThanLimitPriceForSell";
        public const string Bracket_StopLossCanNotBeLessThanLimitPriceOrTriggerPriceForBuy = "Bracket_StopLossCanNotBeLessThanLimitPriceOrTriggerPriceForBuy";
        public const string Bracket_StopLossCanNotBeLessThanMarketPriceForModify = "Bracket_StopLossCanNotBeLessThanMarketPriceForModify";
        public const string Bracket_StopLossCanNotBeLessThanMarketPriceForSell = "Bracket_StopLossCanNotBeLessThanMarketPriceForSell";
        public const string Bracket_StopLossPointCanNotBeLessThanTargetPointForSell = "Bracket_StopLossPointCanNotBeLessThanTargetPointForSell";
        public const string Bracket_StopLoss_Target = "Bracket_StopLoss_Target";
        public const string Bracket_TargetCanNotBeBlankForBracket = "Bracket_TargetCanNotBeBlankForBracket";
        public const string Bracket_TargetCanNotBeGreaterThanLimitPriceForSell = "Bracket_TargetCanNotBeGreaterThanLimitPriceForSell";
        public const string Bracket_TargetCanNotBeGreaterThanLimitPriceOrTriggerPriceForSell = "Bracket_TargetCanNotBeGreaterThanLimitPriceOrTriggerPriceForSell";
        public const string Bracket_TargetCanNotBeGreaterThanMarketPriceForSell = "Bracket_TargetCanNotBeGreaterThanMarketPriceForSell";
        public const string Bracket_TargetCanNotBeLessThanLimitPriceForBuy = "Bracket_TargetCanNotBeLessThanLimitPriceForBuy";
        public const string Bracket_TargetCanNotBeLessThanLimitPriceOrTriggerPriceForBuy = "Bracket_TargetCanNotBeLessThanLimitPriceOrTriggerPriceForBuy";
        public const string Bracket_TargetCanNotBeLessThanMarketPriceForBuy = "Bracket_TargetCanNotBeLessThanMarketPriceForBuy";
        public const string Bracket_TargetCanNotBeZeroForModify = "Bracket_TargetCanNotBeZeroForModify";
        public const string Bracket_TargetPointCanNotBeLessThanStopLossPointForBuy = "Bracket_TargetPointCanNotBeLessThanStopLossPointForBuy";
        public const string OrderValidity_AMO_CNC_LimitPriceShouldbeGreaterStopLoss = "OrderValidity_AMO_CNC_LimitPriceShouldbeGreaterStopLoss";
        public const string TSL_TrailingPriceCannotBeLessThanLTP = "TSL_TrailingPriceCannotBeLessThanLTP";
        public const string TSL_TrailingPriceCannotbeGreaterthanTSLOrder_SimpleEntryPrice = "TSL_TrailingPriceCannotbeGreaterthanTSLOrder_SimpleEntryPrice";
        public const string TSL_TrailingPriceCannotbeLessthanTSLOrder_SimpleEntryPrice = "TSL_TrailingPriceCannotbeLessthanTSLOrder_SimpleEntryPrice";
        public const string TSL_TrailingPriceCannotbeMoreThanLTP = "TSL_TrailingPriceCannotbeMoreThanLTP";
        public const string TSL_TriggerPriceCanNotBeGreaterThanLTP = "TSL_TriggerPriceCanNotBeGreaterThanLTP";
        public const string TSL_TriggerPriceCanNotBeLessThanLTP = "TSL_TriggerPriceCanNotBeLessThanLTP";
        public const string TSL_TriggerPriceCanNotBeZero = "TSL_TriggerPriceCanNotBeZero";
        public const string TSL_ValidityCannotbeDAY_For_CurrencyOrders = "TSL_ValidityCannotbeDAY_For_CurrencyOrders";
        public const string TSL_ValidityCannotbeGTD = "TSL_ValidityCannotbeGTD";
        public const string TrailingValueCanNotBeBlankForBracket = "TrailingValueCanNotBeBlankForBracket";

        public static string TrailingValueIsEqualorMoreThanMarketPrice(string trailingType) { return "TrailingValueIsEqualorMoreThanMarketPrice " + trailingType; }
        public static string TrailingValueIsEqualorMoreThanRequired(string trailingType) { return "TrailingValueIsEqualorMoreThanRequired " + trailingType; }
        public static string TrailingValueIsLessThanLimitPrice(string trailingType) { return "TrailingValueIsLessThanLimitPrice " + trailingType; }
        public static string TrailingValueIsLessorEqualThanMarketPrice(string trailingType) { return "TrailingValueIsLessorEqualThanMarketPrice " + trailingType; }
        public static string TrailingValueIsLessorEqualThanRequired(string trailingType) { return "TrailingValueIsLessorEqualThanRequired " + trailingType; }
        public static string TrailingValueIsMoreThanLimitPrice(string trailingType) { return "TrailingValueIsMoreThanLimitPrice " + trailingType; }
    }
}
