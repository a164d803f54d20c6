/*
 * Creates portfolio-greeks-watch windows and the strategy-monitor window inside the main docking
 * site, and wires each control's events to the handlers below. A watch or strategy control raises
 * an event; the handler turns its payload into MarketWatchItem lists or strategy objects and
 * passes them to feed, market-watch, order or strategy routines, reading and updating state on
 * Global. The fields portfwatchControl, PortfwatchIndex and stgyMonitor, plus the
 * Constants.LastFocused keys, are shared between the window creators and the handlers.
 * CreateStgyMonitorToolWindow builds the strategy control lazily before docking it. Exceptions are
 * logged rather than rethrown, so the creators return null on failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

using ActiproSoftware.Windows.Controls.Docking;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// Builds one watch control, subscribes ten handlers to its events, registers it under the
        /// key and hosts it in a new tool window captioned with the caption. Dictionary.Add throws
        /// on a duplicate key, and that throw is caught here and the method returns null. By then
        /// the portfwatchControl field and LastFocusedPortfGreeksWatch already point at the new,
        /// unregistered control.
        /// </summary>
        public PortFolioGreeksWatchControl CreateBlankPortFolioGreeksWatchWindow(string key, string caption, bool isColumnVisibilitySet, bool IsLayout)
        {
            try
            {
                // The field always holds the most recently created control. Handlers that need the
                // raising control take it from sender or from an argument instead of from this
                // field.
                portfwatchControl = new PortFolioGreeksWatchControl();
                portfwatchControl.OnAddMarketWatchEvent += portfwatchControl_OnAddMarketWatchEvent;
                portfwatchControl.OnSingleScripAdded += portfwatchControl_OnSingleScripAdded;
                portfwatchControl.OnSingleScripRemoved += portfwatchControl_OnSingleScripRemoved;
                portfwatchControl.OnMultipleScripRemoved += portfwatchControl_OnMultipleScripRemoved;
                portfwatchControl.OnLoadAddscripEvent += portfwatchControl_OnLoadAddscripEvent;
                portfwatchControl.OnSendOrderEvent += portfwatchControl_OnSendOrderEvent;
                portfwatchControl.OnGetScripFeedEvent += portfwatchControl_OnGetScripFeedEvent;
                portfwatchControl.OnSendBulkOrder += portfwatchControl_OnSendBulkOrder;
                portfwatchControl.OnMultipleScripsAdded += portfwatchControl_OnMultipleScripAdded;
                portfwatchControl.OnLoadPortfolioScripsEvent += portfwatchControl_OnLoadPortfolioScrips;

                portfwatchControl.ToolWindowKey = key;
                portfwatchControl.Caption = caption;
                // Recording the key as last focused lets the bulk-order handler use it as the
                // caption of the bulk order window.
                Constants.LastFocusedPortfGreeksWatch = key;

                // Registration happens before the tool window is created, so a duplicate key stops
                // creation before any window appears.
                Global.GC.DicPortFGreeksWatchCollection.Add(key, portfwatchControl);

                // The tool window gets the same key as the control, which lets later code find it
                // through dockSiteMain.ToolWindows[ToolWindowKey].
                ToolWindow toolWndPortfoGreeksWatch = WCP.CreateNewToolWindow(this, portfwatchControl, key);

                WFB.SetToolWindowCaption(toolWndPortfoGreeksWatch, caption);
                WFB.SetToolWindowText(toolWndPortfoGreeksWatch, caption);

                return portfwatchControl;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }

            return null;
        }

        /// <summary>
        /// Chooses the key from PortFolioWatchfromReport, writes a "New" UAT log entry, then calls
        /// the keyed overload above.
        /// </summary>
        public PortFolioGreeksWatchControl CreateBlankPortFolioGreeksWatchWindow(string caption, bool isColumnVisibilitySet)
        {
            try
            {
                // Opened from a tab, each call gets a fresh numbered key. The counter is
                // post-incremented, so with PortfwatchIndex at 3 the key ends in 3 and the counter
                // becomes 4.
                if (!PortFolioWatchfromReport)
                {
                    string key = Constants.PORTFOLIOGREEKSWATCH + PortfwatchIndex++;

                    Constants.LastFocusedPortfGreeksWatch = key;
                    Global.UAT.UATPortfolioGreekWatch objUAT = new Global.UAT.UATPortfolioGreekWatch();

                    objUAT.Status = "New";
                    // Inside this branch the flag is false, so OpenFrom is "Tab"; in the branch
                    // below it is true and OpenFrom is "Report".
                    objUAT.OpenFrom = PortFolioWatchfromReport ? "Report" : "Tab";

                    // The log entry is written before the window is created, so it exists even if
                    // the creation that follows fails and returns null.
                    CSC.InstanceMD.SaveDataFromPortfolioGreeksToUATlogFile(objUAT);

                    return CreateBlankPortFolioGreeksWatchWindow(key, caption, isColumnVisibilitySet, false);

                }
                // Opened from a report, the key is always the single EXISTINGPORTFOLIOGREEKSWATCH
                // constant. If that key is still in DicPortFGreeksWatchCollection, the keyed
                // overload hits a duplicate Add and returns null.
                if (PortFolioWatchfromReport)
                {
                    string key = Constants.EXISTINGPORTFOLIOGREEKSWATCH;

                    Global.UAT.UATPortfolioGreekWatch objUAT = new Global.UAT.UATPortfolioGreekWatch();

                    objUAT.Status = "New";
                    objUAT.OpenFrom = PortFolioWatchfromReport ? "Report" : "Tab";

                    CSC.InstanceMD.SaveDataFromPortfolioGreeksToUATlogFile(objUAT);

                    return CreateBlankPortFolioGreeksWatchWindow(key, caption, isColumnVisibilitySet, false);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }

            // The two branches cover both values of the flag, so this null is reached only after
            // an exception has been logged.
            return null;
        }

        /// <summary>
        /// Adds the control's items to its market watch. If sender is not a
        /// PortFolioGreeksWatchControl, the as-cast passes null on.
        /// </summary>
        private void portfwatchControl_OnAddMarketWatchEvent(object sender, List<MarketWatchItem> mktItemList)
        {
            try
            {
                CSC.InstanceMD.AddDataInMarketWatch(Global.GC, sender as PortFolioGreeksWatchControl, mktItemList);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// The first order is passed on its own and the whole list is passed with it. An empty list
        /// makes the indexer throw ArgumentOutOfRangeException, which is logged, and no order is
        /// sent.
        /// </summary>
        private void portfwatchControl_OnSendOrderEvent(List<OrderInfo> lorderInfo, bool isBuy)
        {
            try
            {
                CWC.SendOrder(Global.EC, lorderInfo[0], lorderInfo, isBuy);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Registers the added scrips for latency and feed monitoring against the exchange set
        /// returned by GetFeedServerExchange.
        /// </summary>
        private void portfwatchControl_OnMultipleScripAdded(List<MarketWatchItem> mktItemList)
        {
            try
            {
                CMWC.InstanceMD.AddVisibleScripsToLatencyDictionaryMonitor(CSC.InstanceMD.GetFeedServerExchange(Global.GC), mktItemList, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Opens a bulk order window for the chosen scrips, fills its quantity dictionary, then
        /// binds every scrip to its grid and registers them for feed monitoring.
        /// </summary>
        private void portfwatchControl_OnSendBulkOrder(List<PortFolioGreeksWatchControl.MarketWatchItemWithQty> buyScripCombination)
        {
            try
            {
                // The key suffix is the current PortfwatchIndex, which is one past the number
                // given to the most recently generated watch key.
                BulkOrderWindow bulkOrderWindow = new BulkOrderWindow(this, "PortfolioGreeksWatch" + PortfwatchIndex, true);
                // FirstOrDefault returns null when no tool window hosts the new bulk window, and
                // the caption call then receives null.
                var ToolWndPortfGreekwatch =
                    dockSiteMain.ToolWindows.FirstOrDefault(i => i.Content == bulkOrderWindow);
                WFB.SetToolWindowCaption(ToolWndPortfGreekwatch, Constants.LastFocusedPortfGreeksWatch);
                // The static gr field is pointed at the bulk window's grid, so every watch control
                // shares the grid of the latest bulk window.
                PortFolioGreeksWatchControl.gr = bulkOrderWindow.gridPortfolio;

                // Only token and quantity are projected. Zero quantities are skipped, and a token
                // already in qtyDic is updated instead of added, so each token keeps one entry. A
                // value that Convert.ToInt32 cannot convert throws, which is logged and skips the
                // grid binding below.
                foreach (var quantity in buyScripCombination.Select(val => new { val.token, val.qty }))
                {
                    if (Convert.ToInt32(quantity.qty) != 0)
                    {
                        if (COP.SearchTokenInBulkOrder(bulkOrderWindow.qtyDic, Convert.ToInt32(quantity.token)))
                        {
                            CS.UpdateQuantityToDictionary(bulkOrderWindow.qtyDic, Convert.ToInt32(quantity.token),
                                Convert.ToInt32(quantity.qty));
                        }
                        else
                        {
                           CS.AddQuantityintoDictionary(bulkOrderWindow.qtyDic, Convert.ToInt32(quantity.token),
                                Convert.ToInt32(quantity.qty));
                        }
                    }

                }
                // Every scrip in the combination, zero-quantity ones included, is converted for
                // feed registration and for the grid.
                List<MarketWatchItem> mktItems = new List<MarketWatchItem>();
                foreach (var buyScrip in buyScripCombination)
                {
                    MarketWatchItem mktItem = new MarketWatchItem
                    {
                        Token = buyScrip.token,
                        ScripCode = buyScrip.ScripCode,
                        ExchangeType = buyScrip.Exchange,
                        DivisorValue = buyScrip.strpriceDivisor
                    };
                    mktItems.Add(mktItem);
                }
                // Feed registration comes before binding, so the scrips are monitored by the time
                // the grid shows them.
                CMWC.InstanceMD.AddVisibleScripsToLatencyDictionaryMonitor(CSC.InstanceMD.GetFeedServerExchange(Global.GC), mktItems, true);
                bulkOrderWindow.BindDataToGrid(mktItems);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Loads saved scrips into the given watch, then sets its tool window caption and text to
        /// the caption.
        /// </summary>
        private void portfwatchControl_OnLoadPortfolioScrips(PortFolioGreeksWatchControl ptwatchControl, List<MarketWatchItem> mktItemList, string caption)
        {
            try
            {
                CSC.InstanceMD.AddDataInMarketWatch(Global.GC, ptwatchControl, mktItemList, true);
                // Tool window properties must be set on the UI thread. When called from elsewhere,
                // the update is queued with BeginInvoke and not awaited, so the caption changes
                // after this method returns.
                if (Thread.CurrentThread == Dispatcher.Thread)
                {
                    // The ToolWindows key indexer gives null when no window has this key, for
                    // example after it was closed, and then the caption is left alone.
                    if (dockSiteMain.ToolWindows[ptwatchControl.ToolWindowKey] != null)
                    {
                        WFB.SetToolWindowCaption(dockSiteMain.ToolWindows[ptwatchControl.ToolWindowKey], caption);
                        WFB.SetToolWindowText(dockSiteMain.ToolWindows[ptwatchControl.ToolWindowKey], caption);
                    }
                }
                else
                {
                    DispatcherOperation operation = Application.Current.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (dockSiteMain.ToolWindows[ptwatchControl.ToolWindowKey] != null)
                        {
                            WFB.SetToolWindowCaption(dockSiteMain.ToolWindows[ptwatchControl.ToolWindowKey], caption);
                            WFB.SetToolWindowText(dockSiteMain.ToolWindows[ptwatchControl.ToolWindowKey], caption);
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Removes one scrip from one watch. It maps the exchange name to that exchange's feed
        /// object, trims the watch's share of the feed subscription, then clears the control's own
        /// caches for the token.
        /// </summary>
        private void portfwatchControl_OnSingleScripRemoved(object sender, string FPGRGUID, string exchangeScrip, string strFeedToken)
        {
            try
            {
                PortFolioGreeksWatchControl ptwatchControl = sender as PortFolioGreeksWatchControl;
                FeedExchange feedExchange = null;
                // A null or unrecognised exchange name leaves feedExchange null. The feed
                // bookkeeping is then skipped, but the control's caches are still cleared below.
                if (exchangeScrip != null)
                {
                    switch (exchangeScrip)
                    {
                        case "NSEFO":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).NCExchange;
                            break;
                        case "BSEFO":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).BCExchange;
                            break;
                        case "NCDEX":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).NFExchange;
                            break;
                        case "MCX":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).MXExchange;
                            break;
                        case "MCXSX":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).NXExchange;
                            break;
                        case "RNSE":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).RNExchange;
                            break;
                        case "RBSE":
                            feedExchange = CSC.InstanceMD.GetFeedServerExchange(Global.GC).RMExchange;
                            break;
                    }
                }

                if (feedExchange != null)
                {
                    // ScripInPortFolioGreekwatch maps a feed token to an inner collection keyed by
                    // watch GUID, one entry per watch showing that token.
                    if (feedExchange.ScripInPortFolioGreekwatch.ContainsKey(strFeedToken))
                    {
                        // With exactly one entry left, the whole token is dropped and the scrip is
                        // unregistered from the latency monitor. With more, only this watch's GUID
                        // is removed, so other watches keep the feed. For example, a token shown
                        // in watches A and B has two entries; removing it from A deletes only A's
                        // GUID, and a later removal from B finds one entry and unregisters the
                        // token.
                        if ((feedExchange.ScripInPortFolioGreekwatch[strFeedToken].Count) == 1)
                        {
                            bool isRemoved = feedExchange.ScripInPortFolioGreekwatch.Remove(strFeedToken);
                            FeedServerExchanges feedServerExchanges = CSC.InstanceMD.GetFeedServerExchange(Global.GC);
                            MarketWatchItem marketWatchItem = new MarketWatchItem();
                            marketWatchItem.ExchangeType = exchangeScrip;
                            marketWatchItem.Token = strFeedToken;
                            var result = CMWC.InstanceMD.RemoveVisibleScripsToLatencyDictionaryMonitor(feedServerExchanges, marketWatchItem, false, Constants.TTModules.PortFolioGreeksWatch);
                        }
                        else
                        {
                            if (feedExchange.ScripInPortFolioGreekwatch[strFeedToken].ContainsKey(FPGRGUID))
                            {
                                var result = feedExchange.ScripInPortFolioGreekwatch[strFeedToken].Remove(FPGRGUID);
                            }
                        }
                    }
                }
                // The control's greek and scrip-info caches are cleaned whatever happened to the
                // feed bookkeeping. ContainsKey guards make a missing token a no-op.
                if (ptwatchControl != null)
                {
                    if (ptwatchControl.kTokenvGreeks.ContainsKey(strFeedToken))
                    {
                        var result = ptwatchControl.kTokenvGreeks.Remove(strFeedToken);
                    }

                    if (ptwatchControl.dicGreekvScripInfo.ContainsKey(strFeedToken))
                    {
                        var result = ptwatchControl.dicGreekvScripInfo.Remove(strFeedToken);
                    }
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Unsubscribes several scrips at once. Each item is copied down to just Token and
        /// ExchangeType, and the copies go to RemoveTokenFromFeed tagged with the
        /// PortFolioGreeksWatch module.
        /// </summary>
        private void portfwatchControl_OnMultipleScripRemoved(object sender, string FUID, List<MarketWatchItem> mktItemList)
        {
            try
            {
                PortFolioGreeksWatchControl pGWControl = null;
                List<MarketWatchItem> removeMarketItemList = new List<MarketWatchItem>();
                pGWControl = sender as PortFolioGreeksWatchControl;
                mktItemList.ForEach(mktItem =>
                {
                    removeMarketItemList.Add(new MarketWatchItem()
                    {
                        Token = mktItem.Token,
                        ExchangeType = mktItem.ExchangeType
                    });
                });

                // An empty input list produces no call at all. A null list throws inside ForEach,
                // and that is logged.
                if (removeMarketItemList.Count > 0)
                {
                    var result = CWC.RemoveTokenFromFeed(Global.GC,
                    removeMarketItemList,
                     false,
                     Constants.TTModules.PortFolioGreeksWatch);
                }
            }
            catch (System.ArgumentOutOfRangeException ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Marks the focused strategy-monitor tool window as active; a sender that is not a
        /// ToolWindow is ignored.
        /// </summary>
        private void ToolWndStgyMonitor_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ToolWindow ToolWndStgySet = sender as ToolWindow;
                if (ToolWndStgySet == null)
                {
                    return;
                }
                MPP.ChangeToolWindowIsActiveStatus(ToolWndStgySet);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Attached as PreviewKeyDown, so it runs before the monitor's child controls see the key.
        /// </summary>
        private void ToolWndStgyMonitor_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            try
            {
                // Escape collapses the active window when it is in auto-hide state.
                if (e.Key == Key.Escape)
                {
                    if (dockSiteMain.ActiveWindow.State == DockingWindowState.AutoHide)
                    {
                        CollapseAutoHideWindow(dockSiteMain.ActiveWindow);
                    }
                }
                else
                {
                    // Other keys go to the main window's Window_KeyDown only while the active
                    // window is auto-hidden and something has keyboard focus.
                    if (dockSiteMain.ActiveWindow != null)
                        if (dockSiteMain.ActiveWindow.State == DockingWindowState.AutoHide && Keyboard.FocusedElement != null)
                        {
                            // The exact type comparison means only a plain TextBox keeps its
                            // keystrokes; focused controls of any other type, TextBox subclasses
                            // included, forward them.
                            if (Keyboard.FocusedElement.GetType() == typeof(TextBox))
                            {
                                // ignore key press
                            }
                            else
                            {
                                Window_KeyDown(this, e);
                            }
                        }
                  
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }

        }

        /// <summary>
        /// Any mouse movement over the monitor restarts the idle timer from zero.
        /// </summary>
        private void ToolWndStgyMonitor_MouseMove(object sender, MouseEventArgs e)
        {
            MPP.ResetIdleTimer(0);
        }

        /// <summary>
        /// Shows the single shared strategy-monitor control in a tool window with the given key,
        /// creating the control and the window on first use. Later calls reuse them and re-dock,
        /// activate and refresh.
        /// </summary>
        public ToolWindow CreateStgyMonitorToolWindow(string toolWndKey)
        {
            try
            {
                // Lazy creation makes sure stgyMonitor exists before it is placed in a window.
                if (stgyMonitor == null)
                { CreateStgyMonitorControl(); }

                ToolWindow toolWndStgyMonitor;
                // Event handlers are attached only in this creation branch, so reopening an
                // existing window does not subscribe them twice.
                if (dockSiteMain.ToolWindows[toolWndKey] == null)
                {
                    toolWndStgyMonitor = new ToolWindow();
                    toolWndStgyMonitor.Content = stgyMonitor;
                    toolWndStgyMonitor.Caption = toolWndKey;
                    toolWndStgyMonitor.Key = toolWndKey;
                    toolWndStgyMonitor.Margin = new Thickness(0);
                    WFB.SetToolWindowCaption(toolWndStgyMonitor, toolWndKey);
                    WFB.SetToolWindowText(toolWndStgyMonitor, toolWndKey);

                    toolWndStgyMonitor.MouseMove += ToolWndStgyMonitor_MouseMove;
                    toolWndStgyMonitor.PreviewKeyDown += ToolWndStgyMonitor_KeyDown;
                    toolWndStgyMonitor.GotFocus += ToolWndStgyMonitor_GotFocus;

                    // Adding the window to the dock site's collection lets later calls find it by
                    // key and take the reuse branch.
                    dockSiteMain.ToolWindows.Add(toolWndStgyMonitor);

                    // Docking with Direction.Content places the window as a tab inside
                    // tabbedMdiContainer.
                    toolWndStgyMonitor.Dock(this.tabbedMdiContainer, Direction.Content);

                    MPP.ChangeToolWindowIsActiveStatus(toolWndStgyMonitor);

                    stgyMonitor.Refresh();

                }
                else
                {
                    // In the reuse branch, re-docking brings back a window that may have been
                    // moved or auto-hidden. Reassigning Content picks up a stgyMonitor that
                    // CreateStgyMonitorControl may have replaced.
                    toolWndStgyMonitor = dockSiteMain.ToolWindows[toolWndKey];
                    toolWndStgyMonitor.Dock(this.tabbedMdiContainer, Direction.Content);
                    toolWndStgyMonitor.Content = stgyMonitor;
                    MPP.ChangeToolWindowIsActiveStatus(toolWndStgyMonitor);
                    bool val = toolWndStgyMonitor.Focus();

                    stgyMonitor.Refresh();
                }
                return toolWndStgyMonitor;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);

                return null;
            }
        }

        /// <summary>
        /// Replaces stgyMonitor with a new control and subscribes seven handlers. OnUpdateStrategy
        /// and OnEditThisStrategy share one handler. An existing tool window keeps the old control
        /// until CreateStgyMonitorToolWindow reassigns its Content.
        /// </summary>
        internal void CreateStgyMonitorControl()
        {
            stgyMonitor = new StrategyMonitorControl();
            stgyMonitor.OnUpdateStrategy += stgyMonitor_OnEditStgy;
            stgyMonitor.OnStartThisStrategy += stgyMonitor_OnStartStgyHanlder;
            stgyMonitor.OnStopAllStrategy += stgyMonitor_OnStopAllStgyHanlder;
            stgyMonitor.OnStopThisStrategy += stgyMonitor_OnStopStgyHanlder;
            stgyMonitor.OnEditThisStrategy += stgyMonitor_OnEditStgy;
            stgyMonitor.OnAddToMktWt += stgyMonitor_OnAddToMktWt;
            stgyMonitor.OnDeleteStrategy += stgyMonitor_OnDeleteStrategy;
        }

        /// <summary>
        /// Deleting a strategy from the monitor is passed to DeleteStrategy along with Global.DC.
        /// </summary>
        private void stgyMonitor_OnDeleteStrategy(CStrategyMaster oStgyMaster)
        {
            try
            {
                CSC.InstanceMD.DeleteStrategy(Global.DC, oStgyMaster);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }

        /// <summary>
        /// Turns each strategy market item into a two-leg scrip combination (price1 fields form leg
        /// one, price2 fields form leg two) and inserts it into the strategy market watch. Each
        /// item has its own try, so one failing item is logged and the rest still run.
        /// </summary>
        void stgyMonitor_OnAddToMktWt(List<StgyMarketWatchItem> stgyMktItems)
        {
            foreach (StgyMarketWatchItem stgyMkt in stgyMktItems)
            {
                AddStgyScripControl.CScripCombination oScripCombination = new AddStgyScripControl.CScripCombination();
                try
                {
                    // When a strategy market watch was focused last, its DataTable is searched
                    // first. A key no longer in DicStgyMarketWatchCollection throws
                    // KeyNotFoundException, which is logged for that item.
                    if (Constants.LastFocusedStgyMarketWatch != "")
                    {
                        DataTable stgyTable = Global.GC.DicStgyMarketWatchCollection[Constants.LastFocusedStgyMarketWatch].dt;
                        // The filter expression alternates fixed text parts with the two tokens
                        // and the two ratios, in that order, joined with no separator.
                        string[] filterParts = new string[8];
                        filterParts[0] = "FILTER_PART_1";
                        filterParts[1] = stgyMkt.price1token;
                        filterParts[2] = "FILTER_PART_2";
                        filterParts[3] = stgyMkt.price2token;
                        filterParts[4] = "FILTER_PART_3";
                        filterParts[5] = stgyMkt.Price1ratio.ToString();
                        filterParts[6] = "FILTER_PART_4";
                        filterParts[7] = stgyMkt.Price2ratio.ToString();
                        // The combination is inserted only when the filter matches no rows, so the
                        // same token-and-ratio pair is not added twice to the focused watch.
                        if (stgyTable.Select(string.Concat(filterParts)).Length == 0)
                        {
                            oScripCombination.lmktitem = new List<MarketWatchItem>();
                            oScripCombination.lmktitem.Add(new MarketWatchItem()
                            {
                                ExchangeType = stgyMkt.Exchange1,
                                DivisorValue = Convert.ToString(stgyMkt.price1divisor),
                                ScripCode = stgyMkt.ScripCode1,
                                Token = Convert.ToString(stgyMkt.price1token)
                            });
                            oScripCombination.lmktitem.Add(new MarketWatchItem()
                            {
                                ExchangeType = stgyMkt.Exchange2,
                                DivisorValue = Convert.ToString(stgyMkt.price2divisor),
                                ScripCode = stgyMkt.ScripCode2,
                                Token = Convert.ToString(stgyMkt.price2token)
                            });
                            oScripCombination.isPr2diff = stgyMkt.ApplyPr2diff;
                            oScripCombination.price1ratio = stgyMkt.Price1ratio;
                            oScripCombination.price2ratio = stgyMkt.Price2ratio;
                            // The ratios and the isPr2diff flag travel with the legs so the
                            // inserted combination keeps the strategy's pricing settings.
                            CSC.InstanceMD.InsertTradeCombationsStrategyMonitor(Global.GC, oScripCombination, true);
                        }
                    }
                    else
                    {
                        // With no focused strategy watch, there is no table to search, so the
                        // combination is inserted without a duplicate check.
                        oScripCombination.lmktitem = new List<MarketWatchItem>();
                        oScripCombination.lmktitem.Add(new MarketWatchItem()
                        {
                            ExchangeType = stgyMkt.Exchange1,
                            DivisorValue = Convert.ToString(stgyMkt.price1divisor),
                            ScripCode = stgyMkt.ScripCode1,
                            Token = Convert.ToString(stgyMkt.price1token)
                        });
                        oScripCombination.lmktitem.Add(new MarketWatchItem()
                        {
                            ExchangeType = stgyMkt.Exchange2,
                            DivisorValue = Convert.ToString(stgyMkt.price2divisor),
                            ScripCode = stgyMkt.ScripCode2,
                            Token = Convert.ToString(stgyMkt.price2token)
                        });
                        oScripCombination.isPr2diff = stgyMkt.ApplyPr2diff;
                        oScripCombination.price1ratio = stgyMkt.Price1ratio;
                        oScripCombination.price2ratio = stgyMkt.Price2ratio;
                        CSC.InstanceMD.InsertTradeCombationsStrategyMonitor(Global.GC, oScripCombination, true);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
                }
            }
        }

        /// <summary>
        /// Stops one strategy. If it is executing, the stored master in kStgyidvStrategyMaster is
        /// replaced with the passed object before FreeTradeForStrategy runs, so that call sees the
        /// passed instance.
        /// </summary>
        private void stgyMonitor_OnStopStgyHanlder(CStrategyMaster oStgyMaster)
        {
            try
            {
                if (CSC.InstanceMD.CheckForStrategyInExecution(Global.FKD.kStgyidvStrategyMaster, oStgyMaster.StgyMasterId))
                {
                    Global.FKD.kStgyidvStrategyMaster[oStgyMaster.StgyMasterId] = oStgyMaster;
                    CSC.InstanceMD.FreeTradeForStrategy(Global.FKD, oStgyMaster);
                }
                // The strategy record and the monitor view are updated whether or not the strategy
                // was executing.
                CSC.InstanceMD.UpdateStrategy(Global.DC, oStgyMaster.StgyMasterId);
                CSC.InstanceMD.UpdatStrategyMonitorViewer(Global.DC, oStgyMaster);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(ccnv.ClassName(), Logger.Logger.GetCurrentMethod(), ex);
            }
        }
    }
}
