namespace Pelralix.TradeTiger.WpfChart
{
    /// <summary>
    /// Whether the tool of IndicatorTool's tools list is drawn (IndicatorTool.xaml binds it to the row's check
    /// box; OK hands it to the tool's DrawOnChartViewPort).
    /// </summary>
    public partial class ToolModificationData
    {
        public bool IsVisible { get; set; }
    }
}
