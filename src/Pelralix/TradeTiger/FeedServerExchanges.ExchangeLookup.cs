namespace Pelralix.TradeTiger
{
    using Pelralix.TradeTiger.TraderLibrary;

    /// <summary>
    /// Members the order windows and the client read of the feed exchanges.
    /// </summary>
    public partial class FeedServerExchanges
    {
        /// <summary>
        /// The feed exchange of an exchange code (NC, BC, NF ...) or name, for the client (TradeTigerClient.GraphHeadRequest):
        /// the one GetFeedExchange matches; null when none does.
        /// </summary>
        internal FeedExchange FeedExchangeOf(string exchange)
        {
            return GetFeedExchange(exchange);
        }

        /// <summary>
        /// Adds (isAdded) or removes a scrip token in the exchange's subscription list and the advance option chain of the
        /// key in the token's list of chains (FeedExchange.AddRemoveAdvanceOptionChainList, which the tick route reads)
        /// (AddRemoveScripsInAdvanceOptionChain, a scrip at a time); the feed request itself goes out once for the whole
        /// list afterwards.
        /// </summary>
        private void AddScriptModule(FeedExchange exchange, string token, string moduleKey, bool isAdded)
        {
            if (exchange == null || token == null)
            {
                return;
            }
            exchange.AddRemoveAdvanceOptionChainList(token, moduleKey, isAdded);
            if (isAdded)
            {
                if (!exchange.ScripSubscriptionList.Contains(token))
                {
                    exchange.ScripSubscriptionList.Add(token);
                }
            }
            else
            {
                exchange.ScripSubscriptionList.Remove(token);
            }
        }
    }
}
