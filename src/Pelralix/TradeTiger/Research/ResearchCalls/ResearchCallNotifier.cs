/*
 * Shows and hides a taskbar-style popup whose whole content is one Border built in code. A mouse
 * press on that Border hides the popup through G, and CloadClientPortfolios shows it through F.
 * Both paths run the popup call on the notifier's own dispatcher thread. They call directly when
 * already on that thread and use a blocking Dispatcher.Invoke otherwise. Any failure is reported
 * through GeneralEvents.Reference.SaveLogAndShowException as the FailedToLoadContent text, then
 * the exception message, a newline and the stack trace.
 */
using System;
using Pelralix.TradeTiger.Global;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Input;

namespace Pelralix.TradeTiger.Research.ResearchCalls
{
    internal partial class ResearchCallNotifier : WPFTaskBar_Library.WPFTaskBarNotifier
    {
        public ResearchCallNotifier()
        {
            // The content is built before the dispatcher subscription, so the Border and its
            // MouseDown handler exist as soon as the notifier is constructed.
            InitializeComponent();
            Dispatcher.UnhandledException += new System.Windows.Threading.DispatcherUnhandledExceptionEventHandler(Dispatcher_UnhandledException);
        }

        /// <summary>
        /// Sets Content to a new Border with no child, which replaces any content the base notifier
        /// had. The Border's MouseDown handler is the only input wiring made here.
        /// </summary>
        private void InitializeComponent()
        {
            Border border = new Border();
            border.MouseDown += new MouseButtonEventHandler(Border_MouseDown_3);
            Content = border;
        }

        private void Dispatcher_UnhandledException(object sender, System.Windows.Threading.DispatcherUnhandledExceptionEventArgs e)
        {
        }

        private void Border_MouseDown_3(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // Dispatcher.CurrentDispatcher belongs to the calling thread, so this compares the
            // calling thread with the thread that owns the notifier. Unequal means the press has
            // to be marshalled.
            if (Dispatcher.Thread != System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread)
            {
                // Invoke blocks the caller until G has run on the owning thread at Normal
                // priority. The inner try catches and logs a failure from G on that thread.
                Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)(() =>
                {
                    try
                    {
                        G();
                    }
                    catch (Exception Ex)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.SaveLogAndShowException(this, global::Pelralix.TradeTiger.Research.ResearchCalls.NotifierTexts.FailedToLoadContent + Ex.Message + Environment.NewLine + Ex.StackTrace);
                    }
                }));
            }
            else
            {
                try
                {
                    G();
                }
                catch (Exception Ex)
                {
                    Pelralix.TradeTiger.Global.GeneralEvents.Reference.SaveLogAndShowException(this, global::Pelralix.TradeTiger.Research.ResearchCalls.NotifierTexts.FailedToLoadContent + Ex.Message + Environment.NewLine + Ex.StackTrace);
                }
            }
        }

        internal void CloadClientPortfolios()
        {
            try
            {
                // This is the same thread test as in the mouse handler, because F's ShowPopUp must
                // run on the notifier's owning thread.
                if (Dispatcher.Thread != System.Windows.Threading.Dispatcher.CurrentDispatcher.Thread)
                {
                    Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)(() =>
                    {
                        try
                        {
                            F();
                        }
                        catch (Exception Ex)
                        {
                            Pelralix.TradeTiger.Global.GeneralEvents.Reference.SaveLogAndShowException(this, global::Pelralix.TradeTiger.Research.ResearchCalls.NotifierTexts.FailedToLoadContent + Ex.Message + Environment.NewLine + Ex.StackTrace);
                        }
                    }));
                }
                else
                {
                    try
                    {
                        F();
                    }
                    catch (Exception Ex)
                    {
                        Pelralix.TradeTiger.Global.GeneralEvents.Reference.SaveLogAndShowException(this, global::Pelralix.TradeTiger.Research.ResearchCalls.NotifierTexts.FailedToLoadContent + Ex.Message + Environment.NewLine + Ex.StackTrace);
                    }
                }
            }
            catch (Exception Ex)
            {
                // The outer catch reports exceptions raised outside the inner try blocks, such as
                // from the thread comparison or from Dispatcher.Invoke itself, using the same
                // message layout.
                Pelralix.TradeTiger.Global.GeneralEvents.Reference.SaveLogAndShowException(this, global::Pelralix.TradeTiger.Research.ResearchCalls.NotifierTexts.FailedToLoadContent + Ex.Message + Environment.NewLine + Ex.StackTrace);
            }
        }
    }
}

namespace Pelralix.TradeTiger.Research.ResearchCalls
{
    /// <summary>The notifier's obfuscated show (F) and hide (G), handed on to the notifier's own.</summary>
    internal partial class ResearchCallNotifier
    {
        private void F() { ShowPopUp(); }

        private void G() { HidePopUp(); }
    }

    /// <summary>The notifier's resource text (it holds its own name, as Global.Constants' messages do).</summary>
    internal static class NotifierTexts
    {
        internal const string FailedToLoadContent = "FailedToLoadContent";
    }
}
