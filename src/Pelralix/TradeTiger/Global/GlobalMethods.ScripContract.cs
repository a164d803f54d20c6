using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the ribbon's scrip contract item (MainWindow.ScripContractFile) reads.
    /// </summary>
    public static partial class GlobalMethods
    {
        /// <summary>
        /// The scrip of the focused row of a market watch: the watch's FetchOrderInfo of that row (read as a normal
        /// regular order, as the order window reads it), tagged with the order type and trade type passed in.
        /// </summary>
        public static OrderInfo GetScripInfo(MarketWatchControl marketWatch, Constants.OrderType orderType, Constants.OrderTradeType orderTradeType)
        {
            OrderInfo orderInfo = marketWatch.FetchOrderInfo(Constants.OrderType.Regular, Constants.OrderTradeType.NORMAL);
            orderInfo.OrderType = orderType;
            orderInfo.OrderTradeType = orderTradeType;
            return orderInfo;
        }

        /// <summary>The exchange code of the order's scrip (NC, BC, NF, MC, MX, NX ...); empty when none is set.</summary>
        public static string Get_exchange(OrderInfo orderInfo)
        {
            return orderInfo.Exchange ?? string.Empty;
        }

        /// <summary>The instrument ticker (trading symbol) of the order's scrip.</summary>
        public static string GetinstTicker(OrderInfo orderInfo)
        {
            return orderInfo.Symbol;
        }

        /// <summary>
        /// The contract path of a futures and options scrip: its name with the expiry month as the scrip name carries
        /// it.
        /// </summary>
        public static string ReplaceFO_Month(OrderInfo orderInfo)
        {
            return orderInfo.ScripName;
        }
    }
}
