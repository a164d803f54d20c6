using System;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The order of an Ignite call for the new order control: the order object that the order
    /// rights build for the call's scrip and side, handed on with the tick it was made from.
    /// </summary>
    public static class OrderBO
    {
        /// <summary>
        /// Builds the order of the call (BuySell 0 buy, 1 sell) through OrderTypeRights.ValidateOrderInfo,
        /// as OrderTypeRights.PlaceOrder does; an order the rights refuse reports its reason through
        /// Orders.UpdateOrderStatus and gives a null order.
        /// </summary>
        public static Tuple<IOrder, Tick> PlaceOrder(IgniteCall call, Tick tick, Constants.IgOrderType orderType, bool isShortCut, bool isSam)
        {
            if (call == null)
                return Tuple.Create(default(IOrder), tick);
            PriceDetails pDetails = new PriceDetails { Exchange = call.Exchange, ScripCode = call.ScripCode.ToString(), ScripName = call.ScripName, BuySell = call.BuySell == 0 ? BuySellType.Buy : BuySellType.Sell };
            IOrder order = null;
            Tuple<bool, string> results = OrderTypeRights.ValidateOrderInfo(pDetails, ref order, orderType, null, null, isShortCut, isSam);
            if (!results.Item1)
            {
                Orders.UpdateOrderStatus(order, false, results.Item2);
                return Tuple.Create(default(IOrder), tick);
            }
            order.BuySell = pDetails.BuySell;
            order.IsSAM = isSam;
            return Tuple.Create(order, tick);
        }
    }
}
