using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the ribbon's import and remove scrip handlers (MainWindow.Import_click, RemoveScrip_Click) and
    /// the quick order buttons' routing (LaunchOrderWindow, IgOrderWindow) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Makes the client's import scrip list (TradeTigerClient.ImportScripList, the Tools.Import pane) on its first use.
        /// </summary>
        private void InitializePelraLixFreedomImport()
        {
            TradeTigerClient.Reference.ImportScripList = new Pelralix.TradeTiger.Tools.Import();
        }

        /// <summary>
        /// Puts the tool window of the key into the dock site when it is not there yet, floating near the screen's centre
        /// as the heat map's window is placed (CreateHeatMapToolWindow): the import scrip list (AppConstants.EXCEL_IMPORT)
        /// is the one content of a key the callers name that the client holds; for any other key nothing is made.
        /// </summary>
        private void LaunchToolWindowContent(MainWindow window, string toolWndKey)
        {
            if (window.dockSiteMain.ToolWindows.Contains(toolWndKey))
                return;
            object content = null;
            if (toolWndKey == AppConstants.EXCEL_IMPORT)
                content = TradeTigerClient.Reference.ImportScripList;
            if (content == null)
                return;
            ToolWindow toolWindow = window.CreateWindowTool(window.dockSiteMain, toolWndKey, toolWndKey, null, content);
            toolWindow.Tag = toolWndKey;
            toolWindow.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 300, (SystemParameters.PrimaryScreenHeight / 2) - 200), new Size(600, 400));
        }

        /// <summary>
        /// Checks the grid's selected rows (true) or unchecks every row (false) of the market watch last focused (its
        /// CheckedList, and the check column when every row is checked), so that its checked-rows delete
        /// (DeleteSelectedRowsFromGrid) takes the selected rows or none.
        /// </summary>
        private void chkUnchkSelectAllMarketWatchItems(bool isChecked)
        {
            MarketWatchControl marketWatch;
            if (!TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch) || marketWatch == null)
                return;
            marketWatch.CheckedList.Clear();
            if (isChecked)
            {
                foreach (Tick tick in marketWatch.gridControl.SelectedItems)
                    marketWatch.CheckedList.Add(tick);
            }
            marketWatch.IsColumnChecked = isChecked && marketWatch.CheckedList.Count == marketWatch.marketWatchItems.Count;
        }

        /// <summary>
        /// The read-only mark that the import handler puts on the import scrip list under a name.
        /// </summary>
        private static class PelraLixFreedomImport
        {
            /// <summary>Nothing reads such a mark, so nothing is marked.</summary>
            internal static void SetIsReadOnly(object target, string name)
            {
            }
        }
    }
}
