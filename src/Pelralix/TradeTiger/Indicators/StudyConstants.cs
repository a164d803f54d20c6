namespace Pelralix.TradeTiger.Indicators
{
    /// <summary>
    /// Result keys and label joints the studies share.
    /// </summary>
    internal static class StudyConstants
    {
        /// <summary>Joins a bar's date and time in a result label.</summary>
        internal const string AT = "@";
        internal const string _OISR_OIC_NAME = "OISR";
        internal const string _OISR_OIC_RESISTENCE_1 = "OISR_R1";
        internal const string _OISR_OIC_RESISTENCE_2 = "OISR_R2";
        internal const string _OISR_OIC_SUPPORT_1 = "OISR_S1";
        internal const string _OISR_OIC_SUPPORT_2 = "OISR_S2";
        internal const string _OISR_OIC_SUPPORT_3 = "OISR_S3";
    }

    /// <summary>
    /// Names the moving average reads: its own key and the input names it treats apart.
    /// </summary>
    internal static class TRTConstants
    {
        internal const string MOVING_AVERAGE = "MovingAverage";
        internal const string HL2 = "HL2";
        internal const string CLOSE = "CLOSE";
        internal const string IS_EXPONENTIAL_WARNING_KEY_304570 = "CalculateExponential: no previous result to smooth from";
    }

    /// <summary>
    /// Error texts of the ultimate oscillator, by the step that failed.
    /// </summary>
    internal static class SPError
    {
        internal const string ANERR0002 = "UltimateOscillator.Calculate(lastData):";
        internal const string ANERR0004 = "UltimateOscillator.AddData:";
        internal const string ANERR0005 = "UltimateOscillator.LastValue:";
        internal const string ANERR0006 = "UltimateOscillator.NthPrevious:";
        internal const string ANERR0007 = "UltimateOscillator.Calculate:";
        internal const string ANERR0008 = "UltimateOscillator.ValidateParamter:";
        internal const string ANERR0009 = "UltimateOscillator.ClearResultData:";
    }

    /// <summary>
    /// Parameter names of the open-interest studies.
    /// </summary>
    internal static class StudyParameterConstants
    {
        internal const string INPUT = "Input";
    }
}
