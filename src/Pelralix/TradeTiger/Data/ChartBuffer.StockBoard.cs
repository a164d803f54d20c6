namespace Pelralix.TradeTiger.Data
{
    /// <summary>The graph name of a buffer, as the stock board charts (ChartContainer) read it: its key's.</summary>
    public partial class ChartBuffer
    {
        public string GraphName { get { return GraphKey.GraphName; } }
    }
}
