namespace Pelralix.TradeTiger.DataModel
{
    /// <summary>
    /// The names the feed's broadcast of a tick reads (FeedServerExchanges.BroadCastMarketWatchVO).
    /// </summary>
    public abstract partial class Tick
    {
        /// <summary>The exchange code of the scrip (ExchangeName).</summary>
        public string ExchangeSegment { get { return ExchangeName; } set { ExchangeName = value; } }

        /// <summary>The scrip code (ScripCode).</summary>
        public string SeriesUniqueID { get { return ScripCode; } set { ScripCode = value; } }

        /// <summary>The volume spurt: the day's traded quantity in percent of the previous day's (0 while that is unknown).</summary>
        public float VolSpurt { get; set; }
    }
}
