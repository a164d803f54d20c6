/*
 * Int-backed top-level transaction codes; the four-digit values are the prefixes that most
 * SubTransCode values extend, as Report 3008 prefixes ORDER_REPORT 300801. Members are listed out
 * of numeric order.
 */
namespace Pelralix.TradeTiger.Global.DFT
{
    public enum TransCode
    {
        None = 0,
        UserTradeProfile = 1108,

        /// <summary>
        /// Login will return UserSessinID, CifCode, etc.
        /// </summary>
        Login = 2000,

        LogOff = 2001,
        ForgotPwd = 2005,

        Setting = 2008,
        SessionValidator = 2006,
        DOCF = 2018,
        SpanCalculator = 2019,
        UserNotes = 2020,
        UAT = 2021,

        DNTDetails = 2022,
        DNTCustInfo = 2023,

        EDISOTP = 2103,

        TWOFAOTP = 2104, //Added this 2FA feature

        MarketStatus = 3001,
        ScripMaster = 3002,

        Feed = 3005,
        ChartData = 3006,

        Report = 3008,
        Order = 3009,

        StockFundamentalData = 3046,
        /// <summary>
        /// MarketDepth 3013 and Feed 3005 share values with WSTransCode DEPTH and FULL, as BidOffer
        /// 4007 and DPR 4008 do with their WSTransCode namesakes.
        /// </summary>
        MarketDepth = 3013,

        GlobalMarketWatch = 3015,

        News = 3016,
        IPO = 3017,
        ExchangeAck = 3019,

        PriceAlert = 3023,
        AlertToTrade = 3031,
        OCF = 3034,
        ChartTemplate = 3036,

        AppUpdationInfo = 2024,

        Notification = 4002,

        MasterMaxVersion = 4003,

        SignalAndEvent = 4004, //TV Alerts
        ChartToolInfo = 2025,
        ServerTime = 4005,
        UserExperience = 5021,
        BidOffer = 4007,
        DPR=4008,
        StockScanner = 5022,
        /// <summary>
        /// Consecutive values 5023 to 5033 follow StockScanner 5022 in listing order.
        /// </summary>
        BestFiveNTouchlineHistory = 5023, EquityDetails = 5024, ExchangeMessage = 5025, FutureOptionSpreadplan = 5026, GTTOrder = 5027, LimitsAndMargins = 5028, LongTermOrder = 5029, Master = 5030,
        OrderDetails = 5031, PlaceOrder = 5032, Reports = 5033
    }
}
