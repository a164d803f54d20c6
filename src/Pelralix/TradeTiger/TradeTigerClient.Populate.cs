using System;
using Pelralix.TradeTiger.Global;
using OrderControl = Pelralix.TradeTiger.Order.OrderControl;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that PopulateOrder reads on the client.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Makes the client's order window with the elements of its .xaml, the first time an order is populated
        /// (PopulateOrder calls it while OrderWindow is null).
        /// </summary>
        private void SetOrderWindowCustomization()
        {
            OrderWindow = new OrderControl();
            OrderWindow.InitializeComponent();
        }

        /// <summary>
        /// The checks PopulateOrder makes before it fills the order window.
        /// </summary>
        internal static class UiHelper
        {
            /// <summary>
            /// Whether the order can be populated: the client and an order are given.
            /// </summary>
            internal static bool HandleExceptionForPopulateOrder(TradeTigerClient client, IOrder order, int rowId)
            {
                return client != null && order != null;
            }
        }

        /// <summary>
        /// The order steps of PopulateOrder.
        /// </summary>
        internal static class OrdersHelper
        {
            /// <summary>
            /// Adds the last-price entry of a fresh order on an exchange: the exchange starts with no last
            /// order price.
            /// </summary>
            internal static void AddNewOrderToLastOrderPrice(TradeManager tradeManager, Exchange exchange)
            {
                tradeManager.LastOrderPrice[exchange] = 0m;
            }
        }

        /// <summary>
        /// The exchange tests of PopulateOrder.
        /// </summary>
        internal static class BusinessHelper
        {
            /// <summary>
            /// Whether the exchange is one of NSE, BSE, BFX (BSE F&amp;O), NCDEX and MCX.
            /// </summary>
            internal static bool IsNSEBSEBFXNCDEXMCXExist(Exchange exchange)
            {
                return exchange == Exchange.NSE || exchange == Exchange.BSE || IsBFXExchange(exchange) ||
                    exchange == Exchange.NCDEX || exchange == Exchange.MCX;
            }

            /// <summary>
            /// Whether the exchange is BFX, the BSE F&amp;O segment (the feed's BFExchange).
            /// </summary>
            internal static bool IsBFXExchange(Exchange exchange)
            {
                return exchange == Exchange.BSEFO;
            }
        }

        /// <summary>
        /// Fills the client's order window (PopulateOrder).
        /// </summary>
        internal static class HandlingOrderWindowImp
        {
            /// <summary>
            /// Sets the order on the order window as the window's order: its exchange, scrip, side, quantities,
            /// prices and product. The order control takes an order alone (SetOrder), so the tick, the invoke kind and the
            /// report row are not read.
            /// </summary>
            internal static void PopulateOrderWindow(OrderControl orderWindow, IOrder order, Tick tick, OrderInvoke orderInvoke, int rowId)
            {
                OrderInfo orderInfo = new OrderInfo();
                orderInfo.Exchange = order.Exchange.ToString();
                orderInfo.ExchangeSegment = order.Exchange.ToString();
                orderInfo.ScripCode = order.ScripCode;
                orderInfo.ScripName = order.ScripName;
                orderInfo.OrderType = order.BuySell == BuySellType.Sell ? Constants.OrderType.Sell : Constants.OrderType.Buy;
                orderInfo.Quantity = order.Quantity;
                orderInfo.Qty = order.Quantity;
                orderInfo.DisclosedQty = order.DisclosedQty;
                orderInfo.OrderPrice = order.OrderPrice.ToString();
                orderInfo.TriggerPrice = order.TriggerPrice.ToString();
                orderInfo.ProductType = order.ProductType.ToString();
                orderInfo.GTDDate = order.GTDDate;
                orderWindow.SetOrder(orderInfo);
            }
        }
    }
}
