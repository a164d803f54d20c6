namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Written for a gap (eng24): the two sort-feed index counters that FeedServerExchanges.28's
    /// OnSortFeedIndexReceived compares and resets (to -1 and 0) and that no file held. Typed int from those
    /// assignments; they start in the state that reset leaves, so the first run starts fresh as later ones do.
    /// </summary>
    public partial class FeedServerExchanges
    {
        private int _lastIndexTime = -1;
        private int _lastIndex = 0;
    }
}
