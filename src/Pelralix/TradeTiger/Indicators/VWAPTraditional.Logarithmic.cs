namespace Pelralix.TradeTiger.Indicators {

    public partial class VWAPTraditional {

        /// <summary>
        /// Whether the study is drawn on a logarithmic scale; the chart's save keeps it with the graph
        /// (GraphObject.IsLineCandle). Nothing sets it, so it stays false.
        /// </summary>
        public bool IsLogarithmic { get; set; }
    }
}
