using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionChain;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the market watch's context menu (MainWindow.mnuItemOptionChain_Click and the others, wired by InitializeContextMenuEvents), the option ribbon and the AmiBroker
    /// and strategy tabs' handlers (MainWindow.StartAmiBroker_Click, HomeStgyMarketWatch_Click ...) read over the compiled
    /// screens.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The texts of the context menu's chart link items (their headers while off, and while on: "Stop ...") and the
        /// link modes the items hand to the charts (linkTWGraph).
        /// </summary>
        internal static class StaticConstants
        {
            internal const string LINK_TYPE_PERIOD = "Link By Period";
            internal const string LINK_TYPE_PERIOD_STOP = "Stop Link By Period";
            internal const string LINK_TYPE_EXCHANGE = "Link By Exchange";
            internal const string LINK_TYPE_EXCHANGE_STOP = "Stop Link By Exchange";
            internal const string LINK_TYPE_SCRIP = "Link By Scrip";
            internal const string LINK_TYPE_EXCHANGE_SCRIP_STOP = "Stop Link By Scrip";
            internal const string LINK_VALUE_NONE = "None";
            internal const string LINK_VALUE_PERIOD = "Period";
            internal const string LINK_VALUE_EXCHANGE = "Exchange";
            internal const string LINK_VALUE_SCRIP = "Scrip";
        }

        /// <summary>The dock-site key of the smart option chain (SmartOption_Click).</summary>
        private const string SmartOptionWindowKey = "Smart Option";

        /// <summary>
        /// The trade status of the derivative, currency and commodity segments that the option chain item
        /// (mnuItemOptionChain_Click) checks beside the equity one. No log-in status of these segments is kept, so
        /// each is Offline: the item then needs the equity segment online, as the ribbon's option chain (OptionChain_Click).
        /// </summary>
        private Constants.TradeStatus GetDerivativeTradeStatus
        {
            get { return Constants.TradeStatus.Offline; }
        }

        private Constants.TradeStatus GetCurrencyTradeStatus
        {
            get { return Constants.TradeStatus.Offline; }
        }

        private Constants.TradeStatus GetCommodityTradeStatus
        {
            get { return Constants.TradeStatus.Offline; }
        }

        /// <summary>
        /// Opens the smart option chain (SmartOption) in the dock site, or activates the one open (SmartOption_Click).
        /// </summary>
        private void SmartOptionChainRequest()
        {
            OpenKeyToolWindow(SmartOptionWindowKey, () => new SmartOption());
        }

        /// <summary>
        /// Sets the mode by which the open charts are linked (StaticConstants.LINK_VALUE_*, LINK_VALUE_NONE to unlink) in
        /// the chart settings (ChartSettings.GraphLinkMode), beside the Constants.isEnabledGraphLinkBy* switches the
        /// context menu's link items set.
        /// </summary>
        private void linkTWGraph(string linkValue)
        {
            ChartSettings.Instance.GraphLinkMode = linkValue;
        }

        /// <summary>
        /// Links the open charts by period (the Link By Period item): each open chart takes the period link as its own Link
        /// Period item gives it (GraphContainer.periodToolStripMenuItem_Click: its link items ticked, the chart redrawn).
        /// </summary>
        private void linkgraphPeriod()
        {
            foreach (Chart.GraphContainer chart in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values)
            {
                if (chart != null)
                    chart.periodToolStripMenuItem_Click(null, System.EventArgs.Empty);
            }
        }

        /// <summary>
        /// Opens the order window of the context menu's order items (Buy, Sell, Short Sell, EMF, BigTrade+, Max) for the
        /// focused market watch row, through the market watch order of the client (TradeTigerClient.MarketWatchOrder, with
        /// its log-in check). The exchange and scrip are left to the order window (empty); short sell opens as a sell.
        /// </summary>
        private void LaunchOrderWindow(MainWindow owner, string exchange, string scripCode, bool isShortSell, BuySellType buySellType,
            Constants.IgOrderType igOrderType, AdvOrderType advOrderType, ProductType productType, bool isSAM)
        {
            TradeTigerClient.Reference.MarketWatchOrder(advOrderType, buySellType, productType, igOrderType, false, isSAM);
        }

        /// <summary>
        /// Opens the order book, where the orders placed are managed (the AmiBroker tab's Order Management,
        /// OrderManagement_click), as the ribbon's order report opens it (OpenCashOrderReport, with its lock check).
        /// </summary>
        private void DisplayOrderManagement(object scrip)
        {
            OpenCashOrderReport(false);
        }

        /// <summary>
        /// Saves the focused strategy watch's scrips to a file (SaveStgyScrip_Click) through the watch's own save
        /// (StrategyMarketWatchControl.SaveMarketWatchToByteFile); nothing when no strategy watch has focus.
        /// </summary>
        private void OpenBestRateBuySell()
        {
            if (Constants.LastFocusedStgyMarketWatch != string.Empty
                && TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection.ContainsKey(Constants.LastFocusedStgyMarketWatch))
                TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].SaveMarketWatchToByteFile();
        }

        /// <summary>
        /// Enables or disables the focused market watch's scrip actions after its rows changed (the context menu's Remove
        /// All, Load Scrip List and Add Blank Row items), as the watch's Delete key does (MarketWatchControl.UpdateMenuState).
        /// </summary>
        private void IsControlUIEnabled(bool isEnabled)
        {
            MarketWatchControl watch;
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out watch))
                watch.UpdateMenuState(isEnabled);
        }

        /// <summary>
        /// Whether the user is a CTI or IWIN user, whom the context menu's Bulk Order item serves. These user types are not kept,
        /// so the check refuses (the item does nothing).
        /// </summary>
        private bool IsCTIorIWINUser(TradeTigerClient client)
        {
            return false;
        }

        /// <summary>
        /// Removes every scrip of the market watch (the context menu's Remove All item), as the ribbon's Remove Scrip
        /// removes the checked ones (RemoveScrip_Click): every row checked (CheckedList), then the checked rows deleted.
        /// </summary>
        private void clearMarketWatch(MarketWatchControl watch)
        {
            watch.CheckedList.Clear();
            foreach (Pelralix.TradeTiger.DataModel.Tick tick in watch.marketWatchItems)
                watch.CheckedList.Add(tick);
            watch.DeleteSelectedRowsFromGrid();
        }
    }
}
