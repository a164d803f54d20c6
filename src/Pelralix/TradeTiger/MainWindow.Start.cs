using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Imaging;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking.Serialization;
using A;
using Pelralix.TradeTiger.Downloader;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.MessageBoard;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the main window's constructor and start-up (Window_Loaded, MainWindow_ContentRendered) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// The application launch, queued on the thread pool once the window is first drawn: the client's feed
        /// exchanges, feed server and trading server are made.
        /// </summary>
        private void LaunchApplication(object state)
        {
            TradeTigerClient.Reference.InitApp();
        }

        /// <summary>
        /// Brings back the dynamic report view when the window's restore flags hold it (the report tool's title
        /// request registers tiDynamicRep and restores it from the settings screen's tab the same way).
        /// </summary>
        internal void RestoreIfhasProperty()
        {
            if (UserSettingsWindow != null && CHRestorationManager.GetValue(this, "tiDynamicRep", false))
            {
                bool isRestored = Ticker.Restoration.RestoringDynamicReportView(UserSettingsWindow.tiDynamicRep);
            }
        }

        /// <summary>Registers the restore flags the window keeps from earlier runs: the dynamic report view's.</summary>
        internal void RestoreOldRestoreInfo()
        {
            CHRestorationManager.Register(this, "tiDynamicRep");
        }

        /// <summary>
        /// Begins the research calls' push link (SignalR). The program has no SignalR client (nothing declares the
        /// tradehunter calls' LinkProxyServicesToKWS), so there is no link to begin.
        /// </summary>
        internal void ShapedBeginSignalR()
        {
        }

        /// <summary>Enables or disables the home tab's watch list buttons, which the start-up keeps off until the log-in.</summary>
        internal void SetLDHomeWatchLists(bool isEnabled)
        {
            btnHomeMarketWatch.IsEnabled = isEnabled;
            btnHomeStgyMarketWatch.IsEnabled = isEnabled;
            btnHomeAdvancedWatchList.IsEnabled = isEnabled;
        }

        /// <summary>Opens the workspace's message board panel.</summary>
        internal void LoadPanels()
        {
            MessageBoardToolwindow.Open();
        }

        /// <summary>Shows the status bar's notification area.</summary>
        internal void DiaplayNotification()
        {
            gridNotification.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Reads the saved layout: the dock site's tool windows come back from the newest .layout file in the user's
        /// layout folder, when there is one.
        /// </summary>
        private void LoadLayoutSettings()
        {
            string layoutFile = Directory.GetFiles(FoldersPath.Reference.LayoutUserDefinedFolderPath, "*.layout").OrderByDescending(File.GetLastWriteTime).FirstOrDefault();
            if (layoutFile != null)
                dockSiteLayoutSerializer.LoadFromFile(layoutFile, dockSiteMain);
        }

        /// <summary>Logs a change of the downloaded files' index (the version or the OTA files).</summary>
        private void DownloadFile_OnChangeIntimation(eDownloadFileListType listType)
        {
            Logger.Logger.LogWrite("Download index changed: " + listType);
        }

        /// <summary>
        /// Whether the report named in the search is checked, so that it opens without the unlock prompt. Nothing
        /// makes that check, so it stays unpassed and the report tool's title request asks to unlock first.
        /// </summary>
        internal bool IsSearchReportNameChecked()
        {
            return false;
        }

        /// <summary>
        /// The status bar update that UpdateStatusBar queues: when set, the status bar's texts are put back to their
        /// start (InitialStatusBarTexts), the exchange status marked down on an abrupt call.
        /// </summary>
        private void OnUpdateStatusBar(bool isSet, bool isAbrupt)
        {
            if (isSet)
                InitialStatusBarTexts(isAbrupt);
        }
    }
}
