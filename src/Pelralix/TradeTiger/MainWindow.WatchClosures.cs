// Closures of MainWindow's option and scrip filters, written against another version (TerminalContext, MarketWatchControl, ConditionCollection, GenResearchData, Tick.ExchangeInstrumentID/GetTerminologyName, HandleWindowRequest); not compiled.
using A;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Microsoft.Win32;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Dynamic;
using System.IO.Compression;
using System.Linq;
using System.Media;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.ServiceModel;
using System.ServiceModel.Channels;
using Pelralix.TradeTiger.Research;
using System.Timers;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Media;
using ConditionCollection = Pelralix.TradeTiger.IgniteScanner.ConditionCollection;
using Pelralix.PridaNia.Global;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        private sealed class GraphParentLocator
        {
            public GraphBaseContainer container;

            public GraphContainer graph;

            internal void Refresh()
            {
                // Walks exactly three visual parents up from the graph. If the template nesting
                // changes depth, the cast yields null and no refresh happens.
                container = VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(VisualTreeHelper.GetParent(graph))) as GraphBaseContainer;
                if (container != null)
                {
                    container.RefreshGraph();
                }
            }
        }

        private sealed class LotSizeRefresher
        {
            public List<MarketWatchItem> zeroLotItems;

            public CapturedText captured;

            /// <summary>
            /// Resolves the feed exchange from the item's segment string. An unknown or null
            /// segment leaves it null, and the item is skipped.
            /// </summary>
            internal void Refresh(MarketWatchItem e)
            {
                FeedExchange feedExchange = null;
                string segment = e.ExchangeSegment;
                if (segment != null)
                {
                    if (segment == StringTable.Get(9441))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.NCExchange;
                    }
                    else if (segment == StringTable.Get(9446))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.BCExchange;
                    }
                    else if (segment == StringTable.Get(9766))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.NFExchange;
                    }
                    else if (segment == StringTable.Get(9786))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.RNExchange;
                    }
                    else if (segment == StringTable.Get(9771))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.BFExchange;
                    }
                    else if (segment == StringTable.Get(9776))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.MXExchange;
                    }
                    else if (segment == StringTable.Get(9791))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.RMExchange;
                    }
                    else if (segment == StringTable.Get(9781))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.NXExchange;
                    }
                }
                if (feedExchange != null && feedExchange.ScripInMarketWatch.ContainsKey(e.ExchangeInstrumentID) && feedExchange.ScripInMarketWatch[e.ExchangeInstrumentID] != null)
                {
                    // The success flag is not used. The lot size is checked directly afterwards.
                    bool updated = feedExchange.ScripInMarketWatch[e.ExchangeInstrumentID].UpdateScripDetailsFromMaster(captured.Value);
                    // A scrip whose lot size is still 0 after the master update is dropped from
                    // the exchange's watch dictionary. It is collected in zeroLotItems so the
                    // caller can deal with it. The dictionary is changed while the caller walks
                    // its own item list, not this dictionary.
                    if (feedExchange.ScripInMarketWatch[e.ExchangeInstrumentID].LotSize == 0)
                    {
                        feedExchange.ScripInMarketWatch.Remove(e.ExchangeInstrumentID);
                        zeroLotItems.Add(e);
                    }
                }
            }
        }

        private sealed class SecondLotSizeRefresher
        {
            public List<MarketWatchItem> zeroLotItems;

            public CapturedText captured;

            /// <summary>
            /// Same segment-to-exchange mapping and zero-lot removal as LotSizeRefresher.Refresh.
            /// </summary>
            internal void Refresh(MarketWatchItem e)
            {
                FeedExchange feedExchange = null;
                string segment = e.ExchangeSegment;
                if (segment != null)
                {
                    if (segment == StringTable.Get(9441))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.NCExchange;
                    }
                    else if (segment == StringTable.Get(9446))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.BCExchange;
                    }
                    else if (segment == StringTable.Get(9766))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.NFExchange;
                    }
                    else if (segment == StringTable.Get(9786))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.RNExchange;
                    }
                    else if (segment == StringTable.Get(9771))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.BFExchange;
                    }
                    else if (segment == StringTable.Get(9776))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.MXExchange;
                    }
                    else if (segment == StringTable.Get(9791))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.RMExchange;
                    }
                    else if (segment == StringTable.Get(9781))
                    {
                        feedExchange = TerminalContext.Instance.CurrentTerminal.NXExchange;
                    }
                }
                if (feedExchange != null && feedExchange.ScripInMarketWatch.ContainsKey(e.ExchangeInstrumentID) && feedExchange.ScripInMarketWatch[e.ExchangeInstrumentID] != null)
                {
                    bool updated = feedExchange.ScripInMarketWatch[e.ExchangeInstrumentID].UpdateScripDetailsFromMaster(captured.Value);
                    if (feedExchange.ScripInMarketWatch[e.ExchangeInstrumentID].LotSize == 0)
                    {
                        feedExchange.ScripInMarketWatch.Remove(e.ExchangeInstrumentID);
                        zeroLotItems.Add(e);
                    }
                }
            }
        }

        private sealed class ScripMatcher
        {
            public string exchangeSegment;

            public string instrumentId;

            public Func<Tick, bool> tickPredicate;

            internal bool IsMatch(MarketWatchItem e)
            {
                if (e.ExchangeSegment == exchangeSegment)
                {
                    return e.ExchangeInstrumentID == instrumentId;
                }
                return false;
            }

            internal bool IsMatch(Tick e)
            {
                if (e.ExchangeInstrumentID == instrumentId)
                {
                    return e.ExchangeSegmentName == exchangeSegment;
                }
                return false;
            }
        }

        private sealed class MarketWatchTitleUpdater
        {
            public MainWindow owner;

            public string title;

            public MarketWatchControl control;

            internal void UpdateTitle()
            {
                // Any failure, including a missing tool-window key, is logged and not rethrown.
                try
                {
                    if (owner.dockSiteMain.ToolWindows[control.ToolWindowKey] != null)
                    {
                        // Watches whose DiffMWName matches this string get a fixed prefix on both
                        // Title and TabText. All others get the bare title.
                        if (control.DiffMWName.Equals(StringTable.Get(24554)))
                        {
                            owner.dockSiteMain.ToolWindows[control.ToolWindowKey].Title = StringTable.Get(118575) + title;
                            owner.dockSiteMain.ToolWindows[control.ToolWindowKey].TabText = StringTable.Get(118575) + title;
                        }
                        else
                        {
                            owner.dockSiteMain.ToolWindows[control.ToolWindowKey].Title = title;
                            owner.dockSiteMain.ToolWindows[control.ToolWindowKey].TabText = title;
                        }
                    }
                    // VisibleRowCount is never negative, so this branch is the one normally taken.
                    // The false branch is reached only if the grid reports a negative count.
                    if (control.gridControl.VisibleRowCount >= 0)
                    {
                        owner.SetMarketWatchMenuState(isFromMarketWatch: true);
                    }
                    else
                    {
                        owner.SetMarketWatchMenuState(isFromMarketWatch: false);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetInstance.WriteError(StringTable.Get(205454) + ex?.ToString());
                }
            }
        }

        private sealed class LayoutCloser
        {
            public MainWindow owner;

            public List<ToolWindow> windows;

            /// <summary>
            /// isLayoutClosing stays true while windows are released and pruned, so handlers that
            /// check it can skip their per-window work. It is reset before the final Activate. The
            /// reset is skipped only if an exception escapes the inner try.
            /// </summary>
            internal void CloseLayout()
            {
                try
                {
                    owner.isLayoutClosing = true;
                    // Looked up before anything is removed, so this window can be reactivated
                    // after the pruning.
                    ToolWindow toolWindow = owner.dockSiteMain.ToolWindows[StringTable.Get(116447)];
                    windows.ForEach(ReleaseToolWindow);
                    try
                    {
                        int index = 0;
                        // After a removal, every later window shifts down one slot. The index--
                        // cancels the following index++, so the window that moved into this slot
                        // is still checked.
                        while (index < owner.dockSiteMain.ToolWindows.Count)
                        {
                            ToolWindow tw = owner.dockSiteMain.ToolWindows[index];
                            if (string.IsNullOrEmpty(tw.Title))
                            {
                                owner.dockSiteMain.ToolWindows.Remove(tw);
                                index--;
                            }
                            index++;
                        }
                        // The graph dictionary is cleared only when the pruning loop finishes
                        // without throwing.
                        TerminalContext.Instance.CurrentTerminal.DicGraphCollection.Clear();
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.GetInstance.WriteError(ex.Message + ex.StackTrace);
                    }
                    owner.isLayoutClosing = false;
                    toolWindow.Activate(true);
                }
                catch (NotSupportedException ex2)
                {
                    Logger.Logger.GetInstance.WriteError(ex2.Message + ex2.StackTrace);
                }
                catch (Exception ex3)
                {
                    Logger.Logger.GetInstance.WriteError(ex3.Message + ex3.StackTrace);
                }
            }
        }

        private sealed class ScanQueryMatcher
        {
            public string query;

            public Func<ConditionCollection, bool> conditionPredicate;

            internal bool IsMatch(ConditionCollection e)
            {
                // Case-insensitive comparison done by upper-casing both sides. A null query or
                // CombinedQuery throws.
                return e.ScanCondition.CombinedQuery.ToUpper() == query.ToUpper();
            }
        }

        private sealed class ToolTipRefresher
        {
            public List<MarketWatchItem> items;

            internal void Refresh()
            {
                // Synchronize runs even when items is null. Only the tooltip pass is skipped.
                MarketWatchHelper.Synchronize();
                if (items == null)
                {
                    return;
                }
                if (TerminalContext.Instance.CurrentTerminal.DicMarketWatchCollection.Count > 0)
                {
                    foreach (KeyValuePair<string, MarketWatchControl> item in TerminalContext.Instance.CurrentTerminal.DicMarketWatchCollection)
                    {
                        // Only watch controls whose DiffMWName equals this string are updated.
                        // Empty ones are skipped before the per-item scan.
                        if (item.Value.DiffMWName.Equals(StringTable.Get(24510)))
                        {
                            if (item.Value.marketWatchItems.Count <= 0)
                            {
                                continue;
                            }
                            foreach (MarketWatchItem item2 in items)
                            {
                                // A fresh matcher per item, because the predicate reads the item
                                // from its field.
                                TickMatcher matcher = new TickMatcher();
                                matcher.item = item2;
                                if (item.Value.marketWatchItems.Any(matcher.IsMatch))
                                {
                                    // The tooltip is the last trade price followed directly by the
                                    // existing tooltip text, with no separator.
                                    string symToolTip = item2.LastTradePrice + item2.SymbolToolTip;
                                    item.Value.UpdateSymbolToolTip(item2, symToolTip);
                                }
                            }
                        }
                    }
                }
            }
        }

        private sealed class TickMatcher
        {
            public MarketWatchItem item;

            internal bool IsMatch(Tick e)
            {
                if (e.ExchangeSegmentName == item.ExchangeSegment)
                {
                    return e.ExchangeInstrumentID == item.ExchangeInstrumentID;
                }
                return false;
            }
        }

        private sealed class FutureNameMatcher
        {
            public Tick tick;

            internal bool IsMatch(DerScripMaster e)
            {
                // The instrument type is upper-cased, so the comparison string must be upper case
                // to match.
                if (e.InstrumentType.ToUpper() == StringTable.Get(50389))
                {
                    return e.Name == tick.GetTerminologyName();
                }
                return false;
            }
        }

        private sealed class FutureNameOrAliasMatcher
        {
            public string alias;

            public FutureNameMatcher nameMatcher;

            /// <summary>
            /// Accepts a future whose name equals either the tick's terminology name or the alias.
            /// The instrument type is upper-cased before comparing, so the table string must be
            /// upper case.
            /// </summary>
            internal bool IsMatch(DerScripMaster e)
            {
                if (e.InstrumentType.ToUpper() == StringTable.Get(50389))
                {
                    if (e.Name != nameMatcher.tick.GetTerminologyName())
                    {
                        return e.Name == alias;
                    }
                    return true;
                }
                return false;
            }
        }

        private sealed class ResearchPairMatcher
        {
            public string topScrip;

            public string bottomScrip;

            internal bool IsMatch(GenResearchData e)
            {
                // Both scrips are trimmed before comparing, and order matters: a swapped
                // top/bottom pair does not match.
                if (e.TopScrip.Trim() == topScrip.Trim())
                {
                    return e.BottomScrip.Trim() == bottomScrip.Trim();
                }
                return false;
            }
        }

        private sealed class DeferredWindowAction
        {
            public MainWindow owner;

            public object target;

            public string key;

            internal void Run()
            {
                // Captures the target and key so the window request can run later with the values
                // from when it was queued.
                owner.HandleWindowRequest(target, key);
            }
        }

        private sealed class WelcomeScreenOpener
        {
            public MainWindow owner;

            public string key;

            public ToolWindow window;

            internal void Show()
            {
                // Builds a fixed, non-dockable floating window only once per key. Later calls
                // reuse the existing one.
                if (!owner.dockSiteMain.ToolWindows.Contains(key))
                {
                    window = new ToolWindow();
                    window.KeyUp += new KeyEventHandler(owner.ToolWindow_KeyUp);
                    window.Content = TerminalContext.Instance.SimWelcomeScrn;
                    window.Title = StringTable.Get(138324);
                    window.CanAttach = false;
                    window.CanAutoHide = false;
                    window.CanBecomeDocument = false;
                    window.CanDockBottom = false;
                    window.CanDockLeft = false;
                    window.CanDockRight = false;
                    window.CanDockTop = false;
                    window.CanRaft = false;
                    window.CanClose = true;
                    window.Name = key;
                    window.Tag = key;
                    owner.dockSiteMain.ToolWindows.Add(window);
                    // Offsets the top-left corner by 275 by 222 from the screen centre. Example: a
                    // 1920x1080 primary screen gives (685, 318).
                    window.Float(new Point(SystemParameters.PrimaryScreenWidth / 2.0 - 275.0, SystemParameters.PrimaryScreenHeight / 2.0 - 222.0), FloatSizingBehavior.Content);
                    window.Activate(true);
                    return;
                }
                window = owner.dockSiteMain.ToolWindows[key];
                // A reused window can have lost its content, so the shared welcome screen is
                // reattached before activation.
                if (window.Content == null)
                {
                    window.Content = TerminalContext.Instance.SimWelcomeScrn;
                }
                window.Activate(true);
            }
        }

        private sealed class ToolWindowCloser
        {
            public ToolWindow window;

            public ToolWindowVisibility visibility;

            internal void Close()
            {
                try
                {
                    if (visibility.owner.dockSiteMain.ToolWindows.Contains(visibility.key))
                    {
                        // Closing this window clears the current stock first, unless the new order
                        // control is in use. The window is then removed from the dock site rather
                        // than just closed.
                        if (visibility.key == StringTable.Get(19640).ToString())
                        {
                            if (!Constants.IsNewOrderControl)
                            {
                                TerminalContext.Instance.StockWatchCollection.SetCurrentStock(null);
                            }
                            window = visibility.owner.dockSiteMain.ToolWindows[visibility.key];
                            visibility.owner.dockSiteMain.ToolWindows.Remove(window);
                        }
                        else if (visibility.key == StringTable.Get(19691).ToString())
                        {
                            // Closing this second window also removes the first one, with the same
                            // current-stock reset, before closing itself.
                            ToolWindow toolWindow = visibility.owner.dockSiteMain.ToolWindows[StringTable.Get(19640).ToString()];
                            if (toolWindow != null)
                            {
                                if (!Constants.IsNewOrderControl)
                                {
                                    TerminalContext.Instance.StockWatchCollection.SetCurrentStock(null);
                                }
                                visibility.owner.dockSiteMain.ToolWindows.Remove(toolWindow);
                            }
                            visibility.owner.dockSiteMain.ToolWindows[visibility.key].Close();
                        }
                        else
                        {
                            // All other keys are only closed, so they stay registered in
                            // ToolWindows.
                            visibility.owner.dockSiteMain.ToolWindows[visibility.key].Close();
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.GetInstance.WriteError(StringTable.Get(205482) + ex?.ToString());
                }
            }
        }
    }
}
