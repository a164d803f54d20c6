namespace Pelralix.TradeTiger.WpfChart.CandleStick
{
    /// <summary>
    /// The WPF chart's candlestick series, which ChartContainer builds for its chart type beside
    /// line.cLine and PolyLine.cPolyLine; its members are those its callers use.
    /// </summary>
    public class cCandleStick
    {
    }
}
