namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The single instance and its feed exchanges, which the other parts reach through Constants.
    /// </summary>
    public sealed partial class TradeTigerClient
    {
        /// <summary>
        /// This holds the single instance. The constructor is private, so instances can only be
        /// created from inside this class.
        /// </summary>
        private static TradeTigerClient _oTTClient;
        private FeedServerExchanges _objFeedServerExchange;

        /// <summary>
        /// Created on first access. Nothing here locks, so the first call should come from one
        /// thread.
        /// </summary>
        public static TradeTigerClient Reference
        {
            get
            {
                if (_oTTClient != null)
                    return _oTTClient;

                return _oTTClient = new TradeTigerClient();
            }
        }
        public FeedServerExchanges FeedServerExchanges
        {
            get { return _objFeedServerExchange; }
            private set { _objFeedServerExchange = value; }
        }
    }
}
