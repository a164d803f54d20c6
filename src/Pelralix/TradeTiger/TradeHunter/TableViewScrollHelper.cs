/*
 * Raises a bubbling ScrollStop routed event on a DevExpress TableView once its scrolling has
 * paused for a delay. AddScrollStopHandler defers the wiring to the element's Loaded event. At
 * that point each ScrollViewer in the element's visual tree is tagged with the element and
 * subscribed to ScrollChanged. Each qualifying scroll restarts one static DispatcherTimer, so
 * ScrollStop fires only after Delay milliseconds pass with no further scrolling. The tick then
 * raises the event and clears the timer.
 */
using DevExpress.Xpf.Core.Native;
using DevExpress.Xpf.Grid;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.TradeHunter
{
	public static class TableViewScrollHelper
	{
		/// <summary>
		/// One timer is shared by every registered view. A scroll in one view stops the pending
		/// timer of another, so only the latest view gets ScrollStop.
		/// </summary>
		private static DispatcherTimer scrollTimer;

		private const int DefaultDelay = 1000;

		public static readonly RoutedEvent ScrollStop = EventManager.RegisterRoutedEvent("ScrollStop", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(TableViewScrollHelper));

		/// <summary>
		/// Attached per view; the default of 1000 means a one-second pause before ScrollStop.
		/// </summary>
		public static readonly DependencyProperty DelayProperty = DependencyProperty.RegisterAttached("Delay", typeof(int), typeof(TableViewScrollHelper), new PropertyMetadata(1000));

		public static void AddScrollStopHandler(DependencyObject o, RoutedEventHandler handler)
		{
			// The ScrollViewers are looked up in the visual tree when the element raises Loaded,
			// not at this call.
			TableViewScrollHelper.SetHandler(o);
			((UIElement)o).AddHandler(TableViewScrollHelper.ScrollStop, handler, false);
		}

		public static void RemoveScrollStopHandler(DependencyObject o, RoutedEventHandler handler)
		{
			// Unsubscribes ScrollChanged straight away, walking the visual tree as it stands at
			// this call.
			TableViewScrollHelper.DelHandler(o);
			((UIElement)o).RemoveHandler(TableViewScrollHelper.ScrollStop, handler);
		}

		private static void SetHandler(DependencyObject d)
		{
			FrameworkElement frameworkElement = d as FrameworkElement;
			if (frameworkElement == null)
			{
				return;
			}
			frameworkElement.Loaded += new RoutedEventHandler(TableViewScrollHelper.ToggleScrollViewerHandler);
		}

		private static void ToggleScrollViewerHandler(object d, RoutedEventArgs e)
		{
			TableViewScrollHelper.ToggleScrollViewerHandler(d as DependencyObject, true);
		}

		private static void DelHandler(DependencyObject d)
		{
			TableViewScrollHelper.ToggleScrollViewerHandler(d, false);
		}

		private static void ToggleScrollViewerHandler(DependencyObject d, bool f)
		{
			VisualTreeEnumerator enumerator = new VisualTreeEnumerator(d);
			while (enumerator.MoveNext())
			{
				ScrollViewer scrollViewer = enumerator.Current as ScrollViewer;
				if (scrollViewer != null)
				{
					if (f)
					{
						// Tag stores the registered element. The ScrollChanged handler reads it
						// back and ignores the scroll unless the element is a TableView.
						scrollViewer.Tag = d;
						scrollViewer.ScrollChanged += new ScrollChangedEventHandler(TableViewScrollHelper.scrollViewer_ScrollChanged);
					}
					else
					{
						scrollViewer.ScrollChanged -= new ScrollChangedEventHandler(TableViewScrollHelper.scrollViewer_ScrollChanged);
					}
				}
			}
		}

		private static void scrollViewer_ScrollChanged(object d, ScrollChangedEventArgs e)
		{
			ScrollViewer scrollViewer = d as ScrollViewer;
			if (scrollViewer != null)
			{
                TableViewScrollHelper.ScrollStopNotifier notifier = new TableViewScrollHelper.ScrollStopNotifier();
                notifier.View = scrollViewer.Tag as TableView;
				// Skips events with no movement and no extent change. Also skips events where the
				// extent height changed but there was no vertical movement.
				if (e.HorizontalChange == 0 && (e.VerticalChange == 0 && e.ExtentHeightChange == 0) || e.VerticalChange == 0 && e.ExtentHeightChange != 0)
				{
					return;
				}
				if (notifier.View == null)
				{
					return;
				}
				if (TableViewScrollHelper.scrollTimer != null)
				{
					TableViewScrollHelper.scrollTimer.Stop();
				}
				// Debounce example with Delay 1000: scrolls at 0, 300 and 700 ms each replace the
				// timer, so ScrollStop fires at about 1700 ms.
				TableViewScrollHelper.scrollTimer = TableViewScrollHelper.CreatePositiveReactionTimer(TableViewScrollHelper.GetDelay(notifier.View));
                TableViewScrollHelper.scrollTimer.Tick += new EventHandler(notifier.OnTimerTick);
			}
			TableViewScrollHelper.scrollTimer.Start();
		}

		public static int GetDelay(DependencyObject target)
		{
			return (int)target.GetValue(TableViewScrollHelper.DelayProperty);
		}

		public static void SetDelay(DependencyObject target, int value)
		{
			target.SetValue(TableViewScrollHelper.DelayProperty, value);
		}

		private static DispatcherTimer CreatePositiveReactionTimer(int delay)
		{
			DispatcherTimer dispatcherTimer = new DispatcherTimer();
			dispatcherTimer.Interval = new TimeSpan(0, 0, 0, 0, delay);
			return dispatcherTimer;
		}

        private sealed class ScrollStopNotifier
        {
            public TableView View;

            public ScrollStopNotifier()
            {
            }

            internal void OnTimerTick(object d, EventArgs e)
            {
                this.View.RaiseEvent(new RoutedEventArgs(TableViewScrollHelper.ScrollStop, this.View));
                // Nulling the timer makes the next scroll create a fresh one and keeps this tick
                // from repeating.
                TableViewScrollHelper.scrollTimer.Stop();
                TableViewScrollHelper.scrollTimer = null;
            }
        }
    }
}
