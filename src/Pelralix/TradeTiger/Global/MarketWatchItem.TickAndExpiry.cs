namespace Pelralix.TradeTiger.Global
{
    public partial class MarketWatchItem
    {
        /// <summary>
        /// The name of the screen the item was taken from (the market summary panel's Name).
        /// </summary>
        public string DownloadedAt { get; set; }

        /// <summary>
        /// The latest tick of the scrip when the item was made (null when none was at hand); not saved with the item.
        /// </summary>
        [field: System.NonSerialized]
        public Pelralix.TradeTiger.DataModel.Tick Tick { get; set; }

        /// <summary>The expiry of a derivative scrip (empty for cash scrips), as the feed's broadcast copies it from a tick.</summary>
        public string ExpiryDate { get; set; }
    }
}
