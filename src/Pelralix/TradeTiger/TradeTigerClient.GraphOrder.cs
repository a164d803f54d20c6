using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order a chart hands on (its order toolbar and shortcuts, OnATCOrderWindowOpenNew): Order, and the order it
    /// opens.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The orderIvoke argument is ignored. Every non-null order goes in as a fresh order with
        /// zero passed last.
        /// </summary>
        private void Order(OrderServices.IOrder order, Tick tick, OrderInvoke orderIvoke)
        {
            if (order != null)
            {
                Order(order, tick, OrderInvoke.Fresh, 0);
            }
        }

        /// <summary>
        /// Opens the order window for an order (ShowOrderWindowMarketWatchItem): a buy or a sell by the order's side, as
        /// a new order of the normal trade type, on the scrip of the focused chart (an order a chart builds carries its
        /// exchange and side only). With no chart in focus no window opens.
        /// </summary>
        private void Order(OrderServices.IOrder order, Tick tick, OrderInvoke orderIvoke, int orderIndex)
        {
            if (LastFocusChart == null)
            {
                return;
            }
            MarketWatchItem item = new MarketWatchItem();
            item.Exchange = LastFocusChart.GraphKey.Exchange;
            item.ScripCode = LastFocusChart.GraphKey.ScripCode;
            ShowOrderWindowMarketWatchItem(order.BuySell == BuySellType.Sell ? Constants.OrderType.Sell : Constants.OrderType.Buy, Constants.OrderTradeType.NORMAL, Constants.NewOrderStatus.New, item);
        }
    }
}
