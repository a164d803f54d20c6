namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// Start time of the tick-events block that the chart save stores (DataContainer.dtStartTime).
        /// Nothing sets it, so it stays 0.
        /// </summary>
        private long allMarketData;

        /// <summary>
        /// End time of the tick-events block that the chart save stores (DataContainer.dtEndTime).
        /// Nothing sets it, so it stays 0.
        /// </summary>
        private long rtchartdata;

        /// <summary>
        /// Price type that the chart save stores with the chart's settings (DataContainer.PriceType).
        /// Nothing sets it, so it stays null.
        /// </summary>
        public string PriceType { get; set; }

        /// <summary>
        /// Auto-scale check that the chart save reads (DataContainer's isAutoScale). It is added to no
        /// view, so it shows nowhere and stays unchecked.
        /// </summary>
        private readonly System.Windows.Forms.CheckBox chkAutoScale = new System.Windows.Forms.CheckBox();
    }
}
