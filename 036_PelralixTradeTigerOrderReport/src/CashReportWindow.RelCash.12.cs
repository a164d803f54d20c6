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
    public partial class CashReportWindow
    {
        /// <summary>
        /// Mirrors the expanded handler for collapse. While nj is set, collapses made in code are
        /// skipped.
        /// </summary>
        private void gridOrderReport_MasterRowCollapsed(object sender, RowEventArgs e)
        {
            try
            {
                if (nj)
                {
                    return;
                }
                GridControl gridControl = sender as GridControl;
                if (gridControl != null)
                {
                    string rowTag = Convert.ToString(gridControl.GetCellValue(e.RowHandle, "RowTag"));
                    DataRow[] dataRowArray = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select("" + rowTag + " = false");
                    if (dataRowArray.Length > 0)
                    {
                        dataRowArray[0].BeginEdit();
                        dataRowArray[0]["Expanded"] = false;
                        dataRowArray[0].EndEdit();
                    }
                    // When only one row is visible and that row is INITIAL, the view is scrolled
                    // back to the top after the collapse.
                    if (gridControl.VisibleRowCount == 1 && Convert.ToString(gridControl.GetCellValue(e.RowHandle, "StatusFlag")) == "INITIAL")
                    {
                        TableView masterRowExpandedView = gridControl.View as TableView;
                        ScrollToTop(masterRowExpandedView, 0.0);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("GridMasterRowCollapsed( ) "), (ex.Message + " || On: " + ex.StackTrace));
            }
        }
        /// <summary>
        /// Writes the grid's expanded state back to the order report table so the table stays in
        /// step with the grid. The handler returns at once while nk is set, so expansions made by
        /// ExpandCollapseAllRow do not come back through here.
        /// </summary>
        private void gridOrderReport_MasterRowExpanded(object sender, RowEventArgs e)
        {
            try
            {
                if (nk)
                    return;
                GridControl gridControl = sender as GridControl;
                if (gridControl == null)
                    return;
                // The value in the RowTag cell is put straight into the Select filter as a column
                // name, giving an expression such as "<RowTag> = false". Only the first matching
                // row is updated. If nothing matches, the table is left unchanged.
                string rowTag = Convert.ToString(gridControl.GetCellValue(e.RowHandle, "RowTag"));
                DataRow[] dataRowArray = ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNCOrder).dtOrderReport.Select("" + rowTag + " = false");
                if (dataRowArray.Length == 0)
                    return;
                dataRowArray[0].BeginEdit();
                dataRowArray[0]["Expanded"] = true;
                dataRowArray[0].EndEdit();
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("GridMasterRowExpanded ( ) "), (ex.Message + " || On: " + ex.StackTrace));
            }
        }
        /// <summary>
        /// Scrolls the ScrollViewer that GetScrollViewer finds for the view. If it returns null, nothing scrolls.
        /// </summary>
        private void ScrollToTop(TableView tableView, double verticalOffset)
        {
            try
            {
                ScrollViewer scrollViewer = this.GetScrollViewer(tableView);
                if (scrollViewer != null)
                {
                    scrollViewer.ScrollToVerticalOffset(verticalOffset);
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("ScrollToTop( ) "), (ex.Message + " || On: " + ex.StackTrace));
            }
        }
}
}
