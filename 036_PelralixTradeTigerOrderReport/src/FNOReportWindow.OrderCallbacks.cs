using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of FNOReportWindow that the built pieces read: the two order callbacks, moved unchanged
    /// out of the constructor piece (FNOReportWindow.xaml.cs, left out), which .11 raises; and one
    /// written from its caller.
    /// </summary>
    public partial class FNOReportWindow
    {
		public Action<IOrder, OrderInvoke> OnPopUpOrder;
		public Action<List<IOrder>, OrderType, OrderInvoke> OnProcessAllOrder;

        /// <summary>
        /// Refreshes the order report grid's columns when its view model says they changed
        /// (FNOReportWindow.11's PropertyChangedHandler): the order grid's headers and pinned
        /// instrument column are set again, keeping the user's column order and visibility
        /// (Column_Visible with s true, which skips a grid whose columns are not made yet).
        /// </summary>
        private void RefreshOrderReportColumns()
        {
            Column_Visible(GCFNOGS, true);
        }
    }
}
