namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphObject
    {
        /// <summary>
        /// Saved with the chart: for a VWAP Traditional study it carries the study's logarithmic flag.
        /// </summary>
        public bool IsLineCandle { get; set; }
    }
}
