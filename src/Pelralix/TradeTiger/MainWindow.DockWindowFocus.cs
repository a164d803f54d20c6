/*
 * Reacts to focus and activation in the main window's dock manager by recording which window was
 * focused last, adjusting context-menu items and auto-refresh controls, and choosing the ribbon
 * tab that fits the window. For a ToolWindow, activation first refreshes the Order form title,
 * then derives a kind key from the title text before its first underscore and switches on that
 * key. Most of the state is shared through static fields on Constants, such as
 * LastFocusedMarketWatch and LastFocusedToolWindow, along with the window's contextMenu and
 * ribbonMain. FocusMFMarketWatch is a helper that the switch calls for the MF market watch kind.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls.Primitives;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.Chart;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.Research;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Any focus change inside the dock manager refreshes the order book through
        /// DisplayOrderBook, but only for AdvisoryUser and AdvisoryUser_Client user types; for
        /// every other user type this handler does nothing.
        /// </summary>
        private void dockManager_GotFocus(object sender, RoutedEventArgs e)
        {
            if (UserInfo.UserType == Constants.UserType.AdvisoryUser || UserInfo.UserType == Constants.UserType.AdvisoryUser_Client)
            {
                DisplayOrderBook();
            }
        }
        /// <summary>
        /// When ToolWindow is activated and get focus.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dockManager_WindowActivated(object sender, DockingWindowEventArgs e)
        {
            try
            {
                // While the layout is closing, activation is ignored entirely, including the
                // last-focused floating and document bookkeeping at the end of the method.
                if (isLayoutClosing)
                    return;
                // The cast uses as, so tw is null for any activated docking window that is not a
                // ToolWindow; AddLearnIconInHeader is called with tw whatever its value, before
                // any null check.
                ToolWindow tw = e.Window as ToolWindow;
                ButtonBase buttonLearn = AddLearnIconInHeader(tw);
                // The inner try keeps a failure while retitling the Order form from stopping the
                // rest of the activation handling; the failure is only logged.
                try
                {
                    if (tw != null)
                    {
                        if (tw.Title == "Order")
                        {
                            OrderControlNew orderControl = tw.Content as OrderControlNew;
                            if (orderControl != null)
                            {
                                // The title is refreshed only when at least one exchange is
                                // listed; the segment text comes from the form's segment combo
                                // when it exists, otherwise from the first exchange's ToString, so
                                // a form without a combo is titled after exchange index 0.
                                if (Constants.lstExchange.Count > 0)
                                {
                                    string segmentComboText = "";
                                    if (orderControl.cmbSegment != null)
                                    {
                                        segmentComboText = orderControl.cmbSegment.Text;
                                    }
                                    else
                                    {
                                        segmentComboText = Constants.lstExchange[0].ToString();
                                    }
                                    UpdateOrderTitle(tw, segmentComboText);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog("Error while Updating Order Form title - " + ex);
                }

                Thread.Sleep(0);//To give up its time slice to other waiting threads
                // For a non-ToolWindow activation the method returns here, so neither
                // LastFocusedFloatingToolwindow nor LastFocusedDocumentWindow is updated for it.
                if (tw == null)
                    return;
                // Repeats the advisory order book refresh from dockManager_GotFocus, so activating
                // a tool window also refreshes it even without a separate focus event.
                if (UserInfo.UserType == Constants.UserType.AdvisoryUser || UserInfo.UserType == Constants.UserType.AdvisoryUser_Client)
                {
                    DisplayOrderBook();
                }
                if (tw.Title != null)
                {
                    string title = string.Empty;
                    // The kind key is the text before the first underscore, so a title such as
                    // "Name_2" gives "Name"; because the test is > 0, a title with no underscore
                    // or one starting with an underscore is used whole.
                    if (tw.Title.IndexOf("_") > 0)
                    {
                        title = tw.Title.Substring(0, tw.Title.IndexOf("_"));
                    }
                    else
                    {
                        title = tw.Title;
                    }
                    // ActivateChart receives the stripped key, not the full title with its suffix.
                    ActivateChart(title);
                    // RestoreAutoHideWindows runs only when hm is non-null and its Count is
                    // positive.
                    if (hm != null)
                    {
                        if (hm.Count > 0)
                        {
                            RestoreAutoHideWindows();
                        }
                    }
                    // This runs before the switch below and before LastFocusedToolWindow is set at
                    // the end of this block, so this method's own last-focused updates for the
                    // current window have not happened yet when it is called.
                    SetToolWindowFocusToLastFocusedDocument("FocusFromDockWindow");
                    try
                    {
                        String title1 = tw.Title;
                        // revealChart runs only when the full title contains the string returned
                        // by CommonControlUtility.LogoColorChange(), IsCompanyDetailsViewOpen is
                        // set, and one of the three last-focused fields equals that same string;
                        // this method updates those fields only after this check.
                        if (title1.Contains(CommonControlUtility.LogoColorChange()) && Constants.IsCompanyDetailsViewOpen)
                        {
                            if ((Constants.LastFocusedDocumentWindow == CommonControlUtility.LogoColorChange()) || (Constants.LastFocusedFloatingToolwindow == CommonControlUtility.LogoColorChange()) || (Constants.LastFocusedToolWindow == CommonControlUtility.LogoColorChange()))
                            {
                                ShareHolderPattern.GetInstance().revealChart();
                            }
                        }
                    }
                    catch (Exception ee)
                    {
                        Logger.Logger.WriteLog("Error while calling Focus from Dock Window " + ee);
                    }
                    if (title != null)
                    {
                        // The switch uses the stripped key, while most cases store the full
                        // tw.Title, so each instance of a window kind, for example one with a
                        // numeric suffix, is remembered separately.
                        switch (title)
                        {
                            // For normal and recent-view market watches, the context menu offers
                            // only the add-to-GMW item. Auto-refresh follows whether the watch has
                            // any items, and a title missing from DicMarketWatchCollection leaves
                            // the auto-refresh controls as they were. The two flags are reset to
                            // undo what ScripSearch sets for MCX, and the ribbon tab is not
                            // changed while a floating window is closing.
                            case Constants.MarketWatch:
                            case Constants.RecentViewGMW:
                                {
                                    try
                                    {
                                        Constants.LastFocusedMarketWatch = tw.Title;
                                        contextMenu.mnuItemAddToGMW.Visibility = Visibility.Visible;
                                        contextMenu.mnuItemAddToMW.Visibility = Visibility.Collapsed;
                                        contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(tw.Title))
                                        {
                                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tw.Title].marketWatchItems.Count > 0)
                                            {
                                                ToggleAutoRefreshMWControls(true);
                                            }
                                            else
                                            {
                                                ToggleAutoRefreshMWControls(false);
                                            }
                                        }
                                        IsAdvanceAddScrip = false;
                                        Constants.IsFocusNormalMarketWatch = true;
                                        if (IsFloatingWindowClosing == false)
                                        {
                                            if (tabMarketWatch.Visibility == Visibility.Visible)
                                            {
                                                ribbonMain.SelectedTab = tabMarketWatch;
                                            }
                                        }
                                    }
                                    catch (Exception ex)
                                    {
                                        Logger.Logger.WriteLog("Error in Focus Marketwatch - " + ex);
                                    }
                                }
                                break;
                            case Constants.MFMarketWatch:
                                FocusMFMarketWatch(tw);
                                break;
                            // The header is converted with ToString, so a null Header throws; the
                            // outer catch then logs it and skips the last-focused bookkeeping
                            // below.
                            case Constants.MarketDepth:
                                Constants.RecentlyOpenedMarketDepth = tw.Header.ToString();
                                Constants.RecentlyFocusedMarketDepth = tw.Title;
                                break;
                            case Constants.ScripSearch:
                                // Scrip search changes the add-scrip mode only for the MCX product
                                // type. For other products it leaves IsAdvanceAddScrip and
                                // IsFocusNormalMarketWatch as they were.
                                if (Constants.TTProductType == Constants.ProductType.MCX)
                                {
                                    Constants.IsFocusNormalMarketWatch = false;
                                    IsAdvanceAddScrip = true;
                                }
                                break;
                            case Constants.NewsandEvents:
                                // News and Events is tracked as a graph: if DicGraphCollection
                                // holds the full title, that entry becomes LastFocusChart;
                                // otherwise LastFocusChart keeps its earlier value.
                                Constants.RecentlyOpenedGraph = tw.Title;
                                try
                                {
                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.ContainsKey(Constants.RecentlyOpenedGraph))
                                    {
                                        TradeTigerClient.Reference.LastFocusChart = TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection[Constants.RecentlyOpenedGraph];
                                    }
                                }
                                catch (Exception ex)
                                {
                                    Logger.Logger.WriteLog("Error in NEws and Events - " + ex);
                                }
                                break;
                            case Constants.Ticker:
                                Constants.FocusedDOCFView = tw.Title;
                                break;
                            case Constants.AdvancedMarketSummary:
                            case Constants.StockWorld:
                                // The Reports tab is chosen for these kinds only when the network
                                // is available and the tab is visible.
                                if (Constants.IsNetworkAvailable && tabReports.Visibility == Visibility.Visible)
                                {
                                    ribbonMain.SelectedTab = tabReports;
                                }
                                break;
                            case Constants.AdminReport:
                                // The admin report window is opened only if none exists and the
                                // user id equals Constants.User.AdvisoryUser; the Reports tab is
                                // then selected whatever its visibility and whether or not a
                                // floating window is closing.
                                if (TradeTigerClient.Reference.AdminReportWindow == null)
                                {
                                    if (UserInfo.UserId == Constants.User.AdvisoryUser)
                                    {
                                        ShowAdminReportWindow();
                                    }
                                }
                                ribbonMain.SelectedTab = tabReports;
                                break;
                            case Constants.IndicesMW:
                            case Constants.EDISMW:
                                // Indices and EDIS watches disable the Add Scrip button; no other
                                // case in this handler enables it again.
                                btnAddScrip.IsEnabled = false;
                                break;
                            case Constants.MiscellaneousReport:
                                // A docked miscellaneous report is passed to SetWindowState with
                                // false only when DynamicRep is on, the user id is
                                // Constants.User.User, and IsLaunchMiscellanousInNewWindow is
                                // true; a null or false value leaves the window docked.
                                if ((Global.UserSettings.Instance.DynamicRep) && (UserInfo.UserId == Constants.User.User) && tw.State == DockingWindowState.Docked)
                                {
                                    Boolean? result = IsLaunchMiscellanousInNewWindow;
                                    bool resultvalue = true;
                                    if ((result == resultvalue) && (result != null))
                                    {
                                        SetWindowState(tw, false);
                                    }
                                }
                                break;
                            // A web browser window changes nothing here, but its key is still
                            // stored in LastFocusedToolWindow after the switch.
                            case Constants.WebBrowser:
                                break;
                            case Constants.OptionChain:
                                // An option chain is recorded both as the last option chain and as
                                // the last market watch, so market-watch actions act on it. Its
                                // auto-refresh follows its item count as for normal watches.
                                // Add-to-MW and Rename are hidden, while add-to-GMW keeps whatever
                                // visibility it already had, and the ribbon tab is not changed.
                                Constants.LastFocusedOptionChainControl = tw.Title;
                                Constants.LastFocusedMarketWatch = tw.Title;
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(tw.Title))
                                {
                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tw.Title].marketWatchItems.Count > 0)
                                    {
                                        ToggleAutoRefreshMWControls(true);
                                    }
                                    else
                                    {
                                        ToggleAutoRefreshMWControls(false);
                                    }
                                }
                                contextMenu.mnuItemAddToMW.Visibility = Visibility.Collapsed;
                                contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                break;
                            case Constants.TodayOption:
                                // Today's option window is handled like an option chain, except
                                // that LastFocusedOptionChainControl is left unchanged.
                                Constants.LastFocusedMarketWatch = tw.Title;
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(tw.Title))
                                {
                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tw.Title].marketWatchItems.Count > 0)
                                    {
                                        ToggleAutoRefreshMWControls(true);
                                    }
                                    else
                                    {
                                        ToggleAutoRefreshMWControls(false);
                                    }
                                }
                                contextMenu.mnuItemAddToMW.Visibility = Visibility.Collapsed;
                                contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                break;
                            case Constants.StrategyWatch:
                                // Strategy watches use their own collection and item list and
                                // toggle the strategy-specific auto-refresh controls, so a missing
                                // title leaves those controls unchanged.
                                Constants.LastFocusedStgyMarketWatch = tw.Title;
                                if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection.ContainsKey(tw.Title))
                                {
                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicStgyMarketWatchCollection[tw.Title].StrategyWatchItems.Count > 0)
                                    {
                                        ToggleAutoRefreshStgymwControls(true);
                                    }
                                    else
                                    {
                                        ToggleAutoRefreshStgymwControls(false);
                                    }
                                }
                                Constants.IsFocusNormalMarketWatch = true;
                                if (IsFloatingWindowClosing == false)
                                {
                                    if (tabStrategy.Visibility == Visibility.Visible)
                                    {
                                        ribbonMain.SelectedTab = tabStrategy;
                                    }
                                }
                                break;
                            case Constants.StrategyMarketWatch:
                                // Unlike StrategyWatch and PortColumnEdit, this case selects the
                                // Strategy tab without checking whether the tab is visible.
                                if (IsFloatingWindowClosing == false)
                                {
                                    ribbonMain.SelectedTab = tabStrategy;
                                }
                                break;
                            case Constants.PortColumnEdit:
                                if (IsFloatingWindowClosing == false)
                                {
                                    if (tabStrategy.Visibility == Visibility.Visible)
                                    {
                                        ribbonMain.SelectedTab = tabStrategy;
                                    }
                                }
                                break;
                            case Constants.PortfGreeksWatch:
                                // The title is recorded before the tab check, so it is stored even
                                // when the Advance Option Chain tab is hidden or a floating window
                                // is closing.
                                Constants.LastFocusedPortfGreeksWatch = tw.Title;
                                if (IsFloatingWindowClosing == false)
                                {
                                    if (tabAdvanceOptionChain.Visibility == Visibility.Visible)
                                    {
                                        ribbonMain.SelectedTab = tabAdvanceOptionChain;
                                    }
                                }
                                break;
                            case Constants.AdvanceOptionChain:
                                // Advance option chains share the Advance Option Chain ribbon tab
                                // with portfolio greeks watches but keep their own last-focused
                                // field.
                                Constants.LastFocusedAdvanceOptionChain = tw.Title;
                                if (IsFloatingWindowClosing == false)
                                {
                                    if (tabAdvanceOptionChain.Visibility == Visibility.Visible)
                                    {
                                        ribbonMain.SelectedTab = tabAdvanceOptionChain;
                                    }
                                }
                                break;
                            case Constants.SheruAmibroker:
                                // The AmiBroker bridge window is recorded and brings up its own
                                // ribbon tab when that tab is visible.
                                Constants.LastFocuseBridgeWithAmiBroker = tw.Title;
                                if (IsFloatingWindowClosing == false)
                                {
                                    if (tabAmiBroker.Visibility == Visibility.Visible)
                                    {
                                        ribbonMain.SelectedTab = tabAmiBroker;
                                    }
                                }
                                break;
                            case Constants.TopGainerGMW:
                                // For a top-gainer GMW with items, add-to-MW is shown, Rename only
                                // when the watch isLoaded, add-to-GMW is hidden, and auto-refresh
                                // is on. An empty one gets the opposite menu items and
                                // auto-refresh off. A title absent from the collection leaves the
                                // menu untouched, and the Market Watch tab is selected without a
                                // visibility check.
                                try
                                {
                                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.ContainsKey(tw.Title))
                                    {
                                        if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tw.Title].marketWatchItems.Count > 0)
                                        {
                                            contextMenu.mnuItemAddToMW.Visibility = Visibility.Visible;
                                            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[tw.Title].isLoaded)
                                            {
                                                contextMenu.mnuItemRenameGMW.Visibility = Visibility.Visible;
                                            }
                                            else
                                            {
                                                contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                            }
                                            contextMenu.mnuItemAddToGMW.Visibility = Visibility.Collapsed;
                                            ToggleAutoRefreshMWControls(true);
                                        }
                                        else
                                        {
                                            contextMenu.mnuItemAddToGMW.Visibility = Visibility.Visible;
                                            contextMenu.mnuItemAddToMW.Visibility = Visibility.Collapsed;
                                            contextMenu.mnuItemRenameGMW.Visibility = Visibility.Collapsed;
                                            ToggleAutoRefreshMWControls(false);
                                        }
                                    }
                                    Constants.LastFocusedMarketWatch = tw.Title;
                                    if (IsFloatingWindowClosing == false)
                                    {
                                        ribbonMain.SelectedTab = tabMarketWatch;
                                    }
                                    Constants.IsFocusNormalMarketWatch = true;
                                }
                                catch (Exception ex)
                                {
                                    Logger.Logger.WriteLog("Error in Top Gainer - " + ex);
                                }
                                break;
                            case Constants.HistoryReport:
                            case Constants.PendingOrderReport:
                            case Constants.PositionStatusReport:
                            case Constants.TradeBook:
                            case Constants.NetPositionStatus:
                            case Constants.ProfitLossSharing:
                                // These order and position report kinds all select the Reports
                                // tab, but only while it is visible; floating-window closing is
                                // not checked.
                                if (tabReports.Visibility == Visibility.Visible)
                                {
                                    ribbonMain.SelectedTab = tabReports;
                                }
                                break;
                            case Constants.MFOrderReport:
                                // The Mutual Fund tab is selected unconditionally for the MF order
                                // report.
                                ribbonMain.SelectedTab = tabMutualFund;
                                break;
                            default:
                                // Keys that match no case land here; the Additional tab is chosen
                                // only when the key contains Constants.self or Constants.peer
                                // followed by an underscore and that tab is visible.
                                if (title.Contains(Constants.self + "_") || title.Contains(Constants.peer + "_"))
                                {
                                    if (tabAdditional.Visibility == Visibility.Visible)
                                    {
                                        ribbonMain.SelectedTab = tabAdditional;
                                    }
                                }
                                break;
                        }
                    }
                    // LastFocusedToolWindow receives the stripped key, not the full title, so
                    // comparisons against it see only the text before the first underscore.
                    Constants.LastFocusedToolWindow = title;
                }

                // Here e.Window is the same window as tw, and its full title is stored by state. A
                // floating window updates LastFocusedFloatingToolwindow, a document window updates
                // LastFocusedDocumentWindow, and windows in any other state leave both fields
                // unchanged.
                if (e.Window.State == DockingWindowState.Floating)
                {
                    Constants.LastFocusedFloatingToolwindow = e.Window.Title;
                }
                else if (e.Window.State == DockingWindowState.Document)
                {
                    Constants.LastFocusedDocumentWindow = e.Window.Title;

                }
            }
            catch (Exception ex)
            {
                // Any exception not caught by an inner handler ends up here with its message and
                // stack trace. Everything after the failing step, including the last-focused
                // bookkeeping, is skipped for that activation.
                Logger.Logger.WriteLog(ex.Message + ex.StackTrace);
            }

        }

        /// <summary>
        /// When MF Market Watch tool window is activated and get focus.
        /// </summary>
        /// <param name="tw"></param>
        private void FocusMFMarketWatch(ToolWindow tw)
        {
            // The method's own try/catch means a failure here is logged and does not end the
            // calling activation handler, which still records LastFocusedToolWindow and the window
            // state.
            try
            {
                Constants.LastFocusedMFMarketWatch = tw.Title;
                // Unlike the other watches, MF watch auto-refresh depends on
                // gridControl1.VisibleRowCount rather than on an item list; a title missing from
                // DicMFMarketWatchCollection leaves the MF auto-refresh controls unchanged.
                if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection.ContainsKey(tw.Title))
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.DicMFMarketWatchCollection[tw.Title].gridControl1.VisibleRowCount > 0)
                    {
                        ToggleAutoRefreshMFMWControls(true);
                    }
                    else
                    {
                        ToggleAutoRefreshMFMWControls(false);
                    }
                }
                // The Mutual Fund tab is selected without a visibility check, but not while a
                // floating window is closing.
                if (IsFloatingWindowClosing == false)
                {
                    ribbonMain.SelectedTab = tabMutualFund;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog("Error in Focus MF Marketwatch - " + ex);
            }
        }

    }
}
