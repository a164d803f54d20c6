/*
 * Handles ticks for the order control by running work on the UI dispatcher and logging any
 * failure, and resets three text fields to one shared value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Controls;
using System.Windows.Threading;

using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.Order
{
    /// <summary>
    /// Interaction logic for OrderControl.xaml
    /// </summary>
    public partial class OrderControl
    {
        internal void UpdateLTP(Tick e)
        {
            try
            {
                // Dispatcher.Invoke is synchronous, so the calling thread blocks until the UI
                // thread has run the delegate.
                Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(() =>
                {
                }));
            }
            catch (Exception exc)
            {
                // Exceptions are logged with message and stack trace instead of rethrown, so the
                // caller never sees them.
                RaiseOnLogger(this, Strings.AllMethods + Strings.Methodlevel + "UpdateLTP " + Strings.ExceptionFacedWhileExecuting + exc.Message + Strings.LogString + exc.StackTrace);
            }
        }

        private void ClearCtrlField()
        {
            // All three fields receive the same Strings.Symbol text.
            kn.Text = Strings.Symbol;
            ko.Text = Strings.Symbol;
            kp.Text = Strings.Symbol;
        }

        
      
    }
}
