namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The client's feed server (moved here unchanged: the field from TradeTigerClient.cs, the property from
    /// TradeTigerClient.3.cs, which wait for the screens of other parts).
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
