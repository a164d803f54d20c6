using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the ribbon handlers (MainWindow.rbStockInvOrderWnd_Click, NewScan_Click, LockUnLock_Click and the others) read.
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Makes the owner window the owner of a dialog it opens (the tell-a-friend dialog), so the dialog shows over it.
        /// </summary>
        private static void SetWindowProperty(Window window, Window owner)
        {
            window.Owner = owner;
        }

        /// <summary>
        /// Counts of the client's open windows that the ribbon handlers check before they open another.
        /// </summary>
        private static class ClientDataHelper
        {
            /// <summary>
            /// The number of open global (cloud) market watches: the watches of the feed whose key CreateBlankMarketWatchWindow
            /// builds from Constants.CustomMarketWatch.
            /// </summary>
            public static int GetGlobalMarketWatchCount(TradeTigerClient client)
            {
                return client.FeedServerExchanges.DicMarketWatchCollection.Keys.Count(key => key.StartsWith(Constants.CustomMarketWatch + "_"));
            }
        }
    }
}
