namespace Pelralix.TradeTiger.StrategyMarketWatch
{
    /// <summary>
    /// Number texts of the strategy market watch.
    /// </summary>
    public static class Format
    {
        /// <summary>
        /// The value in the given .NET number format (grouping and decimal marks of the current
        /// culture).
        /// </summary>
        public static string GetRadixCommaFormat(ref double value, string format)
        {
            return value.ToString(format);
        }
    }
}
