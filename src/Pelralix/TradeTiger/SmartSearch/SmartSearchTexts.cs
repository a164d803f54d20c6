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

    /// <summary>
    /// The keyword file's folder (under Constants.AllUsersPath), key and log texts that SmartSearchViewModel.LoadFromExcel
    /// reads: each is valued by its own name.
    /// </summary>
    internal static class SmartSearchConstants
    {
        public const string strKeyWordFolder = "strKeyWordFolder";
        public const string strEncryption = "strEncryption";
        public const string strKeyDSFileNotFound = "strKeyDSFileNotFound";
        public const string strKeyFileEmpty = "strKeyFileEmpty";
        public const string strError = "strError";
        public const string strSpacing = "strSpacing";
    }
}
