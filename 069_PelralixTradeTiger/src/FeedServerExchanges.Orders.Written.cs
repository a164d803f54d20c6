namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.TraderLibrary;

    /// <summary>
    /// Members the order pieces read of the feed exchanges that no piece declares, written from their calls.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The feed exchange of an exchange code (NC, BC, NF ...) or name, for the client's pieces (GraphHeadRequest):
        /// the one GetFeedExchange matches; null when none does.
        /// </summary>
        internal FeedExchange FeedExchangeOf(string exchange)
        {
            return GetFeedExchange(exchange);
        }
    }
}
