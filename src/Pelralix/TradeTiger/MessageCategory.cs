namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The report categories the report tool's title requests name (MainWindow.OnReportTitle switches on them) and the
    /// unlock prompt's category. Each holds its own name.
    /// </summary>
    public static class MessageCategory
    {
        public const string OrderBook = "OrderBook";
        public const string OrderBook_FODerivativeField = "OrderBook_FODerivativeField";
        public const string TradeBook_FODerivativeField = "TradeBook_FODerivativeField";
        public const string OrderBook_FOField = "OrderBook_FOField";
        public const string TradeBook_FOField = "TradeBook_FOField";
        public const string TradeConfirmationReport_FODerivativeField = "TradeConfirmationReport_FODerivativeField";
        public const string TradeConfirmationReport_FOField = "TradeConfirmationReport_FOField";
        public const string TradeClosureReport = "TradeClosureReport";
        public const string TradeClosureReport_FODerivativeField = "TradeClosureReport_FODerivativeField";
        public const string UnlockTheTerminal = "UnlockTheTerminal";
    }
}
