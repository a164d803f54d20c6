namespace Pelralix.TradeTiger
{
    /// <summary>
    /// Field names of market watch columns that the main window drops from a restored saved layout
    /// (CreateBlankMarketWatchWindow).
    /// </summary>
    public static class ResclsNeedCols
    {
        /// <summary>The issue capital column.</summary>
        public const string issue_capital = "issue_capital";
    }
}
