namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The order of the links that CRawClient's connect and disconnect handlers read on the trading link.
    /// </summary>
    public partial class CRawSClient
    {
        /// <summary>
        /// Whether the session signs in through the feed link before the trading link: CRawClient then sends the feed
        /// sign-in on connect. Nothing sets it, so it stays false and the trading link's sign-in is the one used.
        /// </summary>
        public bool IsFeedFirst { get; set; }
    }
}
