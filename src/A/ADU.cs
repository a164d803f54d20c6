namespace A
{
    /// <summary>
    /// This part's name for the string table: ADU.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class ADU
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
