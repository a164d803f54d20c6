using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderServices
{
    /// <summary>
    /// Hands an Ignite order built by OrderTypeRights.PlaceOrder (or the reason it failed) to the
    /// client, which opens the order window on it or shows the message.
    /// </summary>
    public static class Orders
    {
        public delegate void OrderStatusHandler(IOrder order, bool isValid, string message);

        public static event OrderStatusHandler OrderStatusUpdated;

        public static void UpdateOrderStatus(IOrder order, bool isValid, string message)
        {
            OrderStatusUpdated?.Invoke(order, isValid, message);
        }

        /// <summary>
        /// The order's ER mode for an exchange name: the name itself.
        /// </summary>
        public static string getConvertedString(string exchangeName)
        {
            return exchangeName;
        }
    }
}
