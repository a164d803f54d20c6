using System;
using System.Windows;
using System.Windows.Controls;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.UserSettings;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the main window's start-up (Window_Loaded, MainWindow_ContentRendered) and the handlers beside it read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The user settings screen (UserSettingsControl), made when the settings tool window first opens; null until then.</summary>
        public UserSettingsControl UserSettingsWindow;

        /// <summary>Raised with a download link and the path to save it to (the add-on and runtime downloads).</summary>
        public event Action<string, string> OnDownloadFile;

        /// <summary>The window's log, which the advance option chain host (CreateAdvanceOptionChainToolWindow) writes its errors to.</summary>
        private static readonly Logger.Logger _log = Logger.Logger.GetInstance;

        /// <summary>The number the next advance option chain's key and caption take (raised as each is made).</summary>
        private int AdvOptionChainIndex;

        /// <summary>
        /// Raised by the title bar's maximise and restore (btnMaximize_Click, btnRestore_Click) around the queued resize; while it is set the dock
        /// site's WindowClosing handler (dockManager_WindowClosing) cancels a tool window's close.
        /// </summary>
        bool IsMaximisedOrRestore;

        /// <summary>
        /// The text lines the browser pages' panels show above the page (CreateBrowserWindow, OpenBrowserWindow, CreateOther_GeckoWebBrowserWindow): hs the page's status line and
        /// ho the advisory line (Constants.AdvisoryMsg).
        /// </summary>
        TextBlock hs, ho;

        /// <summary>
        /// The scrip the menu and ribbon actions act on (btnNewChart_Click, mnuItemOptionChain_Click, OpenChartFromRibbon, SubscribeOrderScrip ...): the focused market watch's selected item,
        /// or one made from the chosen exchange and scrip.
        /// </summary>
        MarketWatchItem it;

        /// <summary>
        /// The window that tells of triggered alerts (InitializeTriggerWindowInfo makes a new one for each batch; the engine's TradeTigerClient.CloseOwnedWindows
        /// closes it through MainWindow.Reference).
        /// </summary>
        public AlertToTrade.TriggerInfoWindow wndTriggerWindow;

        /// <summary>The alert window last opened (InitializeAlertWindow makes one per alert and keeps each in lstAlertWindows).</summary>
        AlertToTrade.AlertWindow wndAlertWindow;

        /// <summary>The next column (0-2) and the current row of the group grid being filled (CreateNiftyMajorPredefinedScrip and the other predefined scrip lists).</summary>
        int gq, gs;

        /// <summary>
        /// The snapshot-to-Excel menu's choices (mnuItemNewSnap_Click and the other snap items), set before the queued SnapToExcel copies them onto the market
        /// watch's SnapToExcel (its SnapToExcelList): jl its isnew (true from the New items, false from the Load items) and jm its
        /// isActiveOrderSheet (true from the order items).
        /// </summary>
        bool jl, jm;

        /// <summary>The market watch whose scrip list is saved for the multi-chart (mnuItemSaveScripListForCMW_Click, the menu's sender).</summary>
        MarketWatch.MarketWatchControl mkt;

        /// <summary>The portfolio greeks watch the ribbon opens (one at a time).</summary>
        PortFolioGreeksWatch.PortFolioGreeksWatchControl portfwatchControl;

        /// <summary>Hides the log-in window, when there is one.</summary>
        internal void HideLoginwindow()
        {
            if (LoginWindow != null)
                LoginWindow.Hide();
        }

        /// <summary>Enables or disables the ribbon's tabs but the home tab, which the start-up keeps off until the log-in.</summary>
        internal void IsUIEnabled(bool isEnabled)
        {
            foreach (UIElement tab in ribbonMain.Items)
                tab.IsEnabled = isEnabled || tab == tabHome;
        }

        /// <summary>Enables or disables the home tab's groups but the one of the log-in button, usable while logged out.</summary>
        internal void EnableHomeTabs(bool isEnabled)
        {
            foreach (ItemsControl group in tabHome.Items)
                group.IsEnabled = isEnabled || group.Items.Contains(btnLogIn);
        }

        /// <summary>Shows the ribbon's home tab.</summary>
        internal void ShowHomeNew()
        {
            tabHome.IsSelected = true;
        }

        /// <summary>
        /// The end of a version revert: once the previous version is restored (the user is told to restart), the
        /// program closes.
        /// </summary>
        private void CompleteVersionRevert(bool isVersionReverted)
        {
            if (isVersionReverted)
                Application.Current.Shutdown();
        }
    }
}
