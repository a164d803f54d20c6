#pragma warning disable 1591

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.WpfChart {
    
    public partial class ChartContainer : System.Windows.Controls.UserControl {

        private Cursor previousCursor;
        
        /// <summary>
        /// AdjustCanvasToClientHeight
        /// </summary>
        /// <param name="canvas"></param>
        public void setClientArea(System.Windows.Controls.Canvas canvas, int TickCount, int totalNoProp, int placeOfProp,
            int noOfProp, double spHeight) {
            try {
                canvas.Width = Math.Floor(spCenter.ActualWidth);
                // Each canvas gets noOfProp / totalNoProp of spCenter.Height, floored. For
                // example, a height of 600 with noOfProp 1 and totalNoProp 3 gives 200. This reads
                // Height, not ActualHeight, so spCenter must have an explicit height. If Height is
                // unset (NaN), the result is NaN. If totalNoProp is 0, the float division does not
                // throw: it yields Infinity, or NaN when noOfProp is also 0. WPF rejects an
                // infinite Height with an exception, which lands in the catch below.
                canvas.Height = Math.Floor(spCenter.Height * (float)noOfProp / (float)totalNoProp);
                // Grid.GetRow returns 0 for a canvas with no row set. So with several row
                // definitions, an unplaced canvas counts as not last and is trimmed.
                if (Grid.GetRow(canvas) != grdCenter.RowDefinitions.Count - 1) //Not the last row
                    canvas.Height = Math.Floor(canvas.Height - 2d);
                // spHeight is removed only when the canvas is taller than it, which keeps the
                // result above zero. For example, 198 with spHeight 30 becomes 168, while 20 with
                // spHeight 30 stays 20.
                if (canvas.Height > spHeight)
                    canvas.Height = Math.Floor(canvas.Height - spHeight);
            }
            catch (Exception ex) {
                // Errors are reported rather than rethrown, so the canvas keeps whatever size was
                // set before the failing step.
                GeneralEvents.Reference.ErrorEvent(GeneralEvents.GetMethodName(), ex);
            }
        }

        /// <summary>
        /// Sets each chart canvas and splitter inside grdCenter to the grid's width, as
        /// AddRemoveVerticalAxis does when the centre column changes; called when a panel beside
        /// the chart (the cross-hair list) has taken a new size.
        /// </summary>
        public void ResizeCanvas() {
            try {
                for (int j = 0; j < grdCenter.Children.Count; j++) {
                    if (grdCenter.Children[j] is Canvas)
                        ((Canvas)grdCenter.Children[j]).Width = grdCenter.Width;

                    if (grdCenter.Children[j] is GridSplitter)
                        ((GridSplitter)grdCenter.Children[j]).Width = grdCenter.Width;
                }
            }
            catch (Exception ex) {
                GeneralEvents.Reference.ErrorEvent(GeneralEvents.GetMethodName(), ex);
            }
        }

        /// <summary>
        /// Submenu of the bottom toolbar that is currently open
        /// </summary>
        private System.Windows.Controls.MenuItem clickedMenuItem {
            get;
            set;
        }

        /// <summary>
        /// SubmenuOpened bubbles. When a nested submenu opens, the handlers on its enclosing
        /// submenus run after it, so the outermost tracked submenu is the one stored last.
        /// </summary>
        private void BottomMenu_SubmenuOpened(object sender, System.Windows.RoutedEventArgs e) {
            clickedMenuItem = sender as System.Windows.Controls.MenuItem;
        }
        
        /// <summary>
        /// Closing any tracked submenu clears the field, even if an enclosing submenu is still
        /// open.
        /// </summary>
        private void BottomMenu_SubmenuClosed(object sender, System.Windows.RoutedEventArgs e) {
            clickedMenuItem = null;
        }
        
        private void BottomPanel_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e) {
            // The cursor in effect on entry is saved so MouseLeave can put it back; inside the
            // bottom panel the arrow is always shown.
            previousCursor = this.Cursor;
            this.Cursor = Cursors.Arrow;
        }
        
        private void BottomPanel_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e) {
            // If MouseLeave arrives without a prior MouseEnter, previousCursor is null, which
            // clears the local cursor value.
            this.Cursor = previousCursor;
        }
    }
}

#pragma warning restore 1591
