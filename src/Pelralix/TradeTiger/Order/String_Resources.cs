namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The order window's warning texts (another version's string resources); each holds its own name.
    /// </summary>
    public static class String_Resources
    {
        public const string CheckExpiryDtWarn = "CheckExpiryDtWarn";
        public const string DateExpiryWeekWarn = "DateExpiryWeekWarn";
        public const string EmptyValidityDate = "EmptyValidityDate";
        public const string InvalidMsgValidity = "InvalidMsgValidity";
        public const string InvalidValidityDate = "InvalidValidityDate";
        public const string WarnAdvOrderPriceMsg = "WarnAdvOrderPriceMsg";
        public const string WarnAdvOrderTimeMsg = "WarnAdvOrderTimeMsg";
        public const string WarnAdvOrderTriggerMsg = "WarnAdvOrderTriggerMsg";
        public const string WarnCheckDisclosedQtySLMsg = "WarnCheckDisclosedQtySLMsg";
        public const string WarnCheckOBValidity = "WarnCheckOBValidity";
        public const string WarnCheckOrderLotSizeMsg = "WarnCheckOrderLotSizeMsg";
        public const string WarnCheckOrderQtyEquityMsg = "WarnCheckOrderQtyEquityMsg";
        public const string WarnCheckOrderQtyMsg = "WarnCheckOrderQtyMsg";
        public const string WarnCheckPriceMsg = "WarnCheckPriceMsg";
        public const string WarnCheckTickerValueMsg = "WarnCheckTickerValueMsg";
        public const string WarnCheckValidityDate = "WarnCheckValidityDate";
        public const string WarnDayOrderSlTgRange = "WarnDayOrderSlTgRange";
        public const string WarnEmptySelectionMsg = "WarnEmptySelectionMsg";
        public const string WarnNFOOrderSlTgRange = "WarnNFOOrderSlTgRange";
        public const string WarnPreOpenPriceMsg = "WarnPreOpenPriceMsg";
        public const string WarnSlSellTriggerMsg = "WarnSlSellTriggerMsg";
        public const string WarnSlStopLossMsg = "WarnSlStopLossMsg";
    }
}
