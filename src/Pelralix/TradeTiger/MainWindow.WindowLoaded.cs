/*
 * Runs the main window's startup once it has loaded and rendered, and moves the dynamic report
 * control between its docked and floating tool windows. Window_Loaded wires the title bar and
 * timers. MainWindow_ContentRendered starts background work, restores saved settings, then loops
 * over load distributers to pick a connection path or show server selection, and finally builds
 * the docking layout and panels. OnReportActivation and OnReportTitle handle events raised through
 * DynamicView.Refference, which CreateDynamicReportTool subscribes once the shared
 * oDynamicRptControl exists. IsSingleInstance derives a per-install mutex name from the executable
 * path so a second copy from the same location sees the mutex already taken.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.TradeTigerLayer;
using MessageBoxEx = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Returns false when another process already holds the mutex. If building the name or
        /// creating the mutex throws, isNewInstance keeps its initial true and the method returns
        /// true.
        /// </summary>
        private static bool IsSingleInstance()
        {
            bool isNewInstance = true;
            try
            {
                try
                {
                    // Example trace: the directory C:\Program Files\App becomes C:-Program
                    // Files-App, then C:-Program-Files-App; Remove(1, 1) drops the character at
                    // index 1 (the drive colon here) to give C-Program-Files-App; appending
                    // App.exe gives C-Program-Files-AppApp.exe, and the last replace gives
                    // C-Program-Files-AppApp-exe.
                    string mutexName = Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath);
                    mutexName = mutexName.Replace('\\', '-');
                    mutexName = mutexName.Replace(' ', '-');
                    // Remove(1, 1) needs at least two characters; a shorter directory string
                    // throws, and the catch below logs it.
                    mutexName = mutexName.Remove(1, 1) + Path.GetFileName(System.Windows.Forms.Application.ExecutablePath);
                    mutexName = mutexName.Replace('.', '-');
                    // The mutex is requested as initially owned and kept in the
                    // singleInstanceMutex field, so it stays referenced after this method returns;
                    // out isNewInstance is false when the named mutex already existed.
                    singleInstanceMutex = new Mutex(true, mutexName, out isNewInstance);
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogWrite("Exception: " + ex.ToString());
                }
                if (!isNewInstance)
                    return false;
                return true;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Exception in single instance check: " + ex.ToString());
            }
            return false;
        }

        /// <summary>
        /// Creates the shared report control and subscribes this window to the
        /// DynamicView.Refference events. Each call adds another pair of subscriptions, so repeated
        /// calls would deliver each event more than once; OnReportActivation calls it only while
        /// oDynamicRptControl is null.
        /// </summary>
        private void CreateDynamicReportTool()
        {
            try
            {
                oDynamicRptControl = new DynamicReportControl();
                DynamicView.Refference.OnDynamicShowTittle += new DynamicView.OnDynamicShowTittleHandler(OnReportActivation);
                DynamicView.Refference.OnDynamicReqsend += new DynamicView.OnDynamicReqHandler(OnReportTitle);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex.ToString());
            }
        }

        /// <summary>
        /// Moves the one oDynamicRptControl instance between two hosts. When bwind is true it goes
        /// into the floating toolWndDynamicRepRun and the main content grid is collapsed. When
        /// false it goes back into the docked toolWndDynamicRep, the grid is shown again, and the
        /// run window is removed from the dock site and discarded.
        /// </summary>
        internal void OnReportActivation(bool bwind)
        {
            try
            {
                // The run window is built lazily with dragging, attaching, auto-hide and
                // top/bottom docking turned off. It can still dock left or right or float as a
                // raft.
                if (toolWndDynamicRepRun == null)
                {
                    toolWndDynamicRepRun = new ToolWindow();
                    toolWndDynamicRepRun.Name = "toolWndDynamicRepRun";
                    toolWndDynamicRepRun.Title = "Report Tool";
                    toolWndDynamicRepRun.TabText = "Report Tool";
                    toolWndDynamicRepRun.CanAttach = false;
                    toolWndDynamicRepRun.CanAutoHide = false;
                    toolWndDynamicRepRun.CanBorderDock = false;
                    toolWndDynamicRepRun.CanDrag = false;
                    toolWndDynamicRepRun.CanDockLeft = true;
                    toolWndDynamicRepRun.CanDockRight = true;
                    toolWndDynamicRepRun.CanDockTop = false;
                    toolWndDynamicRepRun.CanDockBottom = false;
                    toolWndDynamicRepRun.CanRaft = true;
                }
                if (oDynamicRptControl == null)
                {
                    CreateDynamicReportTool();
                }
                // In both branches the control is first detached from its current ToolWindow by
                // clearing that window's Content, because a WPF element can have only one parent
                // and assigning it to the other window while still attached would throw.
                if (bwind)
                {
                    ((ToolWindow)oDynamicRptControl.Parent).Content = null;
                    toolWndDynamicRepRun.CanClose = true;
                    toolWndDynamicRepRun.Content = oDynamicRptControl;
                    if (!tdsDocSiteRun.ToolWindows.Contains(toolWndDynamicRepRun))
                    {
                        tdsDocSiteRun.ToolWindows.Add(toolWndDynamicRepRun);
                        // The window is added and floated only the first time, at a fixed offset
                        // from screen centre with size 950 by 50. On a 1920 by 1080 primary screen
                        // it is placed at (960 - 790, 540 - 225) = (170, 315).
                        toolWndDynamicRepRun.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 790, (SystemParameters.PrimaryScreenHeight / 2) - 225), new Size(950, 50));
                    }
                    toolWndDynamicRepRun.Activate();
                    grdMainContent.Visibility = Visibility.Collapsed;
                }
                else
                {
                    ((ToolWindow)oDynamicRptControl.Parent).Content = null;
                    // The docked host is made non-closable so the control always keeps a home
                    // there after leaving the floating window.
                    toolWndDynamicRep.Content = oDynamicRptControl;
                    toolWndDynamicRep.CanClose = false;
                    // ActualHeight is 0 before the grid has been laid out. Only a grid that
                    // already has a measured height below 32 is raised to 32, so a restored main
                    // area is never shown as a thinner strip.
                    if (grdMainContent.ActualHeight != 0)
                    {
                        if (grdMainContent.ActualHeight < 32)
                        {
                            grdMainContent.Height = 32;
                        }
                    }
                    grdMainContent.Visibility = Visibility.Visible;
                    // Setting the field to null makes the next OnReportActivation(true) build a
                    // fresh ToolWindow instead of reusing the removed one.
                    bool isRemoved = tdsDocSiteRun.ToolWindows.Remove(toolWndDynamicRepRun);
                    toolWndDynamicRepRun = null;
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        /// <summary>
        /// Handles a report request raised with a report name and a message category. The
        /// DynamicRep name only registers and reads restoration state, then returns. Every other
        /// request is routed by strSM, either directly or after an unlock attempt.
        /// </summary>
        private void OnReportTitle(string repName, string strSM)
        {
            try
            {
                // C# switch on a string compares by value, so any repName other than
                // Constants.WindowName.DynamicRep falls through to the category routing below.
                if (repName != null)
                {
                    switch (repName)
                    {
                        case Constants.WindowName.DynamicRep:
                            CHRestorationManager.Register(this, "tiDynamicRep");
                            bool IsrestoreDynamicRepVisible = CHRestorationManager.GetValue(this, "tiDynamicRep", true);
                            bool IsDynamicRepVisible = Ticker.Restoration.RestoringDynamicReportView(MainWindow.Reference.UserSettingsWindow.tiDynamicRep);
                            return;
                    }
                }
                // The direct path needs both an unlocked terminal and the search report name
                // option checked. If either is missing, control goes to the unlock branch below,
                // not only when the terminal is locked.
                if (!Constants.IsTerminalLocked && MainWindow.Reference.IsSearchReportNameChecked())
                {
                    if (strSM != null)
                    {
                        switch (strSM)
                        {
                            // For the order book, the report is restored only when
                            // Constants.IsNewReport is set and repName matches one of the two
                            // literal names. Any other name, or a null one, opens nothing.
                            case MessageCategory.OrderBook:
                                if (Constants.IsNewReport)
                                {
                                    if (repName == null)
                                        return;
                                    switch (repName)
                                    {
                                        case "Backup/Restore":
                                            Ticker.Restoration.RestoringOpenOrderReport1(this, null, false);
                                            break;
                                        case "Open Orders":
                                            Ticker.Restoration.RestoringCompleteTradeBack(this, null, false);
                                            break;
                                    }
                                }
                                break;
                            case MessageCategory.OrderBook_FODerivativeField:
                            case MessageCategory.TradeBook_FODerivativeField:
                            case MessageCategory.OrderBook_FOField:
                            case MessageCategory.TradeBook_FOField:
                            case MessageCategory.TradeConfirmationReport_FODerivativeField:
                            case MessageCategory.TradeConfirmationReport_FOField:
                            case MessageCategory.TradeClosureReport:
                            case MessageCategory.TradeClosureReport_FODerivativeField:
                                // No null check guards repName here. A null name matches no case
                                // label, so it reaches default and opens the FO backup/restore
                                // report with strSM.
                                if (Constants.IsNewFOReport)
                                {
                                    switch (repName)
                                    {
                                        case Constants.WindowName.FillsView:
                                            Ticker.RestorationHandler.ActivateFOReportTool(this, ReportsName.FOFillsViewReport, null);
                                            break;
                                        case "Details View":
                                            Ticker.RestorationHandler.ActivateFOReportTool(this, ReportsName.FODetailsViewReport, strSM);
                                            break;
                                        default:
                                            Ticker.RestorationHandler.ActivateFOReportTool(this, ReportsName.FOBackUpRestoreReport, strSM);
                                            break;
                                    }
                                }
                                break;
                        }
                    }
                }
                else
                {
                    // UnlockProcess is called first, and the report is then opened only if
                    // IsUnlockSucces is true when it returns. This branch routes a narrower set of
                    // FO categories than the direct path, without the trade closure categories,
                    // and sends them to OrderReportEngine.OrderReport instead of
                    // ActivateFOReportTool.
                    TradeTigerClient.Reference.UnlockProcess(MessageCategory.UnlockTheTerminal);
                    if (IsUnlockSucces && strSM != null)
                    {
                        switch (strSM)
                        {
                            case MessageCategory.OrderBook:
                                if (Constants.IsNewReport)
                                {
                                    if (repName == null)
                                        return;
                                    switch (repName)
                                    {
                                        case "Backup/Restore":
                                            Ticker.Restoration.RestoringOpenOrderReport1(this, null, false);
                                            break;
                                        case "Open Orders":
                                            Ticker.Restoration.RestoringCompleteTradeBack(this, null, false);
                                            break;
                                    }

                                }
                                break;
                            case MessageCategory.OrderBook_FODerivativeField:
                            case MessageCategory.TradeBook_FODerivativeField:
                            case MessageCategory.OrderBook_FOField:
                            case MessageCategory.TradeBook_FOField:
                            case MessageCategory.TradeConfirmationReport_FODerivativeField:
                            case MessageCategory.TradeConfirmationReport_FOField:
                                bool OrderReportStatus = OrderReportEngine.OrderReport(this);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite("Exception in OnReportTitle: " + ex.ToString());
            }
        }


        /// <summary>
        /// Places the shared report control into the docked report window and makes that window
        /// non-closable, matching what the bwind false path of OnReportActivation does.
        /// </summary>
        public void CreateDynaicTool()
        {
            try
            {
                toolWndDynamicRep.Content = oDynamicRptControl;
                toolWndDynamicRep.CanClose = false;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex.ToString());
            }
        }

        public void CreateDynamicReportToolRun()
        {

        }

        /// <summary>
        /// Runs startup after the first render. It queues LaunchApplication, hooks download and
        /// certificate events, and restores settings. It then runs the connection loop, builds the
        /// docking layout and panels, and always hides the login window in the finally block, even
        /// after the early return or an exception.
        /// </summary>
        private void MainWindow_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                // LaunchApplication runs on a thread-pool thread, concurrently with the rest of
                // this method on the UI thread.
                bool result = ThreadPool.QueueUserWorkItem(new WaitCallback(LaunchApplication));

                OnDownloadFile += new Action<string, string>(DownloadAddOnonNavigatedTo);
                Gecko.LauncherDialog.Download += new EventHandler<Gecko.LauncherDialogEvent>(LauncherDialog_Download);

                if (Gecko.Xpcom.IsInitialized)
                {
                    // The certificate override handler can be attached only once Gecko's Xpcom
                    // layer is initialized; otherwise this subscription is skipped for the
                    // session.
                    Gecko.CertOverrideService.GetService().ValidityOverride += new EventHandler<Gecko.Events.CertOverrideEventArgs>(MainWindow_ValidityOverride);
                }

                UserSettingsXMLOperation.Register(FoldersPath.Reference);

                MainWindow.Reference.RestoreIfhasProperty();
                MainWindow.Reference.RestoreOldRestoreInfo();


                // The splash window is closed before the connection loop, so any message boxes or
                // login window shown by the loop appear without it.
                if (App.splashWindow != null) App.splashWindow.Close();

                try
                {
                    // Network availability is sampled once here. Every later check in the loop
                    // uses this cached value, not a fresh probe.
                    Constants.IsNetworkAvailable = NetworkInterface.GetIsNetworkAvailable();

                    Dictionary<string, TTConnectionInfo.CIspData> CurrentLDs = null;

                    // Only the NewHome, TradeTiger and RichBlue app IDs have a distributer table.
                    // For any other ID CurrentLDs stays null and Constants.IsLDAvailable keeps
                    // whatever value it already had.
                    if ((Constants.AppID == Constants.AppIDs.NewHome) || (Constants.AppID == Constants.AppIDs.TradeTiger))
                    {
                        CurrentLDs = TTConnectionInfo.TTConnectionInfo.NewHomeNetworkInfo;
                    }
                    else if (Constants.AppID == Constants.AppIDs.RichBlue)
                    {
                        CurrentLDs = TTConnectionInfo.TTConnectionInfo.RichBlueNetworkInfo;
                    }

                    if (CurrentLDs != null)
                        Constants.IsLDAvailable = CurrentLDs.Count > 0;

                    // Without a saved choice the default distributer
                    // Constants.MeghaLoadDistributer is used, so currentLDToSelect is never null
                    // when the loop starts.
                    if (Store.SelectedLD == null)
                        Store.SelectedLD = Constants.MeghaLoadDistributer;

                    var currentLDToSelect = Store.SelectedLD;
                    // The loop makes at most two passes. Every continue or fall-through to the
                    // next pass first sets currentLDToSelect to the default distributer, and each
                    // exit check on the default pass ends in break or return. Example: saved LD X
                    // fails, the second pass runs with the default, and any failure there shows
                    // server selection.
                    while (true)
                    {
                        var clientURL = string.Empty;
                        // clientURL stays empty when distributers are unavailable, when the table
                        // is null, or when the selected key is not in the table; GetBestProxy then
                        // receives an empty string.
                        if (Constants.IsLDAvailable)
                        {
                            if (CurrentLDs != null)
                            {
                                if (CurrentLDs.ContainsKey(currentLDToSelect))
                                {
                                    clientURL = CurrentLDs[currentLDToSelect].ISNAME;
                                }
                            }
                        }
                        else
                        {
                            Constants.IsAutoServerSelection = false;
                        }

                        // With multiple instances running or stay-logged-in off, no distributer is
                        // contacted. The scrip masters are downloaded in the background unless the
                        // ApplicationMode setting is 1, and the message board is opened.
                        if (IsMultiExeRunning || !this.IsStayLoggedIn())
                        {
                            if (System.Configuration.ConfigurationManager.AppSettings["ApplicationMode"] != null)
                            {
                                // A missing ApplicationMode setting skips the download. A
                                // non-numeric value makes Convert.ToInt32 throw, and the outer
                                // catch logs it and ends the loop.
                                if (Convert.ToInt32(System.Configuration.ConfigurationManager.AppSettings["ApplicationMode"]) != 1)
                                {
                                    bool isQueued = ThreadPool.QueueUserWorkItem(new WaitCallback(AllScripMasterDownloader));
                                }
                            }

                            CHRestorationManager.SetValue(this, Constants.WindowName.ServerSelection, true);
                            MessageBoardToolwindow.Open();
                            MessageBoardToolwindow.IsSelected = true;
                            MessageBoardToolwindow.Activate();
                            break;
                        }

                        try
                        {
                            // The result of EncryptTT410 is written to the hidden login field only
                            // when LoggedInData is present and the call returns a non-null value;
                            // a failure is logged and does not stop the loop.
                            if (LoggedInData != null && EncryptionModule.EncryptTT410(LoggedInData) != null)
                            {
                                hdnLoginDetails.Text = EncryptionModule.EncryptTT410(LoggedInData);
                            }
                        }
                        catch (Exception)
                        {
                            Logger.Logger.LogWrite("Failed to Update Login Details to hidden realme");
                        }

                        // The default is a tuple whose two items are null, so when no distributer
                        // is queried, or the query throws, the Item2 checks below treat it as
                        // having no response.
                        var response = new Tuple<List<ProxySet>, LoadBalancerResponse>(null, null);
                        if (Constants.IsLDAvailable)
                        {
                            try
                            {
                                Logger.Logger.LogWrite($"Getting Best Proxy via LD on FirstTime {currentLDToSelect}");
                                Constants.AppLogger.Info($"Getting Best Proxy via LD on FirstTime {currentLDToSelect}");
                                // The distributer URL is built from the web key of LoggedInData,
                                // and Constants.LDLoginID keeps that same URL for later use.
                                response = LoadDistributer.GetBestProxy(LoadDistributer.LDURLWithGUID(EncryptionModule.GetWebKeyID(LoggedInData)), clientURL);
                                Constants.LDLoginID = LoadDistributer.LDURLWithGUID(EncryptionModule.GetWebKeyID(LoggedInData));
                            }
                            catch (Exception)
                            {
                                Logger.Logger.LogWrite($"Failed to Update Login Details to LD [Account Changed]");
                            }
                        }

                        if (Constants.IsNetworkAvailable && Constants.IsLDAvailable)
                        {
                            if (response != null && response.Item2 != null)
                            {
                                // A WARNING code shows its data on the order confirmation board
                                // and in a message box, then returns from the whole method. The
                                // remaining startup steps after the loop are skipped, but the
                                // finally block still hides the login window.
                                if (response.Item2.ErrorCode == "WARNING")
                                {
                                    MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard(response.Item2.Data);
                                    MessageBoxEx.MessageBoxResult warningResult = MessageBoxEx.Show(response.Item2.Data, Constants.AppTitle, MessageBoxEx.MessageBoxButton.OK, MessageBoxEx.MessageBoxIcon.Warning, MessageBoxEx.SetButtonFocus.None);
                                    return;
                                }
                            }
                        }

                        if (Constants.IsNetworkAvailable && Constants.IsLDAvailable)
                        {
                            if (response != null && response.Item2 != null)
                            {
                                // Any error code other than DOWN or WARNING counts as a failure of
                                // the current distributer. A non-default distributer is retried
                                // once with the default. On the default the user sees the
                                // connectivity warning with automatic server selection turned off.
                                if (response.Item2.ErrorCode != "DOWN")
                                {
                                    if (currentLDToSelect != Constants.MeghaLoadDistributer)
                                    {
                                        Constants.AppLogger.Info($"Process Failed via LD:{currentLDToSelect}");
                                        Logger.Logger.LogWrite($"Process Failed via LD, switching to default LD:{currentLDToSelect}");
                                        currentLDToSelect = Constants.MeghaLoadDistributer;
                                        continue;
                                    }

                                    Logger.Logger.LogWrite("Process Failed via default LD");
                                    Constants.AppLogger.Info("Process Failed via default LD, showing server selection");
                                    this.ModeDisplay("Warning", "Connectivity issue...!", Brushes.Red);
                                    // The login window is created on demand, because the server
                                    // selection state set just below is applied to
                                    // MainWindow.Reference.LoginWindow.
                                    if (MainWindow.Reference.LoginWindow == null)
                                    {
                                        this.OpenLoginWindow(null, null);
                                    }
                                    Constants.IsAutoServerSelection = false;
                                    MainWindow.Reference.LoginWindow.IsAutoServerSelection = false;
                                    bool isServerSelectionVisible = CHRestorationManager.GetValue(this, Constants.WindowName.ServerSelection, true);
                                    break;
                                }
                            }
                        }

                        // Auto login goes ahead when distributers are unavailable, or when they
                        // are available and a response object came back; in both cases the active
                        // user is taken from the web key and the stay-logged-in request is sent.
                        // Auto login with distributers available but no response ends in
                        // FailedToConnectMessage.
                        if (Constants.IsNetworkAvailable && Constants.IsAutoLoggedIn)
                        {
                            if (((Constants.IsLDAvailable) && response != null && response.Item2 != null) || Constants.IsLDAvailable == false)
                            {
                                Store.ActiveUser = EncryptionModule.GetWebKeyID(LoggedInData);
                                SendStayLoggedInRequest(false);
                                break;
                            }

                            Constants.AppLogger.Info($"Process Failed via LD:{currentLDToSelect}");
                            Logger.Logger.LogWrite($"Process Failed via LD [AutoLogin]:{currentLDToSelect}");
                            FailedToConnectMessage();
                            break;
                        }

                        // With no network, server selection is shown on the first pass whatever
                        // distributer was selected.
                        if (Constants.IsNetworkAvailable == false)
                        {
                            FailedToConnectMessage();
                            break;
                        }

                        // Reaching this point on the default distributer ends the loop with server
                        // selection; on any other distributer the loop falls through to retry with
                        // the default.
                        if (currentLDToSelect == Constants.MeghaLoadDistributer)
                        {
                            Constants.AppLogger.Info($"Process Failed via LD:{currentLDToSelect}");
                            Logger.Logger.LogWrite($"Process Failed via default LD:{currentLDToSelect}");
                            FailedToConnectMessage();
                            break;
                        }

                        Constants.AppLogger.Info($"Process Failed via LD:{currentLDToSelect}");
                        Logger.Logger.LogWrite($"Process Failed via LD, retrying with default LD:{currentLDToSelect}");
                        currentLDToSelect = Constants.MeghaLoadDistributer;
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogWrite("Process Failed: MainWindow:405 [Startline]\n" + ex.ToString());
                }

                // This remaining setup runs after the loop exits by break or by an exception, but
                // not after the WARNING return.
                UpdateLayout();
                PreviewKeyDown += MainWindow_PreviewKeyDown;
                PreviewKeyUp += MainWindow_PreviewKeyUp;
                // The layout serializer is configured before LoadLayoutSettings runs below, so
                // loading a saved layout uses these behaviours: tool windows only, with both
                // document and tool windows set to AutoCreate.
                dockSiteLayoutSerializer.SerializationBehavior = DockSiteSerializationBehavior.ToolWindowsOnly;
                dockSiteLayoutSerializer.DocumentWindowDeserializationBehavior = DockingWindowDeserializationBehavior.AutoCreate;
                dockSiteLayoutSerializer.ToolWindowDeserializationBehavior = DockingWindowDeserializationBehavior.AutoCreate;
                this.ShapedBeginSignalR();
                CreateLoadRemoveScripList();
                this.SetLDHomeWatchLists(false);
                // The UI and home tabs start disabled here; this method does not enable them
                // again.
                this.IsUIEnabled(false);
                this.EnableHomeTabs(false);
                RestoreWindowState();
                this.LoadPanels();
                this.ShowHomeNew();
                ResearchMessage.Visibility = Visibility.Visible;
                MainWindow.Reference.DiaplayNotification();
                if (MessageBoardToolwindow != null)
                {
                    MessageBoardToolwindow.Activate();
                }
                IndicesStaticData.Register(MainWindow.Reference);
                APISettingsControl.Reference.BtnHide.Click += new RoutedEventHandler(BtnHide_Click);

                LoadLayoutSettings();
                // RestoreIfhasProperty runs a second time, after LoadLayoutSettings, so restored
                // properties are applied on top of the loaded layout as well as at startup.
                RestoreIfhasProperty();

                DownloadFile.OnChangeIntimation += new Action<eDownloadFileListType>(DownloadFile_OnChangeIntimation);
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
            finally
            {
                MainWindow.Reference.HideLoginwindow();
            }
        }

        /// <summary>
        /// Opens server selection after a failed connection. Unlike the connectivity warning path
        /// in the loop, it sets automatic server selection on: the global flag is set only when
        /// distributers are available, while the login window's flag is set whenever that window
        /// exists.
        /// </summary>
        private void FailedToConnectMessage()
        {
            try
            {
                if (MainWindow.Reference.LoginWindow == null)
                {
                    this.OpenLoginWindow(null, null);
                }
                if (Constants.IsLDAvailable)
                {
                    Constants.IsAutoServerSelection = true;
                }
                if (MainWindow.Reference.LoginWindow != null)
                {
                    MainWindow.Reference.LoginWindow.IsAutoServerSelection = true;
                }
                else
                {
                    Logger.Logger.LogWrite("Server selection window is not available");
                }
                // The ServerSelection value is read with a default of true; the result is not used
                // further in this method.
                bool isServerSelectionVisible = CHRestorationManager.GetValue(this, Constants.WindowName.ServerSelection, true);
                Logger.Logger.LogWrite("Server selection shown after connection failure");
            }
            catch (Exception)
            {
                Logger.Logger.LogWrite("Failed to show server selection after connection failure");
            }
        }

        /// <summary>
        /// Restores the touch line view on the UI thread. When raised from another thread,
        /// Dispatcher.Invoke runs the restore synchronously, so the caller waits until the restore
        /// finishes.
        /// </summary>
        private void BtnHide_Click(object sender, RoutedEventArgs e)
        {
            if (Dispatcher.CheckAccess() == false)
            {
                object result = Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate ()
                {
                    Ticker.Restoration.RestoringTouchLine(tdsDocSiteRun);
                });
            }
            else
            {
                Ticker.Restoration.RestoringTouchLine(tdsDocSiteRun);
            }
        }

        /// <summary>
        /// InitializeTitleBar has its own catch, so the outer catch here is a second guard.
        /// PopulateTimerAndAdd runs whether title bar setup succeeded or not.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                InitializeTitleBar();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex.Message);
            }
            Utility.PopulateTimerAndAdd();
        }

        /// <summary>
        /// Looks up the title bar's parts by name inside titleBarControl's template, which needs
        /// that template to have been applied. It then sets the logo and login text, wires the
        /// window buttons, and configures the one-second timers.
        /// </summary>
        private void InitializeTitleBar()
        {
            try
            {
                imLogoImage = (Image)titleBarControl.Template.FindName("imLogoImage", titleBarControl);
                imLogoBitmap = new BitmapImage();
                // UriSource must be set between BeginInit and EndInit. If building the Uri fails,
                // EndInit runs with no source, which BitmapImage rejects by throwing. The outer
                // catch then logs it and skips the rest of this setup, including the timers.
                imLogoBitmap.BeginInit();
                try
                {
                    // RichBlue gets its own icon; every other app ID uses the default icon.
                    if (Constants.AppID == Constants.AppIDs.RichBlue)
                    {
                        imLogoBitmap.UriSource = new Uri("pack://application:,,,/resource/MAIN_UISETTINGS_BARICONS_NEW/App_Icon_16x16-tiger.ico");
                    }
                    else
                    {
                        imLogoBitmap.UriSource = new Uri("pack://application:,,,/resource/MAIN_UISETTINGS_BARICONS_NEW/App_Icon_16x16.ico");
                    }
                }
                catch (Exception exception)
                {
                    Logger.Logger.LogWrite(exception.ToString());
                }
                imLogoBitmap.EndInit();
                imLogoImage.Source = imLogoBitmap;

                lbLoginTime = (TextBlock)titleBarControl.Template.FindName("lbLoginTime", titleBarControl);
                lbLoginDateTime = (TextBlock)titleBarControl.Template.FindName("lbLoginDateTime", titleBarControl);
                // The login text uses a different prefix for RichBlue and the Last login label for
                // all other app IDs, each followed by PELRALIX.LastLoginDate.
                if (lbLoginTime != null)
                {
                    if (Constants.AppID == Constants.AppIDs.RichBlue)
                    {
                        lbLoginTime.Text = "wWOW " + PELRALIX.LastLoginDate;
                    }
                    else
                    {
                        lbLoginTime.Text = "Last login: " + PELRALIX.LastLoginDate;
                    }
                }

                btnClose = (Button)titleBarControl.Template.FindName("btnClose", titleBarControl);
                if (btnClose != null)
                {
                    btnClose.Click += new RoutedEventHandler(btnClose_Click);
                }
                btnMinimize = (Button)titleBarControl.Template.FindName("btnMinimize", titleBarControl);
                if (btnMinimize != null)
                {
                    btnMinimize.Click += new RoutedEventHandler(btnMinimize_Click);
                }
                dpHeaderSwitch = (DockPanel)titleBarControl.Template.FindName("dpHeaderSwitch", titleBarControl);
                dpHeaderSwitch.MouseLeftButtonDown += new MouseButtonEventHandler(TitleBar_MouseLeftButtonDown);
                // Close, minimize, restore and maximize are each wired only when FindName returns
                // the button, and dragging is wired through the header panel's left mouse button.
                btnRestore = (Button)titleBarControl.Template.FindName("btnRestore", titleBarControl);
                if (btnRestore != null)
                {
                    btnRestore.Click += new RoutedEventHandler(btnRestore_Click);
                }
                btnMaximize = (Button)titleBarControl.Template.FindName("btnMaximize", titleBarControl);
                btnMaximize.Visibility = Visibility.Collapsed;
                if (btnMaximize != null)
                {
                    btnMaximize.Click += new RoutedEventHandler(btnMaximize_Click);
                }

                // Tick handlers are attached to three timers, and all four get a one-second
                // interval. TimerTSHeartBeat gets no handler here, and only timerTick is started;
                // for a DispatcherTimer, setting IsEnabled to true already starts it, so the Start
                // call that follows changes nothing.
                timerTick.Tick += new EventHandler(timerTick_Tick);
                UnlockTimerTick.Tick += new EventHandler(UnlockTimerTick_Tick);
                TimerFSHeartBeat.Tick += new EventHandler(TimerFSHeartBeat_Tick);
                UnlockTimerTick.Interval = new TimeSpan(0, 0, 1);
                TimerTSHeartBeat.Interval = new TimeSpan(0, 0, 1);
                TimerFSHeartBeat.Interval = new TimeSpan(0, 0, 1);
                timerTick.Interval = new TimeSpan(0, 0, 1);
                timerTick.IsEnabled = true;
                timerTick.Start();
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex);
            }
        }

        /// <summary>
        /// Forces the window to the Normal state; any failure is only logged.
        /// </summary>
        private void RestoreWindowState()
        {
            try
            {
                WindowState = WindowState.Normal;
            }
            catch (Exception ex)
            {
                Logger.Logger.LogWrite(ex.ToString());
            }
        }
    }

}
