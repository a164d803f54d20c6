namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The main window's name for the program's string table: LocalStrings.ValueById(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class LocalStrings
    {
        internal static string ValueById(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
