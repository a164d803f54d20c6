using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The market data link as the main window's network handler asks about it and drives it when the network comes
    /// and goes: the link is the client's feed server.
    /// </summary>
    internal static class OrdersReturn
    {
        /// <summary>The market data link is up: the feed server's primary client is connected.</summary>
        internal static bool IsMarketDataConnect()
        {
            var feedServer = TradeTigerClient.Reference.FeedServer;
            return feedServer != null && feedServer.PrimClient != null && feedServer.PrimClient.IsConnected;
        }

        /// <summary>
        /// Switches the market watch between live and offline data as the network comes back (false) or goes while a
        /// one-time log-in is on (true): market data counts as received only while live.
        /// </summary>
        internal static void SwithchMWAndOneTimeLogin(bool isOffline)
        {
            Constants.IsMarketDataReceiving = !isOffline;
        }

        /// <summary>Connects the market data link: the feed server's primary client.</summary>
        internal static void ConnectMarket()
        {
            TradeTigerClient.Reference.FeedServer.Initialize();
        }
    }
}
