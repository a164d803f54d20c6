/*
 * Raises a bubbling ScrollStop routed event on a DevExpress TableView once its scrolling has been
 * quiet for a set delay. Adding a handler hooks the element's Loaded event, and on load every
 * ScrollViewer found by walking its visual tree gets a ScrollChanged handler. Each qualifying
 * scroll restarts one static DispatcherTimer. When the timer ticks, the event is raised on the
 * TableView taken from the scroll viewer's DataContext, after the wait set by the attached Delay
 * property.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using ScrollChangedEventArgs = System.Windows.Controls.ScrollChangedEventArgs;


namespace Pelralix.TradeTiger.MarketWatch
{
    public static class TableViewScrollHelper
    {
        /// <summary>
        /// One timer for the whole application, so a scroll in one grid cancels a stop still
        /// pending for another.
        /// </summary>
        private static DispatcherTimer timer;
        private const int DefaultDelay = 1000;

        public static readonly RoutedEvent ScrollStop = EventManager.RegisterRoutedEvent("ScrollStop", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TableViewScrollHelper));
        /// <summary>
        /// Wait in milliseconds, read from the TableView; defaults to 1000.
        /// </summary>
        public static readonly DependencyProperty DelayProperty = DependencyProperty.RegisterAttached("Delay", typeof(int), typeof(TableViewScrollHelper), new UIPropertyMetadata(DefaultDelay));

        public static void AddScrollStopHandler(DependencyObject o, RoutedEventHandler handler)
        {
            RegisterScrollViewerHandler(o);
            ((UIElement)o).AddHandler(ScrollStop, handler);
        }

        public static void RemoveScrollStopHandler(DependencyObject o, RoutedEventHandler handler)
        {
            // Detaches ScrollChanged from the scroll viewers already in the tree right away,
            // without waiting for Loaded.
            UnregisterScrollViewerHandler(o);
            ((UIElement)o).RemoveHandler(ScrollStop, handler);
        }

        private static void RegisterScrollViewerHandler(DependencyObject e)
        {
            var child = e as FrameworkElement;
            if (null == child) return;

            child.Loaded += new RoutedEventHandler(ChildLoaded);
        }

        private static void ChildLoaded(object e, RoutedEventArgs o)
        {
            RegisterScrollViewerHandler(e as DependencyObject, true);
        }

        private static void UnregisterScrollViewerHandler(DependencyObject e)
        {
            RegisterScrollViewerHandler(e, false);
        }

        /// <summary>
        /// The flag selects attach (true) or detach (false); detaching with a new delegate works
        /// because delegates compare equal by target and method.
        /// </summary>
        private static void RegisterScrollViewerHandler(DependencyObject e, bool v)
        {
            VisualTreeEnumerator enumerator = new VisualTreeEnumerator(e);
            while (enumerator.MoveNext())
            {
                ScrollViewer scroll = enumerator.Current as ScrollViewer;

                if (null == scroll)
                    continue;

                if (v)
                {
                    scroll.Tag = e;
                    scroll.ScrollChanged += new ScrollChangedEventHandler(ScrollViewerScrollChanged);
                }
                else
                {
                    scroll.ScrollChanged -= new ScrollChangedEventHandler(ScrollViewerScrollChanged);
                }
            }
        }

        private static void ScrollViewerScrollChanged(object child, ScrollChangedEventArgs e)
        {
            ScrollViewer scroll = child as ScrollViewer;
            if (scroll != null)
            {
                var grid = scroll.DataContext as TableView;
                // Skips events at the top-left with no vertical movement, and any event whose
                // horizontal offset is zero while the vertical offset is not.
                if (e.VerticalChange == 0 && (e.HorizontalOffset == 0 && e.VerticalOffset == 0) || 
                                              e.HorizontalOffset == 0 && e.VerticalOffset != 0)
                {
                    return;
                }
                if (grid == null)
                    return;

                // Stopping and replacing the timer debounces: with a 1000 ms delay and scrolls at
                // 0, 300 and 700 ms, ScrollStop is raised once near 1700 ms.
                if (timer != null)
                    timer.Stop();

                timer = CreateTimer(GetDelay(grid));
                timer.Tick += (o, e1) =>
                {
                    grid.RaiseEvent(new RoutedEventArgs(ScrollStop, grid));
                    timer.Stop();
                    timer = null;
                };
            }
            timer.Start();
        }

        public static int GetDelay(DependencyObject target)
        {
            return (int)target.GetValue(DelayProperty);
        }

        public static void SetDelay(DependencyObject target, int value)
        {
            target.SetValue(DelayProperty, value);
        }

        private static DispatcherTimer CreateTimer(int delay)
        {
            DispatcherTimer timer = new DispatcherTimer();
            // The five-argument TimeSpan takes its last value as milliseconds, so 1000 is one
            // second.
            timer.Interval = new TimeSpan(0, 0, 0, 0, delay);
            return timer;
        }
    }
}
