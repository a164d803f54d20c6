namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System.Collections.Generic;

    // The chart's base data list: GraphDataHolder reads it.
    public partial class GraphContainer
    {
        public List<GraphDataItem> ChartBaseData = new List<GraphDataItem>();
    }
}
