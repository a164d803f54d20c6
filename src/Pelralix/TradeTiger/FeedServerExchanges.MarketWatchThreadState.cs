using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger
{
    public partial class FeedServerExchanges
    {
        private sealed partial class MarketWatchThreadState
        {
            public MarketWatchVO MarketWatch;
            public string RequestId;
        }
    }
}
