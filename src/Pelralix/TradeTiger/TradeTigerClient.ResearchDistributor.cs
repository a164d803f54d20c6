namespace Pelralix.TradeTiger
{
    using ActiproSoftware.Windows.Controls.Docking;
    using Pelralix.TradeTiger.DataModel;
    using Pelralix.TradeTiger.Global;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.OrderServices;
    using Pelralix.TradeTiger.Research;
    using Pelralix.TradeTiger.Research.Controls;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using System.Windows.Threading;

    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Routes a market watch menu action; each branch reads only the first item of the list.
        /// </summary>
        private void OnMarketWatchAction(string action, List<MarketWatchItem> items, string marketWatchName)
        {
            try
            {
                if (action == "SCRIP-INFO")
                {
                    // First throws on an empty list; the catch below traces it and the action does
                    // nothing.
                    MarketWatchItem item = Enumerable.First<MarketWatchItem>(items);
                    MarketWatchItem item2 = new MarketWatchItem();
                    item2.ExchangeCode = item.ExchangeCode;
                    item2.ExchangeSegment = item.ExchangeSegment;
                    item2.Token = item.Token;
                    item2.ScripName = item.ScripName;
                    // An empty scrip name means the scrip is unknown, so scrip info is not opened.
                    if (item2.ScripName.Length > 0)
                    {
                        this.OpenScripInfo(item.ExchangeSegment, item.Token, false, null, Constants.TTModules.MarketWatch);
                    }
                }
                else if (action == "SCRIP-EDIT")
                {
                    MarketWatchItem item3 = Enumerable.First<MarketWatchItem>(items);
                    GraphKey graphkey = new GraphKey();
                    graphkey.Exchange = item3.ExchangeSegment;
                    graphkey.Token = item3.Token;
                    graphkey.Symbol = "";
                    // The symbol is left empty; the chart opens from exchange and token only.
                    if ((graphkey.Exchange != null) && (graphkey.Token != null))
                    {
                        // Holding Control while choosing the action passes true for the first
                        // chart flag.
                        this.OpenChart(graphkey.Exchange, graphkey.Token, Keyboard.Modifiers == ModifierKeys.Control, false, false, false, null, null);
                    }
                }
                else if (action == "MOVE-MOST-TO-TOP")
                {
                    // Only the "Most Active" watch can move its scrips to the top; other watches
                    // return here.
                    if (marketWatchName.CompareTo("Most Active") != 0)
                    {
                        return;
                    }
                    if (this.FeedServerExchanges.DicMarketWatchCollection.Count > 0)
                    {
                        // Scrips go into the last focused watch only when its name contains
                        // "order"; otherwise a new tab is created.
                        if (this.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].MWName.Contains("order"))
                        {
                            bool added = this.FeedServerExchanges.DicMarketWatchCollection[Constants.LastFocusedMarketWatch].AddScrips(items, false);
                        }
                        else
                        {
                            // When no market watch exists, the same new tab is created as in the
                            // branch above.
                            bool added = MainWindow.NewMarketWatchTab(action, true, null, null, false, false, false, false).AddScrips(items, false);
                        }
                    }
                    else
                    {
                        bool added = MainWindow.NewMarketWatchTab(action, true, null, null, false, false, false, false).AddScrips(items, false);
                    }
                    // The display switches to the added scrips after they have been placed in a
                    // watch.
                    this.FormMain.SwitchWatch(items, true, Constants.TTModules.MarketWatch);
                }
                else if (action == "COPY-TO")
                {
                    // For this action the first item's scrip name carries the target watch name,
                    // not a scrip.
                    string watchName = Enumerable.First<MarketWatchItem>(items).ScripName;
                    // Only watches listed in the menu dictionary can be loaded; others show a
                    // message and nothing is opened.
                    if (MainWindow.dicFilesinMWMenu.ContainsKey(watchName))
                    {
                        MainWindow.NewMarketWatchTab(watchName, true, null, null, false, false, false, false).LoadFile(MainWindow.dicFilesinMWMenu[watchName], false, false);
                    }
                    else
                    {
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Market watch " + watchName + " was not found.", "Copy To");
                    }
                }
            }
            catch (Exception exception_)
            {
                GeneralEvents.Reference.LogException(exception_);
            }
        }

        private void StopScrips(object sender, List<string> argNames)
        {
            // Each name is stopped in list order; an empty list stops nothing.
            foreach (string str in argNames)
            {
                this.DLL.StopScrip(str, false);
            }
        }

        /// <summary>
        /// Resizes the floating today's call window only when the stored width differs from the
        /// value checked for the requested size type, then stores the new width.
        /// </summary>
        private void ResizeTodaysCallWindow(object sender, int width, int sizeType)
        {
            try
            {
                // The tool window may not exist or be closed; then nothing is resized.
                ToolWindow dockingWindow = MainWindow.GetToolWindow("TODAYS_CALL");
                if (dockingWindow != null)
                {
                    switch (sizeType)
                    {
                        case 1:
                            if (this.dl != 0x158)
                            {
                                // Size-to-content is set before the resize so the floating window
                                // takes its size from the panel.
                                dockingWindow.FloatSizingBehavior = FloatSizingBehavior.SizeToContent;
                                ResizeFloatingWindow(dockingWindow);
                                this.dl = width;
                            }
                            break;

                        case 2:
                            if (this.dl != 550)
                            {
                                dockingWindow.FloatSizingBehavior = FloatSizingBehavior.SizeToContent;
                                ResizeFloatingWindow(dockingWindow);
                                this.dl = width;
                            }
                            break;

                        default:
                            if (this.dl != 0xf8)
                            {
                                dockingWindow.FloatSizingBehavior = FloatSizingBehavior.SizeToContent;
                                ResizeFloatingWindow(dockingWindow);
                                this.dl = width;
                            }
                            break;
                    }
                }
            }
            catch (Exception exception_)
            {
                GeneralEvents.Reference.Trace(exception_.ToString());
            }
        }

        private void ShowScripInMarketWatch(object sender, OrderEventArgs e)
        {
            // Builds a market watch item from the event so the scrip can be added and its info
            // opened.
            MarketWatchItem item = new MarketWatchItem();
            item.ExchangeCode = e.ExchangeName.ToCode();
            item.ExchangeSegment = e.ExchangeName;
            item.Token = e.ScripCode;
            item.ScripName = this.GetScripName(e.ExchangeName, e.ScripCode);
            // Scrips without a resolvable name are skipped, so nothing is added and no info window
            // opens.
            if (item.ScripName.Length > 0)
            {
                bool flag = this.FormMain.AddToMarketWatch(item, true, Constants.TTModules.HoldingsWindow);
                this.OpenScripInfo(e.ExchangeName, e.ScripCode, false, null, Constants.TTModules.HoldingsWindow);
            }
        }

        /// <summary>
        /// Creates the distributor once; later calls keep the existing instance and its queue.
        /// </summary>
        internal void InitResearchDistributor()
        {
            if (this.researchUCCtrlDistributor == null)
            {
                this.researchUCCtrlDistributor = new Research.Distributor();
                this.researchUCCtrlDistributor.OnOpenUserSettings += new Research.Distributor.OnOpenUserSettingsHandler(this.OpenOrderUserSettings);
                this.researchUCCtrlDistributor.OnOrder += new Research.Distributor.OnOrderHandler(this.PlaceResearchOrder);
                this.researchUCCtrlDistributor.OnBulkOrder += new Research.Distributor.OnBulkOrderHandler(this.PlaceResearchBulkOrder);
            }
        }

        /// <summary>
        /// Work for the distributor is passed as an object array whose first element names the
        /// operation and whose remaining elements are its arguments in a fixed order; the receiver
        /// reads them by position, so the order of args must not change.
        /// </summary>
        internal void ShowStatementsTotal(ResearchPopUpItem popUpItem, bool showTotal, string statementType)
        {
            object[] args = new object[4];
            args[0] = "ShowStatementsTotal";
            args[1] = popUpItem;
            args[2] = showTotal;
            args[3] = statementType;
            // The distributor is created on first use, so queueing work never depends on an
            // earlier explicit initialisation.
            this.InitResearchDistributor();
            this.researchUCCtrlDistributor.queue.Enqueue(args);
        }

        private void PlaceResearchBulkOrder(OrderInfo orderAdd, List<OrderInfo> lstQtyOrders, bool bulkFlag)
        {
            // A null or empty quantity list means there is nothing to place, so the method returns
            // before any thread switch.
            if (lstQtyOrders == null)
            {
                return;
            }
            if (lstQtyOrders.Count == 0)
            {
                return;
            }
            // Distributor events can be raised off the interface thread, so the bulk order is
            // marshalled synchronously with Invoke; the caller blocks until PlaceBulkOrder has run
            // on the interface thread.
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                // Invoke returns only after the lambda completes, so the early return below never
                // lets the order be placed twice on the same call.
                object result = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => this.PlaceBulkOrder(orderAdd, lstQtyOrders, true, bulkFlag, false, OrderInvoke.None)));
                return;
            }
            this.PlaceBulkOrder(orderAdd, lstQtyOrders, true, bulkFlag, false, OrderInvoke.None);
        }

        /// <summary>
        /// A null order is dropped before the action is examined.
        /// </summary>
        private void PlaceResearchOrder(OrderInfo orderInfo, Constants.MarketWatchAction marketWatchAction)
        {
            if (orderInfo != null)
            {
                switch (marketWatchAction)
                {
                    case Constants.MarketWatchAction.BuyMWOrder:
                    case Constants.MarketWatchAction.SellMWOrder:
                    case Constants.MarketWatchAction.ModifyMWOrder:
                        // Only buy, sell and modify market watch actions place an order here;
                        // every other action is ignored without a message.
                        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                        {
                            // Synchronous Invoke keeps the order placement on the interface thread
                            // that owns the order windows.
                            object obj3 = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() => this.PlaceMWOrder(orderInfo, true)));
                        }
                        else
                        {
                            this.PlaceMWOrder(orderInfo, true);
                        }
                        break;
                }
            }
        }

        private void OpenOrderUserSettings()
        {
            // When called from another thread, the work is re-dispatched to
            // OpenOrderUserSettingsOnUiThread and this call returns after that has run; the lock
            // window and settings selection below run only on the interface thread.
            if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
            {
                object obj3 = MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(this.OpenOrderUserSettingsOnUiThread));
                return;
            }
            // Order: the order window lock is shown, its link is recorded as visited, then the
            // settings list is moved to the order page.
            MainWindow.ShowLockWindow("ORDER_WINDOW");
            bool visited = MainWindow.SaveLinkVisited("ORDER_WINDOW", true);
            this.UserSettingsWindow.SelectItem("ORDER");
        }

        /// <summary>
        /// Creates the today's calls statement once and wires its events before asking it to
        /// refresh from the market watch.
        /// </summary>
        internal void InitTodaysCallStatement()
        {
            if (this.UCTodaysCallStatement == null)
            {
                this.UCTodaysCallStatement = new UCTodaysCallsStatement();
                this.UCTodaysCallStatement.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCTodaysCallStatement.OnReportClick += new UCTodaysCallsStatement.OnReportHandler(this.OnStatementReport);
                this.UCTodaysCallStatement.OnScripinMW += new UCTodaysCallsStatement.OnScripinMWHandler(this.ShowScripInMarketWatch);
                if (this.UCTodaysCallStatement != null)
                {
                    this.UCTodaysCallStatement.MarketWatchEventUpdate();
                }
            }
        }

        /// <summary>
        /// Decides whether the call's scrip is in any market watch for its exchange and passes that
        /// flag with the response to the statement panel.
        /// </summary>
        private void UpdateResearchResponse(string dataType, ResearchResponse responseResearch)
        {
            // Any failure, including a null response or scrip code, is passed to the tracer and
            // the panel is not updated.
            try
            {
                bool inMarketWatch = false;
                // The exchange is compared by its text form; any exchange not listed below is
                // treated as not in a market watch.
                string residenceName = responseResearch.GetExch().ToString();
                if (residenceName == "NC")
                {
                    // A scrip counts as in a market watch only when its entry exists and its list
                    // holds at least one item; an entry with an empty list counts as absent.
                    if (this.FeedServerExchanges.NCExchange.ScripInMarketWatch.Contains(responseResearch.ScripCode))
                    {
                        if (this.FeedServerExchanges.NCExchange.ScripInMarketWatch[responseResearch.ScripCode].Count > 0)
                        {
                            inMarketWatch = true;
                        }
                        else
                        {
                            inMarketWatch = false;
                        }
                    }
                    else
                    {
                        inMarketWatch = false;
                    }
                }
                else if (residenceName == "BC")
                {
                    if (this.FeedServerExchanges.BCExchange.ScripInMarketWatch.Contains(responseResearch.ScripCode))
                    {
                        if (this.FeedServerExchanges.BCExchange.ScripInMarketWatch[responseResearch.ScripCode].Count > 0)
                        {
                            inMarketWatch = true;
                        }
                        else
                        {
                            inMarketWatch = false;
                        }
                    }
                    else
                    {
                        inMarketWatch = false;
                    }
                }
                else if (residenceName == "NSEFO")
                {
                    if (this.FeedServerExchanges.NFExchange.ScripInMarketWatch.Contains(responseResearch.ScripCode))
                    {
                        if (this.FeedServerExchanges.NFExchange.ScripInMarketWatch[responseResearch.ScripCode].Count > 0)
                        {
                            inMarketWatch = true;
                        }
                        else
                        {
                            inMarketWatch = false;
                        }
                    }
                    else
                    {
                        inMarketWatch = false;
                    }
                }
                else if (residenceName == "MCX")
                {
                    if (this.FeedServerExchanges.MXExchange.ScripInMarketWatch.Contains(responseResearch.ScripCode))
                    {
                        if (this.FeedServerExchanges.MXExchange.ScripInMarketWatch[responseResearch.ScripCode].Count > 0)
                        {
                            inMarketWatch = true;
                        }
                        else
                        {
                            inMarketWatch = false;
                        }
                    }
                    else
                    {
                        inMarketWatch = false;
                    }
                }
                else if (residenceName == "NCX")
                {
                    if (this.FeedServerExchanges.NXExchange.ScripInMarketWatch.Contains(responseResearch.ScripCode))
                    {
                        if (this.FeedServerExchanges.NXExchange.ScripInMarketWatch[responseResearch.ScripCode].Count > 0)
                        {
                            inMarketWatch = true;
                        }
                        else
                        {
                            inMarketWatch = false;
                        }
                    }
                    else
                    {
                        inMarketWatch = false;
                    }
                }
                else
                {
                    inMarketWatch = false;
                }
                // The statement panel may not be created yet; in that case the response is dropped
                // after the lookup.
                if (this.UCTodaysCallStatement != null)
                {
                    this.UCTodaysCallStatement.GetLatestDataDump(dataType, inMarketWatch, responseResearch);
                }
            }
            catch (Exception exception_)
            {
                GeneralEvents.Reference.LogException(exception_);
            }
        }

        /// <summary>
        /// Queues the pop-up request for the distributor rather than showing it directly, so it is
        /// handled in queue order with the other research requests.
        /// </summary>
        internal void ShowStatementsPopUp(ResearchPopUpItem popUpItem)
        {
            object[] args = new object[2];
            args[0] = "ShowStatementsPopUp";
            args[1] = popUpItem;
            this.InitResearchDistributor();
            this.researchUCCtrlDistributor.queue.Enqueue(args);
        }

        /// <summary>
        /// The call list is queued by reference, so later changes to it by the caller may be seen
        /// when the distributor processes it.
        /// </summary>
        internal void ShowSummaryCallData(List<ResSqOffData> callData)
        {
            object[] args = new object[2];
            args[0] = "ShowSummaryCallData";
            args[1] = callData;
            this.InitResearchDistributor();
            this.researchUCCtrlDistributor.queue.Enqueue(args);
        }

        internal void ShowLatestCallData(List<ResSqOffData> callData)
        {
            object[] args = new object[2];
            args[0] = "ShowLatestCallData";
            args[1] = callData;
            this.InitResearchDistributor();
            this.researchUCCtrlDistributor.queue.Enqueue(args);
        }

        /// <summary>
        /// The operation name queued here is "ScreenSizeResize", not the method name; the receiver
        /// matches on that string.
        /// </summary>
        internal void ResizeResearchScreen(int screenType, double size)
        {
            object[] args = new object[3];
            args[0] = "ScreenSizeResize";
            args[1] = screenType;
            args[2] = size;
            this.InitResearchDistributor();
            this.researchUCCtrlDistributor.queue.Enqueue(args);
        }

        /// <summary>
        /// Each research watch is created once; NodeClick and OnUpdateCall share one handler, so
        /// updating a call behaves like clicking its node.
        /// </summary>
        internal void InitResearchWatch()
        {
            if (this.UCResearchWatch == null)
            {
                this.UCResearchWatch = new UCResearchWat();
                this.UCResearchWatch.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCResearchWatch.OnAddScrip += new UCResearchWat.OnAddScripHandler(this.OnResearchAddScrip);
                this.UCResearchWatch.OnAddScripAdvMktSummary += new UCResearchWat.OnAddScripAdvMktSummaryHandler(this.OnResearchAddScripAdvMktSummary);
                this.UCResearchWatch.OnGraphView += new UCResearchWat.OnGraphViewHandler(this.OnResearchGraphView);
                this.UCResearchWatch.OnMarketDepth += new UCResearchWat.OnMarketDepthHandler(this.OnResearchMarketDepth);
                this.UCResearchWatch.OnUpdateCall += new UCResearchWat.OnUpdateCallHandler(this.OnResearchNodeClick);
                this.UCResearchWatch.OnCloseCall += new UCResearchWat.OnCloseCallHandler(this.OnResearchCloseCall);
                this.UCResearchWatch.OnOpenLink += new UCResearchWat.OnOpenLinkHandler(this.OpenResearchReportLink);
                this.UCResearchWatch.OnUnLock += new UCResearchWat.OnUnLockHandler(this.UnlockResearch);
                // The tag holds the link opened by this watch's OnOpenLink handler.
                this.UCResearchWatch.SetTag(WebLinks.LinkResearchRptKnowthisProduct);
            }
        }

        internal void InitCurrTechWatch()
        {
            if (this.UCCurrTechWatch == null)
            {
                this.UCCurrTechWatch = new UCCurrTechnicalWatch();
                this.UCCurrTechWatch.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCCurrTechWatch.OnAddScrip += new UCCurrTechnicalWatch.OnAddScripHandler(this.OnResearchAddScrip);
                this.UCCurrTechWatch.OnAddScripAdvMktSummary += new UCCurrTechnicalWatch.OnAddScripAdvMktSummaryHandler(this.OnResearchAddScripAdvMktSummary);
                this.UCCurrTechWatch.OnGraphView += new UCCurrTechnicalWatch.OnGraphViewHandler(this.OnResearchGraphView);
                this.UCCurrTechWatch.OnMarketDepth += new UCCurrTechnicalWatch.OnMarketDepthHandler(this.OnResearchMarketDepth);
                this.UCCurrTechWatch.OnUpdateCall += new UCCurrTechnicalWatch.OnUpdateCallHandler(this.OnResearchNodeClick);
                this.UCCurrTechWatch.OnCloseCall += new UCCurrTechnicalWatch.OnCloseCallHandler(this.OnResearchCloseCall);
                this.UCCurrTechWatch.OnOpenLink += new UCCurrTechnicalWatch.OnOpenLinkHandler(this.OpenCurrencyTechResearchLink);
                this.UCCurrTechWatch.OnUnLock += new UCCurrTechnicalWatch.OnUnLockHandler(this.UnlockResearch);
                // The tag matches the link opened by OpenCurrencyTechResearchLink.
                this.UCCurrTechWatch.SetTag(WebLinks.LinkCurrencyTechResearch);
            }
        }

        private void OpenCurrencyTechResearchLink()
        {
            MainWindow.OpenWebLink(WebLinks.LinkCurrencyTechResearch, "/Close:true", null);
        }

        /// <summary>
        /// Unknown or null report names are ignored; each known name opens its page and records its
        /// link as visited.
        /// </summary>
        private void OnStatementReport(string argString)
        {
            if (argString != null)
            {
                if (argString == "TSLLinks")
                {
                    MainWindow.OpenTslLinks("UserSetLinkCheck", "");
                    bool visited = MainWindow.SaveLinkVisited("UserSetLinkCheck", true);
                }
                else if (argString == "UserStockAlert")
                {
                    MainWindow.OpenStockAlert("UserStockAlert", "");
                    bool visited = MainWindow.SaveLinkVisited("UserStockAlert", true);
                }
                else if (argString == "FloodWatch")
                {
                    MainWindow.OpenFloodWatch("UserStockAlert", "");
                    bool visited = MainWindow.SaveLinkVisited("UserStockAlert", true);
                }
                else if (argString == "Commission")
                {
                    MainWindow.OpenCommission("UserCommission", "");
                    bool visited = MainWindow.SaveLinkVisited("UserCommission", true);
                }
                else if (argString == "ResearchReport")
                {
                    MainWindow.OpenResearchReport("UserResearchReport", "");
                    bool visited = MainWindow.SaveLinkVisited("UserResearchReport", true);
                }
            }
        }

        internal void InitCurrFundWatch()
        {
            if (this.UCCurrFundWatch == null)
            {
                this.UCCurrFundWatch = new UCCurrFundamentalWat();
                this.UCCurrFundWatch.NodeClick += new RoutedEventHandler(this.OnResearchNodeClick);
                this.UCCurrFundWatch.OnAddScrip += new UCCurrFundamentalWat.OnAddScripHandler(this.OnResearchAddScrip);
                this.UCCurrFundWatch.OnAddScripAdvMktSummary += new UCCurrFundamentalWat.OnAddScripAdvMktSummaryHandler(this.OnResearchAddScripAdvMktSummary);
                this.UCCurrFundWatch.OnGraphView += new UCCurrFundamentalWat.OnGraphViewHandler(this.OnResearchGraphView);
                this.UCCurrFundWatch.OnMarketDepth += new UCCurrFundamentalWat.OnMarketDepthHandler(this.OnResearchMarketDepth);
                this.UCCurrFundWatch.OnUpdateCall += new UCCurrFundamentalWat.OnUpdateCallHandler(this.OnResearchNodeClick);
                this.UCCurrFundWatch.OnCloseCall += new UCCurrFundamentalWat.OnCloseCallHandler(this.OnResearchCloseCall);
                this.UCCurrFundWatch.OnUnLock += new UCCurrFundamentalWat.OnUnLockHandler(this.UnlockResearch);
                this.UCCurrFundWatch.OnOpenLink += new UCCurrFundamentalWat.OnOpenLinkHandler(this.OpenCurrencyFundResearchLink);
            }
        }

        private void OpenCurrencyFundResearchLink()
        {
            MainWindow.OpenWebLink(WebLinks.LinkCurrencyFundResearch, "/Close:true", null);
        }
    }
}
