namespace Pelralix.TradeTiger.Chart.UserControl
{
    public partial class HideUnHideStudy
    {
        /// <summary>
        /// The chart whose studies the dialog hides or shows: setting it lists the chart's studies
        /// (InitializeHUStudies).
        /// </summary>
        public GraphContainer InstancePriceVolume
        {
            get { return this.graphInstance; }
            set { this.InitializeHUStudies(value); }
        }
    }
}
