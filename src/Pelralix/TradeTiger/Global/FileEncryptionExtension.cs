namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Names of the files TradeHunter keeps its downloaded data in, under its application-data
    /// folder; each name is its own key.
    /// </summary>
    public static class FileEncryptionExtension
    {
        public const string TradeHunterCoreDataFileName = "TradeHunterCoreDataFileName";
        public const string TradeHunterTradeDataFileName = "TradeHunterTradeDataFileName";
        public const string TradeHunterChartTimeFrameFileName = "TradeHunterChartTimeFrameFileName";
        public const string TradeHunterCallWatchDataFileName = "TradeHunterCallWatchDataFileName";
        public const string TradeHunterLevelWatchDataFileName = "TradeHunterLevelWatchDataFileName";
        public const string TradeHunterStrategyFileName = "TradeHunterStrategyFileName";
    }
}
