/*
 * Tells whether a ListViewItem lies inside its ListView's visible scroll area by calling the
 * ScrollViewer's non-public IsInViewport method through reflection. Any other control type throws
 * NotSupportedException inside the try, and that and every other failure are logged and reported
 * as false.
 */
namespace Pelralix.TradeTiger.StockBoard
{
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Reflection;
    using System.Windows.Controls;

    public static class ViewportHelper
    {
        /// <summary>
        /// Determines whether [is in viewport] [the specified item].
        /// </summary>
        /// <param name="item">The item.</param>
        /// <returns>
        /// <c>true</c> if [is in viewport] [the specified item]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsInViewport(Control item)
        {
            try
            {
                if (item == null)
                {
                    return false;
                }

                ItemsControl itemsControl = null;
                if (item is ListViewItem)
                {
                    // The owning ListView is taken from the item's TemplatedParent.
                    itemsControl = item.TemplatedParent as ListView;
                }
                else
                {
                    throw new NotSupportedException(item.GetType().FullName);
                }

                // Uses this namespace's VisualTreeHelper to find the ScrollViewer created by the
                // ListView's own template.
                ScrollViewer scrollViewer = VisualTreeHelper.GetVisualChild<ScrollViewer, ItemsControl>(itemsControl);
                 // The non-public ScrollInfo property supplies the presenter that IsInViewport
                 // takes as its first argument; the explicit cast throws if it holds another type.
                 ScrollContentPresenter presenter = (ScrollContentPresenter)scrollViewer.GetType().GetProperty("ScrollInfo",
                                                                    BindingFlags.Instance | BindingFlags.NonPublic).
                                                                        GetValue(scrollViewer, null);
                 return (bool)scrollViewer.GetType().GetMethod("IsInViewport", BindingFlags.NonPublic | BindingFlags.Instance)
                         .Invoke(scrollViewer, new object[] { presenter, item});
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishLogMessage("IsInViewport => ", ex.ToString());
                return false;
            }
        }

    }
}
