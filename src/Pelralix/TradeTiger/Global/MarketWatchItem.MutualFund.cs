namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// What the MF exchange's chart request (FeedServerExchanges.OnGraphIntradayRequestHandler) reads of a market watch
    /// item.
    /// </summary>
    public partial class MarketWatchItem
    {
        /// <summary>A new, empty item.</summary>
        public static MarketWatchItem GetMarketWatchItem()
        {
            return new MarketWatchItem();
        }

        /// <summary>The order types offered for the item: the chart request (GRreqInfoLogic) reads none, so none is kept.</summary>
        public void AddOrderTypes(string orderTypes)
        {
        }

        /// <summary>The item's name as the user sees it: its scrip name.</summary>
        public string EndUserSymbol
        {
            get { return ScripName; }
            set { ScripName = value; }
        }
    }
}
