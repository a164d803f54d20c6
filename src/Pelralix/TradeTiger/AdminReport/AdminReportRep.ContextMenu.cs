/*
 * Runs the admin report grid's context menu and a few grid helpers. On a click, the item's Tag is
 * parsed into a ReportOptions value, and the grid under the menu supplies the selected row.
 * Bracket and cover orders (ActionType "BO" or "CO") are first resolved through the aa and
 * dtReportChildTemp tables before the row is passed on. Before the menu opens, the focused row
 * decides which items are shown and enabled; SetMenuItemHide and SetMenuItemVisible find items by
 * their Name. The remaining methods handle a double-click on a data row, pin key columns and
 * locate the grid's scroll viewer.
 */
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Data;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : System.Windows.Controls.UserControl
    {
        /// <summary>
        /// Dispatches a context menu command for the admin report grid. Any exception, including a
        /// Tag that is null or not a ReportOptions name, is logged by the catch below, and the
        /// click then has no further effect.
        /// </summary>
        private void mnuItem_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                System.Windows.Controls.MenuItem menuItem = sender as System.Windows.Controls.MenuItem;
                if (menuItem != null)
                {
                    // Enum.Parse accepts the member name, or its numeric value, held in the item's
                    // Tag. A null Tag or an unknown name throws here and ends up in the catch.
                    Pelralix.TradeTiger.Global.ReportOptions reportOption = (Pelralix.TradeTiger.Global.ReportOptions)Enum.Parse(typeof(Pelralix.TradeTiger.Global.ReportOptions), menuItem.Tag.ToString());
                    // Only items placed directly in a ContextMenu are handled. An item inside a
                    // submenu has a MenuItem as its parent, so the click is dropped here.
                    System.Windows.Controls.ContextMenu contextMenu = menuItem.Parent as System.Windows.Controls.ContextMenu;
                    if (contextMenu == null)
                    {
                        return;
                    }
                    // PlacementTarget is the element the menu opened over and may not be a
                    // GridControl. Each case that needs the grid therefore checks for null before
                    // using it.
                    DevExpress.Xpf.Grid.GridControl gridControl = contextMenu.PlacementTarget as DevExpress.Xpf.Grid.GridControl;
                    System.Data.DataRowView dataRowView = null;
                    // Every case except More returns. Only More and ReportOptions values without a
                    // case of their own reach the call after the switch.
                    switch (reportOption)
                    {
                        case Pelralix.TradeTiger.Global.ReportOptions.Add:
                            {
                                // Two checks gate the command: it stops when apu() is true or when
                                // aps() is false. They run in that order, so aps is not called
                                // once apu has stopped the command.
                                if (apu())
                                {
                                    return;
                                }
                                if (!aps())
                                {
                                    return;
                                }
                                if (gridControl == null)
                                {
                                    return;
                                }
                                // The command works on the grid's selected item, which for a
                                // DataTable-bound grid is a DataRowView. Nothing happens when no
                                // row is selected.
                                dataRowView = gridControl.SelectedItem as System.Data.DataRowView;
                                bool isChildOrder = false;
                                System.Data.DataRow orderRow = null;
                                if (dataRowView == null)
                                {
                                    return;
                                }
                                // A bracket or cover order may have a child row in
                                // dtReportChildTemp, which is then used instead of the clicked
                                // row. isChildOrder records which row was chosen and stays false
                                // for every other action type.
                                if (dataRowView.Row["ActionType"].ToString() == "BO" || dataRowView.Row["ActionType"].ToString() == "CO")
                                {
                                    System.Data.DataRow[] rows = null;
                                    string orderNumber = dataRowView.Row["OrderNumber"].ToString();
                                    // An OrderNumber of "NRM" is first mapped to its parent
                                    // through the aa row whose OrderNumber equals this row's
                                    // ExchangeOrderNumber. For example, ExchangeOrderNumber "X"
                                    // and an aa row {OrderNumber "X", ParentOrderNumber "P"} lead
                                    // to a search for "P" below. If aa has no match, the search
                                    // uses "NRM" itself.
                                    if (orderNumber == "NRM")
                                    {
                                        object exchangeOrderNumber = dataRowView.Row["ExchangeOrderNumber"];
                                        rows = aa.Select("OrderNumber='" + (exchangeOrderNumber == null ? null : exchangeOrderNumber.ToString()) + "'");
                                        if (rows.Length != 0)
                                        {
                                            orderNumber = rows[0]["ParentOrderNumber"].ToString();
                                        }
                                    }
                                    // When several rows share the order number, the first match is
                                    // taken.
                                    rows = AdminReportRep.dtReportChildTemp.Select("OrderNumber='" + orderNumber + "'");
                                    if (rows.Length == 0)
                                    {
                                        orderRow = dataRowView.Row;
                                        isChildOrder = false;
                                    }
                                    else
                                    {
                                        orderRow = rows[0];
                                        isChildOrder = true;
                                    }
                                }
                                else
                                {
                                    orderRow = dataRowView.Row;
                                }
                                // The chosen row is passed to D as a New order, with the third
                                // argument fixed at false.
                                this.D(orderRow, Pelralix.TradeTiger.Global.OrderType.New, false, isChildOrder);
                                return;
                            }
                        case Pelralix.TradeTiger.Global.ReportOptions.Modify:
                            {
                                if (apu())
                                {
                                    return;
                                }
                                if (!aps())
                                {
                                    return;
                                }
                                if (gridControl == null)
                                {
                                    return;
                                }
                                dataRowView = gridControl.SelectedItem as System.Data.DataRowView;
                                if (dataRowView == null)
                                {
                                    return;
                                }
                                // Bracket and cover rows are refused with an error message. All
                                // other rows are passed on as a Modify, with the last argument
                                // fixed at true.
                                if (dataRowView.Row["ActionType"].ToString() == "BO" || dataRowView.Row["ActionType"].ToString() == "CO")
                                {
                                    Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("Modification is not allowed for this order.", "Admin  Report", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                    return;
                                }
                                this.D(dataRowView.Row, Pelralix.TradeTiger.Global.OrderType.Modify, false, true);
                                return;
                            }
                        case Pelralix.TradeTiger.Global.ReportOptions.ColumBuildUp:
                            {
                                if (apu())
                                {
                                    return;
                                }
                                if (gridControl == null)
                                {
                                    return;
                                }
                                // This needs only the grid, not a selected row.
                                Pelralix.TradeTiger.OrderReport.ColumnBuildUp.Show(gridControl, Pelralix.TradeTiger.Global.ReportsName.AdminReport);
                                return;
                            }
                        case Pelralix.TradeTiger.Global.ReportOptions.Export:
                            {
                                if (apu())
                                {
                                    return;
                                }
                                if (gridControl == null)
                                {
                                    return;
                                }
                                // The export is skipped without any message when the folder part
                                // of the configured export path does not exist.
                                if (!System.IO.Directory.Exists(System.IO.Path.GetDirectoryName(Pelralix.TradeTiger.Tools.FoldersPath.Reference.ExportPath)))
                                {
                                    return;
                                }
                                Pelralix.TradeTiger.ReportServices.ExportHelper.SetExportFileName(bt);
                                Pelralix.TradeTiger.ReportServices.ExportHelper.ExportGrid(dy);
                                return;
                            }
                        case Pelralix.TradeTiger.Global.ReportOptions.Square_Off:
                            {
                                // Square off needs three checks to pass, in order: apu() false,
                                // then aps() true, then apr() true.
                                if (apu())
                                {
                                    return;
                                }
                                if (!aps())
                                {
                                    return;
                                }
                                if (!apr())
                                {
                                    return;
                                }
                                if (gridControl == null)
                                {
                                    return;
                                }
                                dataRowView = gridControl.SelectedItem as System.Data.DataRowView;
                                if (dataRowView == null)
                                {
                                    return;
                                }
                                // orderRow starts as the selected row. It is replaced only for
                                // open bracket or cover orders, possibly with null, and a null at
                                // the end refuses the square off.
                                System.Data.DataRow orderRow = dataRowView.Row;
                                string orderNumber = orderRow["OrderNumber"].ToString();
                                if (orderRow["ActionType"].ToString().Trim() == "BO" || orderRow["ActionType"].ToString().Trim() == "CO")
                                {
                                    // Because && binds tighter than ||, a RequestedReportType of
                                    // "4" qualifies on its own. "ModifyKeep_Original" qualifies
                                    // only when PendingQuantity parses to an integer above zero.
                                    // PendingQuantity is parsed only in that second case; a
                                    // non-integer value there throws and is logged by the outer
                                    // catch.
                                    if (orderRow["RequestedReportType"].ToString().Trim() == "4" || orderRow["RequestedReportType"].ToString().Trim() == "ModifyKeep_Original" && System.Convert.ToInt32(orderRow["PendingQuantity"].ToString()) > 0)
                                    {
                                        if (orderRow["StatusType"].ToString().Trim() == "Open")
                                        {
                                            string parentOrderNumber = orderRow["OrderNumber"].ToString();
                                            // Children are found by ParentOrderNumber, and only
                                            // the first child's ExecutedQuantity is checked. A
                                            // nonzero value such as "25" refuses the square off. A
                                            // zero value, or no child at all, falls back to
                                            // aph(orderNumber), and a null result from aph also
                                            // refuses it.
                                            System.Data.DataRow[] rows = AdminReportRep.dtReportChildTemp.Select("ParentOrderNumber='" + parentOrderNumber + "'");
                                            if (rows.Length != 0)
                                            {
                                                if (System.Convert.ToDecimal(rows[0]["ExecutedQuantity"].ToString()) != decimal.Zero)
                                                {
                                                    orderRow = null;
                                                }
                                                else
                                                {
                                                    orderRow = aph(orderNumber);
                                                }
                                            }
                                            else
                                            {
                                                orderRow = aph(orderNumber);
                                            }
                                        }
                                    }
                                }
                                if (orderRow == null)
                                {
                                    // A refusal is reported through C as a SquareOff invocation,
                                    // using a tuple of flag true, the message and no order.
                                    System.Tuple<bool, string, Pelralix.TradeTiger.OrderServices.IOrder> result = System.Tuple.Create<bool, string, Pelralix.TradeTiger.OrderServices.IOrder>(true, "Square off is not allowed for this order.", null);
                                    this.C(result, Pelralix.TradeTiger.Global.OrderInvoke.SquareOff);
                                    return;
                                }
                                IsMsgBoxReturnYes = I;
                                this.C(dataRowView.Row, Pelralix.TradeTiger.Global.OrderType.New);
                                return;
                            }
                        case Pelralix.TradeTiger.Global.ReportOptions.ModifyKeep_Original:
                            {
                                if (apu())
                                {
                                    return;
                                }
                                if (gridControl == null)
                                {
                                    return;
                                }
                                // This works from the grid alone. No selection is read, and aps is
                                // not consulted.
                                this.C(gridControl);
                                return;
                            }
                        // More has no handling of its own; the break leads to the call after the
                        // switch.
                        case Pelralix.TradeTiger.Global.ReportOptions.More:
                            break;
                    }
                    this.C(reportOption);
                }
            }
            catch (Exception exception)
            {
                // Only the stack trace and message are logged, and the menu is left as it was.
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "Exception in mnuItem_Click", exception.StackTrace + "  ******   " + exception.Message);
            }
        }
        
        /// <summary>
        /// Returns true when the trimmed request type is none of the six listed types. When it is
        /// one of them, an error box is shown and false is returned. A null argument throws on
        /// Trim, is logged, and also yields false, so callers see any failure as "cannot apply".
        /// </summary>
        private bool ApplyFilterCheck(string DealerRequestType)
        {
            try
            {
                if (!(DealerRequestType.Trim() == "SquareUp") && !(DealerRequestType.Trim() == "ModifyKeep_Original") && !(DealerRequestType.Trim() == "Refund_Modify") && !(DealerRequestType.Trim() == "Order_Modify") && !(DealerRequestType.Trim() == "Refund_Cancel") && !(DealerRequestType.Trim() == "Order_Cancel"))
                {
                    return true;
                }
                // The message box result is not used, since the box offers only OK.
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult messageBoxResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show(DealerRequestType + "Current filter can not be applied.", "Admin  Report", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                return false;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "Function :  ApplyFilterCheck () :", ex.StackTrace + "  ******   " + ex.Message);
                return false;
            }
        }
        
        private void TableView_MouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.TableView tableView = sender as DevExpress.Xpf.Grid.TableView;
                if (tableView == null)
                {
                    return;
                }
                // CalcHitInfo maps the element under the mouse to a row handle. Negative handles,
                // which DevExpress uses for group rows and for hits outside data rows, are
                // ignored, so F runs only for data rows.
                int rowHandle = tableView.CalcHitInfo(e.OriginalSource as System.Windows.DependencyObject).RowHandle;
                if (rowHandle < 0)
                {
                    return;
                }
                this.F();
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "Exception in TableView_MouseDoubleClick", ex.StackTrace + "  ******   " + ex.Message);
            }
            finally
            {
                // bu is set to true on every exit, including the early returns and a caught
                // exception.
                bu = true;
            }
        }
        
        /// <summary>
        /// Adjusts the context menu items to the focused row just before the menu opens. Nothing
        /// changes when the event source is not a TableView or no row is focused.
        /// </summary>
        private void gvBracket_ContextMenuOpening(object sender, System.Windows.Controls.ContextMenuEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.TableView tableView = e.OriginalSource as DevExpress.Xpf.Grid.TableView;
                if (tableView == null)
                {
                    return;
                }
                System.Data.DataRow dataRow = null;
                System.Data.DataRowView dataRowView = tableView.FocusedRow as System.Data.DataRowView;
                if (dataRowView != null)
                {
                    dataRow = dataRowView.Row;
                    DevExpress.Xpf.Grid.GridControl gridControl;
                    // For rows with StatusId "1" or "2" that are bracket or cover orders, only
                    // Square Off, Modify/Keep - Original and More are collapsed. Their IsEnabled
                    // and the invoke-report items keep whatever state an earlier opening left.
                    if (dataRow["StatusId"].ToString() == "1" || dataRow["StatusId"].ToString() == "2")
                    {
                        if (dataRow["ActionType"].ToString() == "BO" || dataRow["ActionType"].ToString() == "CO")
                        {
                            DevExpress.Xpf.Grid.GridControl parentGrid = tableView.Parent as DevExpress.Xpf.Grid.GridControl;
                            if (parentGrid == null)
                            {
                                return;
                            }
                            int num = 0;
                            // Only the top-level items of the parent grid's ContextMenu are
                            // walked. A grid without a context menu throws here, and the exception
                            // is logged.
                            while (num < parentGrid.ContextMenu.Items.Count)
                            {
                                System.Windows.Controls.MenuItem menuItem = parentGrid.ContextMenu.Items[num] as System.Windows.Controls.MenuItem;
                                if (menuItem != null)
                                {
                                    if (menuItem.Name == "Square Off" || menuItem.Name == "Modify/Keep - Original" || menuItem.Name == "More")
                                    {
                                        menuItem.Visibility = System.Windows.Visibility.Collapsed;
                                    }
                                }
                                num++;
                            }
                            return;
                        }
                    }
                    // All other rows start from a reset: the three order items and both
                    // invoke-report items are shown and enabled. Without this, hiding done for an
                    // earlier row would carry over, because item state persists between openings.
                    gridControl = tableView.Parent as DevExpress.Xpf.Grid.GridControl;
                    if (gridControl != null)
                    {
                        SetMenuItemHide(gridControl, true, false);
                        SetMenuItemHide(gridControl, true, true);
                        // A row of type "Child" loses both invoke-report items.
                        if (dataRow["RequestedReportType"].ToString().Trim() == "Child")
                        {
                            SetMenuItemHide(gridControl, false, true);
                        }
                        if (dataRow["ActionType"].ToString() == "BO" || dataRow["ActionType"].ToString() == "CO")
                        {
                            // If the row's own RequestedReportType settles the menu, the method
                            // returns true and nothing more is done. Otherwise, parent and child
                            // rows are resolved to their child order in dtReportChildTemp, and
                            // that row's type decides.
                            if (!this.SetMenuItemHide_DealerRequestType(dataRow, gridControl) && (dataRow["RequestedReportType"].ToString().Trim() == "Parent" || dataRow["RequestedReportType"].ToString().Trim() == "Child"))
                            {
                                string text = dataRow["OrderNumber"].ToString();
                                System.Data.DataRow[] array = null;
                                // "NRM" is mapped through aa by ExchangeOrderNumber, as in the Add
                                // command. If no parent order number is found, the three order
                                // items are hidden and the menu opens without them.
                                if (text == "NRM")
                                {
                                    array = aa.Select("OrderNumber='" + dataRow["ExchangeOrderNumber"].ToString() + "'");
                                    if (array.Length != 0)
                                    {
                                        text = array[0]["ParentOrderNumber"].ToString();
                                    }
                                    if (text == "NRM")
                                    {
                                        SetMenuItemHide(gridControl, false, false);
                                        return;
                                    }
                                }
                                array = AdminReportRep.dtReportChildTemp.Select("OrderNumber='" + text + "'");
                                if (array.Length != 0)
                                {
                                    // Only the first matching child row is checked, and the
                                    // method's return value is not needed here.
                                    this.SetMenuItemHide_DealerRequestType(array[0], gridControl);
                                }
                            }
                        }
                        else
                        {
                            // Orders other than bracket and cover keep Square Off and Modify/Keep
                            // - Original but lose More.
                            SetMenuItemVisible(gridControl, "More", false);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure leaves the menu in whatever partial state it had reached when the
                // exception occurred.
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", ex.StackTrace + "  ******   " + ex.Message);
            }
        }
        
        /// <summary>
        /// Hides Square Off, Modify/Keep - Original and More based on the row's trimmed
        /// RequestedReportType, and returns whether that type settled the menu. For "1", "4",
        /// "ModifyKeep_Original", "Refund_Modify" and "Refund_Cancel", the items are hidden and
        /// true is returned. "SquareUp" returns true but hides the items only under the quantity
        /// check below. Any other type returns false without changes, as does an exception.
        /// </summary>
        private bool SetMenuItemHide_DealerRequestType(System.Data.DataRow ordersdetailsRow, DevExpress.Xpf.Grid.GridControl context)
        {
            try
            {
                if (!(ordersdetailsRow["RequestedReportType"].ToString().Trim() == "1") && !(ordersdetailsRow["RequestedReportType"].ToString().Trim() == "4") && !(ordersdetailsRow["RequestedReportType"].ToString().Trim() == "ModifyKeep_Original") && !(ordersdetailsRow["RequestedReportType"].ToString().Trim() == "Refund_Modify") && !(ordersdetailsRow["RequestedReportType"].ToString().Trim() == "Refund_Cancel"))
                {
                    if (ordersdetailsRow["RequestedReportType"].ToString().Trim() == "SquareUp")
                    {
                        string text = ordersdetailsRow["OrderNumber"].ToString();
                        // This lookup uses dtReportChild, and only the first row with the same
                        // OrderNumber is considered.
                        System.Data.DataRow[] array = AdminReportRep.dtReportChild.Select("OrderNumber='" + text + "'");
                        if (array.Length != 0)
                        {
                            // The items are hidden only for a nonzero executed quantity. With no
                            // matching row, or a quantity of zero, they stay as they were. A
                            // non-numeric quantity throws, and the catch returns false.
                            if (System.Convert.ToDecimal(array[0]["ExecutedQuantity"].ToString()) != decimal.Zero)
                            {
                                SetMenuItemHide(context, false, false);
                            }
                        }
                        return true;
                    }
                    return false;
                }
                SetMenuItemHide(context, false, false);
                return true;
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", ex.StackTrace + "  ******   " + ex.Message);
                return false;
            }
        }
        
        /// <summary>
        /// Shows or collapses the first top-level menu item whose Name equals menuHeader; the
        /// header text itself is not compared. IsEnabled is left untouched, and an unmatched name
        /// changes nothing.
        /// </summary>
        private static void SetMenuItemVisible(DevExpress.Xpf.Grid.GridControl context, string menuHeader, bool isVisible)
        {
            try
            {
                int num = 0;
                while (num < context.ContextMenu.Items.Count)
                {
                    System.Windows.Controls.MenuItem menuItem = context.ContextMenu.Items[num] as System.Windows.Controls.MenuItem;
                    if (menuItem != null)
                    {
                        if (menuItem.Name == menuHeader)
                        {
                            menuItem.Visibility = (isVisible ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed);
                            break;
                        }
                    }
                    num++;
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", ex.StackTrace + "  ******   " + ex.Message);
            }
        }
        
        /// <summary>
        /// Sets both IsEnabled and Visibility from setValue, so hidden items are also disabled and
        /// shown items are also enabled. flag picks the group: true for Invoke Parent Report and
        /// Invoke Child Report, false for Square Off, Modify/Keep - Original and More. Items in the
        /// other group are not touched. Only top-level MenuItem entries are examined, and every
        /// match is updated, not just the first.
        /// </summary>
        private static void SetMenuItemHide(DevExpress.Xpf.Grid.GridControl context, bool setValue, bool flag = false)
        {
            try
            {
                int num = 0;
                while (num < context.ContextMenu.Items.Count)
                {
                    System.Windows.Controls.MenuItem menuItem = context.ContextMenu.Items[num] as System.Windows.Controls.MenuItem;
                    if (menuItem != null)
                    {
                        if (flag)
                        {
                            if (menuItem.Name == "Invoke Parent Report" || menuItem.Name == "Invoke Child Report")
                            {
                                menuItem.IsEnabled = setValue;
                                if (setValue)
                                {
                                    menuItem.Visibility = System.Windows.Visibility.Visible;
                                }
                                else
                                {
                                    menuItem.Visibility = System.Windows.Visibility.Collapsed;
                                }
                            }
                        }
                        else if (menuItem.Name == "Square Off" || (menuItem.Name == "Modify/Keep - Original" || menuItem.Name == "More"))
                        {
                            menuItem.IsEnabled = setValue;
                            if (setValue)
                            {
                                menuItem.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                menuItem.Visibility = System.Windows.Visibility.Collapsed;
                            }
                        }
                    }
                    num++;
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", ex.StackTrace + "  ******   " + ex.Message);
            }
        }
        
        private void gridOrderReport_ColumnsPopulated(object sender, System.Windows.RoutedEventArgs e)
        {
            try
            {
                DevExpress.Xpf.Grid.GridControl gridControl = sender as DevExpress.Xpf.Grid.GridControl;
                if (gridControl == null)
                {
                    return;
                }
                if (gridControl.Name == "gridOrderReport")
                {
                    DevExpress.Xpf.Grid.DataViewBase view = gridControl.View;
                }
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", exception.ToString() + "  ******   " + exception.Message);
            }
        }
        
        /// <summary>
        /// Pins the StatusId, Status and ActionType columns to the left edge and stops users from
        /// dragging them, so they stay in view while other columns scroll. Each column is looked up
        /// by field name and skipped if absent, so grids lacking some of these columns are handled
        /// without error.
        /// </summary>
        private void FixColumn(DevExpress.Xpf.Grid.GridControl grid)
        {
            try
            {
                if (grid.Columns.GetColumnByFieldName("StatusId") != null)
                {
                    grid.Columns.GetColumnByFieldName("StatusId").Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                    grid.Columns.GetColumnByFieldName("StatusId").AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                }
                if (grid.Columns.GetColumnByFieldName("Status") != null)
                {
                    grid.Columns.GetColumnByFieldName("Status").Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                    grid.Columns.GetColumnByFieldName("Status").AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                }
                if (grid.Columns.GetColumnByFieldName("ActionType") != null)
                {
                    grid.Columns.GetColumnByFieldName("ActionType").Fixed = DevExpress.Xpf.Grid.FixedStyle.Left;
                    grid.Columns.GetColumnByFieldName("ActionType").AllowMoving = DevExpress.Utils.DefaultBoolean.False;
                }
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", exception.StackTrace + "  ******   " + exception.Message);
            }
        }
        
        /// <summary>
        /// Returns the ScrollViewer that owns the table view's data presenter. It returns null when
        /// the presenter is null or not a ScrollContentPresenter, and also after a logged
        /// exception.
        /// </summary>
        private System.Windows.Controls.ScrollViewer GetScrollViewer(DevExpress.Xpf.Grid.TableView tableView)
        {
            try
            {
                System.Windows.Controls.ScrollViewer scrollViewer = null;
                System.Windows.Controls.ScrollContentPresenter scrollContentPresenter = (object)tableView.DataPresenter as System.Windows.Controls.ScrollContentPresenter;
                if (scrollContentPresenter != null)
                {
                    scrollViewer = scrollContentPresenter.ScrollOwner;
                }
                return scrollViewer;
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "GetScrollViewer", exception.StackTrace + "  ******   " + exception.Message);
                return null;
            }
        }
        
        /// <summary>
        /// Scrolls the table view to the vertical offset yOffset through its owning ScrollViewer.
        /// Nothing happens when GetScrollViewer finds none.
        /// </summary>
        private void SetScrollViewerPosition(DevExpress.Xpf.Grid.TableView tableView, double yOffset)
        {
            try
            {
                System.Windows.Controls.ScrollViewer scrollViewer = this.GetScrollViewer(tableView);
                if (scrollViewer != null)
                {
                    scrollViewer.ScrollToVerticalOffset(yOffset);
                }
            }
            catch (Exception exception)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "SetScrollViewerPosition", exception.StackTrace + "  ******   " + exception.Message);
            }
        }
        
        private void MoveColumn(DevExpress.Xpf.Grid.GridControl grid)
        {
            try
            {
                int num = 0;
                while (num < grid.Columns.Count)
                {
                    num++;
                }
            }
            catch (Exception ex)
            {
                Pelralix.TradeTiger.Global.GeneralEvents.WriteExceptionTrace(Pelralix.TradeTiger.Global.GeneralEvents.Reference, "", ex.StackTrace + "  ******   " + ex.Message);
            }
        }
    }
}
