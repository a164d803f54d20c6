namespace A
{
    /// <summary>
    /// The option chain's name for the program's string table: XZBB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class XZBB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
