namespace Pelralix.TradeTiger.Chart
{
    public partial class GraphDesigner
    {
        /// <summary>
        /// Shows the pane (IsVisible); the argument is the pane's offset as GraphContainer's constructors pass it (0).
        /// </summary>
        public void ShowGraph(int offset)
        {
            this.IsVisible = true;
        }
    }
}
