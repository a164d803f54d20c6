using StringTable = global::TradeTiger.StringTable;
using System;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.BulkOrder;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.MFMarketWatch;
using CustomMessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;

namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Fills the order window for a plan, market or normal order and sets its status text.
        /// Nothing happens when HandleExceptionForPopulateOrder returns false. Other order types
        /// only get the status text.
        /// </summary>
        public void PopulateOrder(IOrder order, Tick tick = null, OrderInvoke orderInvoke = OrderInvoke.Normal, int rowId = 0)
        {
            if (TradeTigerClient.UiHelper.HandleExceptionForPopulateOrder(this, order, rowId))
            {
                // The window customization is applied lazily, the first time an order is
                // populated.
                if (OrderWindow == null)
                {
                    this.SetOrderWindowCustomization();
                }

                switch (order.OrderType)
                {
                    // Plan orders are populated with row id 0, whatever rowId was passed.
                    case OrderType.OrderPlan:
                        TradeTigerClient.HandlingOrderWindowImp.PopulateOrderWindow(OrderWindow, order, tick, orderInvoke, 0);
                        break;
                    case OrderType.Market:
                        // A refresh of a pending or order-report order on these exchanges only
                        // repopulates the window. It skips the last-price entry, the header
                        // change, activating the tool window and the recent-order record that a
                        // fresh market order gets.
                        if ((TradeTigerClient.BusinessHelper.IsNSEBSEBFXNCDEXMCXExist(order.Exchange) || TradeTigerClient.BusinessHelper.IsBFXExchange(order.Exchange) ||
                            order.Exchange == Exchange.MCXFO) &&
                            (orderInvoke == OrderInvoke.RefreshPendingOrder || orderInvoke == OrderInvoke.RefreshOrderReportOrder))
                        {

                            TradeTigerClient.HandlingOrderWindowImp.PopulateOrderWindow(OrderWindow, order, tick, orderInvoke, rowId);

                        }
                        else
                        {
                            TradeTigerClient.OrdersHelper.AddNewOrderToLastOrderPrice(TradeManager.GetInstance(), order.Exchange);

                            MainWindow.Reference.ChangeWindowHeader(StringTable.Get(19691));

                            MainWindow.Reference.ToolWindowsFunctions(MainWindow.Reference.ToolWndOrderNew, order.Exchange);

                            bool IsActiveTool = AddWindowIndentifies(StringTable.Get(19691), true);

                            TradeTigerClient.HandlingOrderWindowImp.PopulateOrderWindow(OrderWindow, order, tick, orderInvoke, rowId);

                            MainWindow.Reference.RecentOrder(order);
                        }
                        break;
                    // Normal orders always get the full setup, but unlike Market orders the tool
                    // window is not activated here.
                    case OrderType.Normal:
                        TradeTigerClient.OrdersHelper.AddNewOrderToLastOrderPrice(TradeManager.GetInstance(), order.Exchange);
                        MainWindow.Reference.ChangeWindowHeader(StringTable.Get(19691));
                        MainWindow.Reference.ToolWindowsFunctions(MainWindow.Reference.ToolWndOrderNew, order.Exchange);
                        TradeTigerClient.HandlingOrderWindowImp.PopulateOrderWindow(OrderWindow, order, tick, orderInvoke, rowId);
                        MainWindow.Reference.RecentOrder(order);
                        break;
                }

                // The status suffix is added for every order type. It uses the order's own type
                // name and appears only for the two recognised trade-status values. Any other
                // status leaves the text unchanged.
                MainWindow window = MainWindow.Reference;
                string tradeStatus = Themes.CurrentTheme;
                if (tradeStatus == StringTable.Get(13950))
                {
                    SetWindowTheme(StringTable.Get(19691), order.OrderType.ToString() + StringTable.Get(19702)); }
                else if (tradeStatus == StringTable.Get(19682))
                {
                    SetWindowTheme(StringTable.Get(19691), order.OrderType.ToString() + StringTable.Get(19751)); }
            }
        }
    }
}
