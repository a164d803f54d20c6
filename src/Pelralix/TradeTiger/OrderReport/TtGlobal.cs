namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The name FNOReportWindow's row detail and column handlers (UpdateRowDetailIntoGrid, RestoreLayout, ManagingColumns) read their hidden texts through: GetMessageWithoutCode(offset) is the
    /// program's StringTable.Get(offset), as NEGB.A is.
    /// </summary>
    internal static class TtGlobal
    {
        public static string GetMessageWithoutCode(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
