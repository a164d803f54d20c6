using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Tools;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.AdvancedMarketSummary
{
    public partial class AdvanceMarketSummary : UserControl
    {
        /// <summary>
        /// The feed thread only queues the update; queued updates at equal priority run in arrival
        /// order on the UI thread.
        /// </summary>
        public void UpdateNSEADS(MarketADS objADS)
        {
            Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
            {
                SetADSData(objADS);
            }));
        }

        /// <summary>
        /// Safe to call from any thread: off the UI thread the call re-posts itself through the
        /// dispatcher and returns at once, so the display changes later, not on return.
        /// </summary>
        public void SetADSData(MarketADS objADS)
        {
            try
            {
                if (SummaryGrid.Dispatcher.Thread != Thread.CurrentThread)
                {
                    Dispatcher.BeginInvoke(DispatcherPriority.Normal, new ThreadStart(delegate
                    {
                        SetADSData(objADS);
                    }));
                }
                else
                {
                    // The same MarketADS object, such as the reused bc, can arrive again with new
                    // counts. Assigning an identical DataContext raises no change, so clearing it
                    // first forces every binding to read the fresh values.
                    bx.DataContext = null;
                    bx.DataContext = objADS;
                }
            }
            catch (Exception exc)
            {
                GeneralEvents.PublishException(GeneralEvents.Reference, this, exc.GetFullException());
            }
        }

        private Grid SummaryGrid;

        /// <summary>
        /// The summary panel of the advances, declines and unchanged figures: its bindings read the MarketADS that
        /// SetADSData sets as its DataContext.
        /// </summary>
        private FrameworkElement bx = new StackPanel();
    }
}
