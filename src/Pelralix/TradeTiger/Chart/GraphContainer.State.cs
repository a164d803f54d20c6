namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System.Collections.Generic;

    // Fields of the chart that its GraphKey and GraphDesign properties, its menu handlers and the chart settings
    // window (ChartSettingsNew) read.
    public partial class GraphContainer
    {
        /// <summary>The designer the last call worked on.</summary>
        private GraphDesigner avh;
        private GraphKey _graphKey = new GraphKey();
        public string invokefrom = string.Empty;
        public List<GraphDataItem> lstPriceDataFut = new List<GraphDataItem>();
        public Dictionary<string, GraphDesigner> graphInstContainer = new Dictionary<string, GraphDesigner>();
        /// <summary>The drawing tools of this chart (made in the constructor; day and option trading modes read their lines here).</summary>
        public LatestToolHolder oToolHolder;
        /// <summary>Width of one bar in pixels.</summary>
        private float atl;
        public string ChartCtrForChartBook = "";
    }
}
