using System;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Members of FNOReportWindow: the two order callbacks, which OnPopUp_ExistingOrder and On_ProcessAllOrder
    /// raise, and the refresh of the order grid's columns.
    /// </summary>
    public partial class FNOReportWindow
    {
		public Action<IOrder, OrderInvoke> OnPopUpOrder;
		public Action<List<IOrder>, OrderType, OrderInvoke> OnProcessAllOrder;

        /// <summary>
        /// Refreshes the order report grid's columns when its view model says they changed
        /// (FNOReportWindow.PropertyChangedHandler): the order grid's headers and pinned
        /// instrument column are set again, keeping the user's column order and visibility
        /// (Column_Visible with s true, which skips a grid whose columns are not made yet).
        /// </summary>
        private void RefreshOrderReportColumns()
        {
            Column_Visible(GCFNOGS, true);
        }
    }
}
