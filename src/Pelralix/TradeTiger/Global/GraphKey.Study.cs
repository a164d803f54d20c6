namespace Pelralix.TradeTiger.Global
{
    /// <summary>The key's contract fields the chart's PE band data request sets (GraphContainer.GetDailyDataForPEBand).</summary>
    public partial class GraphKey
    {
        /// <summary>The contract's expiry (0: none).</summary>
        public long Expiry { get; set; }

        /// <summary>The contract's option (0: none).</summary>
        public int Option { get; set; }

        /// <summary>The data the key's bars are made from (the end-of-day data for the PE band).</summary>
        public string GenerationInterval { get; set; }
    }
}
