using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The "OrderEntry" permission that the chart's order toolbar handlers (GraphContainer.Order_ToolClicked,
        /// PlaceSell_ToolClicked …) check before opening order entry. The chart is given no permission
        /// source, so the check stays in force by refusing: no order entry
        /// opens from the toolbar through it.
        /// </summary>
        private bool IsOrderEntryAllowed(string permissionName)
        {
            return false;
        }

        /// <summary>
        /// Opens order entry from the chart's order toolbar with the handler's preset: an order of
        /// the chart's exchange built by the order factory with the given type and product, its
        /// side, SAM flag and source set, handed to the chart's order-window listeners
        /// (OnATCOrderWindowOpenNew) as invoked from the chart. An exchange the factory does not
        /// know opens nothing.
        /// </summary>
        private void UpdateValuesFrmToolTab(AdvOrderType advOrderType, BuySellType buySellType, ProductType productType, bool isIgnite, bool isSAM, RecommendedSource recommendedSource, bool isShortCut)
        {
            Global.Exchange exchange;
            if (!Enum.TryParse(this.Exchange, true, out exchange))
            {
                return;
            }
            IOrder order = OrderFactory.GetOrderObject(exchange, advOrderType, null, productType);
            if (order == null)
            {
                return;
            }
            order.BuySell = buySellType;
            order.IsSAM = isSAM;
            order.RecommendedSource = recommendedSource;
            atz?.Invoke(order, null, OrderInvoke.Chart);
        }
    }
}
