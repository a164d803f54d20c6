namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The translation the chart windows' exception logs pass their text through (DataWindow, TickListing: the failing
    /// class's full name). There is no language table for these texts, so a text keeps its own words.
    /// </summary>
    public static partial class TradeTigerLanguage
    {
        public static string GetLanguageTranslation(string text)
        {
            return text;
        }
    }
}
