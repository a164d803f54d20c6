namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The names the candle pattern finders (065) report their errors under; valued by their own name,
    /// as Constants does for names whose text no file gives.
    /// </summary>
    public static class LingualConstants
    {
        public static string CLASS_BULLISH_HAMMER = "CLASS_BULLISH_HAMMER";
        public static string CLASS_BULLISH_HARAMI = "CLASS_BULLISH_HARAMI";
        public static string CLASS_BULLISH_PIERCING_LINE = "CLASS_BULLISH_PIERCING_LINE";
    }
}
