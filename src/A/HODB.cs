namespace A
{
    /// <summary>
    /// The order window's name for the program's string table: HODB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class HODB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
