using System;

namespace Pelralix.TradeTiger.SheruAmibroker
{
    /// <summary>
    /// Names and codes of the AmiBroker link: the strategy kinds of the setting screen, the order
    /// kinds and statuses of AmiProcessOrder, and the texts its logs and messages carry.
    /// </summary>
    public static class AmiBrokerConstants
    {
        public const string ModuleName = "SheruAmibroker";
        public const string MessageCaption = "AmiBroker Strategy";
        public const string BUY = "BUY";
        public const string COUNTRY_INDIA = "INDIA";
        public const string OMSSTATUS_TRIGGER = "TRIGGER";

        /// <summary>Which signal sides a strategy acts on, and in what order.</summary>
        public enum StrategyType { Any, Alternate_Only, Alternate_Buy_First, Alternate_Sell_First }

        /// <summary>Live orders go to the exchange; paper trades are only booked.</summary>
        public enum TradeType { LiveTrade, PaperTrade }

        public enum OrderType { New, Order, SquareOff, Cancel }

        public enum OrderStatus { Open, Filled, Rejected }

        /// <summary>Product kinds offered by the setting screen's investment type list.</summary>
        public enum MDOrderType { Delivery_Order, Intraday }

        /// <summary>
        /// Enum value of a stored name; an unknown name throws, as Enum.Parse does.
        /// </summary>
        public static T ParseEnum<T>(string value)
        {
            return (T)Enum.Parse(typeof(T), value, true);
        }
    }
}
