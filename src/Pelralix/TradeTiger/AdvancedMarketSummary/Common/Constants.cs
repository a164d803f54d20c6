namespace Pelralix.TradeTiger.AdvancedMarketSummary.Common
{
    /// <summary>
    /// Text pieces the DOCF template and its converters read as Common.Constants.
    /// </summary>
    public static class Constants
    {
        public const string FILE_EXTENSION_DAT = ".dat";
        public const string SYMBOL_STRING_SPACE = " ";
    }
}
