/*
 * The MainWindow partial opens and refreshes docking tool windows for research calls, call
 * updates, research watches, the day's call statement, performance, the currency technical watch,
 * Ignite alerts and the Ignite client summary. It also updates the menu gesture text for a fixed
 * set of shortcut actions. Each Create method follows one path. It creates the shared content
 * control on the client when that control is null. If toolWndKey is not yet in
 * ToolWindowContainerDocuments, it builds, registers and floats or docks a CustomDocumentWindow;
 * otherwise it fetches the registered window by key and reassigns its title and content. Because
 * the key check comes before Add, repeated calls reuse one window per key. Several methods then
 * record the opening through UAT.UATMessageCollector, and each Create method catches and logs
 * exceptions instead of rethrowing them.
 */
using System.Linq;
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Threading;
using System.Windows.Documents;
using DevExpress.Xpf.Core;
using System.Windows.Controls.Primitives;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Runtime.InteropServices;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.OrderServices;
using System.ServiceModel;
using Pelralix.TradeTiger.TradeTigerLayer;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.TraderLibrary;
using System.Windows;
using System.Windows.Input;
using Pelralix.TradeTiger.Chart;
using System.Windows.Shell;
using System.Windows.Media.Animation;
using Microsoft.Win32;
using System.Windows.Automation.Peers;
using Pelralix.TradeTiger.Ticker;
using System.Windows.Controls;
using DevExpress.Xpf.Bars;
using Pelralix.TradeTiger.Global;
using System.Net.NetworkInformation;
using System.ServiceModel;
using System.Threading;
using DevExpress.Xpf.Core;
using Pelralix.TradeTiger.Ignite;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Pushes the configured key of each recognised shortcut into the matching popup menu
        /// entry. It filters TTClient.ShortCutsColleciton by action name and, for every match,
        /// passes MenuHeaderName and ShortCutKey to ChangeInputGestureTextForPopupMenuShortCuts.
        /// </summary>
        public void ChangeInputGestureText()
        {
            try
            {
                // The names are compared with string ==, which is an exact, case-sensitive ordinal
                // match, so the spaces in entries like "Exit All " and "  Reversal" must match
                // too. An action whose name is not listed keeps its current gesture text.
                List<ShortCuts> lstShortCuts = Constants.TTClient.ShortCutsColleciton.Where(tmp => tmp.ShortCutActionName == "Alert To Trade" || tmp.ShortCutActionName == "AdminReport" || tmp.ShortCutActionName == "Alert To Trade & Exit" || tmp.ShortCutActionName == "Exit All " || tmp.ShortCutActionName == "Advance Options Statergy" || tmp.ShortCutActionName == "Option Analysis" || tmp.ShortCutActionName == "Spread" || tmp.ShortCutActionName == "Spread & RelativeStrength" || tmp.ShortCutActionName == "Exit All " || tmp.ShortCutActionName == "Short Sell" || tmp.ShortCutActionName == "Buy To Cover" || tmp.ShortCutActionName == "Bulk Order" || tmp.ShortCutActionName == "New Order" || tmp.ShortCutActionName == "Tick By Tick & Activity Log" || tmp.ShortCutActionName == "Full Screen" || tmp.ShortCutActionName == "Tick By Tick" || tmp.ShortCutActionName == "Alert To Trade &Option Chain" || tmp.ShortCutActionName == "Alert To Trade &RelativeStrength" || tmp.ShortCutActionName == "Alert To Trade & Advance Options Analysis" || tmp.ShortCutActionName == "Exchange Indices" || tmp.ShortCutActionName == "Option Calculator" || tmp.ShortCutActionName == "Option Monitor" || tmp.ShortCutActionName == "Basket Order" || tmp.ShortCutActionName == "Option Grapher" || tmp.ShortCutActionName == "Back Testing" || tmp.ShortCutActionName == "Order Watch" || tmp.ShortCutActionName == "Rejected Order" || tmp.ShortCutActionName == "Zoom In" || tmp.ShortCutActionName == "Zoom Out" || tmp.ShortCutActionName == "Alert To Trade & Next Strikes" || tmp.ShortCutActionName == "Alert To Trade & Mini Chart" || tmp.ShortCutActionName == "Option Analysis & Alert To Trade Watch" || tmp.ShortCutActionName == "Option Analysis & RelativeStrength" || tmp.ShortCutActionName == "Exchange Indices & Alert To Trade" || tmp.ShortCutActionName == "Exchange Indices & RelativeStrength" || tmp.ShortCutActionName == "Exchange Indices & Option Chain" || tmp.ShortCutActionName == "Option Monitor & Alert To Trade" || tmp.ShortCutActionName == "Option Monitor & RelativeStrength" || tmp.ShortCutActionName == "Boomer" || tmp.ShortCutActionName == "Portfolio Creator" || tmp.ShortCutActionName == "Client Watch" || tmp.ShortCutActionName == "ID Watch" || tmp.ShortCutActionName == "Market Snapshot" || tmp.ShortCutActionName == "MarketDepth View" || tmp.ShortCutActionName == "MarketDepth & Relative Strength" || tmp.ShortCutActionName == "Option White Board" || tmp.ShortCutActionName == "Analyser Watch" || tmp.ShortCutActionName == "Rel Strength & White Board" || tmp.ShortCutActionName == "Exit All & Read Only" || tmp.ShortCutActionName == "Report Window" || tmp.ShortCutActionName == "Reload" || tmp.ShortCutActionName == "DOB" || tmp.ShortCutActionName == "Market Movers" || tmp.ShortCutActionName == "Sector Watch" || tmp.ShortCutActionName == "Bid Buy Limit" || tmp.ShortCutActionName == "Cancel RO" || tmp.ShortCutActionName == "Modify RO" || tmp.ShortCutActionName == "Trade Reversal" || tmp.ShortCutActionName == "  Reversal" || tmp.ShortCutActionName == "News And Events" || tmp.ShortCutActionName == "Scan Alarms" || tmp.ShortCutActionName == "Market StockBoard" || tmp.ShortCutActionName == "Alert To Trade Option Chain" || tmp.ShortCutActionName == "Change Pwd" || tmp.ShortCutActionName == "Help" || tmp.ShortCutActionName == "Report Fund Summary" || tmp.ShortCutActionName == "Report Cash Moment" || tmp.ShortCutActionName == "Report Client Ledger" || tmp.ShortCutActionName == "Report Client Index" || tmp.ShortCutActionName == "Report Client Day Book" || tmp.ShortCutActionName == "Hot Key Configuration" || tmp.ShortCutActionName == "Market Depth Configuration" || tmp.ShortCutActionName == "Report Client Summary" || tmp.ShortCutActionName == "Price Alerts").ToList();
                if (lstShortCuts.Count() > 0)
                {
                    // Shortcuts are applied in collection order. If one call throws, the catch
                    // below ends the loop, so the remaining shortcuts keep their old text.
                    lstShortCuts.ForEach(tmp => ChangeInputGestureTextForPopupMenuShortCuts(tmp.MenuHeaderName, tmp.ShortCutKey));
                }
            }
            catch (Exception Ex)
            {
                // The exception is converted by HandleException.SetException and logged; the
                // caller sees no error.
                Logger.Logger.LogError(HandleException.SetException(Ex));
            }
        }

        /// <summary>
        /// Opens the research call window under toolWndKey, or refreshes it if that key is already
        /// registered. layoutName is used only in the usage record sent at the end.
        /// </summary>
        public void CreateResearchCallControlToolWindow(string toolWndKey, string layoutName = null)
        {
            try
            {
                // The control lives on the client and is looked up through TTHelper each time. It
                // is created only when that lookup returns null, so an existing control and its
                // state are reused across openings.
                if (TTHelper.GetResearchCallControlObject(Constants.TTClient) == null)
                {
                    Constants.TTClient.CreateResearchCallControl();
                }

                // The key decides between building a new window and reusing the registered one.
                // The same key must be passed on every call, or a second window would be created.
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    // Every window built here routes key releases to ToolWindow_KeyUp, which gives
                    // all the tool windows the same keyboard handling.
                    cust.KeyUp += ToolWindow_KeyUp;
                    cust.Content = TTHelper.GetResearchCallControlObject(Constants.TTClient);
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = true;
                    cust.CanConsolidateWithDocuments = true;
                    // The group and the key are both set to toolWndKey, and Contains and GetByKey
                    // later look the window up by that key.
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    // Each '&' in the localized title becomes '_', the WPF access-key marker. The
                    // same Replace is applied in both branches so a reused window gets the same
                    // title text.
                    cust.Title = LanguageManager.GetMWText("FormResearchCall_Title").Replace("&", "_");
                    // The window is registered before it is floated, so a later call with this key
                    // finds it even if floating fails.
                    ToolWindowContainerDocuments.Add(cust);
                    // The float point is offset from the primary screen centre. On a 1920x1080
                    // screen it is (960-300, 540-170) = (660, 370), and SizeToContent lets the
                    // control set the window size.
                    cust.FloatWindow(new Point(SystemParameters.PrimaryScreenWidth / 2 - 300, SystemParameters.PrimaryScreenHeight / 2 - 170), FloatSizingBehavior.SizeToContent);
                }
                else
                {
                    // Reuse branch: the title and content are reassigned so the window shows the
                    // current localized text and the current control instance.
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("FormResearchCall_Title").Replace("&", "_");
                    cust.Content = TTHelper.GetResearchCallControlObject(Constants.TTClient);
                    // Only this reuse branch calls UpdateText on the control. A newly built window
                    // shows the control as it stands.
                    TTHelper.GetResearchCallControlObject(Constants.TTClient).UpdateText();
                }
                // The usage record is filled in here and, as in the sibling methods, passed to
                // UAT.UATMessageCollector, so opening this window sends a usage message.
                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Stock_Call;
                UAT.UATMessageCollector(uatinputdata);
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), Ex);
            }
        }

        /// <summary>
        /// Opens or refreshes the research reactivation window, created lazily through
        /// CreateUpdateResearchCallControl. Unlike the research call method, it sends no usage
        /// record and disables auto-hide.
        /// </summary>
        public void CreateUpdateResearchCallControlToolWindow(string toolWndKey)
        {
            try
            {
                if (TTHelper.GetUpdateResearchCallControlObject(Constants.TTClient) == null)
                {
                    Constants.TTClient.CreateUpdateResearchCallControl();
                }
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;
                    cust.Content = TTHelper.GetUpdateResearchCallControlObject(Constants.TTClient);
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = false;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    cust.Title = LanguageManager.GetMWText("FormResearchReactivate_Title").Replace("&", "_");
                    ToolWindowContainerDocuments.Add(cust);
                    // The window floats at a fixed 675x300 size. On a 1920x1080 screen its point
                    // is (960-200, 540-225) = (760, 315).
                    cust.FloatWindow(new Point(SystemParameters.PrimaryScreenWidth / 2 - 200, SystemParameters.PrimaryScreenHeight / 2 - 225), new Size(675, 300));
                }
                else
                {
                    // Reuse branch: the window is neither moved nor shown again, so it keeps its
                    // current place and state.
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("FormResearchReactivate_Title").Replace("&", "_");
                    cust.Content = TTHelper.GetUpdateResearchCallControlObject(Constants.TTClient);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), ex);
            }
        }

        /// <summary>
        /// Opens or refreshes the research watch and docks it below the main document container
        /// instead of floating it.
        /// </summary>
        public void CreateResearchWatchToolWindow(string toolWndKey, string layoutName="")
        {
            try
            {
                if (TradeTigerClient.Reference.UCResearchWatch == null)
                {
                    Constants.TTClient.InitResearchWatch();
                }
                // SetData runs before the key check, so the control receives this.ResearchTab on
                // every call, whether the window is new or reused.
                TradeTigerClient.Reference.UCResearchWatch.SetData(this.ResearchTab);
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;
                    cust.Content = TradeTigerClient.Reference.UCResearchWatch;
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = false;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    cust.Title = LanguageManager.GetMWText("FormResearchWatch_Title").Replace("&", "_");
                    ToolWindowContainerDocuments.Add(cust);
                    // Show with Direction.Bottom docks the new window under
                    // MainWindowContainerDocument.
                    cust.Show(MainWindowContainerDocument, Direction.Bottom);
                }
                else
                {
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("FormResearchWatch_Title").Replace("&", "_");
                    cust.Content = TradeTigerClient.Reference.UCResearchWatch;
                }
                // The usage record is sent on both branches, so reopening an existing watch is
                // recorded too.
                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Stock_Call_Details_Research_call_watch;
                UAT.UATMessageCollector(uatinputdata);

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), ex);
            }
        }

        /// <summary>
        /// Opens or refreshes the window for the day's call statement. All the control and window
        /// work is done on the application dispatcher.
        /// </summary>
        public void CreateTodaysCallStatementToolWindow(string toolWndKey, bool isLayOutLoaded, string layoutName = "")
        {
            try
            {
                    // Dispatcher.Invoke runs the delegate synchronously on the UI thread and
                    // blocks the caller until it finishes, so this method can be called from a
                    // worker thread. An exception inside the delegate is rethrown to this thread
                    // and reaches the catch below.
                    Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                    {
                        if (Constants.TTClient.UCTodaysCallStatement == null)
                        {
                            Constants.TTClient.InitTodaysCallStatement();
                        }
                        // As in the research watch, the control is given this.ResearchTab before
                        // the key check, so reused windows get fresh data.
                        Constants.TTClient.UCTodaysCallStatement.SetData(this.ResearchTab);
                        if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                        {
                            CustomDocumentWindow cust = new CustomDocumentWindow();
                            cust.KeyUp += ToolWindow_KeyUp;
                            cust.Content = Constants.TTClient.UCTodaysCallStatement;
                            cust.FloatingWindowResizable = true;
                            cust.IsCloseEnabled = true;
                            cust.IsMaximizeEnabled = true;
                            cust.IsMinimizeEnabled = true;
                            cust.IsPinned = true;
                            cust.IsCloseable = false;
                            cust.IsAutoHideEnabled = false;
                            cust.CanConsolidateWithDocuments = true;
                            cust.ToolWindowGroup = toolWndKey;
                            cust.Key = toolWndKey;
                            cust.Restriction = AllowedSides.None;
                            cust.Title = LanguageManager.GetMWText("FormTodaysCallStmt_Title").Replace("&", "_");
                            ToolWindowContainerDocuments.Add(cust);
                            cust.Show(MainWindowContainerDocument, Direction.Bottom);
                        }
                        else
                        {
                            CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                            cust.Title = LanguageManager.GetMWText("FormTodaysCallStmt_Title").Replace("&", "_");
                            cust.Content = Constants.TTClient.UCTodaysCallStatement;
                        }
            }));
                // The usage record is built after Invoke returns, on the calling thread. It is
                // skipped whenever the UI work threw.
                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Stock_Call_Details_Today_call_statement;
                UAT.UATMessageCollector(uatinputdata);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), ex);
            }
        }


        /// <summary>
        /// Opens or refreshes the research performance window as a floating window of fixed size.
        /// </summary>
        public void CreateResearchPerformanceToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                // The inner catch logs any failure of the steps below. The outer catch only
                // receives an exception thrown by that inner logging call.
                try
                {
                    // The flag is set first, so it is true even when a later step throws. This
                    // method only ever sets it to true.
                    Constants.IsPerformanceCallOpen = true;
                    if (TradeTigerClient.Reference.UCResearchPerform == null)
                    {
                        Constants.TTClient.InitializeResearchPerformance();
                    }
                    if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                    {
                        CustomDocumentWindow cust = new CustomDocumentWindow();
                        cust.KeyUp += ToolWindow_KeyUp;
                        cust.Content = TradeTigerClient.Reference.UCResearchPerform;
                        cust.FloatingWindowResizable = true;
                        cust.IsCloseEnabled = true;
                        cust.IsMaximizeEnabled = true;
                        cust.IsMinimizeEnabled = true;
                        cust.IsPinned = true;
                        cust.IsCloseable = false;
                        cust.IsAutoHideEnabled = false;
                        cust.CanConsolidateWithDocuments = true;
                        cust.ToolWindowGroup = toolWndKey;
                        cust.Key = toolWndKey;
                        cust.Restriction = AllowedSides.None;
                        cust.Title = LanguageManager.GetMWText("HKCTRL_PERF").Replace("&", "_");
                        ToolWindowContainerDocuments.Add(cust);
                        // The window floats at 905x475. On a 1920x1080 screen its point is
                        // (960-450, 540-207) = (510, 333).
                        cust.FloatWindow(new Point(SystemParameters.PrimaryScreenWidth / 2 - 450, SystemParameters.PrimaryScreenHeight / 2 - 207), new Size(905, 475));
                    }
                    else
                    {
                        CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                        cust.Title = LanguageManager.GetMWText("HKCTRL_PERF").Replace("&", "_");
                        cust.Content = TradeTigerClient.Reference.UCResearchPerform;
                    }

                    // This record uses the Ignite_Performance module, not one of the stock call
                    // modules used by the other research windows.
                    UATResearch_Open uatinputdata = new UATResearch_Open(0);
                    uatinputdata.LayoutName = layoutName;
                    uatinputdata.ReportType = TTModules.Ignite_Performance;
                    UAT.UATMessageCollector(uatinputdata);

                }
                catch (Exception ex)
                {
                    Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), ex);
                }
            }
            catch (Exception Ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), Ex);
            }
        }

        /// <summary>
        /// Shows the Ignite call alerts for ignCallVM. The window is floated and focused on every
        /// call, whether it is new or reused.
        /// </summary>
        public void CreateIgniteCallAlertToolWindow(string toolWndKey, Pelralix.TradeTiger.Ignite.ViewModel.IgniteCallWatchVM ignCallVM ,string layoutName = "")
        {
            try
            {
                if (TradeTigerClient.Reference.igniteCallAlert == null)
                {
                    Constants.TTClient.InitializeIgniteCallAlert();
                }
                // The alerts are loaded into the shared control before the window is built or
                // reused, so the window opens on the data just passed in.
                TradeTigerClient.Reference.igniteCallAlert.LoadAlerts(ignCallVM);
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;

                    cust.Content = TradeTigerClient.Reference.igniteCallAlert;
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = false;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    cust.Title = LanguageManager.GetMWText("ignite_call_alerts").Replace("&", "_");
                    // The new window is only registered here. Floating and activation happen after
                    // the if/else, so both branches share them.
                    ToolWindowContainerDocuments.Add(cust);
                }
                else
                {
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("ignite_call_alerts").Replace("&", "_");
                    cust.Content = TradeTigerClient.Reference.igniteCallAlert;
                }
                // Looking the window up by key works for both branches because a new window was
                // added to the container above.
                CustomDocumentWindow cust1 = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                // Floating with SizeToContent moves a docked or hidden window back into a floating
                // window sized to the alert control, and Activate brings it to the front.
                cust1.FloatWindow(FloatSizingBehavior.SizeToContent);
                cust1.Activate();
              
                // The constructor gets 1 here, where the research windows pass 0.
                UATResearch_Open uatinputdata = new UATResearch_Open(1);
                uatinputdata.LayoutName = layoutName;
                uatinputdata.ReportType = TTModules.Ignite_Alert;
                UAT.UATMessageCollector(uatinputdata);

            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("WTWrning_UNExptdErr"), ex);
            }

        }

        /// <summary>
        /// Shows the Ignite hit list alerts for ignHLVM. It follows the call alert pattern: load
        /// the data, build or reuse the window by key, then float and activate it. It sends no
        /// usage record.
        /// </summary>
        public void CreateIgniteHitsAlertToolWindow(string toolWndKey, Pelralix.TradeTiger.Ignite.ViewModel.IgniteHitListVM ignHLVM)
        {
            try
            {
                if (TradeTigerClient.Reference.igniteHitsAlert == null)
                {
                    Constants.TTClient.InitializeIgniteHitsAlert();
                }
                // LoadAlerts runs before the window is built, so a reused window shows the new hit
                // list as soon as it is activated.
                TradeTigerClient.Reference.igniteHitsAlert.LoadAlerts(ignHLVM);
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;

                    cust.Content = TradeTigerClient.Reference.igniteHitsAlert;
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = false;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    cust.Title = LanguageManager.GetMWText("ignite_hits_alert").Replace("&", "_");
                    ToolWindowContainerDocuments.Add(cust);
                }
                else
                {
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("ignite_hits_alert").Replace("&", "_");
                    cust.Content = TradeTigerClient.Reference.igniteHitsAlert;
                }
                CustomDocumentWindow cust1 = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                cust1.FloatWindow(FloatSizingBehavior.SizeToContent);
                cust1.Activate();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("WTWrning_UNExptdErr"), ex);
            }
        }

        /// <summary>
        /// Shows one Ignite alert described by inParams. Item1 is the call, Item2 the hit list,
        /// Item3 the trigger and Item4 the product type. Item4 sets the window title, and the whole
        /// tuple is passed to the control.
        /// </summary>
        public void CreateIgniteAlertToolWindow(string toolWndKey, Tuple<IgniteCall, IgniteHitList, Constants.eTrigger, Constants.eIgniteProductType> inParams)
        {
            try
            {
                if (TradeTigerClient.Reference.igniteAlert == null)
                {
                    Constants.TTClient.InitializeIgniteAlert();
                }
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;

                    cust.Content = TradeTigerClient.Reference.igniteAlert;
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = false;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    ToolWindowContainerDocuments.Add(cust);


                }
                else
                {
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Content = TradeTigerClient.Reference.igniteAlert;

                }

                // Only the IGNITE_ONLY and TOOL_TIP product types set a title. For any other value
                // the title is left as it was, and a new window gets no title from this method.
                switch (inParams.Item4)
                {
                    case Constants.eIgniteProductType.IGNITE_ONLY:
                        {
                            CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                            // The title is "Ignite " plus a localized side label based on
                            // InCall_Type in upper case. "BUY" selects RateAlert_BUY and "SHORT"
                            // selects RateAlert_SHORT; for example, "short" becomes "SHORT" and
                            // gets the short label. Any other value, including an empty one, gets
                            // RateAlert_SELL. A null Item1 or InCall_Type throws here, which skips
                            // SetData and the floating below.
                            cust.Title = "Ignite " + ((inParams.Item1.InCall_Type.ToUpper() == "BUY") == true ? LanguageManager.GetMWText("RateAlert_BUY") : ((inParams.Item1.InCall_Type.ToUpper() == "SHORT") == true ? LanguageManager.GetMWText("RateAlert_SHORT") : LanguageManager.GetMWText("RateAlert_SELL")));
                            break;
                        }
                    case Constants.eIgniteProductType.TOOL_TIP:
                        {
                            CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                            // Tool tip alerts get a fixed, unlocalized title.
                            cust.Title = "<Tool Tip Alert>";
                            break;
                        }
                }
                // The data is set after the title and before the window is floated, so the control
                // has its content when SizeToContent measures it.
                TradeTigerClient.Reference.igniteAlert.SetData(inParams);
                CustomDocumentWindow cust1 = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                cust1.FloatWindow(FloatSizingBehavior.SizeToContent);
                cust1.Activate();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("WTWrning_UNExptdErr"), ex);
            }
        }

        /// <summary>
        /// Opens or refreshes the currency technical watch. It mirrors the research watch: lazy
        /// control creation, SetData with this.ResearchTab on every call, docking below the main
        /// container, and a usage record.
        /// </summary>
        public void CreateResearchCurrTechWatchToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (TradeTigerClient.Reference.UCCurrTechWatch == null)
                {
                    Constants.TTClient.InitCurrTechWatch();

                }
                // SetData runs on every call, before the key check, so the reuse branch also
                // refreshes the control's data.
                TradeTigerClient.Reference.UCCurrTechWatch.SetData(this.ResearchTab);
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;
                    cust.Content = TradeTigerClient.Reference.UCCurrTechWatch;
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    cust.IsAutoHideEnabled = false;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    cust.Title = LanguageManager.GetMWText("FormResearchCurrTechWatch_Title").Replace("&", "_");
                    ToolWindowContainerDocuments.Add(cust);
                    cust.Show(MainWindowContainerDocument, Direction.Bottom);
                }
                else
                {
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("FormResearchCurrTechWatch_Title").Replace("&", "_");
                    cust.Content = TradeTigerClient.Reference.UCCurrTechWatch;
                }

                UATResearch_Open uatinputdata = new UATResearch_Open(0);
                uatinputdata.LayoutName = layoutName;
                // The record is tagged Stock_Call_Details_CFWatch, which separates this watch from
                // the research watch in the usage data.
                uatinputdata.ReportType = TTModules.Stock_Call_Details_CFWatch;
                UAT.UATMessageCollector(uatinputdata);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("MWTMsg_MarketWatchImport"), ex);
            }
        }

        /// <summary>
        /// Calls Show on a menu item chosen by cntlName: "IgniteWatch" selects miHIdeIgage and
        /// "Scanner" selects miHIdescan. The names are compared with exact, case-sensitive Equals.
        /// The method has no try block, so a null cntlName throws to the caller.
        /// </summary>
        public void HideIgniteControls(string cntlName)
        {
            if (cntlName.Equals("IgniteWatch"))
            {
                miHIdeIgage.Show();
            }
            else if (cntlName.Equals("Scanner"))
            {
                miHIdescan.Show();
            }
            // "Ignite Client" shows miHIdeClient and returns at once, skipping the container
            // lookup below.
            if (cntlName.Equals("Ignite Client"))
            {
                miHIdeClient.Show();
                return;
            }
            if (ToolWindowContainerDocuments.Contains(cntlName))
            {
                bool Isvisible = Pelralix.TradeTiger.TradeTigerLayer.TTHelper.IsToolWindowVisible(ToolWindowContainerDocuments.GetByKey(cntlName));
            }
        }

        /// <summary>
        /// Opens or refreshes the Ignite client summary. Both branches dock it below the main
        /// container and activate it, so a reused window is docked again and focused. It sends no
        /// usage record.
        /// </summary>
        public void CreateIgniteClientSummaryToolWindow(string toolWndKey)
        {
            try
            {
                if (TradeTigerClient.Reference.UCIgniteClientSummary == null)
                {
                    Constants.TTClient.InitializeIgniteClientSummary();
                }
                if (!ToolWindowContainerDocuments.Contains(toolWndKey))
                {
                    CustomDocumentWindow cust = new CustomDocumentWindow();
                    cust.KeyUp += ToolWindow_KeyUp;
                    cust.Content = TradeTigerClient.Reference.UCIgniteClientSummary;
                    cust.FloatingWindowResizable = true;
                    cust.IsCloseEnabled = true;
                    cust.IsMaximizeEnabled = true;
                    cust.IsMinimizeEnabled = true;
                    cust.IsPinned = true;
                    cust.IsCloseable = false;
                    // Auto-hide is enabled here, as in the research call window. Most of the other
                    // windows here disable it.
                    cust.IsAutoHideEnabled = true;
                    cust.CanConsolidateWithDocuments = true;
                    cust.ToolWindowGroup = toolWndKey;
                    cust.Key = toolWndKey;
                    cust.Restriction = AllowedSides.None;
                    cust.Title = LanguageManager.GetMWText("Title_IgniteClientSummary").Replace("&", "_");
                    ToolWindowContainerDocuments.Add(cust);
                    cust.Show(MainWindowContainerDocument, Direction.Bottom);
                    cust.Activate();
                }
                else
                {
                    CustomDocumentWindow cust = ToolWindowContainerDocuments.GetByKey(toolWndKey);
                    cust.Title = LanguageManager.GetMWText("Title_IgniteClientSummary").Replace("&", "_");
                    cust.Content = TradeTigerClient.Reference.UCIgniteClientSummary;
                    // Show is called again in the reuse branch, so a window the user moved,
                    // floated or hid goes back to the bottom of the main container.
                    cust.Show(MainWindowContainerDocument, Direction.Bottom);
                    cust.Activate();
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(Constants.MainUIModule, LanguageManager.GetMWText("WTWrning_UNExptdErr"), ex);
            }
        }
    }
}
