namespace Pelralix.TradeTiger.Ignite
{
    /// <summary>
    /// The Ignite screens' name for the program's string table: Messages.Message(offset) is
    /// StringTable.Get(offset).
    /// </summary>
    internal static class Messages
    {
        internal static string Message(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
