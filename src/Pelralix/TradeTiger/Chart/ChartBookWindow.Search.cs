namespace Pelralix.TradeTiger.Chart
{
    /// <summary>
    /// The chart book's scrip list as the chart book's search shows it (ChartBook.btnSearch_Click): for a chart, under
    /// the caption of the chart's tool window.
    /// </summary>
    public partial class ChartBookWindow
    {
        /// <summary>The list shows the pages of the chart's chart book.</summary>
        public void SetGraphBaseControl(GraphContainer graph)
        {
            this.DataContext = graph;
        }

        /// <summary>The list's caption.</summary>
        public void SetMyAnalysisCaption(string caption)
        {
            this.Title = caption;
        }
    }
}
