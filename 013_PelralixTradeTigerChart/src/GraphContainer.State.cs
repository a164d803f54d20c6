namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;

    // Fields moved unchanged out of GraphContainer.2 (left out): the GraphKey and GraphDesign properties (.21) and the
    // menu handlers (.44, .59, .60, .61, .62 …) read them.
    public partial class GraphContainer
    {
        /// <summary>The designer the last call worked on.</summary>
        private GraphDesigner avh;
        private GraphKey _graphKey = new GraphKey();
        public string invokefrom = string.Empty;
    }
}
