/*
 * Collects elements of a given type from a visual subtree by walking
 * System.Windows.Media.VisualTreeHelper depth-first. The public GetVisualChildren wraps the
 * recursive private overload and returns null for a null root or an error. GetVisualChild uses
 * that result to pick the first element created by a given control's template.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.ObjectModel;
    using System.Windows;

    /// <summary>
    /// Shares its name with System.Windows.Media.VisualTreeHelper, so calls to that class are
    /// written with the full namespace.
    /// </summary>
    public static class VisualTreeHelper
    {
        /// <summary>
        /// Gets the visual children.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <param name="collection">The collection.</param>
        private static void GetVisualChildren<T>(DependencyObject current, Collection<T> collection)
            where T : DependencyObject
        {
            try
            {
                if (current != null)
                {
                    // Elements whose type is exactly T or derived from T are collected.
                    if (current is T)
                    {
                        collection.Add((T)current);
                    }

                    int count = System.Windows.Media.VisualTreeHelper.GetChildrenCount(current);
                    for (int i = 0; i < count; i++)
                    {
                        // The walk is pre-order: a parent is added before its children and
                        // children come in index order, so the root itself is included when it
                        // matches.
                        GetVisualChildren(System.Windows.Media.VisualTreeHelper.GetChild(current, i), collection);
                    }
                }
            }
            catch (Exception ex)
            {
                // Each recursive call has its own catch, so an exception in one subtree is logged
                // there and the parent's loop goes on with the remaining children.
                GeneralEvents.Reference.PublishLogMessage("GetVisualChildren", ex.ToString());
            }
        }

        /// <summary>
        /// Gets the visual children.
        /// </summary>
        /// <param name="current">The current.</param>
        public static Collection<T> GetVisualChildren<T>(DependencyObject current) where T : DependencyObject
        {
            try
            {
                if (current == null)
                {
                    return null;
                }

                // The collection is created here and filled in place by the recursive overload.
                Collection<T> itemsList = new Collection<T>();
                GetVisualChildren(current, itemsList);
                return itemsList;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage("GetVisualChildren", ex.ToString());
                return null;
            }
        }
        /// <summary>
        /// Gets the visual child.
        /// </summary>
        /// <typeparam name="P">The type of the P.</typeparam>
        /// <param name="templatedParent">The templated parent.</param>
        public static T GetVisualChild<T, P>(P templatedParent)
            where T : FrameworkElement where P : FrameworkElement
        {
            // Returns the first match in walk order whose TemplatedParent is the given element,
            // meaning it came from that element's control template, or null when none matches.
            foreach (T child in GetVisualChildren<T>(templatedParent))
            {
                if (child.TemplatedParent == templatedParent)
                {
                    return child;
                }
            }
            return null;
        }
    }
}
