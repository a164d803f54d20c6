/*
 * Declares OrderData and two enums. OrderData's fields are all strings except an Intraday or Daily
 * TradeType, so its prices need parsing before any arithmetic. eIgnitetabs numbers the tabs 0 to
 * 4.
 */
using System.Windows;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;


namespace Pelralix.TradeTiger.Ignite.Model
{
    /// <summary>
    /// As a struct, OrderData is copied on assignment, so edits to a copy leave the original
    /// unchanged.
    /// </summary>
    public struct OrderData
    {
        public string ExchangeName;
        public string ScripCode;
        public string BuySellType;
        public string OrderPrice;
        public string LTP;
        public string OfferPrice;
        public string BidPrice;
        public string TargetOne;
        public string StopLoss;
        public TradeType TradeType;
    }
    public enum TradeType
    {
        Intraday,
        Daily
    }
    public enum eIgnitetabs
    {
        IgniteCallWatch,
        IgniteLevelWatch,
        IgniteCallPerformance,
        XltCallWatch,
        XltCallPerformance        
    }
}
