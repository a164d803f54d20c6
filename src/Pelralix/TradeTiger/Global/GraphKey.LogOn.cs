namespace Pelralix.TradeTiger.Global
{
    public partial class GraphKey
    {
        /// <summary>
        /// The segment group the chart of this key is opened for (Constants.Index for the ribbon's chart), which the
        /// ribbon compares against the open charts' keys. Not saved with the key.
        /// </summary>
        [field: System.NonSerialized]
        public string InterSegment { get; set; }
    }
}
