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
    #region Cash Report Window
    /// <summary>
    /// Represents the cash report window
    /// </summary>
    public partial class CashReportWindow : UserControl
    {
        /// <summary>
        /// Applies the bracket layout of the given grid for the current report
        /// </summary>
        /// <param name="data">grid to apply the layout to</param>
        private void GridValueCellEventsBracket(GridControl data)
        {
            if (data != null)
            {
                OpenReportWindow(data, ReportName);
            }
        }

        /// <summary>
        /// Restores the saved layout of the given grid for the configured workspace
        /// </summary>
        /// <param name="treeview">grid whose layout is restored</param>
        private void GrdFilter_Load(GridControl treeview)
        {
            try
            {
                if (treeview == null) return;

                // The saved layout is applied only while the configured workspace is active;
                // otherwise the grid keeps its current layout.
                if (FoldersPath.Reference.AppConfigStatus)
                {
                    // The workspace key is set before the restore because the restore reads it to
                    // pick which saved layout to load.
                    WorkspaceKey = mp;
                    RestoreLayout(treeview, false);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [GridControl_DataContextChanged]", e.Message + " " + e.StackTrace);
            }
        }

        private void mnuItem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                MenuItem mnuItem = sender as MenuItem;
                if (mnuItem != null)
                {
                    string keyHeader = mnuItem.Header.ToString();

                    // The menu header text must exactly match a ReportOptions name, or Enum.Parse
                    // throws and the click is only logged.
                    var reportOption = (ReportOptions)Enum.Parse(typeof(ReportOptions), keyHeader);

                    var cm = mnuItem.Parent as ContextMenu;

                    if (cm == null) return;

                    var grd = cm.PlacementTarget as GridControl;

                    DataRowView dataRow = null;

                    if (grd == null) return;

                    IExecute executeObj = Factory.Factory.Create(reportOption);

                    switch (reportOption)
                    {
                        case ReportOptions.WindowModify:
                            {
                                // Each action returns early while a batch order is in progress.
                                if (CheckBatchOrder(true)) return;

                                dataRow = grd.GetFocusedRow() as DataRowView;

                                if (dataRow != null)
                                {
                                    var modifyCancelExObj = executeObj as RptModifyCancelOrder;

                                    if (modifyCancelExObj == null) return;

                                    modifyCancelExObj.orderType = OrderType.Modify;

                                    // Released and forwarded orders are modified through the
                                    // linked child order when one is found; other statuses modify
                                    // the focused row itself.
                                    if (dataRow.Row["Order_Status"].ToString() == OrderStatusConstants.Released ||
                                        dataRow.Row["Order_Status"].ToString() == OrderStatusConstants.Forwarded)
                                    {
                                        DataRow[] drc = null;
                                        string strTriggerPrice = dataRow.Row["TriggerPrice"].ToString();
                                        modifyCancelExObj.IsMsgBoxReturnYes(true);
                                        // When the row has no trigger price, the order report is
                                        // searched by exchange order id, using this row's KYC
                                        // order id, to get the trigger price.
                                        if (strTriggerPrice == "NA")
                                        {
                                            DataTable dtt = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport;
                                            string strcol = "ExchangeOrderId";
                                            object objej = dataRow.Row["KycOrderId"];
                                            string strEo = null;
                                            if (objej != null) strEo = objej.ToString();
                                            drc = dtt.Select(strcol + "='" + EscapeFilterValue(strEo) + "'");
                                            if (drc.Length > 0)
                                            {
                                                strTriggerPrice = drc[0]["TriggerPrice"].ToString();
                                            }
                                        }
                                        // The trigger price text is used as an exchange order id
                                        // to find the child order; with no match the focused row
                                        // is used and the order is not marked pending.
                                        drc = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtReportChildTemp.Select("ExchangeOrderId='" + EscapeFilterValue(strTriggerPrice) + "'");
                                        if (drc.Length == 0)
                                        {
                                            modifyCancelExObj.DataRowItemSource = dataRow.Row;
                                            modifyCancelExObj.PendingOrEmptySquare = false;
                                        }
                                        else
                                        {
                                            modifyCancelExObj.DataRowItemSource = drc[0];
                                            modifyCancelExObj.PendingOrEmptySquare = true;
                                        }
                                    }
                                    else
                                    {
                                        modifyCancelExObj.DataRowItemSource = dataRow.Row;
                                    }
                                    modifyCancelExObj.rptCommand = ReportOptions.WindowModify;
                                    modifyCancelExObj.OnModifyCancelOrder = OnOrderModifyCancelResult;

                                    // The vertical scroll offset of the order dialog's panel is
                                    // kept so it can be returned to after the modify.
                                    ms = GetOrderDialog();
                                    if (ms != null)
                                    {
                                        var modifyCancelExObjPaneltWindow = FindParent<ScrollViewer>(ms);
                                        mt = modifyCancelExObjPaneltWindow.VerticalOffset;
                                    }
                                }
                                break;
                            }
                        case ReportOptions.WindowCancel:
                            {
                                if (CheckBatchOrder(true)) return;

                                dataRow = grd.GetFocusedRow() as DataRowView;
                                if (dataRow != null)
                                {
                                    if (dataRow.Row["Order_Status"].ToString() == OrderStatusConstants.Released ||
                                        dataRow.Row["Order_Status"].ToString() == OrderStatusConstants.Forwarded)
                                    {
                                        // Released or forwarded orders are not sent for cancel;
                                        // the result handler is called directly with a rejected
                                        // status and no order object.
                                        OnOrderModifyCancelResult(Tuple.Create(true, OrderStatusConstants.Rejected, (IOrder)null));
                                        return;
                                    }
                                    var modifyCancelExObj = executeObj as RptModifyCancelOrder;

                                    if (modifyCancelExObj == null) return;

                                    modifyCancelExObj.orderType = OrderType.Cancel;
                                    modifyCancelExObj.DataRowItemSource = dataRow.Row;
                                    modifyCancelExObj.rptCommand = ReportOptions.WindowCancel;
                                    modifyCancelExObj.OnModifyCancelOrder = OnOrderModifyCancelResult;
                                }
                                break;
                            }
                        case ReportOptions.SaveConfigBracket:
                            {
                                if (CheckBatchOrder(true)) return;

                                // Only a SaveBracketReport object proceeds, otherwise the click
                                // does nothing.
                                if (!(executeObj is SaveBracketReport)) return;

                                GridValueCellEventsBracket(grd);
                                break;
                            }
                        case ReportOptions.TreeViewRebind:
                            {
                                if (CheckBatchOrder(true)) return;
                                GrdFilter_Load(grd);
                                break;
                            }
                        case ReportOptions.SqOffAtMarket:
                            {
                                if (CheckBatchOrder(true)) return;

                                dataRow = grd.GetFocusedRow() as DataRowView;
                                if (dataRow != null)
                                {
                                    var sqAtMarketExObj = executeObj as SqOffAtMarket;
                                    if (sqAtMarketExObj == null) return;

                                    sqAtMarketExObj.DataRowItemSource = dataRow.Row;
                                    sqAtMarketExObj.OnSqOffAtMarket = OnSqOffAtMarketResult;

                                    if (dataRow.Row["Order_Status"].ToString() == OrderStatusConstants.Released ||
                                    dataRow.Row["Order_Status"].ToString() == OrderStatusConstants.Forwarded)
                                    {
                                        // Only released or forwarded orders ask for confirmation
                                        // before squaring off; others go ahead without a prompt.
                                        sqAtMarketExObj.IsMsgBoxReturnYes = ConfirmSquareOff;
                                    }
                                    else
                                        sqAtMarketExObj.IsMsgBoxReturnYes = null;
                                }
                                break;
                            }
                        case ReportOptions.SqOffAtLimit:
                            {
                                // Square off at limit sets nothing here; the created object, if
                                // any, is still executed below.
                                break;
                            }
                    }

                    // Execute runs for every option that did not return early, including rebind
                    // and bracket layout, whenever the factory returned an object.
                    if (executeObj == null) return;

                    executeObj.Execute();
                }
            }
            catch (Exception er)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [mnuItem_Click]", er.Message + " " + er.StackTrace);
            }
        }

        private void grdBracket_ItemsSourceChanged(object sender, ItemsSourceChangedEventArgs e)
        {
            try
            {
                var grid = sender as GridControl;
                if (grid != null)
                {
                    // Groups are expanded on every new items source, before the workspace layout
                    // is applied.
                    grid.ExpandAllGroups();

                    if (grid.ItemsSource != null)
                    {
                        if (mp != null)
                        {
                            if (!string.IsNullOrEmpty(mp.ToString()))
                            {
                                ApplyWorkspaceLayout(grid);
                            }
                        }

                        // The header style comes from the position grid's resources and is applied
                        // to the status column of whichever grid raised the event.
                        var defaultHead = grdPending.FindResource("SGColumnDefaultHeader") as Style;

                        if (grid != null)
                        {
                            if (grid.Columns["Order_Status"] != null)
                            {
                                grid.Columns["Order_Status"].HeaderStyle = defaultHead;
                            }
                        }
                    }
                }
            }
            catch (Exception er)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [grdBracket_ItemsSourceChanged]", er.Message + " " + er.StackTrace);
            }
        }

        private void ActualWidthColumns(GridControl data)
        {
            try
            {
                // Handlers are added on every call and never removed here, so calling this again
                // for the same grid adds another set of handlers to each column.
                for (int x = 0; x < data.Columns.Count; x++)
                {
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.ActualWidthProperty, typeof(GridColumn)).AddValueChanged(data.Columns[x], new EventHandler(View_ActualWidthColumnsChanged));
                    DependencyPropertyDescriptor.FromProperty(ColumnBase.SortOrderProperty, typeof(GridColumn)).AddValueChanged(data.Columns[x], new EventHandler(View_SortOrderColumnsChanged));
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleProperty, typeof(GridColumn)).AddValueChanged(data.Columns[x], new EventHandler(View_VisibleColumnsChanged));
                    DependencyPropertyDescriptor.FromProperty(BaseColumn.VisibleIndexProperty, typeof(GridColumn)).AddValueChanged(data.Columns[x], new EventHandler(View_VisibleIndexColumnsChanged));
                }
            }
            catch (Exception er)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [ActualWidthColumns]", er.Message + " " + er.StackTrace);
            }
        }

        private void View_ActualWidthColumnsChanged(object sender, EventArgs e)
        {
            try
            {
                var _sender = sender as GridColumn;

                if (_sender == null)
                {
                    return;
                }

                GridControl data = (GridControl)_sender.Parent;

                if (data == null) return;

                if (ReportName == ReportsName.Position)
                {
                    if (data.Name == "grdPosition")
                    {
                        double actualWidth = _sender.ActualWidth;
                        // A NaN width is never copied; since NaN never equals itself, this
                        // comparison is always false and the check lets every width through.
                        if (!actualWidth.Equals(double.NaN))
                        {
                            bool? allColumns = chkOrderGroup.IsChecked;
                            // With all columns shown, each width change in the main position grid
                            // is copied to the same field in the two lower grids, so all three
                            // grids need matching field names.
                            if (allColumns == true)
                            {
                                grdExecuted.Columns[_sender.FieldName].Width = _sender.ActualWidth;
                                grdOthers.Columns[_sender.FieldName].Width = _sender.ActualWidth;
                            }
                        }
                    }
                    if (data.Name == "grdPositionAll")
                    {
                        // The all-positions grid is handled by its own expand step instead of
                        // enabling the window here.
                        PositionExpandedAll(data);
                    }
                    else
                    {
                        // The window is enabled again after a restore only when the mx flag is not
                        // set.
                        if (!mx) IsEnabled = true;
                    }
                }
                else
                {
                    if (!mx) IsEnabled = true;
                }
            }
            catch (Exception er)
            {
                GeneralEvents.Reference.OnDebugLog(DebugLogCap.Error, "[CashCompanyWindow] [View_ActualWidthColumnsChanged]", er.Message + " " + er.StackTrace);
            }


        }
    }
    #endregion
}
