namespace Pelralix.TradeTiger.TS.Equity
{
    /// <summary>
    /// Keys of the fields in the trading server's messages. The code names them but does not show their wire text, so each key is its field name.
    /// </summary>
    internal static class DataValue
    {
        public const string AMOUNT = "AMOUNT";
        public const string CUSTOMER_ID = "CUSTOMER_ID";
        public const string DP_BALANCE = "DP_BALANCE";
        public const string DP_EMF_HAIR_CUT = "DP_EMF_HAIR_CUT";
        public const string DP_HAIR_CUT = "DP_HAIR_CUT";
        public const string DP_MARGIN_PLEDGE = "DP_MARGIN_PLEDGE";
        public const string DP_PAY_OUT_QTY = "DP_PAY_OUT_QTY";
        public const string DP_TO_MR_EMF_HAIR_CUT = "DP_TO_MR_EMF_HAIR_CUT";
        public const string EMF_MARGIN_TRANSFER = "EMF_MARGIN_TRANSFER";
        public const string EMF_MARGIN_VALUE = "EMF_MARGIN_VALUE";
        public const string ERROR_MSG = "ERROR_MSG";
        public const string ERROR_STATUS = "ERROR_STATUS";
        public const string EXCHANGE = "EXCHANGE";
        public const string FROM = "FROM";
        public const string IS_CHECKED = "IS_CHECKED";
        public const string LTP = "LTP";
        public const string OFF_MARKET_BALANCE = "OFF_MARKET_BALANCE";
        public const string PLEDGED_BALANCE = "PLEDGED_BALANCE";
        public const string PREV_CLOSE = "PREV_CLOSE";
        public const string SCRIP_CODE = "SCRIP_CODE";
        public const string SCRIP_NAME = "SCRIP_NAME";
        public const string SK_LOCKED = "SK_LOCKED";
        public const string TO = "TO";
        public const string TRADEABLE = "TRADEABLE";
        public const string TRANSFER_QTY = "TRANSFER_QTY";
        public const string USER_ID = "USER_ID";
        public const string VALUE_AFTER_HR_CUT = "VALUE_AFTER_HR_CUT";
        public const string VALUE_AFTER_HR_CUT_EMF = "VALUE_AFTER_HR_CUT_EMF";
        public const string VALUE_AFTER_HR_CUT_MARGIN_HAIR_CUT = "VALUE_AFTER_HR_CUT_MARGIN_HAIR_CUT";
        public const string VALUE_AFTER_HR_CUT_MR = "VALUE_AFTER_HR_CUT_MR";
        public const string VALUE_BEFORE_HR_CUT = "VALUE_BEFORE_HR_CUT";
    }
}
