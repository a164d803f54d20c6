using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.MarketWatch
{
    /// <summary>
    /// The market watch columns a sort feed request names by number
    /// (GetMWColumnNumberForSortFeedRequest sends a member's number as text). The members carry
    /// only their order, not the server's column numbers.
    /// </summary>
    public enum MarketWatchColumn
    {
        AskQty,
        AverageTradedPrice,
        BestAskPrice,
        BestBidPrice,
        BestBidQty,
        Bid,
        BidQty,
        Exchange,
        High,
        Indicator,
        LTP,
        LTPercentage,
        LastTradeDate,
        LastTradedQty,
        LastTradedTime,
        OIChange,
        OpenInterest,
        PercentageChange,
        UnderlyingValue,
        ValueChange,
        ValueDivideByVolume,
        Volume,
        Yrly_Close_180_Percentage,
        Yrly_Close_30_Count,
        Yrly_Close_30_Percentage,
        Yrly_Close_360_Percentage,
        Yrly_Close_90_Count,
        Yrly_Close_Close_180_Percentage,
        Yrly_Close_Close_30_Percentage,
        Yrly_Close_Close_360_Percentage,
        Yrly_Close_Close_90_Percentage,
        Yrly_Open_180_Count,
        Yrly_Open_30_Count,
        Yrly_Open_30_Percentage,
        Yrly_Open_360_Count,
        Yrly_Open_360_Percentage,
        Yrly_Open_90_Count,
        Yrly_Open_90_Percentage,
        Yrly_Open_Open_30_180_Percentage,
        Yrly_Open_Open_30_360_Percentage,
        Yrly_Open_Open_30_90_Percentage,
        Yrly_Open_Open_90_180_Percentage,
        Yrly_Open_Open_90_360_Percentage,
        close,
    }

    /// <summary>
    /// The grid field names of the market watch's columns that Constants does not name; the names
    /// are used only inside the program, so each holds its own name.
    /// </summary>
    public static class ControlConstants
    {
        public const string BestAskPrice = "BestAskPrice";
        public const string C180Count = "C180Count";
        public const string C30Count = "C30Count";
        public const string C360Count = "C360Count";
        public const string C90Count = "C90Count";
        public const string LTPercentage = "LTPercentage";
        public const string OIChange = "OIChange";
        public const string Y180Count = "Y180Count";
        public const string Y30Count = "Y30Count";
        public const string Y30Y180 = "Y30Y180";
        public const string Y30Y360 = "Y30Y360";
        public const string Y30Y90 = "Y30Y90";
        public const string Y360Count = "Y360Count";
        public const string Y90Count = "Y90Count";
        public const string Y90Y180 = "Y90Y180";
        public const string Y90Y360 = "Y90Y360";
    }

    /// <summary>
    /// The instrument groups the market watch's report actions put in an order's InstrumentName
    /// for the report they open. The names are used only inside the program, so each holds its own
    /// name.
    /// </summary>
    public static partial class ApplicationData
    {
        public const string INSTALL_COMMODITIES = "INSTALL_COMMODITIES";
        public const string INSTALL_COMMODITYFUTURES = "INSTALL_COMMODITYFUTURES";
        public const string INSTALL_COMMODITYOPTIONS = "INSTALL_COMMODITYOPTIONS";
        public const string INSTALL_COMMODITYOPTIONSFUTURES = "INSTALL_COMMODITYOPTIONSFUTURES";
        public const string INSTALL_CURRENCYDERIVATES = "INSTALL_CURRENCYDERIVATES";
        public const string INSTALL_EQUITY = "INSTALL_EQUITY";
        public const string INSTALL_EQUITYFUTURES = "INSTALL_EQUITYFUTURES";
        public const string INSTALL_FUTURES = "INSTALL_FUTURES";
        public const string INSTALL_OPTIONCURRENCY = "INSTALL_OPTIONCURRENCY";
        public const string InstallCurrencyFuture = "InstallCurrencyFuture";
        public const string InstallEquityFuture = "InstallEquityFuture";
    }

    /// <summary>
    /// The trade rights the market watch's side menu asks for when no row is focused. Each
    /// answers not allowed and the menu action stays
    /// refused.
    /// </summary>
    public static class CommFunctions
    {
        public static Constants.TradeStatus IsAllowedBuy() { return Constants.TradeStatus.NotAllowed; }
        public static Constants.TradeStatus IsAllowedSell() { return Constants.TradeStatus.NotAllowed; }
        public static Constants.TradeStatus IsAllowedCancelOrder() { return Constants.TradeStatus.NotAllowed; }
        public static Constants.TradeStatus IsAllowedMFForBuySell() { return Constants.TradeStatus.NotAllowed; }
        public static Constants.TradeStatus IsAllowedMFBoth() { return Constants.TradeStatus.NotAllowed; }
    }
}
