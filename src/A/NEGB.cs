namespace A
{
    /// <summary>
    /// This part's name for the program's string table: NEGB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class NEGB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
