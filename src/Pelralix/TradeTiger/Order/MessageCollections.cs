namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The order window's message, caption and key texts (another version's message collection); each holds its own name.
    /// </summary>
    public static class MessageCollections
    {
        public const string BuyCaption = "BuyCaption";
        public const string ConformationCaption = "ConformationCaption";
        public const string ConformationMessageMaxMarginCHKTMessage = "ConformationMessageMaxMarginCHKTMessage";
        public const string ConformationMessageStopLossOrderValidation = "ConformationMessageStopLossOrderValidation";
        public const string ConformationMessageWantChangeOrderValue = "ConformationMessageWantChangeOrderValue";
        public const string DaskSHRPelraLixAlgoNotifyEvent = "DaskSHRPelraLixAlgoNotifyEvent";
        public const string DecimalCharacter = "DecimalCharacter";
        public const string DotCharacter = "DotCharacter";
        public const string MinusCharacter = "MinusCharacter";
        public const string PlusCharacter = "PlusCharacter";
        public const string RiskPositionMaxQuantityMessage = "RiskPositionMaxQuantityMessage";
        public const string SellCaption = "SellCaption";
        public const string StoplossGreaterThanTP2 = "StoplossGreaterThanTP2";
        public const string StoreExceptionLogger = "StoreExceptionLogger";
        public const string TargetProfitDefaultPoints = "TargetProfitDefaultPoints";
        public const string TwoDecimalCharacter = "TwoDecimalCharacter";
    }
}
