using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// A depth of the chart's scrip (FeedServerExchanges.OnMFMarketDepthUpdate). The chart draws no live ticks: its
        /// tick update, GraphContainer.UpdateMarketPrice, is not compiled, so the depth is not read.
        /// </summary>
        public void UpdateGraphTicks(MarketDepthVO depth)
        {
        }
    }
}
