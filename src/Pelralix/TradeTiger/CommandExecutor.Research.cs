using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order shortcut's commands for the focused windows that take no order themselves (MainWindow.OpenOrderWindowFromShortCutNew).
    /// </summary>
    public static class CommandExecutor
    {
        /// <summary>
        /// The order shortcut on the MF market watch: MF schemes are ordered through the MF order window, which no member
        /// opens from a watch row, so nothing is placed.
        /// </summary>
        public static void CmdAddMFMarketWatch(MFMarketWatch.MFMarketWatchControl watch, BuySellType buySellType, AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSAM)
        {
        }

        /// <summary>
        /// The order shortcut on View All Recommends: the stock ideas' focused call is ordered as on View All Calls (UCStockIdeas.Placeorder).
        /// </summary>
        public static void CmdViewAllScripsOpenOrderWindow(Research.Controls.UCStockIdeas viewAllScrips, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM)
        {
            if (viewAllScrips != null)
            {
                viewAllScrips.Placeorder(buySellType, ignOrdType, isSAM, false);
            }
        }

        /// <summary>
        /// The order shortcut on Earning Results: the window holds no row to order from, so the order entry opens on the first
        /// exchange, as the shortcut's fallback does (OrderTypeRights.PlaceOrder keeps the session and rights checks).
        /// </summary>
        public static void CmdAddEarningResultsWatch(NewsandEventsNew.Earnings earnings, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM)
        {
            PlaceOnFirstExchange(buySellType, ignOrdType, isSAM);
        }

        /// <summary>The order shortcut on the currency technical watch, as CmdAddEarningResultsWatch.</summary>
        public static void CmdAddCurrTechWatch(Research.Controls.UCCurrTechnicalWatch watch, BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, ProductType pType, bool isIgnite, bool isSAM)
        {
            PlaceOnFirstExchange(buySellType, ignOrdType, isSAM);
        }

        /// <summary>The order shortcut on the stock view dashboard, as CmdAddEarningResultsWatch.</summary>
        public static void CmdAddStockViewDashBoard(StockBoard.UCStockBoard dashBoard, bool isSAM, BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, ProductType pType, bool isIgnite)
        {
            PlaceOnFirstExchange(buySellType, ignOrdType, isSAM);
        }

        /// <summary>The order shortcut on the derivatives and turnover report windows, as CmdAddEarningResultsWatch.</summary>
        public static void CmdAddReportWindow(OrderReport.FNOReportWindow reportWindow, bool isSAM, BuySellType buySellType, Constants.IgOrderType ignOrdType, AdvOrderType advOrdType, ProductType pType, bool isIgnite)
        {
            PlaceOnFirstExchange(buySellType, ignOrdType, isSAM);
        }

        /// <summary>The order entry on the first exchange of the list (CashReportWindow.PlaceOrderShortCut's fallback).</summary>
        private static void PlaceOnFirstExchange(BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM)
        {
            PriceDetails priceDetails = new PriceDetails();
            priceDetails.Exchange = Constants.lstExchange[0].ToString();
            priceDetails.BuySell = buySellType;
            OrderTypeRights.PlaceOrder(priceDetails, buySellType, ignOrdType, isSAM);
        }
    }
}
