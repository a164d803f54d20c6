using System.Collections.Generic;

namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder : List<ITool>
    {
        /// <summary>Draws the held tools on the chart (they are painted with the chart, so it is redrawn).</summary>
        public void Draw(GraphContainer graph)
        {
            graph.Invalidate();
        }
    }
}
