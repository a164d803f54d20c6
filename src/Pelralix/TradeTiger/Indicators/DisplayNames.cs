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

    /// <summary>
    /// Texts of the Donchian channel: line keys, names and error texts.
    /// </summary>
    internal static class Resource
    {
        internal static class DonchianChannel
        {
            internal const string STRING_CENTERLINE = "CenterLine";
            internal const string STRING_UPPERLINE = "UpperLine";
            internal const string STRING_LOWERLINE = "LowerLine";
            internal const string STRING_DISPLAY_NAME = "Donchian Channel";
            internal const string STRING_STUDY_NAME = "DonchianChannel(";
        }

        internal static class General
        {
            internal const string STRING_PERIOD = "Period";
            internal const string STRING_SPACE = " ";
            internal const string STRING_CLOSEBRACKET = ")";
        }

        internal static class Log
        {
            internal const string STRING_ADDDATA_EXCEPTION = "AddData: ";
            internal const string STRING_UPDATEDATA_EXCEPTION = "UpdateData: ";
            internal const string STRING_CALCULATE_EXCEPTION = "Calculate: ";
            internal const string STRING_CALCULATESINGLEDATA_EXCEPTION = "Calculate(bar): ";
            internal const string STRING_CALCULATELASTDATA_EXCEPTION = "Calculate(lastData): ";
            internal const string STRING_NTHPREVIOUS_EXCEPTION = "NthPrevious: ";
            internal const string STRING_CLEARRESULTDATA_EXCEPTION = "ClearResultData: ";
            internal const string STRING_VALIFATLERROR_EXCEPTION = "ValidateParamter: ";
        }
    }
}
