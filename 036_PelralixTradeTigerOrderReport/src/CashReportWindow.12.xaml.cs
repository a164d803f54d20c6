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
        /// Applies the same expand or collapse to the sd, sx and tq grids in turn. If one grid
        /// throws, the grids after it are not processed, because a single try covers all three
        /// calls.
        /// </summary>
        private void ExpandCollapseAllRow(bool expand)
        {
            try
            {
                ExpandCollapseAllRow(grdPending, expand);
                ExpandCollapseAllRow(grdExecuted, expand);
                ExpandCollapseAllRow(grdOthers, expand);
            }
            catch (Exception ex)
            {
                GeneralEventLog.GeneralEvent.SaveGeneralEvent(GeneralEvents.Reference, ("CashReportWindow" + ", " + "ExpandCollapseAllRow()"), (ex.Message + " || On: " + ex.StackTrace));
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

        private void tabBracket_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {

        }

    }
}
