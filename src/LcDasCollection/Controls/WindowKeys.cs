namespace LcDasCollection.Controls
{
    /// <summary>
    /// The dock keys (and titles) of the windows that MainWindow's ribbon handlers open (rbAggregateOI_Click, ToolsXLTCallsWatch_Click, ToolsTradeHunterTradingIdea_Click and the others): the aggregate OI screen,
    /// the Ignite and XLT calls watch and performance (MainWindow.CreateIgniteCallWatchToolWindow's panes) and the TradeHunter screens.
    /// </summary>
    public static class WindowKeys
    {
        public const string AggregateOI = "Aggregate OI";
        public const string IgniteCallsWatch = "Ignite Calls Watch";
        public const string IgniteCallPerformance = "Ignite Call Performance";
        public const string XltCallsWatch = "XLT Calls Watch";
        public const string XltCallPerformance = "XLT Call Performance";
        public const string TradeHunterTradingIdea = "TradeHunter Trading Idea";
        public const string TradeHunterPerformance = "TradeHunter Performance";
    }
}
