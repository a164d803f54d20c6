namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Names of the properties the margin and scrip classes raise in PropertyChanged.
    /// </summary>
    public static partial class MessageConstants
    {
        public const string PropApprQty = "ApprQty";
        // The tag the report windows log an unexpected failure under (a key used only in the log).
        public const string IDS_UnExpected = "IDS_UnExpected";
        public const string PropBigTradeMarginPerc = "BigTradeMarginPerc";
        public const string PropBigTradePlus = "BigTradePlus";
        public const string PropBuyMarginPercentage = "BuyMarginPercentage";
        public const string PropBuyMarginReq = "BuyMarginReq";
        public const string PropCustomerId = "CustomerId";
        public const string PropDayPriceRange = "DayPriceRange";
        public const string PropDisplayBuyMarginReq = "DisplayBuyMarginReq";
        public const string PropExchange = "Exchange";
        public const string PropExpiryDate = "ExpiryDate";
        public const string PropIsBigTradeAllowed = "IsBigTradeAllowed";
        public const string PropIsSAMAllowed = "IsSAMAllowed";
        public const string PropIsTradable = "IsTradable";
        public const string PropLTP = "LTP";
        public const string PropLotQty = "LotQty";
        public const string PropMarginPercentage = "MarginPercentage";
        public const string PropMarginReq = "MarginReq";
        public const string PropOrderValue = "OrderValue";
        public const string PropProductType = "ProductType";
        public const string PropProductTypeDescription = "ProductTypeDescription";
        public const string PropRiskMarginBM = "RiskMarginBM";
        public const string PropRiskMarginReq = "RiskMarginReq";
        public const string PropRiskMarginReqSM = "RiskMarginReqSM";
        public const string PropRiskMarginSM = "RiskMarginSM";
        public const string PropRiskTrigMarginPerc = "RiskTrigMarginPerc";
        public const string PropSAMMargin = "SAMMargin";
        public const string PropTradableMargin = "TradableMargin";
        public const string PropTradingLimit = "TradingLimit";
    }
}
