/*
 * Lazily yields the visual children of a Grid placed in a given row and column, checking each
 * child's attached Grid.Row and Grid.Column values.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public static class GridExtensions
    {
        public static IEnumerable<DependencyObject> GetChildren(this Grid grid, int row, int column)
        {
            int count = VisualTreeHelper.GetChildrenCount(grid);
            for (int index = 0; index < count; index++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(grid, index);
                // A child that never set these reports row 0 and column 0, so a request for (0, 0)
                // includes it.
                int childRow = Grid.GetRow(child as UIElement);
                int childColumn = Grid.GetColumn(child as UIElement);
                if (childRow == row && childColumn == column)
                {
                    yield return child;
                }
            }
        }
    }
}
