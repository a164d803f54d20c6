using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// What the feed's broadcast of a tick (FeedServerExchanges.BroadCastMarketWatchVO) reads on the main window.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The screens the broadcast hands each tick to when they are open: the scrip build-up, the price watch
        /// expander, the aggregate open interest and the advance/decline panel. The program holds no such screens,
        /// so each slot is late-bound and stays null, and the broadcast passes them by.
        /// </summary>
        internal dynamic ucScripToBuildUpControl, expanderContrlPriceWatch, UcAggregateOI, ucAdvanceDeclineControl;

        /// <summary>A tick of the feed for the main window's own quote: the price alert of the scrip (CheckForAlerts).</summary>
        internal void OnTickReceived(Tick tick)
        {
            CheckForAlerts(tick);
        }
    }
}
