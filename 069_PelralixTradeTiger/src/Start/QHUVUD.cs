namespace Pelralix.TradeTiger
{
    /// <summary>
    /// MainWindow.16's name for the string table: QHUVUD.GWs(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class QHUVUD
    {
        internal static string GWs(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
