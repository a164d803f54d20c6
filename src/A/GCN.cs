namespace A
{
    /// <summary>
    /// The stock board's name for the program's string table: GCN.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class GCN
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
