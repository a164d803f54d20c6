namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>
        /// The interval type of the chart's drawing tools; a chart copies its Interval into it when it is built.
        /// </summary>
        public string IntervalType { get; set; }

        /// <summary>
        /// The chart's current interval: the key's Interval.
        /// </summary>
        public string CurrentGrInterval
        {
            get { return Interval; }
        }
    }
}
