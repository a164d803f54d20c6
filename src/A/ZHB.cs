namespace A
{
    /// <summary>
    /// The admin report's name for the program's string table: ZHB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class ZHB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
