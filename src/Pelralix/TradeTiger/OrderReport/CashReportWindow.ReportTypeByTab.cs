/*
 * Part of the cash report control: it turns a tab name string into the ReportsName value for that
 * tab, and gives a yes/no check on the pending grid. The check reads grdPending's ItemsSource,
 * shows a warning box when a source is bound, and returns the outcome as a bool.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Threading;
using DevExpress.Utils;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {


        /// <summary>
        /// Any tab string that matches no case, including null, reaches the final return and yields
        /// CashOrderReport. This is the same value the multiple-report tab gets, so an unrecognised
        /// name behaves like that tab.
        /// </summary>
        internal static ReportsName GetReportType(string reportType)
        {
            switch (reportType)
            {
                case Constants.strMultipleReportTab: return ReportsName.CashOrderReport;
                case Constants.strNetpositionTab: return ReportsName.NetPositionReport;

                case Constants.strDPHoldingTab: return ReportsName.DPHoldingReport;

                case Constants.strTradeTab: return ReportsName.TradeReport;
            }
            return ReportsName.CashOrderReport;
        }
        private void SetDynamicRepSettings(string reportOption)
        {
        }

        private bool ValidateOrder()
        {
            // Only whether a source is bound is tested, not its row count, so an empty bound
            // collection still fails.
            if ( grdPending.ItemsSource != null )
            {
                // The OK-only box waits until it is closed, and whatever it returns, the method
                // still returns false.
                CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show("Please Unselect ALL of REVERSE & SELECT ALL ONLY for SQ.OFF in BULK Order Modification", Constants.Error, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
                return false;
            }
            else
                return true;
        }
    }
}
