/*
 * Shows the progress of a split order's executions. The seconds constructor writes an expiry
 * notice, and ShowProgress updates the count text and progress bar. When the count reaches the
 * total, ShowProgress closes the window. ShowProgress acts only when called from a thread other
 * than the window's dispatcher thread, queuing the update onto the dispatcher. Escape key presses
 * are marked handled in the preview phase, before the window's controls see them.
 */
using System;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for SplitOrderProgress.xaml
    /// </summary>
    public partial class SplitOrderProgress : Window
    {
        #region CTOR

        public SplitOrderProgress()
        {
            InitializeComponent();
        }

        public SplitOrderProgress(double seconds) : this()
        {
            try
            {
                // For seconds of 30 this gives "DOD will expire in 30 secs."; a fractional value
                // such as 2.5 prints as written.
                tbSeconds.Text = "DOD will expire in " + seconds + " secs.";
               
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteIntoLog("SplitOrderProgress : Constructor",
                            ex.Message + MessageInfo.BlankSpace + ex.StackTrace);
            }
        }

        #endregion
        #region Events

        private void btnCancel_Click(object sender, RoutedEventArgs e)
        {
         }

        private void Window_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    e.Handled = true;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.WriteIntoLog("SplitOrderProgress : Window_PreviewKeyDown",
                            ex.Message + MessageInfo.BlankSpace + ex.StackTrace);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }

        #endregion Events

        #region Methods

        public void ShowProgress(int current, int total)
        {
            // A call made on the dispatcher thread skips the whole body and changes nothing.
            if (Dispatcher.Thread != Thread.CurrentThread)
            {
                // BeginInvoke queues the update and returns at once; the returned operation is not
                // waited on, so the caller continues before the UI changes.
                var op = this.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)(() =>
                {
                    
                    try
                    {
                        // Integer division truncates: current 3 of total 8 gives 300/8 = 37. A
                        // total of 0 throws DivideByZeroException, which the catch below logs.
                        tbTrades.Text = current + "/" + total + " Executed"; pbProgress.Value = current * 100 / total;
                        // The window closes itself when the last trade is counted, so callers need
                        // not close it; this runs on the UI thread.
                        if (current == total)
                        {
                            CloseWindow();
                        }
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.WriteIntoLog(this,
                                    "ShowProgress : " + ex.Message + MessageInfo.BlankSpace + ex.StackTrace);
                    }
                    
                }));
            }
        }

        /// <summary>
        /// Lets other code in the assembly close the window.
        /// </summary>
        internal void CloseWindow()
        {
            Close();
        }

        #endregion Methods


    }
}
