namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// The drawing tools of the WPF chart kept by key, which ChartContainer saves and loads; its
    /// members are those its callers use.
    /// </summary>
    public class ToolsCollection
    {
    }
}
