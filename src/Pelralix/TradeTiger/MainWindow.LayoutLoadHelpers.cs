using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the saved-layout load (MainWindow.LoadLayout1_Click) and the corporate-action reset
    /// (MainWindow.btnResetCorporateAction_Click) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Whether the last saved-layout load was abandoned before the dock site was touched (LoadLayout1_Click sets it
        /// from owh()).
        /// </summary>
        internal bool IsLayoutLoadAbandoned { get; set; }

        /// <summary>
        /// Whether a saved-layout load may go on: not while another layout is loading (Constants.IsLayoutLoading, which
        /// LoadLayout1_Click holds while the layout's contents are restored).
        /// </summary>
        private bool owh()
        {
            return !Constants.IsLayoutLoading;
        }

        /// <summary>
        /// Reads the corporate actions again after the reset cleared them: the corporate-action request of the holder
        /// (CorporateActionHolder.RequestCorporateAction, a full download once the list is empty) is sent on the client's
        /// feed link, whose reply the holder keeps.
        /// </summary>
        private static void ReadCorporateActionCSV(TradeTigerClient client)
        {
            string request = CorporateActionHolder.RequestCorporateAction();
            if (!string.IsNullOrEmpty(request) && client.FeedServer != null)
            {
                client.FeedServer.SendRequestForTradeWatch(request, false);
            }
        }
        /// <summary>
        /// The tree-button states of the open watch controls, which a saved-layout load sets from the toolbar. No watch
        /// control of this program carries such states, so there are none.
        /// </summary>
        private IEnumerable<WtWatchProps> GetWatchControlProperties()
        {
            return Enumerable.Empty<WtWatchProps>();
        }

        /// <summary>
        /// Rebuilds a market watch after a saved-layout load from the items held for its key: its rows are emptied and
        /// each scrip (ExchangeCode, InstrumentIdentifier) is added again as a scrip added by hand is.
        /// </summary>
        private void B(List<MarketWatchItem> items, MarketWatchControl watch)
        {
            watch.marketWatchItems.Clear();
            foreach (MarketWatchItem item in items)
            {
                watch.RaiseOnSingleScripAdded(item.ExchangeCode, item.InstrumentIdentifier);
            }
        }
    }
}
