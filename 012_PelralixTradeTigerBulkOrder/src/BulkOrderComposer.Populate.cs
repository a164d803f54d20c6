using System.Collections.Generic;
using System.Collections.ObjectModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.BulkOrder
{
    /// <summary>
    /// Members that the client's ShowBulkOrderWindow (069 TradeTigerClient.Orders.cs) calls on the bulk order
    /// composer and that no piece declares, written from its calls.
    /// </summary>
    public partial class BulkOrderComposer
    {
        /// <summary>
        /// The orders the composer holds for bulk placement, in the order they were added.
        /// </summary>
        public ObservableCollection<OrderInfo> BulkOrders { get; } = new ObservableCollection<OrderInfo>();

        /// <summary>
        /// Whether an order can go to the composer: it is given and names an exchange and a scrip.
        /// </summary>
        public bool IsValidOrder(OrderInfo order)
        {
            return order != null && !string.IsNullOrEmpty(order.Exchange) && !string.IsNullOrEmpty(order.ScripCode);
        }

        /// <summary>
        /// Adds the orders of the list (a square-off or a price update) to the composer. False for a null or
        /// empty list.
        /// </summary>
        public bool Addcollection(List<OrderInfo> orderList)
        {
            if (orderList == null || orderList.Count == 0)
            {
                return false;
            }
            foreach (OrderInfo order in orderList)
            {
                BulkOrders.Add(order);
            }
            return true;
        }

        /// <summary>
        /// Adds the orders of the list that comes with an order (the order window's or the market watch's). False
        /// for a null order or a null or empty list. A square-off list is added the same way.
        /// </summary>
        public bool Addcollection(OrderInfo orderBook, List<OrderInfo> orderList, bool isSqrOff)
        {
            if (orderBook == null)
            {
                return false;
            }
            return Addcollection(orderList);
        }
    }
}
