using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Pelralix.TradeTiger.StrategyRepository
{
    public static class GridExtensions
    {
        /// <summary>
        /// The grid's children of type T placed in the given row and column, in the order the grid
        /// holds them (StrategySettings reads the first one of each settings row).
        /// </summary>
        public static IEnumerable<T> FindVisualChildren<T>(this Grid grid, int row, int column) where T : DependencyObject
        {
            foreach (UIElement child in grid.Children)
            {
                T item = child as T;
                if (item != null && Grid.GetRow(child) == row && Grid.GetColumn(child) == column)
                    yield return item;
            }
        }
    }
}
