namespace Pelralix.TradeTiger.Global.Languages
{
    /// <summary>
    /// The language table the advanced market summary's Apply reads its texts from (request tokens, intervals,
    /// messages) by number. Each text is its number (as Constants' keys hold their
    /// names): the texts stay distinct and a reply or a comparison reads them back the same way.
    /// </summary>
    public static class Language
    {
        public static string GetLangName(int id)
        {
            return id.ToString();
        }

        /// <summary>The caption of the language's message boxes.</summary>
        public static string CaptionLanguageDescription()
        {
            return "CaptionLanguageDescription";
        }
    }
}
