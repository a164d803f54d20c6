using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members that CreateBlankMarketWatchWindow reads: the market watch tool window, the busy flag and the handlers it
    /// hooks to the watch's events.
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

        /// <summary>
        /// A mouse or key action on a watch row (the watch's row button, its one-click order keys, a heat map cell): the
        /// watch becomes the focused one and the order window opens for its focused row's scrip, as the watch's order
        /// shortcuts open it (OpenOrderWindowShortcutMktWatchItem).
        /// </summary>
        private void MarketWatch1_OnRowDoubleClickedMarketWatch(MarketWatchControl thisObject, bool isLTPClicked, Point point)
        {
            Constants.LastFocusedMarketWatch = thisObject.ToolWindowKey;
            MarketWatchItem scrip = thisObject.SelectedMWItem;
            if (scrip != null)
                OpenOrderWindowShortcutMktWatchItem(Constants.OrderTradeType.NORMAL, Constants.NewOrderStatus.New, scrip);
        }

        /// <summary>
        /// A scrip removed from a watch (the item the watch hands on, named by its key): the feed exchange no longer maps
        /// the scrip to that watch, and its feed is unsubscribed once no watch holds it.
        /// </summary>
        private void MarketWatch1_OnSingleScripRemoved(object tick)
        {
            MarketWatchItem scrip = tick as MarketWatchItem;
            if (scrip == null || string.IsNullOrEmpty(scrip.ScripCode))
                return;
            FeedExchange feedExchange = GetMarketWatchFeedExchange(scrip.Exchange);
            if (feedExchange != null)
                feedExchange.AddRemoveScrip(scrip.ScripCode, scrip.MarketWatchName, false);
            if (!IsScripInMarketWatches(scrip.Exchange, scrip.ScripCode))
                TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { new MarketWatchItem { Exchange = scrip.Exchange, ScripCode = scrip.ScripCode } }, false, Constants.TTModules.MarketWatch);
        }

        /// <summary>Several scrips removed from a watch: each scrip no watch shows any longer is unmapped and unsubscribed.</summary>
        private void MarketWatch1_OnMultipleScripRemoved()
        {
            UnsubscribeScripsLeftByWatches();
        }

        /// <summary>
        /// Buy or sell asked for on a watch row: the order window of that side opens filled with the row's scrip (its
        /// exchange, code, token and name), as a new normal order.
        /// </summary>
        private void MarketWatch1_OnMarketWatchBuySellNew(Tick tick, Constants.BuyOrSell orderSide, iOrderType_Future iOrderType)
        {
            if (tick != null && !string.IsNullOrEmpty(tick.ScripCode))
                TradeTigerClient.Reference.ShowOrderWindowMarketWatchItem(orderSide == Constants.BuyOrSell.BUY ? Constants.OrderType.Buy : Constants.OrderType.Sell, Constants.OrderTradeType.NORMAL, Constants.NewOrderStatus.New, RowScrip(tick));
        }

        /// <summary>A scrip added in a market watch (its tick): it joins the focused watch as a scrip added by hand.</summary>
        private void MarketWatch1_OnAddInMarketWatch(Tick tick)
        {
            MarketWatchControl marketWatch;
            if (tick != null && TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch))
                marketWatch.RaiseOnSingleScripAdded(tick.ExchangeName, tick.ScripCode);
        }

        /// <summary>
        /// A scrip added to a watch (the item the watch hands on, named by its key; a scrip of the add scrip pane carries
        /// its exchange as Segment): unless the watch already shows it, the row of the scrip is added, the tick the feed
        /// exchange holds for it (a new tick of the exchange, named from the scrip master, when it holds none), the feed
        /// exchange maps the scrip to the watch and, when no other watch held it, its feed is subscribed, as the advance
        /// option chain's added scrip is.
        /// </summary>
        private void MarketWatch1_OnSingleScripAdded(object tick)
        {
            if (!Dispatcher.CheckAccess())
            {
                Dispatcher.Invoke(new Action(() => MarketWatch1_OnSingleScripAdded(tick)));
                return;
            }
            MarketWatchItem scrip = tick as MarketWatchItem;
            MarketWatchControl marketWatch;
            if (scrip == null || !TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(scrip.MarketWatchName ?? Constants.LastFocusedMarketWatch, out marketWatch))
                return;
            string exchange = GetMarketWatchExchangeCode(string.IsNullOrEmpty(scrip.Exchange) ? scrip.Segment : scrip.Exchange);
            string scripCode = string.IsNullOrEmpty(scrip.ScripCode) ? scrip.Token : scrip.ScripCode;
            if (string.IsNullOrEmpty(scripCode) || marketWatch.marketWatchItems.Any(row => row.ScripCode == scripCode && row.ExchangeName == exchange))
                return;
            FeedExchange feedExchange = GetMarketWatchFeedExchange(exchange);
            MarketWatchVO marketWatchVO = null;
            if (feedExchange != null && !feedExchange.AddedMarketWatch.TryGetValue(scripCode, out marketWatchVO))
            {
                marketWatchVO = new MarketWatchVO();
                feedExchange.AddedMarketWatch[scripCode] = marketWatchVO;
            }
            Tick row = marketWatchVO != null && marketWatchVO.Tick != null ? marketWatchVO.Tick : NewMarketWatchTick(exchange, scripCode);
            if (marketWatchVO != null)
                marketWatchVO.Tick = row;
            marketWatch.marketWatchItems.Add(row);
            marketWatch.IsModified = true;
            if (feedExchange == null || feedExchange.AddRemoveScrip(scripCode, marketWatch.ToolWindowKey, true))
                TradeTigerClient.Reference.FeedServerExchanges.SubscribeUnsubscribeScrip(new List<MarketWatchItem> { new MarketWatchItem { Exchange = exchange, ScripCode = scripCode } }, true, Constants.TTModules.MarketWatch);
        }

        /// <summary>
        /// A key the watch does not act on itself, on its focused row: the watch's own actions of the user's key settings
        /// (market depth, save and load of its scrip list, the add scrip pane) run as their ribbon items do.
        /// </summary>
        private void MarketWatch1_OnKeyPressedOnMarketWatch(KeyEventArgs keyEvent, Tick tick)
        {
            switch (Global.UserSettings.Reference.FetchActionName(keyEvent.KeyboardDevice.Modifiers, keyEvent.Key, Constants.TTModules.MarketWatch))
            {
                case Constants.ActionName.Market_Depth:
                    MarketDepth_Click(this, null);
                    break;
                case Constants.ActionName.Save_ScripList:
                    SaveScrip_Click(this, null);
                    break;
                case Constants.ActionName.Load_ScripList:
                    LoadScrip_Click(this, null);
                    break;
                case Constants.ActionName.Add_Scrip_Window:
                    AddScrip_Click(this, null);
                    break;
            }
        }

        /// <summary>A watch's scrip list saved: the scrip list menus are built again, so the Load menu lists it.</summary>
        private void MarketWatch1_OnScripListSaved()
        {
            CreateLoadRemoveScripList();
        }

        /// <summary>The load scrip list short cut of a market watch: the ribbon's load scrip list.</summary>
        private void MarketWatch1_OnLoadScripShortCut(DynamicDictionary<string, string> dynamicDict)
        {
            LoadScrip_Click(this, null);
        }

        /// <summary>
        /// An order asked for on scrips of the focused watch (their codes, comma separated): the order window of that type
        /// opens for each of them.
        /// </summary>
        private void marketWatch_OnMarketWatchBuySellNew(string scripIds, Constants.BuyOrSell orderSide, Constants.OrderType orderType, long orderNumber, bool isPriceEnabled)
        {
            MarketWatchControl marketWatch;
            if (scripIds == null || !TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch))
                return;
            foreach (Tick row in marketWatch.marketWatchItems.Where(row => scripIds.Split(',').Contains(row.ScripCode)).ToList())
                TradeTigerClient.Reference.ShowOrderWindowMarketWatchItem(orderType, Constants.OrderTradeType.NORMAL, Constants.NewOrderStatus.New, RowScrip(row));
        }

        /// <summary>A scrip added to a sorted watch: the focused watch runs its feed subscription of the rows in view again.</summary>
        private void MarketWatch1_OnScripAddedAfterSorting()
        {
            MarketWatchControl marketWatch;
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch))
                marketWatch.FocusedSubscription(false);
        }

        /// <summary>The news and events of a market watch scrip: the news window of that kind opens (OnWindowClick).</summary>
        private void MarketWatch1_OnStreamTitle(Constants.NewsNeventsModuleType newsType, MarketWatchItem mktWatchItem)
        {
            OnWindowClick(newsType);
        }

        /// <summary>The scrips out of view of a market watch: each scrip no watch shows any longer is unmapped and unsubscribed.</summary>
        private void MarketWatch1_OnRemoveInvisibleMarketWatchScrips()
        {
            UnsubscribeScripsLeftByWatches();
        }

        /// <summary>A market watch's export to Excel of its rows: the focused watch's export, as the ribbon's Export does.</summary>
        private void MarketWatch1_OnExportToExcelGraphHeadReqt()
        {
            MarketWatchControl marketWatch;
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch))
                marketWatch.ExportToExcel();
        }

        /// <summary>An order pushed from a market watch's Excel sheet: the order window of its type opens for the focused row's scrip.</summary>
        private void MarketWatch1_OnExcelOrder(Constants.OrderInstruction orderInstruction, Constants.OrderType orderType, string orderSide, string dataGridName, int quantity, double price, double triggerPrice, double discQty, long orderNumber, string algoName, bool isPortfolioSquareOff)
        {
            MarketWatchControl marketWatch;
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out marketWatch) && marketWatch.SelectedMWItem != null)
                TradeTigerClient.Reference.ShowOrderWindowMarketWatchItem(orderType, Constants.OrderTradeType.NORMAL, Constants.NewOrderStatus.New, marketWatch.SelectedMWItem);
        }

        /// <summary>The feed exchanges' codes, each the name their scrip master is looked up under.</summary>
        private static readonly string[] MarketWatchExchangeCodes = { "NC", "BC", "NF", "BF", "NR", "RM", "MX", "NX" };

        /// <summary>
        /// The feed's code of an exchange given by its code, by a name the add scrip pane, the scrip masters and the
        /// market depth's openers use (NSE, NFO, MCXCOMM, BSEEQ ...) or by a saved scrip list's segment code (NCO, CDX-NF,
        /// NMX ...); another name is kept as it is.
        /// </summary>
        internal static string GetMarketWatchExchangeCode(string exchange)
        {
            switch (exchange)
            {
                case "NSE": case "NCO": return "NC";
                case "BSE": case "BCO": case "BSEEQ": return "BC";
                case "NFO": case "NSEFO": return "NF";
                case "BFO": case "BSEFO": return "BF";
                case "RN": case "CDS": case "NSECURR": case "CURRENCY": case "CDX-NF": case "CDSEFO": return "NR";
                case "MCXCURR": case "MCXSX_CUR": case "CDX-RM": return "RM";
                case "MCX": case "MCXCOMM": case "BMX": case "MCXFO": return "MX";
                case "NCDEX": case "NCDX": case "NMX": return "NX";
                default: return exchange;
            }
        }

        /// <summary>
        /// The market depth's name of an exchange given by the feed's code (a watch row's exchange), the names by which
        /// InvokeMarketDepth tells the exchanges apart (NSE, NSEFO, BSEEQ, BSEFO, MCXFO, NCDEX, CDSEFO); another name is
        /// kept as it is.
        /// </summary>
        internal static string GetMarketDepthExchange(string exchange)
        {
            switch (exchange)
            {
                case "NC": return Constants.Exchanges.NSE;
                case "NF": return Constants.NSEFO;
                case "BC": return Constants.BSEEQ;
                case "BF": return Constants.BSEFO;
                case "MX": return Constants.MCXFO;
                case "NX": return Constants.NCDEX;
                case "RN": case "NR": return Constants.CDSEFO;
                default: return exchange;
            }
        }

        /// <summary>The scrip of a watch row as the order window takes it: its exchange, code, token, name and tick.</summary>
        private static MarketWatchItem RowScrip(Tick row)
        {
            return new MarketWatchItem { Exchange = row.ExchangeName, ScripCode = row.ScripCode, Token = row.ScripCode, Symbol = row.ScripName, ScripName = row.ScripName, Tick = row };
        }

        /// <summary>The feed exchange of an exchange (its code or name); null for another.</summary>
        private static FeedExchange GetMarketWatchFeedExchange(string exchange)
        {
            FeedServerExchanges exchanges = TradeTigerClient.Reference.FeedServerExchanges;
            switch (GetMarketWatchExchangeCode(exchange))
            {
                case "NC": return exchanges.NCExchange;
                case "BC": return exchanges.BCExchange;
                case "NF": return exchanges.NFExchange;
                case "BF": return exchanges.BFExchange;
                case "NR": return exchanges.RNExchange;
                case "RM": return exchanges.RMExchange;
                case "MX": return exchanges.MXExchange;
                case "NX": return exchanges.NXExchange;
                default: return null;
            }
        }

        /// <summary>
        /// A new row tick of the exchange's kind (its feed code) for the scrip (an exchange without a built tick kind of its
        /// own gets an NSE cash tick), named from the exchange's scrip master.
        /// </summary>
        private static Tick NewMarketWatchTick(string exchange, string scripCode)
        {
            Tick tick;
            switch (exchange)
            {
                case "BC": tick = new BCTick(); break;
                case "NF": tick = new NFTick(); break;
                case "BF": tick = new BFTick(); break;
                case "MX": tick = new MXTick(); break;
                default: tick = new NCTick(); break;
            }
            tick.ExchangeName = exchange;
            tick.ScripCode = scripCode;
            ScripMaster scrip = MarketData.FetchScrip(exchange, scripCode) as ScripMaster;
            if (scrip != null)
            {
                tick.ScripName = scrip.ScripName;
                tick.CompanyName = scrip.CompanyName;
            }
            return tick;
        }

        /// <summary>Whether a market watch still shows the scrip of that exchange.</summary>
        private static bool IsScripInMarketWatches(string exchange, string scripCode)
        {
            return TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.Values.Any(watch => watch.marketWatchItems.Any(row => row.ScripCode == scripCode && row.ExchangeName == exchange));
        }

        /// <summary>
        /// The scrips each feed exchange maps to market watches, checked against the watches' rows: a watch that no longer
        /// shows a scrip is unmapped from it, and a scrip no watch is left mapped to is unsubscribed.
        /// </summary>
        private static void UnsubscribeScripsLeftByWatches()
        {
            FeedServerExchanges exchanges = TradeTigerClient.Reference.FeedServerExchanges;
            List<MarketWatchItem> unsubscribe = new List<MarketWatchItem>();
            foreach (string exchange in MarketWatchExchangeCodes)
            {
                FeedExchange feedExchange = GetMarketWatchFeedExchange(exchange);
                if (feedExchange == null)
                    continue;
                foreach (KeyValuePair<string, List<string>> mapped in feedExchange.ScripInMarketWatch.Where(entry => entry.Value.Count > 0).ToList())
                {
                    foreach (string watchKey in mapped.Value.ToList())
                    {
                        MarketWatchControl watch;
                        if (!exchanges.DicMarketWatchCollection.TryGetValue(watchKey, out watch) || !watch.marketWatchItems.Any(row => row.ScripCode == mapped.Key))
                            feedExchange.AddRemoveMarketWatchList(mapped.Key, watchKey, false);
                    }
                    if (mapped.Value.Count == 0)
                        unsubscribe.Add(new MarketWatchItem { Exchange = exchange, ScripCode = mapped.Key });
                }
            }
            exchanges.SubscribeUnsubscribeScrip(unsubscribe, false, Constants.TTModules.MarketWatch);
        }
    }
}
