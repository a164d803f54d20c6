/*
 * Opens the windows the main window hosts for trade-hunting scanners, level watch, XLT option-call
 * research, a management dashboard and a modal call-generation dialog. Each docked-window builder
 * follows one path: look the key up in the dock site's tool window collection, create and register
 * a new ToolWindow on first use or fetch the registered one, then set its title, have the shared
 * TradeTigerClient prepare or hand over the view, set that view as content, activate the window
 * and log a usage tracking record. The window fields hold whichever window was last opened or
 * fetched, while the views and several open flags live in TradeTigerClient and Constants. Ribbon
 * click handlers either pass straight to extension helpers or first check exchange scrip-master
 * download state. Most methods catch every exception and pass it to the general exception logger
 * instead of letting it reach the caller.
 */
using ActiproSoftware.Windows.Controls.Docking;
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Markup;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms.Integration;
using System.Runtime.CompilerServices;
using UAT = Pelralix.TradeTiger.Global.UAT;
using DevExpress.Xpf.Core;
using Microsoft.Win32;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Ignite;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.XltOption;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow : Window
    {
        #region "DXWindow Windows"

        /// <summary>
        /// Shows a modal call-generation dialog and creates it only when the field is null. The
        /// Closed handler clears the field, so each call after a close builds a new window, since
        /// WPF cannot show a closed window again. ShowDialog blocks until the dialog is dismissed,
        /// so the tracking record is written only after the user closes it.
        /// </summary>
        public void CreateTradeHunterCallGenerationToolWindow(string toolWndKey, Tuple<IgniteCall, Constants.TradeRequestTranCode> inParams)
        {
            try
            {
                if (null == kw)
                {
                    this.kw = new DXWindow();
                    // As an owned window the dialog stays in front of the main window. Its startup
                    // position is still the screen centre, not the owner's centre.
                    this.kw.Owner = this;
                    // The dialog takes its size from its content and cannot be resized by the
                    // user.
                    this.kw.SizeToContent = SizeToContent.WidthAndHeight;
                    this.kw.WindowStyle = WindowStyle.ToolWindow;
                    this.kw.ResizeMode = ResizeMode.NoResize;
                    this.kw.WindowStartupLocation = WindowStartupLocation.CenterScreen;
                    // Pressing Escape closes the dialog. The sender is the dialog itself, cast
                    // back to Window.
                    this.kw.KeyDown += (cc, ee) =>
                    {
                        if (ee.Key == Key.Escape)
                        {
                            ((Window)cc).Close();
                        }
                    };
                    // Clearing the field here is what sends the next call through the creation
                    // branch.
                    this.kw.Closed += (sen, ee) =>
                    {
                        this.kw = null;
                    };
                }
                this.kw.Title = "Trade Call Generation";
                this.kw.ShowDialog();
                // The cast expects a module-open tracker for this tracking code. A different type
                // throws InvalidCastException, which the catch below logs.
                UAT.UATModuleOpenTracker trackingobj11852 = (UAT.UATModuleOpenTracker)UATTableLogger.Instance.GetTrackingObject(TTUserTracking.TRADEHUNTERCALLWATCH);
                trackingobj11852.LayoutName = ""; ;
                UAT.UATLogger.Log(trackingobj11852);

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(">> Exception in CreateTradeHunterCallGenerationToolWindow >> Error Message: ", ex);
            }
        }


        #endregion

        /// <summary>
        /// Passes straight to the extension helper with no handling of its own, so any exception it
        /// throws surfaces from the click event.
        /// </summary>
        private void ToolsLevelHunter_Click(object sender, RoutedEventArgs e)
        {
            DXWindowExtenstion.OpenLevelHunter(this, "Level Hunter", Constants.eAccessModule.LEVELHUNTER, "");
        }

        /// <summary>
        /// Picks a scanner from the clicked ribbon button's header text. A sender that is not a
        /// RibbonButton, a header that is not a string, an empty header or any unmatched text
        /// returns without opening anything.
        /// </summary>
        private void ToolsCeveatScanner_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                RibbonButton btn = sender as RibbonButton;
                if (btn == null)
                {
                    return;
                }
                // The 'as' cast gives null for a non-string Header, and the empty check below
                // handles that the same way as an empty string.
                string strHeader = btn.Header as string;
                if (string.IsNullOrEmpty(strHeader))
                {
                    return;
                }
                // string.Equals is an ordinal, case-sensitive comparison, so the header text must
                // match these literals exactly, spelling included.
                if (strHeader.Equals("Partal Exit Scanner"))
                {
                    CeveatScannerExtension.OpenCeveatScannerViewList(this, "Partal Exit Scanner", Constants.eAccessModule.CEVEATSCANNERVIEWLIST, "");
                }
                else if (strHeader.Equals("Level Break Scanner"))
                {
                    CeveatScannerExtension.OpenLevel_BreakCeveatScanner(this, "Level Break Scanner", Constants.eAccessModule.CEVEATSCANNERLEVELBREAK, "");
                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on ToolsCeveatScanner_Click >>Error Message >> ", ex);
            }  

        }

        #region "Load HunterLevelWatch Template"

        /// <summary>
        /// Opens or reuses the docked level-watch window. The key decides the path: a second call
        /// with the same key reuses the registered window, while a new key registers another window
        /// and repoints the field at it.
        /// </summary>
        public void CreateTradeHunterLevelWatchToolWindow(string toolWndKey, Constants.eAccessModule type, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    this.kx = new ToolWindow();
                    

                    // The shared KeyUp handler is attached only when the window is created, so a
                    // reused window never gets a second subscription.
                    this.kx.KeyUp += ToolWindow_KeyUp;

                    this.kx.AllowClose = true;
                    this.kx.AllowDock = true;
                    this.kx.AllowFloat = true;

                    this.kx.AllowHide = true;
                    // Hiding stays allowed, but the window cannot collapse into an auto-hide tab.
                    this.kx.CanAutoHide = false;

                    this.kx.IsHidden = false;
                    this.kx.CanAttach = true;
                    this.kx.CanRaft = true;
                    // Key is the value that ContainsKey and the indexer match on later calls, and
                    // XmlTagName takes the same string.
                    this.kx.XmlTagName = toolWndKey;
                    this.kx.Key = toolWndKey;


                    this.kx.ConstraintSize = 0;
                    this.kx.IsAutoHideAnimationSuspended = false;
                    // Registering the window in the dock site makes its key visible to later
                    // lookups.
                    dockSiteMain.ToolWindows.Add(this.kx);
                    // Open places the window as a tabbed document in the MDI container. This runs
                    // only on creation, so a reused window stays wherever the user docked or
                    // floated it.
                    this.kx.Open(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    // already exist
                    kx = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }

          
                if (type == Constants.eAccessModule.TRADEHUNTERLEVELWATCH)
                {
                    this.kx.Title = "Level Summery Scanner";
                }
                else
                {
                    this.kx.Title = "Level Summery Scanner";
                }

                // The flag is set on every call that gets this far, whether the window is new or
                // reused.
                Constants.IsTradeHunterLevelWatchOpen = true;
                // Declare runs on every call, including reuse, so the content assigned next is
                // whatever the client holds after that call.
                TradeTigerClient.Reference.InitTradeHunterLevelWatch();
                this.kx.Content = TradeTigerClient.Reference.tradehunterLevelWatch;
                // Activate brings a reused window to the front as well as a newly created one.
                kx.Activate();

                //UAT-Product
                UAT.UATModuleOpenTracker trackingobj11851 = (UAT.UATModuleOpenTracker)UATTableLogger.Instance.GetTrackingObject(TTUserTracking.TRADEHUNTERLEVELWATCH);
                trackingobj11851.LayoutName = "";
                UAT.UATLogger.Log(trackingobj11851);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception in CreateTradeHunterLevelWatchToolWindow; Error Message: ", ex);
            }
        }

        #endregion

        #region "Load Strategy Template"
        /// <summary>
        /// Hosts the client's thCeveatScanner under the Backtest title and records a back-test
        /// open, whatever the region name and method name suggest.
        /// </summary>
        public void CreateTHCeveatScannerToolWindow(string toolWndKey, Constants.eAccessModule type, string layoutName = "")
        {
            // Same create-or-reuse path as the level watch, with its own window field.
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time
                    this.ky = new ToolWindow();
                    

                    this.ky.KeyUp += ToolWindow_KeyUp;

                    this.ky.AllowClose = true;
                    this.ky.AllowDock = true;
                    this.ky.AllowFloat = true;
                    this.ky.AllowHide = true;
                    this.ky.CanAutoHide = false;
                    this.ky.IsHidden = false;
                    this.ky.CanAttach = true;
                    this.ky.CanRaft = true;
                    this.ky.XmlTagName = toolWndKey;
                    this.ky.Key = toolWndKey;
                    this.ky.ConstraintSize = 0;
                    this.ky.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.ky);
                    this.ky.Open(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    // already exist
                    ky = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;


                }
                // The title is the enum member name as ToString returns it.
                this.ky.Title = TradeHunter.eStrategyType.Caveat.ToString();
                // The scanner is initialized on every open, new or reused, before the client's
                // view is read as content.
                TradeTigerClient.Reference.InitCaveatScanner();
                this.ky.Content = TradeTigerClient.Reference.thCeveatScanner;
                ky.Activate();

                //UAT-Product
                UAT.UATModuleOpenTracker trackingobj11903 = (UAT.UATModuleOpenTracker)UATTableLogger.Instance.GetTrackingObject(TTUserTracking.TRADEHUNTERBACKTEST);
                trackingobj11903.LayoutName = "";
                UAT.UATLogger.Log(trackingobj11903);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception in CreateHunterCeveatScannerWindow; Error Message: ", ex);

            }

        }

        /// <summary>
        /// Hosts the client's thDatrScanner under the ForwardTest title and records a forward-test
        /// open.
        /// </summary>
        public void CreateTHDatrScannerToolWindow(string toolWndKey, Constants.eAccessModule type, string layoutName = "")
        {
            // Same create-or-reuse path as the other docked scanners, with its own window field.
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    this.kz = new ToolWindow();
                    

                    this.kz.KeyUp += ToolWindow_KeyUp;

                    this.kz.AllowClose = true;
                    this.kz.AllowDock = true;
                    this.kz.AllowFloat = true;

                    this.kz.AllowHide = true;
                    this.kz.CanAutoHide = false;

                    this.kz.IsHidden = false;
                    this.kz.CanAttach = true;
                    this.kz.CanRaft = true;
                    this.kz.XmlTagName = toolWndKey;
                    this.kz.Key = toolWndKey;
                    this.kz.ConstraintSize = 0;
                    this.kz.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.kz);
                    this.kz.Open(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    // already exist
                    kz = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;



                }
                // The title is the enum member name as ToString returns it.
                this.kz.Title = TradeHunter.eStrategyType.DATR.ToString();
              
                // The client declares its scanner object on each open, and the next line reads
                // whatever the client holds after that call.
                TradeTigerClient.Reference.DeclareDatrScannerObject();
                this.kz.Content = TradeTigerClient.Reference.thDatrScanner;
                kz.Activate();

                //UAT-Product
                UAT.UATModuleOpenTracker trackingobj11904 = (UAT.UATModuleOpenTracker)UATTableLogger.Instance.GetTrackingObject(TTUserTracking.TRADEHUNTERFORWRAD);
                trackingobj11904.LayoutName = "";
                UAT.UATLogger.Log(trackingobj11904);
            }

            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("Exception in HunterDshScanWatch; Error Message: ", ex);

            }
        }


        #endregion

        #region "Call Performance"
        #endregion

        #region "Trade Performance"
        #endregion

        #region "XLT Call Research Opt"
        /// <summary>
        /// Opens the dashboard through the extension helper with a fixed title and an empty layout
        /// name. There is no exception handling here.
        /// </summary>
        private void ToolsManagementDashboard_Click(object sender, RoutedEventArgs e)
        {
            MangamentExtensions.OpenManagementDashboard(this, "Management Dashboard", "");
        }


        /// <summary>
        /// Opens or reuses the docked XLT option-call window. The tab key tells the client what to
        /// open, and the client's xltoptCalls object becomes the content. The performance window
        /// below passes a different key but hosts that same object.
        /// </summary>
        public void CreateXltOptCallWatchToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    this.lc = new ToolWindow();
                    

                    this.lc.KeyUp += ToolWindow_KeyUp;

                    this.lc.AllowClose = true;
                    this.lc.AllowDock = true;
                    this.lc.AllowFloat = true;

                    this.lc.AllowHide = true;
                    this.lc.CanAutoHide = false;

                    this.lc.IsHidden = false;
                    this.lc.CanAttach = true;
                    this.lc.CanRaft = true;
                    this.lc.XmlTagName = toolWndKey;
                    this.lc.Key = toolWndKey;
                    this.lc.ConstraintSize = 0;
                    this.lc.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.lc);
                    this.lc.Open(tabbedMdiContainer, Direction.Content);
                }

                else
                {
                    // already exist
                    lc = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }
                // This key selects the calls tab. The performance window passes "XLT CALL
                // PERFORMANCE" instead.
                string TabKey = "XLT CALLS";
                TradeTigerClient.Reference.OpenXltOptionCalls(TabKey);
                this.lc.Title = "XLT Call OPT";
                this.lc.Content = TradeTigerClient.Reference.xltoptCalls;
                lc.Activate();

                // The tracker is fetched with code 1 and cast to a research-open record. Unlike
                // the trade-hunter windows, these research records log the caller's layout name.
                UAT.UATResearch_Open ores = (UAT.UATResearch_Open)UATTableLogger.Instance.GetTrackingObject(1);
                ores.LayoutName = layoutName;
                ores.ReportType = TTModules.XLT_CALL_RESEARCH;
                UAT.UATLogger.Log(ores);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on LoadXltCallWatchWindow >>Error Message >> ", ex);
            }
        }

        #endregion

        #region "XLT Call Research Opt Calls Performance"
        /// <summary>
        /// Follows the same path as the call window and differs only in tab key and title. Its
        /// content is the same client xltoptCalls object, after the client is asked to open the
        /// performance tab.
        /// </summary>
        public void CreateXltOptCallPerformanceToolWindow(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    this.ld = new ToolWindow();
                    

                    this.ld.KeyUp += ToolWindow_KeyUp;

                    this.ld.AllowClose = true;
                    this.ld.AllowDock = true;
                    this.ld.AllowFloat = true;

                    this.ld.AllowHide = true;
                    this.ld.CanAutoHide = false;

                    this.ld.IsHidden = false;
                    this.ld.CanAttach = true;
                    this.ld.CanRaft = true;
                    this.ld.XmlTagName = toolWndKey;
                    this.ld.Key = toolWndKey;
                    this.ld.ConstraintSize = 0;
                    this.ld.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.ld);
                    this.ld.Open(tabbedMdiContainer, Direction.Content);
                }

                else
                {
                    // already exist
                    ld = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }
                string TabKey = "XLT CALL PERFORMANCE";
                TradeTigerClient.Reference.OpenXltOptionCalls(TabKey);
                this.ld.Title = "XLT Performance";
                this.ld.Content = TradeTigerClient.Reference.xltoptCalls;
                ld.Activate();


                // Logged with the same call-research report type as the call window.
                UAT.UATResearch_Open ores = (UAT.UATResearch_Open)UATTableLogger.Instance.GetTrackingObject(1);
                ores.LayoutName = layoutName;
                ores.ReportType = TTModules.XLT_CALL_RESEARCH;
                UAT.UATLogger.Log(ores);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on LoadXltCallWatchWindow >>Error Message >> ", ex);
            }
        }

        #endregion

        #region "Management Dasboard"
        /// <summary>
        /// Opens or reuses the docked dashboard. Unlike the scanners, the client's dashboard is
        /// created only when it is absent, so reopening keeps the existing instance and whatever
        /// state it holds.
        /// </summary>
        public void CreateManagementDashboard(string toolWndKey, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    this.le = new ToolWindow();
                    this.le.KeyUp += ToolWindow_KeyUp;
                    // In addition to the shared KeyUp handler, Escape pressed in this window
                    // closes CAassignTraderList when it is not null. This runs on key down, so it
                    // happens before the shared handler sees the key release.
                    this.le.KeyDown += new KeyEventHandler((ss, ee) =>
                    {
                        if (ee.Key == Key.Escape)
                        {
                            if (CAassignTraderList != null)
                            {
                                CAassignTraderList.Close();
                            }
                        }
                    });

                    this.le.AllowClose = true;
                    this.le.AllowDock = true;
                    this.le.AllowFloat = true;

                    this.le.AllowHide = true;
                    this.le.CanAutoHide = false;

                    this.le.IsHidden = false;
                    this.le.CanAttach = true;
                    this.le.CanRaft = true;
                    this.le.XmlTagName = toolWndKey;
                    this.le.Key = toolWndKey;
                    this.le.ConstraintSize = 0;
                    this.le.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.le);
                    this.le.Open(tabbedMdiContainer, Direction.Content);
                }

                else
                {
                    // already exist
                    le = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }

                // Lazy creation: the first open finds null and creates the dashboard, and every
                // later open skips this and reuses the same object.
                if (TradeTigerClient.Reference.mgtDashBoard == null)
                {
                    TradeTigerClient.Reference.CreateManagementDashboard();
                }

                this.le.Title = "Management Dashboard";
                this.le.Content = TradeTigerClient.Reference.mgtDashBoard;
                le.Activate();

                // Logged as a research-open record with the call-research report type and the
                // caller's layout name.
                UAT.UATResearch_Open ores = (UAT.UATResearch_Open)UATTableLogger.Instance.GetTrackingObject(1);
                ores.LayoutName = layoutName;
                ores.ReportType = TTModules.XLT_CALL_RESEARCH;
                UAT.UATLogger.Log(ores);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on Load_XLTOptPerformanceWatchWindow >>Error Message >> ", ex);
            }
        }
        #endregion

        #region "Tool Window for Call Generation"


        #endregion

        #region "RohitScanner"

        /// <summary>
        /// Opens or reuses the docked scanner window and can also load a saved template. The client
        /// creates its scanner on every call before the view is read as content. A non-null
        /// template is then applied to that view, and if the client's view is null the template is
        /// skipped and only a debug line is written.
        /// </summary>
        public void CreateRohitScannerToolWindow(string toolWndKey, RohitScannerTemplate rsObj, string layoutName = "")
        {
            try
            {
                if (!dockSiteMain.ToolWindows.ContainsKey(toolWndKey))
                {
                    // first time

                    ToolWndRohitScanner = new ToolWindow();
                    // The shared KeyUp handler is attached only on creation, as in the other
                    // docked windows.
                    this.ToolWndRohitScanner.KeyUp += ToolWindow_KeyUp;

                    ToolWndRohitScanner.AllowClose = true;
                    ToolWndRohitScanner.AllowDock = true;
                    ToolWndRohitScanner.AllowFloat = true;

                    ToolWndRohitScanner.AllowHide = true;
                    ToolWndRohitScanner.CanAutoHide = false;

                    ToolWndRohitScanner.IsHidden = false;
                    ToolWndRohitScanner.CanAttach = true;
                    ToolWndRohitScanner.CanRaft = true;
                    ToolWndRohitScanner.XmlTagName = toolWndKey;
                    ToolWndRohitScanner.Key = toolWndKey;
                    ToolWndRohitScanner.ConstraintSize = 0;
                    ToolWndRohitScanner.IsAutoHideAnimationSuspended = false;
                    dockSiteMain.ToolWindows.Add(this.ToolWndRohitScanner);
                    ToolWndRohitScanner.Open(tabbedMdiContainer, Direction.Content);
                }
                else
                {
                    // already exist
                    this.ToolWndRohitScanner = dockSiteMain.ToolWindows[toolWndKey] as ToolWindow;
                }

                // Called on each open, for a new or reused window, before the content is read from
                // the client.
                TradeTigerClient.Reference.CreateRohitScanner();
                this.ToolWndRohitScanner.Title = "Arjun Scanner";

                this.ToolWndRohitScanner.Content = TradeTigerClient.Reference.RohitScanner;
                //Applying the template object for loading the default scan

                if (rsObj != null)
                {
                    // Guards against the client leaving its scanner unset after creation. The
                    // template is then not applied.
                    if (TradeTigerClient.Reference.RohitScanner != null)
                    {
                        TradeTigerClient.Reference.RohitScanner.AddItemsForLayout(rsObj);
                    }
                    else
                    {
                        GeneralEvents.Reference.Debug("TradeHunterManager.Instance().RohitScanner object is null");
                    }
                }

                // Activation comes after the template is applied, so the window comes forward with
                // that layout already added.
                ToolWndRohitScanner.Activate();

                //UAT-Product
                Constants.IsRohitScannerCallWatchOpen = true;
                // This tracker overload takes no code, and its result is cast to the scanner's
                // tracking record.
                UAT.UATRohitScanner ors = (UAT.UATRohitScanner)UATTableLogger.Instance.GetTrackingObject();
                ors.LayoutName = layoutName;
                ors.ReportType = TTModules.ROHITSCANNER;
                UAT.UATLogger.Log(ors);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException(">> Exception in CreateRohitScannerToolWindow >> Error Message: ", ex);
            }
        }


        /// <summary>
        /// Decides whether the strategy settings may open, based on the two segments' trade status
        /// and scrip-master download state. If the NC segment is in use (status not None), its
        /// master must be downloaded, or an alert shows and nothing opens. The BC segment must then
        /// be either unused or downloaded. Example: NC None with BC Downloaded opens the settings;
        /// NC in use while its master is still downloading alerts at the first check; NC None with
        /// BC in use but not downloaded falls through to the final alert.
        /// </summary>
        internal void RohitScanner_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (Constants.NCTradeStatus != Constants.TradeStatus.None)
                {
                    if (TradeTigerClient.Reference.FeedServerExchanges.NCExchange.MasterDownloadStatus != Constants.ScripMasterStatus.Downloaded)
                    {
                        NFOTradeHunterError.CreateAlert("NCFO Libraries are not connected (or) Scrip master is not yet downloaded. So we are opening Arjun Scanner in AMIBroker. If you want to use Arjun Scanner, kindly run NC/FO workspace and wait 10 minutes to download scrip master", this);
                        return;
                    }
                }
                if (Constants.BCTradeStatus == Constants.TradeStatus.None || TradeTigerClient.Reference.FeedServerExchanges.BCExchange.MasterDownloadStatus == Constants.ScripMasterStatus.Downloaded)
                {
                    // Opens the settings with no template and an empty layout name. The return
                    // skips the alert below.
                    StrategyExtensions.OpenStrategySetting(this, "StrategsSetting", null, "");

                    return;
                }

                // Reached only when the NC check passed but the BC segment is in use and its
                // master is not yet downloaded.
                NFOTradeHunterError.CreateAlert("NCFO Libraries are not connected (or) Scrip master is not yet downloaded. So we are opening Arjun Scanner in AMIBroker. If you want to use Arjun Scanner, kindly run NC/FO workspace and wait 10 minutes to download scrip master", this);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("> Exception on Load_RohitScanner >>Error Message >> ", ex);
            }
        }
        #endregion
    }
}
