namespace Pelralix.TradeTiger.WpfChart.Bar
{
    /// <summary>
    /// The WPF chart's bar series, which ChartContainer builds for its chart type beside
    /// line.cLine and PolyLine.cPolyLine; its members are those its callers use.
    /// </summary>
    public class cBar
    {
    }
}
