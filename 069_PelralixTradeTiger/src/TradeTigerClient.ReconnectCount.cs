namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Written for a gap (eng24): the feed reconnect attempt counter that no file held. Typed int from its uses:
    /// out TradeTigerClient.5's FeedServerLoggedOn sets it to 0 for a fresh session; out CRawClient raises it on each
    /// reconnect try, retries while it is at most 3 and stops past that.
    /// </summary>
    public partial class TradeTigerClient
    {
        public int ReconnectCount;
    }
}
