using System.IO;
using System.Linq;
using System.Windows;
using ActiproSoftware.Windows.Controls.Docking;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MarketWatch;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the log-off, exit and theme handlers (MainWindow.LogOff_Click, ExitBtn_Click, Black_Click ...) and the dock
    /// site's WindowClosing handler (dockManager_WindowClosing) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Clears the stay-signed-in details of an auto-logged-in session before its log-off.
        /// </summary>
        private void ClearAllvalues()
        {
            LoggedInData = new Pelralix.TradeTiger.Global.StayLoggedIn();
        }

        /// <summary>The user id of the session, read before the log-off clears it; the log-off page's token.</summary>
        private string GetFeedUserId()
        {
            return UserInfo.LoginID;
        }

        /// <summary>Closes the session's docked tool windows at the log-off.</summary>
        private void ClearWindows()
        {
            foreach (ToolWindow window in dockSiteMain.ToolWindows.ToList())
                DockSiteWindowCommands.CloseWindow(window);
        }

        /// <summary>
        /// Queued once a log-off has been handled (confirmed or not): the log-off button follows the log-in button, off
        /// while the log-in is offered.
        /// </summary>
        private void OnLogOffCompleted()
        {
            btnLogOff.IsEnabled = !btnLogIn.IsEnabled;
        }

        /// <summary>
        /// Tells the screens that the theme changed (Themes.CurrentTheme is set, its resources loaded), so their grids
        /// take the new theme.
        /// </summary>
        private void ChangeTheme()
        {
            GeneralEvents.Reference.RaiseOnAdvanceGridThemeReflection(Themes.CurrentTheme);
        }

        /// <summary>
        /// Saves the scrip list of a market watch window that was floated before it was loaded: the watch whose
        /// DiffMWName is the window's name (key), when there is one.
        /// </summary>
        private void SaveMWAsStarter(ToolWindow window, string key)
        {
            if (key != null)
                TradeTigerClient.Reference.FeedServerExchanges.DicMarketWatchCollection[key].ScripListSave();
        }

        /// <summary>Saves the market watch's scrip list (the closing window's Save answer).</summary>
        private void SaveMarketWatch(MainWindow owner, MarketWatchControl control, object unused)
        {
            control.ScripListSave();
        }

        /// <summary>Saves the advanced market watch's scrip list, with no cloud tab linked to it.</summary>
        private void SaveAdMarketWatch(MainWindow owner, MarketWatchControl control, object unused)
        {
            control.ScripListSave();
        }

        /// <summary>Saves the advanced market watch over the cloud tab linked to it.</summary>
        private void SaveAdMarketWatch(MarketWatchControl control, MarketWatchControl tab)
        {
            control.ScripListSave();
            UpdateLoginCloudAdFile(control, tab);
        }

        /// <summary>
        /// Rewrites the local copy of the advanced market watch's cloud file: its grid exported to the caption plus
        /// "_CloudMarketWatch.frmmw" in the local data folder, as the closing handler writes it for a watch with no tab.
        /// </summary>
        private void UpdateLoginCloudAdFile(MarketWatchControl control, MarketWatchControl tab)
        {
            if (!Directory.Exists(FoldersPath.Reference.localDataPath)) Directory.CreateDirectory(FoldersPath.Reference.localDataPath);
            QuickMktWatch.ExportGridToXLSX(control.gridControl, FoldersPath.Reference.localDataPath + control.Caption + "_CloudMarketWatch.frmmw");
        }
    }

    /// <summary>
    /// The cloud tabs linked to advanced market watch windows (by window or watch). None are kept, so none
    /// is found.
    /// </summary>
    internal static class ReferenceStore
    {
        internal static MarketWatchControl AddMwTab(object windowOrWatch)
        {
            return null;
        }
    }

    /// <summary>Exports a market watch grid to an Excel file.</summary>
    internal static class QuickMktWatch
    {
        internal static void ExportGridToXLSX(GridControl grid, string fileName)
        {
            grid.View.ExportToXlsx(fileName);
        }
    }
}
