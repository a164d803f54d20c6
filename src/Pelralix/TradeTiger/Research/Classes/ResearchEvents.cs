/*
 * Raises a menu item's Click routed event from code through a single shared instance, so handlers
 * run as if the user had clicked it. Calls from another thread are queued to the item's
 * dispatcher, and failures are passed to GeneralEvents as a report message.
 */
namespace Pelralix.TradeTiger.Research.Classes
{
    using System;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Threading;

    using Pelralix.TradeTiger.Global;

    public class ResearchEvents
    {
        #region Constructors and Destructors

        /// <summary>
        /// The private constructor makes Reference the only way to get an instance.
        /// </summary>
        private ResearchEvents()
        {
        }

        #endregion

        #region Other Members

        private static readonly ResearchEvents MyReference = new ResearchEvents();

        #endregion

        #region Public Properties

        public static ResearchEvents Reference
        {
            get
            {
                return MyReference;
            }
        }
        #endregion

        #region Public Methods and Operators

        public void PerformClick(MenuItem control)
        {
            try
            {
                // WPF elements can only be touched on their dispatcher thread, so callers from
                // other threads queue the click asynchronously and return before the handlers run.
                if (control.Dispatcher.Thread != Thread.CurrentThread)
                {
                    control.Dispatcher.BeginInvoke(
                        DispatcherPriority.Normal,
                        new ThreadStart(delegate { control.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent)); }));
                }
                else
                {
                    control.RaiseEvent(new RoutedEventArgs(MenuItem.ClickEvent));
                }
            }
            catch (Exception exception)
            {
                // Only exceptions thrown before or during a direct raise reach here, such as a
                // null control; handlers run later from the queue report nothing through this
                // path.
                GeneralEvents.Reference.OnReportMessage(
                    this,
                    new ReportMessageArg("5080", exception.ToString(), "Error", exception.StackTrace));
            }
        }

        #endregion
    }
}
