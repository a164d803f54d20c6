/*
 * Re-applies the current user settings to open windows and controls when a settings-change
 * notification arrives. OnSettingsChanged switches on the settings kind and runs a matching group
 * of steps: it sizes disclaimer rows, walks the locked market-watch collections, sets equity menu
 * visibility by user type, opens or closes research and turnover windows, and refreshes layouts on
 * the main window's dispatcher thread. Every group reads values from Global.UserSettings.Reference
 * when it runs, so those values must be in place before the notification is raised. The two
 * ApplyDynamicReportSetting overloads push the dynamic report setting into a cash or FNO report
 * window, and only while its tool window is open.
 */
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.TraderLibrary;
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Threading;


namespace Pelralix.TradeTiger
{
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// Handles one settings-change notification. Most cases wrap their work in try/catch blocks
        /// that log through GeneralEvents and carry on, so a failing control is recorded rather
        /// than thrown back to whatever raised the change. SHOW_RESEARCH_MODULE and
        /// ADD_DELETE_OVERALLBAR have no such guard.
        /// </summary>
        private void OnSettingsChanged(object sender, Constants.SettingsFile settingsFile)
        {
            switch (settingsFile)
            {
                // Any settings kind without its own case is ignored. Placing default first does
                // not change matching, because C# picks the case by value and not by order.
                default: return;
                case Constants.SettingsFile.WindowLoaded:
                    // WindowLoaded runs four separate try blocks. If a step throws, the rest of
                    // its own block is skipped but the later blocks still run. For example, if the
                    // summary grid has fewer than five rows, RowDefinitions[4] throws and the
                    // market watches, menus and layout in this block are skipped, yet the
                    // research, docking and turnover blocks below still run.
                    try
                    {
                        // The disclaimer row in the summary grid gets 25 pixels when
                        // ShowDisclaimer is on. A height of 0 collapses it, so the row stays
                        // defined but takes no space.
                        if (MarketSummaryWindow != null)
                        {
                            if (Global.UserSettings.Reference.ShowDisclaimer)
                            {
                                MarketSummaryWindow.SummaryGrid.RowDefinitions[4].Height = new GridLength(25);
                            }
                            else
                            {
                                MarketSummaryWindow.SummaryGrid.RowDefinitions[4].Height = new GridLength(0);
                            }
                        }
                        // Holding the lock while enumerating keys keeps any other code that locks
                        // the same collection from adding or removing a watch until the loop ends.
                        // Code that does not take this lock is not held off.
                        lock (FeedServerExchanges.DicMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                // Each market watch is fetched by its key and then gets
                                // FindMyIndexes and MarketWatchAssign_StreamObject, in that order,
                                // before its disclaimer row is sized.
                                MarketWatchControl oMarketWatch = FeedServerExchanges.DicMarketWatchCollection[enumerator.Current];
                                FindMyIndexes(oMarketWatch);
                                MarketWatchAssign_StreamObject(oMarketWatch);
                                if (Global.UserSettings.Reference.ShowDisclaimer)
                                {
                                    // Market watch menus use a 24-pixel disclaimer row, one pixel
                                    // less than the summary grid's 25. The value 0 hides the row.
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(24);
                                }
                                else
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(0);
                                }
                            }
                        }
                        // Mutual-fund watches get only FindMyIndexes. They get no stream
                        // assignment and no disclaimer row sizing.
                        lock (FeedServerExchanges.DicMFMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMFMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                FindMyIndexes(FeedServerExchanges.DicMFMarketWatchCollection[enumerator.Current]);
                            }
                        }
                        // The indices-on-top setting is applied only when the indices window
                        // exists.
                        if (IndicesWindow != null)
                        {
                            SetIndicesOnTop(Global.UserSettings.Reference.IndicesOnTop);
                        }

                        // Sets equity menu visibility from the user type. Commodities users and
                        // any unlisted type get false. For equity users who are allowed advance
                        // orders, turning the setting off hides the advance order window and shows
                        // the menu, while turning it on hides the menu and loads the client list
                        // into that window. Equity users who are not allowed advance orders always
                        // get the menu. For example, an offline equity user with
                        // IsAdvanceOrderAllowed true and IsAdvanceOrderEnabled false reaches
                        // HideAdvanceOrder and then SetEquityMenuVisibility(true).
                        switch (UserInfo.UserType)
                        {
                            case Constants.UserType.COMMODITIES_ONLINE_TRADING_USER:
                                SetEquityMenuVisibility(false);
                                break;
                            case Constants.UserType.EQUITY_ONLINE_TRADING_USER:
                            case Constants.UserType.EQUITY_OFFLINE_TRADING_USER:
                                if (UserInfo.IsAdvanceOrderAllowed)
                                {
                                    if (Global.UserSettings.Reference.IsAdvanceOrderEnabled == false)
                                    {
                                        AdvanceOrderWindow.HideAdvanceOrder();
                                        SetEquityMenuVisibility(true);
                                    }
                                    else
                                    {
                                        SetEquityMenuVisibility(false);
                                        AdvanceOrderWindow.LoadClientList(UserInfo.ClientList);
                                    }
                                }
                                else
                                {
                                    SetEquityMenuVisibility(true);
                                }

                                // New order window settings are re-applied only when the new order
                                // control is in use and the window exists.
                                if (Constants.IsNewOrderControl)
                                {
                                    if (NewOrderWindow != null)
                                    {
                                        NewOrderWindow.ApplySettings();
                                    }
                                }

                                // The client list control is reloaded from UserInfo.ClientList
                                // only for equity users, because this sits inside their case.
                                if (oClientList != null)
                                {
                                    oClientList.LoadClientList(UserInfo.ClientList);
                                }

                                break;
                            default:
                                SetEquityMenuVisibility(false);
                                break;
                        }

                        // Layout work must run on the main window's dispatcher thread. Off that
                        // thread, Dispatcher.Invoke queues RefreshWindowLayout and blocks until it
                        // finishes. On that thread, the layout is set and the dock layout
                        // refreshed directly.
                        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                        {
                            MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshWindowLayout));
                        }
                        else
                        {
                            SetWindowLayout();
                            MainWindow.Reference.RefreshDockLayout(true, false);
                        }

                        // Toolbar settings are applied only after the layout step above has
                        // completed, because Invoke waits for the queued delegate.
                        MainWindow.Reference.ToolBarWindow.ApplySettings();

                        if (AddScripWindow != null)
                        {
                            AddScripWindow.ApplySettings();
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (WindowLoaded) : " + ex.Message + ex.StackTrace);
                    }

                    // The research block is guarded on its own, so a failure in the layout block
                    // above does not stop the research views from refreshing.
                    try
                    {
                        // Each research-related view is refreshed only if it has been created. A
                        // null view is simply skipped.
                        if (UCResearchWatch != null)
                        {
                            UCResearchWatch.RefreshSettings();
                        }

                        if (UCCurrTechWatch != null)
                        {
                            UCCurrTechWatch.RefreshSettings();
                        }

                        if (UCCurrFundWatch != null)
                        {
                            UCCurrFundWatch.RefreshSettings();
                        }

                        if (UCTodaysCallStatement != null)
                        {
                            UCTodaysCallStatement.RefreshSettings();
                        }

                        // The research alert window opens only when both ShowResearchAlert and
                        // EnableResearch are true. If either is false, the window docked under the
                        // same key is closed if it is there.
                        if (Global.UserSettings.Reference.ShowResearchAlert == true & Global.UserSettings.Reference.EnableResearch == true)
                        {
                            MainWindow.Reference.OpenDockingWindow("frmResearch ", false, "");
                        }
                        else
                        {
                            ToolWindow researchWindow = MainWindow.Reference.dockSiteMain.ToolWindows["frmResearch "];
                            if (researchWindow != null)
                            {
                                researchWindow.Close();
                            }
                        }

                        // The research menu is rebuilt only when EnableResearch differs from the
                        // recorded previous state. For example, if the previous state was false
                        // and the setting is now true, ResetResearchMenu runs and then
                        // ApplyResearchSettings. If the two match, both are skipped, but the
                        // research toolbar below is refreshed either way.
                        if (Constants.IsResearchPreviousState != Global.UserSettings.Reference.EnableResearch)
                        {
                            MainWindow.Reference.ResetResearchMenu();
                            ApplyResearchSettings();
                        }

                        MainWindow.Reference.RefreshResearchToolBar();
                        // AMSWindow and Newfna are refreshed here only when they exist.
                        // ADD_DELETE_OVERALLBAR refreshes these two along with four more.
                        if (Reference.AMSWindow != null)
                        {
                            Reference.AMSWindow.RefreshSettings();
                        }

                        if (Reference.Newfna != null)
                        {
                            Reference.Newfna.RefreshSettings();
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError(ex.Message + ex.StackTrace);
                    }

                    try
                    {
                        // The docking layout refresh always goes through Dispatcher.Invoke and has
                        // its own try, so its failures are logged under a separate message from
                        // the layout block.
                        MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshDockingLayout));
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (WindowLoaded) dispatcher : " + ex.Message + ex.StackTrace);
                    }

                    try
                    {
                        // The turnover summary is shown only when all three conditions hold.
                        // Because && short-circuits, IsFOTurnOverSummaryEnabled is called only for
                        // that client type and only when the setting is on.
                        if (UserInfo.ClientType == Constants.User.GalvetroSecurities
                            && Global.UserSettings.Reference.ShowFOTurnOverSummary == true
                            && UserInfo.IsFOTurnOverSummaryEnabled(UserInfo.ClientCode))
                        {
                            MainWindow.Reference.ShowFOTurnOverSummary();
                        }
                        else
                        {
                            if (FOTurnOverSummaryWindow != null)
                            {
                                FOTurnOverSummaryWindow.Close();
                            }

                            // The field is cleared after closing so later checks treat the summary
                            // window as gone. It is set to null even when it was already null.
                            FOTurnOverSummaryWindow = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (FOTurnOverSummary) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // WindowClosed uses the same thread test as WindowLoaded. Off the dispatcher
                // thread it invokes RefreshWindowLayoutOnClose, and on that thread it sets the
                // layout and refreshes the dock layout directly.
                case Constants.SettingsFile.WindowClosed:
                    try
                    {
                        if (MainWindow.Reference.Dispatcher.Thread != Thread.CurrentThread)
                        {
                            MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshWindowLayoutOnClose));
                        }
                        else
                        {
                            SetWindowLayout();
                            MainWindow.Reference.RefreshDockLayout(true, false);
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (WindowClosed) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // Saving market watch settings repeats the market-watch walk from WindowLoaded,
                // including the stream assignment. It does not touch the summary grid, indices,
                // menus or layout.
                case Constants.SettingsFile.SaveMarketWatchSettings:
                    try
                    {
                        lock (FeedServerExchanges.DicMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                MarketWatchControl oMarketWatch = FeedServerExchanges.DicMarketWatchCollection[enumerator.Current];
                                FindMyIndexes(oMarketWatch);
                                MarketWatchAssign_StreamObject(oMarketWatch);
                                if (Global.UserSettings.Reference.ShowDisclaimer)
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(24);
                                }
                                else
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(0);
                                }
                            }
                        }
                        lock (FeedServerExchanges.DicMFMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMFMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                FindMyIndexes(FeedServerExchanges.DicMFMarketWatchCollection[enumerator.Current]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (MarketWatch) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // After a sort, each market watch gets FindMyIndexes and its disclaimer row sized,
                // but no MarketWatchAssign_StreamObject. This differs from the save and load
                // cases.
                case Constants.SettingsFile.MarketWatchSorted:
                    try
                    {
                        lock (FeedServerExchanges.DicMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                MarketWatchControl oMarketWatch = FeedServerExchanges.DicMarketWatchCollection[enumerator.Current];
                                FindMyIndexes(oMarketWatch);
                                if (Global.UserSettings.Reference.ShowDisclaimer)
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(24);
                                }
                                else
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(0);
                                }
                            }
                        }

                        // Mutual-fund watches again get only FindMyIndexes.
                        lock (FeedServerExchanges.DicMFMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMFMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                FindMyIndexes(FeedServerExchanges.DicMFMarketWatchCollection[enumerator.Current]);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (MarketWatch) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // ResearchSettings runs the same research steps as WindowLoaded's second block,
                // but without refreshing AMSWindow or Newfna.
                case Constants.SettingsFile.ResearchSettings:
                    try
                    {
                        if (UCResearchWatch != null)
                        {
                            UCResearchWatch.RefreshSettings();
                        }

                        if (UCCurrTechWatch != null)
                        {
                            UCCurrTechWatch.RefreshSettings();
                        }

                        if (UCCurrFundWatch != null)
                        {
                            UCCurrFundWatch.RefreshSettings();
                        }

                        if (UCTodaysCallStatement != null)
                        {
                            UCTodaysCallStatement.RefreshSettings();
                        }

                        // Both research flags must be true for the research alert window to open.
                        // Otherwise the window docked under that key is closed if present.
                        if (Global.UserSettings.Reference.ShowResearchAlert == true & Global.UserSettings.Reference.EnableResearch == true)
                        {
                            MainWindow.Reference.OpenDockingWindow("frmResearch ", false, "");
                        }
                        else
                        {
                            ToolWindow researchWindow = MainWindow.Reference.dockSiteMain.ToolWindows["frmResearch "];
                            if (researchWindow != null)
                            {
                                researchWindow.Close();
                            }
                        }

                        // As in WindowLoaded, the menu reset and research settings run only when
                        // the enable flag has changed from its previous state.
                        if (Constants.IsResearchPreviousState != Global.UserSettings.Reference.EnableResearch)
                        {
                            MainWindow.Reference.ResetResearchMenu();
                            ApplyResearchSettings();
                        }

                        MainWindow.Reference.RefreshResearchToolBar();
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (ResearchSettings) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // Style re-runs the equity menu and turnover summary steps from WindowLoaded
                // inside a single try. Here an exception in the menu step also skips the turnover
                // step.
                case Constants.SettingsFile.Style:
                    try
                    {
                        switch (UserInfo.UserType)
                        {
                            case Constants.UserType.COMMODITIES_ONLINE_TRADING_USER:
                                SetEquityMenuVisibility(false);
                                break;
                            case Constants.UserType.EQUITY_ONLINE_TRADING_USER:
                            case Constants.UserType.EQUITY_OFFLINE_TRADING_USER:
                                if (UserInfo.IsAdvanceOrderAllowed)
                                {
                                    if (Global.UserSettings.Reference.IsAdvanceOrderEnabled == false)
                                    {
                                        AdvanceOrderWindow.HideAdvanceOrder();
                                        SetEquityMenuVisibility(true);
                                    }
                                    else
                                    {
                                        SetEquityMenuVisibility(false);
                                        AdvanceOrderWindow.LoadClientList(UserInfo.ClientList);
                                    }
                                }
                                else
                                {
                                    SetEquityMenuVisibility(true);
                                }

                                if (Constants.IsNewOrderControl)
                                {
                                    if (NewOrderWindow != null)
                                    {
                                        NewOrderWindow.ApplySettings();
                                    }
                                }

                                if (oClientList != null)
                                {
                                    oClientList.LoadClientList(UserInfo.ClientList);
                                }

                                break;
                            default:
                                SetEquityMenuVisibility(false);
                                break;
                        }

                        // The three-way turnover test is the same as in WindowLoaded. The window
                        // is shown when all three hold; otherwise it is closed and the field
                        // cleared.
                        if (UserInfo.ClientType == Constants.User.GalvetroSecurities
                            && Global.UserSettings.Reference.ShowFOTurnOverSummary == true
                            && UserInfo.IsFOTurnOverSummaryEnabled(UserInfo.ClientCode))
                        {
                            MainWindow.Reference.ShowFOTurnOverSummary();
                        }
                        else
                        {
                            if (FOTurnOverSummaryWindow != null)
                            {
                                FOTurnOverSummaryWindow.Close();
                            }

                            FOTurnOverSummaryWindow = null;
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (Style) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // Toggling the overall market bar repeats WindowLoaded's disclaimer, market watch,
                // indices, toolbar and add-scrip steps. It skips the stream assignment and the
                // window layout, and invokes RefreshToolBarLayout instead.
                case Constants.SettingsFile.TOGGLE_OVERALLMARKETBARVISIBILITY:
                    try
                    {
                        if (MarketSummaryWindow != null)
                        {
                            if (Global.UserSettings.Reference.ShowDisclaimer)
                            {
                                MarketSummaryWindow.SummaryGrid.RowDefinitions[4].Height = new GridLength(25);
                            }
                            else
                            {
                                MarketSummaryWindow.SummaryGrid.RowDefinitions[4].Height = new GridLength(0);
                            }
                        }

                        // The same locked walk as above: each market watch gets FindMyIndexes and
                        // its disclaimer row sized to 24 or 0 pixels.
                        lock (FeedServerExchanges.DicMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                MarketWatchControl oMarketWatch = FeedServerExchanges.DicMarketWatchCollection[enumerator.Current];
                                FindMyIndexes(oMarketWatch);
                                if (Global.UserSettings.Reference.ShowDisclaimer)
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(24);
                                }
                                else
                                {
                                    oMarketWatch.grdMenu.RowDefinitions[2].Height = new GridLength(0);
                                }
                            }
                        }

                        lock (FeedServerExchanges.DicMFMarketWatchCollection)
                        {
                            IEnumerator<string> enumerator = FeedServerExchanges.DicMFMarketWatchCollection.Keys.GetEnumerator();
                            while (enumerator.MoveNext())
                            {
                                FindMyIndexes(FeedServerExchanges.DicMFMarketWatchCollection[enumerator.Current]);
                            }
                        }

                        if (IndicesWindow != null)
                        {
                            SetIndicesOnTop(Global.UserSettings.Reference.IndicesOnTop);
                        }

                        MainWindow.Reference.ToolBarWindow.ApplySettings();
                        // The toolbar layout refresh is always marshalled through
                        // Dispatcher.Invoke and runs after the toolbar's settings are applied, so
                        // the layout sees the new settings.
                        MainWindow.Reference.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(RefreshToolBarLayout));

                        if (AddScripWindow != null)
                        {
                            AddScripWindow.ApplySettings();
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteError("Error in OnSettingsChanged (OverallMarketBar) : " + ex.Message + ex.StackTrace);
                    }

                    break;
                // There is no try/catch here, so any exception from ShowResearchModule reaches
                // whatever raised the notification.
                case Constants.SettingsFile.SHOW_RESEARCH_MODULE:
                    MainWindow.Reference.ShowResearchModule();
                    break;

                // Refreshes each of these six windows only if it exists. There is no try/catch, so
                // an exception in one refresh skips the windows after it and goes to the caller.
                case Constants.SettingsFile.ADD_DELETE_OVERALLBAR:

                    if (Reference.AMSWindow != null)
                    {
                        Reference.AMSWindow.RefreshSettings();
                    }
                    if (Reference.Newfna != null)
                    {
                        Reference.Newfna.RefreshSettings();

                    }
                    if (Reference.NewCA != null)
                    {
                        Reference.NewCA.RefreshSettings();

                    }
                    if (Reference.NewEarnings != null)
                    {
                        Reference.NewEarnings.RefreshSettings();

                    }
                    if (Reference.NewMacro != null)
                    {
                        Reference.NewMacro.RefreshSettings();

                    }
                    if (Reference.NewIpo != null)
                    {
                        Reference.NewIpo.RefreshSettings();

                    }

                    break;
            }
        }

        /// <summary>
        /// Applies the dynamic report setting to a cash report window, but only when both the
        /// window and its tool window exist and the tool window is open. A closed or missing window
        /// is left alone. Errors are logged, not thrown.
        /// </summary>
        private void ApplyDynamicReportSetting(CashReportWindow cashReportWindow, ToolWindow toolWindow)
        {
            try
            {
                if (cashReportWindow != null && toolWindow != null && toolWindow.IsOpen)
                {
                    cashReportWindow.ApplyDynamicReport(Global.UserSettings.Reference.DynamicRep);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("Error in ApplyDynamicReportSetting (CashReport) : " + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Does the same for an FNO report window: DynamicRep is passed in only while the tool
        /// window is open, and failures are logged under the FNOReport message.
        /// </summary>
        private void ApplyDynamicReportSetting(FNOReportWindow fnoReportWindow, ToolWindow toolWindow)
        {
            try
            {
                if (fnoReportWindow != null && toolWindow != null && toolWindow.IsOpen)
                {
                    fnoReportWindow.ApplyDynamicReport(Global.UserSettings.Reference.DynamicRep);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteError("Error in ApplyDynamicReportSetting (FNOReport) : " + ex.Message + ex.StackTrace);
            }
        }

    }
}
