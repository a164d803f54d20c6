namespace Pelralix.TradeTiger.Chart
{
    using Pelralix.TradeTiger.Global;
    using System.Collections.Generic;

    // Members the data listing (DataListing) reads from its chart.
    public partial class GraphContainer
    {
        /// <summary>
        /// The price action bars the data listing lists after the base bars; empty until bars are added.
        /// </summary>
        public List<GraphDataItem> PriceActionData = new List<GraphDataItem>();

        /// <summary>
        /// The chart's scrip code, as its key holds it (the listing names the export file and the
        /// activity record by it).
        /// </summary>
        public string ScripNumber { get { return GraphKey.ScripCode; } }

        /// <summary>
        /// The kind of the charted symbol ("eq" for an equity), as GraphSymbol holds it; null while no
        /// symbol is set.
        /// </summary>
        public string ScripType { get { return GraphSymbol == null ? null : GraphSymbol.SymbolType; } }

        /// <summary>
        /// The short name of a scrip of the chart's exchange, from the scrip masters (null when none holds it).
        /// </summary>
        public string getScripName(string scripCode)
        {
            return MarketData.GetScripName(Exchange, scripCode);
        }
    }
}
