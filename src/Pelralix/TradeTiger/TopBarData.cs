using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The indices shown in the top bar, read by TopBarControlNew, TopBarSettingWnd, TradeTigerClient.DeSerializeIndexWindow
    /// and CloseOwnedWindows, the main window's start-up and FeedServerExchanges' tick handlers.
    /// </summary>
    public static class TopBarData
    {
        /// <summary>
        /// The indices in the bar, in display order: TradeTigerClient.DeSerializeIndexWindow replaces it with the list read back from the
        /// saved file; TopBarControlNew adds, inserts and clears items as the user edits the bar.
        /// </summary>
        public static ObservableCollection<IIndices> lstMarketIndex = new ObservableCollection<IIndices>();

        /// <summary>
        /// The default indices of the bar, by fixed position (0 and 1 equity, then currency and commodity); the edit
        /// check compares the live list with it position by position.
        /// </summary>
        public static ObservableCollection<IIndices> DefualtIndicesList = new ObservableCollection<IIndices>();
    }
}
