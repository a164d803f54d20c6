namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// Names under which GraphContainer reads the program's string table:
    /// StringResources.Get, ResourceStrings.Get and SharedMethods.GetString(offset) are the program's StringTable.Get(offset).
    /// </summary>
    internal static class StringResources
    {
        internal static string Get(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }

    internal static class ResourceStrings
    {
        internal static string Get(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }

    internal static class SharedMethods
    {
        internal static string GetString(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
