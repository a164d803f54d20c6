namespace A
{
    /// <summary>
    /// The research screens' name for the program's string table: YRE.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class YRE
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
