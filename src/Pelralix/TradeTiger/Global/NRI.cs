namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The keys of a research square-off record's pairs (ResSqOffData). Its constructor seeds the keys "1" to
    /// "22" so that ToString writes 22 fields; its 22 properties are those fields, in their order.
    /// </summary>
    public static class NRI
    {
        public const string MASTER_RESEARCH_ID = "1", RESEARCH_UNIQUE_ID = "2", LOGIN_ID = "3", CUSTOMER_L_ID = "4", EXCHANGE = "5";
        public const string SCRIP_CODE = "6", INSTRUMENT_NAME = "7", QUANTITY = "8", ORDER_TRADE_TYPE = "9", PRODUCT_TYPE = "10";
        public const string BUY_SELL_RATE_1 = "11", BUY_SELL_RATE_2 = "12", RECOMMENDATION = "13", TARGET_1 = "14", TARGET_2 = "15";
        public const string STOPLOSS_1 = "16", STOPLOSS_2 = "17", CREATED_DATE = "18", UPDATE_DATE = "19", MESSAGE = "20";
        public const string CLOSE_CALL_TYPE = "21", EXIT_PRICE = "22";
    }
}
