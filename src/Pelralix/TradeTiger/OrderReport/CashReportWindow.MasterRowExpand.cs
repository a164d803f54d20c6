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
                    DataRow[] dataRowArray = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("" + rowTag + " = false");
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
                DataRow[] dataRowArray = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("" + rowTag + " = false");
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
        /// <summary>
        /// Loops over visible row handles 0 to VisibleRowCount - 1. An empty grid returns at once.
        /// Expanding only opens rows whose StatusFlag is INITIAL, and it collapses every other row.
        /// Collapsing closes all rows.
        /// </summary>
        private void ExpandCollapseAllRow(GridControl grid, bool expand)
        {
            try
            {
                int num = grid.VisibleRowCount;
                if (num <= 0)
                {
                    return;
                }
                if (expand)
                {
                    for (int i = 0; i < num; i++)
                    {
                        string str = Convert.ToString(grid.GetCellValue(i, "StatusFlag"));
                        // A null Expanded cell is read as "False", so Convert.ToBoolean sees a
                        // valid string.
                        string s = grid.GetCellValue(i, "Expanded") == null ? "False" : Convert.ToString(grid.GetCellValue(i, "Expanded"));
                        try
                        {
                            try
                            {
                                // nk is set before any SetCellValue or ExpandMasterRow call so
                                // that gridOrderReport_MasterRowExpanded ignores the events these
                                // calls raise. It is cleared in the finally block for each row,
                                // even if the row throws.
                                nk = true;
                                if (!Convert.ToBoolean(s))
                                {
                                    if (str == "INITIAL")
                                    {
                                        grid.SetCellValue(i, "Expanded", true);
                                    }
                                }
                                if (str == "INITIAL")
                                {
                                    if (!grid.IsMasterRowExpanded(i, null))
                                    {
                                        grid.ExpandMasterRow(i, null);
                                    }
                                }
                                else
                                {
                                    // A row that is not INITIAL but is marked expanded has its
                                    // flag cleared. nj is raised first so the collapsed handler
                                    // ignores the collapse that follows.
                                    if (Convert.ToBoolean(s))
                                    {
                                        nj = true;
                                        grid.SetCellValue(i, "Expanded", false);
                                    }
                                    if (grid.IsMasterRowExpanded(i, null))
                                    {
                                        grid.CollapseMasterRow(i, null);
                                    }
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "ExpandCollapseAllRow(Expand)", (ex.Message + " || On: " + ex.StackTrace));
                            }
                        }
                        finally
                        {
                            // Both flags are reset after every row, so a failure on one row cannot
                            // leave the grid event handlers silenced.
                            nk = false;
                            nj = false;
                        }
                    }
                }
                else
                {
                    for (int j = 0; j < num; j++)
                    {
                        string s = grid.GetCellValue(j, "Expanded") == null ? "False" : Convert.ToString(grid.GetCellValue(j, "Expanded"));
                        try
                        {
                            try
                            {
                                // nj is set for each row before collapsing, so
                                // gridOrderReport_MasterRowCollapsed does not also write the
                                // table. An exception on one row is logged and the loop moves on
                                // to the next row.
                                nj = true;
                                if (Convert.ToBoolean(s))
                                {
                                    grid.SetCellValue(j, "Expanded", false);
                                }
                                if (grid.IsMasterRowExpanded(j, null))
                                {
                                    grid.CollapseMasterRow(j, null);
                                }
                            }
                            catch (Exception ex)
                            {
                                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, "ExpandCollapseAllRow(Collapse)", (ex.Message + " || On: " + ex.StackTrace));
                            }
                        }
                        finally
                        {
                            nj = false;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("CashReportWindow" + ", " + "ExpandCollapseAllRow( )"), (ex.Message + " || On: " + ex.StackTrace));
            }
        }
    }
}
