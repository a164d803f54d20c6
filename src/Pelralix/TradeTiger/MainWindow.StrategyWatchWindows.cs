using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Web.WebView2.Core;
using Microsoft.Web.WebView2.WinForms;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AddStgyScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.BulkOrder;

using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.MFOrder;
using Pelralix.TradeTiger.MFOrderReport;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.PortFolioGreeksWatch;
using Pelralix.TradeTiger.PriceAlert;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.SmartSearch;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategyMarketWatch;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using System.ServiceModel;
using System.Windows.Media.TextFormatting;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.StrategySetting;
using Window = System.Windows.Window;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// submit key will trigger the Graph in whichever graphicon is clicked either all graph or by scrip or by exchange
        /// </summary>
        /// <param name="e"></param>
        void GraphFromSmartSearch(Dictionary<SS_Params, object> e)
        {
            try
            {
                if (e.ContainsKey(SS_Params.SMSearchResult) && e.ContainsKey(SS_Params.ChartOn))
                {
                    // The search result must carry both Exchange and EDToken; without them no
                    // chart is opened and no graph link is sent, so the method returns quietly.
                    MarketWatchItem searchItem = e[SS_Params.SMSearchResult] as MarketWatchItem;
                    if (searchItem == null || string.IsNullOrEmpty(searchItem.Exchange) || string.IsNullOrEmpty(searchItem.EDToken))
                        return;
                    // ChartOn is cast straight to SS_ChartScrip, so the caller must store that
                    // enum type under this key; any other boxed type throws and lands in the
                    // catch, which only logs.
                    switch ((SS_ChartScrip)e[SS_Params.ChartOn])
                    {
                        case SS_ChartScrip.Scrip:
                            // The fourth OpenGraph argument is true only when no graph is open yet
                            // for this session, so a scrip chart reuses an existing graph if one
                            // exists and otherwise opens a new one.
                            if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count > 0)
                            {
                                Terminal.TradeTigerTerminal.OpenGraph(Utility.SessionId, searchItem.ScripCode, searchItem.EDToken, false, false, false, false, Constants.TTModules.SmartSearch.ToString());
                            }
                            else
                            {
                                Terminal.TradeTigerTerminal.OpenGraph(Utility.SessionId, searchItem.ScripCode, searchItem.EDToken, true, false, false, false, Constants.TTModules.SmartSearch.ToString());
                            }
                            break;
                        // The All case always passes true, regardless of how many graphs are
                        // already open.
                        case SS_ChartScrip.All:
                            Terminal.TradeTigerTerminal.OpenGraph(Utility.SessionId, searchItem.ScripCode, searchItem.EDToken, true, false, false, false, Constants.TTModules.SmartSearch.ToString());
                            break;
                        default:
                            break;
                    }

                    // Graph linking by scrip takes priority over linking by exchange; at most one
                    // of the two is sent, and only after the chart was opened above.
                    if (Constants.isEnabledGraphLinkByScrip)
                    {
                        Globals.InvokeOnAddSelectExchange(this, searchItem.ScripCode, searchItem.EDToken);//GraphLink By All Scrips
                    }
                    else if (Constants.isEnabledGraphLinkByExchange)
                    {
                        Globals.SendManualShortCutKeys(Globals.SetSendManualShortCutKeys(searchItem.ScripCode, searchItem.EDToken, false));//graphlink By all Exchanges
                    }
                }
                else if (e.ContainsKey(SS_Params.CompleteSearchString) && !e.ContainsKey(SS_Params.SMSearchGlobalScrip) && !e.ContainsKey(SS_Params.SMSearchDefaultGlobal) && !e.ContainsKey(SS_Params.SMSearchDefaultGlobalExpiryUnderLying))
                {
                    if (e.ContainsKey(SS_Params.ChartOn))
                    {
                        switch ((SS_ChartScrip)e[SS_Params.ChartOn])
                        {
                            // With graphs already open the user gets the starter message; with
                            // none open, the data downloader message. The All case always shows
                            // the downloader message.
                            case SS_ChartScrip.Scrip:
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count > 0)
                                {
                                    this.CustomMessageBoxShow(Constants.TT_starterMsg);
                                }
                                else
                                {
                                    this.CustomMessageBoxShow(Constants.DataDownloaderMsg);
                                }
                                break;
                            case SS_ChartScrip.All:
                                this.CustomMessageBoxShow(Constants.DataDownloaderMsg);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        this.CustomMessageBoxShow(Constants.TT_starterMsg);
                    }
                }
                else if (e.ContainsKey(SS_Params.ChartOn) && !e.ContainsKey(SS_Params.SMSearchResult))
                {
                    if ((SS_ChartScrip)e[SS_Params.ChartOn] == SS_ChartScrip.Scrip)
                    {
                        if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count > 0)
                        {
                            // This indexer throws if no graph is stored under RecentlyOpenedGraph
                            // even though the collection is not empty; that exception is caught
                            // and logged below.
                            TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph].ShowMessage(Constants.TT_starterMsg, null);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Opens a chart for an item picked in smart search, using the same reuse rule and graph
        /// link order as GraphFromSmartSearch. A null item does nothing, but an empty Exchange or
        /// EDToken is not checked here.
        /// </summary>
        public void invokeGraphFromSS(MarketWatchItem mwItem)
        {
            if (mwItem != null)
            {
                // The fourth OpenGraph argument is true only when no graph is open yet for this
                // session.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Count > 0)
                {
                    TradeTigerTerminal.OpenGraph(Utility.SessionId, mwItem.ScripCode, mwItem.EDToken, false, false, false, false, Constants.TTModules.SmartSearch.ToString());
                }
                else
                {
                    TradeTigerTerminal.OpenGraph(Utility.SessionId, mwItem.ScripCode, mwItem.EDToken, true, false, false, false, Constants.TTModules.SmartSearch.ToString());
                }
                if (Constants.isEnabledGraphLinkByScrip)
                {
                    Globals.InvokeOnAddSelectExchange(this, mwItem.ScripCode, mwItem.EDToken);//GraphLink By All Scrips
                }
                else if (Constants.isEnabledGraphLinkByExchange)
                {
                    Globals.SendManualShortCutKeys(Globals.SetSendManualShortCutKeys(mwItem.ScripCode, mwItem.EDToken, false));//graphlink By all Exchanges
                }
            }
        }
        /// <summary>
        /// lock the terminal and also unlock the terminal
        /// </summary>
        private void Lockterminal()
        {
            try
            {
                // Nothing happens without valid licence data for the session, so no lock is
                // applied and no windows are closed.
                if (!Func_Layout.GetLicenceKeyDatas(Utility.SessionId)) { return; }
                // A null label is treated as the unlocked state, so the first call always takes
                // the lock path.
                if (akk.Label == null)
                {
                    akk.Label = TradeTigerTerminal.GetTTDynamicMessages("TTResource", "LockTerminal");
                }
                // The ribbon label is the state flag. It reads LockTerminal while unlocked and
                // UnLockTerminal while locked, so the text check decides which way this call goes.
                if (akk.Label.Contains(TradeTigerTerminal.GetTTDynamicMessages("TTResource", "LockTerminal")))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBoxShow(Messages.LockTerminalMsg, Constants.GetMsgTitle(), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Question, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                    if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                    {
                        // Both flags are set before the label changes, so code that reads them
                        // sees the terminal as locked once the label shows UnLockTerminal.
                        Constants.IsTerminalLocked = true;
                        Constants.IsManualLock = true;
                        akk.Label = TradeTigerTerminal.GetTTDynamicMessages("TTResource", "UnLockTerminal");
                        akk.ToolTip = this.FindResource("LockTerminal");
                        IsUnlockSucces = false;
                        Globals.LogInMessagePrompration(MessageInfo.Locked + TradeTigerTerminal.GetTTDynamicMessages("TTResource", "LockSuccessfully"), Globals.GetCurrentDateTime());
                        TradeTigerTerminal.OnTraderPopUpEventHandlerInvoked(Utility.SessionId, TradeTigerTerminal.GetTTDynamicMessages("TTResource", "LockSuccessfully"));
                    }
                }
                else if (akk.Label.Contains(TradeTigerTerminal.GetTTDynamicMessages("TTResource", "UnLockTerminal")))
                {
                    TradeTigerTerminal.OnTraderPopUpEventHandlerInvoked(Utility.SessionId, TradeTigerTerminal.GetTTDynamicMessages("TTResource", "UnLockTerminal"));
                    IsUnlockSucces = false;
                }
                // These windows are closed and the ribbon disabled on every call that passes the
                // licence check, even if the user did not confirm the lock.
                CloseMarketWatchwindow(ToolMFBrowserWindow);
                CloseMarketWatchwindow(ToolFundTransferWindow);
                CloseMarketWatchwindow(toolBrowWin);
                DisableRibbon();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Returns the existing tool window for toolWndKey, with its content replaced, or a new one
        /// docked into the content area. Returns null if an exception is caught.
        /// </summary>
        public ToolWindow CreateStgyMarketWatchToolWindow(Pelralix.TradeTiger.StrategyMarketWatch.StrategyMarketWatchControl stgymarketWatchControl, string toolWndKey)
        {
            try
            {
                // When no control is passed, the fresh control gets no event handlers.
                // InstantiateStrategyMarketWatch wires a different instance stored in
                // stgymktWatchControl.
                if (stgymarketWatchControl == null)
                {
                    stgymarketWatchControl = new StrategyMarketWatchControl();
                    InstantiateStrategyMarketWatch();
                }
                ToolWindow toolWndStgyMarketWatch;
                // Handlers are attached only when a window is created, so reusing a key never
                // subscribes twice.
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolWndStgyMarketWatch = new ToolWindow();
                    toolWndStgyMarketWatch.Content = stgymarketWatchControl;
                    toolWndStgyMarketWatch.Key = toolWndKey;
                    toolWndStgyMarketWatch.ToolTip = toolWndKey;
                    // A minimum height of zero lets the docked panel shrink fully without the
                    // docking layout forcing a size.
                    toolWndStgyMarketWatch.MinimumHeight = 0;
                    toolWndStgyMarketWatch.Title = toolWndKey;
                    toolWndStgyMarketWatch.Caption = toolWndKey;
                    toolWndStgyMarketWatch.MouseMove += ToolWndStgyMarketWatch_MouseMove;
                    toolWndStgyMarketWatch.KeyDown += ToolWndStgyMarketWatch_KeyDown;
                    toolWndStgyMarketWatch.GotFocus += ToolWndStgyMarketWatch_GotFocus;
                    // Add the tool window to the DockSite
                    dockSiteMain.ToolWindows.Add(toolWndStgyMarketWatch);

                    // Dock the tool window into the MDI container
                    toolWndStgyMarketWatch.Dock(tabbedMdiContainer, Direction.Content);

                    // Set this as the selected tool tab item
                    toolWndStgyMarketWatch.Activate();

                }
                else
                {
                    // On reuse only Content changes; title, caption and tooltip keep their earlier
                    // values.
                    toolWndStgyMarketWatch = dockSiteMain.ToolWindows[toolWndKey];
                    toolWndStgyMarketWatch.Content = stgymarketWatchControl;
                }
                return toolWndStgyMarketWatch;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        /// <summary>
        /// Tracks the last focused strategy watch and enables Delete only when its grid shows at
        /// least one row.
        /// </summary>
        private void ToolWndStgyMarketWatch_GotFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                ToolWindow wnd = sender as ToolWindow;
                if (wnd == null)
                    return;
                var MWItem = wnd.Content as StrategyMarketWatchControl;
                if (MWItem == null)
                    return;
                Constants.LastFocusedStgyMarketWatch = MWItem.ToolWindowKey;
                if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection.ContainsKey(Constants.LastFocusedStgyMarketWatch))
                {
                    // The returned scrip list is not used here; enabling depends only on
                    // VisibleRowCount.
                    List<MarketWatchItem> scripListInPanel = MWItem.GetScripsFromGridControl();
                    if (MWItem.gridControl.VisibleRowCount == 0)
                    {
                        IsDeleteActiveControlSetEnable(false);
                    }
                    else
                    {
                        IsDeleteActiveControlSetEnable(true);
                    }
                }
                wnd.Activate();
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Escape returns focus to the active document window. Other keys are passed to the main
        /// accelerator handler, but only when a TextBox has keyboard focus inside a document
        /// window.
        /// </summary>
        private void ToolWndStgyMarketWatch_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Escape:
                        // Unlike the default branch, this line does not check ActiveWindow for
                        // null; a null throws and is caught and logged.
                        if (dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                        {
                            bool result = ControlSetFocus(dockSiteMain.ActiveWindow);
                        }
                        break;
                    default:
                        if (dockSiteMain.ActiveWindow != null)
                        {
                            if (dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                            {
                                if (Keyboard.FocusedElement != null)
                                {
                                    if (((Keyboard.FocusedElement).GetType() == typeof(System.Windows.Controls.TextBox)))
                                    {
                                        MainWindow_AcceleratorkeyDown(this, e);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Moving over the panel calls ToolWndAutoHide with zero.
        /// </summary>
        private void ToolWndStgyMarketWatch_MouseMove(object sender, MouseEventArgs e)
        {
            ToolWndAutoHide(0);
        }
        /// <summary>
        /// Creates a new control in stgymktWatchControl and wires its handlers. Each call replaces
        /// the previous instance, and the old one keeps its subscriptions.
        /// </summary>
        internal void InstantiateStrategyMarketWatch()
        {
            stgymktWatchControl = new StrategyMarketWatchControl();
            try
            {
                stgymktWatchControl.OnMultipleScripRemoved += stgymktWatchControl_OnMultipleScripRemoved;
                stgymktWatchControl.OnAddInMarketWatch += stgymktWatchControl_OnAddInMarketWatch;
                stgymktWatchControl.OnScripListSaved += stgymktWatchControl_OnScripListSaved;
                stgymktWatchControl.OnAddCombinatioons += stgymktWatchControl_OnAddCombinatioons;
                stgymktWatchControl.OnSaveScripListShortCut += stgymktWatchControl_OnSaveScripListShortCut;
                stgymktWatchControl.OnLoadScripShortCut += stgymktWatchControl_OnLoadScripShortCut;
                stgymktWatchControl.OnStgySettingShortcut += stgymktWatchControl_OnStgySettingShortcuthancler;
                stgymktWatchControl.OnStgyMonitorShortcut += stgymktWatchControl_OnStgyMonitorShortcut;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Creates a strategy watch with its handlers, registers it under key and docks it.
        /// Dictionary.Add throws on a duplicate key, so that call returns null and leaves no
        /// window.
        /// </summary>
        public StrategyMarketWatchControl CreateBlankStgyMktWatchWindow(string key, string caption, bool isColumnVisibilitySet, bool IsLayout)
        {
            try
            {
                StrategyMarketWatchControl stgymarketWatchControlObj = new StrategyMarketWatchControl();
                stgymarketWatchControlObj.OnMultipleScripRemoved += stgymktWatchControl_OnMultipleScripRemoved;
                stgymarketWatchControlObj.OnAddInMarketWatch += stgymktWatchControl_OnAddInMarketWatch;
                stgymarketWatchControlObj.OnScripListSaved += stgymktWatchControl_OnScripListSaved;
                stgymarketWatchControlObj.OnAddCombinatioons += stgymktWatchControl_OnAddCombinatioons;
                stgymarketWatchControlObj.OnSaveScripListShortCut += stgymktWatchControl_OnSaveScripListShortCut;
                stgymarketWatchControlObj.OnLoadScripShortCut += stgymktWatchControl_OnLoadScripShortCut;
                stgymarketWatchControlObj.OnStgySettingShortcut += stgymktWatchControl_OnStgySettingShortcuthancler;
                stgymarketWatchControlObj.OnStgyMonitorShortcut += stgymktWatchControl_OnStgyMonitorShortcut;

                stgymarketWatchControlObj.ToolWindowKey = key;
                stgymarketWatchControlObj.Caption = caption;
                stgymarketWatchControlObj.grdView.ContextMenu = stgycontextMenu.cmStgyMarketWatch;
                // The new panel is marked as last focused before it is registered and docked.
                Constants.LastFocusedStgyMarketWatch = key;
                TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection.Add(key, stgymarketWatchControlObj);
                // If the window call returns null, setting Title throws and is caught, but the
                // control is already in the dictionary.
                ToolWindow tlWndMktWatch = CreateStgyMarketWatchToolWindow(stgymarketWatchControlObj, key);
                tlWndMktWatch.Title = caption;
                tlWndMktWatch.Caption = caption;

                return stgymarketWatchControlObj;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
            return null;
        }
        /// <summary>
        /// Builds the key from the current StgyMarketWatchIndex, then increments it, so each call
        /// gets a new key. For example, index 3 gives StrategyWatch_3 and leaves 4.
        /// </summary>
        public StrategyMarketWatchControl CreateBlankStgyMktWatchWindow(string caption, bool isColumnVisibilitySet)
        {
            try
            {
                string title = "StrategyWatch_" + (StgyMarketWatchIndex.ToString());
                Constants.LastFocusedStgyMarketWatch = title;
                StgyMarketWatchIndex++;
                return CreateBlankStgyMktWatchWindow(title, caption, isColumnVisibilitySet, false);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
            return null;
        }
        public void CreateBlankStgyMarketWatchWindow()
        {
            try
            {
                string title = null;

                // This title is passed as the caption; the key is built again from the same index,
                // so caption and key match, for example StrategyWatch_0 for both.
                title = "StrategyWatch_" + (StgyMarketWatchIndex.ToString());

                StrategyMarketWatchControl stgyWatchControl = CreateBlankStgyMktWatchWindow(title, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        /// <summary>
        /// Same reuse rules as CreateStgyMarketWatchToolWindow: handlers are attached only on
        /// creation, and on reuse only Content is replaced.
        /// </summary>
        public ToolWindow CreatePortFolioWatchToolWindow(Pelralix.TradeTiger.PortFolioGreeksWatch.PortFolioGreeksWatchControl Portfwatchcontrol, string toolWndKey)
        {
            try
            {
                if (Portfwatchcontrol == null)
                {
                    Portfwatchcontrol = new PortFolioGreeksWatchControl();
                    InstantiatePortFolioGreekWatch();
                }
                ToolWindow toolWndPortfolioWatch;
                if (!dockSiteMain.ToolWindows.Contains(toolWndKey))
                {
                    toolWndPortfolioWatch = new ToolWindow();
                    toolWndPortfolioWatch.Content = Portfwatchcontrol;
                    toolWndPortfolioWatch.Key = toolWndKey;
                    toolWndPortfolioWatch.ToolTip = toolWndKey;
                    toolWndPortfolioWatch.MinimumHeight = 0;
                    toolWndPortfolioWatch.Title = toolWndKey;
                    toolWndPortfolioWatch.Caption = toolWndKey;
                    toolWndPortfolioWatch.MouseMove += ToolWndPortfoliowatch_MouseMove;
                    toolWndPortfolioWatch.KeyDown += ToolWndPortfoliowatch_KeyDown;
                    toolWndPortfolioWatch.GotFocus += ToolWndPortfoliowatch_GotFocus;
                    // Add the tool window to the DockSite
                    dockSiteMain.ToolWindows.Add(toolWndPortfolioWatch);

                    // Dock the tool window into the MDI container
                    toolWndPortfolioWatch.Dock(tabbedMdiContainer, Direction.Content);

                    // Set this as the selected tool tab item
                    toolWndPortfolioWatch.Activate();

                }
                else
                {
                    toolWndPortfolioWatch = dockSiteMain.ToolWindows[toolWndKey];
                    toolWndPortfolioWatch.Content = Portfwatchcontrol;
                }
                return toolWndPortfolioWatch;
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
                return null;
            }
        }
        private void ToolWndPortfoliowatch_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (e.Key)
                {
                    case Key.Escape:
                        if (dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                        {
                            bool result = ControlSetFocus(dockSiteMain.ActiveWindow);
                        }
                        break;
                    default:
                        if (dockSiteMain.ActiveWindow != null)
                        {
                            if (dockSiteMain.ActiveWindow.State == DockingWindowState.Document)
                            {
                                if (Keyboard.FocusedElement != null)
                                {
                                    if (((Keyboard.FocusedElement).GetType() == typeof(System.Windows.Controls.TextBox)))
                                    {
                                        MainWindow_AcceleratorkeyDown(this, e);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        private void ToolWndPortfoliowatch_MouseMove(object sender, MouseEventArgs e)
        {
            ToolWndAutoHide(0);
        }
        /// <summary>
        /// Each call replaces portfwatchControl with a newly wired control; the old one keeps its
        /// subscriptions.
        /// </summary>
        internal void InstantiatePortFolioGreekWatch()
        {
            portfwatchControl = new PortFolioGreeksWatchControl();
            portfwatchControl.OnSingleScripAdded += portfwatchControl_OnSingleScripAdded;
            portfwatchControl.OnMultipleScripRemoved += portfwatchControl_OnMultipleScripRemoved;
            portfwatchControl.OnSingleScripRemoved += portfwatchControl_OnSingleScripRemoved;
            portfwatchControl.OnAddInPortfolioWatch += portfwatchControl_OnAddInPortfolioWatch;
            portfwatchControl.OnLoadAddscrip += loadscripfun;
            portfwatchControl.OnSendOrder += PortfolioWatchControl_OnSendOrder;
            portfwatchControl.OnSendBulkOrder += PortfolioWatchControl_OnSendBulkOrder;
            portfwatchControl.OnMyMultipleScripAdded += PortfolioWatchControl_OnMultipleScripAdded;
            portfwatchControl.OnLoadPortfolioScrips += PortfolioWatchControl_OnLoadPortfolioScrips;

        }
        private void PortfolioWatchControl_OnSendOrder(Pelralix.TradeTiger.OrderServices.IOrder e)
        {
            try
            {
                TradeTigerTerminal.SendOrderToServer(Utility.SessionId, e, null, OrderInvoke.GridOrder, 0);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
        public void CreateBlankPortFolioGreekWatchWindow()
        {
            try
            {
                string title = null;
                // PortfwatchIndex is read but not incremented here, so repeated calls build the
                // same title unless Create_PortFolioWatchToolWindow advances it.
                title = "PortfolioWatch_" + (PortfwatchIndex.ToString());

                var toolWnd = Create_PortFolioWatchToolWindow(title, true);
            }
            catch (Exception ex)
            {
                Logger.Logger.Instance.Error(ExceptionUtility.FormatException(ex), MethodBase.GetCurrentMethod().Name);
            }
        }
    }
}
