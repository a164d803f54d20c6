namespace Pelralix.TradeTiger.Chart
{
    public partial class TTTrendLineNew
    {
        /// <summary>Whether the line is the chart's selected tool (GraphContainer.AddTool selects a line it adds).</summary>
        public bool IsSelected { get; set; }

        /// <summary>Marks the line selected or not.</summary>
        public void SetSelected(bool selected)
        {
            IsSelected = selected;
        }

        /// <summary>Whether the line's properties are set (GraphContainer.AddTool sets it once the line is added).</summary>
        public bool IsSetProperties { get; set; }
    }
}
