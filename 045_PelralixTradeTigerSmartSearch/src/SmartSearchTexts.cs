namespace Pelralix.TradeTiger.SmartSearch
{
    /// <summary>
    /// Texts of the search modules: headers and the log separator.
    /// </summary>
    internal static class StringResources
    {
        public const string SSCommands = "Commands";
        public const string SSStockIdea = "Stock Idea";
        public const string DotStackTrace = ". StackTrace: ";
    }

    /// <summary>
    /// Headers of the news and IPO result modules.
    /// </summary>
    internal static class SS_Headers
    {
        public const string Search = "Search";
        public const string IPO = "IPO";
    }
}
