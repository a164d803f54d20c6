namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphBaseContainer
    {
        /// <summary>
        /// The link colour of the chart, shared by the windows linked to it (the scanner's chart opener,
        /// TradeTigerClient.ViewCharthOpenFromScanner, reuses the chart whose colour is the scanner's); null when none is set.
        /// </summary>
        public string LinkColor { get; set; }
    }
}
