using DevExpress.Data;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// On Click event of Modify or Cancel 
        /// </summary>
        /// <param name="order"></param>
        private void DoModifyCancelOrder(IOrder order)
        {
            if (OnModifyCancelOrder != null)
            {
                // The order is always raised as a Modify, even for a cancel click. Nothing happens
                // when no handler is attached.
                OnModifyCancelOrder(order, OrderInvoke.Modify);
            }
        }

        /// <summary>
        /// Clears the report grid
        /// </summary>
        private void ClearReportGrid()
        {
            gridEMFDetails.ItemsSource = null;
        }
    }
}
