namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// The module catalogue's name for the program's string table: VariableLibraryForCsharp.GetValue(offset)
    /// is StringTable.Get(offset).
    /// </summary>
    internal static class VariableLibraryForCsharp
    {
        internal static string GetValue(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
