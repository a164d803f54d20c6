/*
 * Tears down whatever a tool window set up when the dock manager reports that window closed. It
 * splits the window's name on underscores and dispatches on the first segment. Most branches drop
 * feed or SignalR subscriptions, remove the control from its collection on
 * Constants.TTClient.FeedServerExchanges, clear the matching "last focused" key and remove the
 * window from dockSiteMain.ToolWindows. All of that state is static or hangs off TTClient, so the
 * order of removal, counting and lookup matters in several branches. After the switch it may
 * activate the ticker view and updates the floating-window flags. Exceptions are written to the
 * debug log and never rethrown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO.Compression;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Security.RightsManagement;
using System.ServiceModel;
using System.ServiceProcess;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using System.Windows.Media;
using System.Windows.Threading;
using System.Xml.Serialization;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.Ignite.Model;
using Pelralix.TradeTiger.Indicators;
using Pelralix.TradeTiger.Indices;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.RelativeStrength;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.ExchangeIndices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.Utilities;
using Pelralix.TradeTiger.UserSettings;
using Application = System.Windows.Application;
using Binding = System.Windows.Data.Binding;
using Brush = System.Windows.Media.Brush;
using Constants = Pelralix.TradeTiger.Global.Constants;
using ContextMenu = System.Windows.Controls.ContextMenu;
using FeedStructures;
using MessageBox = System.Windows.MessageBox;
using TableView = DevExpress.Xpf.Grid.TableView;
using Timer = System.Timers.Timer;
using WebBrowser = System.Windows.Controls.WebBrowser;
using Microsoft.Win32;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.OrderReport;
using ListBox = System.Windows.Controls.ListBox;
using Point = System.Windows.Point;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Research;
using ToolBar = System.Windows.Controls.ToolBar;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.StockBoard;
using Attribute = System.Attribute;
using DrawingContext = System.Windows.Media.DrawingContext;
using Exception = System.Exception;
using UCOptionChainCntrl = Pelralix.TradeTiger.OptionChain.UCOptionChain;
using Window = System.Windows.Window;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Runs for every docking window that closes. The window's full Name is the key into the
        /// per-type collections, and only its first underscore-separated segment selects the
        /// branch, so several open instances of one kind share a branch but keep separate entries.
        /// Branches differ: some remove the window from ToolWindows themselves and some do not.
        /// Some null-check the TTClient member they clean and others call it directly, in which
        /// case a null member throws into the outer catch. That catch also skips the post-switch
        /// ticker activation and flag updates.
        /// </summary>
        private void dockManager_WindowClosed(object sender, DockingWindowEventArgs e)
        {
            try
            {
                // Only ToolWindow instances are handled; the "as" cast yields null for any other
                // docking window type, which then returns without doing anything.
                ToolWindow toolWindow = e.Window as ToolWindow;
                if (toolWindow == null)
                    return;
                // Split always returns at least one element, so sKey[0] exists even for a name
                // without '_' (then it is the whole name). For example, "X_2" gives sKey[0] = "X".
                // A null Name throws here and lands in the outer catch.
                string[] sKey = toolWindow.Name.Split('_');
                // Case labels come from both Constants and Words and are matched against the
                // prefix only; the suffix that separates instances matters only where the full
                // Name is used as a key.
                switch (sKey[0])
                {
                    case Constants.MarketDepth:

                        #region Market Depth

                        try
                        {
                            // The Tag is expected to carry at least two comma-separated parts,
                            // which become the two arguments to SubscribeMarketDepth. A Tag with
                            // no comma throws an IndexOutOfRangeException at the next line. The
                            // local catch logs it, and the window is then not removed from
                            // ToolWindows.
                            string[] depthKey = toolWindow.Tag.ToString().Split(',');
                            // SubscribeMarketDepth runs with false before the window leaves
                            // ToolWindows. If the call throws, the removal and the focus updates
                            // below are skipped.
                            Constants.TTClient.SubscribeMarketDepth(depthKey[0], depthKey[1], false);
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                            // This branch never removes anything from DicMarketDepthCollection
                            // itself, so this count reflects whatever the SubscribeMarketDepth
                            // call above left in it.
                            if (Constants.TTClient.FeedServerExchanges.DicMarketDepthCollection.Count == 0)
                            {
                                // Only RecentlyFocusedMarketDepth is reset in the empty case;
                                // RecentlyOpenedMarketDepth keeps its previous value.
                                Constants.RecentlyFocusedMarketDepth = string.Empty;
                            }
                            else
                            {
                                // The closed window was already removed at 101, so LastOrDefault
                                // can only pick another depth window. Of those, it takes the last
                                // one in ToolWindows order.
                                ToolWindow lastDepthWindow = dockSiteMain.ToolWindows.LastOrDefault(depthWindow => depthWindow.Name.Split('_')[0] == Constants.MarketDepth);
                                Constants.RecentlyFocusedMarketDepth = lastDepthWindow != null ? lastDepthWindow.Name : string.Empty;
                                // Both "recent" keys follow the same remaining window: its Name
                                // for the focus key and its Tag string for the opened key. Without
                                // a remaining window, both become empty.
                                Constants.RecentlyOpenedMarketDepth = lastDepthWindow != null ? lastDepthWindow.Tag.ToString() : string.Empty;
                            }
                        }
                        catch (Exception depthException)
                        {
                            Logger.Logger.WriteToLogDebug("Exception in closing market depth " + depthException.ToString());
                        }

                        #endregion

                        break;

                    case Words.TRADE_HUNTER_WINDOW:

                        #region Trade Hunter Window
                        // Only the static CleanUp runs; this branch does not remove the window
                        // from ToolWindows.
                        OrderReport.TradeHunter.TradeHunterWindow.CleanUp();
                        #endregion

                        break;

                    case Words.DOCF_VIEW:
                    case Words.DOCF_SETTINGS:

                        #region DOCF Window

                        // Both the DOCF view and the DOCF settings window share this block; the
                        // window leaves the dock site before its collection entry is touched.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        // The entry is keyed by the full window name. ContainsKey guards the
                        // indexer, which would otherwise throw for a window that never registered.
                        // The entry's value is set to null and then the key is removed.
                        if (Constants.TTClient.FeedServerExchanges.DOCFCollection.ContainsKey(toolWindow.Name))
                        {
                            if (Constants.TTClient.FeedServerExchanges.DOCFCollection[toolWindow.Name] != null)
                                Constants.TTClient.FeedServerExchanges.DOCFCollection[toolWindow.Name] = null;
                            Constants.TTClient.FeedServerExchanges.DOCFCollection.Remove(toolWindow.Name);
                        }

                        #endregion

                        break;

                    case Words.STRATEGY_STOCK_ONLY_FRAME:

                        #region Onclick Cover Order

                        // The cover-order frame is an optional single object on TTClient; Close
                        // runs only when it exists, and the tool window itself is left in
                        // ToolWindows.
                        if (Constants.TTClient.OnClickCoverOrder != null)
                        {
                            Constants.TTClient.OnClickCoverOrder.Close();
                        }

                        break;

                    #endregion

                    case Words.CALLER_OPEN_POSITION_DIAL:

                        #region CallerOpenDialogBox

                        // Cleanup runs only when the caller open-position dialog exists; nothing
                        // else is released for this window.
                        if (Constants.TTClient.CallerOpenPositionDialog != null)
                        {
                            Constants.TTClient.CallerOpenPositionDialog.Cleanup();
                        }

                        break;

                    #endregion

                    case Words.BROWSER_WINDOW_TT:
                    case Words.FUND_TRANSFER:
                    case Words.EMF_DASH_BOARD:

                        #region Browser_Window_TT

                        // With Constants.IsGeckoBrowEnabled set, the browser sits in a
                        // WindowsFormsHost, and the window has one of two layouts. Without a
                        // Title, the host is the window's Content. With a Title, Content is a
                        // DockPanel and the host is its second child at index 1. A panel with
                        // fewer than two children throws at Children[1], and the outer catch then
                        // skips the rest of this branch.
                        if (Constants.IsGeckoBrowEnabled)
                        {
                            WindowsFormsHost host;
                            if (string.IsNullOrEmpty(toolWindow.Title))
                            {
                                if ((host = toolWindow.Content as WindowsFormsHost) != null)
                                    DisposeGeckObject(host);
                            }
                            else
                            {
                                DockPanel panel = toolWindow.Content as DockPanel;
                                if (panel != null)
                                {
                                    if ((host = panel.Children[1] as WindowsFormsHost) != null)
                                        DisposeGeckObject(host);
                                }
                            }
                        }
                        else
                        {
                            // Without the flag, Content is cast straight to WebBrowser. Content of
                            // any other type throws InvalidCastException into the outer catch, and
                            // the window then stays in ToolWindows.
                            DisposeObject((WebBrowser)toolWindow.Content);
                        }
                        // Content is detached before the window is removed so the dock site no
                        // longer holds the disposed browser control.
                        toolWindow.Content = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);

                        // The fund-transfer and dashboard windows are referenced by MainWindow
                        // fields; clearing them stops those fields from pointing at a window that
                        // has closed. The plain browser case has no such field.
                        if (sKey[0] == Words.FUND_TRANSFER)
                            ToolFundTransferWindow = null;
                        if (sKey[0] == Words.EMF_DASH_BOARD)
                            ToolEMFDashBoard = null;

                        break;

                    #endregion

                    case Words.BROWSER_WINDOW_MF_ZONE:

                        #region Browser_Window_MFZone

                        // Same two layouts as the branch above: a bare host when the window has no
                        // Title, or a DockPanel with the host at index 1 when it does.
                        if (Constants.IsGeckoBrowEnabled)
                        {
                            WindowsFormsHost host;
                            if (string.IsNullOrEmpty(toolWindow.Title))
                            {
                                if ((host = toolWindow.Content as WindowsFormsHost) != null)
                                    DisposeGeckObject(host);
                            }
                            else
                            {
                                DockPanel panel = toolWindow.Content as DockPanel;
                                if (panel != null)
                                {
                                    if ((host = panel.Children[1] as WindowsFormsHost) != null)
                                        DisposeGeckObject(host);
                                }
                            }
                        }
                        else
                        {
                            // Without the flag, this window always uses the DockPanel layout, with
                            // the WebBrowser at index 1. If the panel is missing or has only one
                            // child, break leaves the switch at once. That skips clearing Content,
                            // removing the window from ToolWindows and removing it from
                            // LstBrowserWndwWithLockUnlock.
                            DockPanel wbPanel = toolWindow.Content as DockPanel;

                            if (wbPanel == null || wbPanel.Children.Count <= 1)
                                break;
                            // The "as" cast hands DisposeObject null when the second child is not
                            // a WebBrowser.
                            DisposeObject(wbPanel.Children[1] as WebBrowser);
                        }

                        toolWindow.Content = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        // This browser kind is also tracked in LstBrowserWndwWithLockUnlock, so it
                        // is dropped there as well as from the dock site.
                        LstBrowserWndwWithLockUnlock.Remove(toolWindow);

                        #endregion

                        break;

                    case Words.MARKET_WATCH_WINDOW:
                    case Words.MARKET_WATCH_DEFAULT:
                    case Words.MARKET_WATCH_PREDEFINED:

                        #region Market Watch Window

                        try
                        {
                            // The window is kept in ClosedMarketWatchWindows only while that list
                            // holds fewer than 10 entries. With 9 stored, this close becomes the
                            // 10th; with 10 stored, it is not recorded.
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                            if (ClosedMarketWatchWindows.Count < 10)
                                ClosedMarketWatchWindows.Add(toolWindow);
                            // A market watch can also be listed as hidden; that listing is dropped
                            // so the hidden list never refers to a closed window.
                            if (HiddenMarketWatchWindows.Contains(toolWindow))
                            {
                                HiddenMarketWatchWindows.Remove(toolWindow);
                            }

                            if (Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(toolWindow.Name))
                            {
                                MarketWatchControl control = Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection[toolWindow.Name];
                                // The control is asked to unsubscribe its feed before the shared
                                // item bookkeeping below runs.
                                Common.RaiseEventToUnSubscribe(control);
                                // For each non-null item, the matching entry in
                                // Constants.TotalMktWatchAddedItems (same InstrumentIdentifier as
                                // the item's Token) is kept only if another open market watch
                                // still shows that token. For example, if token T sits in this
                                // watch and one other, the entry stays; if only this watch has T,
                                // it is removed.
                                foreach (var item in control.marketWatchItems)
                                {
                                    if (item != null)
                                    {
                                        MarketWatchItem itemss = Constants.TotalMktWatchAddedItems.FirstOrDefault(item1 => item1.InstrumentIdentifier == item.Token);
                                        if (itemss != null)
                                        {
                                            int i = 0;
                                            // The closed control is still in
                                            // DicMarketWatchCollection here, because its removal
                                            // comes at 296. That is why con != control is needed
                                            // to keep it from matching itself.
                                            foreach (var con in Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Values)
                                            {
                                                if (con != control)
                                                {
                                                    if (con.marketWatchItems.Where(items => items != null).FirstOrDefault(items => item.Token == items.Token) != null)
                                                    {
                                                        // i works as a found flag: the first other watch
                                                        // holding the token sets it to 1 and stops the scan.
                                                        i++;
                                                        break;
                                                    }
                                                }
                                            }
                                            // Remove returns a bool; its ToString gives "True" or
                                            // "False", which bool.Parse accepts. The parsed value
                                            // is discarded, so the only effect is the removal.
                                            if (i == 0)
                                                bool.Parse(Constants.TotalMktWatchAddedItems.Remove(itemss).ToString());
                                        }
                                    }
                                }
                                // The dictionary entry is removed only after the shared-item scan,
                                // which needed the closed control still present to exclude it by
                                // reference.
                                bool.Parse(Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Remove(toolWindow.Name).ToString());

                                // When the last market watch closes, the focus key, the whole
                                // shared item list and RequestMarginCnt are cleared together, so
                                // no stale tokens or margin requests carry over to the next market
                                // watch that opens.
                                if (Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Count == 0)
                                {
                                    Constants.LastFocusedMarketWatch = string.Empty;
                                    Constants.TotalMktWatchAddedItems.Clear();
                                    RequestMarginCnt.Instance.Clear();
                                }
                            }

                            // This check sits outside the ContainsKey block, so closing a
                            // market-watch window that never registered still marks the on-screen
                            // market watch inactive when the collection is empty.
                            if ((Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Count <= 0))
                            {
                                this.SetOnScreenActiveMarketWatch(false);
                            }
                        }
                        catch (Exception exception)
                        {
                            Logger.Logger.WriteToLogDebug("Exception_dockManager_WindowClosed" + exception.ToString());
                        }

                        #endregion

                        break;

                    case Words.ADVANCE_OPTION_CHAIN_MW:

                        #region AdvanceOptionChainMW

                        // The window leaves the dock site first. The control is then read from the
                        // dictionary before its entry is removed, because it is still needed for
                        // the unsubscribe calls below.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        if (
                            Constants.TTClient.FeedServerExchanges.DicAdvOptionChainCollection.ContainsKey(
                                toolWindow.Name))
                        {
                            AdvanceOptionChainControl control =
                                Constants.TTClient.FeedServerExchanges.DicAdvOptionChainCollection[toolWindow.Name];
                            bool.Parse(
                                Constants.TTClient.FeedServerExchanges.DicAdvOptionChainCollection.Remove(toolWindow.Name)
                                    .ToString());
                            UnSubscribeRealTimeData(control);

                            if (Constants.TTClient.FeedServerExchanges.DicAdvOptionChainCollection.Count == 0)
                            {
                                Constants.LastFocusedAdvanceOptionChain = string.Empty;

                                // Only when the last advance option chain closes are all scrips in
                                // the shared AdvOptionChainScripSubscriptionList unsubscribed.
                                // While others remain open, that list is left alone.
                                LinkProxyServicesToKWS.AllUnsubscribeEvent(Constants.TTClient.AdvOptionChainScripSubscriptionList);
                            }
                            // The control's Qtoken is unsubscribed for every registered chain that
                            // closes, after the shared-list handling.
                            control.Qtoken.Unsubscribe(null);
                        }

                        break;

                    #endregion

                    case Words.PORTFOLIO_GREEKS_WATCH:

                        #region PortfolioGreeksWatch

                        // Same pattern as the advance option chain without a per-control token:
                        // look up, remove, unsubscribe. When the collection empties, the focus key
                        // is cleared and every scrip in the portfolio greeks subscription list is
                        // released.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        if (
                            Constants.TTClient.FeedServerExchanges.DicPortFGreeksWatchCollection.ContainsKey(
                                toolWindow.Name))
                        {
                            PortFolioGreeksWatchControl control =
                                Constants.TTClient.FeedServerExchanges.DicPortFGreeksWatchCollection[toolWindow.Name];

                            bool.Parse(
                                Constants.TTClient.FeedServerExchanges.DicPortFGreeksWatchCollection.Remove(toolWindow.Name)
                                    .ToString());
                            UnSubscribeRealTimeData(control);

                            if (Constants.TTClient.FeedServerExchanges.DicPortFGreeksWatchCollection.Count == 0)
                            {
                                Constants.LastFocusedPortfGreeksWatch = string.Empty;
                                LinkProxyServicesToKWS.AllUnsubscribeEvent(Constants.TTClient.PortFolioGreeksWatchScripSubscriptionList);
                            }
                        }

                        #endregion

                        break;

                    case Words.OPTION_CHAIN_MW:
                    case Words.OPTION_CHAIN_MW_TT:

                        #region OptionChain
                        // Option chain windows register in DicMarketWatchCollection, the same
                        // dictionary as ordinary market watches, so the counts below include both
                        // kinds.
                        if (Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(toolWindow.Name))
                        {
                            MarketWatchControl control =
                                Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection[toolWindow.Name];

                            // Removal happens before UnSubscribeRealTimeData, so the count checks
                            // that follow already exclude this window.
                            bool.Parse(
                                Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Remove(toolWindow.Name)
                                    .ToString());
                            UnSubscribeRealTimeData(control);

                            if (Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Count == 0)
                            {
                                Constants.LastFocusedMarketWatch = string.Empty;
                            }
                            else
                            {
                                // When other entries remain, the last value in the collection's
                                // enumeration order is taken as the market watch to bring forward.
                                MarketWatchControl marketWatchLastElement = Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Values.ElementAt(Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Count - 1);
                                #region To get Last focused marketwatch
                                try
                                {
                                    // The current grid row is cast to DataModel.Tick to get its
                                    // exchange. If no row is selected or the row has another type,
                                    // the exception is logged here and ActivateToolWindow still
                                    // runs.
                                    Constants.ExCode exchangeCode = ((DataModel.Tick)marketWatchLastElement.gridControl.CurrentItem).Exchange;
                                    SendCleanupRedraw(true, exchangeCode.ToString());
                                }
                                catch (Exception)
                                {
                                    Logger.Logger.WriteToLogDebug("Exc in closing market wathc");
                                }

                                #endregion
                                // ActivateToolWindow receives the control's own ToolWindowKey and
                                // true, so focus moves to that remaining market watch.
                                ActivateToolWindow(marketWatchLastElement.ToolWindowKey, true);
                            }
                        }

                        if (Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Count <= 0)
                        {
                            SetOnScreenActiveMarketWatch(false);
                        }
                        // Unlike the ordinary market watch branch, the window is removed from the
                        // dock site only after the dictionary work and the activation above.
                        toolWindow.Content = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);

                        if (Constants.TTClient.FeedServerExchanges.DicMarketWatchCollection.Count <= 0)
                        {
                            // When no market watch or option chain is left, the market watch
                            // ribbon tab is removed; the ordinary market watch branch does not
                            // remove it.
                            ribbonTabs.Remove(marketWatchRibbonTab);
                        }

                        #endregion

                        break;

                    case Words.OPTION_CHAIN_SHEET:

                        #region OptionChainSheet

                        // The static IsIntegratedInTT flag decides which of the two option sheet
                        // objects on TTClient is shut down. Both paths then detach Content, remove
                        // the window and null the reference so the next open starts fresh.
                        if (UCOptionChainCntrl.IsIntegratedInTT)
                        {
                            UnSubscribeRealTimeData(Constants.TTClient.UCOptionChainCntrl);
                            toolWindow.Content = null;
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                            Constants.TTClient.UCOptionChainCntrl = null;
                        }
                        else
                        {
                            WindowHelper.ShutdownOptionSheet(Constants.TTClient.UcOptionSheet);
                            toolWindow.Content = null;
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                            Constants.TTClient.UcOptionSheet = null;
                        }

                        #endregion

                        break;

                    case Constants.StrategyMarketWatch:

                        #region Strategy Window

                        // Strategy market watch follows the same remove, unsubscribe and
                        // empty-check pattern. In addition, it calls ShowStrgWatchWindow(false)
                        // once the last strategy watch is gone.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        if (
                            Constants.TTClient.FeedServerExchanges.DicStgyMarketWatchCollection.ContainsKey(
                                toolWindow.Name))
                        {
                            StrategyMarketWatchControl control =
                                Constants.TTClient.FeedServerExchanges.DicStgyMarketWatchCollection[toolWindow.Name];

                            bool.Parse(
                                Constants.TTClient.FeedServerExchanges.DicStgyMarketWatchCollection.Remove(toolWindow.Name)
                                    .ToString());
                            UnSubscribeRealTimeData(control);

                            if (Constants.TTClient.FeedServerExchanges.DicStgyMarketWatchCollection.Count == 0)
                            {
                                Constants.LastFocusedStgyMarketWatch = string.Empty;
                                LinkProxyServicesToKWS.AllUnsubscribeEvent(Constants.TTClient.StgyMarketWatchScripSubscriptionList);
                                ShowStrgWatchWindow(false);
                            }
                        }

                        #endregion

                        break;

                    case Words.SHERU_AMI:

                        #region Sheru Ami

                        // The setting window is not null-checked; if it is unset, the
                        // NullReferenceException goes to the outer catch and skips the post-switch
                        // steps.
                        Constants.TTClient.SheruAmiSettingWindow.Cleanup();

                        break;

                    #endregion

                    case Words.GREEKS_SETTING:

                        #region Greeks Settings

                        // Cleanup is called with false on the shared greeks settings object; the
                        // window itself is not removed here.
                        Constants.TTClient.greeksSettings.Cleanup(false);

                        break;

                    #endregion

                    case Words.RESEARCH_CALLS:

                        #region Research Calls

                        // Each call watch below follows one pattern: clear its open flag, report
                        // the close to CallWatchManager under a key, and detach its grid's
                        // ItemsSource. Detaching the source means the grid stops showing, and
                        // holding on to, the call list.
                        Constants.IsResCallOpen = false;
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.RESEARCH_CALLS);
                        Constants.TTClient.UCResearchWatch.ti.ItemsSource = null;

                        break;

                    #endregion

                    case Words.STRATEGY_CALLS:

                        #region StrategyCall

                        // Strategy calls use the same close pattern, with Words.STRATEGY_CALLS as
                        // the key.
                        Constants.IsStratCallOpen = false;
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.STRATEGY_CALLS);
                        Constants.TTClient.UCStrategyWat.gridControl.ItemsSource = null;

                        break;

                    #endregion

                    case Words.CURRENCY_DAILY_COMMENTRY:

                        #region Currency Daily Command

                        // Currency daily commentary reports its own case key to CallWatchManager
                        // before detaching its grid.
                        Constants.IsCurrencyCallOpen = false;
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.CURRENCY_DAILY_COMMENTRY);
                        Constants.TTClient.UCCurrFundWatch.gridControl.ItemsSource = null;

                        break;

                    #endregion

                    case Words.CURRENCY_TECHNICAL:

                        #region Currency Technical

                        // The currency technical watch detaches ItemsSource on the control itself
                        // rather than on a gridControl member.
                        Constants.IsCurrencyTechCallOpen = false;
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.CURRENCY_TECHNICAL);
                        Constants.TTClient.UCCurrTechWatch.ItemsSource = null;

                        break;

                    #endregion

                    case Words.COMMODITY_DAILY_COMMENTRY:

                        #region Commodity Daily Commentry

                        Constants.IsCommCallOpen = false;
                        // The commodity commentary window reports its close under
                        // Words.COMMODITY_CALLS.
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.COMMODITY_CALLS);
                        Constants.TTClient.UCCommWat.gridControl.ItemsSource = null;

                        break;

                    #endregion

                    case Words.DAILY_ONELINER:

                        #region Daily Oneliner
                        // Daily one-liner and performance only clear their flag and notify
                        // CallWatchManager; they have no grid to detach here.
                        Constants.IsTodCallOpen = false;
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.DAILY_ONELINER);

                        break;

                    #endregion

                    case Words.STOCK_IDEA:
                    case Words.STOCK_IDEA_PERFORMANCE:

                        #region Stock Idea

                        Constants.IsStockIdeaOpen = false;
                        // Both stock-idea labels share this block, so both keys are reported
                        // whichever of the two windows closed.
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.STOCK_IDEA);
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.STOCK_IDEA_PERFORMANCE);
                        Constants.TTClient.UCStockIdeas.gridControl.ItemsSource = null;

                        break;

                    #endregion

                    case Words.PERFORMANCE:

                        #region Performance

                        Constants.IsPerformanceCallOpen = false;
                        CallWatchManager.Instance.CheckForCallWatchClosed(Words.PERFORMANCE);

                        break;

                    #endregion

                    case Constants.MFMarketWatch:

                        #region MF Market Watch

                        // The MF market watch entry is removed by full window name. The focus key
                        // is cleared only when that removal leaves the collection empty.
                        if (
                            Constants.TTClient.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(
                                toolWindow.Name))
                        {
                            bool.Parse(
                                Constants.TTClient.FeedServerExchanges.DicMFMarketWatchCollection.Remove(toolWindow.Name)
                                    .ToString());
                            if (Constants.TTClient.FeedServerExchanges.DicMFMarketWatchCollection.Count == 0)
                            {
                                Constants.LastFocusedMFMarketWatch = string.Empty;
                            }
                        }
                        // Like the option chain branch, the empty check runs outside the
                        // ContainsKey block, so it also fires for an unregistered window when no
                        // MF market watch remains.
                        if (Constants.TTClient.FeedServerExchanges.DicMFMarketWatchCollection.Count <= 0)
                        {
                            SetMFMarketWatchActive(false);
                        }
                        dockSiteMain.ToolWindows.Remove(toolWindow);

                        if (Constants.TTClient.FeedServerExchanges.DicMFMarketWatchCollection.Count <= 0)
                        {
                            // The MF market watch shares marketWatchRibbonTab with the
                            // market-watch family and removes it when its own collection is empty.
                            ribbonTabs.Remove(marketWatchRibbonTab);
                        }

                        #endregion

                        break;

                    case Words.SCRIP_ADD:

                        #region Add Scrip

                        AddScripControl control_1 = null;
                        // Content is hard-cast to AddScripControl; any other content throws into
                        // the outer catch before anything is saved.
                        control_1 = (AddScripControl)toolWindow.Content;
                        string KEY = Words.SCRIP_ADD;
                        // The control's state is stored under Words.SCRIP_ADD. The entry is added
                        // when missing and overwritten when present, so the dictionary holds at
                        // most one add-scrip entry. When dicRecentlyOpenedMW is null, nothing is
                        // stored, yet SaveAddScripSettings still runs.
                        if (UserData.dicRecentlyOpenedMW != null)
                        {
                            if (!UserData.dicRecentlyOpenedMW.ContainsKey(KEY))
                            {
                                AddUserData userData = new AddUserData();
                                userData.axisSelectedTab = control_1.ToUserData();
                                UserData.dicRecentlyOpenedMW.Add(KEY, userData);

                            }
                            else
                            {
                                AddUserData userData = new AddUserData();
                                userData.axisSelectedTab = control_1.ToUserData();
                                UserData.dicRecentlyOpenedMW[KEY] = userData;

                            }
                        }
                        Constants.TTClient.SaveAddScripSettings();
                        #endregion

                        break;

                    case Words.UserSettings:

                        #region USER SETINGS

                        // Settings are saved before the settings window's Cleanup. If saving
                        // throws, Cleanup is skipped and the outer catch logs the exception.
                        SaveUserSettings();
                        Constants.TTClient.UserSettingsWindow.Cleanup();
                        break;

                    #endregion

                    case Words.QuantityPopUp:
                        #region Quantity Settings Window
                        Constants.TTClient.QuantityWindow.Cleanup();
                        #endregion
                        break;

                    case Words.DiscOpenPosn:

                        #region Disclosed Quantity Window
                        Constants.TTClient.OpenPositionWindow.Cleanup();
                        #endregion
                        break;

                    case Words.MULTIPLE_ORDER_ENTRY:

                        #region MULTIPLE ORDER ENTRY

                        // All order frames held by the bulk order control are closed through the
                        // static CloseAllOrderFrame; the window itself is not removed here.
                        MultipleOrderEntry.CloseAllOrderFrame(Constants.TTClient.BulkOrderControl);

                        break;

                    #endregion

                    case Words.SPREAD_ORDER:

                        #region Spread Order

                        // The spread frame is cleaned when present. Without a SpreadOrderControl,
                        // break skips the leg unsubscription entirely.
                        if (Constants.TTClient.SpreadOrderFrame != null)
                        {
                            Constants.TTClient.SpreadOrderFrame.Cleanup();
                        }
                        if (Constants.TTClient.SpreadOrderControl == null)
                            break;

                        // Up to two legs are gathered into MarketWatchItems, using each tick's
                        // token, scrip name and exchange name. Each collected leg is nulled on the
                        // control so it is not unsubscribed twice. For example, with only the
                        // first leg set, the list holds one item and only that scrip is
                        // unsubscribed. With neither leg set, the break at 725 skips the call.
                        List<MarketWatchItem> spreadItems = new List<MarketWatchItem>();
                        DataModel.Tick legTick = Constants.TTClient.SpreadOrderControl.FirstLegTick;
                        if (legTick != null)
                        {
                            spreadItems.Add(new MarketWatchItem
                            {
                                InstrumentIdentifier = legTick.Token,
                                Symbol = legTick.ScripName,
                                ExchangeCode = Common.GetExchangeName(legTick.ExchangeCode)
                            });
                            Constants.TTClient.SpreadOrderControl.FirstLegTick = null;
                        }
                        legTick = Constants.TTClient.SpreadOrderControl.SecondLegTick;
                        if (legTick != null)
                        {
                            spreadItems.Add(new MarketWatchItem
                            {
                                InstrumentIdentifier = legTick.Token,
                                Symbol = legTick.ScripName,
                                ExchangeCode = Common.GetExchangeName(legTick.ExchangeCode)
                            });
                            Constants.TTClient.SpreadOrderControl.SecondLegTick = null;
                        }
                        if (spreadItems.Count <= 0)
                            break;
                        // The legs are released under the SpreadOrder module with false as the
                        // second argument.
                        Constants.TTClient.FeedServerExchanges.UnsubscribeScrips(spreadItems, false, Constants.TTModules.SpreadOrder);

                        #endregion

                        break;

                    case Words.SPREAD_ORDER_SETTINGS:

                        #region Spread Order Settings
                        // SpreadOrderFrame is used without a null check here; its DataContext is
                        // cleared before the settings window leaves the dock site.
                        Constants.TTClient.SpreadOrderFrame.DataContext = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        #endregion

                        break;

                    case Words.RSI_INDICATOR_SCREEN:

                        #region RSI Indicator Screen
                        // The RSI screen releases its own objects before the TTClient reference is
                        // nulled and the window removed.
                        Constants.TTClient.RsiIndicatorScreen.DisposeObjects();
                        Constants.TTClient.RsiIndicatorScreen = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        #endregion

                        break;

                    case Words.ALERT_TO_TRADE_SETTINGS:

                        #region Alert to trade

                        // The alert-to-trade settings window is cleaned up; the tool window stays
                        // in ToolWindows.
                        Constants.TTClient.AlertToTradeSettingsWindow.Cleanup();

                        #endregion

                        break;

                    case Words.ADVANCE_MARKETSUMMARYview:
                        #region ADVANCE MARKET SUMMARY
                        // Advance market summary views register in DOCFCollection. A window
                        // without an entry breaks out at once, skipping the settings cleanup
                        // below.
                        if (!Constants.TTClient.FeedServerExchanges.DOCFCollection.ContainsKey(toolWindow.Name))
                            break;
                        if (Constants.TTClient.FeedServerExchanges.DOCFCollection[toolWindow.Name] != null)
                            Constants.TTClient.FeedServerExchanges.DOCFCollection[toolWindow.Name] = null;
                        Constants.TTClient.FeedServerExchanges.DOCFCollection.Remove(toolWindow.Name);
                        // After removal, focus passes to the first remaining key; when none
                        // remain, FocusedDOCFView keeps its previous value.
                        if (Constants.TTClient.FeedServerExchanges.DOCFCollection.Count > 0)
                            Constants.FocusedDOCFView = Constants.TTClient.FeedServerExchanges.DOCFCollection.Keys.First();

                        // The settings come from the MainWindow field ToolWndDOCF, not from the
                        // closed window. Its Tag is cast to DOCFView, so a null field or a Tag of
                        // another type throws into the outer catch.
                        DOCFView tool1 = (DOCFView)ToolWndDOCF.Tag;
                        foreach (DOCFSetting mksett in ((DOCFViewModel)tool1.DataContext).DOCFSettings)
                        {
                            // FileName does not change inside the loop, so either every setting is
                            // passed to RemoveItem or none is.
                            if (string.IsNullOrEmpty(tool1.FileName) == false)
                                tool1.RemoveItem(mksett, tool1.ContainerInstance, "");
                        }
                        #endregion

                        break;

                    case Words.GRAPH_WINDOW:

                        #region Graph Window

                        try
                        {
                            // Charts are handled only when registered in DicGraphCollection, but
                            // the dock-site removal and ribbon cleanup after this block run either
                            // way.
                            if (Constants.TTClient.FeedServerExchanges.DicGraphCollection.ContainsKey(toolWindow.Name))
                            {
                                // Both counters include the closed container, which is still in
                                // the collection. sameScripCount counts charts with the same Token
                                // and ExchangeCode; sameChartTypeCount counts those that also
                                // share DataType. For example, with two charts on one scrip but
                                // different DataType, the loop ends with 2 and 1.
                                int sameScripCount = 0;
                                int sameChartTypeCount = 0;
                                GraphContainer closedContainer = Constants.TTClient.FeedServerExchanges.DicGraphCollection[toolWindow.Name];
                                GraphKey closedGraphKey = closedContainer.GraphKey;
                                foreach (KeyValuePair<string, GraphContainer> graphPair in Constants.TTClient.FeedServerExchanges.DicGraphCollection)
                                {
                                    if (graphPair.Value.GraphKey.Token == closedGraphKey.Token)
                                    {
                                        if (graphPair.Value.GraphKey.ExchangeCode == closedGraphKey.ExchangeCode)
                                            sameScripCount++;
                                    }
                                    if (graphPair.Value.GraphKey.Token == closedGraphKey.Token)
                                    {
                                        if (graphPair.Value.GraphKey.ExchangeCode == closedGraphKey.ExchangeCode)
                                        {
                                            if (graphPair.Value.GraphKey.DataType == closedGraphKey.DataType)
                                                sameChartTypeCount++;
                                        }
                                    }
                                }
                                // The scrip feed is unsubscribed under the Chart module only when
                                // this was the last chart on that scrip and it is not a load-chart
                                // container. With sameScripCount of 2, another chart still needs
                                // the feed.
                                if (sameScripCount == 1)
                                {
                                    if (!closedContainer.IsLoadChartContainer)
                                    {
                                        Constants.TTClient.FeedServerExchanges.UnsubscribeScrip(new MarketWatchItem
                                        {
                                            ExchangeCode = closedGraphKey.ExchangeCode,
                                            InstrumentIdentifier = closedGraphKey.Token
                                        }, false, Constants.TTModules.Chart);
                                    }
                                }
                                // Because the closed container is compared with its own GraphKey
                                // during the loop, its DataType match is part of this count.
                                if (sameChartTypeCount > 0)
                                    ChartManager.Instance.RemoveChart(closedContainer, closedGraphKey, false, null);

                                // Every chart on the same scrip and exchange refreshes its
                                // indicators, including the closed one, which is not yet removed
                                // from the collection.
                                foreach (KeyValuePair<string, GraphContainer> linkedPair in Constants.TTClient.FeedServerExchanges.DicGraphCollection)
                                {
                                    if (linkedPair.Value.GraphKey.Token == closedGraphKey.Token)
                                    {
                                        if (linkedPair.Value.GraphKey.ExchangeCode == closedGraphKey.ExchangeCode)
                                            linkedPair.Value.RefreshIndicators();
                                    }
                                }

                                // Live chart containers also release their OI subscription. If a
                                // TrendingOI indicator is present, its expiry, strike and option
                                // type are saved for this scrip before the container is disposed.
                                if (!closedContainer.IsLoadChartContainer)
                                {
                                    ChartHelper.UnSubscribeOI(false, closedContainer.GraphKey.ExchangeCode, closedContainer.GraphKey.Token);
                                    GraphDesigner oiDesigner = closedContainer.graphInstContainer.Designers.FirstOrDefault(designer => designer.Indicator is TrendingOI);
                                    if (oiDesigner != null)
                                    {
                                        TrendingOI trendingOI = oiDesigner.Indicator as TrendingOI;
                                        if (trendingOI != null)
                                            closedContainer.SaveTrendingOI(closedContainer.GraphKey.ExchangeCode, closedContainer.GraphKey.Token, trendingOI.Expiry, trendingOI.StrikePrice, trendingOI.OptionType);
                                    }
                                }
                                // The container is disposed and deselected, and TTClient stops
                                // treating it as the last focused chart.
                                closedContainer.DisposeObjects();
                                closedContainer.IsSelected = false;
                                if (Constants.TTClient.LastFocusChart == closedContainer)
                                    Constants.TTClient.LastFocusChart = null;
                                if (Constants.TTClient.LastFocusChart == closedContainer)
                                    Constants.TTClient.LastFocusChart = null;
                                // The dictionary slot is set to null and then the key is removed,
                                // leaving no reference to the container in DicGraphCollection.
                                if (Constants.TTClient.FeedServerExchanges.DicGraphCollection[toolWindow.Name] != null)
                                    Constants.TTClient.FeedServerExchanges.DicGraphCollection[toolWindow.Name] = null;
                                Constants.TTClient.FeedServerExchanges.DicGraphCollection.Remove(toolWindow.Name);

                                // Each tool in LatestToolHolder.liTool that has an alert on a
                                // chart with the closed Token is removed; the match is on Token
                                // only. After a removal, toolIndex is decremented so the element
                                // that shifted into this slot is checked next. The break ends the
                                // alert scan for the removed tool. For example, with [A, B] and A
                                // matching, A is removed, toolIndex goes to -1, then to 0, and B
                                // is checked.
                                for (int toolIndex = 0; toolIndex < LatestToolHolder.liTool.Count; toolIndex++)
                                {
                                    foreach (AlertList alert in LatestToolHolder.liTool[toolIndex].AlertLists)
                                    {
                                        if (alert.Container != null)
                                        {
                                            GraphKey alertKey = alert.Container.GraphKey;
                                            if (closedGraphKey.Token == alertKey.Token)
                                            {
                                                LatestToolHolder.liTool.Remove(LatestToolHolder.liTool[toolIndex]);
                                                toolIndex--;
                                                break;
                                            }
                                        }
                                    }
                                }

                                // The last key in enumeration order becomes RecentlyOpenedGraph,
                                // and its container becomes the focused chart. A lookup failure is
                                // logged without stopping the rest of the close.
                                if (Constants.TTClient.FeedServerExchanges.DicGraphCollection.Count > 0)
                                {
                                    Constants.RecentlyOpenedGraph = Constants.TTClient.FeedServerExchanges.DicGraphCollection.Keys.Last();
                                    try
                                    {
                                        Constants.TTClient.LastFocusChart = Constants.TTClient.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                                    }
                                    catch (Exception graphException)
                                    {
                                        Logger.Logger.WriteToLogDebug("Exception in setting last focused chart " + graphException);
                                    }
                                }
                                else
                                {
                                    Constants.RecentlyOpenedGraph = string.Empty;
                                }

                                // Once no chart remains in graphical view, the flag is cleared and
                                // the context menu item goes back to its unchecked GRAPHICAL_VIEW
                                // header.
                                if (GraphicalViewCharts.Contains(toolWindow.Name))
                                    GraphicalViewCharts.Remove(toolWindow.Name);
                                if (GraphicalViewCharts.Count == 0)
                                {
                                    Constants.isGraphicalView = false;
                                    contextMenu.mnuItemGraphicalView.Header = Words.GRAPHICAL_VIEW;
                                    contextMenu.mnuItemGraphicalView.IsChecked = false;
                                }
                                // ClosedGraphKey becomes null when no charts remain. It is set to
                                // the closed key only when no remaining chart shares its Token,
                                // and is otherwise left unchanged. LastClosedGraphKey is set for
                                // every registered chart that closes.
                                if (Constants.TTClient.FeedServerExchanges.DicGraphCollection.Count == 0)
                                    Constants.TTClient.ClosedGraphKey = null;
                                else if (Constants.TTClient.FeedServerExchanges.DicGraphCollection.Where(graph => graph.Value.GraphKey.Token == closedGraphKey.Token).ToList().Count == 0)
                                    Constants.TTClient.ClosedGraphKey = closedGraphKey;
                                Constants.TTClient.LastClosedGraphKey = closedGraphKey;
                            }
                            // These steps run even for a graph window that had no
                            // DicGraphCollection entry.
                            ShowChartTools(false);
                            toolWindow.DataContext = null;
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                            if (Constants.TTClient.FeedServerExchanges.DicGraphCollection.Count <= 0)
                            {
                                // The chart ribbon tab is removed only when it is visible and no
                                // charts are left.
                                if (chartRibbonTab.Visibility == Visibility.Visible)
                                    ribbonTabs.Remove(chartRibbonTab);
                            }
                            // Content was never cleared for charts, so the closed window still
                            // holds its ChartBaseControl. The hard cast lets null through, but
                            // content of another type throws into the local catch.
                            ChartBaseControl chartControl = (ChartBaseControl)e.Window.Content;
                            if (chartControl != null)
                                chartControl.Dispose();
                            // FlushMemory runs after the chart control is disposed, still inside
                            // the chart branch's try.
                            Constants.FlushMemory();
                        }
                        catch (Exception chartException)
                        {
                            Logger.Logger.WriteToLogDebug("Exception in closing chart " + chartException.ToString());
                        }

                        #endregion

                        break;

                    case Words.ORDERCONFIRMATION:

                        #region ORDER CONFIRMATION
                        if (Constants.TTClient.OrderConfirmationFrame != null)
                        {
                            // The confirmation's contract data is removed from the contract cache,
                            // using the frame's IsBasic mode, before the frame reference is
                            // dropped.
                            if (Constants.TTClient.OrderConfirmationFrame.ContractData != null)
                                Constants.TTClient.OrderConfirmationFrame.DeleteFromContractCache(Constants.TTClient.OrderConfirmationFrame.ContractData, Constants.TTClient.OrderConfirmationFrame.IsBasic);
                        }
                        Constants.TTClient.OrderConfirmationFrame = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);

                        #endregion

                        break;

                    case Words.MARKET_LOTNO_DETAILS:
                        #region Market Details
                        // Both market detail windows only drop their TTClient reference and leave
                        // the dock site.
                        Constants.TTClient.UcSymbolNoNameContainer = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        break;
                    #endregion

                    case Words.MARKET_DETAILS:
                        #region MARKET_DETAILS
                        Constants.TTClient.UcMarketDetails = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        break;
                    #endregion

                    case Words.RESEARCH_TRADERS_WATCH:
                        #region Research Trader Window
                        // Research traders are cleaned through TTClient before the reference is
                        // nulled and the window removed.
                        Constants.TTClient.CleanupResearchTraders();
                        Constants.TTClient.ResearchTradersWatch = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);

                        break;
                    #endregion

                    case Words.HIT_MAP:

                        #region Hit Map

                        try
                        {
                            // The closed map's item list is thinned: for every other open hit map,
                            // any item sharing an InstrumentIdentifier with it is removed from the
                            // list. Only scrips no other map shows are then unsubscribed. For
                            // example, closed {A, B} with another map showing {B, C} unsubscribes
                            // only A. A window without an entry throws KeyNotFoundException into
                            // the local catch.
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                            List<MarketWatchItem> hitMapItems = Constants.TTClient.FeedServerExchanges.HitMapCollection[toolWindow.Name].MarketWatchItems;
                            foreach (NewHitMap hitMap in Constants.TTClient.FeedServerExchanges.HitMapCollection.Values)
                            {
                                if (hitMap != Constants.TTClient.FeedServerExchanges.HitMapCollection[toolWindow.Name])
                                {
                                    List<MarketWatchItem> openItems = hitMap.MarketWatchItems;
                                    for (int itemIndex = 0; itemIndex < openItems.Count; itemIndex++)
                                    {
                                        MarketWatchItem sharedItem = hitMapItems.FirstOrDefault(hitMapItem => hitMapItem.InstrumentIdentifier == openItems[itemIndex].InstrumentIdentifier);
                                        if (sharedItem != null)
                                            hitMapItems.Remove(sharedItem);
                                    }
                                }
                            }
                            Constants.TTClient.FeedServerExchanges.UnsubscribeScrips(hitMapItems, false, Constants.TTModules.HitMap);
                            // The closed map's entry is still present here, because the indexer at
                            // 968 succeeded, so the count is at least 1 and the map is disposed
                            // before its key is removed.
                            if (Constants.TTClient.FeedServerExchanges.HitMapCollection.Count > 0)
                                Constants.TTClient.FeedServerExchanges.HitMapCollection[toolWindow.Name].Dispose();
                            Constants.TTClient.FeedServerExchanges.HitMapCollection.Remove(toolWindow.Name);
                        }
                        catch (Exception hitMapException)
                        {
                            Logger.Logger.WriteToLogDebug("Exception in closing hit map " + hitMapException.ToString());
                        }

                        #endregion

                        break;

                    case Words.ALL_INDICES:

                        #region IndicesWindow

                        // The indices control is found through the dock site by window name and
                        // disposed; failures are logged locally, and the window is not removed
                        // here.
                        try
                        {
                            ((AllIndicesControl)dockSiteMain.ToolWindows[toolWindow.Name].Content).Dispose();
                        }
                        catch (Exception indicesException)
                        {
                            Logger.Logger.WriteToLogDebug(indicesException.ToString());
                        }

                        #endregion

                        break;

                    case Words.DAY_END_ANALYSIS:

                        #region DayEnd Analysis
                        try
                        {
                            // DayEndAnalysis, Earnings, CorporateAction and IPO all follow one
                            // pattern. When the object on TTClient exists, they unsubscribe it,
                            // detach Content and remove the window. When it is null, the window
                            // stays in ToolWindows. Earnings, CorporateAction and IPO also reset
                            // their IsSubscribe flag; DayEndAnalysis disposes its objects instead.
                            if (Constants.TTClient.DayEndAnalysis != null)
                            {
                                Constants.TTClient.DayEndAnalysis.UnSubscribe();
                                Constants.TTClient.DayEndAnalysis.DisposeObjects();
                                toolWindow.Content = null;
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                            }
                        }
                        catch (Exception dayEndException)
                        {
                            Logger.Logger.WriteToLogDebug(dayEndException.ToString());
                        }

                        #endregion

                        break;

                    case Words.NEWS_EARNINGS:

                        #region Earnings
                        try
                        {
                            if (Constants.TTClient.NewEarnings != null)
                            {
                                Constants.TTClient.NewEarnings.UnSubscribe();
                                Constants.TTClient.NewEarnings.IsSubscribeEarnings = false;
                                toolWindow.Content = null;
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                            }
                        }
                        catch (Exception earningsException)
                        {
                            Logger.Logger.WriteToLogDebug(earningsException.ToString());
                        }
                        #endregion

                        break;

                    case Words.NEWS_CORPORATE_ACTION:

                        #region Corporate Action
                        try
                        {
                            if (Constants.TTClient.NewCA != null)
                            {
                                Constants.TTClient.NewCA.UnSubscribe();
                                Constants.TTClient.NewCA.IsSubscribeCA = false;
                                toolWindow.Content = null;
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                            }
                        }
                        catch (Exception corporateActionException)
                        {
                            Logger.Logger.WriteToLogDebug(corporateActionException.ToString());
                        }
                        #endregion

                        break;

                    case Words.NEWS_MACRO:

                        #region Macro
                        try
                        {
                            // The macro news window detaches Content and leaves the dock site only
                            // when NewMacro exists; no unsubscribe call is made for it.
                            if (Constants.TTClient.NewMacro != null)
                            {
                                toolWindow.Content = null;
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                            }
                        }
                        catch (Exception macroException)
                        {
                            Logger.Logger.WriteToLogDebug(macroException.ToString());
                        }
                        #endregion

                        break;

                    case Words.NEWS_IPO:

                        #region IPO
                        try
                        {
                            if (Constants.TTClient.NewIpo != null)
                            {
                                Constants.TTClient.NewIpo.UnSubscribe();
                                Constants.TTClient.NewIpo.IsSubscribeIPO = false;
                                toolWindow.Content = null;
                                dockSiteMain.ToolWindows.Remove(toolWindow);
                            }
                        }
                        catch (Exception ipoException)
                        {
                            Logger.Logger.WriteToLogDebug(ipoException.ToString());
                        }
                        #endregion

                        break;

                    case Words.PRICE_ALERT:

                        #region price Alert
                        try
                        {
                            // The price alert window's CleanUp is null-guarded and wrapped in its
                            // own try, so a failure does not skip the post-switch steps.
                            if (Constants.TTClient.PriceAlertWindow != null)
                                Constants.TTClient.PriceAlertWindow.CleanUp();
                        }
                        catch (Exception priceAlertException)
                        {
                            Logger.Logger.WriteToLogDebug(priceAlertException.ToString());
                        }

                        #endregion

                        break;

                    case Words.CASH_SQUAREOFF_POSITION:
                    case Words.CASH_ORDER_SQUAREOFF:
                    case Words.CASH_ORDER_SQUAREOFF_DETAILS:
                    case Words.CASH_ORDER_REPORT:
                    case Words.CASH_TRADE_REPORT:
                    case Words.CASH_NET_POSITION:
                    case Words.CASH_TURNOVER:
                    case Words.CASH_LIMIT_STATEMENT:
                    case Words.CASH_HOLDINGS:
                    case Words.CASH_ORDER_HISTORY:
                    case Words.CASH_TRADE_HISTORY:

                        #region Cash Order Squareoff

                        // All cash reports share one block: Cleanup runs when Content is a
                        // CashReportWindow. After the two square-off windows close, every window
                        // whose name contains the cash square-off details key gets Focus in
                        // ToolWindows order, so the last match ends up focused.
                        CashReportWindow console = toolWindow.Content as CashReportWindow;
                        if (console != null)
                            console.Cleanup();
                        if (sKey[0] == Words.CASH_SQUAREOFF_POSITION || sKey[0] == Words.CASH_ORDER_SQUAREOFF)
                        {
                            foreach (ToolWindow window_1 in dockSiteMain.ToolWindows)
                            {
                                if (window_1.Name.Contains(Words.CASH_SQUAREOFF_DETAILS_WINDOW))
                                    window_1.Focus();
                            }
                        }
                        #endregion

                        break;

                    case Words.FNO_SQUAREOFF_POSITION:
                    case Words.FNO_ORDER_SQUAREOFF:
                    case Words.FNO_ORDER_SQUAREOFF_DETAILS:
                    case Words.FNO_ORDER_REPORT:
                    case Words.FNO_TRADE_REPORT:
                    case Words.FNO_NET_POSITION:
                    case Words.FNO_TURNOVER:
                    case Words.FNO_LIMIT_STATEMENT:

                        #region FNO_ORDER_SQUAREOFF

                        // FNO reports mirror the cash block; the details window is matched by the
                        // literal "FNO_DetailsSquareOffWindow_" inside names.
                        FNOReportWindow tool = toolWindow.Content as FNOReportWindow;
                        if (tool != null)
                            tool.Cleanup();

                        if (sKey[0] == Words.FNO_SQUAREOFF_POSITION || sKey[0] == Words.FNO_ORDER_SQUAREOFF)
                        {
                            foreach (ToolWindow window_1 in dockSiteMain.ToolWindows)
                            {
                                if (window_1.Name.Contains("FNO_DetailsSquareOffWindow_"))
                                    window_1.Focus();
                            }
                        }

                        #endregion

                        break;

                    case Words.MF_BROWSER_WINDOW:

                        #region MF Browser Window

                        if (Constants.IsGeckoBrowEnabled)
                        {
                            // The MF browser uses the MainWindow fields ToolMFBrowserWindow and
                            // MFWebBrowser rather than the closed window. With the flag set, the
                            // host is read from the helper in the field's Tag. If
                            // ToolMFBrowserWindow is null, the exception goes to the outer catch.
                            WebBrowserHelper browserHelper = ToolMFBrowserWindow.Tag as WebBrowserHelper;
                            if (browserHelper != null)
                                DisposeGeckObject(browserHelper.Host);
                        }
                        else
                        {
                            DisposeObject(MFWebBrowser);
                        }
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        ToolMFBrowserWindow = null;

                        #endregion

                        break;

                    case Words.STOCK_BOARD:

                        #region Stockboard

                        // When the stock board was never loaded, nothing is released and the
                        // window is not removed.
                        if (!Constants.TTClient.IsStockBoardLoaded)
                            break;
                        // The dashboard's objects are released first, then StockBoardManager drops
                        // all subscriptions and its cache before the board control itself is
                        // disposed.
                        Constants.TTClient.UcStockViewDashBoard.DisposeObjects();
                        StockBoardManager.Instance.UnSubscribeAll();
                        StockBoardManager.Instance.ClearCache();

                        UCStockBoard stockBoard = toolWindow.Content as UCStockBoard;
                        if (stockBoard != null)
                        {
                            StockBoard_DisposeObject(stockBoard);
                        }

                        // When no open tool window's prefix is Words.CHART_CONTAINER_TT,
                        // WindowHelper.StockBoard_CreateChartContainerWindow is called. The same
                        // check runs for the company detail view.
                        if (!dockSiteMain.ToolWindows.Any((item) => item.Name.Split('_')[0] == Words.CHART_CONTAINER_TT))
                        {
                            WindowHelper.StockBoard_CreateChartContainerWindow(Constants.TTClient, null, typeof(StockBoard.ChartContainer));
                        }
                        toolWindow.Content = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        Constants.IsStockViewDashBoardOpen = false;
                        #endregion

                        break;

                    case Words.COMPANY_DETAIL_VIEW:

                        #region Company Details

                        // Company details dispose their control through the same
                        // StockBoard_DisposeObject helper, then clear the open flag after the
                        // window leaves the dock site.
                        UCCompanyDetails companyDetails = toolWindow.Content as UCCompanyDetails;
                        if (companyDetails != null)
                        {
                            StockBoard_DisposeObject(companyDetails);
                        }

                        if (!dockSiteMain.ToolWindows.Any((item) => item.Name.Split('_')[0] == Words.CHART_CONTAINER_TT))
                        {
                            WindowHelper.StockBoard_CreateChartContainerWindow(Constants.TTClient, null, typeof(StockBoard.ChartContainer));
                        }
                        toolWindow.Content = null;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        Constants.IsCompanyDetailsViewOpen = false;
                        #endregion

                        break;

                    case Words.ALERT_TO_TRADE_MW:

                        #region Alert to Trade - Remove quotes

                        // The alert-to-trade quotes are removed, then OnRecievedOfData runs so the
                        // display reflects the removal.
                        RemoveAlertToTradeQuotes();
                        OnRecievedOfData();

                        #endregion

                        break;

                    case Words.IGNITE_HIT_LIST:

                        #region IgniteHitList

                        // Each Ignite window clears its open flag and passes its own eIgnitetabs
                        // value to StackTabs. Only the hit list also calls
                        // HandleIgniteWindowClose.
                        Constants.IsIgniteHitListOpen = false;
                        IgniteWindowManager.Instance.StackTabs(eIgnitetabs.IgniteHitList);
                        IgniteWindowManager.Instance.HandleIgniteWindowClose();

                        #endregion

                        break;

                    case Words.IGNITE_WATCH:

                        #region IgniteWatch

                        Constants.IsIgniteCallsWatchOpen = false;
                        IgniteWindowManager.Instance.StackTabs(eIgnitetabs.IgniteCalls);

                        #endregion

                        break;

                    case Words.IGNITE_XLT_WATCH:

                        #region XLTWatch

                        Constants.IsXltCallWatchOpen = false;
                        IgniteWindowManager.Instance.StackTabs(eIgnitetabs.XltCalls);

                        break;

                    #endregion

                    case Words.IGNITE_XLT_PERFORMANCE:

                        #region XLT_PERFORMANCE

                        Constants.IsXltPerformanceOpen = false;
                        IgniteWindowManager.Instance.StackTabs(eIgnitetabs.XltPerfomance);

                        break;

                    #endregion

                    case Words.IGNITE_PERFORMANCE_TAB:
                    case Words.IGNITE_PERFORMANCE:

                        #region IGNITE_PERFORMANCE_TAB

                        // The performance tab and the performance window share one flag and one
                        // tab value.
                        Constants.IsIgPerformanceOpen = false;
                        IgniteWindowManager.Instance.StackTabs(eIgnitetabs.IgnitePerfomance);

                        break;

                    #endregion

                    case Words.IG_XLT_OPTION_VIEW:
                    case Words.IG_XLT_OPTION_VIEW_TT:
                        #region XLT Call view

                        // The XLT option views and the generate-call window only unsubscribe their
                        // TTClient objects; neither is null-checked or removed from ToolWindows
                        // here.
                        Constants.TTClient.xltoptCalls.UnSubscribe();

                        break;

                    #endregion

                    case Words.IG_XLT_GENERATE_CALL:
                        #region XLT Generate Call

                        Constants.TTClient.xltoptCallGenerate.UnSubscribe();

                        break;
                    #endregion

                    case Words.MGT_DASHBOARD:
                        #region Management Dashboard
                        // The window leaves the dock site before the dashboard's Cleanup. The
                        // dashboard is then dropped from TTClient and from the MainWindow instance
                        // held by WindowHelper.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        Constants.TTClient.mgtDashBoard.Cleanup();
                        Constants.TTClient.mgtDashBoard = null;
                        WindowHelper.MainWindowInstance.ToolMgtDashBoard = null;
                        #endregion
                        break;

                    case Words.TRADE_HUNTER_CALL_WATCH:
                        #region Trade Hunter Calls
                        // The trade hunter call and performance watches clear their flag and
                        // field, then release their SignalR subscription through
                        // LinkProxyServicesToKWS.
                        Constants.IsTradeHunterCallWatchOpen = false;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        TradeHunterWatch = null;
                        LinkProxyServicesToKWS.UnsubscribeSignalR(Constants.TTClient.tradehunterCalls);

                        break;
                    #endregion

                    case Words.TRADE_HUNTER_PERFORMANCE:
                        #region Trade Hunter Performance
                        Constants.IsTradeHunterPerformanceOpen = false;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        TradeHunterPerformance = null;
                        LinkProxyServicesToKWS.UnsubscribeSignalR(Constants.TTClient.tradehunterPerformance);

                        break;
                    #endregion

                    case Words.TRADE_HUNTER_LEVELS_WINDOW:
                        #region Trade Hunter Rsistence Window
                        // The levels window clears its flag and field, then
                        // WindowHelper.CheckHunterLevelCallClosed is given TTClient.
                        Constants.IsTradeHunterLevelWatchOpen = false;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        TradeHunterLevel = null;
                        WindowHelper.CheckHunterLevelCallClosed(Constants.TTClient);

                        break;
                    #endregion

                    case Words.INSTR_MASTER_DOWNLOAD:
                        #region INSTR_MASTER_DOWNLOAD
                        // Both master download windows clear their MainWindow field after removal,
                        // then call the matching TotalDeletion method on TTClient.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        ToolWndInstrMasterDownload = null;
                        Constants.TTClient.TotalDeletion();
                        break;
                    #endregion

                    case Words.INSTR_FO_MASTER_DOWNLOAD:

                    #region INSTR_FO_MASTER_DOWNLOAD
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        ToolWndInstrFOMasterDownload = null;
                        Constants.TTClient.TotalDeletionFO();
                        break;
                    #endregion

                    case Words.SQUAREOFF_DETAIL:

                        #region Square off details

                        // When a square-off detail window closes, every cash and FNO square-off
                        // window gets Focus in ToolWindows order.
                        foreach (ToolWindow window_1 in dockSiteMain.ToolWindows)
                        {
                            if (window_1.Name.Contains(Words.CASH_SQUAREOFF_WINDOW))
                                window_1.Focus();
                            if (window_1.Name.Contains(Words.FNO_SQUAREOFF_WINDOW))
                                window_1.Focus();
                        }

                        #endregion

                        break;

                    case Words.BROWSER_WINDOW_RSI_INDICATOR_SCREEN:
                    case Words.BROWSER_WINDOW_XLT_CALL_PERFORMANCE:
                    case Words.BROWSER_WINDOW_XLT_GENERATE_CALL:

                        #region Browser Window

                        // These browser windows always hold a bare WindowsFormsHost as Content;
                        // the window is removed before the host is disposed.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        WindowsFormsHost browserHost = toolWindow.Content as WindowsFormsHost;
                        if (browserHost != null)
                            DisposeGeckObject(browserHost);
                        toolWindow.Content = null;

                        #endregion

                        break;

                    case Words.ROHIT_SCANNER_CALL_WATCH:
                        #region RohitScanner
                        // The scanner call watch clears its flag and MainWindow field before its
                        // TTClient object cleans up.
                        Constants.IsRohitScannerCallWatchOpen = false;
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        ToolWndRohitScanner = null;

                        Constants.TTClient.RohitScanner.CleanObjects();

                        #endregion

                        break;

                    case Words.IGNITE_SCANNER_OPTION_VIEW:

                        #region WebBrowser Issue
                        // This view uses the same Title-based layout choice as the browser
                        // branches, without checking IsGeckoBrowEnabled. It leaves the window in
                        // ToolWindows and does not clear Content.
                        if (string.IsNullOrEmpty(toolWindow.Title))
                        {
                            WindowsFormsHost Host = toolWindow.Content as WindowsFormsHost;
                            if (Host != null)
                                DisposeGeckObject(Host);
                        }
                        else
                        {
                            DockPanel panel = toolWindow.Content as DockPanel;
                            if (panel != null)
                            {
                                WindowsFormsHost Host = panel.Children[1] as WindowsFormsHost;
                                DisposeGeckObject(Host);
                            }
                        }
                        #endregion
                        break;

                    case Words.AGGREGAT_OI:

                        #region Agregate OI
                        // The aggregate OI control is disposed only when present, but its
                        // reference and the window's Content are cleared either way.
                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        if (Constants.TTClient.UcAggregateOI != null)
                        {
                            Constants.TTClient.UcAggregateOI.DisposeObjects();
                        }
                        Constants.TTClient.UcAggregateOI = null;
                        toolWindow.Content = null;

                        #endregion

                        break;

                    case Words.BROWSER_WINDOW_RSI_SCANNER:

                        #region Browser_Window_RSI_Scanner

                        dockSiteMain.ToolWindows.Remove(toolWindow);
                        WindowsFormsHost scannerHost = toolWindow.Content as WindowsFormsHost;
                        if (scannerHost != null)
                            DisposeGeckObject(scannerHost);
                        toolWindow.Content = null;

                        #endregion

                        break;

                    case Words.DERI_ORDER_DETAILS:

                        #region Derivative Order Details

                        // When Content is not a DeriOrderRptDetails, break skips Cleanup.
                        DeriOrderRptDetails deriDetails = toolWindow.Content as DeriOrderRptDetails;
                        if (deriDetails == null)
                            break;
                        deriDetails.Cleanup();

                        #endregion

                        break;

                    case Words.ADD_SCRIP_TT:
                    case Words.MARGIN_MODE:
                    case Words.STOCK_ONLY_ORDER_FRAME:
                    case Words.CURRENCYERROR:
                    case Words.ORDER:
                        // These window kinds need no cleanup here; listing them keeps them out of
                        // the default branch.
                        break;

                    default:
                        // Any other window is removed only when its prefix contains
                        // Words.ORDER_TOOLWINDOW; all others are left in ToolWindows.
                        if (sKey[0].Contains(Words.ORDER_TOOLWINDOW))
                            dockSiteMain.ToolWindows.Remove(toolWindow);
                        break;
                }

                // With no document windows left, the ticker view is activated by name, unless the
                // ticker view itself is the window that just closed.
                if (dockSiteMain.DocumentWindows.Count == 0)
                {
                    if (sKey[0] != Words.TICKER_VIEW)
                    {
                        dockSiteMain.ToolWindows[Words.TICKER_VIEW].Activate();
                    }
                }

                // The closing flag is reset after every handled close. IsFloatingWindow is only
                // ever set to true here, when the window that is now active is floating, and is
                // never cleared in this method.
                IsFloatingWindowClosing = false;
                if (dockSiteMain.ActiveWindow != null)
                {
                    if (dockSiteMain.ActiveWindow.State == DockingWindowState.Floating)
                        IsFloatingWindow = true;
                }
            }
            catch (Exception ex)
            {
                // Any exception not caught in a branch ends the whole handler here and is only
                // logged, so the post-switch focus and flag steps are skipped for that close.
                Logger.Logger.WriteToLogDebug(ex.ToString());
            }
        }
    }
}
