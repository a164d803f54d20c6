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
}
