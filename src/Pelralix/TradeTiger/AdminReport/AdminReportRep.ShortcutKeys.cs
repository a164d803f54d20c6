/*
 * Handles keyboard shortcuts and input filtering for the admin report control, and prepares order
 * rows for its grids. UserControl_PreviewKeyDown maps modifier and key pairs to ViewReport calls,
 * button handlers, printing of gv, or simply swallowing the key. BindActiveOrderRows walks every
 * row of aa: it hides some rows, hands the rest to the replaced or pending handlers, then calls
 * UpdateChildOrders and removes parent rows named by linked rows. SelectLinkedRow inserts or
 * updates the ACTIVE row in dtReportChild that mirrors a child order. TableView_MouseDown moves
 * the focus in dy to the replaced row that matches a clicked buy or sell order.
 */
namespace Pelralix.TradeTiger.AdminReport
{
    #region Using
    using System;
    using System.Data;
    using System.Windows;
    using System.Linq.Expressions;
    using System.Windows.Input;
    using System.Windows.Threading;
    using System.Windows.Controls;
    using System.Collections.Generic;
    using DevExpress.Xpf.Grid;
    using Pelralix.TradeTiger.Tools;
    using Pelralix.TradeTiger.Global;
    using DevExpress.Xpf.Editors.Settings;
    using Pelralix.TradeTiger.OrderReport;
    #endregion

    /// <summary>
    /// AdminReport.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        #region GetOrderPriorityFromStruct
        /// <summary>
        ///  get active order priority
        /// </summary>
        /// <returns></returns>
        private string GetOrderPriorityFromStruct()
        {
            try
            {
                #region Method Code

                // The value starts as au, so a null au skips the switch and null is returned, not
                // an empty string.
                string result = au;

                if (result != null)
                {
                    // Buy, sell and staged values become P4, and the cancel or reject family
                    // becomes P1_1. For example, au equal to ConstantLibrary.Rejected returns
                    // P1_1.
                    switch (result)
                    {
                        case ConstantLibrary.buy:
                        case ConstantLibrary.sell:
                        case ConstantLibrary.StagedOrder:
                            result = ConstantLibrary.P4;
                            break;
                        case ConstantLibrary.Cancelled:
                        case ConstantLibrary.Rejected:
                        case ConstantLibrary.PendingCancel:
                        case ConstantLibrary.CancelRejected:
                        case ConstantLibrary.ModifyRejected:
                        case ConstantLibrary.PendingReplace:
                            result = ConstantLibrary.P1_1;
                            break;
                        default:
                            // Any other value is returned unchanged.
                            result = au;
                            break;
                    }
                }

                #endregion

                return result;
            }
            catch (Exception ee)
            {
                // On failure the error is logged and callers receive an empty string, unlike the
                // null returned when au is null.
                LogError("Method Name:AdminReportRep:GetOrderPriorityFromStruct()" + ee.Message + ee.StackTrace);
                return string.Empty;
            }

        }
        #endregion

        #region UserControl_KeyDown

        /// <summary>
        /// This is a preview handler, so it runs before the focused child control sees the key, and
        /// setting e.Handled here keeps the key from reaching that child.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                // Keyboard.Modifiers is matched as a whole, so a combination such as Ctrl+Shift or
                // Ctrl+Alt matches no case and the key passes through untouched.
                ModifierKeys modifier = Keyboard.Modifiers;
                switch (modifier)
                {

                    case ModifierKeys.Alt:
                        #region Alt

                        // Alt shortcuts work only while Constants.IsNewOrderControl is true;
                        // otherwise every Alt key is left for normal routing.
                        if (Constants.IsNewOrderControl)
                        {
                            // With Alt held, WPF reports e.Key as Key.System and gives the letter
                            // in e.SystemKey, which is why this switch reads SystemKey.
                            switch (e.SystemKey)
                            {
                                case Key.M:
                                    ViewReport(ReportOptions.AuditTrail);
                                    break;
                                case Key.S:
                                    // Alt+S depends on bv.SelectedIndex: 2 opens the staged
                                    // filled/void list, 1 opens the staged filled or staged
                                    // cancelled list depending on bx, and any other index swallows
                                    // the key.
                                    if (bv.SelectedIndex == 2)
                                    {
                                        ViewReport(ReportOptions.StagedFilledVoidOrderList);
                                    }
                                    else if (bv.SelectedIndex == 1)
                                    {
                                        // If bx has no selection, ToString on null throws and the
                                        // outer catch reports the exception through GeneralEvents.
                                        if (bx.SelectedItem.ToString().Equals(ConstantLibrary.StagedOrder))
                                        {
                                            ViewReport(ReportOptions.StagedFilledOrderList);
                                        }

                                        if (!bx.SelectedItem.ToString().Equals(ConstantLibrary.StagedOrder))
                                        {
                                            ViewReport(ReportOptions.StagedCancelledOrderList);
                                        }
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }

                                    break;
                                case Key.C:
                                    if (bv.SelectedIndex == 0)
                                    {
                                        ViewReport(ReportOptions.CancelOrderList);
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }

                                    break;
                                case Key.V:
                                    // Alt+V and Alt+W call the button handlers directly with a
                                    // null sender and null event args.
                                    btnView_Click(null, null);
                                    break;
                                case Key.D:
                                    // Alt+D works only at index 0, and unlike the neighbouring
                                    // shortcuts it does not mark the key handled at other indexes,
                                    // so the key keeps routing.
                                    if (bv.SelectedIndex == 0)
                                    {
                                        ViewReport(ReportOptions.DetailedTradeList);
                                    }
                                    break;
                                case Key.R:
                                    // Alt+R is accepted at index 1 or 2 and swallowed at any other
                                    // index.
                                    if ((bv.SelectedIndex == 1) || (bv.SelectedIndex == 2))
                                    {
                                        ViewReport(ReportOptions.SummarizedPendingAmendedOrderList);
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }
                                    break;
                                case Key.N:
                                    if (bv.SelectedIndex == 0)
                                    {
                                        ViewReport(ReportOptions.NetPositionReport);
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }

                                    break;
                                case Key.W:
                                    btnClear_Click(null, null);
                                    break;
                                case Key.A:
                                    if (bv.SelectedIndex == 1)
                                    {
                                        ViewReport(ReportOptions.PendingOrderList);
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }
                                    break;
                                case Key.Q:
                                    // Alt+Q and Alt+L open the sub-child reports whatever bv's
                                    // index is.
                                    ViewReport(ReportOptions.SubChildPendingOrderList);
                                    break;
                                case Key.L:
                                    ViewReport(ReportOptions.SubChildAmendOrderList);
                                    break;
                                case Key.T:
                                    if (bv.SelectedIndex == 0)
                                    {
                                        ViewReport(ReportOptions.TradeAllocationList);
                                    }
                                    else
                                    {
                                        e.Handled = true;
                                    }

                                    break;
                            }
                        }

                        break;
                        #endregion
                    case ModifierKeys.Control:
                        #region Control

                        if (e.SystemKey != Key.System)
                        {
                            // Ctrl+F2 is swallowed without doing anything.
                            if (e.Key == Key.F2)
                            {
                                e.Handled = true;
                            }

                            // Ctrl+E prints gv and stops the key from going further.
                            if (e.Key == Key.E)
                            {
                                bool result = gv.PrintReport();
                                e.Handled = true;
                            }

                            // Ctrl+C leaves e.Handled false, so the copy gesture still reaches the
                            // focused control.
                            if (e.Key == Key.C)
                            {
                                break;
                            }
                        }

                        break;
                        #endregion
                    case ModifierKeys.Shift:
                        #region Shift

                        if (e.SystemKey != Key.System)
                        {
                            // Shift+F2 and Shift+F1 both print gv and swallow the key.
                            if (e.Key == Key.F2)
                            {
                                bool result = gv.PrintReport();
                                e.Handled = true;
                            }
                            else if (e.Key == Key.F1)
                            {
                                bool result = gv.PrintReport();
                                e.Handled = true;
                            }
                        }

                        break;

                        #endregion
                    case ModifierKeys.None:
                        #region None

                        switch (e.Key)
                        {
                            // Tab and Enter are deliberately not handled, so focus navigation and
                            // Enter handlers such as cmbLookUpEditScrip_KeyDown still receive
                            // them.
                            case Key.Tab:
                            case Key.Enter:
                                break;
                            case Key.Escape:
                                // Escape raises CTRL_W_EVENT with false through GeneralEvents but
                                // is not marked handled.
                                GeneralEvents.Reference.RaiseEvent(this, "CTRL_W_EVENT",
                                    false);
                                break;
                            case Key.Add:
                            case Key.Subtract:
                            case Key.F1:
                            case Key.OemPlus:
                            case Key.F2:
                            case Key.OemMinus:
                                // Plus and minus from both the keypad and the main keyboard, and
                                // F1 and F2, are swallowed when pressed without modifiers so child
                                // controls never see them.
                                e.Handled = true;
                                break;
                        }
                        break;
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Exceptions are passed on as text through GeneralEvents rather than escaping the
                // event handler.
                GeneralEvents.Reference.RaiseEvent(this, ex.ToString());
            }
        }
        #endregion

        #region LimitPricecmb Selection Changed
        /// <summary>
        /// LimitPriceCashComLimit ComboBox Selection Changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbCashComLimit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // When dy is null, the method returns before clearing the grid or rebuilding cg.
                if (dy == null)
                {
                    return;
                }

                // Clearing ItemsSource and refreshing empties the grid of rows from the previous
                // selection before cg is rebuilt.
                dy.ItemsSource = null;
                dy.RefreshData();
                cg.Items.Clear();

                // Indexes 0 and 3 offer five fields including FilledQty, indexes 1 and 2 offer the
                // same list without FilledQty, and any other index leaves cg empty.
                switch (ca.SelectedIndex)
                {
                    case 0:
                    case 3:
                        cg.Items.Add(ConstantLibrary.Quantity);
                        cg.Items.Add(ConstantLibrary.Multiplier);
                        cg.Items.Add(ConstantLibrary.PendingQty);
                        cg.Items.Add(ConstantLibrary.FilledQty);
                        cg.Items.Add(ConstantLibrary.OrderNumber);
                        break;
                    case 1:
                    case 2:
                        cg.Items.Add(ConstantLibrary.Quantity);
                        cg.Items.Add(ConstantLibrary.Multiplier);
                        cg.Items.Add(ConstantLibrary.PendingQty);
                        cg.Items.Add(ConstantLibrary.OrderNumber);
                        break;
                }
                // The first entry, Quantity in both lists, is selected so that a field is chosen
                // after each change.
                cg.SelectedIndex = 0;
            }
            catch (Exception ee)
            {
                GeneralEvents.Reference.RaiseEvent(this, ee.ToString());
            }
        }
        #endregion

        #region TxtLimit Events
        /// <summary>
        /// TxtLimit KeyDown Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void txtLimit_KeyDown(object sender, KeyEventArgs e)
        {
        }

        private void txtLimit_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The empty txtLimit_KeyDown does nothing, so this preview handler holds all key
            // handling for the box and delegates it to the IntegerKey extension with ci.
            e.IntegerKey(ci);
        }


        #endregion
        private void txtDPSRValue_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            e.IntegerKey(ds);
        }

        private void txtDPSRQty_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The decimal rules come from dv itself: whether it takes float values, and how many
            // decimal digits it allows.
            e.DecimalKey(dv.IsFloatValue(), dv.GetDecimalDigitsCound());
        }

        private void txtTransferAmt_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // The same decimal filtering is applied, using ff's float setting and digit count.
            e.DecimalKey(ff.IsFloatValue(), ff.GetDecimalDigitsCound());
        }

        #region cmbLookUpEditScrip_KeyDown
        /// <summary>
        /// Scrip LookUp KeyDown Event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cmbLookUpEditScrip_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                if (e.Key == Key.Enter)
                {
                    // Enter triggers btnShow_Click only when ce's popup is closed, so pressing
                    // Enter inside an open popup does not also run the show action.
                    if (!ce.IsPopupOpen)
                    {
                        btnShow_Click(this, new RoutedEventArgs());
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseEvent(this, ex.ToString());
            }
        }
        #endregion

        #region BindActiveOrderRows
        /// <summary>
        /// Marks hidden rows, passes replaced and pending orders on and drops linked parent rows
        /// </summary>
        private void BindActiveOrderRows()
        {
            try
            {
                foreach (DataRow row in aa.Rows)
                {
                    // Convert.ToString turns DBNull into an empty string, so a row with no linked
                    // order number counts as a root order, just as one linked to P5 does.
                    string status = Convert.ToString(row[GridQuery.RefQuery]);
                    string linkedOrder = Convert.ToString(row[GridQuery.LinkedOrderNumber]);
                    bool isRootOrder = linkedOrder.Length == 0 || linkedOrder.Equals(ConstantLibrary.P5);

                    // Three kinds of row are hidden: any REJECTED row, CANCELLED or EXECUTED root
                    // rows, and REPLACED rows whose link is not P5. An empty link is not P5, so a
                    // REPLACED row with link "" is hidden here, while a REPLACED row linked to P5
                    // goes on to the branch below.
                    if (status.Equals(ConstantLibrary.REJECTED)
                        || ((status.Equals(ConstantLibrary.CANCELLED) || status.Equals(ConstantLibrary.EXECUTED)) && isRootOrder)
                        || (status.Equals(ConstantLibrary.REPLACED) && linkedOrder != ConstantLibrary.P5))
                    {
                        row[GridQuery.IsVisible] = false;
                        continue;
                    }

                    if (status.Equals(ConstantLibrary.REPLACED) && isRootOrder)
                    {
                        // Only REPLACED rows linked to P5 reach here, because REPLACED rows with
                        // an empty link were already hidden above.
                        OnPopUpOrderReplaced(row);
                        continue;
                    }

                    // Every remaining row goes to the pending handler, including non-root
                    // cancelled or executed rows and rows with any other status.
                    OnPopUpOrderPending(row);
                }

                // Child orders are updated only after every row has been classified, and before
                // linked rows are cleaned up.
                UpdateChildOrders();

                // The lock on aa serialises this select-and-remove step only against other code
                // that also locks aa.
                lock (aa)
                {
                    // Select returns a fixed array, so removing rows from aa inside the loop does
                    // not disturb the iteration.
                    DataRow[] linkedRows = aa.Select(ConstantLibrary.LinkedOrderFilter);
                    if (linkedRows.Length != 0)
                    {
                        foreach (DataRow linkedRow in linkedRows)
                        {
                            // Each row that matches the linked-order filter is hidden. For
                            // example, a row linked to order 1001 is hidden, and the first row of
                            // aa whose OrderNumber is '1001' is removed.
                            linkedRow[GridQuery.IsVisible] = false;
                            if (Convert.ToString(linkedRow[GridQuery.LinkedOrderNumber]) != ConstantLibrary.P5)
                            {
                                DataRow[] parentRows = aa.Select(GridQuery.OrderNumber + " = '" + Convert.ToString(linkedRow[GridQuery.LinkedOrderNumber]) + "'");
                                if (parentRows.Length != 0)
                                {
                                    // Only the first matching parent is removed, even if more than
                                    // one row carries that order number.
                                    aa.Rows.Remove(parentRows[0]);
                                }
                            }
                        }
                    }
                }

                // AcceptChanges commits the visibility edits and removals, so the remaining rows
                // end with an Unchanged state.
                aa.AcceptChanges();
            }
            catch (Exception ex)
            {
                // An exception stops processing partway through; edits already made stay in aa and
                // AcceptChanges is not reached.
                LogError("Method Name:AdminReportRep:BindActiveOrderRows()" + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region MouseDown Event

        /// <summary>
        /// Grid MouseDown Event [SelectLinkedRow]
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TableView_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                GridControl grid = null;
                // The handler acts only when the sender is a TableView whose parent is a
                // GridControl with a current item.
                TableView tableView = sender as TableView;
                if (tableView == null)
                {
                    return;
                }

                string orderNumber = string.Empty;
                grid = tableView.Parent as GridControl;

                if (grid != null)
                {
                    if (grid.CurrentItem != null)
                    {
                        if (grid.Columns[GridQuery.SOR] != null)
                        {
                            string linkOrder = Convert.ToString(grid.GetCellValue(tableView.FocusedRowHandle, GridQuery.SOR));
                            // Only rows whose SOR value is buy or sell trigger the search; other
                            // rows leave the focus where it is.
                            if (linkOrder.Equals(ConstantLibrary.buy) || (linkOrder.Equals(ConstantLibrary.sell)))
                            {
                                if (grid.Columns[GridQuery.OrderNumber] != null)
                                {
                                    orderNumber = Convert.ToString(grid.GetCellValue(tableView.FocusedRowHandle, GridQuery.OrderNumber));
                                }
                                // The search switches to dy, whatever grid was clicked. Its
                                // visible rows are scanned for a REPLACED row whose Priority
                                // equals the clicked order number. For example, clicking buy order
                                // 1001 focuses the first visible REPLACED row with Priority 1001.
                                grid = dy;
                                for (int i = 0; i < grid.VisibleRowCount; i++)
                                {
                                    if (Convert.ToString(grid.GetCellValue(i, GridQuery.RefQuery)).Equals(ConstantLibrary.REPLACED))
                                    {
                                        if (Convert.ToString(grid.GetCellValue(i, GridQuery.Priority)).Equals(orderNumber))
                                        {
                                            ((TableView)grid.View).FocusedRowHandle = i;
                                            break;
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported under a fixed label together with the message and the stack
                // trace.
                GeneralEvents.Reference.RaiseEvent(
                            "Method Name:AdminReportRep:Class()",
                            ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        #endregion

        #region selectlinkedrow

        /// <summary>
        /// Adds or updates the linked child row of an order
        /// </summary>
        /// <param name="drRefChild"></param>
        /// <param name="drRefCurrent"></param>
        private void SelectLinkedRow(DataRow drRefChild, DataRow drRefCurrent)
        {
            try
            {
                // Rows.Contains with three values needs dtReportChild to have a three-column
                // primary key in this order: Priority, OrderNumberMarket and TableType.
                if (!dtReportChild.Rows.Contains(new object[] { drRefChild[GridQuery.Priority], drRefChild[GridQuery.OrderNumberMarket], ConstantLibrary.ACTIVE }))
                {
                    DataRow drNewRow = dtReportChild.NewRow();
                    // ItemArray copies values by position, so the child row's columns fill the new
                    // row in column order before the overrides below.
                    drNewRow.ItemArray = drRefChild.ItemArray;
                    // The child's Priority becomes this row's OrderNumber further down, and
                    // Priority itself is reset to P5.
                    drNewRow[GridQuery.Priority] = ConstantLibrary.P5;
                    // The stored status is converted by GetOrderStatus, but the checks below still
                    // read the child's raw PendingStatus text.
                    drNewRow[GridQuery.PendingStatus] = GetOrderStatus(Convert.ToString(drRefChild[GridQuery.PendingStatus]));

                    // For Modified or Replaced children, Price1 and TriggerPrice1 come from
                    // drRefCurrent when it is given; otherwise the copied values stay.
                    if ((Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Modified")) || (Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Replaced")))
                    {
                        if (drRefCurrent != null)
                        {
                            drNewRow[GridQuery.Price1] = drRefCurrent[GridQuery.Price1];
                            drNewRow[GridQuery.TriggerPrice1] = drRefCurrent[GridQuery.TriggerPrice1];
                        }
                    }

                    // LimitPrice depends on the status. Modified takes current Price2, or else the
                    // child's AverageFillPriceAMO. Replaced takes current Price2, or else
                    // AverageFillPrice. Completed and PendingSplit take AverageFillPriceAMO, and
                    // any other status takes AverageFillPrice. For example, Replaced with a null
                    // drRefCurrent gives the child's AverageFillPrice.
                    if (Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Modified"))
                    {
                        drNewRow[GridQuery.LimitPrice] = drRefCurrent == null ? drRefChild[GridQuery.AverageFillPriceAMO] : drRefCurrent[GridQuery.Price2];
                    }
                    else if (Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Replaced"))
                    {
                        drNewRow[GridQuery.LimitPrice] = drRefCurrent == null ? drRefChild[GridQuery.AverageFillPrice] : drRefCurrent[GridQuery.Price2];
                    }
                    else if ((Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Completed")) || (Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("PendingSplit")))
                    {
                        drNewRow[GridQuery.LimitPrice] = drRefChild[GridQuery.AverageFillPriceAMO];
                    }
                    else
                    {
                        drNewRow[GridQuery.LimitPrice] = drRefChild[GridQuery.AverageFillPrice];
                    }

                    // The AMO price and quantity columns always start at zero in a new row.
                    drNewRow[GridQuery.LimitPriceAMO] = 0;
                    drNewRow[GridQuery.TriggerPriceAMO] = 0;
                    drNewRow[GridQuery.FilledQtyAMO] = 0;
                    drNewRow[GridQuery.UnFilledAMO] = 0;

                    // Checks run in order and the first match wins: NORMAL, then MARGIN, then
                    // SHORT display or NORMAL_SHORT type, then any display other than NONE becomes
                    // OTHER. If none match, the product type copied from the child stays.
                    if (Convert.ToString(drRefChild[GridQuery.ProductType]).ToUpper().Equals(Constants.PRODTYPE_NORMAL))
                    {
                        drNewRow[GridQuery.ProductType] = Constants.PRODTYPE_NORMAL;
                    }
                    else if (Convert.ToString(drRefChild[GridQuery.ProductType]).ToUpper().Equals(Constants.PRODTYPE_MARGIN))
                    {
                        drNewRow[GridQuery.ProductType] = Constants.PRODTYPE_MARGIN;
                    }
                    else if (Convert.ToString(drRefChild[GridQuery.ProductTypeDisplay]).ToUpper().Equals(Constants.PRODTYPE_SHORT) || Convert.ToString(drRefChild[GridQuery.ProductType]).ToUpper().Equals(Constants.PRODTYPE_NORMAL_SHORT))
                    {
                        drNewRow[GridQuery.ProductType] = Constants.PRODTYPE_NORMAL_SHORT;
                    }
                    else if (Convert.ToString(drRefChild[GridQuery.ProductTypeDisplay]).ToUpper() != Constants.PRODTYPE_NONE)
                    {
                        drNewRow[GridQuery.ProductType] = Constants.PRODTYPE_OTHER;
                    }

                    // Display and text columns are blanked, and the remaining price and quantity
                    // columns are zeroed, so the row carries only the fields set here.
                    drNewRow[GridQuery.ProductTypeDisplay] = "";
                    drNewRow[GridQuery.Tag] = "";
                    drNewRow[GridQuery.LocalTemplateId] = "";
                    drNewRow[GridQuery.Remarks] = "";
                    drNewRow[GridQuery.TriggerPricepsf] = "";
                    drNewRow[GridQuery.BookedProfitLossAMO] = 0;
                    drNewRow[GridQuery.Price2] = 0;
                    drNewRow[GridQuery.AverageFillPriceAMO] = 0;
                    drNewRow[GridQuery.AverageFillPrice] = 0;
                    drNewRow[GridQuery.PendingQty] = 0;
                    // TradePriority is taken from drRefCurrent when present and falls back to P5.
                    drNewRow[GridQuery.TradePriority] = drRefCurrent == null ? ConstantLibrary.P5 : Convert.ToString(drRefCurrent[GridQuery.TradePriority]);
                    drNewRow[GridQuery.TableType] = ConstantLibrary.ACTIVE;
                    drNewRow[GridQuery.OrderNumber] = drRefChild[GridQuery.Priority];
                    dtReportChild.Rows.Add(drNewRow);
                }
                else
                {
                    // The existing row is found by OrderNumber equal to the child's Priority,
                    // placed into the filter text as it is, together with TableType ACTIVE. With
                    // no match the method returns, and with several only the first is updated.
                    DataRow[] drz = dtReportChild.Select(GridQuery.OrderNumber + " = " + drRefChild[GridQuery.Priority]?.ToString() + " and " + GridQuery.TableType + " = 'ACTIVE'");
                    if (drz.Length == 0) return;
                    {
                        // The update repeats the insert's LimitPrice rules but leaves status,
                        // Price1, the AMO columns and the blanked fields as they are.
                        if (Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Modified"))
                        {
                            drz[0][GridQuery.LimitPrice] = drRefCurrent == null ? drRefChild[GridQuery.AverageFillPriceAMO] : drRefCurrent[GridQuery.Price2];
                        }
                        else if ((Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Replaced")))
                        {
                            drz[0][GridQuery.LimitPrice] = drRefCurrent == null ? drRefChild[GridQuery.AverageFillPrice] : drRefCurrent[GridQuery.Price2];
                        }
                        else if ((Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("Completed")) || (Convert.ToString(drRefChild[GridQuery.PendingStatus]).Equals("PendingSplit")))
                        {
                            drz[0][GridQuery.LimitPrice] = drRefChild[GridQuery.AverageFillPriceAMO];
                        }
                        else
                        {
                            drz[0][GridQuery.LimitPrice] = drRefChild[GridQuery.AverageFillPrice];
                        }

                        // Product type uses the same ordered checks as the insert branch, so both
                        // paths classify a child the same way.
                        if (Convert.ToString(drRefChild[GridQuery.ProductType]).ToUpper().Equals(Constants.PRODTYPE_NORMAL))
                        {
                            drz[0][GridQuery.ProductType] = Constants.PRODTYPE_NORMAL;
                        }
                        else if (Convert.ToString(drRefChild[GridQuery.ProductType]).ToUpper().Equals(Constants.PRODTYPE_MARGIN))
                        {
                            drz[0][GridQuery.ProductType] = Constants.PRODTYPE_MARGIN;
                        }
                        else if (Convert.ToString(drRefChild[GridQuery.ProductTypeDisplay]).ToUpper().Equals(Constants.PRODTYPE_SHORT) || Convert.ToString(drRefChild[GridQuery.ProductType]).ToUpper().Equals(Constants.PRODTYPE_NORMAL_SHORT))
                        {
                            drz[0][GridQuery.ProductType] = Constants.PRODTYPE_NORMAL_SHORT;
                        }
                        else if (Convert.ToString(drRefChild[GridQuery.ProductTypeDisplay]).ToUpper() != Constants.PRODTYPE_NONE)
                        {
                            drz[0][GridQuery.ProductType] = Constants.PRODTYPE_OTHER;
                        }

                        // TradePriority, TableType and OrderNumber are reapplied so the row stays
                        // tied to the child's Priority as an ACTIVE entry.
                        drz[0][GridQuery.TradePriority] = drRefCurrent == null ? ConstantLibrary.P5 : Convert.ToString(drRefCurrent[GridQuery.TradePriority]);
                        drz[0][GridQuery.TableType] = ConstantLibrary.ACTIVE;
                        drz[0][GridQuery.OrderNumber] = drRefChild[GridQuery.Priority];
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are reported under a fixed label, and an exception leaves any column
                // already written on the new or found row as it is.
                GeneralEvents.Reference.RaiseEvent(
                            "Method Name:AdminReportRep:Class()",
                            ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }
        #endregion

    }
}
