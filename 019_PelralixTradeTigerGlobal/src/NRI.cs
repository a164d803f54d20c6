namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The keys of a research square-off record's pairs (ResSqOffData); no file gives the server's key
    /// texts, so each key holds its own name.
    /// </summary>
    public static class NRI
    {
        public const string MASTER_RESEARCH_ID = "MASTER_RESEARCH_ID", RESEARCH_UNIQUE_ID = "RESEARCH_UNIQUE_ID", LOGIN_ID = "LOGIN_ID";
        public const string CUSTOMER_L_ID = "CUSTOMER_L_ID", EXCHANGE = "EXCHANGE", SCRIP_CODE = "SCRIP_CODE", INSTRUMENT_NAME = "INSTRUMENT_NAME";
        public const string QUANTITY = "QUANTITY", ORDER_TRADE_TYPE = "ORDER_TRADE_TYPE", PRODUCT_TYPE = "PRODUCT_TYPE", BUY_SELL_RATE_1 = "BUY_SELL_RATE_1", BUY_SELL_RATE_2 = "BUY_SELL_RATE_2";
        public const string RECOMMENDATION = "RECOMMENDATION", TARGET_1 = "TARGET_1", TARGET_2 = "TARGET_2", STOPLOSS_1 = "STOPLOSS_1", STOPLOSS_2 = "STOPLOSS_2", CREATED_DATE = "CREATED_DATE";
        public const string UPDATE_DATE = "UPDATE_DATE", MESSAGE = "MESSAGE", CLOSE_CALL_TYPE = "CLOSE_CALL_TYPE", EXIT_PRICE = "EXIT_PRICE";
    }
}
