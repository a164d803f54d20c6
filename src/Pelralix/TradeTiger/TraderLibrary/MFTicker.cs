namespace Pelralix.TradeTiger.TraderLibrary
{
    using Pelralix.TradeTiger.DataModel;

    /// <summary>
    /// What the feed exchange's MF tick reader (FeedExchange.ReadMFTick) asks of a scheme's tick before it files it.
    /// </summary>
    public static class MFTicker
    {
        /// <summary>Whether the tick can be filed: it names the scheme it is filed under (GetKey).</summary>
        public static bool ProcessMFTick(MFTick tick)
        {
            return !string.IsNullOrEmpty(GetKey(tick));
        }

        /// <summary>
        /// The key a scheme's tick is filed under: the scheme's code in the MF watch's rows (ExchTypeName), under which
        /// the MF exchange finds the watches that list it (MFExchange.InstrumentIdentifier).
        /// </summary>
        public static string GetKey(MFTick tick)
        {
            return tick.ExchTypeName;
        }
    }
}
