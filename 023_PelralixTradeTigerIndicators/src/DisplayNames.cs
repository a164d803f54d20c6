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

    /// <summary>
    /// Display name and error texts of the price study.
    /// </summary>
    internal static class _TT_Strings
    {
        internal const string StrPrice = "Price";
        internal const string StrDataError = "Price.Data: ";
        internal const string StrInvalidName = "Price.StudyName: ";
        internal const string StrLastValueError = "Price.LastValue: ";
        internal const string StrValidateParameterError = "Price.ValidateParamter: ";
        internal const string StrNthPreviousError = "Price.NthPrevious: ";
        internal const string StrClearResultDataError = "Price.ClearResultData: ";
        internal const string StrAddDataError = "Price.AddData: ";
        internal const string StrCalculateError = "Price.Calculate: ";
        internal const string StrDoError = "Price.Calculate(bar): ";
        internal const string StrGetMinMaxError = "Price.GetMinMaxValue: ";
    }
}
