namespace A
{
    /// <summary>
    /// The Ignite and Trade Hunter screens' name for the program's string table: Program.Decrypt(offset) is
    /// StringTable.Get(offset).
    /// </summary>
    internal static class Program
    {
        internal static string Decrypt(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
