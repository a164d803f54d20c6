namespace Pelralix.TradeTiger.WpfChart.Tools
{
    /// <summary>
    /// The WPF chart's horizontal line tool, which ChartContainer draws at the mouse and labels with its
    /// price; its members are those its callers use.
    /// </summary>
    public class HorizontalLine
    {
    }
}
