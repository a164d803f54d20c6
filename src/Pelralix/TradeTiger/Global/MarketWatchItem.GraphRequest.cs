namespace Pelralix.TradeTiger.Global
{
    public partial class MarketWatchItem
    {
        /// <summary>
        /// The scrip a chart data request subscribes the feed of (TradeTigerClient.BuildAndSendGraphRequest): the item's scrip code.
        /// </summary>
        public string BroadcastReferenceId
        {
            get { return ScripCode; }
            set { ScripCode = value; }
        }
    }
}
