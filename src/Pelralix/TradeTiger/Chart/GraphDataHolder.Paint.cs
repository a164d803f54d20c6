namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDataHolder
    {
        /// <summary>
        /// The end of the bars shown (the last shown bar's index plus one), which the panes' painting reads: the bar of
        /// EndRecord where a window within the chart's bars is set, else all the chart's bars.
        /// </summary>
        public int GraphPoints
        {
            get
            {
                int count = this.parentContainer.ChartBaseData.Count;
                return this.EndRecord > this.StartRecord && this.EndRecord < count ? this.EndRecord + 1 : count;
            }
        }
    }
}
