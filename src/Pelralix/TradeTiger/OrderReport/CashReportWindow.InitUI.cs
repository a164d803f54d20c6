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
    public partial class CashReportWindow
    {
        /// <summary>
        /// To Initialize the UI elements
        /// </summary>
        private void InitUI()
        {
            // Setting the source to null first forces a rebind even when it is the same
            // collection.
            cmbCustomerList.ItemsSource = null;
            cmbCustomerList.ItemsSource = UserInfo.ClientListObserver;
            cmbCustomerList.Title = Utils.GetSafeString(54097);
            cmbCustomerList.TextBoxTitle = Utils.GetSafeString(41674);

            if (XCoreReportWindow.SelectedRow == null)
            {
                // This needs at least one client in ClientListObserver; an empty list throws here.
                XCoreReportWindow.SelectedRow = UserInfo.ClientListObserver[0];
            }

            cmbCustomerList.SelectedItem = Utils.GetAdminUserInfo(XCoreReportWindow.SelectedRow);
        }
        /// <summary>
        /// Advances the view model time span by one second
        /// </summary>
        private void AddTimeSpanSecond()
        {
            // Each call adds exactly one second, so N calls add N seconds.
            objGeneralVM.TimeSpan = objGeneralVM.TimeSpan.Add(TimeSpan.FromSeconds(1));
        }
    }
}
