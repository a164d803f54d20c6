using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the order-window openers (ShowOrderWindow, ShowOrderWindowMarketWatchItem in
    /// TradeTigerClient.OrderWindow.2.cs) read on the client that no piece declares, written from their calls.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// The order the order window was last opened with (SetCurrentOrder).
        /// </summary>
        public OrderInfo CurrentOrder { get; private set; }

        /// <summary>
        /// Keeps the order the order window is opened with as CurrentOrder; the openers call it once the
        /// window accepted the order (OpenOrder).
        /// </summary>
        private void SetCurrentOrder(OrderInfo order)
        {
            CurrentOrder = order;
        }

        /// <summary>
        /// Puts the order tool window of the given key (the openers pass the order window's key) in the main
        /// dock site with the client's order control as its content, when it is not there yet, so the order
        /// streamed into the control is shown.
        /// </summary>
        public void AddLinkForMaximizeFromOrder_Streaming(string windowKey)
        {
            DockSite dockSite = MainWindow.Reference.dockSiteMain;
            if (!dockSite.ToolWindows.Contains(windowKey))
            {
                MainWindow.Reference.ToolWndOrder = new ToolWindow { Key = windowKey, Title = windowKey, Content = OrderWindow };
                dockSite.Add(MainWindow.Reference.ToolWndOrder);
            }
        }

        /// <summary>
        /// Styles the tool window of the given key with the style resource of the given name (the openers pass
        /// the order type joined with the theme's suffix); a name that no resource holds leaves the style as is.
        /// </summary>
        public void SetWindowTheme(string windowKey, string styleKey)
        {
            ToolWindow window = MainWindow.Reference.dockSiteMain.ToolWindows.GetToolWindow(windowKey);
            Style style = window == null ? null : window.TryFindResource(styleKey) as Style;
            if (style != null)
            {
                window.Style = style;
            }
        }

        /// <summary>
        /// Whether the tool window of the given key stands in the main dock site; with activate it is also
        /// brought to the front.
        /// </summary>
        public bool AddWindowIndentifies(string windowKey, bool activate)
        {
            ToolWindow window = MainWindow.Reference.dockSiteMain.ToolWindows.GetToolWindow(windowKey);
            if (window != null && activate)
            {
                window.Activate();
            }
            return window != null;
        }

        /// <summary>
        /// The order of a watch-list row (ShowOrderWindowMarketWatchItem): the row's exchange, code, token,
        /// symbol, name and series with the requested order type and trade type, as the market watch's
        /// FetchOrderInfo fills it from the focused row.
        /// </summary>
        private OrderInfo CreateOrder(Constants.OrderType orderType, Constants.OrderTradeType orderTradeType, MarketWatchItem mktItem)
        {
            OrderInfo order = new OrderInfo();
            order.Exchange = mktItem.Exchange;
            order.ExchangeSegment = mktItem.Exchange;
            order.ScripCode = mktItem.ScripCode;
            order.Token = mktItem.Token;
            order.Symbol = mktItem.Symbol;
            order.ScripName = mktItem.ScripName;
            order.Series = mktItem.Series;
            order.OrderType = orderType;
            order.OrderTradeType = orderTradeType;
            return order;
        }

        /// <summary>
        /// The order of the focused row of a market watch (ShowOrderWindow with a new-order status): the
        /// watch's FetchOrderInfo for the order type and trade type, tagged with the status passed in.
        /// </summary>
        private OrderInfo GetNewOrderWindowData(MarketWatchControl marketWatch, Constants.OrderType orderType, Constants.OrderTradeType orderTradeType, Constants.NewOrderStatus orderStatus)
        {
            OrderInfo order = marketWatch.FetchOrderInfo(orderType, orderTradeType);
            if (order != null)
            {
                order.NewOrderStatus = orderStatus;
            }
            return order;
        }

        /// <summary>
        /// Whether an order can go to the order window: it names an exchange (a default order keeps none when
        /// no exchange is open).
        /// </summary>
        private bool IsValidOrderInfo(OrderInfo order)
        {
            return order != null && !string.IsNullOrEmpty(order.ExchangeName);
        }
    }
}
