namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Exchange-side configuration read at run time; LanguageConfigDetails is the host part of
    /// the activity-tracking endpoint, null until set (then nothing connects).
    /// </summary>
    public static class ExchangeData
    {
        public static string LanguageConfigDetails;
    }
}
