namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The path parts under which SymbolCollection keeps the chart's symbols: a folder beside the
    /// program, the separator and the file extension. The folder and the extension hold their own
    /// names; reading (StringTemplates12) and writing (UriPath6 and
    /// StringTemplates14) name the same file.
    /// </summary>
    internal static class ObjectConstants2
    {
        internal const string UriPath6 = "UriPath6";
        internal const string StringTemplates14 = "\\";
        internal const string StringTemplates12 = UriPath6 + StringTemplates14;
        internal const string FileExtensions2 = ".FileExtensions2";
    }
}
