/*
 * Expands or collapses every row of the pending, executed and other-order grids in one call by
 * handing each grid, with the same flag, to the overload that takes a grid and a flag. Any
 * exception is written to the general event log and not passed on.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using Pelralix.TradeTiger.Tools;
using System.Diagnostics;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using Microsoft.Win32;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using CustomMessage = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox;
using MessageBoxButton = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton;
using MessageBoxIcon = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon;
using MessageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult;
using SetButtonFocus = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus;
namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : System.Windows.Controls.UserControl
    {



        /// <summary>
        /// True expands all rows and false collapses them, applied to all three grids alike.
        /// </summary>
        private void ExpandCollapseAllRow(bool expand)
        {
            try
            {
                // The grids run in this order inside one try, so if one throws, the grids after it
                // keep their old state.
                ExpandCollapseAllRow(grdPending, expand);
                ExpandCollapseAllRow(grdExecuted, expand);
                ExpandCollapseAllRow(grdOthers, expand);
            }
            catch (Exception ex)
            {
                // The entry names this class and method, then the message and stack trace.
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("CashReportWindow" + ", " + "ExpandCollapseAllRow()"), (ex.Message + " || On: " + ex.StackTrace));
            }
        }


        private void tabBracket_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

    }
}
