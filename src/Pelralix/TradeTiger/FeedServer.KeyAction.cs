namespace Pelralix.TradeTiger
{
    public partial class FeedServer
    {
        /// <summary>
        /// Sends a scrip request of a watch window on the feed link: the secondary link when isSecondary, else the
        /// primary one (as SendFeedServerAuth picks its link).
        /// </summary>
        internal void SendRequestForTradeWatch(string request, bool isSecondary)
        {
            CRawClient client = isSecondary ? SecClient : PrimClient;
            if (client != null)
            {
                client.SendRequest(request);
            }
        }
    }

    /// <summary>
    /// The client's request handlers by link: the core (feed) link's requests go through the client's feed server.
    /// </summary>
    internal sealed class Trackers
    {
        /// <summary>The one instance of the client.</summary>
        public static Trackers Reference { get; } = new Trackers();

        /// <summary>The handler of the core link's requests: the client's feed server.</summary>
        public FeedServer GetCoreHandlerInstance()
        {
            return TradeTigerClient.Reference.FeedServer;
        }
    }
}
