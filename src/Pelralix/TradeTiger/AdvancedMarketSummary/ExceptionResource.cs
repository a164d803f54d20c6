namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    /// <summary>
    /// The DOCF view's name for the program's string table: ExceptionResource.GetString(offset) is
    /// StringTable.Get(offset).
    /// </summary>
    internal static class ExceptionResource
    {
        internal static string GetString(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
