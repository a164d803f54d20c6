/*
 * Handles keyboard shortcuts, context-menu item states, panel collapsing and element visibility
 * for a report UserControl, and builds an OrderInfo from a grid row for new, cancel or spread
 * orders. The PreviewKeyDown handler sends Alt shortcuts to one of two key maps, chosen by
 * Constants.IsNewOrderControl. The older map calls BuyAction, which reads the row's cells from dq,
 * fills an OrderInfo and passes it to cg. UpdateReuestDataSource reloads data only when co's
 * selected value names the report being updated. ControlVisiblity and gvFno_ContextMenuOpening set
 * what is shown or enabled from the user kind and from co's selected index. Every method here
 * catches its own exceptions and logs or raises them instead of letting them escape.
 */
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Tools;
using DevExpress.Data;
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Bars;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Interaction logic for FNOReportWindowRep.xaml
    /// </summary>
    public partial class FNOReportWindowRep : UserControl
    {
        /// <summary>
        /// Runs in the preview (tunnelling) phase, so shortcuts are seen before child controls get
        /// the key. The outer switch matches Keyboard.Modifiers exactly, so Alt+Shift or Ctrl+Shift
        /// match no case and fall to the empty default. Under Alt, WPF reports Key.System in e.Key
        /// and the real key in e.SystemKey, which is why the Alt branches switch on SystemKey.
        /// </summary>
        private void UserControl_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                switch (Keyboard.Modifiers)
                {
                    case ModifierKeys.Alt:
                        // Selects between two Alt key maps. They share G, V, D, W, L and T but
                        // differ for M, S, C, N and Q.
                        if (Constants.IsNewOrderControl)
                        {
                            switch (e.SystemKey)
                            {
                                case Key.G:
                                    gv_RowDoubleClick(null, null);
                                    break;
                                case Key.M:
                                    BuyAction(OrderType.New);
                                    break;
                                case Key.S:
                                    BuyAction(OrderInvoke.Combo);
                                    break;
                                case Key.C:
                                    BuyAction(OrderType.Cancel);
                                    break;
                                case Key.V:
                                    GetCustomerReport(null, null);
                                    break;
                                case Key.D:
                                    Dealer_Click(null, null);
                                    break;
                                case Key.N:
                                    CCLOSEd();
                                    break;
                                case Key.W:
                                    btnOpenWorksheet_Click(null, null);
                                    break;
                                case Key.L:
                                    // The report kind comes from dj's selected item here, while
                                    // Alt+Q reads dj's selected value, so the two shortcuts can
                                    // see different strings for the same selection.
                                    string strAcType = Utility.ToString(dj.SelectedItem);
                                    // A null item or the customer order report makes Alt+L do
                                    // nothing; this break leaves the inner switch.
                                    if (strAcType == null || strAcType.Equals("CUSTOMER_ORDERREPORT"))
                                    {
                                        break;
                                    }
                                    if (strAcType.Equals("CUSTOMER_POSITION"))
                                    {
                                        // Clears the last cash request id before the position page
                                        // is set up, so a new position request starts without a
                                        // stale id.
                                        ReportData.LastCashRequestID = string.Empty;
                                        string currentTradeStyle = dg.SelectedItem == null ? string.Empty : Utility.ConvertToString(dg.SelectedItem);
                                        // The trade style is only kept for Demat users with
                                        // advance orders enabled; every other user stores null
                                        // under this persistence key.
                                        string tradestyle = UserInfo.UserId == Constants.User.Demat && Constants.CommonInstance.IsAdvanceOrderEnabled ? currentTradeStyle : null;
                                        StrategyPersistence.Set(Constants.ClientCode, "CASH_POSITION_PAGE_TRADESTYLE", tradestyle);
                                        // Advance-order mode (both flags true) selects the trade
                                        // style on the position window. Otherwise, Dealer and
                                        // Demat users get a composite customerId instead, and
                                        // other users get neither.
                                        if (Constants.CommonInstance.IsAdvanceOrderEnabled && Constants.IsAdvanceOrderAllowed)
                                        {
                                            DataCollection._PositionReportWindow.cmbTradeStyle.SelectedItem = dg.SelectedItem;
                                        }
                                        else if (UserInfo.UserId == Constants.User.Dealer || UserInfo.UserId == Constants.User.Demat)
                                        {
                                            // The id is built by plain concatenation of the
                                            // ReportData ids with fixed separator keys, in this
                                            // order: neutral, DH, DH buy status, advisory, trade
                                            // style. Any code that splits this id later depends on
                                            // that order.
                                            DataCollection._PositionReportWindow.customerId = "CASH_POSITION_PREFIX" + ReportData.CashPositionNeutralId + "SPLIT_DELIMETER" + ReportData.CashPositionDHId + "SPLIT_DELIMETER" + ReportData.CashPositionDHBuyStatusId + "SUB_DELIMETER" + ReportData.CashPositionAdvisoryId + "SUB_DELIMETER" + ReportData.CashPositionTradeStyle;
                                        }
                                        break;
                                    }
                                    // For these three report kinds, focus moves to the order
                                    // report in co first, then the focused row is opened exactly
                                    // as Alt+G does.
                                    if (strAcType.Equals("REPORTS_POSITION_REP") || strAcType.Equals("REPORTS_ORDER_REP") || strAcType.Equals("REPORTS_SPREAD_REP"))
                                    {
                                        SetFocus(co, "FNO_ORDERREPORT");
                                        gv_RowDoubleClick(null, null);
                                    }
                                    break;
                                case Key.Q:
                                    // A null value skips the check and goes straight to exit.
                                    string tstype = Utility.ConvertToString(dj.SelectedValue);
                                    if (tstype != null)
                                    {
                                        // For these four report kinds, exit is refused: an
                                        // information message is shown and the handler returns at
                                        // once, without reaching ExitButton_Click.
                                        if (tstype.Equals("CUSTOMER_ORDERREPORT") || tstype.Equals("REPORTS_POSITION_REP") || tstype.Equals("REPORTS_TRADE_REP") || tstype.Equals("REPORTS_LEDGERREP"))
                                        {
                                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult MsgResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("PRICE_POPUP_SCRIP_CAPTION", "EXIT_CHART_ERROR", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                            return;
                                        }
                                    }
                                    ExitButton_Click();
                                    break;
                                case Key.T:
                                    btnCancelQuantity_Click(null, null);
                                    break;
                                default:
                                    break;
                            }
                        }
                        else
                        {
                            // Older key map: M, S and C call BuyAction with gvFno's focused row
                            // handle and showForm false, so the built order goes straight to cg
                            // whenever BuyAction reaches that step. The returned OrderInfo is not
                            // used here.
                            switch (e.SystemKey)
                            {
                                case Key.G:
                                    gv_RowDoubleClick(null, null);
                                    break;
                                case Key.M:
                                    var order = BuyAction(Constants.OrderType.New, gvFno.FocusedRowHandle, false);
                                    break;
                                case Key.S:
                                    var order1 = BuyAction(Constants.OrderType.Spread, gvFno.FocusedRowHandle, false);
                                    break;
                                case Key.C:
                                    var order2 = BuyAction(Constants.OrderType.Cancel, gvFno.FocusedRowHandle, false);
                                    break;
                                case Key.V:
                                    GetCustomerReport(null, null);
                                    break;
                                case Key.D:
                                    Dealer_Click(null, null);
                                    break;
                                case Key.N:
                                    CashOrderData_Click(null, null);
                                    break;
                                case Key.W:
                                    btnOpenWorksheet_Click(null, null);
                                    break;
                                case Key.L:
                                    // Same Alt+L logic as the new key map, written as nested ifs:
                                    // nothing happens for a null item or the customer order
                                    // report.
                                    string strAcType = Utility.ToString(dj.SelectedItem);
                                    if (strAcType != null)
                                    {
                                        if (!strAcType.Equals("CUSTOMER_ORDERREPORT"))
                                        {
                                            if (strAcType.Equals("CUSTOMER_POSITION"))
                                            {
                                                ReportData.LastCashRequestID = string.Empty;
                                                string currentTradeStyle = dg.SelectedItem == null ? string.Empty : Utility.ConvertToString(dg.SelectedItem);
                                                string tradestyle = UserInfo.UserId == Constants.User.Demat && Constants.CommonInstance.IsAdvanceOrderEnabled ? currentTradeStyle : null;
                                                StrategyPersistence.Set(Constants.ClientCode, "CASH_POSITION_PAGE_TRADESTYLE", tradestyle);
                                                if (Constants.CommonInstance.IsAdvanceOrderEnabled && Constants.IsAdvanceOrderAllowed)
                                                {
                                                    DataCollection._PositionReportWindow.cmbTradeStyle.SelectedItem = dg.SelectedItem;
                                                }
                                                else if (UserInfo.UserId == Constants.User.Dealer || UserInfo.UserId == Constants.User.Demat)
                                                {
                                                    DataCollection._PositionReportWindow.customerId = "CASH_POSITION_PREFIX" + ReportData.CashPositionNeutralId + "SPLIT_DELIMETER" + ReportData.CashPositionDHId + "SPLIT_DELIMETER" + ReportData.CashPositionDHBuyStatusId + "SUB_DELIMETER" + ReportData.CashPositionAdvisoryId + "SUB_DELIMETER" + ReportData.CashPositionTradeStyle;
                                                }
                                            }
                                            else if (strAcType.Equals("REPORTS_POSITION_REP") || strAcType.Equals("REPORTS_ORDER_REP") || strAcType.Equals("REPORTS_SPREAD_REP"))
                                            {
                                                SetFocus(co, "FNO_ORDERREPORT");
                                                gv_RowDoubleClick(null, null);
                                            }
                                        }
                                    }
                                    break;
                                case Key.Q:
                                    // In the older key map, Alt+Q always exits through
                                    // btnExitApp_Click, with no report-kind check.
                                    btnExitApp_Click(null, null);
                                    break;
                                case Key.T:
                                    btnCancelQuantity_Click(null, null);
                                    break;
                                default:
                                    break;
                            }
                        }
                        break;

                    case ModifierKeys.Shift:
                        // Shift+F1 and Shift+F2 both move focus to gvFno. Marking them handled
                        // stops the key from reaching the focused child.
                        if (e.SystemKey != Key.System)
                        {
                            if (e.Key == Key.F2)
                            {
                                gvFno.Focus();
                                e.Handled = true;
                            }
                            else if (e.Key == Key.F1)
                            {
                                gvFno.Focus();
                                e.Handled = true;
                            }
                        }
                        break;

                    case ModifierKeys.Control:
                        // Ctrl+F2 focuses ei and Ctrl+E focuses gvFno, and both are marked
                        // handled. Ctrl+C copies but is left unhandled, so the key still travels
                        // on to child controls.
                        if (e.SystemKey != Key.System)
                        {
                            if (e.Key == Key.F2)
                            {
                                ei.Focus();
                                e.Handled = true;
                            }
                            if (e.Key == Key.E)
                            {
                                gvFno.Focus();
                                e.Handled = true;
                            }
                            if (e.Key == Key.C)
                            {
                                Copy_Click(null, null);
                            }
                        }
                        break;

                    case ModifierKeys.None:
                        switch (e.Key)
                        {
                            // Plus keys and F1 with no modifier are swallowed so they never reach
                            // child controls.
                            case Key.Add:
                            case Key.F1:
                            case Key.OemPlus:
                                e.Handled = true;
                                break;

                            // Minus keys and F2 with no modifier are swallowed in the same way.
                            case Key.F2:
                            case Key.Subtract:
                            case Key.OemMinus:
                                e.Handled = true;
                                break;

                            // Decimal, comma, separator and divide fall through with no action and
                            // stay unhandled, so child controls still receive them.
                            case Key.Decimal:
                            case Key.OemComma:
                            case Key.Separator:
                            case Key.Divide:

                                break;

                            case Key.Escape:
                                // Escape asks the application to close this view through the
                                // shared close event. The final argument is false.
                                GeneralEvents.RaiseWindowCloseEvent(GeneralEvents.Reference, this, "CLOSE_TITLE", false);
                                break;

                            case Key.Tab:

                                break;

                            case Key.Return:

                                break;

                            default:

                                break;
                        }
                        break;

                    default:

                        break;
                }
            }
            catch (Exception errorInfo)
            {
                // Any exception from a shortcut action is logged with its inner exception and
                // stack trace and not rethrown. e.Handled keeps whatever value it had when the
                // exception was thrown.
                GeneralEvents.Reference.ShowLog("KEY_DOWN_ERROR" + GetInnerException(errorInfo) + "DOT" + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
        }

        /// <summary>
        /// Relabels and enables the menu items dx, dy, dz, ea, eb and ec from co's selected index
        /// each time the menu opens. Indexes outside 0–5 leave the items as the previous opening
        /// left them.
        /// </summary>
        private void gvFno_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            try
            {
                switch (co.SelectedIndex)
                {
                    // Index 0 labels dx as new (Alt+M), dy as cancel (Alt+C) and dz as multiple
                    // order (Alt+N), and enables every item.
                    case 0:
                        dx.Content = "NEW";
                        dx.KeyGesture = new KeyGesture(Key.M, ModifierKeys.Alt);

                        dy.Content = "CANCEL";
                        dy.KeyGesture = new KeyGesture(Key.C, ModifierKeys.Alt);

                        dz.Content = "MULTIPLE_ORDER";
                        dz.KeyGesture = new KeyGesture(Key.N, ModifierKeys.Alt);

                        dx.IsEnabled = true;
                        dy.IsEnabled = true;
                        ea.IsEnabled = true;
                        eb.IsEnabled = true;
                        ec.IsEnabled = true;
                        dz.IsEnabled = true;
                        ec.IsEnabled = true;
                        break;

                    case 1:
                        // Index 1 relabels dx as spread order with Alt+S. dy keeps the last label
                        // it was given, and dy, ea and eb are disabled. ec is assigned false and
                        // then true, so it ends up enabled.
                        dx.Content = "SPREADORDER";
                        dx.KeyGesture = new KeyGesture(Key.S, ModifierKeys.Alt);

                        dz.Content = "MULTIPLE_SPREADORDER";
                        // In the spread view the multiple-order item keeps the Alt+N gesture
                        // used by the order view.
                        dz.KeyGesture = new KeyGesture(Key.N, ModifierKeys.Alt);

                        dx.IsEnabled = true;
                        dy.IsEnabled = false;
                        ea.IsEnabled = false;
                        eb.IsEnabled = false;
                        ec.IsEnabled = false;
                        dz.IsEnabled = true;
                        ec.IsEnabled = true;
                        break;

                    case 2:
                        // Indexes 2 through 5 all disable every item. The labels and gestures are
                        // left as they were.
                        dx.IsEnabled = false;
                        dy.IsEnabled = false;
                        ea.IsEnabled = false;
                        eb.IsEnabled = false;
                        ec.IsEnabled = false;
                        dz.IsEnabled = false;
                        ec.IsEnabled = false;
                        break;

                    case 3:
                        dx.IsEnabled = false;
                        dy.IsEnabled = false;
                        ea.IsEnabled = false;
                        eb.IsEnabled = false;
                        ec.IsEnabled = false;
                        dz.IsEnabled = false;
                        ec.IsEnabled = false;
                        break;

                    case 4:
                        dx.IsEnabled = false;
                        dy.IsEnabled = false;
                        ea.IsEnabled = false;
                        eb.IsEnabled = false;
                        ec.IsEnabled = false;
                        dz.IsEnabled = false;
                        ec.IsEnabled = false;
                        break;

                    case 5:
                        dx.IsEnabled = false;
                        dy.IsEnabled = false;
                        ea.IsEnabled = false;
                        eb.IsEnabled = false;
                        ec.IsEnabled = false;
                        dz.IsEnabled = false;
                        ec.IsEnabled = false;
                        break;
                }
            }
            catch (Exception errorInfo)
            {
                GeneralEvents.Reference.ShowLog("CONTEXT_MENU_OPENING_ERROR" + GetInnerException(errorInfo) + "DOT" + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
        }

        /// <summary>
        /// Clicking the border collapses ef and ee. dp's height drops to zero pixels, and dn keeps
        /// a star weight of only 0.0001, so any other star-sized rows or columns in the same grid
        /// take almost all of the remaining space.
        /// </summary>
        private void Border_MouseDown(object sender, MouseButtonEventArgs e)
        {
            try
            {
                ef.Visibility = System.Windows.Visibility.Collapsed;
                ee.Visibility = System.Windows.Visibility.Collapsed;
                dn.Height = new System.Windows.GridLength(.0001, GridUnitType.Star);
                dp.Height = new System.Windows.GridLength(0, GridUnitType.Pixel);
            }
            catch (System.Exception errorInfo)
            {
                GeneralEvents.Reference.ShowLog("MOUSE_DOWN_ERROR" + GetInnerException(errorInfo) + "DOT" + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
        }

        /// <summary>
        /// Sets which elements are visible from the logged-in user kind. Only Advisory, Demat and
        /// Dealer are handled, so for any other UserId nothing changes. cn is only ever made
        /// visible, and only in the Advisory branch.
        /// </summary>
        public void ControlVisiblity()
        {
            try
            {
                switch (UserInfo.UserId)
                {
                    case Constants.User.Advisory:
                        df.Visibility = System.Windows.Visibility.Collapsed;
                        // An Advisory user with a connected terminal and DynamicRep set sees dd
                        // instead of cs. In every other Advisory case cs and cn are shown and dd
                        // is hidden.
                        if (TerminalConnected)
                        {
                            if (Constants.CommonInstance.DynamicRep)
                            {
                                cs.Visibility = System.Windows.Visibility.Collapsed;
                                dd.Visibility = System.Windows.Visibility.Visible;
                            }
                            else
                            {
                                cs.Visibility = System.Windows.Visibility.Visible;
                                dd.Visibility = System.Windows.Visibility.Collapsed;
                                cn.Visibility = System.Windows.Visibility.Visible;
                            }
                        }
                        else
                        {
                            cs.Visibility = System.Windows.Visibility.Visible;
                            dd.Visibility = System.Windows.Visibility.Collapsed;
                            cn.Visibility = System.Windows.Visibility.Visible;
                        }
                        break;

                    case Constants.User.Demat:
                        // Demat users see df only when advance orders are both allowed and
                        // enabled. In both cases dd is hidden and cs is shown.
                        if (Constants.IsAdvanceOrderAllowed && Constants.CommonInstance.IsAdvanceOrderEnabled)
                        {
                            df.Visibility = System.Windows.Visibility.Visible;
                        }
                        else
                        {
                            df.Visibility = System.Windows.Visibility.Collapsed;
                        }
                        dd.Visibility = System.Windows.Visibility.Collapsed;
                        cs.Visibility = System.Windows.Visibility.Visible;
                        break;
                    case Constants.User.Dealer:
                        df.Visibility = System.Windows.Visibility.Collapsed;
                        cs.Visibility = System.Windows.Visibility.Visible;
                        dd.Visibility = System.Windows.Visibility.Collapsed;
                        break;
                }
            }
            catch (Exception errorInfo)
            {
                GeneralEvents.Reference.ShowLog("VISIBILITY_ERROR" + GetInnerException(errorInfo) + "DOT" + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
        }

        /// <summary>
        /// Called with the name of a report whose data has changed. The update is ignored while the
        /// terminal is locked, while IsFrmCustDnt is set, or when co's selected value is a
        /// different report, so only the report on screen is refreshed.
        /// </summary>
        public void UpdateReuestDataSource(string reportName)
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    return;
                }
                if (Constants.IsFrmCustDnt)
                    return;
                if (Utility.ConvertToString(co.SelectedValue).Equals(reportName))
                {
                    switch (reportName)
                    {
                        // The two named order reports skip the grid setup steps and load with
                        // fixed indexes 5 and 6, whatever co's selected index is.
                        case "FNO_ORDERREPORT":
                            UpdateMenuControl(reportName);
                            AddRtmText("RTM_TEXT_PREFIX" + reportName + "RTM_TEXT_SUFFIX");
                            LoadData(5);
                            break;
                        case "SUMMERY_ORDERREPORT":
                            UpdateMenuControl(reportName);
                            AddRtmText("RTM_TEXT_PREFIX" + reportName + "RTM_TEXT_SUFFIX");
                            LoadData(6);
                            break;
                        default:
                            // For any other report, the steps run in this order: menu, grid
                            // visibility, row selection, columns and result count, then the data
                            // load.
                            UpdateMenuControl(reportName);
                            SetGridVisibility(reportName);
                            SelectRow();
                            UpdateGridColumns(reportName);
                            DisplayResultCount(reportName);
                            // This row count is read before LoadData runs, so the empty-response
                            // log reflects the grid as it was before this reload.
                            if (dq.VisibleRowCount <= 0)
                            {
                                Logger.Logger.LogError(Constants.ClientCode, "EMPTY_RESPONSE_RECVD", Position4.EmptyResponse.Report);
                            }
                            // Unlike the two named reports, the load index here is co's current
                            // selected index.
                            LoadData(co.SelectedIndex);
                            UpdateOrderDatSource();
                            // The indexer returns null when no CompanyName column exists, and the
                            // check skips sorting in that case. When the column exists, the data
                            // is sorted descending by company name after every reload.
                            if (dq.Columns["CompanyName"] != null)
                            {
                                dq.Columns["CompanyName"].SortOrder = ColumnSortOrder.Descending;
                            }
                            break;
                    }
                    // Reset after each matching report update, whichever branch ran.
                    selectedTurnOverScrip = "STR_TURNCOVER";
                }
            }
            catch (Exception errorInfo)
            {
                GeneralEvents.RaiseErrorEvent(GeneralEvents.Reference, this, "REP_DATA_SOURCE_ERROR" + GetInnerException(errorInfo) + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
        }

        /// <summary>
        /// Marks every readable menu row in static data set 6 for the client: IsOpened is set to
        /// Collapsed and IsActive to Visible, storing Visibility values directly in the DataRow
        /// columns. An empty table returns at once.
        /// </summary>
        public void UpdateChild()
        {
            try
            {
                DataTable dtMenu = StaticDataRep.getStaticData(Constants.ClientCode, 6);
                if (dtMenu.Rows.Count == 0)
                {
                    return;
                }
                // DataTable.Select filters on the READ column. The comparison is case-insensitive
                // unless the table's CaseSensitive property has been set.
                DataRow[] result = dtMenu.Select("[READ] = 'TRUE'");
                foreach (DataRow dr in result)
                {
                    dr["IsOpened"] = System.Windows.Visibility.Collapsed;
                    dr["IsActive"] = System.Windows.Visibility.Visible;
                }
            }
            catch (Exception errorInfo)
            {
                GeneralEvents.Reference.ShowLog("REP_CHILD_REFERENCE_ERROR" + GetInnerException(errorInfo) + "DOT" + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
        }       

        /// <summary>
        /// Builds an OrderInfo from row rowHandler of dq. It returns null when the terminal is
        /// locked, when the handle is negative, when a non-spread row is not an accepted series, or
        /// when a spread row has zero net quantity. Otherwise it returns info, even if filling it
        /// threw partway and the exception was logged.
        /// </summary>
        private OrderInfo BuyAction(Constants.OrderType orderType, int rowHandler, bool showForm)
        {
            if (Constants.IsTerminalLocked)
            {
                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult MsgResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("ORDER_WINDOW_CAPTION", Constants.CLIMSConstants.ORDER_WINDOW_TEMP_DOWN, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return null;
            }

            // A negative handle means no usable data row is focused, so there is nothing to read.
            if (rowHandler < 0)
            {
                return null;
            }

            // Spread orders skip the series check below; every other order type has to pass it.
            if (orderType != Constants.OrderType.Spread)
            {
                string scripTypeString = Utility.ToString(Utility.ConvertToString(dq.GetCellValue(rowHandler, "Series")));
                // Accepted series are OPTIDX, OPTSTK, OPTCUR and CO; the empty block lets those
                // rows continue. For example, a FUTIDX row with orderType New shows the new-order
                // validation message and returns null.
                if ((Utility.Compare(Utility.ToString("OPTIDX"), scripTypeString)) || (Utility.Compare(Utility.ToString("OPTSTK"), scripTypeString)) || (Utility.Compare(Utility.ToString("OPTSTK"), scripTypeString)) || (Utility.Compare(Utility.ToString("OPTCUR"), scripTypeString)) || (Utility.Compare(Utility.ToString("CO"), scripTypeString)))
                { }
                else
                {
                    // Only New and Cancel show a message before returning null. Any other rejected
                    // order type returns null silently.
                    switch (orderType)
                    {
                        case Constants.OrderType.New:
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult BuyResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("NEW_ORDER_VALIDATION", "ORDER_VALIDATION_OPTION", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            gvFno.Focus();
                            break;
                        case Constants.OrderType.Cancel:
                            Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult SellResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("CANCEL_ORDER_VALIDATION", "ORDER_VALIDATION_OPTION", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            gvFno.Focus();
                            break;
                    }
                    return null;
                }
            }
            OrderInfo info = new OrderInfo();
            try
            {
                info.FullName = Utility.ConvertToString(dq.GetCellValue(rowHandler, "Symbol"));
                info.ShortName = Utility.GetShortName(Utility.ConvertToString(dq.GetCellValue(rowHandler, "Symbol")));
                info.ExchangeCode = Utility.ConvertToString(dq.GetCellValue(rowHandler, "ExchangeCode"));
                if (!Utility.IsNullOrEmpty(Utility.ConvertToString(dq.GetCellValue(rowHandler, "ExpiryDate"))))
                {
                    info.ExpiryDate = Utility.ConvertToString(dq.GetCellValue(rowHandler, "ExpiryDate"));
                }
                switch (orderType)
                {
                    case Constants.OrderType.Spread:
                        // Quantity is the absolute net quantity, so a NetQuantity of -50 gives 50.
                        // The sign is then used below to pick the trade direction.
                        info.Quantity = Math.Abs(Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "NetQuantity"))));
                        info.OrderType = Constants.OrderType.Spread;
                        info.ScripCode = Utility.ConvertToString(dq.GetCellValue(rowHandler, "ScripCode"));
                        info.ScripName = Utility.GetScripName((ScripMaster)MarketData.FetchScrip(info.ExchangeCode, info.ScripCode));
                        info.StgyRequestID = Utility.ConvertToString(dq.GetCellValue(rowHandler, "RequestId")); 
                        info.OrderTypeStatus = "ORDER_TYPE_NORMAL";
                        info.DurationTypeStatus = "VALIDITY_TYPEDAY";
                        info.ProductTypeStatus = "ORDER_TYPE_NORMAL";
                        // A flat position (net zero) cannot be spread. The message is suppressed
                        // while bs is true, but null is returned in both cases.
                        if (info.Quantity == 0)
                        {
                            if (!bs)
                            {
                                Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxResult MsgResult = Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.Show("SPREAD_ORDER_CAPTION", "EXIT_CHART_ERROR", Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, Pelralix.TradeTiger.CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            }
                            return null;
                        }
                        // Trade direction is the opposite of the position. For a PRODUCT_NORMAL
                        // row, +50 gives Sell and -50 gives Buy; any other product type gives
                        // MarginSell or MarginBuy for the same signs.
                        if (Utility.ConvertToString(dq.GetCellValue(rowHandler, "ProductType")).Equals("PRODUCT_NORMAL"))
                        {
                            if (Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "NetQuantity"))) > 0)
                            {
                                info.TradeType = Constants.OrderTradeType.Sell;
                            }
                            else
                            {
                                info.TradeType = Constants.OrderTradeType.Buy;
                            }
                        }
                        else if (Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "NetQuantity"))) > 0)
                        {
                            info.TradeType = Constants.OrderTradeType.MarginSell;
                        }
                        else
                        {
                            info.TradeType = Constants.OrderTradeType.MarginBuy;
                        }
                        // Spread orders reach cg with true only when showForm is false.
                        if (!showForm)
                        {
                            cg(info, true);
                        }
                        break;
                    default:                                                                   
                        string xx = Utility.ConvertToString(dq.GetCellValue(rowHandler, "OrderTrdType"));
                        // Enum.Parse throws for a name that is not an OrderTradeType member. The
                        // catch below logs it, and info is returned with only the fields set
                        // before that point.
                        info.TradeType = (Constants.OrderTradeType)Enum.Parse(typeof(Constants.OrderTradeType), xx);
                        info.ScripCode = Utility.ConvertToString(dq.GetCellValue(rowHandler, "ScripToken"));
                        info.ScripName = Utility.GetScripName((ScripMaster)MarketData.FetchScrip(info.ExchangeCode, info.ScripCode));
                        info.ExhangeOrderId = Utility.ConvertToString(dq.GetCellValue(rowHandler, "ExchangeOrderID"));
                        info.OrderType = orderType;
                        info.Userid = Utility.ConvertToString(dq.GetCellValue(rowHandler, "OrderUserId"));
                        info.ExecutedQty = Utility.ConvertToString(dq.GetCellValue(rowHandler, "TradedQuantity"));
                        info.DisQty = Utility.ConvertToString(dq.GetCellValue(rowHandler, "DisclosedQuantity"));
                        info.CloseoutOriginID = Utility.ConvertToString(dq.GetCellValue(rowHandler, "CloseOriginRequestID"));
                        info.GoodTillDaytest = Utility.ConvertToString(dq.GetCellValue(rowHandler, "GoodTillDays"));
                        info.OrderTypeStatus = Utility.ConvertToString(dq.GetCellValue(rowHandler, "OrderTypeStatus"));
                        info.DurationTypeStatus = Utility.ConvertToString(dq.GetCellValue(rowHandler, "DurationTypeStatus"));
                        info.TriggerPrice = Utility.ConvertToDouble(Utility.ConvertToString(dq.GetCellValue(rowHandler, "TriggerPrice")));
                        switch (orderType)
                        {
                            case Constants.OrderType.Cancel:
                                // The cancel quantity is the unfilled remainder: an order of 100
                                // with 40 traded gives 60. cg gets false only when showForm is
                                // false.
                                info.Quantity = Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "OrderTotalQuantity"))) - Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "TradedQuantity")));
                                if (!showForm)
                                {
                                    cg(info, false);
                                }
                                break;
                            case Constants.OrderType.New:
                                // New uses the same remainder but calls cg with true whenever cg
                                // is non-null, whatever showForm is. Any order type other than
                                // Cancel and New leaves Quantity unset.
                                info.Quantity = Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "OrderTotalQuantity"))) - Utility.ToInt(Utility.ConvertToString(dq.GetCellValue(rowHandler, "TradedQuantity")));
                                if (cg != null)
                                {
                                    cg(info, true);
                                }
                                break;
                        }
                        break;
                }
            }
            catch (Exception errorInfo)
            {
                // Unlike the other handlers, this log line includes the whole exception text
                // rather than just the inner exception.
                GeneralEvents.Reference.ShowLog("ORDER_GRID_DATA_ERROR" + Utility.ConvertToString(errorInfo) + Pelralix.TradeTiger.Logger.Exceptions.GetStackTrace(errorInfo));
            }
            return info;
        }
    }
}
