using System;
using System.Collections.Concurrent;
using System.Configuration;
using System.Text;
using System.Threading;
using System.Windows.Media;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// What CRawClient's socket handlers call on the rest of the program: the status bar, the feed link's state and
    /// reconnect, the settings it reads, the registry of its connections and the request link's connect request.
    /// </summary>
    public partial class CRawClient
    {
        /// <summary>
        /// Opens the link to the host and port (FeedServer.Initialize and SecondarySocketInitialize): the address and
        /// port are registered first (SetConnId), since the port tells the link's handlers whether it is the feed or
        /// the request link, then the socket connects.
        /// </summary>
        internal bool ReconnectRequest(string host, int port)
        {
            return SetConnId(host, port) && Connect(host, port);
        }

        /// <summary>The calls of the socket handlers into the main window and the client.</summary>
        private static class CallBacks
        {
            /// <summary>Shows the feed link's state in the status bar's market mode (where "Connecting..." shows).</summary>
            internal static void UpdateStatusBar(string text)
            {
                UpdateStatusBar(text, Brushes.Black);
            }

            /// <summary>Shows the feed link's state in the status bar's market mode, in the colour given.</summary>
            internal static void UpdateStatusBar(string text, Brush brush)
            {
                MainWindow window = MainWindow.mainWindow;
                window.Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                    window.lblMarketMode.Content = text;
                    window.lblMarketMode.Foreground = brush;
                }));
            }

            /// <summary>
            /// The session token after a dropped feed link: the reason is logged; a new session comes only from a new
            /// sign-in.
            /// </summary>
            internal static void GetTokenFromData(MainWindow window, string reason, bool isAlert)
            {
                GeneralEvents.Reference.Debug(reason);
            }

            /// <summary>
            /// The mobile one-time password of an automatic sign-in on the feed link: logged; the password is asked for
            /// by the sign-in window.
            /// </summary>
            internal static void AutoSendMobileOTP(MainWindow window, bool isAuto)
            {
                GeneralEvents.Reference.Debug("AutoSendMobileOTP " + isAuto);
            }

            /// <summary>Shows in the main window's status bar whether the servers are connected.</summary>
            internal static void UpdateServerConnStatus(TradeTigerClient client, bool isConnected)
            {
                MainWindow.mainWindow.UpdateStatusBar(isConnected);
            }

            /// <summary>Drops the data still queued on a client whose threads were stopped.</summary>
            internal static bool RefreshSymbolData(CRawClient client, bool isStopped)
            {
                client.ClearQAfterLogOff();
                return true;
            }

            /// <summary>Hands the fields of a feed message to the queue of the layer that processes them.</summary>
            internal static void DwnDtaForAllEntitesEventClbck(CQueue<string[]> queue, string[] data)
            {
                queue.EnQueue(data);
            }
        }

        /// <summary>The state of the feed link.</summary>
        private static class RawSocketHandler
        {
            /// <summary>Whether the primary feed link is connected.</summary>
            internal static bool IsFSConnected()
            {
                FeedServer server = TradeTigerClient.Reference.FeedServer;
                return server != null && server.PrimClient != null && server.PrimClient.IsConnected;
            }
        }

        /// <summary>The feed link's connect off the socket's thread.</summary>
        private static class FeedSocketConnectorClass
        {
            /// <summary>Opens the primary feed link on a pool thread.</summary>
            internal static void ConnectAsynchronous()
            {
                ThreadPool.QueueUserWorkItem(state => TradeTigerClient.Reference.FeedServer.Initialize());
            }
        }

        /// <summary>The log-off state of the trading session.</summary>
        private static class Trade
        {
            /// <summary>Whether the user logged off (then a dropped link is not reconnected).</summary>
            internal static bool IsLogOffInProgress()
            {
                return TradeTigerClient.Reference.IsStayLoggedOff;
            }
        }

        /// <summary>The terminal's settings that the socket engine reads.</summary>
        private static class TSData
        {
            /// <summary>The appSettings value of the key in the program's configuration file; null when missing.</summary>
            internal static string GetTSData(string key)
            {
                return ConfigurationManager.AppSettings[key];
            }
        }

        /// <summary>The clients registered with their address and port.</summary>
        private static class GlobalMemoryCollection
        {
            private static readonly ConcurrentDictionary<CRawClient, string> Connections = new ConcurrentDictionary<CRawClient, string>();

            /// <summary>Registers the client under its address and port.</summary>
            internal static bool SetConnId(CRawClient client, string clientIp, int port)
            {
                Connections[client] = clientIp + ":" + port;
                return true;
            }

            /// <summary>Takes the client out of the registry and clears its connection id.</summary>
            internal static void ResetConnId(CRawClient client)
            {
                string address;
                Connections.TryRemove(client, out address);
                client.ConnId = 0;
            }
        }

        /// <summary>The requests of the request (secondary) link.</summary>
        private static class REQ
        {
            /// <summary>
            /// The connect request that ties the request link to the primary link, in the layout of the feed requests
            /// (ChartSettingsNew's BuiltRequestString): "T=T", the session id, the LogOn code, the primary link's
            /// connection id, "T" and the request link's client type, joined by RequestSplit and ended by RequestEnd.
            /// </summary>
            internal static string GetConnectRequest(string connId)
            {
                StringBuilder buffer = new StringBuilder();
                buffer.Append("T=T").Append(Constants.RequestSplit).Append(Constants.SessionID).Append(Constants.RequestSplit);
                buffer.Append((int)Constants.RequestTranCode.LogOn).Append(Constants.RequestSplit).Append(connId).Append(Constants.RequestSplit);
                buffer.Append("T").Append(Constants.RequestSplit);
                buffer.Append(Constants.CLIENTTYPESECONDARY).Append(Constants.RequestEnd);
                return buffer.ToString();
            }
        }
    }
}
