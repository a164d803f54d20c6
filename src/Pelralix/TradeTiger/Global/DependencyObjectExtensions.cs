using System.Windows;
using System.Windows.Media;

namespace Pelralix.TradeTiger.Global
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// The nearest ancestor of type T in the visual tree, or null when there is none.
        /// </summary>
        public static T GetParentObject<T>(this DependencyObject child) where T : DependencyObject
        {
            DependencyObject parent = child == null ? null : VisualTreeHelper.GetParent(child);
            while (parent != null && !(parent is T))
                parent = VisualTreeHelper.GetParent(parent);
            return parent as T;
        }
    }
}
