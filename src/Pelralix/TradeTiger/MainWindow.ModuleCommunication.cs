using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.PriceAlert;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The calls by which the market watch's context menu (MainWindow.mnuItemViewGraph_Click, mnuItemViewMarketDepth_Click and
        /// the others) opens the program's other windows, each handing on to the window's own opener.
        /// </summary>
        private static class ModuleCommunicationHelper
        {
            /// <summary>The user settings window, created or refreshed under the given key (the Properties item).</summary>
            internal static void ShowUserProperties(MainWindow window, string windowKey)
            {
                window.CreateUserSettingsToolWindow(windowKey);
            }

            /// <summary>Activates the tool window of the key; false when no such window is open.</summary>
            internal static bool ShowOrCreateWindow(MainWindow window, string windowKey, bool show)
            {
                return GlobalMethods.ManageWindowState(window, windowKey, show);
            }

            /// <summary>Opens the price alert window for each scrip, with the scrip and its last price filled in.</summary>
            internal static void AddScripsToModule(MainWindow window, string moduleKey, List<MarketWatchItem> items)
            {
                foreach (MarketWatchItem item in items)
                    TradeTigerClient.Reference.mnuPriceAlert_Click(item);
            }

            /// <summary>The module's window is opened by AddScripsToModule, so nothing is left to load.</summary>
            internal static void LoadModule(MainWindow window, string moduleKey, object args, bool show)
            {
            }

            /// <summary>The client's price alert control.</summary>
            internal static PriceAlertControl GetPriceAlertControl(MainWindow window)
            {
                return TradeTigerClient.Reference.PriceAlertWindow;
            }

            /// <summary>The View Graph item's window: the chart of the scrip.</summary>
            internal static void OpenContractDetailsWindow(MainWindow window, string token, string exchange, bool b1, bool b2, bool b3, bool b4, object o1, object o2)
            {
                TradeTigerClient.Reference.InvokeGraph(exchange, token, false);
            }

            /// <summary>
            /// The market depth window of the scrip, for the calling module: the exchange, a watch row's feed code, under
            /// the market depth's name of it (GetMarketDepthExchange).
            /// </summary>
            internal static void OpenMarketDepthWindow(MainWindow window, string token, string exchange, bool isNew, object args, Constants.TTModules module)
            {
                TradeTigerClient.Reference.InitializeMarketDepth(GetMarketDepthExchange(exchange), token, isNew, module, false);
            }

            /// <summary>A new mutual fund watch under the key, captioned with the name, docked and registered.</summary>
            internal static MFMarketWatchControl ShowOrCreateMFMarketWatchWithName(MainWindow window, string key, string caption, bool show)
            {
                MFMarketWatchControl mfMarketWatch = window.CreateBlankMFMarketWatchWindow(key, caption, true);
                window.CreateMFMarketWatchWindow(mfMarketWatch, key, caption);
                return mfMarketWatch;
            }

            /// <summary>Saves the scheme list of the mutual fund watch last focused.</summary>
            internal static void SaveSchemeList(MainWindow window)
            {
                string saved = TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[Constants.LastFocusedMFMarketWatch].SaveSchemeList();
            }

            /// <summary>Enables or disables the mutual fund watch's menus.</summary>
            internal static void EnableSchemeMenuItems(MainWindow window, bool enable)
            {
                window.EnableDisableMFMktWatchMenus(enable);
            }

            /// <summary>Resets the market watch's menus.</summary>
            internal static void EnableMarketWatchMenuItems(MainWindow window, bool enable)
            {
                window.EnableDisableMktWatchMenus(enable);
            }

            /// <summary>The client's order list window for the selected orders (the Buy and Sell items).</summary>
            internal static void OpenOrderEntry(MainWindow window, OrderInfo order, List<OrderInfo> orders, bool isActive, bool isSqrOff, bool isMarketWatch, OrderInvoke invoke)
            {
                TradeTigerClient.Reference.ShowBulkOrderWindow(order, orders, isActive, isSqrOff, isMarketWatch, invoke);
            }

            /// <summary>Shows the mutual fund watch last focused, or opens a new one.</summary>
            internal static void ShowMFMarketWatch(MainWindow window)
            {
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection != null
                    && TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(Constants.LastFocusedMFMarketWatch))
                {
                    ShowOrCreateWindow(window, Constants.LastFocusedMFMarketWatch, true);
                    return;
                }
                string key = Constants.MFMARKETWATCHWINDOWTITLEPREFIX + window.MFMarketWatchIndex.ToString();
                window.MFMarketWatchIndex++;
                ShowOrCreateMFMarketWatchWithName(window, key, key, true);
            }
        }
    }
}
