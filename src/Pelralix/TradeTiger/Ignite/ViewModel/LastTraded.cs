using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Ignite.ViewModel
{
    /// <summary>
    /// The ignite call order preparation's view of the call's earlier order (IgniteCallPerformsVM.PreparedObj).
    /// </summary>
    internal static class LastTraded
    {
        /// <summary>
        /// The state of the call's earlier order of the given current type: the type itself, since nothing keeps the
        /// ignite calls' orders apart from the order book.
        /// </summary>
        internal static string GetOrderState(string orderType)
        {
            return orderType;
        }

        /// <summary>
        /// Whether an order of this type and state has been placed on the call already: nothing keeps the ignite calls'
        /// placed orders, so none is.
        /// </summary>
        internal static bool IsOrderPlaced(string orderType, string orderState)
        {
            return false;
        }

        /// <summary>
        /// The side of the call's order from its recommendation (IgniteCallPerformanceVM.RecoType): Buy for a buy call,
        /// Short for a sell call.
        /// </summary>
        internal static Constants.OrderTradeType GetOrderTradeType(string recoType)
        {
            return string.Equals((recoType ?? string.Empty).Trim(), OrderUtility.Buy, StringComparison.OrdinalIgnoreCase)
                ? Constants.OrderTradeType.Buy
                : Constants.OrderTradeType.Short;
        }
    }
}
