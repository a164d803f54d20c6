namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Display texts and parameter names of the candle studies.
    /// </summary>
    internal static class DisplayNames
    {
        internal const string BoringCandle = "Boring Candle";
        internal const string CandleBody = "CandleBody";
        internal const string Colon = ":";
        internal const string StudyNameSuffix = "";
        internal const string StudyName = "BoringCandle.StudyName: ";
        internal const string ValidateParameter = "BoringCandle.ValidateParamter: ";
    }
}
