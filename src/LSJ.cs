/// <summary>
/// The smart search's name for the program's string table: LSJ.A(offset) is StringTable.Get(offset)
/// (its readers name it global::LSJ, in the global namespace).
/// </summary>
internal static class LSJ
{
    internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
}
