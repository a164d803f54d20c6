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
        private void ProcessAllOrder(List<IOrder> lstIorders, OrderType orderType, OrderInvoke invokeSource)
        {
            OnProcessAllOrder?.Invoke(lstIorders, orderType, invokeSource);
        }
        private void OpenPriceAlert(MarketWatchItem pDetails)
        {
            OnPriceAlert?.Invoke(pDetails);
        }
        /// <summary>
        /// Returns true only for a Yes-like answer. Both No and Cancel count as declining.
        /// </summary>
        private bool CancelAlertBox(string message, string title)
        {
            CustomMessageBox.CustomMessageBox.MessageBoxResult popUpResult = CustomMessageBox.CustomMessageBox.Show(message, title, CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Exclamation, CustomMessageBox.CustomMessageBox.SetButtonFocus.None);
            if ( popUpResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || popUpResult == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel )
                return false;
            return true;
        }
        private void OpenDetailedReport(ReportsName mReportType, DataRow dr)
        {
            try
            {
                if ( OnDetailsReport != null )
                {
                    OnDetailsReport(mReportType, dr);
                }
            }
            catch ( Exception ex )
            {
                GeneralEvents.UpdateDebugMsg(GeneralEvents.Reference, "[CashReportWindow.OpenDetailedReport]", ex.GetType() + Constants.exMessage + ex.Message);
            }
        }
    }
}
