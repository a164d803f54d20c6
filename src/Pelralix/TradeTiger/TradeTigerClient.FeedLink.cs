using System;
using System.Collections.Generic;
using System.Windows;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TraderLibrary;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The session state, checks and windows of the client that CRawClient's socket handlers read.
    /// </summary>
    public partial class TradeTigerClient
    {
        /// <summary>Whether the session is signed in (the feed links reconnect and sign in again only then).</summary>
        public bool IsValidRefreshSession
        {
            get { return IsLoggedIn; }
        }

        /// <summary>The wait window of a sign-in in progress; none is open while it is null.</summary>
        internal LoginWait LoginWaitWindow;

        /// <summary>Takes in the data that arrives on the feed links.</summary>
        internal FeedDataProcessor DataProcessor = new FeedDataProcessor();

        /// <summary>Gives up the session after the feed link was reset: the user signs in again.</summary>
        internal void ResetSession()
        {
            IsLoggedIn = false;
            Constants.SessionID = -1;
        }

        /// <summary>Logs the state of the feed and trading links.</summary>
        internal void CheckConnection()
        {
            GeneralEvents.Reference.Debug("Feed connected: " + (FeedServer != null && FeedServer.PrimClient != null && FeedServer.PrimClient.IsConnected)
                + ", trading connected: " + (TradingServer != null && TradingServer.PrimSClient != null && TradingServer.PrimSClient.Connected));
        }

        /// <summary>Takes the load distributor's feed server and opens the feed link on it.</summary>
        internal void CallingAutoServerSelection()
        {
            ProxySettings.Reference.SetServerReconnect(Constants.BestServer.Feed);
            FeedServer.Initialize(ProxySettings.Reference.FeedServerIP);
        }
    }

    /// <summary>The wait window shown while a sign-in connects.</summary>
    internal class LoginWait : Window
    {
        /// <summary>Closes the window on its own thread.</summary>
        internal void CloseWindow(bool isClosed)
        {
            Dispatcher.BeginInvoke(new Action(Close));
        }
    }

    /// <summary>
    /// Takes in the feed links' data: the fields of each text message and the raw blocks.
    /// </summary>
    internal class FeedDataProcessor
    {
        /// <summary>
        /// The bytes of a raw packet not complete yet, kept by the worker thread of each feed link (each link's blocks
        /// arrive on its own worker).
        /// </summary>
        [ThreadStatic]
        private static List<byte> pending;

        /// <summary>
        /// A text message of the feed link split into its fields (field 5 the exchange, field 7 the transaction code):
        /// a chart's data goes to the charts, a news page's reply to the page (TradeTigerClient.IntegrateNewsData), the
        /// answer of the feed sign-in (LogOn) sets the feed session; a scrip master reply (Master) goes to its exchange's
        /// parser (ParseScripMasterData), an index tick (MarketIndex) to its exchange's UpdateMarketIndex, a market
        /// depth record (MarketDepth) to its exchange's ReadMarketDepth, a tick of the MF exchange (MarketFeed, 7208) to
        /// its MF tick reader (ReadMFTick), a relative strength answer (RelativeStrength) to its exchange's
        /// ReadRelativeStrength; a scan
        /// server's message goes to the scanner's readers (FeedServerExchanges.IntegrateScannerReply); any other message
        /// goes to the tick route of the feed exchanges (FeedServerExchanges.UpdateTick).
        /// </summary>
        internal void IntegrateData(string[] fields, string message)
        {
            // A chart data reply goes to the charts.
            if (TradeTigerClient.Reference.FeedServerExchanges != null && TradeTigerClient.Reference.FeedServerExchanges.IntegrateGraphData(fields, message))
            {
                return;
            }
            // A market summary reply goes to the summary.
            if (TradeTigerClient.Reference.FeedServerExchanges != null && TradeTigerClient.Reference.FeedServerExchanges.IntegrateMarketSummary(fields))
            {
                return;
            }
            // A news page's reply goes to the page.
            if (TradeTigerClient.Reference.IntegrateNewsData(fields))
            {
                return;
            }
            FeedExchange exchange = fields.Length > 9 ? TradeTigerClient.Reference.FeedServerExchanges?.GetExchangeOfCode(fields[5]) : null;
            if (fields.Length > 9 && fields[7] == ((int)Constants.RequestTranCode.LogOn).ToString())
            {
                SignedIn(fields);
            }
            else if (exchange != null && fields[7] == ((int)Constants.RequestTranCode.Master).ToString())
            {
                exchange.ParseScripMasterData(fields);
            }
            else if (exchange != null && fields[7] == ((int)Constants.RequestTranCode.MarketIndex).ToString())
            {
                exchange.UpdateMarketIndex(message);
            }
            else if (exchange != null && fields[7] == ((int)Constants.RequestTranCode.MarketDepth).ToString())
            {
                exchange.ReadMarketDepth(message);
            }
            else if (exchange is MFExchange && fields[7] == ((int)Constants.RequestTranCode.MarketFeed).ToString())
            {
                exchange.ReadMFTick(message);
            }
            else if (exchange != null && fields[7] == ((int)Constants.RequestTranCode.RelativeStrength).ToString())
            {
                exchange.ReadRelativeStrength(message);
            }
            else if (!TradeTigerClient.Reference.FeedServerExchanges.IntegrateScannerReply(fields))
            {
                TradeTigerClient.Reference.FeedServerExchanges.UpdateTick(fields);
            }
        }

        /// <summary>
        /// The feed sign-in's answer (field 8 the status, 0 when granted; field 9 the connection id; field 10 the
        /// message): a granted one gives the feed server and its primary link their connection id, which the feed
        /// server's authentication and the request link's connect carry, shows the servers connected and runs the
        /// client's log-on steps (TradeTigerClient.FeedServerLoggedOn, which loads the chart settings); a refused
        /// one is logged with its message.
        /// </summary>
        private static void SignedIn(string[] fields)
        {
            int connId;
            if (fields[8] == "0" && int.TryParse(fields[9], out connId))
            {
                FeedServer server = TradeTigerClient.Reference.FeedServer;
                server.ConnId = connId;
                server.PrimClient.ConnId = connId;
                MainWindow.mainWindow.UpdateStatusBar(true);
                TradeTigerClient.Reference.FeedServerLoggedOn();
            }
            else
            {
                GeneralEvents.Reference.Debug("Feed sign-in refused: " + (fields.Length > 10 ? fields[10] : fields[8]));
            }
        }

        /// <summary>
        /// A raw block of a feed link (one with no end-of-line marker): the blocks are joined and cut into the feed
        /// server's raw packets, each opening with its length (4 bytes, little-endian, the packet's whole length), and
        /// each whole packet goes to FeedServerExchanges.PutInByteQ. An empty block (the wake-up of an end-of-line change)
        /// carries nothing; a length shorter than a packet's head drops what is held.
        /// </summary>
        internal void ExchangeEngineConnectionStatus(byte[] data)
        {
            if (pending == null)
                pending = new List<byte>();
            pending.AddRange(data);
            while (pending.Count >= 4)
            {
                int length = BitConverter.ToInt32(pending.GetRange(0, 4).ToArray(), 0);
                if (length < 5)
                {
                    GeneralEvents.Reference.Debug("Feed block dropped, packet length " + length);
                    pending.Clear();
                    return;
                }
                if (pending.Count < length)
                    return;
                byte[] packet = pending.GetRange(0, length).ToArray();
                pending.RemoveRange(0, length);
                try
                {
                    TradeTigerClient.Reference.FeedServerExchanges.PutInByteQ(packet);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.FatalError("ExchangeEngineConnectionStatus " + ex);
                }
            }
        }
    }
}
