/*
 * Handles the ribbon's advanced-tools and account-service menu items on the main window. Most
 * handlers check an access gate before acting. The gate is either a per-module flag in
 * UserInfo.DicModule, where the key must exist and its value must be true, or the global
 * Constants.IsAdvancedRights. When the gate fails, they show the same Stop message box built from
 * WebLinks.IsAdvTradingToolRights. When it passes, they open child windows inside the market
 * watch, open web links, or queue background work (template copying, OTA file download) on the
 * thread pool. The account-service handlers check Constants.IsTerminalLocked and UserInfo.UserType
 * first, then create their windows through the UI dispatcher. UpdateTime serializes exchange-time
 * updates under syncLock.
 */
using System;
using System.IO;
using System.Reflection;
using System.ServiceModel;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Web.WebView2.Core;
using Microsoft.Windows.Controls.Ribbon;
using NSpring.Logging;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.AddScrip;
using Pelralix.TradeTiger.AlertToTrade;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.IgniteScanner;
using Pelralix.TradeTiger.MFMarketWatch;
using Pelralix.TradeTiger.Order;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.SheruAmibroker;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.UserSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.MarketDepth;
using Pelralix.TradeTiger.OptionChain;
using Pelralix.TradeTiger.Properties;
using Pelralix.TradeTiger.StockBoard;
using Pelralix.TradeTiger.StrategySetting;
using Pelralix.TradeTiger.SpanCalculator;
using Pelralix.TradeTiger.TraderLibrary;
using Pelralix.TradeTiger.AdvanceOptionChain;
using Pelralix.TradeTiger.Links;


namespace Pelralix.TradeTiger
{
    /// <summary>
    ///     Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window
    {
        #region Methods

        /// <summary>
        /// Opens the key-results link only when the terminal is unlocked and the user is a Trader.
        /// Any other user type falls through with no message, while a locked terminal shows
        /// SCREEN_LOCKED.
        /// </summary>
        private void rbActiveTOTP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (UserInfo.UserType == Constants.UserType.Trader)
                    {
                        // The last argument selects how OpenWebLink opens the page. This handler
                        // passes OpenSecure, whereas the video toolbox below passes OpenNewWindow.
                        WebLinks.OpenWebLink(this, WebLinks.GetKeyResults(), Messages.ACTIVE_TOTP_TITLE, WebLinks.OpenSecure);
                    }
                }
                else
                {
                    ShowMessage(Messages.SCREEN_LOCKED);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so a failed open leaves the UI unchanged
                // and tells the user nothing.
                Logger.Logger.Error(ex);
            }
        }

        private void rmiAdvSamplePlans_Click(object sender, RoutedEventArgs e)
        {
            // Access needs both the key present and its value true. A missing key counts as no
            // access, and the ContainsKey check keeps the indexer from throwing
            // KeyNotFoundException.
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_AMIBROKER_TEMPLATES) && UserInfo.DicModule[Constants.eAccessModule.TOOL_AMIBROKER_TEMPLATES])
            {

                // BackupFiles runs synchronously on the UI thread before the copy is queued, so
                // the backup has returned before any copying can start.
                BackupFiles();
                // CopyFiles runs on a thread-pool thread with the combined source folder path as
                // its state object. The handler returns at once and does not wait for or report
                // the copy's completion.
                ThreadPool.QueueUserWorkItem(new WaitCallback(CopyFiles), Path.Combine(FoldersPath.Reference.AMIBROKER_PATH, Messages.AMIBROKER_SAMPLE_TIP_TYPE));
            }
            else
                CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
        }
        
        /// <summary>
        /// Same flow as the sample-templates handler and behind the same module flag; only the
        /// source subfolder passed to CopyFiles differs.
        /// </summary>
        private void rmiAdvBlankTemplates_Click(object sender, RoutedEventArgs e)
        {
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_AMIBROKER_TEMPLATES) && UserInfo.DicModule[Constants.eAccessModule.TOOL_AMIBROKER_TEMPLATES])
            {
                BackupFiles();
                ThreadPool.QueueUserWorkItem(new WaitCallback(CopyFiles), Path.Combine(FoldersPath.Reference.AMIBROKER_PATH, Messages.AMIBROKER_BLANK_TIP_TYPE));
            }
            else
                CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
        }

        /// <summary>
        /// Runs on every drop-down open and every click of the position-size planner button, so the
        /// menu is re-evaluated against the current rights each time. Without advanced rights it
        /// only shows the Stop message.
        /// </summary>
        private void SetToolsAppStatusSection()
        {
            try
            {
                if (Constants.IsAdvancedRights)
                {

                    // Visibility is set in both directions, so a change in the controlled-trades
                    // right between openings is reflected the next time the menu opens.
                    if(Constants.IsControlledTradesRights)
                    {
                        mniAdvancedControlTraders.Visibility = Visibility.Visible;
                    }
                    else
                    {
                        mniAdvancedControlTraders.Visibility = Visibility.Collapsed;
                    }

                    // When this module flag is missing or false, nothing here changes the two
                    // items' visibility, so they keep whatever state they already had.
                    if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_POSITION_PLANNER) && UserInfo.DicModule[Constants.eAccessModule.TOOL_POSITION_PLANNER])
                    {
					   RibbonMenuItem parent = SN;
                                   

                        RibbonMenuItem child = TN;
                        Visibility isVisible = Visibility.Visible;
                        child.Visibility = isVisible;
                        parent.Visibility = isVisible;

                        // These two calls run on every open and click that passes the checks, not
                        // only the first one.
                        Utilities.Utilities.ShowTPostionPlanner(this);
                        Utilities.Utilities.ShowTradingCallTrackerLastDay(this);
                    }
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                // Errors are logged under the current method's name, obtained through reflection
                // at the moment the exception is handled.
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Opening the drop-down and clicking the button (below) both route to the same refresh, so
        /// both entry points behave identically.
        /// </summary>
        private void rmbAdvPositionSizePlanner_DropDownOpened(object sender, EventArgs e)
        {
            SetToolsAppStatusSection();
        }
        private void rmbAdvPositionSizePlanner_Click(object sender, RoutedEventArgs e)
        {
            SetToolsAppStatusSection();
        }

        /// <summary>
        /// Reuses the existing ToolsRelativeStrength_Click handler with the same sender and event
        /// args. ManageWindowState then applies the RELATIVE_STRENGTH window state after the tool
        /// has been opened.
        /// </summary>
        private void rbAdvRelativeStrength_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_RELATIVE_STRENGTH) && UserInfo.DicModule[Constants.eAccessModule.TOOL_RELATIVE_STRENGTH])
                {
                    ToolsRelativeStrength_Click(sender, e);
                    GlobalMethods.ManageWindowState(this, Messages.RELATIVE_STRENGTH, true);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }

        /// <summary>
        /// Launching and editing the scanner are gated by the same TOOL_IGNITE_TRADE module flag.
        /// </summary>
        private void rbAdvScannerNew_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_IGNITE_TRADE) && UserInfo.DicModule[Constants.eAccessModule.TOOL_IGNITE_TRADE])
                {
                    LaunchScanner();
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }

        }

        private void rbAdvMenuEdit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_IGNITE_TRADE) && UserInfo.DicModule[Constants.eAccessModule.TOOL_IGNITE_TRADE])
                {
                    // The routed event args are passed through to the edit method unchanged.
                    EditScannerToolWindow(e);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(MethodBase.GetCurrentMethod().Name, ex);
            }
        }
        /// <summary>
        /// Open Control Traders Ignite  IgniteControlTrades
        /// </summary>
        private void rmiAdvControlTraders_Click(object sender, RoutedEventArgs e)
        {
            // Gated on the global advanced-rights flag rather than a module entry. With no
            // try/catch here, an exception from the open call propagates to the WPF dispatcher
            // instead of being logged.
            if (Constants.IsAdvancedRights)
            {
                SuirNewServices.OpenIgniteControlTrades(this);
            }
            else
            {
                //Open restricted message box
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
            }
        }

        private void rbAdvIVScanner_Click(object sender, RoutedEventArgs e)
        {
            if (UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TOOL_IV_SCANNER) && UserInfo.DicModule[Constants.eAccessModule.TOOL_IV_SCANNER])
            {
                // Opens the IV scanner inside the market watch, sets its window state, and then
                // sets the data interval for its watch list. The list's ID comes from
                // GeneratePortFolioID applied to the TOOLS_IV_SCANNER index cast to int.
                Utilities.Utilities.OpenChildInsideMarketWatch(this, Messages.IV_Scanner, null, false, true);
                GlobalMethods.ManageWindowState(this, Messages.IV_Scanner, true);
                WatchlistDataInterval(GeneratePortFolioID((int)Constants.MarketWatchIndex.TOOLS_IV_SCANNER));
            }
            else
            {
                //Open restricted msg box
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
            }
        }
        /// <summary>
        /// Opens the controlled-trades report with no module-flag, rights or lock check before it.
        /// </summary>
        private void rbAdvControlledTradeReport_Click(object sender, RoutedEventArgs e)
        {
            Utilities.Utilities.OpenChildInsideMarketWatch(this, Messages.CONTROLLED_TRADES_REPORT, true);
            GlobalMethods.ManageWindowState(this, Messages.CONTROLLED_TRADES_REPORT, true);
        }
        #endregion

        #region Events

        /// <summary>
        /// Download OTA File
        /// </summary>
        /// <param name="sender">referece to the first parameter Adv Download OTA File</param>
        /// <param name="e">Routed Event Arguments</param>
        private void rbDownloadOtaInfoFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The download is queued only when the user confirms with OK, and focus starts on
                // the first button. Cancel or closing the box queues nothing.
                if (CustomMessageBox.CustomMessageBox.Show(WebLinks.OtaDownloadWarningMessage, Application.Current.MainWindow,
                    CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel,
                    CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning,
                    CustomMessageBox.CustomMessageBox.SetButtonFocus.First)
                        == CustomMessageBox.CustomMessageBox.MessageBoxResult.OK)
                {
                    // DownloadOTAFileInfo runs on a pool thread with the boxed value true as its
                    // state object, and the handler does not wait for it.
                    ThreadPool.QueueUserWorkItem(new WaitCallback(DownloadFile.DownloadOTAFileInfo), true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        // Video ToolBox

        private void rbVideoTool_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only MenuItem senders proceed. Anything else returns silently, without the
                // rights message.
                if (!(sender is MenuItem menuItem))
                    return;

                string actualWeb = string.Empty;

                // Tag is read as a string. A missing or non-string Tag gives null, which matches
                // no case and reaches the default return.
                switch (menuItem.Tag as string)
                {
                    case Messages.POSITON_PLANNING:
                        actualWeb = WebLinks.PlatformImmersion;
                        break;

                    case Messages.AMI_TEMPLATES_DOWNLOAD:
                        actualWeb = WebLinks.PositionPlanner;
                        break;

                    case Messages.TRADING_CALL_TRACKER:
                        actualWeb = WebLinks.VideoScanner;
                        break;

                    case Messages.LEVEL_HUNTER:
                        actualWeb = WebLinks.LevelHunter;
                        break;

                    case Messages.ZTI_TOOL:
                        actualWeb = WebLinks.TZItool;
                        break;
                    case Messages.TOOLTIP_ADVSTGLOOK_GREEKS_MONITOR:
                        actualWeb = WebLinks.PortfolioGreek;
                        break;

                    // For the four gated tools, the link is set only when
                    // Utilities.Utilities.LogOut returns true for the module passed. Otherwise
                    // actualWeb stays empty and the rights message below is shown.
                    case Messages.TOOL_TRADE_HUNTER:
                        {
                            if (Utilities.Utilities.LogOut(Constants.eAccessModule.TOOL_TRADE_HUNTER))
                                actualWeb = WebLinks.TradeHunter;
                            break;
                        }

                    case Messages.TOOL_IV_INDICATOR:
                        {
                            if (Utilities.Utilities.LogOut(Constants.eAccessModule.TOOL_TRADE_HUNTER))
                                actualWeb = WebLinks.IVIndicator;
                            break;
                        }

                    case Messages.TOOL_PAI_INDICATOR:
                        {
                            if (Utilities.Utilities.LogOut(Constants.eAccessModule.TOOL_TRADE_HUNTER))
                                actualWeb = WebLinks.PAIindicator;
                            break;
                        }

                    case Messages.TOOL_EXHAUSTION_CANDLE:
                        {
                            if (Utilities.Utilities.LogOut(Constants.eAccessModule.TOOL_TRADE_HUNTER))
                                actualWeb = WebLinks.ExhaustionCandle;
                            break;
                        }

                    // An unrecognised tag returns with no message, unlike the empty-link path,
                    // which shows the rights box.
                    default:
                        return;
                }

                // Empty covers a gated tool that was refused, and also any mapped WebLinks value
                // that is itself null or empty.
                if (string.IsNullOrEmpty(actualWeb))
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel;
                    result = CustomMessageBox.CustomMessageBox.Show(WebLinks.IsAdvTradingToolRights, Application.Current.MainWindow,
                        CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
                        CustomMessageBox.CustomMessageBox.MessageBoxIcon.Stop);
                }
                else
                    WebLinks.OpenWebLink(this, actualWeb, null, WebLinks.OpenNewWindow);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }
        #endregion

        #region Opening Dormancy and Video Advance Tool Box New Servers
        private void rbDDPI_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The call is given this window, and any exception it throws is logged rather than
                // shown.
                Utilities.Utilities.OpenWindow(this);
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Nominee
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbNominee_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        ///IncomeRange
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbIncomeRange_Click(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Annual Income Upload Server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbAnnualIncomeUpload_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (UserInfo.UserType == Constants.UserType.Trader)
                    {
                        // BeginInvoke queues the window creation, so the handler returns before
                        // the window exists. An exception inside the lambda is raised later on the
                        // dispatcher, outside this try block.
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            AnnualIncomeWindow annualIncomeWindow = new AnnualIncomeWindow();
                            Window parentWindow = Window.GetWindow(Application.Current.MainWindow);
                            // The owner is the window returned by Window.GetWindow for the
                            // application's main window.
                            annualIncomeWindow.Owner = parentWindow;
                        }));
                    }
                }
                else
                {
                    ShowMessage(Messages.SCREEN_LOCKED);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// Dormance & Reactivation server
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbDormanceReactivation_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    // This handler requires WriteUser, unlike the neighbouring handlers, which
                    // require Trader.
                    if (UserInfo.UserType == Constants.UserType.WriteUser)
                    {
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            DormancyAndReactivationStatus dormance = new DormancyAndReactivationStatus();
                            // Show opens the window modelessly and no Owner is set, so it is not
                            // tied to the main window the way the other account-service windows
                            // are.
                            dormance.Show();
                        }));
                    }
                }
                else
                {
                    ShowMessage(Messages.SCREEN_LOCKED);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }
        /// <summary>
        /// MUN CKYC KRA redirect
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void rbMunCKYCKRA_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!Constants.IsTerminalLocked)
                {
                    if (UserInfo.UserType == Constants.UserType.Trader)
                    {
                        // Same queued pattern as the annual-income handler: creation happens later
                        // on the dispatcher, with the main window's host as owner.
                        Application.Current.Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal, new ThreadStart(() =>
                        {
                            MunKYC munCkyc = new MunKYC();
                            Window parentWindow = Window.GetWindow(Application.Current.MainWindow);
                            munCkyc.Owner = parentWindow;
                        }));
                    }
                }
                else
                {
                    ShowMessage(Messages.SCREEN_LOCKED);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.Error(ex);
            }
        }
        #endregion

        //To find disk space issue
        public void ToFindDiskSpaceIssue()
        {
        }
		/// <summary>
        /// this method will update UTC server time to exchange time.
        /// </summary>
        /// <param name="dt">dt (DateTime)</param>
        public void UpdateTime(DateTime dt)
        {
            try
            {
                // Holding syncLock across both the write and UpdateTimeExchangeWise means
                // concurrent callers cannot interleave. One caller's recompute therefore never
                // runs against a time written by another caller partway through.
                lock (syncLock)
                {
                    Constants.ExchangeTime = dt;
                    UpdateTimeExchangeWise();
                }
            }
            catch (Exception ex)
            {
                // A failure is logged and the caller is not told. If the failure happens inside
                // UpdateTimeExchangeWise, ExchangeTime may already hold the new value.
                Logger.Logger.Error(ex);
            }
        }

    }
}
