namespace A
{
    /// <summary>
    /// This part's name for the program's string table: VVD.A(offset) is the table's Get(offset)
    /// (the copy in the downloader part is the one that builds; every copy reads the same resource).
    /// </summary>
    internal static class VVD
    {
        internal static string A(int offset) { return Pelralix.TradeTiger.Downloader.StringTable.Get(offset); }
    }
}
