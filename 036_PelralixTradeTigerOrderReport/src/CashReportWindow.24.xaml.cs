using System;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Constants = Pelralix.TradeTiger.Global.Constants;


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    ///     Interaction logic for CashReportWindow.xaml
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        public delegate void OnFundTrasferHandler();

        // Function for Editing Row
        public void RowChangeEditing(DataRow dtr, string mtfCategory, OrderGroup orderGroup)
        {
            // Runs synchronously on the UI thread because the grid is read and changed throughout;
            // the caller blocks until the whole pass finishes.
            Dispatcher.Invoke(new Action(() =>
            {
                // A group row's change (componentCode1 equal to Constants.RecordCount) collapses
                // every such group row and stops here, leaving the status handling below to detail
                // rows.
                if (Convert.ToString(dtr[@"componentCode1"]) == Constants.RecordCount)
                {
                    for (var i = 0; i < OrderReportGrid.VisibleRowCount; i++)
                    {
                        try
                        {
                            if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                            {
                                if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")) == Constants.RecordCount)
                                {
                                    // The selection flag is read before collapsing so it can be
                                    // written back once the row has closed.
                                    var text = Convert.ToString(OrderReportGrid.GetCellValue(i, @"isSelect"));
                                    // IsRowDeleting is held true only around the collapse, so the
                                    // grid's collapse handling can tell this programmatic collapse
                                    // apart.
                                    IsRowDeleting = true;
                                    if (OrderReportGrid.IsMasterRowExpanded(i))
                                        OrderReportGrid.CollapseMasterRow(i);
                                    IsRowDeleting = false;
                                    // Only an empty or "False" flag is forced to false; a row
                                    // already marked true keeps its mark after the collapse.
                                    if (string.IsNullOrEmpty(text) || text == "False")
                                        OrderReportGrid.SetCellValue(i, @"isSelect", false);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            // One failing row is logged and skipped so the remaining rows are
                            // still processed.
                            DisplayErrorLogs.LogErrors(GeneralEvents.Reference, @"CashReportWindow - RefreshMarginData - 8", ex.Message + @" | " + ex.StackTrace);
                        }
                        finally
                        {
                            // Resets the flag even when the collapse throws, so a failure cannot
                            // leave it stuck true.
                            IsRowDeleting = false;
                        }
                    }

                    // Reset Summary
                    CountSummary();
                    return;
                }

                // Read from the changed DataRow before the grid loop, which may change the grid's
                // isSelect cells.
                var isNewColumn = ConvertDataType.ToBoolean(dtr[@"isSelect"]);
                // Enum.Parse throws when strReqStatus is null or not a ReqStatus name; there is no
                // try here, so the whole update stops.
                var repStatus = (ReqStatus) Enum.Parse(typeof (ReqStatus), Convert.ToString(dtr[@"strReqStatus"]));
                // Stays -1 when no group row matches mtfCategory, and every status branch below
                // then leaves the grid untouched.
                var currRowIndex = -1;

                for (var i = 0; i < OrderReportGrid.VisibleRowCount; i++)
                {
                    try
                    {
                        // The matching group row is found by scripDecName1 or scripCode1; if
                        // several match, the last one wins.
                        if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                            if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")).Equals(Constants.RecordCount))
                                if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"scripDecName1")).Equals(mtfCategory))
                                {
                                    currRowIndex = i;
                                    // Skips the collapse below so the target row keeps its
                                    // expanded state until the status branches decide.
                                    continue;
                                }

                        if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                            if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")).Equals(Constants.RecordCount))
                                if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"scripCode1")).Equals(mtfCategory))
                                {
                                    currRowIndex = i;
                                    continue;
                                }

                        // Every other group row is collapsed, so at most the target row stays open
                        // after this loop.
                        if (OrderReportGrid.GetCellValue(i, @"componentCode1") != null)
                        {
                            if (Convert.ToString(OrderReportGrid.GetCellValue(i, @"componentCode1")) == Constants.RecordCount)
                            {
                                var text = Convert.ToString(OrderReportGrid.GetCellValue(i, @"isSelect"));
                                IsRowDeleting = true;
                                if (OrderReportGrid.IsMasterRowExpanded(i))
                                    OrderReportGrid.CollapseMasterRow(i);
                                IsRowDeleting = false;
                                if (string.IsNullOrEmpty(text) || text == "False")
                                    OrderReportGrid.SetCellValue(i, @"isSelect", false);
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        DisplayErrorLogs.LogErrors(GeneralEvents.Reference, @"CashReportWindow - RowChangeEditing", ex.Message + @" | " + ex.StackTrace);
                    }
                    finally
                    {
                        IsRowDeleting = false;
                    }
                }

                if (repStatus == ReqStatus.Releasing && currRowIndex > -1)
                {
                    if (Datalogic.GetInstance().GetUserConfig() == Constants.User.Test)
                        OrderReportView.FocusedRowHandle = currRowIndex;

                    // An already selected and expanded row only needs its totals refreshed.
                    if (isNewColumn)
                    {
                        if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        {
                            CountSummary();
                            return;
                        }
                    }

                    var boardLotRate = Convert.ToString(OrderReportGrid.GetCellValue(currRowIndex, @"boardLotRate"));
                    var insreferenceid = Convert.ToString(OrderReportGrid.GetCellValue(currRowIndex, @"insreferenceid"));
                    // The row is expanded only when it has a nonzero boardLotRate, a nonzero
                    // insreferenceid and is a group row; otherwise it falls through to the
                    // collapse below.
                    if (!(string.IsNullOrEmpty(boardLotRate) || boardLotRate == @"0.0000"))
                        if (!(string.IsNullOrEmpty(insreferenceid) || insreferenceid == @"0"))
                            if (Convert.ToString(OrderReportGrid.GetCellValue(currRowIndex, @"componentCode1")).Equals(Constants.RecordCount))
                            {
                                // IsCellEditing marks the expand as programmatic in the same way
                                // IsRowDeleting marks collapses.
                                IsCellEditing = true;
                                OrderReportGrid.ExpandMasterRow(currRowIndex);
                                IsCellEditing = false;
                                if (!isNewColumn)
                                {
                                    // Detached and deleted rows are skipped because they cannot be
                                    // edited.
                                    if (dtr.RowState == DataRowState.Added || dtr.RowState == DataRowState.Modified || dtr.RowState == DataRowState.Unchanged)
                                    {
                                        dtr.BeginEdit();
                                        dtr[@"isSelect"] = true;
                                        dtr.EndEdit();
                                    }
                                }
                                OrderReportGrid.RefreshData();
                                // Returns so the Released and Rejected blocks are not evaluated
                                // for this call.
                                return;
                            }

                    IsRowDeleting = true;
                    if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        OrderReportGrid.CollapseMasterRow(currRowIndex);
                    IsRowDeleting = false;
                    if (isNewColumn)
                    {
                        if (dtr.RowState == DataRowState.Added || dtr.RowState == DataRowState.Modified || dtr.RowState == DataRowState.Unchanged)
                        {
                            dtr.BeginEdit();
                            dtr[@"isSelect"] = false;
                            dtr.EndEdit();
                        }
                    }
                    OrderReportGrid.RefreshData();
                }

                // The margin update runs even when no matching row was found.
                if (repStatus == ReqStatus.Released)
                {
                    if (currRowIndex > -1)
                    {
                        if (isNewColumn)
                        {
                            if (!OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                            {
                                IsCellEditing = true;
                                OrderReportGrid.ExpandMasterRow(currRowIndex);
                                IsCellEditing = false;
                            }
                        }
                        else
                        {
                            IsRowDeleting = true;
                            if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                                OrderReportGrid.CollapseMasterRow(currRowIndex);
                            IsRowDeleting = false;
                        }
                    }

                    if (orderGroup == OrderGroup.Equity)
                    {
                        if (Datalogic.GetInstance().GetUserConfig() == Constants.User.Test)
                        {
                            UpdateMargin(OrderReportView, diffAvailMargin);
                            if (AvailableMarginView != null)
                                AvailableMarginView.FocusedRowHandle = Convert.ToInt32(AvailableMarginView.FocusedRowHandle);

                            // Cleared after being applied so the same margin difference is not
                            // added a second time.
                            diffAvailMargin = 0;
                        }
                    }
                }

                // For a selected Rejected row, an expanded row gets only a summary refresh and a
                // collapsed one is expanded; an unselected row is collapsed.
                if (repStatus == ReqStatus.Rejected && currRowIndex > -1)
                {
                    if (isNewColumn)
                    {
                        if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        {
                            CountSummary();
                            return;
                        }
                        IsCellEditing = true;
                        OrderReportGrid.ExpandMasterRow(currRowIndex);
                        IsCellEditing = false;
                        return;
                    }

                    IsRowDeleting = true;
                    if (OrderReportGrid.IsMasterRowExpanded(currRowIndex))
                        OrderReportGrid.CollapseMasterRow(currRowIndex);
                    IsRowDeleting = false;
                }
            }));
        }
    }
}
