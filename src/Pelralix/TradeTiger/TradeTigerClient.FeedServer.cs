namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's feed server.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        private FeedServer _objFeedServer;

        public FeedServer FeedServer
        {
            get { return _objFeedServer; }
            private set { _objFeedServer = value; }
        }
    }
}
