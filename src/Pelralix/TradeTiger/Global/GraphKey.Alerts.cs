namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>
        /// The ignite call or hit list a chart opened from the user alert list shows (the alert's graph id;
        /// TradeTigerClient.CheckforGraphOpen). Not saved with the key.
        /// </summary>
        [field: System.NonSerialized]
        public int IgniteId { get; set; }
    }
}
