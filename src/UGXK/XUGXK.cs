namespace UGXK
{
    /// <summary>
    /// The name CashReportWindow's cell menu builders (LoadSampleReports, LoadNetPositionContextMenu and the other Load...Menu methods) read their hidden captions through: XUGXK.k(offset) is the
    /// program's StringTable.Get(offset), as NEGB.A is.
    /// </summary>
    internal static class XUGXK
    {
        internal static string k(int offset) { return global::A.NEGB.A(offset); }
    }
}
