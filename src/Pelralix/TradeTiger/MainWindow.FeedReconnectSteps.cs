using System;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the feed reconnect's last stage (ReconnectFeedServer) reads.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>Shows the feed link's state in the status bar's market mode text, as ServerConnectionFailed does.</summary>
        private void UpdateMsgDesk(bool isConnected)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => lblMarketMode.Content = isConnected ? "Connected" : "Disconnected"));
        }

        /// <summary>
        /// Opens the feed link again once the reconnects have failed: to the feed server set now (isPrimary), else to the
        /// load balancer's latest (GetBestFeedServer).
        /// </summary>
        private void GetFS(bool isPrimary)
        {
            if (isPrimary)
                TradeTigerClient.Reference.FeedServer.Initialize();
            else
                GetBestFeedServer();
        }

        /// <summary>
        /// Shows the downloader after the feed is lost: logs its caption, text and the server time, and downloads the
        /// scrip masters again on the thread pool, as the start does (AllScripMasterDownloader).
        /// </summary>
        private void ShowDownloader(string caption, string message, DateTime serverTime)
        {
            Logger.Logger.LogInfo(caption + " " + message + " " + serverTime);
            ThreadPool.QueueUserWorkItem(new WaitCallback(AllScripMasterDownloader));
        }

        /// <summary>
        /// Whether the main window's child window of that kind (its Name is the kind's name) is to be made: true when none
        /// is open; an open one is brought to the front when activate is set. The relative strength's is the page's tool
        /// window under the layout's key (CMN_TOOL_RELATIVE_STRENGTH): it is made, or refreshed, by its opener
        /// (CreateRelativeStrengthToolWindow) and brought up.
        /// </summary>
        private static bool CheckChildWindow(Window owner, ExchangeWindows kind, bool activate)
        {
            MainWindow main = owner as MainWindow;
            if (kind == ExchangeWindows.RelativeStrength && main != null)
            {
                bool isNew = !main.dockSiteMain.ToolWindows.Contains(Constants.CMN_TOOL_RELATIVE_STRENGTH);
                main.CreateRelativeStrengthToolWindow(Constants.CMN_TOOL_RELATIVE_STRENGTH);
                if (activate)
                    GlobalMethods.ManageWindowState(main, Constants.CMN_TOOL_RELATIVE_STRENGTH, true);
                return isNew;
            }
            Window child = owner.OwnedWindows.Cast<Window>().FirstOrDefault(w => w.Name == kind.ToString());
            if (child != null && activate)
                child.Activate();
            return child == null;
        }
    }

    /// <summary>The main window's child windows that the exchange and tools menus open.</summary>
    public enum ExchangeWindows
    {
        CommodityDerivativeCash,
        RelativeStrength
    }

    /// <summary>The program's reloader windows.</summary>
    internal static class TTFReLoader
    {
        /// <summary>Closes the program's open windows of that name.</summary>
        internal static void ForceClose(string name)
        {
            foreach (Window window in System.Windows.Application.Current.Windows.Cast<Window>().Where(w => w.Name == name).ToList())
                window.Close();
        }
    }
}
