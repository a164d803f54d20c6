using System.Collections.Generic;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// The pre-orders kept for the session (PreOrdersWindow lists them).
    /// </summary>
    public static class OrderLib
    {
        private static readonly List<OrderInfo> preOrders = new List<OrderInfo>();

        public static IEnumerable<OrderInfo> GetPreOrders()
        {
            return preOrders;
        }
    }
}
