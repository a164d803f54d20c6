using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Threading;
using ActiproSoftware.Windows.Controls.Docking;
using Pelralix.TradeTiger.AdminReport;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    public partial class MainWindow
    {
        /// <summary>
        /// The texts and keys the report and tool handlers of the ribbon (MainWindow.RDOrders_Click, ToolsPriceAlert_Click and the others) read: the
        /// exchange names the derivative report openers take, the tool windows' titles, the default market status of the
        /// message board and the messages of the equity order tool. The exchange names of all and of the
        /// user's derivatives, the titles and messages, so each is its own name; the commodity reports' exchange is
        /// NCDEX (Constants.NCDEX); the default market status is the one the message board starts with (Constants'
        /// *MkStatusOnMsgBoard).
        /// </summary>
        internal static class StringResources
        {
            internal const string AllDerivativesExchangeName = "AllDerivativesExchangeName";

            /// <summary>A text of the program's string table by its offset (TradeTiger.StringTable.Get, as the chart's StringResources.Get reads the same ids).</summary>
            internal static string Get(int id) { return global::TradeTiger.StringTable.Get(id); }
            internal const string MyDerivatives = "MyDerivatives";
            internal const string NCDName = Constants.NCDEX;
            internal const string optionChain = "optionChain";
            internal const string checkUpdates = "checkUpdates";
            internal const string MkDefaultStatus = "Normal Market";
            internal const string noCMScripMsg = "noCMScripMsg";
            internal const string CMMarketWatch = "CMMarketWatch";
        }

        /// <summary>
        /// Opens the admin report in the main dock site under its key (Constants.AdminReportWindow), as the key openers
        /// do: the open one is brought up, else a new tool window holds the client's admin report (made and wired on
        /// first use, TradeTigerClient.InitializeAdminReport).
        /// </summary>
        public void ShowAdminReportWindow()
        {
            OpenKeyToolWindow(Constants.AdminReportWindow, () =>
            {
                if (TradeTigerClient.Reference.AdminReportWindow == null)
                    TradeTigerClient.Reference.InitializeAdminReport();
                return TradeTigerClient.Reference.AdminReportWindow;
            });
        }

        /// <summary>
        /// Brings the admin report's grid up to date before the report is shown again: a loaded report refreshes
        /// (AdminReportRep.RefreshReport), as the client's admin refresh does.
        /// </summary>
        void CheckReportGridVisibility(AdminReportRep report)
        {
            if (report.IsLoaded)
                report.RefreshReport();
        }

        /// <summary>
        /// Closes every window the main window owns (its pop-ups and floating screens), as the version downloader asks
        /// before it ends the program.
        /// </summary>
        public void CloseAllWindows()
        {
            foreach (Window window in new List<Window>(OwnedWindows.Cast<Window>()))
                window.Close();
        }

        /// <summary>
        /// Opens the order window of a segment (the ribbon's equity tool opens the cash one): the client's regular order
        /// window filled from the focused market watch row, as a buy (ShowOrderWindow, with its lock check).
        /// </summary>
        void OrderWindowMain(Constants.Segement segment)
        {
            TradeTigerClient.Reference.ShowOrderWindow(Constants.OrderType.Regular, Constants.OrderTradeType.B);
        }

public void CreateScripMasterToolWindow()
{
try
{
Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new System.Threading.ThreadStart(delegate
{
}));
}
catch (Exception ex)
{
TTLogger.Logger.Error("CreateScripMasterToolWindow", ex);
}
}

/// <summary>
/// Opens the version downloader panel or reuses it. The view is created only once.
/// </summary>
public void CreateVersionDownloaderToolWindow(string toolWndKey)
{
try
{
ToolWindow versionDownloaderToolWnd = null;
if (TradeTigerClient.Reference.VersionDownloaderWindow == null)
{
TradeTigerClient.Reference.InitializeVersionDownloader();
}

if (!dockSiteMain.ToolWindows.ToolWindowExists(toolWndKey))
{
versionDownloaderToolWnd = new ToolWindow();
versionDownloaderToolWnd.PreviewKeyDown += ToolWindow_KeyUp;
versionDownloaderToolWnd.CanClose = true;
versionDownloaderToolWnd.CanAutoHide = false;
versionDownloaderToolWnd.CanAttach = false;
versionDownloaderToolWnd.CanBecomeDocument = false;
versionDownloaderToolWnd.CanMaximize = false;
versionDownloaderToolWnd.CanRaft = false;
versionDownloaderToolWnd.CanDrag = false;
versionDownloaderToolWnd.CanClose = false;
versionDownloaderToolWnd.CanDockTop = false;
versionDownloaderToolWnd.CanDockLeft = true;
versionDownloaderToolWnd.Title = toolWndKey;
// The Name is always "VersionDownloader", whatever toolWndKey is. Only Title follows the key.
versionDownloaderToolWnd.Name = "VersionDownloader";
versionDownloaderToolWnd.TabIndex = 0;
versionDownloaderToolWnd.Content = TradeTigerClient.Reference.VersionDownloaderWindow;
versionDownloaderToolWnd.Tag = "VersionDownload";
dockSiteMain.ToolWindows.Add(versionDownloaderToolWnd);
// The panel is centred at 350 x 280. On 1920 x 1080 its corner is (785, 400).
versionDownloaderToolWnd.Float(new Point((SystemParameters.PrimaryScreenWidth / 2) - 175, (SystemParameters.PrimaryScreenHeight / 2) - 140), new Size(350, 280));
}
else
{
versionDownloaderToolWnd = dockSiteMain.ToolWindows.GetToolWindow(toolWndKey);
versionDownloaderToolWnd.Content = TradeTigerClient.Reference.VersionDownloaderWindow;
}
}
catch (Exception ex)
{
TTLogger.Logger.Error("CreateSettingsToolWindow", ex);
}
}
    }
}
