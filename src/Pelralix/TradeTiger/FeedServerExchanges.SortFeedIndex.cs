namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The two sort-feed index counters that FeedServerExchanges.OnSortFeedIndexReceived compares and resets (to -1
    /// and 0). They start in the state that reset leaves, so the first run starts fresh as later ones do.
    /// </summary>
    public partial class FeedServerExchanges
    {
        private int _lastIndexTime = -1;
        private int _lastIndex = 0;
    }
}
