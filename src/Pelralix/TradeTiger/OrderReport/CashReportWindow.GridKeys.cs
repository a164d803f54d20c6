using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.ReportServices;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        private void ExpandCollapse_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                DataRowView dataRow = GetFocusedRow() as DataRowView;
                if (dataRow != null)
                {
                    var barItem = sender as BarItem;
                    if (barItem != null)
                    {
                        if (barItem.Tag != null)
                        {
                            var reportOption = (ReportOptions)Enum.Parse(typeof(ReportOptions), barItem.Tag.ToString());
                            var gridMenuInfo = GridPopupMenu.GetGridMenuInfo(barItem) as GridCellMenuInfo;
                            if (gridMenuInfo != null)
                            {
                                var tableView = gridMenuInfo.View as TableView;
                                if (tableView == null) return;

                                bool? expandState = FocusRowState(reportOption, dataRow.Row);
                                ChangeExpandStatus(reportOption, expandState, tableView);
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [ExpandCollapse_Click]", er.Message + " " + er.StackTrace);
            }
        }
        private void GridControl_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    // Escape closes the report by raising the option selected event with false for
                    // this report's name.
                    var reportName = ReportName.ToString();
                    GeneralEvents.Reference.OnOptionSelected(this, reportName, false);
                    return;
                }
                // Ctrl with up or down jumps straight to the next or previous of the three stacked
                // position grids, whatever row has the focus.
                if (Keyboard.Modifiers == ModifierKeys.Control)
                {
                    if (e.Key == Key.Down)
                    {
                        if (sender == grdPending)
                        {
                            // A jump happens only if the target grid has rows; the focused column
                            // is carried over by field name, so the target grid needs a column
                            // with the same field name.
                            if (grdExecuted.VisibleRowCount > 0)
                            {
                                grdExecuted.Focus();
                                grdExecuted.View.FocusedRowHandle = 0;
                                ((TableView)grdExecuted.View).FocusedColumn = grdExecuted.Columns[((TableView)grdPending.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                        else if (sender == grdExecuted)
                        {
                            if (grdOthers.VisibleRowCount > 0)
                            {
                                grdOthers.Focus();
                                grdOthers.View.FocusedRowHandle = 0;
                                ((TableView)grdOthers.View).FocusedColumn = grdOthers.Columns[((TableView)grdExecuted.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }

                        }
                    }
                    if (e.Key == Key.Up)
                    {
                        if (sender == grdOthers)
                        {
                            if (grdExecuted.VisibleRowCount > 0)
                            {
                                grdExecuted.Focus();
                                // Moving up lands on the last visible row of the grid above,
                                // matching where plain Up would continue.
                                grdExecuted.View.FocusedRowHandle = grdExecuted.VisibleRowCount - 1;
                                ((TableView)grdExecuted.View).FocusedColumn = grdExecuted.Columns[((TableView)grdOthers.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                        else if (sender == grdExecuted)
                        {
                            if (grdPending.VisibleRowCount > 0)
                            {
                                grdPending.Focus();
                                grdPending.View.FocusedRowHandle = grdPending.VisibleRowCount - 1;
                                ((TableView)grdPending.View).FocusedColumn = grdPending.Columns[((TableView)grdExecuted.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                    }
                }
                // Without Ctrl, Down leaves a grid only from its last visible row and Up only from
                // its first; other keys fall through to the grid.
                if (e.Key == Key.Down)
                {
                    if (sender == grdPending)
                    {
                        if (grdPending.VisibleRowCount - 1 == grdPending.View.FocusedRowHandle)
                        {
                            if (grdExecuted.VisibleRowCount > 0)
                            {
                                grdExecuted.Focus();
                                grdExecuted.View.FocusedRowHandle = 0;
                                ((TableView)grdExecuted.View).FocusedColumn = grdExecuted.Columns[((TableView)grdPending.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                    }
                    else if (sender == grdExecuted)
                    {
                        if (grdExecuted.VisibleRowCount - 1 == grdExecuted.View.FocusedRowHandle)
                        {
                            if (grdOthers.VisibleRowCount > 0)
                            {
                                grdOthers.Focus();
                                grdOthers.View.FocusedRowHandle = 0;
                                ((TableView)grdOthers.View).FocusedColumn = grdOthers.Columns[((TableView)grdExecuted.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                    }
                }
                else if (e.Key == Key.Up)
                {
                    if (sender == grdOthers)
                    {
                        if (grdOthers.View.FocusedRowHandle == 0)
                        {
                            if (grdExecuted.VisibleRowCount > 0)
                            {
                                grdExecuted.Focus();
                                grdExecuted.View.FocusedRowHandle = grdExecuted.VisibleRowCount - 1;
                                ((TableView)grdExecuted.View).FocusedColumn = grdExecuted.Columns[((TableView)grdOthers.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                    }
                    else if (sender == grdExecuted)
                    {
                        if (grdExecuted.View.FocusedRowHandle == 0)
                        {
                            if (grdPending.VisibleRowCount > 0)
                            {
                                grdPending.Focus();
                                grdPending.View.FocusedRowHandle = grdPending.VisibleRowCount - 1;
                                ((TableView)grdPending.View).FocusedColumn = grdPending.Columns[((TableView)grdExecuted.View).FocusedColumn.FieldName];
                                e.Handled = true;
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [GridControl_KeyDown]", er.Message + " " + er.StackTrace);
            }
        }
        private static bool? FocusRowState(ReportOptions reportOption, DataRow rec)
        {
            bool? expandState = null;
            try
            {
                switch (reportOption)
                {
                    case ReportOptions.TreeViewExpand:
                        {
                            // An empty expand value leaves the state null, and text other than
                            // true or false throws and is logged, also giving null.
                            if (rec["ExpandCollapse"] == null)
                                expandState = null;
                            else if (!string.IsNullOrEmpty(rec["ExpandCollapse"].ToString()))
                                expandState = Convert.ToBoolean(rec["ExpandCollapse"].ToString());

                            break;
                        }
                    case ReportOptions.TreeViewExpandAll:
                        {
                            expandState = true;
                            break;
                        }
                    case ReportOptions.TreeViewCollapseAll:
                        {
                            expandState = false;
                            break;
                        }
                    default:
                        // Any option other than the three tree view ones gives collapsed.
                        return false;
                }

            }
            catch (Exception er)
            {

                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [UpdatefocusRow]", er.Message + " " + er.StackTrace);
            }

            return expandState;
        }
    }
}
