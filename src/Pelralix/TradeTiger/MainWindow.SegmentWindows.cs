using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the ribbon's View and Tools handlers (MainWindow.Contract_Click, ToolsScanner_Click, TopTraded_Click and
    /// the others) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Shows the separate reports window (what a locked, auto-logged-in user gets instead of Bulk Order): the order
        /// reports window, opened as the ribbon's report items open it (OpenCashOrderReport).
        /// </summary>
        private void ShowSepWnd(string wndKey)
        {
            OpenCashOrderReport(false);
        }

        /// <summary>
        /// Shows the segment window of the tools menu (MCX for the commodity tools, FNO for the derivative tools): the
        /// main window's commodity/derivative child window, placed and brought to the front as the relative strength
        /// item does with its own (AppWindowPosition, CheckChildWindow).
        /// </summary>
        private void ShowSegmentWindow(Constants.Segement segment)
        {
            AppWindowPosition(ExchangeWindows.CommodityDerivativeCash, "");
            bool isCreate = CheckChildWindow(this, ExchangeWindows.CommodityDerivativeCash, true);
        }

        /// <summary>
        /// Opens the market watch tool window of the key (the Tools group's "Select Watch List.." selector): brings up
        /// the docked tool window of that key; the selector has no content, so none is created.
        /// </summary>
        private void OpenMarketWatchWindow(string toolWndKey, string layoutName, bool isRestore, bool isFocus)
        {
            GlobalMethods.ManageWindowState(this, toolWndKey, true);
        }

        /// <summary>
        /// The watch-list selector that the Top Traded, Best 20, Worst 20 and One Click Filters items load. The program
        /// has no such screen, so none is open (null): the items then load nothing.
        /// </summary>
        public WatchListSelector SelectWatchListWindow
        {
            get { return null; }
        }
    }

    /// <summary>
    /// The watch-list selector of the Tools group as the ribbon's items call it (MainWindow.SelectWatchListWindow).
    /// It has no lists or request, so it loads nothing.
    /// </summary>
    public sealed class WatchListSelector
    {
        /// <summary>Loads the named predefined list (TOPTRADED, BEST20, WORST20) into the selector.</summary>
        public void LoadWatchList(string listName)
        {
        }

        /// <summary>Shows the selector's one-click filters.</summary>
        public void ShowOneClickFilters()
        {
        }
    }

    /// <summary>Keys and titles of the windows the ribbon's View and Tools handlers open (MainWindow.Contract_Click, ToolsScanner_Click ...).</summary>
    public static class GlobalFieldNames
    {
        /// <summary>Title of the scrip contract specification page.</summary>
        public const string ScripContractSpecification = "Scrip Contract Specification";

        /// <summary>Key of the separate reports window.</summary>
        public const string ReportsWnd = "ReportsWnd";

        /// <summary>Key of the bulk order tool window: the one CreateBulkOrderToolwindow docks it under.</summary>
        public const string BulkOrderWindow = Pelralix.TradeTiger.Order.LocalConstants.BULK_ORDER_REFERENCE_HEADER;
    }

    /// <summary>The values of the logged-in user's session that the scrip margin item (MainWindow.ScripMargin) reads.</summary>
    public static class MyValues
    {
        /// <summary>The session's values.</summary>
        public static class MyValue
        {
            /// <summary>
            /// How many MFO login customers the customer ID has. That list is not kept, so none (0): a broker or
            /// branch user then gets the no-customer warning, as the check asks.
            /// </summary>
            public static int CountMFOLoginCustomers(string customerId)
            {
                return 0;
            }
        }
    }
}
