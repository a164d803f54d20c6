using System;
using System.Threading;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// What the feed links' socket handlers (CRawClient) use of the main window.
    /// </summary>
    public partial class MainWindow
    {
        /// <summary>The feed heartbeat timer, which the feed link stops before it reconnects.</summary>
        internal DispatcherTimer FeedHeartBeatTimer
        {
            get { return TimerFSHeartBeat; }
        }

        /// <summary>
        /// Shows that a server link could not be opened again after its retries (the request link after four).
        /// </summary>
        internal void ServerConnectionFailed(bool isTradingServer)
        {
            Logger.Logger.LogInfo("Reconnect status: connection failed, trading server " + isTradingServer);
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() => lblMarketMode.Content = "Connection failed"));
        }
    }
}
