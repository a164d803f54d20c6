namespace Pelralix.TradeTiger.Chart
{
    /// <summary>The chart-type names the main window's chart-type icon sync compares a chart's type with (MainWindow.SyncChartTypeIconForRibbonMenu).</summary>
    public partial class WinFormChartConstant
    {
        /// <summary>The candlestick, line and bar types, as a chart's ChartType names them.</summary>
        public const string CHART_TYPE_CANDLESTICK = nameof(ChartType.Candle);
        public const string CHART_TYPE_LINE_CHART = nameof(ChartType.Line);
        public const string CHART_TYPE_BAR_GRAPH = nameof(ChartType.Bar);

        /// <summary>The confluence, position (OHAC) and footprint types, which no chart draws; valued by their own names.</summary>
        public const string CHART_TYPE_CONFLUENCE = "CHART_TYPE_CONFLUENCE";
        public const string CHART_TYPE_OHAC = "CHART_TYPE_OHAC";
        public const string CHART_TYPE_FOOTPRINT = "CHART_TYPE_FOOTPRINT";

        /// <summary>The module name the main window's chart log lines start with.</summary>
        public const string MODUNAME_MAINWINDOW = "MainWindow";
    }
}
