namespace A
{
    /// <summary>
    /// The portfolio greeks watch's name for the program's string table: JB.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class JB
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
