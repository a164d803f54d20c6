using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Market values the parts read from MarketData; empty until the feed sets them.
    /// </summary>
    public static partial class MarketData
    {
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus AccountInfoTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus CurrencyOptionTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus CurrencyTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static string DateLastMonth = string.Empty;
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus EquityTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus FutureTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static bool IsBFScripmasterLoaded = false;
        public static bool IsNFScripmasterLoaded = false;
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus OptionTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus PayInTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static Pelralix.TradeTiger.Global.Constants.TradeStatus PayOutTradeStatus = default(Pelralix.TradeTiger.Global.Constants.TradeStatus);
        public static class BCExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class BFExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class MXExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NCExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NFExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NXExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class RMExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class RNExchange
        {
            public static string Scrips = string.Empty;
        }
    }
}
