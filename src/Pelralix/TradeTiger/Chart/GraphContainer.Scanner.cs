namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphContainer
    {
        /// <summary>
        /// The docking window that hosts the chart (TradeTigerClient.ViewCharthOpenFromScanner reads its name); null when the
        /// window that shows the chart has not set it.
        /// </summary>
        public object HostWindow { get; set; }
    }
}
