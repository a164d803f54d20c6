namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System.Collections.Generic;

    // The chart's base data list, moved unchanged out of GraphContainer.2 (left out): GraphDataHolder reads it.
    public partial class GraphContainer
    {
        public List<GraphDataItem> ChartBaseData = new List<GraphDataItem>();
    }
}
