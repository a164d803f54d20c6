namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The names the candle pattern finders (Pelralix.TradeTiger.WpfChartPatterns) report their errors under; valued by
    /// their own name, as Constants' keys are.
    /// </summary>
    public static class LingualConstants
    {
        public static string CLASS_BULLISH_HAMMER = "CLASS_BULLISH_HAMMER";
        public static string CLASS_BULLISH_HARAMI = "CLASS_BULLISH_HARAMI";
        public static string CLASS_BULLISH_PIERCING_LINE = "CLASS_BULLISH_PIERCING_LINE";
    }
}
