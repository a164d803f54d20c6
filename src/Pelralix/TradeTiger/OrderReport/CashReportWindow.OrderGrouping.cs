using DevExpress.Xpf.Bars;
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Diagnostics;
using DevExpress.Data;
using System.Reflection;
using System.Windows.Interop;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Logger;
using static Pelralix.TradeTiger.Global.Constants;

namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindow
    {
        private void chkOrderGroup_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                // Grouping turns sorting off here, and ungrouping turns it back on. The two
                // handlers must stay opposite.
                Ui.Utils.SetSortProperty(gvPending, false);
                CommonMethods.ResetContextMenuOpacity(this);
                AmendColumn();
                Ui.Utils.SetGrouppedView(grdPending, null);
                Ui.Utils.SetGrouppedView(grdExecuted, null);
                Ui.Utils.SetGrouppedView(grdOthers, null);
                SetGridsOrderGroup(false);
                ResetRightClickMenuOnGridsShift();
                ResetGroupCount();
                UpdateContextOptionString(ReportOptions.OrderGroupToogleChecked);
                // The column show/hide is skipped when no order group has been built yet.
                if (ms != null)
                    CommonMethods.ShowHideColumns(ms, 0);
                ResetFilterOnGridShift();
            }
            catch (Exception ex)
            {
                // The log records the name of the method at the top of the exception's stack plus
                // its messages. The exception is swallowed, so the UI keeps running.
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(chkOrderGroup_Checked), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        private void chkOrderGroup_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                Ui.Utils.SetSortProperty(gvPending, true);
                CommonMethods.ResetContextMenuOpacity(this);
                // The order group is rebuilt before the amended columns are set, so
                // SetAmendedColumn sees the new grouping.
                ms = SetOrderGroup();
                SetAmendedColumn();
                Ui.Utils.SetGrouppedView(grdPending, null);
                Ui.Utils.SetGrouppedView(grdExecuted, null);
                Ui.Utils.SetGrouppedView(grdOthers, null);
                SetGridsOrderGroup(false);
                // Here the filter is reset before the group counts. The checked handler resets it
                // last, after the column show/hide.
                ResetFilterOnGridShift();
                ResetGroupCount();
                UpdateContextOptionString(ReportOptions.OrderGroupToogleChecked);
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(chkOrderGroup_Unchecked), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        /// <summary>
        /// Handles the MouseRightButtonDown event of the gridOrderReport control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void gridOrderReport_MouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                if (sender is GridControl gridControl)
                {
                    if (gridControl.View != null)
                    {
                        if ((gridControl.GetFocusedRowCellValue(Columns.PRODUCT_TYPE) != null && Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT_TYPE)).ToLower() == @"BO".ToLower()) || (gridControl.GetFocusedRowCellValue(Columns.ORDER_TYPE_ORIG) != null && Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_TYPE_ORIG)).ToLower() == Strings.LCase("BNP")))
                        {
                            // The ORDER_STATUS checks lower-case both sides, so status matching
                            // ignores case. The PRODUCT check that follows does not, so only
                            // "NRML" or Constants.HO in exactly that case passes. In the last
                            // clause the parentheses group Amended/Modified together, then require
                            // an HO or NRML product. For the after-market statuses, QTY_TRADE goes
                            // through Convert.ToInt64. A value it cannot parse throws into the
                            // catch below, so none of the context options after this point are
                            // updated for that right-click.
                            if (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_STATUS)).ToLower() == OrderStatus.OPEN.ToString().ToLower() ||
                                Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_STATUS)).ToLower() == @"CANCELLED".ToLower() ||
                                (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_STATUS)).ToLower() == OrderStatus.OPEN_AFTER_MARKET.ToString().ToLower() && (Convert.ToInt64(Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.QTY_TRADE))) > 0 && (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT)) == Constants.HO.ToString() || Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT)) == @"NRML"))) ||
                                (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_STATUS)).ToLower() == OrderStatus.CANCELLED_AFTER_MARKET.ToString().ToLower() && (Convert.ToInt64(Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.QTY_TRADE))) > 0 && (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT)) == Constants.HO.ToString() || Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT)) == @"NRML"))) ||
                                (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_STATUS)).ToLower() == OrderStatus.Amended.ToString().ToLower() || Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.ORDER_STATUS)).ToLower() == @"Modified".ToLower()) && (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT)) == Constants.HO.ToString() || Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT)) == @"NRML"))
                            {
                                UpdateContextOptionString(ReportOptions.ExitBO, true);
                            }
                            else
                            {
                                UpdateContextOptionString(ReportOptions.ExitBO, false);
                            }
                        }
                        else
                        {
                            UpdateContextOptionString(ReportOptions.ExitBO, false);
                        }
                        // A missing PRODUCT_TYPE disables trailing stop loss, the same as a non-BO
                        // product.
                        if (gridControl.GetFocusedRowCellValue(Columns.PRODUCT_TYPE) != null)
                        {
                            if (Utility.ConvertToString(gridControl.GetFocusedRowCellValue(Columns.PRODUCT_TYPE)).ToLower() == Strings.LCase("BO"))
                            {
                                UpdateContextOptionString(ReportOptions.TrailingStopLoss, true);
                            }
                            else
                            {
                                UpdateContextOptionString(ReportOptions.TrailingStopLoss, false);
                            }
                        }
                        else
                        {
                            UpdateContextOptionString(ReportOptions.TrailingStopLoss, false);
                        }

                        // Each option is set to an explicit true or false on every right-click, so
                        // nothing left over from the previous row carries forward.
                        if (CanEnableAddAdvToStoxBOOption())
                        {
                            UpdateContextOptionString(ReportOptions.AddAdvToStox, true);
                        }
                        else
                        {
                            UpdateContextOptionString(ReportOptions.AddAdvToStox, false);
                        }
                        if (CanEanbleModifyAdvToStoxBOOption())
                        {
                            UpdateContextOptionString(ReportOptions.ModifyAdvToStox, true);
                        }
                        else
                        {
                            UpdateContextOptionString(ReportOptions.ModifyAdvToStox, false);
                        }

                        // Only RBI users follow the dynamic report setting. Every other user
                        // always sees the switch label.
                        if (Constants.MyUser == User.RBI)
                        {
                            if (Global.UserSettings.GetInstance().DynamicRep)
                            {
                                sg.Content = Properties.Resources.Dynamic_Report;
                                ta.Content = Properties.Resources.Dynamic_Report;
                                tt.Content = Properties.Resources.Dynamic_Report;
                            }
                            else
                            {
                                sg.Content = Properties.Resources.Switch_Dynamic_Report;
                                ta.Content = Properties.Resources.Switch_Dynamic_Report;
                                tt.Content = Properties.Resources.Switch_Dynamic_Report;
                            }
                        }
                        else
                        {
                            sg.Content = Properties.Resources.Switch_Dynamic_Report;
                            ta.Content = Properties.Resources.Switch_Dynamic_Report;
                            tt.Content = Properties.Resources.Switch_Dynamic_Report;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(gridOrderReport_MouseRightButtonDown), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        private void gridOtherReports_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                if (!(sender is GridControl))
                {
                    return;
                }
                // Raised before the column pass so code reacting to column changes during it can
                // tell the change came from population.
                na = true;
                HideOrShowColumnsBasedOnShowHideColumnsArgument();
            }

            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(gridOtherReports_ColumnsPopulated), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
            finally
            {
                // Cleared in finally so it is down again even if hiding or showing the columns
                // throws. It is only true while HideOrShowColumnsBasedOnShowHideColumnsArgument
                // runs.
                na = false;
            }
        }
        /// <summary>
        /// Handles the <see cref="FrameworkElement.PreviewKeyDown" /> event of the gridOthers  control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="KeyEventArgs" /> instance containing the event data.</param>
        private void gridOtherReports_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Escape releases focus using the cache key of the report currently shown.
                if (e.Key == Key.Escape)
                {
                    String strReportCacheKey = CommonMethods.GetReportCacheKeyForReportTag(ReportType);
                    CommonMethods.Ucl_LostFocus(GeneralEvents.Reference, this, strReportCacheKey, false);
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(gridOtherReports_PreviewKeyDown), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        private void gridOthers_MouseUp(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Nothing is done for a click on an empty grid, so the focused-row reads below
                // never run without a row.
                if (gridOtherReports.VisibleRowCount == 0)
                {
                    return;
                }

                if (e.ChangedButton == MouseButton.Left)
                {
                    switch (ReportType)
                    {
                        case ReportsName.BOAmended:
                            ShowCancelWindow();
                            break;
                        case ReportsName.BOPending:
                            ShowCancelWindow();
                            break;
                        case ReportsName.Cancelled:
                            {
                                // A row without an ORDER_QTY_REMAINING value opens nothing.
                                if (gridOtherReports.GetFocusedRowCellValue(Columns.ORDER_QTY_REMAINING) == null)
                                {
                                    return;
                                }
                                string OrderQtyRemaining = string.Empty;
                                OrderQtyRemaining = Utility.ConvertToString(gridOtherReports.GetFocusedRowCellValue(Columns.ORDER_QTY_REMAINING));
                                String valSelectedFilterInOrderView = null;
                                // The filter value is passed only for this user type with advance
                                // orders enabled. Everyone else passes null to OnLimitMouseUp.
                                if (Constants.MyUser == User.Preferred_Broker && Global.UserSettings.GetInstance().IsAdvanceOrderEnabled)
                                {
                                    valSelectedFilterInOrderView = getRperortModificationFilterValue();
                                }
                                if (OrderQtyRemaining != null)
                                {
                                    switch (OrderQtyRemaining)
                                    {
                                        case "CANCELLED":
                                            CommonMethods.ResetContextMenuOpacity(this);
                                            OnLimitMouseUp.Invoke(ReportsName.MODIFIED, valSelectedFilterInOrderView);
                                            break;
                                        // CANCELLEDT and "Advance Order Scheduled" share one
                                        // target. The status strings must match exactly, since
                                        // switch compares case-sensitively.
                                        case "CANCELLEDT":
                                        case "Advance Order Scheduled":
                                            CommonMethods.ResetContextMenuOpacity(this);
                                            OnLimitMouseUp.Invoke(ReportsName.ITWTriggered, valSelectedFilterInOrderView);
                                            break;
                                        case "ADVANCED_OCO":
                                            CommonMethods.ResetContextMenuOpacity(this);
                                            // The opacity is reset even when no report opens
                                            // because the new FO report flag is off.
                                            if (Constants.IsNewFOReport)
                                            {
                                                OnLimitMouseUp.Invoke(ReportsName.Advanced_OC, valSelectedFilterInOrderView);
                                            }
                                            break;
                                        case "STATUS_A":
                                        case "STATUS_B":
                                        case "STATUS_C":
                                        case "OCO":
                                            CommonMethods.ResetContextMenuOpacity(this);
                                            OnLimitMouseUp.Invoke(ReportsName.BOPending, valSelectedFilterInOrderView);
                                            break;
                                        case "STATUS_D":
                                            // When the ITW report is available, STATUS_D opens the
                                            // SLTP report and breaks out early. That path skips
                                            // the context-menu opacity reset the other cases do.
                                            // Otherwise it falls through to the BOAmended report.
                                            if (Constants.IsITWReportAvailable())
                                            {
                                                OnLimitMouseUp.Invoke(ReportsName.SLTP, valSelectedFilterInOrderView);
                                                break;
                                            }
                                            CommonMethods.ResetContextMenuOpacity(this);
                                            OnLimitMouseUp.Invoke(ReportsName.BOAmended, valSelectedFilterInOrderView);
                                            break;
                                        case "CANCELLEDAFTERMARKET":
                                        case "SLTP_Triggered":
                                            CommonMethods.ResetContextMenuOpacity(this);
                                            // As with ADVANCED_OCO, nothing opens unless the new
                                            // FO report flag is set, but the opacity is still
                                            // reset.
                                            if (Constants.IsNewFOReport)
                                            {
                                                OnLimitMouseUp.Invoke(ReportsName.SLTP_Triggered, valSelectedFilterInOrderView);
                                            }
                                            break;
                                        case "ITWTRIGGERED":
                                            OnLimitMouseUp.Invoke(ReportsName.ITWTriggered, valSelectedFilterInOrderView);
                                            break;
                                    }
                                }
                            }
                            break;
                    }
                    // Left-click handling ends here so it never reaches the right-button branch.
                    return;
                }
                if (e.ChangedButton == MouseButton.Right)
                {
                    int rowHandle = gvOtherReports.GetRowHandleByMouseEventArgs(e);
                    if (rowHandle >= 0)
                    {
                        // In the BO amended and pending reports a right-click only moves focus and
                        // leaves the selection alone. Everywhere else the clicked row is also
                        // selected. Negative handles are not data rows, so they are ignored.
                        if (ReportType != ReportsName.BOAmended && ReportType != ReportsName.BOPending)
                        {
                            gvOtherReports.SelectRow(rowHandle);
                        }
                        gvOtherReports.FocusedRowHandle = rowHandle;
                    }
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(gridOthers_MouseUp), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        private void gvOrders_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // When TableView_MouseDoubleClick has just raised this flag, the double-click was
                // already handled there. The flag is cleared and the method returns, so the scrip
                // lookup does not run twice. The next double-click goes through normally.
                if (mq)
                {
                    mq = false;
                    return;
                }
                TableView _sender = sender as TableView;
                if (_sender != null)
                {
                    // The parent may not be a GridControl, in which case null is passed to
                    // SearchSelectedScrip.
                    GridControl parent = _sender.Parent as GridControl;
                    TableViewHitInfo tableViewHitInfo = _sender.CalcHitInfo(e.OriginalSource as DependencyObject);
                    // Negative row handles are not data rows, and a null column means the click
                    // missed a cell. Neither triggers a lookup.
                    if (tableViewHitInfo.RowHandle < 0 || tableViewHitInfo.Column == null)
                    {
                        return;
                    }
                    SearchSelectedScrip(parent);
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(gvOrders_MouseDoubleClick), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        private void gvOtherReports_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                TableViewHitInfo tableViewHitInfo = gvOtherReports.CalcHitInfo(e.OriginalSource as DependencyObject);
                if (tableViewHitInfo.RowHandle < 0)
                {
                    return;
                }

                if (tableViewHitInfo.InRow || tableViewHitInfo.InRowCell)
                {
                    // This grid is always searched, whichever grid raised the event.
                    SearchSelectedScrip(gridOtherReports);
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(gvOtherReports_MouseDoubleClick), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
        private void ResetGroupCount()
        {
            try
            {
                ResetGroupCount(gvPending, 0);
                // The second and third group counts are reset only while that box is checked.
                // Otherwise they keep their counts.
                if (chkOrderGroup.IsChecked.GetValueOrDefault())
                {
                    ResetGroupCount(gvExecuted, 0);
                    ResetGroupCount(gvOthers, 0);
                }
            }
            catch (Exception ex)
            {
                ClientLogger.LogInitialized(GeneralEvents.Reference, nameof(ResetGroupCount), Strings.Dot(new object[]
                {
                    new StackTrace(ex, true).GetFrame(0).GetMethod().Name,
                    Strings.Space(),
                    Exceptions.Messages(ex)
                }));
            }
        }
    }
}
