using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The symbol this container charts; the study list reads its data type, code and kind.
        /// </summary>
        public GraphSymbolInfo GraphSymbol { get; set; }
    }

    /// <summary>
    /// Data type, code and kind ("eq" for an equity) of the symbol a chart shows.
    /// </summary>
    public class GraphSymbolInfo
    {
        public Constants.GraphDataType GraphDataType { get; set; }
        public string SymbolCode { get; set; }
        public string SymbolType { get; set; }
    }
}
