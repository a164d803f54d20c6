using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Chart;

namespace Pelralix.TradeTiger.AlertToTrade
{
    /// <summary>
    /// Services the alert window reads through one name: each member hands on to
    /// the program's own order, scrip and exchange helpers.
    /// </summary>
    internal static class AppManager
    {
        public static OrderInfo CreateOrder()
        {
            return new OrderInfo();
        }

        public static IOrder CreateOrder(Exchange exchange, AdvOrderType orderType, IPlan plan, ProductType productType)
        {
            return OrderFactory.GetOrderObject(exchange, orderType, plan, productType);
        }

        public static IgniteCall CreateIgniteCall()
        {
            return new IgniteCall();
        }

        /// <summary>The alert's exchange is already the short name an Ignite call carries.</summary>
        public static string GetIgniteExchangeName(string exchange)
        {
            return exchange;
        }

        public static string GetIgniteScripName(string exchange, string scripCode)
        {
            return MarketData.GetScripNameFromScripCode(scripCode);
        }

        public static string GetExchangeCode(string exchange)
        {
            return Utility.GetExchangeCode(exchange).ToString();
        }

        public static Exchange GetExchange(string exchange)
        {
            Exchange result;
            Enum.TryParse(exchange, true, out result);
            return result;
        }

        public static string GetExchangeName(string exchange)
        {
            return Utility.GetExchangeNameForOrder(exchange);
        }

        public static object GetScripMaster(string exchange, string scripCode)
        {
            return MarketData.FetchScrip(exchange, scripCode);
        }

        public static string GetScripCode(string exchange, string tradingSymbol)
        {
            return Utility.GetScripCode(GetExchange(exchange), tradingSymbol);
        }

        public static Constants.IgOrderType GetApplicableIgName(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, bool isIgnite)
        {
            return OrderTypeRights.ConvertToIgniteOrderType(advOrderType, buySellType, productType, isIgnite);
        }

        /// <summary>
        /// The order for an alert's quick trade: a regular delivery order on the call's exchange and
        /// symbol at its limit and trigger prices, sold against margin when asked; the tick goes back
        /// with it.
        /// </summary>
        public static Tuple<IOrder, Tick> QuickOrderPlace(IgniteCall call, Tick tick, Constants.IgOrderType orderType, bool isShortCut, bool isSam)
        {
            IOrder order = CreateOrder(GetExchange(call.Exchange), AdvOrderType.RegularOrder, null, ProductType.Delivery);
            if (order != null)
            {
                order.ScripName = call.Symbol;
                order.OrderPrice = Convert.ToDecimal(call.LimitPrice);
                order.TriggerPrice = Convert.ToDecimal(call.TriggerPrice);
                order.IsSAM = isSam;
            }
            return Tuple.Create(order, tick);
        }

        /// <summary>
        /// Asks for the cash (NC) form of the alert's equity order; no service of the program keeps one,
        /// so the order stays as the window built it. The window passes no order.
        /// </summary>
        public static void GetOverridedNCOrder(object sender, OrderInfo order)
        {
        }

        public static void GetOverridedNCOrderNew(object sender, IOrder order)
        {
        }

        /// <summary>Looks up no chart, so no drawn tools are found for the key (the open charts stand in FeedServerExchanges.DicGraphCollection, under the key InvokeGraph gives them).</summary>
        public static IEnumerable<ITool> GetDrawingObjects(string graphKey)
        {
            return new List<ITool>();
        }

        public static class OrderBook
        {
            /// <summary>Nothing keeps a book of OrderInfo orders: an id finds none.</summary>
            public static OrderInfo GetOrder(int orderId, object context)
            {
                return null;
            }
        }

        public static class ConfigUtility
        {
            /// <summary>The price text of the alert's title: the graph key's interval field.</summary>
            public static string GetLtpBasedOnExchange(string dataType, string interval, string field)
            {
                return interval;
            }
        }

        /// <summary>Tooltips of the target alerts, keys valued by their names.</summary>
        public static class ResourceFactory
        {
            public static string Target1Alert = "Target1Alert";
            public static string Target2Alert = "Target2Alert";
            public static string Target3Alert = "Target3Alert";
        }
    }

    /// <summary>The chart tool conditions an alert is saved with (compared as their numbers).</summary>
    public enum AlertConditionType
    {
        Touches,
        IsGreaterThen,
        InsideRange,
        OutsideRange,
        EnteringRange,
        ExitingRange,
        Intersection
    }

    /// <summary>The alert's order settings (compared as their numbers).</summary>
    public enum OrderInformation
    {
        EquityAtCMP,
        FuturesAtCMP,
        OptionsAtCMP
    }
}
