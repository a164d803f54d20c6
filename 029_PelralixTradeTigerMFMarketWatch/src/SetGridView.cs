using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.MFMarketWatch
{
    /// <summary>
    /// Brushes of the focused grid row: the system's selection colours.
    /// </summary>
    public static class SetGridView
    {
        public static Brush SelectionRowBackground()
        {
            return SystemColors.HighlightBrush;
        }

        public static Brush SelectionRowForeground()
        {
            return SystemColors.HighlightTextBrush;
        }
    }

    internal static class VisualTreeExtensions
    {
        /// <summary>
        /// The nearest visual ancestor of type T, or null when there is none.
        /// </summary>
        internal static T FindParent<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as T;
        }
    }
}
