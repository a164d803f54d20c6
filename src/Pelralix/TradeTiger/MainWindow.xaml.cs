/*
 * Hosts the main window's startup and its reaction to network changes. The static constructor runs
 * once before the first window is built: it fixes the working directory, may end the process if
 * another copy is running, and logs the start. The instance constructor reads browser and render
 * settings, loads the shared styles and the saved theme, sizes the window to the screen's work
 * area, and wires the handlers below. The network handler waits up to five seconds for market
 * data, then either reconnects or shuts down the trading and feed links. Its UI changes are sent
 * to the dispatcher whenever it runs off the UI thread.
 */
namespace Pelralix.TradeTiger
{
    using System;
    using System.Collections.Generic;
    using System.Configuration;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Net.NetworkInformation;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Automation.Peers;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Interop;
    using System.Windows.Media;
    using System.Windows.Threading;
    using ActiproSoftware.Windows.Controls.Docking;
    using ActiproSoftware.Windows.Controls.Docking.Serialization;
    using Global;
    using System.Windows.Forms.Integration;
    using DataModel;
    using Subcription = Pelralix.TradeTiger.Global.Subcription;
    using Pelralix.TradeTiger.Order;
    using Indices;
    using Chart;
    using AddScrip;
    using PriceAlert;
    using AdvancedMarketSummary;
    using ExchangeIndices;
    using Research;
    using UserSettings;
    using OrderReport;
    using AdminReport;
    using TraderLibrary;
    using TradeTigerLayer;
    using Downloader;
    using MarketWatch;
    using OptionChain;
    using OptionCalculator;
    using BulkOrder;
    using RelativeStrength;
    using AlertToTrade;
    using SpanCalculator;
    using System.ServiceModel;
    using MarketDepth;
    using Microsoft.Win32;
    using Pelralix.TradeTiger.Ignite;
    using Pelralix.TradeTiger.Links;
    using Pelralix.TradeTiger.MenuContainer;
    /// <summary>
    /// This classis for check the Main window screen
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// Backing field for LogOffReq; the constructor fills it with a new request, so it is not
        /// null once the window has been built unless a caller sets it to null.
        /// </summary>
        private Pelralix.TradeTiger.DataModel.LogOffRequest logOffReq;
        /// <summary>
        /// Logout Request Data.
        /// </summary>
        public Pelralix.TradeTiger.DataModel.LogOffRequest LogOffReq
        {
            get { return this.logOffReq; }
            set { this.logOffReq = value; }
        }

        /// <summary>
        /// Lock object taken by the network handler around each write of
        /// Constants.IsNetworkAvailable, both on a normal change and in its failure path.
        /// </summary>
        private object objnetworkAvailable = new object();

        #region Main Window Constructor

        /// <summary>
        /// Initializes the main window.
        /// </summary>
        public MainWindow()
        {
            try
            {
                // A missing CheckAddOns key counts the same as "true"; any other value skips both
                // browser checks and leaves the browser flags unchanged.
                string addOnsSetting = ConfigurationManager.AppSettings["CheckAddOns"];
                if (addOnsSetting == null || addOnsSetting == "true")
                {
                    string webview2Setting = ConfigurationManager.AppSettings["UseWebview2"];
                    // With UseWebview2 set to "true", both browser flags are set without calling
                    // CheckAddOnsAvailable, so IsAddOnsAvailable is not updated on this path.
                    if (webview2Setting != null && webview2Setting == "true")
                    {
                        Pelralix.TradeTiger.Global.Constants.IsGeckoBrowEnabled = true;
                        Pelralix.TradeTiger.Global.Constants.IsWebview2Enabled = true;
                        Constants.Logger.LogInfo("Gecko and Webview2 browser enabled");
                    }
                    else
                    {
                        // The add-on check decides whether the Gecko browser is used; if no
                        // add-ons are found, that browser stays disabled.
                        Pelralix.TradeTiger.Global.Constants.IsAddOnsAvailable = CheckAddOnsAvailable();
                        Pelralix.TradeTiger.Global.Constants.IsGeckoBrowEnabled = Pelralix.TradeTiger.Global.Constants.IsAddOnsAvailable;
                        Constants.Logger.LogInfo("Add-ons available: " + Pelralix.TradeTiger.Global.Constants.IsGeckoBrowEnabled.ToString());
                    }
                }

                this.LogOffReq = new Pelralix.TradeTiger.DataModel.LogOffRequest();
                LoggedInData = new Pelralix.TradeTiger.Global.StayLoggedIn();
                // ContentRendered fires after the window's first render, so its handler runs later
                // than the rest of this constructor.
                this.ContentRendered += new EventHandler(MainWindow_ContentRendered);
                // With RestoreFocusMode.None, WPF does not move keyboard focus back to a
                // remembered element when the window is activated again.
                Keyboard.DefaultRestoreFocusMode = RestoreFocusMode.None;
                resource = new ResourceDictionary();
                resource.Source = new Uri("pack://application:,,,/Resources/CommonStyles.xaml", UriKind.Absolute);

                try
                {
                    // FindResource throws when the key is missing; the catch below logs that and
                    // leaves the default icon, so a missing icon does not stop startup. The icon
                    // is looked up before CommonStyles is merged below, so its key has to come
                    // from resources that are already loaded.
                    if (Global.Constants.AppID == Global.Constants.AppIDs.Desktop)
                    {
                        this.Icon = (ImageSource)this.FindResource("AppIconSecondary");
                    }
                    else
                    {
                        this.Icon = (ImageSource)this.FindResource("AppIcon");
                    }
                }
                catch (Exception ex)
                {
                    Constants.Logger.LogInfo(ex.ToString());
                }

                Application.Current.Resources.MergedDictionaries.Add(resource);
                System.Windows.Forms.Application.EnableVisualStyles();
                // The named controls used below (lblVersion, dockSiteMain, the theme menu items,
                // and so on) exist only after InitializeComponent. Any code that touches them must
                // stay below this line.
                this.InitializeComponent();

                try
                {
                    // The title depends on the same AppID test as the icon: the Desktop id gets
                    // the "Lite Version" prefix.
                    if (Global.Constants.AppID == Global.Constants.AppIDs.Desktop)
                    {
                        this.Title = "Lite Version " + Constants.tradetigerVersion;
                    }
                    else
                    {
                        this.Title = "Version " + Constants.tradetigerVersion;
                    }
                }
                catch (Exception ex)
                {
                    Constants.Logger.LogInfo(ex.ToString());
                }

                // The version label is written here, after InitializeComponent has created
                // lblVersion.
                lblVersion.Content = Constants.tradetigerVersion.ToString();
                dockSiteMain.WindowClosing += new EventHandler<DockingWindowEventArgs>(dockManager_WindowClosing);
                // The market watch menus' items, and through InitializeContextMenuEventsForStrategyMarketWatch the
                // strategy watch's (InitializeContextMenuEvents; nothing else calls it, so it is called once here).
                InitializeContextMenuEvents();
                // The ribbon items' copies on the quick access toolbar (Ribbon_Clone handles each item's clone
                // event, which bubbles to the ribbon).
                ribbonMain.AddHandler(Microsoft.Windows.Controls.Ribbon.RibbonQuickAccessToolBar.CloneEvent, new Microsoft.Windows.Controls.Ribbon.RibbonQuickAccessToolBarCloneEventHandler(Ribbon_Clone));
                // Keeps a reference to this window, and registers it with Utility as the parent
                // for WPF dialogs.
                mainWindow = this;
                Pelralix.TradeTiger.Global.Utility.WPFParent = this;

                try
                {
                    // Each known theme applies a skin, a style and a grid theme, and disables that
                    // theme's own menu and button items. An unknown name matches no case, so no
                    // skin is applied and every theme item stays enabled.
                    string currentTheme = Pelralix.TradeTiger.Global.Themes.CurrentTheme;
                    switch (currentTheme)
                    {
                        case "Black":
                            Themes.ApplySkin("BlackSkin");
                            Themes.ApplyStyle("DarkStyle");
                            mniHomeBlack.IsEnabled = false;
                            mniSettingsBlack.IsEnabled = false;
                            // For Black, the dark grid theme is skipped when Control or Shift
                            // alone is held down while the window is built. For example, starting
                            // with Ctrl held keeps whatever grid theme is already loaded.
                            if (Keyboard.Modifiers != ModifierKeys.Control && Keyboard.Modifiers != ModifierKeys.Shift)
                            {
                                Themes.ApplyGridTheme("DarkGrid");
                            }
                            break;
                        case "Blue":
                            Themes.ApplySkin("BlueSkin");
                            Themes.ApplyStyle("LightStyle");
                            mniHomeBlue.IsEnabled = false;
                            mniSettingsBlue.IsEnabled = false;
                            Themes.ApplyGridTheme("BlueGrid");
                            break;
                        case "Silver":
                            Themes.ApplySkin("SilverSkin");
                            Themes.ApplyStyle("LightStyle");
                            mniHomeSilver.IsEnabled = false;
                            mniSettingsSilver.IsEnabled = false;
                            Themes.ApplyGridTheme("LightGrid");
                            break;
                        case "White":
                            Themes.ApplySkin("WhiteSkin");
                            Themes.ApplyStyle("WhiteStyle");
                            mnuThemeWhite.IsEnabled = false;
                            btnThemeWhite.IsEnabled = false;
                            Themes.ApplyGridTheme("LightGrid");
                            break;
                    }
                }
                catch (Exception ex)
                {
                    Constants.Logger.LogException(ex);
                }

                // The window covers the work area (the screen minus the taskbar) and may be shrunk
                // to half of it. For example, a 1920 x 1040 work area gives a 960 x 520 minimum.
                Rect workArea = SystemParameters.WorkArea;
                this.Width = workArea.Width;
                workArea = SystemParameters.WorkArea;
                this.Height = workArea.Height;
                workArea = SystemParameters.WorkArea;
                this.Left = workArea.Left;
                workArea = SystemParameters.WorkArea;
                this.Top = workArea.Top;
                workArea = SystemParameters.WorkArea;
                this.MinWidth = workArea.Width / 2d;
                workArea = SystemParameters.WorkArea;
                this.MinHeight = workArea.Height / 2d;
                // CanMinimize lets the user minimize and restore the window, but not resize or
                // maximize it.
                this.ResizeMode = ResizeMode.CanMinimize;

                ResearchMessage = researchMessageControl;
                // The research control asks this window for browser hosts through OnCreateNewHost,
                // which returns null when no host can be made.
                ResearchMessage.GetBrowser = new Func<BrowserOptions, WindowsFormsHost>(OnCreateNewHost);
                this.MessageBoard = messageBoardControl;
                Application.Current.Resources.MergedDictionaries.Add(xamlDoc);
                MessageBoardToolwindow.Title = "Message Board";
                // The UI culture follows the name of the culture the current thread had at
                // startup.
                this.ApplyCulture(Thread.CurrentThread.CurrentCulture.Name);
                statusPanel.Visibility = Visibility.Collapsed;
                this.StateChanged += new EventHandler(MainWindow_StateChanged);
                this.Activated += new EventHandler(MainWindow_Activated);

                string renderMode = ConfigurationManager.AppSettings["RenderMode"];
                if (renderMode != null)
                {
                    // "3" or "software" (in any letter case) switches the whole process to
                    // software rendering. Any other value, or no key, keeps the default hardware
                    // rendering.
                    if (renderMode == "3" || renderMode.ToLower() == "software")
                    {
                        RenderOptions.ProcessRenderMode = RenderMode.SoftwareOnly;
                    }
                }

                // Subscription requests raised by SubscriptionManager are routed to
                // SubCriberNetWindows, which only acts on requests to show a window.
                Pelralix.TradeTiger.Global.Subcription.SubscriptionManager.Reference.AddSubscription += new Pelralix.TradeTiger.Global.Subcription.SubscriptionManager.AddSubscriptionagrs(SubCriberNetWindows);
                Utility.RegisterMainWindow(this);
                // NetworkAvailabilityChanged is a static event. The handler keeps this window
                // referenced and can run on a thread other than the UI thread.
                NetworkChange.NetworkAvailabilityChanged += new NetworkAvailabilityChangedEventHandler(NetworkChange_NetworkAvailabilityChanged);
                // These two settings are written after the checks above have read them, so they do
                // not change the browser choice made during this run.
                Utility.UpdateAppSetting("BrowserMode", "Webview2", false);
                Utility.UpdateAppSetting("UseWebview2", "true", true);
            }
            catch (Exception ex)
            {
                // Any failure above is logged and construction ends there, so the window can open
                // with only part of this setup done.
                Constants.Logger.LogInfo(ex.ToString());
            }
        }

        /// <summary>
        /// Runs once, before the first MainWindow is created. Environment.Exit here ends the whole
        /// process before any window appears.
        /// </summary>
        static MainWindow()
        {
            try
            {
                try
                {
                    // The working directory is set to the executable's folder so that relative
                    // file paths resolve next to the program, whatever folder it was started from.
                    Directory.SetCurrentDirectory(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));
                    if (!AddModuleFileExists())
                    {
                        // When the module file check fails, the app is marked as a multi-exe run.
                        IsMultiExeRunning = true;
                    }
                }
                catch (Exception ex)
                {
                    Pelralix.TradeTiger.Global.Constants.Logger.LogException(ex);
                }

                // In non-installed mode, a second copy of the same executable name shows a notice
                // and the process exits at once. The check applies when there are no arguments or
                // when the first argument (the executable path) contains SingleExeName.
                if (Environment.GetCommandLineArgs().Length == 0 || Environment.GetCommandLineArgs()[0].Contains(Constants.SingleExeName))
                {
                    if (!Utility.IsInstalledMode())
                    {
                        if (System.Diagnostics.Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName)).Length > 1)
                        {
                            MessageBoxResult result = MessageBox.Show(Pelralix.TradeTiger.Global.Constants.ProductName + " application is already running.", Pelralix.TradeTiger.Global.Constants.ProductName, MessageBoxButton.OK, MessageBoxImage.Information);
                            Environment.Exit(0);
                            return;
                        }
                    }
                }

                // In installed mode, a second copy is asked whether to continue; any answer other
                // than Yes exits the process.
                if (Utility.IsInstalledMode() && Process.GetProcessesByName(System.IO.Path.GetFileNameWithoutExtension(System.Diagnostics.Process.GetCurrentProcess().MainModule.FileName)).Length > 1)
                {
                    MessageBoxResult result = MessageBox.Show("TradeTiger.QA.exe" + Pelralix.TradeTiger.Global.Constants.ProductName + "application is already running. Do you want to launch new instance now?" + " in " + System.Windows.Forms.Application.ExecutablePath, Pelralix.TradeTiger.Global.Constants.ProductName, MessageBoxButton.YesNo, MessageBoxImage.Information);
                    if (result != MessageBoxResult.Yes)
                    {
                        Environment.Exit(0);
                        return;
                    }
                }

                Directory.SetCurrentDirectory(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath));

                // The executable file's last-write and creation times are logged along with the
                // version, so the log shows which build started.
                System.IO.FileInfo fInfo = new System.IO.FileInfo(System.Windows.Forms.Application.ExecutablePath);
                Constants.Logger.LogInfo("Started Application Version: " + Constants.tradetigerVersion + " Compiled on: " + fInfo.LastWriteTime.ToString() + " Created on: " + fInfo.CreationTime.ToString());
                Constants.Logger.LogInfo("Started Application at:" + Global.Constants.StartUpApplicationPath);
                // The start date comes from the exchange clock, not the local clock.
                Global.Constants.AppStartDate = Global.Constants.ExchangeTime;
                fInfo = null;
            }
            catch (System.SystemException excp)
            {
                Pelralix.TradeTiger.Global.Constants.Logger.LogException(excp);
            }
            catch (System.ApplicationException excp)
            {
                Pelralix.TradeTiger.Global.Constants.Logger.LogException(excp);
            }
            catch (Exception excp)
            {
                Pelralix.TradeTiger.Global.Constants.Logger.LogException(excp);
            }
        }
        #endregion

        private System.Windows.Threading.DispatcherTimer dispatcherTimer = new System.Windows.Threading.DispatcherTimer();

        /// <summary>
        /// Layout Serialization
        /// </summary>
        DockSiteLayoutSerializer layoutSerializer = new DockSiteLayoutSerializer();

        /// <summary>
        /// Previous Layout
        /// </summary>
        string previousLayout = string.Empty;
        
        /// <summary>
        /// Opened alert windows.
        /// </summary>
        List<AlertWindow> lstAlertWindows = new List<AlertWindow>();

        /// <summary>
        /// Tool windows list.
        /// </summary>
        List<ToolWindow> lstToolWindows = new List<ToolWindow>();

        bool isInitialState = true;

        string currentLayoutName = string.Empty;

        System.Windows.ResourceDictionary xamlDoc = new System.Windows.ResourceDictionary();

        string demoPath = Global.Constants.MovingTrendAppPath + (@"resources\en_glas.txt");

        string livePath = Global.Constants.MovingTrendAppPath + (@"resources\glas.txt");


        #region Global Variables to static


        /// <summary>
        /// Menu  Market Watch Menu Button Menu Item.
        /// </summary>
        Dictionary<string, string> dicFilesinMWMenu = new Dictionary<string, string>();

        /// <summary>
        /// The main Market Watch Menu Item by Datagrid Object.
        /// </summary>
        string localWatchName = string.Empty;

        /// <summary>
        /// LastGraphWindow.
        /// </summary>
        string LastGraphWindow = string.Empty;

        /// <summary>
        /// MF embedded COmmon Window
        /// </summary>
        Window MFBankEmbeddedCommonWindow = new Window();

        /// <summary>
        /// MF embedded COmmon Window
        /// </summary>
        Window MFOnlineEmbeddedCommonWindow = new Window();

        /// <summary>
        /// Last scrip code subscribed by this server.
        /// </summary>
        string LastScripSubscription = string.Empty;

        /// <summary>
        /// Last Graph name subscribed by this server.
        /// </summary>
        string LastGraphSubscription = string.Empty;
        #endregion


        /// <summary>
        /// Floating tool windows list.
        /// </summary>
        List<ToolWindow> lstFloatingToolWindows = new List<ToolWindow>();

        /// <summary>
        /// Lists all the menu items (leaf) that occur under the 
        /// Mode selected
        /// </summary>
        List<string> lstModeMenuItems = new List<string>();

        /// <summary>
        /// Learn links with their titles.
        /// </summary>
        Dictionary<string, Tuple<string, string>> dicLearnLinks = new Dictionary<string, Tuple<string, string>>
        {
            { "PriceAlert", new Tuple<string, string>(WebLinks.LinkPriceAlertLearn, "Price Alert") },
            { "OptionCalculator", new Tuple<string, string>(WebLinks.LinkOptionCalLearn, "Option Calculator") },
            { "StockScanner", new Tuple<string, string>(WebLinks.LinkStockscannerLearn, "Stock Scanner") },
            { "DOCF", new Tuple<string, string>(WebLinks.LinkDOCFLearn, "DOCF") },
            { "HeatMap", new Tuple<string, string>(WebLinks.LinkHeatMapLearn, "Heat Map") },
            { "SpanCalculator", new Tuple<string, string>(WebLinks.LinkSpanCalLearn, "Span Calculator") },
            { "OCF", new Tuple<string, string>(WebLinks.LinkOCFLearn, "OCF") },
            { "BuyOrder", new Tuple<string, string>(WebLinks.LinkBuyOrderLearn, "Buy Order") },
            { "Chart", new Tuple<string, string>(WebLinks.LinkChartLearn, "Chart") },
            { "AdvanceChart", new Tuple<string, string>(WebLinks.LinkChartLearn, "Advance Chart") }
        };

        #region Menu State

        /// <summary>
        /// Fixed image indexes for the publish and development views; what the numbers refer to is
        /// defined elsewhere.
        /// </summary>
        int imageIndex = 329;      // image index to be displayed for new publish /development
        int imageIndexMF = 422;    //image index to be displayed for new publish /development


        /// <summary>
        /// Represents an ActiveX control container that hosts the WebBrowser control.
        /// </summary>
        WebBrowser objWebBrowser = new WebBrowser();


        List<ScripForLookup> lstScripForWpfChart = new List<ScripForLookup>();

        List<ScripForLookup> lstNSE = new List<ScripForLookup>();

        List<ScripForLookup> lstBSE = new List<ScripForLookup>();

        List<ScripForLookup> lstNSEFO = new List<ScripForLookup>();

        List<ScripForLookup> lstMCXFO = new List<ScripForLookup>();

        List<ScripForLookup> lstNCDEXFO = new List<ScripForLookup>();
        #endregion

        #region Mode buttons click events

        /// <summary>
        /// rbnbtnAPIDemo Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void rbApiForum_Click(object sender, RoutedEventArgs e)
        {
            // Demo users send "Y", every other user type sends "N". This handler and
            // rbnbtnActReq_Click differ only in the first argument they pass to APIForumLink.
            string userTypeCode;
            if (Constants.CurrentUserType != Constants.UserType.Demo)
            {
                userTypeCode = "N";
            }
            else
            {
                userTypeCode = "Y";
            }
            WebLinks.OpenWebLink(this, WebLinks.APIForumLink("11", userTypeCode, UserInfo.LoginID, Constants.SessionID.ToString()), "InternetTTCoOrd", WebLinks.OpenSecure);
        }

        /// <summary>
        /// nbtnActReq Handler
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        public void rbnbtnActReq_Click(object sender, RoutedEventArgs e)
        {
            string userTypeCode;
            if (Constants.CurrentUserType != Constants.UserType.Demo)
            {
                userTypeCode = "N";
            }
            else
            {
                userTypeCode = "Y";
            }
            WebLinks.OpenWebLink(this, WebLinks.APIForumLink("3", userTypeCode, UserInfo.LoginID, Constants.SessionID.ToString()), "InternetTTCoOrd", WebLinks.OpenSecure);
        }

        /// <summary>
        /// Opens the API help link.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>
        private void rbngrpAPIHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkAPIForumInfo, "", "");
        }
        private void rbngrpSnapHelpDemo_Click(object sender, RoutedEventArgs e)
        {
            WebLinks.OpenWebLink(this, WebLinks.LinkSnap2ExcelInfo, "", "");
        }
        private void SnapToExcelOrder_Click(object sender, RoutedEventArgs e)
        {
            // The target handler is called with a null sender and null arguments, so it has to
            // work without them. Marking the event handled stops it from bubbling to parent
            // elements.
            mnuItemNewSnapOrder_Click(null, null);
            e.Handled = true;
        }
        private void mnuitmLoadSnapOrder_Click(object sender, RoutedEventArgs e)
        {
            mnuItemLoadSnapOrder_Click(null, null);
            e.Handled = true;
            // After the load dialog, a UAT record is logged with NewSnap set to false, which marks
            // it as a load rather than a new snap.
            Global.UAT.UATSnapToExcel_Open open = new Global.UAT.UATSnapToExcel_Open();
            open.NewSnap = false;
            Global.UAT.UATLogger.Log(open);
        }
        #endregion


        /// <summary>
        /// Builds an ActiveX browser through Utility and returns its Windows Forms host. If the
        /// helper is null or creation throws, the error is logged and null is returned.
        /// </summary>
        private WindowsFormsHost OnCreateNewHost(BrowserOptions options)
        {
            try
            {
                WebBrowserHelper browse = Utility.OpenActiveXControl(this, options);
                if (browse != null)
                    return browse.Host;
            }
            catch (Exception Exp)
            {
                Constants.Logger.LogInfo("OnCreateNewHost" + Exp.ToString());
            }
            return null;
        }


        #region Network

        /// <summary>
        /// Called after a network has been either connected or disconnected.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e">e</param>        
        private void NetworkChange_NetworkAvailabilityChanged(object sender, NetworkAvailabilityEventArgs e)
        {
            try
            {
                // The flag is written before IsMarketDataReceiving runs because that wait reads
                // it. When the event reports no network, the wait ends at once and returns false.
                lock (objnetworkAvailable)
                {
                    Constants.IsNetworkAvailable = e.IsAvailable;
                }
     
                // This blocks the calling thread for up to five seconds. It returns early as soon
                // as market data is flagged as arriving.
                bool isMarketDataReceive = IsMarketDataReceiving();
                #region Network is available
                // The else branch below covers two cases: the network was lost, or the network is
                // up but no market data arrived within five seconds.
                if (e.IsAvailable && isMarketDataReceive == true)
                {
                    Constants.Logger.LogInfo("Network Is Available");
                    MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard("Market online", Constants.ConnectGreenCOLOR);
                    // With one-time login, the mode shows "Market Status Online" in the disconnect
                    // red, not "Online" in green.
                    if (!Global.Constants.IsOneTimeLogin)
                    {
                        MainWindow.Reference.ModeDisplay("Online", "Online", Constants.ConnectGreenCOLOR);
                    }
                    else
                    {
                        this.ModeDisplay("TradingTiger", "Market Status Online", Constants.DisConnectRedCOLOR);
                    }

                    #region  If Market Button is Presssed
                    if (OrdersReturn.IsMarketDataConnect())
                    {
                        // Multi-user sessions only switch the market watch and return. The finally
                        // block still runs after that return and re-enables the connect item.
                        if (Global.Constants.IsMultipleLogin == true)//Multi User
                        {
                            OrdersReturn.SwithchMWAndOneTimeLogin(false);
                            return;
                        }
                        else //NormalUser
                        {
                            // Both calls to SubscribeWindowNetworkChange queue their changes in
                            // order when off the UI thread, so the item first goes disabled and
                            // then ends enabled.
                            SubscribeWindowNetworkChange(false);
                            MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard("Market online", Constants.ConnectGreenCOLOR);
                            this.ModeDisplay("Market online", "Market Open", Constants.ConnectRedCOLOR);
                            OrdersReturn.SwithchMWAndOneTimeLogin(false);

                            if (Global.Constants.IsAutoServerSelection || !(Global.Constants.IsLDAvailable))
                            {
                                // The disconnect counters are reset before the heartbeats restart,
                                // so earlier failures do not count against the new connection.
                                this.CounterTSDisconnected = 0;
                                this.CounterFSDisconnected = 0;

                                StartHeartBeatTS();
                                StartHeartBeatFS();

                                SubscribeWindowNetworkChange(true);
                            }
                            else
                            {
                                this.ModeDisplay("TradingTiger", "Market Status Online", Constants.DisConnectRedCOLOR);
                                SubscribeWindowNetworkChange(true);
                            }

                        }
                    }
                    else
                    {
                        #region IsLocationDependent
                        if (!(Global.Constants.IsLDAvailable) && !Global.Constants.IsAutoLoggedIn)
                        {
                            // Reconnection only happens when no proxy is set up, meaning the proxy
                            // address is empty or the port is 0.
                            if (!(!string.IsNullOrEmpty(Pelralix.TradeTiger.PingUtility.ProxyData.Reference.ProxyAddress) && Pelralix.TradeTiger.PingUtility.ProxyData.Reference.ProxyPort != 0))
                            {
                                try
                                {
                                    Constants.Logger.LogInfo(Global.Constants.InitiateConnectMarket);
                                    // Off the UI thread, ConnectMarket is queued on the dispatcher
                                    // and this call does not wait for it. On the UI thread, the
                                    // login window is shown instead, if one exists.
                                    if (this.Dispatcher.Thread != Thread.CurrentThread)
                                    {
                                        DispatcherOperation dispatcherOperation = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => OrdersReturn.ConnectMarket()));
                                    }
                                    else
                                    {
                                        if (LoginWindow != null)
                                            LoginWindow.Show();
                                    }
                                }
                                catch (Exception exce)
                                {
                                    Constants.Logger.LogInfo(exce.ToString());
                                }
                            }
                        }
                        #endregion
                    }
                    #endregion
                }
                #endregion
                #region Network Not Available
                else
                {
                    // The market watch and one-time login switch happens before the servers are
                    // shut down below.
                    if (Global.Constants.IsOneTimeLogin)
                    {
                        OrdersReturn.SwithchMWAndOneTimeLogin(true);
                    }
                    Constants.Logger.LogInfo("Network Is Not Available");
                    MainWindow.Reference.MessageBoard.InsertInOrderConfirmationBoard("Market offline", Constants.DisConnectRedCOLOR);
                    this.ModeDisplay("Connecting...", "Market Closed", Constants.DisConnectRedCOLOR);
                    // Both the trading and feed connections are closed whenever the network or
                    // market data is missing.
                    TradeTigerClient.Reference.TradingServer.Shutdown();
                    TradeTigerClient.Reference.FeedServer.CloseConnections();

                    try
                    {
                        // Each of the five limit and position tables is passed to
                        // UATOrderReport.GetData in turn. A failure in any of them skips the rest
                        // and is logged.
                        UATOrderReport.GetData(UATOrderReport.prelist.oLimitstatement.dtLimitReport);
                        UATOrderReport.GetData(UATOrderReport.prelist.oNCCurrencyLimit.dtNCCurLimitStatement);
                        UATOrderReport.GetData(UATOrderReport.prelist.oMXLimitstatement.dtMXLimitStatement);
                        UATOrderReport.GetData(UATOrderReport.prelist.oNFNetPostion.dtNFNetPostionReport);
                        UATOrderReport.GetData(UATOrderReport.prelist.oNetposition.dtNetTurnOverReport);
                        // The FO and CD position update is queued on the UI thread and may run
                        // after this handler returns.
                        DispatcherOperation dispatcherOperation = MainWindow.Reference.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => UpdateRMPositionOf_FO_CD()));
                    }
                    catch (Exception exp)
                    {
                        Constants.Logger.LogException(exp);
                    }
                }
                #endregion
            }
            catch (Exception exce)
            {
                Constants.Logger.LogInfo("NetworkChange_NetworkAvailabilityChanged" + exce.ToString());

                // On any unexpected failure, the network is treated as down and both connections
                // are closed, the same as a real disconnect.
                lock (objnetworkAvailable)
                {
                    Constants.IsNetworkAvailable = false;
                }

                TradeTigerClient.Reference.TradingServer.Shutdown();
                TradeTigerClient.Reference.FeedServer.CloseConnections();
            }
            finally
            {
                // Runs after every path, including the early multi-user return and the catch.
                // Whenever the event reports the network as available, the connect item ends
                // enabled.
                if (e.IsAvailable)
                {
                    SubscribeWindowNetworkChange(true);

                }
            }

        }


        /// <summary>
        /// This Function is called to check If there are Proper Network and DataAvailavle
        /// Then Only Will allow Login Window to Login
        /// </summary>
        /// <returns>Flag to check Connection Available</returns>
        public static bool DnsTest()
        {
            // Resolves a fixed public host name. Any exception, such as no DNS or no network,
            // gives false, and no reply is needed beyond the name lookup.
            try
            {
                System.Net.IPHostEntry hostEntry = Dns.GetHostEntry("google.com");
                return true;
            }
            catch
            {
                return false;
            }
        }



        /// <summary>
        /// To Check Whether Market Data Receving or Not
        /// </summary>
        /// <returns>Returns CounterFlag</returns>
        private bool IsMarketDataReceiving()
        {
            // Worked example: if market data is flagged after about two seconds, this returns true
            // then; if it is never flagged, the loop ends after five seconds and false is
            // returned.
            bool breturn = false;
            Stopwatch stopWatch = Stopwatch.StartNew();
            try
            {
                DateTime currDateTime;
                DateTime nowDateTime = DateTime.Now;
                currDateTime = nowDateTime.AddSeconds(5);
                // TT should wait for 5 Seconds or wait for market data, which ever is earlier
                while (IsMarketDataReceive(currDateTime))
                {
                    if (Constants.IsMarketDataReceiving)
                    {
                        return true;
                    }
                }
            }
            catch (Exception exce)
            {
                Constants.Logger.LogInfo("IsMarketDataReceiving===" + exce.ToString());
            }
            return breturn;
        }

        /// <summary>
        /// To Check Whether Market Data Receving or Not
        /// </summary>
        /// <returns>Returns CounterFlag</returns>
        private static bool IsMarketDataReceive(DateTime receiveHT)
        {
            // Returns true only while the network is flagged as available and the deadline has not
            // passed, so the loop above ends on either condition.
            if (Constants.IsNetworkAvailable == true)
            {
                return (receiveHT >= DateTime.Now);
            }
            else
            {
                return false;
            }
        }
        /// <summary>
        /// Enables or disables the market connect item on the UI thread.
        /// </summary>
        /// <param name="isFirst">for connnt to market</param>
        private void SubscribeWindowNetworkChange(bool isFirst)
        {
            // Off the UI thread, the change is queued and the method returns before it is applied.
            // Calls made in a row are applied in the order they were queued, since they share the
            // same priority.
            if (mnuMarketConnect.Dispatcher.Thread != Thread.CurrentThread)
            {
                DispatcherOperation dispatcherOperation = mnuMarketConnect.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => mnuMarketConnect.IsEnabled = isFirst));
                return;
            }
            try
            {
                mnuMarketConnect.IsEnabled = isFirst;
            }
            catch (Exception)
            {
                Constants.Logger.LogInfo("Error in SubscribeWindowNetworkChange");
            }
        }

        /// <summary>
        /// For Subscribe and UnSubscribe Window Display
        /// </summary>
        /// <param name="modid">Module Id for Window</param>
        /// <param name="showMe">True for Subscribe / False for UnSubscribe</param>
        private void SubCriberNetWindows(Subcription.ModuleID modid, bool showMe)
        {
            try
            {
                // Requests to hide a window are ignored, so unsubscribing never closes a window
                // here.
                if (!showMe)
                {
                    return;
                }
                switch (modid)
                {
                    case Subcription.ModuleID.RelativeStrength:
                        // Relative Strength is created on first request; later requests bring the
                        // existing window to the front. A MarketWatch request, or any other
                        // module, does nothing here.
                        if (TradeTigerClient.Reference.UcRelativeStrength == null)
                        {
                            TradeTigerClient.Reference.InitializeRelativeStrength();
                        }
                        else
                        {
                            Utility.ShiftWindowOntop(TradeTigerClient.Reference.UcRelativeStrength);
                        }
                        break;
                    case Subcription.ModuleID.MarketWatch:


                        break;
                }
            }
            catch (Exception exce)
            {
                Constants.Logger.LogInfo("SubCriberNetWindows : " + exce.ToString());
            }
        }
        #endregion

        /// <summary>
        /// Catch StateChange if chart is in Full Screen Mode
        /// so as to make chart full screen when 
        /// TradeTiger is resized form Maximise to Normal.
        /// </summary>
        /// <param name="sender">sender</param>
        /// <param name="e"> RoutEvents</param> 
        private void MainWindow_StateChanged(object sender, EventArgs e)
        {
            IInputElement PreviousFocousedElement = FocusManager.GetFocusedElement(this);

            try
            {
                // Each graph's chart controls are found by going up three parent levels to a
                // GraphBaseContainer. If a parent is missing or of another type, that graph is
                // skipped.
                foreach (GraphContainer gba in TradeTigerClient.Reference.FeedServerExchanges.DicGraphCollection.Values)
                {
                    GraphBaseContainer gb = gba.Parent?.Parent?.Parent as GraphBaseContainer;
                    if (gb != null)
                    {
                        if (Utility.IsValidControl(gb.ChartBookControl))
                        {
                            // Each valid chart control has its clip reset for the new window
                            // state, so a full-screen chart follows the window from maximized to
                            // normal size.
                            Utility.removeClip(gb.ChartBookControl, this.WindowState);
                        }
                        if (Utility.IsValidControl(gb.cbw))
                        {
                            Utility.removeClip(gb.cbw, this.WindowState);
                        }
                    }
                }

            }
            catch (Exception exce)
            {
                Constants.Logger.LogException(exce);
            }

        }

        /// <summary>
        /// Handles the Activated event of the MainWindow control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void MainWindow_Activated(object sender, EventArgs e)
        {
            // The flag is set only while the focus query runs. An activation that happens during
            // that time skips this block.
            if (!IsFloatingWindowClosing)
            {
                IsFloatingWindowClosing = true;
                IInputElement PreviousFocousedElement = FocusManager.GetFocusedElement(this);
                IsFloatingWindowClosing = false;
            }
        }

    }
}
