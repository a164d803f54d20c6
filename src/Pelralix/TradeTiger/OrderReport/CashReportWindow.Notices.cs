using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The notices of the status bar's hyperlinks that CashReportWindow.xaml wires
    /// (hlNote_Click, HSellCredit_Click).
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
		private void hlNote_Click(object sender, System.Windows.RoutedEventArgs e)
		{
			Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Note is not available.", "Reports",
				Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK,
				Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information,
				Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
		}

        private void HSellCredit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Only an informational notice is shown, using the early pay-in link text. The
                // result is not used.
                CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResults = CustomMessageBox.CustomMessageBox.Show(Convert.ToString(WebLinks.EarlyPayLink), Constants.AppName + global::A.NEGB.A(79518) + MessageInfo.SellCreditTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogError(global::A.NEGB.A(79525), ex.Message + global::A.NEGB.A(1664) + ex.StackTrace);
            }
        }
    }
}
