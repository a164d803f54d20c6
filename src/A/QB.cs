namespace A
{
    /// <summary>
    /// The advance option chain's name for the program's string table: QB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class QB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
