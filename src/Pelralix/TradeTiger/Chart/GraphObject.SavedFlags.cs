namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphObject
    {
        /// <summary>
        /// Saved with the chart: for a VWAP Traditional study it carries the study's logarithmic flag.
        /// </summary>
        public bool IsLineCandle { get; set; }

        /// <summary>
        /// Whether the graph carries an additional tick-and-bar series, whose ticks the chart's save writes
        /// beside the chart file. Nothing sets it, so it stays false.
        /// </summary>
        public bool HasAdditionalTickBar { get; set; }
    }
}
