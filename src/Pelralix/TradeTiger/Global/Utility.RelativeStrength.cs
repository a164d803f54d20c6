using System.Collections.Generic;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Members the relative strength and trade calculator handlers of the client (TradeTigerClient.UcRelativeStrength_OnAddToMWandSaveScripList,
    /// UcRelativeStrength_OnOpenAddScrip, UcRelativeStrength_OnTradeCalculator) read.
    /// </summary>
    public static partial class Utility
    {
        /// <summary>Brings up the main window's tab (tool window) of the key, when it is open.</summary>
        public static void ManageTabview(object owner, string tabKey)
        {
            ToolWindow window = MainWindow.Reference.dockSiteMain.ToolWindows.GetToolWindow(tabKey);
            if (window != null)
                window.Activate();
        }

        /// <summary>Whether the main window's tab of the key is open; with activate, an open one is brought up.</summary>
        public static bool CheckIsTabVisible(MainWindow window, string tabKey, bool activate)
        {
            ToolWindow toolWindow = window.dockSiteMain.ToolWindows.GetToolWindow(tabKey);
            bool isOpen = toolWindow != null && toolWindow.IsOpen;
            if (isOpen && activate)
                toolWindow.Activate();
            return isOpen;
        }

        /// <summary>Brings up the market watch of the key (focused or not), when it is open.</summary>
        public static void MarketWatchActive(MainWindow window, string marketWatchKey, object source, bool focus)
        {
            ToolWindow toolWindow = window.dockSiteMain.ToolWindows.GetToolWindow(marketWatchKey);
            if (toolWindow != null)
                toolWindow.Activate(focus);
        }

        /// <summary>Readies the add-scrip pane for the relative strength: its bull and bear lists are loaded again.</summary>
        public static void ActiveRelativeStrength(AddScripRS addScrip)
        {
            addScrip.LoadScrip();
        }

        /// <summary>Opens a blank market watch under the key with the caption (and layout name).</summary>
        public static void AddToMarketWatchWindow(MainWindow window, string caption, string marketWatchKey, string layoutName)
        {
            window.CreateBlankMarketWatchWindow(marketWatchKey, caption, true, false, null, layoutName);
        }

        /// <summary>Saves the BEAR scrip list where the bull/bear scrip lists are kept (MainWindow.LoadBullBearScripList reads them).</summary>
        public static void SaveBearScripList(List<MarketWatchItem> items)
        {
            SaveBullBearScripList(Constants.BullBearNames.BEAR, items);
        }

        /// <summary>Saves the BULL scrip list.</summary>
        public static void SaveBullScripList(List<MarketWatchItem> items)
        {
            SaveBullBearScripList(Constants.BullBearNames.BULL, items);
        }

        /// <summary>Saves the BEARHV_BEARFV scrip list.</summary>
        public static void SaveBearHVBearFVScripList(List<MarketWatchItem> items)
        {
            SaveBullBearScripList(Constants.BullBearNames.BEARHV_BEARFV, items);
        }

        /// <summary>Saves the BULLHV_BULLFV scrip list.</summary>
        public static void SaveBullHVBullFVScripList(List<MarketWatchItem> items)
        {
            SaveBullBearScripList(Constants.BullBearNames.BULLHV_BULLFV, items);
        }

        /// <summary>Saves a bull/bear scrip list as its name's .dat file in the bull/bear scrip list folder.</summary>
        static void SaveBullBearScripList(Constants.BullBearNames name, List<MarketWatchItem> items)
        {
            TradeTigerClient.Reference.SaveScripList(FoldersPath.Reference.BullBearScripListPath + name + ".dat", items);
        }

        /// <summary>The caption of a market watch.</summary>
        public static string GetMarketWatchCaption(MarketWatchControl marketWatch)
        {
            return marketWatch.Caption;
        }
    }
}
