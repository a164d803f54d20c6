namespace Pelralix.TradeTiger.Global
{
    /// <summary>
    /// Who gave a tool drawn on a chart (ZoneRectangleNew.Source holds its description): Pelralix for the
    /// TradeHunter level zones the chart draws from the level watch.
    /// </summary>
    public enum Source
    {
        Pelralix
    }
}
