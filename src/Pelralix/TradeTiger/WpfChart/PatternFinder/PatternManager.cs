namespace Pelralix.TradeTiger.WpfChart.PatternFinder
{
    /// <summary>
    /// Joins a pattern type and a pattern name into a caption, for example "Bullish_MorningStar".
    /// </summary>
    public static class PatternManager
    {
        public const string PatternDelimiter = "_";
    }
}
