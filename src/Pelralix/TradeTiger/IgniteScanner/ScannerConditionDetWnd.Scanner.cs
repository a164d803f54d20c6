namespace Pelralix.TradeTiger.IgniteScanner
{
    public partial class ScannerConditionDetWnd
    {
        /// <summary>
        /// The link colour of the scanner window: the client opens a scanner row's chart in the chart of the same colour
        /// (TradeTigerClient.ViewCharthOpenFromScanner); null when none is set.
        /// </summary>
        public string LinkColor { get; set; }
    }
}
