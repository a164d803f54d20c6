using System;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Login;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The saved sign-in's oldest supported version (MainWindow.IsStayLoggedIn: with 2.0, a saved 1.9 is reset, 2.0 and 2.1 kept).
    /// </summary>
    internal static class AutoBackupConstants
    {
        internal const string StayLoggedInSupportedVersion = "2.0";
    }

    /// <summary>
    /// The auto-backup file and folders under the application data folder that a stay-signed-in clear deletes;
    /// each is valued by its own name.
    /// </summary>
    internal static class HookUp
    {
        internal const string AutoBackupFileName = "AutoBackupFileName";
        internal const string AutoBackupFolderName = "AutoBackupFolderName";
        internal const string ArchiveFolderName = "ArchiveFolderName";
    }

    /// <summary>
    /// The stay-signed-in requests and server check of the reconnect path (MainWindow.SendStayLoggedInRequest, ReconnectTradeServer).
    /// </summary>
    internal static class StayLoginHelper
    {
        /// <summary>The feed link's sign-in of the saved log-in: the stay-signed-in request.</summary>
        internal static string BuildStayFeedSignInRequest()
        {
            return MainWindow.Reference.BuildStaySignInRequest(false).ToString();
        }

        /// <summary>Whether the server in use is the one the load distributor gives.</summary>
        internal static bool IsBestServer(Constants.BestServer server)
        {
            ProxySettings settings = ProxySettings.Reference;
            return server == Constants.BestServer.Feed ? settings.FeedServerIP == settings.LDFeedServerIP : settings.TradeServerIP == settings.LDTradeServerIP;
        }
    }

    public partial class MainWindow
    {
        /// <summary>The auto-login request that AutoLogIn fills and sends.</summary>
        LoginRequestNew AutoLoginRequest = new LoginRequestNew();

        /// <summary>
        /// Sends a request of the feed link (the feed sign-in, a snapshot): the primary feed link is opened first when
        /// it is down, to the program's server host (FeedServer.Initialize); the request waits for it, 5 seconds at most.
        /// </summary>
        public void ConnectClient(Constants.FeedRequest request, string requestData)
        {
            try
            {
                FeedServer server = TradeTigerClient.Reference.FeedServer;
                if (server.PrimClient == null || !server.PrimClient.IsConnected)
                {
                    server.Initialize(Constants.ServerHost);
                    System.Threading.SpinWait.SpinUntil(() => server.PrimClient.IsConnected, TimeSpan.FromSeconds(5));
                }
                server.SendRawRequest(requestData);
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLogFile("ConnectClient " + request, ex);
            }
        }

        /// <summary>Records whether the terminal is signed in (the saved sign-in was loaded).</summary>
        void SetTerminalLoggedStatus(bool isLoggedIn)
        {
            Utility.UpdateAppSetting(Constants.TerminalLoggedStatus, isLoggedIn.ToString(), true);
        }

        /// <summary>Takes the load distributor's trade server and signs in on it again.</summary>
        static void SelectBestServer(MainWindow window)
        {
            ProxySettings.Reference.SetServerReconnect(Constants.BestServer.Trade);
            ReconnectClient(window, true);
        }

        /// <summary>Signs in again with the saved sign-in on the trading link (opened first when it is down).</summary>
        static void ReconnectClient(MainWindow window, bool isReconnect)
        {
            window.ConnectClient(Constants.TradeRequest.AutoLogin, window.BuildStaySignInRequest(isReconnect).ToString());
        }

        /// <summary>Shows or clears "Connecting..." in the status bar's market mode.</summary>
        void ShowConnectingStatus(bool isConnecting)
        {
            lblMarketMode.Content = isConnecting ? "Connecting..." : string.Empty;
        }

        /// <summary>Puts a notice with its time on the message board.</summary>
        void ShowBalloonMessage(string title, string message, DateTime time)
        {
            MessageBoard.InsertInOrderConfirmationBoard(time.ToString("HH:mm:ss") + " " + title + ": " + message, Constants.DisConnectRedCOLOR);
        }
    }
}
