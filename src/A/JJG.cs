namespace A
{
    /// <summary>
    /// This part's name for its string table: JJG.A(offset) is StringTable.GetString(offset).
    /// </summary>
    internal static class JJG
    {
        internal static string A(int offset) { return Pelralix.TradeTiger.Chart.Runtime.StringTable.GetString(offset); }
    }
}
