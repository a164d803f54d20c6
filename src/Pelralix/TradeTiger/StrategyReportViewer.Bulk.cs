namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The strategy report's detail viewer.
    /// </summary>
    public static class StrategyReportViewer
    {
        /// <summary>True while the detail viewer is open; no screen of the program opens it.</summary>
        public static bool IsViewerOpen { get; set; }
    }
}
