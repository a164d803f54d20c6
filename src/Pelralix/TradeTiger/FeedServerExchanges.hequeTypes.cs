namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The streaming signal AdvMarketWatchSingnal receives: Offline stops the advance market
        /// watch's streaming, Online starts it: the two values that AdvMarketWatchSingnal switches on.
        /// </summary>
        public enum hequeTypes
        {
            Offline,
            Online
        }
    }
}
