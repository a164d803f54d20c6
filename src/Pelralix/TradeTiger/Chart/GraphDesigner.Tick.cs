namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The study a designer draws, as the client's chart opener (TradeTigerClient.InvokeGraph) looks for the
    /// trending open interest study among a chart's designers.
    /// </summary>
    public partial class GraphDesigner
    {
        /// <summary>The study the designer draws.</summary>
        public object Study { get; set; }
    }
}
