namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// The order window's names for the program's string table and its resource texts: Strings.Get
    /// and LocalResorces.GetNoErrorString read the string table at an offset (StringTable.Get);
    /// ResourceOrderManager's texts by key and Strings' log-line parts each hold their own name.
    /// </summary>
    internal static class Strings
    {
        internal static string Get(int offset) { return global::TradeTiger.StringTable.Get(offset); }
        internal static string AllMethods = "AllMethods";
        internal static string ExceptionFacedWhileExecuting = "ExceptionFacedWhileExecuting";
        internal static string LogString = "LogString";
        internal static string Methodlevel = "Methodlevel";
        internal static string Symbol = "Symbol";
        internal static string TotalQuantity = "TotalQuantity";
        internal static string message = "message";
    }

    internal static class LocalResorces
    {
        internal static string GetNoErrorString(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }

    internal static class ResourceOrderManager
    {
        internal static string GetString(string key) { return key; }
    }
}
