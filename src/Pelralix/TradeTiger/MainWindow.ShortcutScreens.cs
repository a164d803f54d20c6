using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdvancedMarketSummary;
using Pelralix.TradeTiger.GraphSettings;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Global.UAT;
using Pelralix.TradeTiger.MarketWatch;
using Pelralix.TradeTiger.OptionCalculator;
using Pelralix.TradeTiger.Portfolio;
using Pelralix.TradeTiger.Ticker;
using Pelralix.TradeTiger.TickQuery;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The screens and moves that the keyboard shortcuts (MainWindow_PreviewKeyDown) and the handlers beside them call:
    /// each opens the screen through the compiled opener of that screen, or acts on the windows of dockSiteMain.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The option chain request of the last option chain shortcut (OptionChain_Click).</summary>
        OptionChainInfo iw;

        /// <summary>
        /// The ribbon's option chain toggle that OptionChain_Click unchecks when no chain opens; MainWindow.xaml names no
        /// toggle it can be told to be (the ribbon's option chain item is the button btnOptionChain), so it shows nowhere.
        /// </summary>
        System.Windows.Controls.Ribbon.RibbonToggleButton pn = new System.Windows.Controls.Ribbon.RibbonToggleButton();

        /// <summary>The key of the portfolio panel, for the portfolio count of DMTradeTigerClient.</summary>
        internal const string PortfolioWindowKey = Strings.WndPortfolio;

        /// <summary>
        /// The trade status of the equity segment, read from the status the log-in keeps (Constants.tradeStatus);
        /// Offline whenever that status is not a known one.
        /// </summary>
        private Constants.TradeStatus GetTradeStatus
        {
            get
            {
                Constants.TradeStatus status;
                return Enum.TryParse(Constants.tradeStatus, out status) ? status : Constants.TradeStatus.Offline;
            }
        }

        /// <summary>The market watch row the scrip windows are opened for: the selected row of the last focused market watch, or null.</summary>
        private MarketWatchItem SelectedScripOfFocusedWatch()
        {
            MarketWatchControl watch;
            if (TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out watch))
                return watch.SelectedMWItem;
            return null;
        }

        /// <summary>
        /// Activates the docked tool window of the key, or docks a new one holding the content that makeContent gives
        /// (titled with the key) and activates it.
        /// </summary>
        private void OpenKeyToolWindow(string key, Func<object> makeContent)
        {
            if (GlobalMethods.ManageWindowState(this, key, true))
                return;
            ToolWindow toolWindow = new ToolWindow();
            toolWindow.Key = key;
            toolWindow.Title = key;
            toolWindow.CanClose = true;
            toolWindow.Content = makeContent();
            dockSiteMain.ToolWindows.Add(toolWindow);
            toolWindow.Activate();
        }

        /// <summary>
        /// Lays the open windows of dockSiteMain out side by side over the main window: one above the other when
        /// horizontal (full width, equal heights), else next to each other (full height, equal widths).
        /// </summary>
        private void TileDockWindows(bool horizontal)
        {
            List<ToolWindow> windows = dockSiteMain.ToolWindows.Where(w => w.IsOpen).ToList();
            if (windows.Count == 0)
                return;
            double width = horizontal ? ActualWidth : ActualWidth / windows.Count;
            double height = horizontal ? ActualHeight / windows.Count : ActualHeight;
            for (int i = 0; i < windows.Count; i++)
            {
                Point location = horizontal ? new Point(Left, Top + i * height) : new Point(Left + i * width, Top);
                windows[i].Float(location, new Size(width, height));
            }
        }

        /// <summary>Tile Horizontally: the open windows one above the other.</summary>
        private void TileHorizontalDock_Click(object sender, RoutedEventArgs e)
        {
            TileDockWindows(true);
        }

        /// <summary>Tile Vertically: the open windows next to each other.</summary>
        private void TileVerticalDock_Click(object sender, RoutedEventArgs e)
        {
            TileDockWindows(false);
        }

        /// <summary>The quote of the selected scrip: its market depth window, as the Market Depth shortcut opens it.</summary>
        private void OpenQuote_Click(object sender, RoutedEventArgs e)
        {
            MarketDepth_Click(sender, e);
        }

        /// <summary>The snap quote of the selected scrip: its market depth window, as the Market Depth shortcut opens it.</summary>
        private void SnapQuote_Click(object sender, RoutedEventArgs e)
        {
            MarketDepth_Click(sender, e);
        }

        /// <summary>
        /// Opens the ticker window of the cash segment, the first that the ticker's segments list (OpenTickerWindow, which
        /// fills it with the market watches' scrips), and shows it over the main window.
        /// </summary>
        private void TickerView_Click(object sender, RoutedEventArgs e)
        {
            OpenTickerWindow(Constants.Segement.CASH);
            TradeTigerClient.Reference.TickerWindow?.Show();
        }

        /// <summary>Time and sales: the tick query window, docked under its module's name.</summary>
        private void TimeAndSales_Click(object sender, RoutedEventArgs e)
        {
            OpenKeyToolWindow(Constants.TTModules.TickQuery.ToString(), () => new TickQueryControl());
        }

        /// <summary>The spread order: the client's bulk order window, which takes several legs (with its lock check).</summary>
        private void SpreadOrder_Click(object sender, RoutedEventArgs e)
        {
            TradeTigerClient.Reference.ShowBulkOrderWindow(null, true);
        }

        /// <summary>The historical data of the selected scrip: its chart.</summary>
        private void HistoricalData_Click(object sender, RoutedEventArgs e)
        {
            MarketWatchItem item = SelectedScripOfFocusedWatch();
            if (item != null)
                TradeTigerClient.Reference.InvokeGraph(item.Exchange, item.ScripCode, false);
        }

        /// <summary>The advanced market summary: the client's summary view (made, hooked up and asked for its data by InitializeAdvanceMarketSummary on first use), docked under its module's name.</summary>
        private void OpenMarketSummary(object sender, RoutedEventArgs e)
        {
            OpenKeyToolWindow(Constants.TTModules.AdvMarketSummary.ToString(), () =>
            {
                if (TradeTigerClient.Reference.AdvanceMarketSummaryView == null)
                    TradeTigerClient.Reference.InitializeAdvanceMarketSummary();
                return TradeTigerClient.Reference.AdvanceMarketSummaryView;
            });
        }

        /// <summary>The peer comparison: the program has no such screen, so, as SOFundamentals_Click, the key opens nothing.</summary>
        private void PeerComparison_Click(object sender, RoutedEventArgs e)
        {
        }

        /// <summary>The font settings: the user settings window on its layout colour tab, which holds the font button.</summary>
        private void FontSettingTab_Click(object sender, RoutedEventArgs e)
        {
            CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
            GlobalMethods.ManageWindowState(this, Constants.SHOW_USER_SETTING_TAB, true);
            TradeTigerClient.Reference.UserSettingsWindow.tbLayoutColor.Focus();
        }

        /// <summary>The tooltip settings: the user settings window on its general tab (no tab of its own holds tooltips).</summary>
        private void ToolTipSettingTab_Click(object sender, RoutedEventArgs e)
        {
            CreateUserSettingsToolWindow(Constants.SHOW_USER_SETTING_TAB);
            GlobalMethods.ManageWindowState(this, Constants.SHOW_USER_SETTING_TAB, true);
            TradeTigerClient.Reference.UserSettingsWindow.TiGeneral.Focus();
        }

        /// <summary>
        /// Opens the tab of the key: activates it when docked; else docks the content under the key, or, with no
        /// content, the add scrip window (the one tab the shortcuts open without content).
        /// </summary>
        private void OpenTab(string key, object content, bool isFloating)
        {
            if (GlobalMethods.ManageWindowState(this, key, true))
                return;
            if (content == null)
                CreateAddScripToolWindow(key);
            else
                OpenKeyToolWindow(key, () => content);
        }

        /// <summary>Shows (opens) or closes the tab of the key.</summary>
        private void ShowTab(string key, bool show)
        {
            if (show)
                OpenTab(key, null, false);
            else
                CloseTab(key);
        }

        /// <summary>Closes the tab of the key when it is docked.</summary>
        private void CloseTab(string key)
        {
            GlobalMethods.ManageWindowState(this, key, false);
        }

        /// <summary>Brings the docked window of the key to the front when it is open; focus is left where it is unless focus is set.</summary>
        private void TabActive(string key, bool focus)
        {
            ToolWindow toolWindow = dockSiteMain.ToolWindows.GetToolWindow(key);
            if (toolWindow != null)
                toolWindow.Activate(focus);
        }

        /// <summary>
        /// Shows the application's window of that name (as ShowDialogWindow does, not modal); the user alert window is
        /// the client's alert list (made, hooked up and loaded by InitializeAlertList on first use), docked under its name.
        /// </summary>
        private void OpenWindow(string windowName)
        {
            if (windowName == Constants.WindowName.UserAlertWindow)
            {
                OpenKeyToolWindow(windowName, () =>
                {
                    if (TradeTigerClient.Reference.AlertList == null)
                        TradeTigerClient.Reference.InitializeAlertList();
                    return TradeTigerClient.Reference.AlertList;
                });
                return;
            }
            ShowDialogWindow(windowName, null, false);
        }

        /// <summary>The alert group (the alert list's Open), docked under its module's name.</summary>
        internal void OpenAlertGroupWindow(string module, object alertGroup)
        {
            OpenKeyToolWindow(module, () => alertGroup);
        }

        /// <summary>The contract information of the selected scrip: its contract details window (as the market watch's menu opens it).</summary>
        private static void ShowScripInfo(MainWindow window, object sender, object args)
        {
            MarketWatchItem item = window.SelectedScripOfFocusedWatch();
            if (item != null && !string.IsNullOrEmpty(item.Token) && !string.IsNullOrEmpty(item.Exchange))
                ModuleCommunicationHelper.OpenContractDetailsWindow(window, item.Token, item.Exchange, false, false, false, false, null, null);
        }

        /// <summary>
        /// The option chain in the new layout: the option sheet (CreateOptionSheetToolWindow, docked under the option
        /// chain module's name) for the scrip selected in the focused market watch.
        /// </summary>
        private static void OptionChain_NewLayout(MainWindow window)
        {
            MarketWatchControl watch;
            TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out watch);
            window.CreateOptionSheetToolWindow(Constants.TTModules.OptionChain.ToString(), ProcessEventHandler.GetInstance().GetOptionChainRequestFromGridSelectedNode(watch));
        }

        /// <summary>The option calculator, docked under its module's name.</summary>
        private void OptionCalcFunctionality()
        {
            OpenKeyToolWindow(Constants.TTModules.OptionCalculator.ToString(), () => new OptionCalculatorControl());
        }

        /// <summary>The key of a DP stock's row: its exchange and scrip code joined by "_" (the form of ExCodeConvertor.PriceKey).</summary>
        private static string GetKey(string scripCode, string exchange)
        {
            return exchange + "_" + scripCode;
        }

        /// <summary>
        /// The global chart settings: the chart settings window for no chart (toolType None), made and loaded with the
        /// program's chart settings by the client (InitializeGraphSettings), over the owner.
        /// </summary>
        private static void ShowGraphSettings(Window owner, Constants.ToolType toolType, string graphKey)
        {
            TradeTigerClient.Reference.InitializeGraphSettings(owner, graphKey, toolType.ToString(), null, null);
            ChartSettingsNew settings = TradeTigerClient.Reference.GraphSettingsWindowOld;
            settings.Owner = owner;
            settings.Show();
        }

        /// <summary>The files a saved scrip list name stands for: the file itself when it exists, else the files of that name in the folder.</summary>
        private static string[] GetFilesToOpen(string fileName, string folder)
        {
            if (File.Exists(fileName))
                return new[] { fileName };
            if (!Directory.Exists(folder))
                return new string[0];
            return Directory.GetFiles(folder, Path.GetFileNameWithoutExtension(fileName) + ".*");
        }

        /// <summary>Starts the loaded watch's feed: its scrips are subscribed.</summary>
        private static void CreateTimer(MarketWatchControl marketWatch, bool fromScroll)
        {
            marketWatch.FocusedSubscription(fromScroll);
        }

        /// <summary>The built market watch keeps its rows in step itself: nothing is left to start.</summary>
        private static void CreateTimerForMktWahchItemSync(MarketWatchControl marketWatch, bool start)
        {
        }

        /// <summary>The built market watch keeps its rows in step itself: nothing is left to start.</summary>
        private static void CreateTimerForSync5Paisa(MarketWatchControl marketWatch, bool start)
        {
        }

        /// <summary>A message box over the main window with the program's title.</summary>
        private CustomMessageBox.CustomMessageBox.MessageBoxResult ShowMessageBox(string message, CustomMessageBox.CustomMessageBox.MessageBoxButton button, CustomMessageBox.CustomMessageBox.MessageBoxIcon icon)
        {
            return CustomMessageBox.CustomMessageBox.Show(message, CustomMessageBox.Strings.TT_TITLE, button, icon);
        }

        /// <summary>
        /// The portfolio: the portfolio summary, docked under the portfolio panel's key, its report requests sent on the
        /// trading link as the report windows' are (TradeTigerClient.SendOrderReportRequest).
        /// </summary>
        private void ShowMyPortfolio()
        {
            OpenKeyToolWindow(Strings.WndPortfolio, () =>
            {
                PortfolioSummaryView portfolio = new PortfolioSummaryView();
                portfolio.OnOrderReportRequest += TradeTigerClient.Reference.SendOrderReportRequest;
                return portfolio;
            });
        }

        /// <summary>Moves the selected row of the last focused market watch to the given place (top, one up, one down, bottom).</summary>
        private void MoveSelectedScrip(Func<int, int, int> newIndex)
        {
            MarketWatchControl watch;
            if (!TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection.TryGetValue(Constants.LastFocusedMarketWatch, out watch))
                return;
            Pelralix.TradeTiger.DataModel.Tick tick = watch.gridControl.GetRow(watch.grdView.FocusedRowHandle) as Pelralix.TradeTiger.DataModel.Tick;
            int index = tick == null ? -1 : watch.marketWatchItems.IndexOf(tick);
            if (index < 0)
                return;
            int target = Math.Max(0, Math.Min(watch.marketWatchItems.Count - 1, newIndex(index, watch.marketWatchItems.Count)));
            if (target == index)
                return;
            watch.marketWatchItems.RemoveAt(index);
            watch.marketWatchItems.Insert(target, tick);
            watch.grdView.FocusedRowHandle = watch.gridControl.GetRowHandleByListIndex(target);
        }

        /// <summary>Moves the selected scrip to the top of the market watch.</summary>
        private void MoveScripToTop_Click(object sender, RoutedEventArgs e)
        {
            MoveSelectedScrip((index, count) => 0);
        }

        /// <summary>Moves the selected scrip one row up.</summary>
        private void MoveScripUp_Click(object sender, RoutedEventArgs e)
        {
            MoveSelectedScrip((index, count) => index - 1);
        }

        /// <summary>Moves the selected scrip one row down.</summary>
        private void MoveScripDown_Click(object sender, RoutedEventArgs e)
        {
            MoveSelectedScrip((index, count) => index + 1);
        }

        /// <summary>Moves the selected scrip to the bottom of the market watch.</summary>
        private void MoveScripToBottom_Click(object sender, RoutedEventArgs e)
        {
            MoveSelectedScrip((index, count) => count - 1);
        }

        /// <summary>The usage note of an advance bulk order window's opening.</summary>
        private static UATBulkOrder_Open GetObjBO_UATBulkOrder_Open()
        {
            return new UATBulkOrder_Open();
        }

        /// <summary>Writes a usage note to the program's usage log (GlobalLogger.LogUAT).</summary>
        private static void AddTagForUATLog(UATHeader tag)
        {
            GlobalLogger.LogUAT(tag);
        }

        /// <summary>The user actions the profile lock prompt (ShowProfileLockWindow) is asked for; valued by their own names.</summary>
        private static class UserActions
        {
            internal const string Portfolio_View = "Portfolio_View";
        }

        /// <summary>The messages of the portfolio item; valued by their own names.</summary>
        private static class LogMessageText
        {
            internal const string MyPortfolio_Text = "MyPortfolio_Text";
        }

        /// <summary>The scrip codes of the DP stock report, mapped to the exchange they trade on.</summary>
        private sealed class ScripMasterInfo
        {
            internal static readonly ScripMasterInfo Reference = new ScripMasterInfo();

            /// <summary>The exchange of a scrip code: NSE cash when its master holds the code, else BSE cash.</summary>
            internal string GetGfCode(string scripCode)
            {
                return MarketData.FetchScrip("NC", scripCode) != null ? "NC" : "BC";
            }
        }

        /// <summary>The option chain request of a market watch's selected row (OptionChain_Click).</summary>
        private sealed class ProcessEventHandler
        {
            static readonly ProcessEventHandler instance = new ProcessEventHandler();

            internal static ProcessEventHandler GetInstance()
            {
                return instance;
            }

            /// <summary>The request for the option chain of the watch's selected row: its scrip, exchange and instrument (empty with no row).</summary>
            internal OptionChainInfo GetOptionChainRequestFromGridSelectedNode(MarketWatchControl watch)
            {
                OptionChainInfo info = new OptionChainInfo();
                MarketWatchItem item = watch == null ? null : watch.SelectedMWItem;
                if (item != null)
                {
                    info.ScripName = item.ScripName;
                    info.ScripCode = item.ScripCode;
                    info.Exchange = item.Exchange;
                    info.Segment = item.Exchange;
                    info.Instrument = item.InstrumentType;
                    info.StrikePrice = item.StrikePrice;
                    info.OptionType = item.OptionType;
                }
                return info;
            }
        }

        /// <summary>The research stock board of the research shortcut.</summary>
        private sealed class StockBoardHandler
        {
            static readonly StockBoardHandler instance = new StockBoardHandler();

            internal static StockBoardHandler GetInstance()
            {
                return instance;
            }

            /// <summary>Shows the stock view window (the research stock board) when it is open; its scrip is chosen in it.</summary>
            internal void AddStockBoard(string scripName, string instrumentCode, bool isNew, string exchSymbol, string category)
            {
                GlobalMethods.ManageWindowState(MainWindow.Reference, Constants.MNU_StockView, true);
            }
        }
    }
}

namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// The application-wide state that the keyboard shortcuts read: the notification window of the Show Notifications
    /// shortcut, and whether an order may go out for the session's client (the advanced market summary's shortcut).
    /// </summary>
    public static class AppContext
    {
        static NotificationWindow notificationWindow;

        /// <summary>The notification window, made on first use and owned by the main window.</summary>
        public static NotificationWindow NotificationWindow
        {
            get
            {
                if (notificationWindow == null)
                    notificationWindow = new NotificationWindow { Owner = Application.Current.MainWindow };
                return notificationWindow;
            }
        }

        /// <summary>The client the session's orders go for: the user the log-in named (the stand-in's reply names the user its own client).</summary>
        public static string CurrentClient
        {
            get { return Constants.LoginID; }
        }

        /// <summary>
        /// Whether an order may go out for the client: the trading server granted the log-in (MainWindow.OnLoginReply set
        /// the session), the trading session is up, the terminal is not locked, and the client is named.
        /// </summary>
        public static bool CanOrderBeSent(string client)
        {
            return Constants.IsLoggedIn && Constants.IsTSSessionConnected && !Constants.IsTerminalLocked && !string.IsNullOrEmpty(client);
        }
    }

    /// <summary>The window the program's notifications are shown in.</summary>
    public class NotificationWindow : Window
    {
        /// <summary>Whether the window is minimized; setting it false restores it.</summary>
        public bool IsMinimized
        {
            get { return WindowState == WindowState.Minimized; }
            set { WindowState = value ? WindowState.Minimized : WindowState.Normal; }
        }
    }
}

namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>The client's data that the Add Scrip shortcut reads for the portfolio panel.</summary>
    public sealed class DMTradeTigerClient
    {
        readonly TradeTigerClient client;

        DMTradeTigerClient(TradeTigerClient client)
        {
            this.client = client;
        }

        /// <summary>The data of the client.</summary>
        public static DMTradeTigerClient GetInstance(TradeTigerClient client)
        {
            return new DMTradeTigerClient(client);
        }

        /// <summary>The number of portfolio panels open in the main window.</summary>
        public int TotalPortfolio
        {
            get { return MainWindow.Reference.dockSiteMain.ToolWindows.Count(w => w.Key == MainWindow.PortfolioWindowKey && w.IsOpen); }
        }
    }
}
