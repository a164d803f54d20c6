using System;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Members the feed reconnect (ReconnectFeedServer) and the add-on download (ShowAddonDownloadReconfMsg) read.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>
        /// Takes the load balancer's latest feed server (ProxySettings.SetServerReconnect) and opens the feed link to it;
        /// when none is given the link counts as failed.
        /// </summary>
        private void GetBestFeedServer()
        {
            if (ProxySettings.Reference.SetServerReconnect(Constants.BestServer.Feed))
                TradeTigerClient.Reference.FeedServer.Initialize();
            else
                ServerConnectionFailed(false);
        }

        /// <summary>
        /// Run on the dispatcher once the add-on's download and install have ended. The program keeps no sign-in
        /// state of the download, so nothing is reset; the end is logged.
        /// </summary>
        private void ResetAuthentication()
        {
            Logger.Logger.LogInfo("Add-on download ended.");
        }
    }
}
