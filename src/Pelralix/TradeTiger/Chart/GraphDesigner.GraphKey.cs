using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// The key of the chart this graph is drawn in (its GraphContainer's GraphKey).
        /// </summary>
        public GraphKey GraphKey
        {
            get { return this.parent.GraphKey; }
        }
    }
}
