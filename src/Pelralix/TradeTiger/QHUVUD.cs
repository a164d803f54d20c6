namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The name MainWindow's predefined lists and portfolio (CreateNiftySectoralPredefinedScrip, getMyPortfolio) read the string table through: QHUVUD.GWs(offset) is StringTable.Get(offset).
    /// </summary>
    internal static class QHUVUD
    {
        internal static string GWs(int offset) { return global::TradeTiger.StringTable.Get(offset); }
    }
}
