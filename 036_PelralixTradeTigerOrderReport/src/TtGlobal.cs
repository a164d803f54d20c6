namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The name FNOReportWindow.6 reads its hidden texts through: GetMessageWithoutCode(offset) is the
    /// program's StringTable.Get(offset), as NEGB.A is.
    /// </summary>
    internal static class TtGlobal
    {
        public static string GetMessageWithoutCode(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
