namespace A
{
    /// <summary>
    /// CashReportWindowRep's name for the program's string table: JLX.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class JLX
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
