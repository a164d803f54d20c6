namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The field keys of a research square-off record (ResSqOffData): the record seeds keys "1" to "22"
    /// and reads its 22 fields through these names, in the order its properties stand.
    /// </summary>
    internal static class NRI
    {
        public const string MASTER_RESEARCH_ID = "1";
        public const string RESEARCH_UNIQUE_ID = "2";
        public const string LOGIN_ID = "3";
        public const string CUSTOMER_L_ID = "4";
        public const string EXCHANGE = "5";
        public const string SCRIP_CODE = "6";
        public const string INSTRUMENT_NAME = "7";
        public const string QUANTITY = "8";
        public const string ORDER_TRADE_TYPE = "9";
        public const string PRODUCT_TYPE = "10";
        public const string BUY_SELL_RATE_1 = "11";
        public const string BUY_SELL_RATE_2 = "12";
        public const string RECOMMENDATION = "13";
        public const string TARGET_1 = "14";
        public const string TARGET_2 = "15";
        public const string STOPLOSS_1 = "16";
        public const string STOPLOSS_2 = "17";
        public const string CREATED_DATE = "18";
        public const string UPDATE_DATE = "19";
        public const string MESSAGE = "20";
        public const string CLOSE_CALL_TYPE = "21";
        public const string EXIT_PRICE = "22";
    }
}

namespace Pelralix.TradeTiger.Global
{
    public partial class ResSqOffData
    {
        /// <summary>The source of the closed call that the close alert shows; the record's 22 fields hold none.</summary>
        public string Source { get; set; }
    }
}
