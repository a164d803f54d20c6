using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that CreateBlankMarketWatchWindow (MainWindow.35.Moved.cs) reads and that no piece declares, written
    /// from its calls: the market watch tool window, the busy flag and the handlers it hooks to the watch's events.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Set while a market watch asks the window to disable its actions (MarketWatch1_enableDisableOnMarketWatch);
        /// cleared when a market watch window has been created.
        /// </summary>
        public bool IsMarketWatchBusy { get; set; }

        /// <summary>
        /// The tool window of a market watch: looked up by key, or made with the key as its name and title, the watch as
        /// its content, docked as content of tabbedMdiContainer and activated. The scrips given are handed to the watch as
        /// added scrips (exchange and token), as the watch's own list load does.
        /// </summary>
        private ToolWindow CreateToolWindow(MarketWatchControl marketWatch, string key, string caption, IEnumerable<MarketWatchItem> scripList, string layoutName, bool isViaShortCut, bool isPredefined, bool isImportScrip)
        {
            ToolWindow toolWndMarketWatch;
            if (!dockSiteMain.ToolWindows.Contains(key))
            {
                toolWndMarketWatch = new ToolWindow();
                toolWndMarketWatch.Title = key;
                toolWndMarketWatch.CanClose = true;
                toolWndMarketWatch.Name = key;
                toolWndMarketWatch.Content = marketWatch;
                toolWndMarketWatch.GotFocus += new RoutedEventHandler(ToolWndMarketWatch_GotFocus);
                dockSiteMain.ToolWindows.Add(toolWndMarketWatch);
                toolWndMarketWatch.Dock(tabbedMdiContainer, Direction.Content);
                toolWndMarketWatch.Activate();
            }
            else
            {
                toolWndMarketWatch = dockSiteMain.ToolWindows[key];
                toolWndMarketWatch.Content = marketWatch;
            }
            if (scripList != null)
                foreach (MarketWatchItem item in scripList)
                    marketWatch.RaiseOnSingleScripAdded(item.Exchange, item.Token);
            return toolWndMarketWatch;
        }

        /// <summary>The handler of a mouse action on a market watch row.</summary>
        private void MarketWatch1_OnRowDoubleClickedMarketWatch(MarketWatchControl thisObject, bool isLTPClicked, Point point)
        {
        }

        /// <summary>The handler of a scrip removed from a market watch.</summary>
        private void MarketWatch1_OnSingleScripRemoved(object tick)
        {
        }

        /// <summary>The handler of several scrips removed from a market watch.</summary>
        private void MarketWatch1_OnMultipleScripRemoved()
        {
        }

        /// <summary>The handler of a buy or sell asked for on a market watch row.</summary>
        private void MarketWatch1_OnMarketWatchBuySellNew(Tick tick, Constants.BuyOrSell orderSide, iOrderType_Future iOrderType)
        {
        }

        /// <summary>The handler of a scrip added in a market watch.</summary>
        private void MarketWatch1_OnAddInMarketWatch(Tick tick)
        {
        }

        /// <summary>The handler of a single scrip added to a market watch.</summary>
        private void MarketWatch1_OnSingleScripAdded(object tick)
        {
        }

        /// <summary>The handler of a key pressed on a market watch row.</summary>
        private void MarketWatch1_OnKeyPressedOnMarketWatch(KeyEventArgs keyEvent, Tick tick)
        {
        }

        /// <summary>The handler of a market watch's scrip list saved.</summary>
        private void MarketWatch1_OnScripListSaved()
        {
        }

        /// <summary>The load scrip list short cut of a market watch: the ribbon's load scrip list.</summary>
        private void MarketWatch1_OnLoadScripShortCut(DynamicDictionary<string, string> dynamicDict)
        {
            LoadScrip_Click(this, null);
        }

        /// <summary>The handler of an order asked for on market watch scrips.</summary>
        private void marketWatch_OnMarketWatchBuySellNew(string scripIds, Constants.BuyOrSell orderSide, Constants.OrderType orderType, long orderNumber, bool isPriceEnabled)
        {
        }

        /// <summary>The handler of a scrip added to a sorted market watch.</summary>
        private void MarketWatch1_OnScripAddedAfterSorting()
        {
        }

        /// <summary>The handler of the news and events of a market watch scrip.</summary>
        private void MarketWatch1_OnStreamTitle(Constants.NewsNeventsModuleType newsType, MarketWatchItem mktWatchItem)
        {
        }

        /// <summary>The handler of the scrips out of view of a market watch.</summary>
        private void MarketWatch1_OnRemoveInvisibleMarketWatchScrips()
        {
        }

        /// <summary>The handler of a market watch's export to Excel of the graph heads.</summary>
        private void MarketWatch1_OnExportToExcelGraphHeadReqt()
        {
        }

        /// <summary>The handler of an order pushed from a market watch's Excel sheet.</summary>
        private void MarketWatch1_OnExcelOrder(Constants.OrderInstruction orderInstruction, Constants.OrderType orderType, string orderSide, string dataGridName, int quantity, double price, double triggerPrice, double discQty, long orderNumber, string algoName, bool isPortfolioSquareOff)
        {
        }
    }
}
