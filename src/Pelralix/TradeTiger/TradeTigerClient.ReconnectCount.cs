namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The feed reconnect attempt counter. In code that is not compiled, FeedServerLoggedOn sets it to 0 for a fresh
    /// session and CRawClient raises it on each
    /// reconnect try, retries while it is at most 3 and stops past that.
    /// </summary>
    public partial class TradeTigerClient
    {
        public int ReconnectCount;
    }
}
