namespace Pelralix.TradeTiger.Chart
{
    // The chart book's two windows of this panel (its scrip list and its navigation bar), moved
    // unchanged from GraphBaseContainer.cs.
    public partial class GraphBaseContainer : System.Windows.Forms.UserControl
    {
        public ChartBookWindow cbw = new ChartBookWindow();
        public ChartBook ChartBookControl = new ChartBook();
    }
}
