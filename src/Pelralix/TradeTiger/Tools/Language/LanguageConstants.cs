namespace Pelralix.TradeTiger.Tools.Language
{
    /// <summary>
    /// Captions the order confirmation shows in place of "Amount".
    /// </summary>
    public static class LanguageConstants
    {
        public const string REDEMPTION_LABEL_CONFIRM = "Redemption Amount";
        public const string STRING_LABEL_CURRENT_NAV = "Current NAV";
    }
}
