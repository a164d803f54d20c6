using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order windows' helper that MainWindow's order-window openers (MainWindow.OpenOrderWinNew and the others) call,
    /// with the members they use.
    /// </summary>
    public static class UIHelper
    {
        /// <summary>
        /// Whether the order the shortcut asks for may be placed (OpenOrderWindowFromShortCutNew): a SAM order only where
        /// the product has SAM (Segregation.IsSAMEnabled). Item2 is the reason to show; empty shows none.
        /// </summary>
        public static Tuple<bool, string> CheckForIgniteOrderAvailablityWithAacced(Constants.IgOrderType ignOrdType, bool isSAM)
        {
            if (isSAM && !Segregation.IsSAMEnabled)
            {
                return new Tuple<bool, string>(false, string.Empty);
            }
            return new Tuple<bool, string>(true, string.Empty);
        }

        /// <summary>
        /// The price entry the order shortcut starts from when the focused window offers no scrip
        /// (MainWindow.AddInBasketExchWindow): the given exchange only.
        /// </summary>
        public static PriceDetails GetPriceEntered(Exchange exchange)
        {
            return new PriceDetails { Exchange = exchange.ToString() };
        }

        /// <summary>
        /// The cash equity order entry from the given price details (MainWindow.AddInBasketExchWindow), through the
        /// program's order path (OrderTypeRights.PlaceOrder, which checks the session and the order rights).
        /// </summary>
        public static void AddInBasketForCashEQ(PriceDetails priceDetails, BuySellType buySellType, Constants.IgOrderType ignOrdType, bool isSAM)
        {
            OrderTypeRights.PlaceOrder(priceDetails, buySellType, ignOrdType, isSAM);
        }

        /// <summary>
        /// The MF market watch the user last focused (Constants.LastFocusedMFMarketWatch, the key of
        /// FeedServerExchanges.DicMFMarketWatchCollection); null when none is open under that key.
        /// </summary>
        public static MFMarketWatch.MFMarketWatchControl GetMFMarketWatch(TradeTigerClient client)
        {
            MFMarketWatch.MFMarketWatchControl watch = null;
            if (Constants.LastFocusedMFMarketWatch != null)
            {
                client.FeedServerExchanges.DicMFMarketWatchCollection.TryGetValue(Constants.LastFocusedMFMarketWatch, out watch);
            }
            return watch;
        }

        /// <summary>
        /// The window that lists View All Recommends: the stock ideas control (TradeTigerClient.UCStockIdeas), which the
        /// View All Calls shortcut orders from as well.
        /// </summary>
        public static Research.Controls.UCStockIdeas GetViewAllScrips(TradeTigerClient client)
        {
            return client.UCStockIdeas;
        }

        /// <summary>
        /// The scrip of the market watch's focused row (MarketWatchControl.SelectedMWItem), whose segment, symbol and
        /// exchange code the watch's context menu reads when it opens (MainWindow.cmMarketWatch_IsVisibleChanged); null
        /// when no row is focused.
        /// </summary>
        public static MarketWatchItem GetActiveScrip(MarketWatch.MarketWatchControl marketWatch)
        {
            return marketWatch.SelectedMWItem;
        }
    }
}
