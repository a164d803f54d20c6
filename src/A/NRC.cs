namespace A
{
    /// <summary>
    /// The advanced market summary's name for the program's string table: NRC.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class NRC
    {
        internal static string A(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
