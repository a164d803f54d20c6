using System.Windows;


namespace Pelralix.TradeTiger.Chart
{
    // Where the chart book's scrip list opens beside its chart.
    public partial class ChartBookWindow : Window
    {
        public void SetChartBookParentLocation(GraphContainer gc)
        {
            System.Drawing.Point point = gc.Parent.PointToScreen(gc.Parent.Location);
            // A parent near the top of the screen puts the popup 200 below it, aligned to the
            // parent's right edge, and only while that edge minus 30 is left of the work area's
            // right; otherwise the position is left unchanged.
            if (point.Y < 10)
            {
                if (gc.Parent.Right - 30 < SystemParameters.WorkArea.Right)
                {
                    this.Left = gc.Parent.Right - this.Width;
                    this.Top = point.Y + 200;
                }
            }
            else if (point.X + gc.Parent.Right < SystemParameters.WorkArea.Right)
            {
                this.Left = point.X + gc.Parent.Right - this.Width;
                this.Top = point.Y + 5;
            }
            else
            {
                this.Left = SystemParameters.WorkArea.Right - this.Width;
                this.Top = point.Y + 5;
            }
        }
    }
}
