using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.MarketDepth
{
    public partial class MarketDepthControl
    {
        /// <summary>
        /// A feed exchange's depth of the window's scrip (FeedServerExchanges.OnMFMarketDepthUpdate): its book, and its
        /// tick when it carries one, shown as the window's depth (BuySellDepthData).
        /// </summary>
        public void UpdateMarketDepthinUI(MarketDepthVO marketDepth)
        {
            DepthVO depth = BuySellDepthData ?? new DepthVO { Exchange = marketDepth.Exchange, Token = marketDepth.Token, Symbol = marketDepth.Symbol };
            depth.depth = marketDepth.depth;
            depth.tick = marketDepth.tick ?? depth.tick;
            BuySellDepthData = depth;
        }
    }
}
