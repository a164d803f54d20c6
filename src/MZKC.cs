/// <summary>
/// The relative strength screen's name for the program's string table: MZKC.JXKC.MexZKC(offset) is
/// StringTable.Get(offset) (global namespace).
/// </summary>
internal static class MZKC
{
    internal static class JXKC
    {
        internal static string MexZKC(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
