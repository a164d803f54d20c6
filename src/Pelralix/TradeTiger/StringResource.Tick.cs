namespace Pelralix.TradeTiger
{
    /// <summary>
    /// The texts of the client's chart opener (TradeTigerClient.InvokeGraph) and its chart handlers: the messages and
    /// log lines it writes, the names of the callers it tells apart (invokfrom), the open interest modes of the chart
    /// settings and the commodity exchange code of a chart's key.
    /// </summary>
    public static class StringResource
    {
        public const string ChartModuleAccessMessage = "Chart analysis is not available for this login.";
        public const string GraphInitializeFailed = "Chart could not be initialized.";
        public const string GraphBaseContainerError = "Chart container not found: ";
        public const string GraphOpenedLog = "Chart opened: ";
        public const string InvokeGraphError = "Error opening chart: ";
        public const string AddToMarketWatchError = "Error adding chart scrips to market watch: ";
        public const string CurrentTickError = "Error reading the chart's current tick: ";
        public const string UpdateCommMessageError = "Error showing the chart message: ";

        /// <summary>The callers of the chart opener it tells apart.</summary>
        public const string InvokeFromPointerMode = "PointerMode";
        public const string InvokeFromEntryLine = "EntryLine";
        public const string InvokeFromAlert = "Alert";
        public const string InvokeFromDetail = "Detail";
        public const string InvokeFromChartBook = "ChartBook";
        public const string InvokeFromChartBookLink = "ChartBookLink";
        public const string InvokeFromOISR = "OISR";

        /// <summary>The open interest modes of the chart settings (ChartSettings.OIMode).</summary>
        public const string OIModeAll = "All";
        public const string OIModeSelected = "Selected";

        /// <summary>The commodity exchange code of a chart's key.</summary>
        public const string CommodityExCode = "MX";
    }
}
