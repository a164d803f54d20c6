using System.Linq;
using ActiproSoftware.Windows.Controls.Docking;
using Microsoft.Windows.Controls.Ribbon;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the News tab's handlers and the NSE/BSE drop-downs (MainWindow.NSE_DropDownOpened, BSE_DropDownOpened,
    /// ToolNews_Click ...) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The captions of the news and events panes, as their ribbon handlers open them.</summary>
        private const string MW_News = "News", MW_NE_EarningsExpectations = "Earnings Expectations", MW_NE_Alerts = "Corporate Actions",
            MW_NE_Macroviews = "Macro Views", MW_NE_IPOs = "IPOs";

        /// <summary>
        /// The NSE/BSE ribbon drop-down's list: the expiry dates of the segment's F&amp;O contracts in the scrip master
        /// (MarketData.NFScripmaster for NSE F&amp;O, BFScripmaster for BSE F&amp;O), one item each.
        /// </summary>
        private void LoadExpiryDateComboBox(Exchange segment)
        {
            RibbonMenuButton menu = segment == Exchange.BSEFO ? mbtnBse : mbtnNse;
            menu.ItemsSource = (segment == Exchange.BSEFO ? MarketData.BFScripmaster : MarketData.NFScripmaster).Values
                .Select(scrip => scrip.ExpiryDate).Where(date => !string.IsNullOrEmpty(date)).Distinct().ToList();
        }

        /// <summary>
        /// The tool window of a news and events pane under its key (WinNews, EARNINGS, WinCA, WinIPO): made on first use
        /// with its caption in the main dock site (floating when asked) and kept in the pane's field; the client makes
        /// the pane's page (TradeTigerClient.OpenNewsEvents/OpenEarnings/OpenCorporateAction/OpenNewIpoWindow).
        /// </summary>
        private void AddNewToolWindow(string key, string caption, bool isFloating)
        {
            ToolWindow window = NewsToolWindow(key, caption, isFloating);
            switch (key)
            {
                case "WinNews":
                    ToolWndNewsNEvents = window;
                    TradeTigerClient.Reference.OpenNewsEvents();
                    break;
                case "EARNINGS":
                    ToolWndEarnings = window;
                    TradeTigerClient.Reference.OpenEarnings();
                    break;
                case "WinCA":
                    ToolWndCA = window;
                    TradeTigerClient.Reference.OpenCorporateAction();
                    break;
                case "WinIPO":
                    ToolWndIPO = window;
                    TradeTigerClient.Reference.OpenNewIpoWindow();
                    break;
            }
        }

        /// <summary>
        /// The macro events pane's tool window (ToolWndMACRO) under its key, made on first use with its caption, and the
        /// client's macro events page (TradeTigerClient.OpenMacroEvents).
        /// </summary>
        private void MacroWindowHandler(string key, string caption)
        {
            ToolWndMACRO = NewsToolWindow(key, caption, false);
            TradeTigerClient.Reference.OpenMacroEvents();
        }

        /// <summary>The main dock site's tool window with the key, or a new one with the caption added to it.</summary>
        private ToolWindow NewsToolWindow(string key, string caption, bool isFloating)
        {
            ToolWindow window = dockSiteMain.ToolWindows.GetToolWindow(key);
            if (window == null)
            {
                window = new ToolWindow { Name = key, Title = caption };
                window.KeyUp += ToolWindow_KeyUp;
                dockSiteMain.ToolWindows.Add(window);
            }
            if (isFloating)
                window.State = DockingWindowState.Floating;
            return window;
        }

        /// <summary>Shows a news and events pane docked in the main dock site and activates it.</summary>
        private void DockShow(ToolWindow window)
        {
            if (window.State == DockingWindowState.Floating)
                window.State = DockingWindowState.Docked;
            window.Activate(true);
        }
    }

    /// <summary>The ribbon's saved state, put back before the FNA pane opens.</summary>
    internal static class IgniteAdd
    {
        /// <summary>
        /// Puts back the ribbon's saved minimised state (Global.UserSettings' HideRibbon, which MainWindow.SaveRibbonState
        /// keeps at the log-off); the tab is the one the order and position reports select.
        /// </summary>
        internal static void RestoreSettings(Ribbon ribbon, RibbonTab tab)
        {
            ribbon.IsMinimized = Global.UserSettings.Instance.HideRibbon == true;
        }
    }
}
