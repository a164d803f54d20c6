using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// A depth of the chart's scrip (069 FeedServerExchanges.OnMFMarketDepthUpdate). The chart draws no live ticks: its
        /// tick update, GraphContainer.43's UpdateMarketPrice, stays out of the build, so the depth is not read.
        /// </summary>
        public void UpdateGraphTicks(MarketDepthVO depth)
        {
        }
    }
}
