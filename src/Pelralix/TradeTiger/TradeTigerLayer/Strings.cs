namespace Pelralix.TradeTiger.TradeTigerLayer
{
    /// <summary>
    /// The layer's name for the program's encoded string table: Strings.Get(offset) is
    /// StringTable.Get(offset).
    /// </summary>
    internal static class Strings
    {
        internal static string Get(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
