using System;
using System.Windows;
using Pelralix.TradeTiger.Global;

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
    /// Takes in the feed links' data: the fields of each text message and the raw blocks. The feed exchanges'
    /// queues (FeedExchange.FeedEnQueue, FeedByteEnqueu) are not joined to it yet, so each is logged by its code.
    /// </summary>
    internal class FeedDataProcessor
    {
        /// <summary>A text message of the feed link split into its fields (field 7 the transaction code).</summary>
        internal void IntegrateData(string[] fields, string message)
        {
            // A chart data reply goes to the charts.
            if (TradeTigerClient.Reference.FeedServerExchanges != null && TradeTigerClient.Reference.FeedServerExchanges.IntegrateGraphData(fields, message))
            {
                return;
            }
            GeneralEvents.Reference.Debug("Feed data " + (fields.Length > 7 ? fields[7] : string.Empty));
        }

        /// <summary>A raw block of the feed link.</summary>
        internal void ExchangeEngineConnectionStatus(byte[] data)
        {
            GeneralEvents.Reference.Debug("Feed block " + data.Length);
        }
    }
}
