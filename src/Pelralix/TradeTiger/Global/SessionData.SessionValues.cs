using System;

namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Session values the parts read from SessionData.
    /// </summary>
    public partial class SessionData
    {
        /// <summary>The company/exchange and broker columns of the trading journal's session row.</summary>
        public string CWCompEx { get; set; }
        public string Broker { get; set; }

        /// <summary>
        /// The client's UCC and advanced-login UCC for the session. Nothing fills them yet, so the
        /// market watch's order and report actions stay refused for the users that need one.
        /// </summary>
        /// <summary>The keys of the requests sent and not yet answered (the advanced market summary registers its own).</summary>
        public static readonly System.Collections.Generic.HashSet<string> PendingRequests = new System.Collections.Generic.HashSet<string>();

        public static void RegisterRequest(string requestKey)
        {
            lock (PendingRequests)
                PendingRequests.Add(requestKey);
        }

        public static string Ucc = string.Empty;
        public static string AdvancedUcc = string.Empty;
        public static class BCExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class BFExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class MXExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NCExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NFExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class NXExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class RMExchange
        {
            public static string Scrips = string.Empty;
        }
        public static class RNExchange
        {
            public static string Scrips = string.Empty;
        }
    }
}
