namespace Pelralix.TradeTiger.TraderLibrary
{
    /// <summary>
    /// The stamps the feed exchanges write into their saved scrip masters and compare on loading, to tell a
    /// cache of their own from a stale or foreign one (each is read by the exchange that writes it).
    /// </summary>
    public partial class ScripMasterSerialize
    {
        /// <summary>RNExchange: the segment's master file name; another name makes the cache's local version 0.</summary>
        public string MasterFileName;

        /// <summary>RMExchange: the day the cache was written; another day makes its local version 0.</summary>
        public string LastDownloadedTime;

        /// <summary>NCExchange: an id given when the cache is written.</summary>
        public string Id;
    }
}
