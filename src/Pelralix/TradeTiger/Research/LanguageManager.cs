namespace Pelralix.TradeTiger.Research
{
    /// <summary>
    /// The language table's texts that the research watch's menu handlers (UCResearchWat) read by key. Each key reads as
    /// its own name (as Global's Language and Constants' keys do).
    /// </summary>
    public class LanguageManager
    {
        private static readonly LanguageManager reference = new LanguageManager();

        /// <summary>The one table the research screens read.</summary>
        public static LanguageManager Reference
        {
            get { return reference; }
        }

        /// <summary>The text of the key: the key itself.</summary>
        public string GetValue(string key)
        {
            return key;
        }
    }
}
