namespace Pelralix.TradeTiger.WpfChart.CandleStick
{
    /// <summary>
    /// The WPF chart's candlestick series, which ChartContainer builds for its chart type beside
    /// line.cLine and PolyLine.cPolyLine; its members are written from its callers.
    /// </summary>
    public class cCandleStick
    {
    }
}
