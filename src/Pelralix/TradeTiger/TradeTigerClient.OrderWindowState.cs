using System;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the order-window openers (ShowOrderWindow, ShowOrderWindowMarketWatchItem) read on the client.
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

        /// <summary>
        /// The watch item of the focused row of a market watch (MarketWatchOrder's ignite route): the exchange,
        /// code, token, symbol and name the watch's FetchOrderInfo reads from that row.
        /// </summary>
        private MarketWatchItem GetSelectedRow(MarketWatchControl marketWatch)
        {
            OrderInfo row = marketWatch.FetchOrderInfo(Constants.OrderType.Regular, Constants.OrderTradeType.NORMAL);
            return new MarketWatchItem { Exchange = row.Exchange, ScripCode = row.ScripCode, Token = row.Token, Symbol = row.Symbol, ScripName = row.ScripName };
        }

        /// <summary>
        /// The ignite order plan allowed on an exchange (MarketWatchOrder's ignite route). The plans a user is
        /// allowed are not kept, so none is: the route then asks GetPlanCreationAction.
        /// </summary>
        private IPlan GetAllowedOrderPlan(Exchange exchange)
        {
            return null;
        }

        /// <summary>
        /// What the user chose when no ignite plan is allowed (MarketWatchOrder's ignite route). There is no
        /// plan creation, so nothing was chosen (NotSet) and the route opens no order.
        /// </summary>
        private PlanWindow GetPlanCreationAction(Exchange exchange, IPlan plan)
        {
            return PlanWindow.NotSet;
        }

        /// <summary>
        /// The order of the focused row of a market watch (MarketWatchOrder): an order of the row's exchange with
        /// the advanced type, plan and product asked for, the buy/sell side and the row's scrip name. The row's
        /// tick is left as it came (PopulateOrder takes none).
        /// </summary>
        private IOrder GetGeneratedOrderByRefactor(MarketWatchControl marketWatch, AdvOrderType advOrderType, BuySellType buySellType, IPlan plan, ProductType productType, ref Tick token)
        {
            MarketWatchItem row = GetSelectedRow(marketWatch);
            Exchange exchange;
            if (!Enum.TryParse(row.Exchange, out exchange))
            {
                return null;
            }
            IOrder order = OrderFactory.GetOrderObject(exchange, advOrderType, plan, productType);
            order.BuySell = buySellType;
            order.ScripName = row.ScripName;
            return order;
        }

        /// <summary>
        /// Whether the focused row of a market watch gives no scrip (its token is empty); MarketWatchOrder then
        /// skips the bracket/cover route and builds the plain order.
        /// </summary>
        private bool GetCurrentOrderStatus(MarketWatchControl marketWatch)
        {
            return string.IsNullOrEmpty(GetSelectedRow(marketWatch).Token);
        }

        /// <summary>
        /// The bracket order of the focused row of a market watch (MarketWatchOrder with an ignite order type): the
        /// row's order as a Bracket order with no plan, with its tick.
        /// </summary>
        private Tuple<IOrder, Tick> GetGeneratedOrderByBOCO(MarketWatchControl marketWatch, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM)
        {
            Tick token = null;
            IOrder order = GetGeneratedOrderByRefactor(marketWatch, AdvOrderType.Bracket, buySellType, null, ProductType.NRML, ref token);
            return order == null ? null : Tuple.Create(order, token);
        }
    }
}
