/*
 * Shows the crosshair list view for a chart container. Whenever the list resizes, its columns are
 * made to auto-size again and the chart is asked to resize its canvas.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for CrossHairWindow.xaml
    /// </summary>
    public partial class CrossHairWindow : UserControl
    {
        private ChartContainer Chart;

        public CrossHairWindow(ChartContainer chart)
        {
            InitializeComponent();
            Chart = chart;
        }

        private static void RefreshColumnWidth(GridView view)
        {
            if (view == null || view.Columns.Count < 1)
            {
                return;
            }
            foreach (GridViewColumn col in view.Columns)
            {
                // Setting a fixed width before NaN forces each column to re-measure to its
                // content, because assigning NaN to a column already at NaN would change nothing.
                col.Width = 1.0;
                col.Width = double.NaN;
            }
        }

        private void lvCrossHair_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GridView gv = lvCrossHair.View as GridView;
            RefreshColumnWidth(gv);
            lvCrossHair.Width = e.NewSize.Width;
            lvCrossHair.Height = e.NewSize.Height;
            // Returning both sizes to NaN restores automatic sizing after the explicit assignments
            // above.
            lvCrossHair.Width = lvCrossHair.Height = double.NaN;
            Chart.ResizeCanvas();
        }
    }
}
