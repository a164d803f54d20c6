using System.Windows;
using System.Windows.Media;
using Pelralix.TradeTiger.Global;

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
            return child.GetParentObject<T>();
        }
    }
}
