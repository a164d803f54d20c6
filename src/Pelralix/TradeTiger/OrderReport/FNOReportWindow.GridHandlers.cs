/*
 * Handles mouse, keyboard, filter and column events for the order and other-report grids, and the
 * helpers those handlers need. CurrentReportsName picks which grid a call works on: GCFNOOrderGS
 * (with view lf) for NFOrders, and GCFNOGS (with view gvOtherReports) for the other reports. A
 * right-click sets the row menu state from the focused row and from the shared NF order table. A
 * double-click on a data row reads that row's ids and opens the detail report. The flags ig, ir,
 * il and isReportCustomized pass state between handlers, and most methods report exceptions
 * through the diagnostic message event instead of throwing.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text;
using System.Timers;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Commodity;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class FNOReportWindow : UserControl, IComponentConnector
    {
        #region UI Events

        /// <summary>
        /// Sets the enabled and visible state of the row menu entries each time the grid is
        /// right-clicked. Some entries follow the focused row of the clicked grid, and others
        /// follow every row of the NF order table.
        /// </summary>
        private void gridOrderReport_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var x = sender as GridControl;
                // The host must be an NFOrderVM; with any other host object the method returns and
                // leaves the menu as it was.
                var vm = xHostObject as NFOrderVM;

                if (vm == null)
                {
                    return;
                }

                // The model type name is kept so the last block can turn lq, ls and lr off for
                // three view models.
                string reportsViewModel = ViewModelUtils.GetModelType(vm);



                if (x != null)
                {
                    // If there is no focused row or its ST cell is null, ApproveOrReject is turned
                    // off.
                    if (x.GetFocusedRowCellValue("ST") != null)
                    {
                        if (x.GetFocusedRowCellValue("ST").ToString().ToLower().Equals("awaiting approval"))
                        {
                            // Passes when the status matches, ignoring case, partial, "pending",
                            // NewOrder, "trade confirmation pending", or Submitted with
                            // LastTradeQty above zero. For example, Submitted with LastTradeQty 0
                            // leaves ApproveOrReject off, and Submitted with 5 turns it on. A
                            // non-numeric LastTradeQty makes Convert.ToInt64 throw, and the catch
                            // then skips every later step.
                            if ((x.GetFocusedRowCellValue("OrderStatus").ToString().ToLower().Equals(Constants.OrderStatus.partial.ToString().ToLower())) || (x.GetFocusedRowCellValue("OrderStatus").ToString().ToLower().Equals("pending"))
                               || ((x.GetFocusedRowCellValue("OrderStatus").ToString().ToLower().Equals(Constants.OrderStatus.Submitted.ToString().ToLower())) && Convert.ToInt64(x.GetFocusedRowCellValue("LastTradeQty").ToString()) > 0) ||
                               ((x.GetFocusedRowCellValue("OrderStatus").ToString().ToLower().Equals(Constants.OrderStatus.NewOrder.ToString().ToLower())) || (x.GetFocusedRowCellValue("OrderStatus").ToString().ToLower().Equals("trade confirmation pending"))))
                            {
                                EnableOrDisableMenuItem(ReportOptions.ApproveOrReject, true);
                            }
                            else
                            {
                                EnableOrDisableMenuItem(ReportOptions.ApproveOrReject, false);
                            }
                        }
                        else
                        {
                            EnableOrDisableMenuItem(ReportOptions.ApproveOrReject, false);
                        }
                    }
                    else
                    {
                        EnableOrDisableMenuItem(ReportOptions.ApproveOrReject, false);
                    }

                    // NewSL follows the ST cell alone, with no check of the order status, so any
                    // row awaiting approval shows it.
                    if (x.GetFocusedRowCellValue("ST") != null)
                    {
                        if (x.GetFocusedRowCellValue("ST").ToString().ToLower().Equals("awaiting approval"))
                        {
                            EnableOrDisableMenuItem(ReportOptions.NewSL, true);
                        }
                        else
                        {
                            EnableOrDisableMenuItem(ReportOptions.NewSL, false);
                        }
                    }
                    else
                    {
                        EnableOrDisableMenuItem(ReportOptions.NewSL, false);
                    }


                    // Scans the whole NF order table, not just the focused row, so IncreaseQty is
                    // shown while any order awaiting approval has ModifyType Increase.
                    if (isCheckDecreaseAndIncrease())
                    {
                        EnableOrDisableMenuItem(ReportOptions.IncreaseQty, true);
                    }
                    else
                    {
                        EnableOrDisableMenuItem(ReportOptions.IncreaseQty, false);
                    }

                    // Works the same way for DecreaseQty, with ModifyType Decrease.
                    if (isCheckIncreaseAndDecrease())
                    {
                        EnableOrDisableMenuItem(ReportOptions.DecreaseQty, true);
                    }
                    else
                    {
                        EnableOrDisableMenuItem(ReportOptions.DecreaseQty, false);
                    }

                    // Only External users with DynamicRep set get the highlighted image here; all
                    // other users get the plain image.
                    if (UserInfo.UserId == Constants.User.External)
                    {
                        if (Global.UserSettings.GetInstance().DynamicRep)
                        {
                            GridUtils.ChangeDynamicTabImage(lh, "Images/RIBBON_BUTTON/V_DynamicEN.png");
                        }
                        else
                        {
                            GridUtils.ChangeDynamicTabImage(lh, "Images/RIBBON_BUTTON/V_Dynamic.png");
                        }
                    }
                    else
                    {
                        GridUtils.ChangeDynamicTabImage(lh, "Images/RIBBON_BUTTON/V_Dynamic.png");
                    }
                    // This block runs after the user-type check and sets the image on lh on every
                    // path, so the image that stays follows IsDynCashRptEnablePB.
                    if (Global.UserSettings.GetInstance().IsDynCashRptEnablePB == true)
                    {
                        if (Convert.ToBoolean(Global.UserSettings.GetInstance().IsDynCashRptEnablePB) == true)
                        {
                            GridUtils.ChangeDynamicTabImage(lh, "Images/RIBBON_BUTTON/V_DynamicEN.png");
                        }
                        else
                        {
                            GridUtils.ChangeDynamicTabImage(lh, "Images/RIBBON_BUTTON/V_Dynamic.png");
                        }
                    }
                    else
                    {
                        GridUtils.ChangeDynamicTabImage(lh, "Images/RIBBON_BUTTON/V_Dynamic.png");
                    }

                    // This step runs after EnableOrDisableMenuItem, which sets IsVisible on lq, lr
                    // and ls, while this one sets IsEnabled. For these three view models the
                    // entries can therefore be visible but disabled.
                    if (reportsViewModel == "OrderViewModel" || reportsViewModel == "NetPositionViewModel" || reportsViewModel == "ETradeOrderLogViewModel")
                    {
                        lq.IsEnabled = false;
                        ls.IsEnabled = false;
                        lr.IsEnabled = false;
                    }
                    else
                    {
                        lq.IsEnabled = true;
                        ls.IsEnabled = true;
                        lr.IsEnabled = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // The message joins the stack trace, the error keyword and the message text. An
                // exception at any step leaves the entries set before it unchanged.
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_gridOrderReport_MouseRightButtonDown, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// On Escape, raises the clear-filter event for the current report name with false as the
        /// last argument. e.Handled is not set, so the key still reaches the grid.
        /// </summary>
        private void gridOtherReports_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Escape)
                {
                    string reportName = ReportUtils.GetReportName(CurrentReportsName);
                    GeneralEvents.Reference.RaiseClearReportFilterEvents(this, reportName, false);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_gridOtherReports_PreviewKeyDown, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Sets the dynamic-report image on je from the flag passed in.
        /// </summary>
        public void UpdateOnDynamicRptChanged(bool isDynamicRptOn)
        {
            try
            {
                if (isDynamicRptOn)
                {
                    GridUtils.ChangeDynamicTabImage(je, "Images/RIBBON_BUTTON/V_DynamicEN.png");
                }
                else
                {
                    GridUtils.ChangeDynamicTabImage(je, "Images/RIBBON_BUTTON/V_Dynamic.png");
                }
                // For CoBroker users this block sets the image again on every path, so
                // IsDynCashRptEnablePB decides the final image whatever isDynamicRptOn was.
                if (UserInfo.UserId == Constants.User.CoBroker)
                {
                    if (Global.UserSettings.GetInstance().IsDynCashRptEnablePB == true)
                    {
                        if (Convert.ToBoolean(Global.UserSettings.GetInstance().IsDynCashRptEnablePB) == true)
                        {
                            GridUtils.ChangeDynamicTabImage(je, "Images/RIBBON_BUTTON/V_DynamicEN.png");
                        }
                        else
                        {
                            GridUtils.ChangeDynamicTabImage(je, "Images/RIBBON_BUTTON/V_Dynamic.png");
                        }
                    }
                    else
                    {
                        GridUtils.ChangeDynamicTabImage(je, "Images/RIBBON_BUTTON/V_Dynamic.png");
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_UpdateOnDynamicRptChanged, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// To Display Custom filtered Report using shortkey (OtherTrades, TodayTrades, TodayTrades, TerminalSquareoff, OrderStagging)
        /// </summary>
        /// <param name="orderStatus"></param>
        public void FilterReportByShortCuts(string orderStatus)
        {
            try
            {
                // Only an NFOrderVM host is filtered; any other host is left alone.
                var vm = xHostObject as NFOrderVM;

                if (vm == null)
                {
                    return;
                }

                // The shortcut's status string is stored on the view model, and
                // grdBracket_FilterChanged then applies it right away.
                vm.ClientFilterInstantly = orderStatus;
                grdBracket_FilterChanged();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_FilterReportByShortCuts, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Reacts when the grid builds its columns, but only once it has an ItemsSource.
        /// </summary>
        private void gridOtherReports_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                var x = sender as GridControl;

                if (x == null || x.ItemsSource == null)
                {
                    return;
                }

                // ir is true only while UpdateUIBasesOnReportCustmization runs. The finally clears
                // it on every exit, including an exception or the early return above.
                ir = true;

                UpdateUIBasesOnReportCustmization();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_gridOtherReports_ColumnsPopulated, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
            finally
            {
                ir = false;
            }
        }

        private void gvOrders_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // TableView_MouseDoubleClick sets ig in its finally. When this handler finds it
                // set, it clears it and returns without opening the detail view, so one set of ig
                // skips one call here.
                if (ig)
                {
                    ig = false;
                    return;
                }

                TableView x = sender as TableView;

                if (x != null)
                {
                    TableViewHitInfo tableHitInfo = x.CalcHitInfo(e.OriginalSource as DependencyObject);
                    // Only a hit on a data row, with a non-negative handle, opens details; group
                    // rows and headers have negative handles and are ignored.
                    if (tableHitInfo.InRowCell || tableHitInfo.InRow)
                    {
                        if (tableHitInfo.RowHandle >= 0)
                        {
                            GridControl grid = x.Grid as GridControl;

                            GetRowDetails(grid);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_gvOrders_MouseDoubleClick, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Mouse Double Click Event of all grid on MW window
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableView_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            
            // Opens the detail view for a double-clicked data row of whichever grid owns the
            // clicked view.
            try
            {
                var x = sender as TableView;

                if (x == null)
                {
                    return;
                }
                GridControl parent = x.Grid as GridControl;
                if (parent == null)
                { return; }
                TableViewHitInfo tableHitInfo = x.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (tableHitInfo.InRowCell || tableHitInfo.InRow)
                {
                    if (tableHitInfo.RowHandle >= 0)
                    {
                        GetRowDetails(parent);
                    }
                }

                return;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_TableView_MouseDoubleClick, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
            finally
            {
                // Runs on every exit, including the early returns and exceptions, so the next
                // gvOrders_MouseDoubleClick call always finds ig set.
                ig = true;
            }

        }
        private void gvOtherReports_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Hit-tests gvOtherReports whatever the sender was, and always reads the details
                // from GCFNOGS.
                TableViewHitInfo tableHitInfo = gvOtherReports.CalcHitInfo(e.OriginalSource as DependencyObject);
                // A negative handle, such as a group row, returns at once, so the later
                // non-negative check always holds.
                if (tableHitInfo.RowHandle < 0)
                {
                    return;
                }

                if (tableHitInfo.InRowCell || tableHitInfo.InRow)
                {
                    if (tableHitInfo.RowHandle >= 0)
                    {
                        GetRowDetails(GCFNOGS);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_gvOtherReports_MouseDoubleClick, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// To Populate the Detail View orders for a clicked SL Parent or SL+MIS Order
        /// </summary>
        /// <param name="e"></param>
        private void GetRowDetails(GridControl e)
        {
            try
            {
                // Uses the focused row, not the clicked point, so the caller must have focused the
                // row being opened.
                TableView view = e.View as TableView;

                if (view == null || view.FocusedRowHandle < 0)
                {
                    return;

                }
                string strOrderId = string.Empty;
                string strops = string.Empty;

                // ToString on a null OrderID3 cell throws, and the catch then logs the error and
                // opens nothing.
                strOrderId = e.GetCellValue(view.FocusedRowHandle, "OrderID3").ToString().Trim();

                // The second id comes from OPS3 for NFOrders and TradeHistory, and from
                // OrigOrderId for CommodityOrders. Any other report passes an empty string.
                switch (CurrentReportsName)
                {
                    case ReportsName.NFOrders:
                    case ReportsName.TradeHistory:
                        strops = e.GetCellValue(view.FocusedRowHandle, "OPS3").ToString();
                        break;
                    case ReportsName.CommodityOrders:
                        strops = e.GetCellValue(view.FocusedRowHandle, "OrigOrderId").ToString();
                        break;
                }

                OpenDetailReportWindow(strOrderId, strops);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_GetRowDetails, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Checks whether any order awaiting approval allows a quantity increase
        /// </summary>
        /// <returns></returns>
        private bool isCheckDecreaseAndIncrease()
        {
            try
            {
                // Reads the shared NF order table through RequestUtilityNew, cast to PreRequest.
                // The match on "awaiting approval" is case-sensitive, unlike the right-click
                // handler, which lowers the case first.
                foreach (DataRow dr in ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNFOrders).dtNFOrderReport.Rows)
                {
                    if (dr["ST"].ToString().Equals("awaiting approval"))
                    {
                        if (dr["ModifyType"].ToString().Equals("Increase"))
                        {
                            // Returns at the first match, so one order is enough to show
                            // IncreaseQty.
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_isCheckDecreaseAndIncrease, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
                // After an error the method reports true, so the IncreaseQty entry is shown.
                return true;
            }
        }

        /// <summary>
        /// Checks whether any order awaiting approval allows a quantity decrease
        /// </summary>
        /// <returns></returns>
        private bool isCheckIncreaseAndDecrease()
        {
            try
            {
                // Same scan as isCheckDecreaseAndIncrease, but it matches ModifyType Decrease.
                foreach (DataRow dr in ((ReportServices.PreRequest)RequestUtilityNew.ObjRequestUtilityNew.oNFOrders).dtNFOrderReport.Rows)
                {
                    if (dr["ST"].ToString().Equals("awaiting approval"))
                    {
                        if (dr["ModifyType"].ToString().Equals("Decrease"))
                        {
                            return true;
                        }
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_isCheckIncreaseAndDecrease, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
                // After an error the method reports true, so the DecreaseQty entry is shown.
                return true;
            }
        }

        /// <summary>
        /// To enable or disable the report menu item of the given option
        /// </summary>
        /// <param name="reportOption"></param>
        /// <param name="isEnable"></param>
        private void EnableOrDisableMenuItem(ReportOptions reportOption, bool isEnable)
        {
            try
            {
                // NewSL, IncreaseQty and DecreaseQty set IsVisible on lq, lr and ls, while
                // ApproveOrReject sets IsEnabled on lt. Any other option changes nothing.
                switch (reportOption)
                {
                    case ReportOptions.NewSL:
                        lq.IsVisible = isEnable;
                        break;
                    case ReportOptions.ApproveOrReject:
                        lt.IsEnabled = isEnable;
                        break;
                    case ReportOptions.IncreaseQty:
                        lr.IsVisible = isEnable;
                        break;
                    case ReportOptions.DecreaseQty:
                        ls.IsVisible = isEnable;
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_EnableOrDisableMenuItem, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Function to Open ATC Report
        /// </summary>
        /// <param name="orderId"></param>
        public void OpenATCReport(string[] orderId)
        {
            try
            {
                // Clears the grid source before the filter is set.
                GCFNOOrderGS.ItemsSource = null;
                StringBuilder whrCondition = new StringBuilder();


                // Each non-empty id adds one clause made of whr_OrderID3, the id and whr_Or; null
                // and empty ids are skipped. For example, {"A", "", "B"} gives two clauses.
                for (int i = 0; i < orderId.Length; i++)
                {
                    if (!string.IsNullOrEmpty(orderId[i]))
                    {
                        whrCondition.Append(string.Concat(OrderReportResources.whr_OrderID3, orderId[i], OrderReportResources.whr_Or));
                    }
                }
                // TrimEnd takes the characters of spaceOr as a set, so it removes any of them from
                // the end of the text, not the exact suffix. An array with no usable ids gives an
                // empty filter.
                GCFNOOrderGS.FilterString = string.Format(whrCondition.ToString().TrimEnd(OrderReportResources.spaceOr.ToCharArray()));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_OpenATCReport, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// To clear  Reports Grids
        /// </summary>
        public void ClearReportsGrid()
        {
            try
            {
                // NFOrders clears GCFNOOrderGS, and every other report clears GCFNOGS.
                if (CurrentReportsName == ReportsName.NFOrders)
                {
                    // Dispatcher.Invoke runs the clear on the grid's UI thread and waits for it,
                    // so this can be called from a worker thread.
                    GCFNOOrderGS.Dispatcher.Invoke(new Action(() =>
                    {
                        GCFNOOrderGS.ItemsSource = null;
                    }));
                }
                else
                {
                    GCFNOGS.Dispatcher.Invoke(new Action(() =>
                    {
                        GCFNOGS.ItemsSource = null;
                    }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_ClearReportsGrid, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        private void gridOtherReports_FilterChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                // Hands the work to the parameterless overload, so the filter logic stays in one
                // place.
                gridOtherReports_FilterChanged();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_gridOtherReports_FilterChanged, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// To expand default group row 
        /// </summary>
        /// <param name="dr"></param>
        public void ExpandDefaultRowOnMCast(DataRow dr, string orderId)
        {
            try
            {
                // Groups by OrderID3 in ascending order, then expands the group whose row is at
                // list index 0, all on the grid's UI thread.
                GCFNOOrderGS.Dispatcher.Invoke(new Action(() =>
                             {
                                 GCFNOOrderGS.GroupBy("OrderID3", ListSortDirection.Ascending);
                                 GCFNOOrderGS.View.ExpandGroup(GCFNOOrderGS.GetRowHandleByListIndex(0));
                             }));
                // Runs after Invoke returns, so the grouping is already in place when the view
                // scrolls.
                ScrollHorizontal();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_ExpandDefaultRowOnMCast, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        private void grdBracket_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Marks the scroll change as handled so it does not bubble up to parent elements.
            e.Handled = true;
        }
        #endregion

        #region Timer related Events

        /// <summary>
        /// Function to start Request Timer
        /// </summary>
        public void StartReqTimer()
        {
            try
            {
                // Nothing starts while mReqTimer is null or the report is not NFOrders,
                // CommodityOrders or ETradeOrderLog.
                if (null != mReqTimer)
                {
                    if (CurrentReportsName == ReportsName.NFOrders || CurrentReportsName == ReportsName.CommodityOrders || CurrentReportsName == ReportsName.ETradeOrderLog)
                    {
                        // Resets TimeSpanDigi to zero just before the timer starts.
                        xHostObject.TimeSpanDigi = TimeSpan.Zero;
                        mReqTimer.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_StartReqTimer, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        #endregion

        #region Function

        /// <summary>
        /// To Get Table View
        /// </summary>
        /// <returns></returns>
        private TableView getGridView()
        {
            try
            {
                // For NFOrders the view is lf, and for every other report it is gvOtherReports.
                // Returns null when the chosen view has no DataControl.
                if (CurrentReportsName == ReportsName.NFOrders)
                {
                    if (lf.DataControl != null)
                    {
                        // Refreshes the focused row before the view is returned, so callers see
                        // its current values.
                        lf.Refresh(lf.FocusedRowHandle);
                        return lf;
                    }
                    return null;
                }
                if (gvOtherReports.DataControl != null)
                {
                    gvOtherReports.Refresh(gvOtherReports.FocusedRowHandle);
                    return gvOtherReports;
                }
                return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_getGridView, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// Function to Get ScrollViewer
        /// </summary>
        /// <param name="grid"></param>
        /// <returns></returns>
        private ScrollViewer GetScrollViewer(TableView grid)
        {
            try
            {
                ScrollViewer scrollViewer = null;

                // Reads the viewer as the parent of the grid's ScrollContentPresenter. If there is
                // no presenter, the result is null.
                ScrollContentPresenter scrollContentPresenter = grid.ScrollContentPresenter as ScrollContentPresenter;

                if (scrollContentPresenter != null)
                {
                    // This is a direct cast, so a parent that is not a ScrollViewer throws, and
                    // the method then returns null from the catch.
                    scrollViewer = (ScrollViewer)scrollContentPresenter.Parent;
                }
                return scrollViewer;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_GetScrollViewer, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
                return null;
            }
        }

        /// <summary>
        /// To scroll horizontally on view
        /// </summary>
        /// <param name="grid"></param>
        /// <param name="Offset"></param>
        private void ScrollHorizontal(TableView grid, double Offset)
        {
            try
            {
                ScrollViewer sv = GetScrollViewer(grid);
                // If no scroll viewer is found, nothing scrolls.
                if (sv != null)
                {
                    sv.ScrollToHorizontalOffset(Offset);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_ScrollHorizontal, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Mouse Down Event of all grid on MW window
        /// This function navigate to row as per observation done in logs file 
        /// this is to avoid unwanted cancel of SL, SL+MIS orders
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl tempGridControl = null;
                var x = sender as TableView;
                if (x == null)
                {
                    return;
                }

                var orderID = string.Empty;

                GridControl gridControl = x.Grid as GridControl;
                if (gridControl != null && gridControl.ItemsSource != null)
                {
                    if (gridControl.Columns["OrderID3"] != null)
                    {
                        // Reads OrderID3 from the focused row of the clicked grid. If that column
                        // is missing, orderID stays empty, and only rows with an empty OrderID3
                        // can then match.
                        orderID = gridControl.GetCellValue(x.FocusedRowHandle, "OrderID3").ToString();
                    }
                    // The search always runs over the NF order grid, whichever grid was clicked.
                    tempGridControl = GCFNOOrderGS;

                    // Focuses the first visible row that is awaiting approval, with an exact,
                    // case-sensitive match, and has the same OrderID3. The loop index is used as
                    // the row handle.
                    for (int index = 0; index < tempGridControl.VisibleRowCount; index++)
                    {
                        if (tempGridControl.GetCellValue(index, "ST").ToString() == "awaiting approval" && tempGridControl.GetCellValue(index, "OrderID3").ToString() == orderID)
                        {
                            TableView tableView = tempGridControl.View as TableView;
                            if (tableView == null)
                            {
                                break;
                            }
                            tableView.FocusedRowHandle = index;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_TableView_MouseDown, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Allow to perform as Query only if column header clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void gvOrders_ColumnHeaderClick(object sender, ColumnHeaderClickEventArgs e)
        {
            // Stores the current view in ii and sets il, both taken from the active report.
            // getGridView also refreshes the focused row.
            ii = getGridView();
            il = true;
        }

        /// <summary>
        /// Advanced Order Bracket Note button clicked, shows the bracket detail message
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hlNote_Click(object sender, RoutedEventArgs e)
        {
            // Shows a fixed "Bracket Detail" information box with a single OK button.
            CustomMessageBox.CustomMessageBox.MessageBoxResult mbr = CustomMessageBox.CustomMessageBox.Show("Bracket Detail", "Information", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
        }

        /// <summary>
        /// To Stop Request Timer
        /// </summary>
        public void StopReqTimer()
        {
            try
            {
                // Only NFOrders, CommodityOrders and ETradeOrderLog stop the timer; the same three
                // reports that start it.
                if (CurrentReportsName == ReportsName.NFOrders || CurrentReportsName == ReportsName.CommodityOrders || CurrentReportsName == ReportsName.ETradeOrderLog)
                {
                    if (null != mReqTimer)
                    {
                        mReqTimer.Stop();
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_StopReqTimer, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// to save the report column based on user action
        /// </summary>
        public void SaveColumnCustmization()
        {
            try
            {
                // isReportCustomized is cleared only after UpdateReportDictionary returns. If it
                // throws, the flag stays set and the next call tries again.
                if (isReportCustomized)
                {
                    UpdateReportDictionary();
                    isReportCustomized = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_SaveColumnCustmization, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        /// <summary>
        /// Saves the column layout of the grid for the given report, not the current one, using the
        /// same rule that clears the flag only after success.
        /// </summary>
        public void SaveColumnCustmization(ReportsName reportsName)
        {
            try
            {
                if (isReportCustomized)
                {
                    SaveGridColumnCustmization(reportsName);
                    isReportCustomized = false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_SaveColumnCustmization, ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord + ex.Message);
            }
        }

        private void SaveGridColumnCustmization(ReportsName reportsName)
        {
            try
            {
                GridControl selecetdGrid;
                // NFOrders saves GCFNOOrderGS, and every other report saves GCFNOGS.
                if (reportsName == ReportsName.NFOrders)
                {
                    selecetdGrid = GCFNOOrderGS;
                }
                else
                {
                    selecetdGrid = GCFNOGS;
                }

                UpdateGridColumnCustomized(selecetdGrid, reportsName);

                // Records the grid change as a user action only after the column layout has been
                // updated.
                UpdateUserActionPerformed(Constants.eUserAction.ReportGridChanged);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseDisplayDiagnosticMessageEvents(AppLogMessage.FNOReportWindow_SaveGridColumnCustmization + ex.StackTrace + AppLogMessage.ErrorMessage_KeyWord, ex.Message);
            }
        }
        #endregion
    }
}
