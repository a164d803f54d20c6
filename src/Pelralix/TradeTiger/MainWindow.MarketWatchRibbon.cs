using System.Collections.Generic;
using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the market watch ribbon handlers (MainWindow.AddScrip_Click, MCXPredefinedScrip_Click,
    /// NewMarketWatch_Click, AllIndices_Click, WorldIndices_Click) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Opens the add-scrip pane for the focused market watch, the kind of watch as the module it adds for (the pane's
        /// OpenFrom, the sender of its added scrips), and closes the wait window that AddScrip_Click shows before it.
        /// </summary>
        private void DisplayMarketWatch(MainWindow window, string marketWatchType)
        {
            window.CreateAddScripToolWindow(Constants.AddScripWindow);
            TradeTigerClient.Reference.AddScripWindow.OpenFrom = marketWatchType;
            window.CloseCustomWindow("PleaseWaitwindow", null);
        }

        /// <summary>
        /// Opens a market watch with the MCX contracts of the predefined list named by the caption
        /// (the comma-separated symbols that Constants.DicMCDEXPredefinedScrips keeps for it).
        /// </summary>
        private void OpenPreDefined(MainWindow window, string caption)
        {
            string symbols;
            if (!Constants.DicMCDEXPredefinedScrips.TryGetValue(caption, out symbols) || symbols == null)
            {
                return;
            }
            HashSet<string> symbolSet = new HashSet<string>(symbols.Split(',').Select(symbol => symbol.Trim()));
            List<MarketWatchItem> items = TradeTigerClient.Reference.FeedServerExchanges.MXExchange.DicScripMaster.Values
                .Where(scrip => symbolSet.Contains(scrip.Symbol))
                .Select(scrip => new MarketWatchItem { Exchange = Constants.MCX, ScripCode = scrip.ScripCode, Symbol = scrip.Symbol })
                .ToList();
            MarketWatchControl marketWatch = window.CreateBlankMarketWatchWindow(caption, true, items, null, false, true);
        }

        /// <summary>
        /// Opens the all-indices window (TradeTigerClient's AllIndicesWindow) as a tool window keyed by name.
        /// </summary>
        private void OpenIndices(MainWindow window, string name, object arg)
        {
            if (TradeTigerClient.Reference.AllIndicesWindow == null)
            {
                TradeTigerClient.Reference.InitAllIndices();
            }
            window.OpenIndicesToolWindow(name, TradeTigerClient.Reference.AllIndicesWindow);
        }

        /// <summary>
        /// Opens the world-indices window (TradeTigerClient's WorldIndicesWindow) as a tool window keyed by name.
        /// </summary>
        private void OpenWorldIndices(MainWindow window, string name, object arg)
        {
            if (TradeTigerClient.Reference.WorldIndicesWindow == null)
            {
                TradeTigerClient.Reference.InitializeWorldIndices();
            }
            window.OpenIndicesToolWindow(name, TradeTigerClient.Reference.WorldIndicesWindow);
        }

        /// <summary>
        /// Shows the tool window of that key in the main dock site with the control as its content,
        /// adding the window when the dock site does not hold it.
        /// </summary>
        private void OpenIndicesToolWindow(string key, object content)
        {
            ToolWindow toolWin = dockSiteMain.ToolWindows.GetToolWindow(key);
            if (toolWin == null)
            {
                toolWin = new ToolWindow();
                toolWin.Key = key;
                toolWin.Title = key;
                dockSiteMain.ToolWindows.Add(toolWin);
            }
            toolWin.Content = content;
            toolWin.Activate();
        }

        /// <summary>
        /// Market watch helpers of the ribbon handlers.
        /// </summary>
        private static class UtilityMethods
        {
            /// <summary>
            /// Opens a new market watch with that caption through CreateBlankMarketWatchWindow; a MyTrader
            /// watch takes the cloud counter (CMarketWatchIndex) that its caller's key is built from.
            /// </summary>
            public static MarketWatchControl OpenMarketWatch(MainWindow window, string caption, bool isMyTrader = false, List<MarketWatchItem> scrips = null, bool isPredefinedScrip = false)
            {
                return window.CreateBlankMarketWatchWindow(caption, true, scrips, null, false, isPredefinedScrip, false, isMyTrader);
            }

            /// <summary>
            /// True when the tool window of that key is open and visible.
            /// </summary>
            public static bool IsMarketIndicesIsOpen(MainWindow window, string key)
            {
                return window.IsToolWindowOpen(key);
            }
        }
    }
}
