namespace Pelralix.TradeTiger.WpfChart.StockBar
{
    /// <summary>
    /// The WPF chart's stock-bar series, which ChartContainer builds for its chart type beside
    /// line.cLine and PolyLine.cPolyLine; its members are those its callers use.
    /// </summary>
    public class cStockBar
    {
    }
}
