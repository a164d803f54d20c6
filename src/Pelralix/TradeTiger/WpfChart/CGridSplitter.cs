/*
 * Wraps a WPF GridSplitter under a name, built from a size, a resize direction and a
 * System.Drawing colour. The colour is copied channel by channel into a WPF brush. The splitter's
 * Tag points back to this object. The UpperCanvas and LowerCanvas fields are left for callers to
 * set.
 */
namespace Pelralix.TradeTiger.WpfChart
{
    using System.Windows.Controls;
    using Pelralix.TradeTiger.Tools;
    using System.Windows.Media;

    public class CGridSplitter
    {
        #region Variable Declaration
        public Canvas UpperCanvas;
        public Canvas LowerCanvas;
        public string Name;
        public GridSplitter gridSplitter = null;
        public GridResizeDirection gridResizeDirection;
        #endregion

        #region Constructor
        public CGridSplitter(string Name, double width, double height, GridResizeDirection gridResizeDirection, System.Drawing.Color Background)
        {
            gridSplitter = new GridSplitter();
            gridSplitter.Width = width;
            gridSplitter.Height = height;
            gridSplitter.ResizeDirection = gridResizeDirection;
            // PreviousAndNext makes dragging resize the rows or columns on either side of the
            // splitter, not the splitter's own row or column.
            gridSplitter.ResizeBehavior = GridResizeBehavior.PreviousAndNext;
            gridSplitter.Focusable = false;

            System.Windows.Media.Color _backgroundcolor = System.Windows.Media.Color.FromArgb(Background.A, Background.R, Background.G, Background.B);
             gridSplitter.Background = new SolidColorBrush(_backgroundcolor);

            // Handlers that receive only the GridSplitter can cast its Tag back to this wrapper.
            gridSplitter.Tag = this;
            this.Name = Name;
        }
        #endregion
    }
}
