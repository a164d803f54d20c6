/*
 * Names two analyser tool kinds: a trend line and a vertical one.
 */
namespace Pelralix.TradeTiger.Chart
{
    public enum AnalyserToolType
    {
        TrendLine,
        VerticalTrendLine
    }
}
