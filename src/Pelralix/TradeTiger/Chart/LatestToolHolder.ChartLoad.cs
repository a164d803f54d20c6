namespace Pelralix.TradeTiger.Chart
{
    public partial class LatestToolHolder
    {
        /// <summary>
        /// Rebuilds the holder from the chart's current tools (its lstTools).
        /// </summary>
        public void Initialize(GraphContainer graph)
        {
            this.Clear();
            if (graph != null && graph.lstTools != null)
            {
                this.AddRange(graph.lstTools);
            }
        }
    }
}
