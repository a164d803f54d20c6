using System.Net.NetworkInformation;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Members the client's order-window openers (TradeTigerClient.ShowOrderWindow, ShowOrderWindowMarketWatchItem,
    /// MarketWatchOrder) call on the order control.
    /// </summary>
    public partial class OrderControl
    {
        /// <summary>
        /// The order type the window takes when its expander opens; the openers reset it to Buy before SetOrder.
        /// </summary>
        public Constants.OrderType PendingOrderType { get; set; }

        /// <summary>
        /// Whether the control can take the order: false with no order or no network, which the openers report
        /// as a lost connection.
        /// </summary>
        public bool OpenOrder(OrderInfo order)
        {
            return order != null && NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>
        /// Makes the order the control's order and its data context, as SetProperty starts.
        /// </summary>
        public void SetOrder(OrderInfo order)
        {
            gw = order;
            DataContext = gw;
        }

        /// <summary>
        /// Gives the control the keyboard focus once an order is set.
        /// </summary>
        public void SetDefaultFocus()
        {
            Focus();
        }
    }
}
