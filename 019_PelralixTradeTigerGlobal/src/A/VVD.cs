namespace A
{
    /// <summary>
    /// This part's name for the string table: VVD.A(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class VVD
    {
        internal static string A(int offset) { return StringTable.Get(offset); }
    }
}
