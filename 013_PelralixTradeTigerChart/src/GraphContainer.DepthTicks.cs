using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>The tick of the last depth of the chart's scrip that a feed exchange handed on (UpdateGraphTicks).</summary>
        public Tick LastDepthTick { get; private set; }

        /// <summary>
        /// A depth of the chart's scrip (069 FeedServerExchanges.OnMFMarketDepthUpdate): its tick is kept as the chart's
        /// latest; the chart draws no live ticks (its tick update, GraphContainer.43's UpdateMarketPrice, stays out of the
        /// build).
        /// </summary>
        public void UpdateGraphTicks(MarketDepthVO depth)
        {
            LastDepthTick = depth.tick;
        }
    }
}
