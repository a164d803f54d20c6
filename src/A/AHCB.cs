namespace A
{
    /// <summary>
    /// The commodity trading server's name for the program's string table: AHCB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class AHCB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
