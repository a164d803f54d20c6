namespace Pelralix.TradeTiger.StrategyRepository
{
    /// <summary>
    /// The alert text the strategy repository holds for its window (MainWindow.AlertData reads it).
    /// </summary>
    public static class Alert
    {
        public static string Data { get; set; }
    }
}
