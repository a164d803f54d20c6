using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that the add-scrip pane's opener (CreateAddScripToolWindow), its picks' handler
    /// (TradeTigerClient.AddScripControl_OnAddScrip), the ribbon's Save and Load scrip list handlers and the context
    /// menu's Save Scrip List and Save To File (SaveScripListForCMW) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Places a tool window at that point (its top-left margin) with that size; the add-scrip pane is sized and placed
        /// near the screen's centre this way before it is shown.
        /// </summary>
        private void ResizeControlToFitMargins(FrameworkElement control, Point location, Size size)
        {
            control.Margin = new Thickness(location.X, location.Y, 0, 0);
            control.Width = size.Width;
            control.Height = size.Height;
        }

        /// <summary>
        /// Whether the add-scrip pane's sender (its OpenFrom) is a kind of market watch that AddScrip_Click opens the pane for
        /// (DisplayMarketWatch: the custom, local and global watches and the plain market watch).
        /// </summary>
        internal static bool IsMarketWatchKind(string openFrom)
        {
            return openFrom == ResourceMessage.CustomMW || openFrom == ResourceMessage.MarketWatchMyTrader || openFrom == ResourceMessage.GlobalMW || openFrom == Constants.MarketWatch;
        }

        /// <summary>
        /// Shows a tool window that was added collapsed and activates it; true when it is then open.
        /// </summary>
        private bool ActivateForm(ToolWindow toolWindow)
        {
            toolWindow.Visibility = Visibility.Visible;
            toolWindow.Activate();
            return toolWindow.IsOpen;
        }

        /// <summary>
        /// The user's save of a watch's scrip list (SaveScripListForCMW, for a watch whose name the user gives): the
        /// watch's own save (MarketWatchControl.ScripListSave).
        /// </summary>
        private void OpenCloudPopupWindow(MarketWatchControl marketWatch, object args)
        {
            marketWatch.ScripListSave();
        }

        /// <summary>
        /// The texts SaveScripListForCMW compares and logs: they hold their own names, but the
        /// scrip list menus' two entries, Load and Remove (as CreateLoadRemoveScripList makes them for each list).
        /// </summary>
        private static class CommonStrings
        {
            public const string CMarketWtchIsNull = "CMarketWtchIsNull";
            public const string Falsestring = "Falsestring";
            public const string LastFocusedMktWtch = "LastFocusedMktWtch";
            public const string UserStr = "UserStr";
            public const string DefaultMWName = "DefaultMWName";
            public const string ScriptWatchFileHeader = "Load";
            public const string ScriptWatchFileFooter = "Remove";
            public const string TestMktName = "TestMktName";
            public const string TestFlashMktName = "TestFlashMktName";
            public const string SaveScripListErr = "SaveScripListErr";
        }

        /// <summary>The market watches SaveScripListForCMW reads: the feed's, with a watch's name as loaded from the cloud.</summary>
        private sealed class CoreUtilities
        {
            public static CoreUtilities GetInstance()
            {
                return new CoreUtilities();
            }

            public System.Collections.Generic.Dictionary<string, MarketWatchControl> DicMarketWatchCollection
            {
                get { return TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection; }
            }

            /// <summary>
            /// The title of a watch loaded from the cloud (isLoaded), as the layout's restore titles such a window
            /// (CustomMWTitlePrefix and its name); empty for a watch that was not loaded so.
            /// </summary>
            public string GetCloudFormatedMWName(MarketWatchControl marketWatch)
            {
                return marketWatch.isLoaded ? Constants.CustomMWTitlePrefix + marketWatch.Caption : string.Empty;
            }
        }

        /// <summary>The context menu's scrip list actions on a market watch (SaveScripListForCMW, mnuItemSaveToFile_Click).</summary>
        private static class MarketWatchUtilitiesWPF
        {
            /// <summary>Saves the scrip list of the watch under that key (MarketWatchControl.ScripListSave).</summary>
            public static void SaveScripListForCMW(MainWindow window, string marketWatchKey, bool isSave)
            {
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[marketWatchKey].ScripListSave();
            }

            /// <summary>The scrip list menu's entry of that kind (Load or Remove) for the list under its new name.</summary>
            public static void RenameScripListForCMW(MainWindow window, string entry, string title, RibbonMenuItem menu)
            {
                window.CreateMnuItemforScripList(entry, title, menu);
            }

            /// <summary>Exports the watch's rows to a file the user names (MarketWatchControl.ExportToExcel).</summary>
            public static void SaveMarketWatchToFile(MarketWatchControl marketWatch)
            {
                marketWatch.ExportToExcel();
            }
        }

        /// <summary>
        /// The ribbon's scrip list actions on the focused market watch (Constants.LastFocusedMarketWatch).
        /// </summary>
        private static class UtilityFunctions
        {
            /// <summary>Saves the focused market watch's scrip list (MarketWatchControl.ScripListSave).</summary>
            public static void SaveMarketWatchScrip(MainWindow window, object sender)
            {
                MarketWatchControl marketWatch = GetFocusedMarketWatch();
                if (marketWatch != null)
                    marketWatch.ScripListSave();
            }

            /// <summary>Loads a scrip list into the focused market watch (MarketWatchControl.ScripListLoad).</summary>
            public static void LoadMarketWatchScrip(MainWindow window)
            {
                MarketWatchControl marketWatch = GetFocusedMarketWatch();
                if (marketWatch != null)
                    marketWatch.ScripListLoad();
            }

            /// <summary>The market watch last focused, or null when none is open under that key.</summary>
            private static MarketWatchControl GetFocusedMarketWatch()
            {
                MarketWatchControl marketWatch;
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch);
                return marketWatch;
            }
        }
    }
}
