/*
 * Event handlers for an admin order report: they relabel trail-history grid headers, build a DP
 * transfer request from the focused row, look up clients by client or terminal ID, check scrip
 * availability, square off or pull back a focused order, pin key columns around sorting and open a
 * user selection dialog. Most handlers read the focused row through gv.FocusedRowHandle and
 * dy.GetCellValue, so a data row must be focused and carry the named columns. Outcomes leave
 * through the onTransferHandler and i delegates, Create_Package, Handle_ReportAction and shared
 * static flags in Constants and ReportData. Exceptions are caught locally and either shown in a
 * message box or written to the user log.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderReport;
using DevExpress.Xpf.Bars;
using DevExpress.Xpf.Grid;
using Pelralix.TradeTiger.TS.Equity;
using CheckBox = System.Windows.Controls.CheckBox;
using ComboBox = System.Windows.Controls.ComboBox;
using UserControl = System.Windows.Controls.UserControl;
using System.Linq;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        #region Event Handlers

        /// <summary>
        /// Replaces the header text of up to six columns once the grid has generated them; each
        /// column is renamed only if present, so grids without some of these columns are left
        /// partly relabelled rather than failing.
        /// </summary>
        private void grdTrailHistory_ColumnsPopulated(object sender, RoutedEventArgs e)
        {
            try
            {
                // The grid comes from the sender, so the handler can serve any GridControl; a
                // sender of another type ends the handler silently.
                var grdCtrl = sender as GridControl;
                if (grdCtrl == null) return;
                if (grdCtrl.Columns[LocConstants.ColExchType] != null) grdCtrl.Columns[LocConstants.ColExchType].Header = LocConstants.HdrExchType;
                if (grdCtrl.Columns[LocConstants.ColOrdType] != null) grdCtrl.Columns[LocConstants.ColOrdType].Header = LocConstants.HdrOrdType;
                if (grdCtrl.Columns[LocConstants.ColGalvetroTransNo] != null) grdCtrl.Columns[LocConstants.ColGalvetroTransNo].Header = LocConstants.HdrTransNo;
                if (grdCtrl.Columns[LocConstants.ColScripDesc] != null) grdCtrl.Columns[LocConstants.ColScripDesc].Header = LocConstants.HdrScripDesc;
                if (grdCtrl.Columns[LocConstants.ColUserID] != null) grdCtrl.Columns[LocConstants.ColUserID].Header = LocConstants.HdrUserID;
                if (grdCtrl.Columns[LocConstants.ColR12Login] != null) grdCtrl.Columns[LocConstants.ColR12Login].Header = LocConstants.HdrR12Login;
            }
            catch (Exception ex)
            {
                // Failures are shown to the user with the exception message and stack trace
                // appended after the format prefix.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, string.Concat(CGlobalVariables.EX_FORMAT_EX, ex.Message, "\n", ex.StackTrace));
            }
        }

        /// <summary>
        /// Opens the DP transfer dialog for the focused row and, when the user confirms, builds a
        /// DpTransferNCBC request and passes its string form to onTransferHandler; nothing happens
        /// without a focused data row or when the scrip is missing from the exchange's scrip
        /// master.
        /// </summary>
        private void btnTransfer_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gv.FocusedRowHandle >= 0)
                {
                    // IsAval already shows its own message when the scrip is missing, so this only
                    // needs to stop.
                    if (IsAval(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColExchangeCode).ToString(), dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColScripName).ToString()) == false)
                        return;

                    // The dialog is created on demand, and the finally block clears the field, so
                    // every click gets a fresh dialog.
                    if (objDpTransfer == null) objDpTransfer = new DpTransfer();

                    bool IsBse = false;
                    if (dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColExchangeCode).ToString() == ExchangeDescription.BSE)
                        IsBse = true;

                    // Transferable quantity starts as the sliced total minus the absolute traded
                    // quantity, e.g. sliced total 100 and traded -30 gives 70; with traded 0 it is
                    // the sliced total as shown.
                    string strQtyTrans = "0";
                    long qty = Converter.ToInt64(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColTradedQty).ToString());
                    if (qty != 0)
                    {
                        strQtyTrans = Converter.ConvertToString(Converter.ToInt64(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColSlicedTotQty).ToString()) - Math.Abs(qty));
                    }
                    else
                    {
                        strQtyTrans = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColSlicedTotQty).ToString();
                    }
                    long valQty = Converter.ToInt64(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColQty).ToString());
                    // A positive ColQty value also comes off: sliced 100, qty 20, traded 30 gives
                    // 100-20-30 = 50, but with traded -30 the traded part is not subtracted and
                    // the result is 80; a ColQty of zero or less leaves the earlier value.
                    if (valQty > 0)
                    {
                        if (qty > 0)
                            strQtyTrans = Converter.ConvertToString(Converter.ToInt64(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColSlicedTotQty).ToString()) - Math.Abs(valQty) - Math.Abs(qty));
                        else
                            strQtyTrans = Converter.ConvertToString(Converter.ToInt64(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColSlicedTotQty).ToString()) - Math.Abs(valQty));
                    }

                    // The dialog receives the BSE flag, scrip name, the computed transferable
                    // quantity and the ColQty value, all as strings.
                    objDpTransfer.LoadDpTransDetails(new DpTransDetails(IsBse, dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColScripName).ToString(), strQtyTrans, valQty.ToString()));

                    bool? result = objDpTransfer.ShowDialog();

                    // Only an explicit OK (true) sends a request; false or a dialog closed without
                    // a result (null) ends the click.
                    if (result == true)
                    {
                        // The request ID is the same 1148 page value used for PageCnt with the
                        // secondary request ID appended.
                        string reqNo = 1148.ToString() + CConstants.SECONDARY_REQUESTID;

                        OrderReportHeader reportHeader = new OrderReportHeader
                        {
                            SessionId = Constants.SessionID.ToString(),
                            PageCnt = 1148.ToString(),
                            RequestId = reqNo,
                            TargetSenderId = LocConstants.SCANCODE_TBS,
                            ValueAdded1 = LocConstants.NTC,
                            ValueAdded2 = LocConstants.NTC,
                            ValueAdded3 = "",
                            MsgType = CConstants.SECONDARY_REQUESTID
                        };

                        DpTransferNCBC dpNcbcCharge = new DpTransferNCBC();
                        dpNcbcCharge.ReqInformation = reportHeader;

                        // The client ID source follows the preferences: CustID takes the row's
                        // client ID directly, otherwise S2kID maps the row's terminal ID to a
                        // client code; CustID wins when both are set.
                        if (AdminAppPreferences.Default.CustID == true)
                        {
                            if (dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColClientID) != null)
                                dpNcbcCharge.ClientId = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColClientID).ToString();
                        }
                        else if (AdminAppPreferences.Default.S2kID == true)
                        {
                            string S2kid = string.Empty;
                            if (dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColTerminalID) != null)
                            {
                                S2kid = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColTerminalID).ToString();
                            }

                            // Takes the CLICode of the first client whose trimmed terminal ID
                            // equals the row's terminal ID, which stays empty when the cell is
                            // null.
                            dpNcbcCharge.ClientId = GetCustomerDetailsS2kid(S2kid).CLICode;
                        }
                        // The request is only sent when a client ID was found; with neither
                        // preference set, ClientId keeps whatever DpTransferNCBC starts with.
                        if (dpNcbcCharge.ClientId != null)
                        {
                            dpNcbcCharge.DPId = "0";
                            dpNcbcCharge.TotalQty = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColTotalQty).ToString();
                            dpNcbcCharge.ExchangeType = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColQty).ToString();
                            dpNcbcCharge.ExchangeCode = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColScripName).ToString();
                            dpNcbcCharge.CM = dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColExchangeCode).ToString();
                            dpNcbcCharge.DPMARGIN = "0";
                            // BenefCode and DP come from the dialog's two text boxes; the other
                            // fields come from the focused row or are fixed to "0", and IsDGTD
                            // repeats the client ID.
                            dpNcbcCharge.BenefCode = objDpTransfer.txtDPMargin.Text;
                            dpNcbcCharge.DP = objDpTransfer.txtDp.Text;
                            dpNcbcCharge.IsDGTD = dpNcbcCharge.ClientId;
                            dpNcbcCharge.FirmDPBenfCode = "0";
                            // These shared values are set before the handler is raised, so code
                            // run by the handler and by Handle_ReportAction already sees them.
                            Constants.isPlacedFromRep = true;
                            ReportData.LastCashRequestID = reqNo;
                            // Without a subscriber no request leaves this control, yet the
                            // DP_Transfer report action below still runs.
                            if (onTransferHandler != null)
                                onTransferHandler(dpNcbcCharge.ToString());
                            Handle_ReportAction(Constants.eUserAction.DP_Transfer);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here go to the user log only, so a failed transfer shows no message box.
                GeneralEvents.Reference.OnUserLogEvent(this, string.Concat(ex.Message, ex.StackTrace));
            }
            finally { objDpTransfer = null; }
        }

        /// <summary>
        /// Returns the first client whose trimmed ClientID equals custid exactly; custid itself is
        /// not trimmed and the match is case sensitive; returns null when nothing matches or when
        /// the lookup throws, which is logged.
        /// </summary>
        public static AdminUserInfo GetCustomerDetailsCustid(string custid)
        {
            //method to get Customer details from list of clients present in UserInfo class.
            try
            {
                return UserInfo.ClientList.FirstOrDefault(CustomerList => CustomerList.ClientID.Trim() == custid);
            }
            catch (Exception ex) { GeneralEvents.Reference.OnUserLogEvent(null, ex.ToString()); }
            return null;
        }

        /// <summary>
        /// Same lookup as GetCustomerDetailsCustid but on the trimmed TerminalID; null on no match
        /// or on an exception.
        /// </summary>
        public static AdminUserInfo GetCustomerDetailsS2kid(string S2kid)
        {
            //method to get Customer details from list of clients present in UserInfo class.
            try
            {
                return UserInfo.ClientList.FirstOrDefault(CustomerList => CustomerList.TerminalID.Trim() == S2kid);
            }
            catch (Exception ex) { GeneralEvents.Reference.OnUserLogEvent(null, ex.ToString()); }
            return null;
        }

        /// <summary>
        /// Detaches the data context before calling Clear, so the grid is no longer bound when it
        /// is cleared.
        /// </summary>
        public void ClearDataSource()
        {
            dy.DataContext = null;
            Clear(dy);
        }

        /// <summary>
        /// Returns true only when the exchange is BSE or NSE and the reverse scrip master for that
        /// exchange has the scrip; a missing scrip shows a message and returns false, any other
        /// exchange returns false with no message, and exceptions are logged and return false.
        /// </summary>
        public bool IsAval(string exchange, string scripName)
        {
            try
            {
                switch (exchange)
                {
                    case ExchangeDescription.BSE:
                        if (MarketData.ReverseBCScripMaster.Get(scripName))
                            return true;
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("This Scrip Is Not Available In BSE Script Master.Pls Confirm Script Master Are Updated");
                        break;
                    case ExchangeDescription.NSE:
                        if (MarketData.ReverseNCScripMaster.Get(scripName))
                            return true;
                        CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("This Scrip Is Not Available In NSE Script Master.Pls Confirm Script Master Are Updated");
                        break;
                }
                return false;
            }
            catch (Exception ex) { GeneralEvents.Reference.OnUserLogEvent(null, ex.ToString()); return false; }
        }


        /// <summary>
        /// Square off from the button needs a focused row, a passing ValidateControlTrade and at
        /// least one live order before Create_Package is called with the admin square-off type;
        /// with no live orders the user is told why.
        /// </summary>
        private void btnSqOffCtrlTrade_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gv.FocusedRowHandle < 0 || gv.FocusedRowData == null)
                    return;

                if (ValidateControlTrade() == false) return;

                if (ReportData.LiveOrderCount > 0)
                {
                    Create_Package(1, aa, dtReportChild, OrderType.AdminSquareOff);
                }
                else
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult resul = CustomMessageBox.CustomMessageBox.Show(("Cannot make Square off due to no live orders"), ("Info"), CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                }
            }
            catch (Exception ex)
            {
                // Errors are shown with a control-trade prefix followed by message and stack
                // trace.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, "Error while Control trade" + "\n" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// The admin control-trade preference is checked first, then the grid must have no selected
        /// item; each failure shows its own info message and returns false.
        /// </summary>
        private bool ValidateAdminSqOff()
        {
            //check admin preference
            if (!IsControlTradeEnabled(LocConstants.CHL_ADMIN))
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Admin preference to enable control trade is disabled", "Info", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return false;
            }

            if (dy.SelectedItem != null)
            {
                CustomMessageBox.CustomMessageBox.MessageBoxResult resul = CustomMessageBox.CustomMessageBox.Show("Please Unselect Grid Records & Try Again.", "Info", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                return false;
            }

            return true;
        }


        /// <summary>
        /// While a selected item exists, the key columns are unpinned before sorting starts and
        /// pinned to the left again in gridControl_EndSorting.
        /// </summary>
        private void gridControl_StartSorting(object sender, RoutedEventArgs e)
        {
            if (dy.SelectedItem != null)
                ChangeColumnSortOrder(FixedStyle.None);
        }

        /// <summary>
        /// Despite the name, this sets the Fixed style of key columns rather than sort order;
        /// Summary pins exchange code, executed qty, price and exchange order status, the detail
        /// type pins only exchange code and executed qty, and both add the client or terminal ID
        /// column chosen by preference.
        /// </summary>
        private void ChangeColumnSortOrder(FixedStyle order)
        {
            try
            {
                string reportType = bv.SelectedItem.ToString();
                string reportFilter;
                // Other report types, and filters outside the six listed, leave column pinning
                // unchanged.
                if (reportType == "Summary")
                {
                    reportFilter = bx.SelectedItem.ToString();
                    if (reportFilter == "Live" || reportFilter == "All" || reportFilter == "Executed" || reportFilter == "DP Pending" || reportFilter == "Liquidated" || reportFilter == "Closed")
                    {
                        foreach (string col in new String[] { LocConstants.ColExchangeCode, LocConstants.ColExecQty, LocConstants.ColPrice, LocConstants.ColExchOrdStatus })
                            if (dy.Columns[col] != null) dy.Columns[col].Fixed = order;
                        if (AdminAppPreferences.Default.CustID == true)
                        {
                            if (dy.Columns[LocConstants.ColClientID] != null)
                                dy.Columns[LocConstants.ColClientID].Fixed = order;
                        }
                        else if (AdminAppPreferences.Default.S2kID == true)
                        {
                            if (dy.Columns[LocConstants.ColTerminalID] != null)
                                dy.Columns[LocConstants.ColTerminalID].Fixed = order;
                        }
                    }
                }
                else if (reportType == LocConstants.REPORT_TYPE_DETAIL)
                {
                    reportFilter = bx.SelectedItem.ToString();
                    if (reportFilter == "Live" || reportFilter == "All" || reportFilter == "Executed" || reportFilter == "DP Pending" || reportFilter == "Liquidated" || reportFilter == "Closed")
                    {
                        foreach (string col1 in new String[] { LocConstants.ColExchangeCode, LocConstants.ColExecQty })
                            if (dy.Columns[col1] != null)
                                dy.Columns[col1].Fixed = order;
                        if (AdminAppPreferences.Default.CustID == true)
                        {
                            if (dy.Columns[LocConstants.ColClientID] != null)
                                dy.Columns[LocConstants.ColClientID].Fixed = order;
                        }
                        else if (AdminAppPreferences.Default.S2kID == true)
                        {
                            if (dy.Columns[LocConstants.ColTerminalID] != null)
                                dy.Columns[LocConstants.ColTerminalID].Fixed = order;
                        }
                    }
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseOnShowMessageBox(this, string.Concat("Error while changing grid column sort order ", ex.Message, "\n", ex.StackTrace)); }
        }

        /// <summary>
        /// Pins the key columns back to the left after sorting, only when an item is selected,
        /// matching gridControl_StartSorting.
        /// </summary>
        private void gridControl_EndSorting(object sender, RoutedEventArgs e)
        {
            try
            {
                if (dy.SelectedItem != null)
                {
                    ChangeColumnSortOrder(FixedStyle.Left);
                }
            }
            catch (Exception ex) { GeneralEvents.Reference.RaiseOnShowMessageBox(this, string.Concat("Error while changing grid column sort order ", ex.Message, "\n", ex.StackTrace)); }
        }

        /// <summary>
        /// The context menu square off goes through ModifyOrder with the admin square-off type.
        /// </summary>
        private void mnuSquareOff_ItemClick(object sender, ItemClickEventArgs e)
        {
            ModifyOrder(Constants.OrderType.AdminSquareOff);
        }

        /// <summary>
        /// Builds an OrderInfo from the focused row and hands it to the i delegate as a pull-back
        /// request; a locked terminal, a missing focused row, a failed branch validation, a blocked
        /// transaction state, a cancelled confirmation or a disabled control-trade preference stops
        /// it first.
        /// </summary>
        private void ModifyOrder(Constants.OrderType orderType)
        {
            try
            {
                if (Constants.IsTerminalLocked)
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Square Off/Control Trade cannot be performed, Terminal is locked.", ApplicationConstants.TITLE_REPORTS, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    return;
                }

                if (gv.FocusedRowHandle < 0 || gv.FocusedRowData == null)
                    return;

                // For a branch client, or a branch terminal when the grid has no client ID column,
                // ValidateColumn must also pass; ValidateColumn is never called for other clients.
                if (dy.Columns[LocConstants.ColClientID] != null)
                {
                    if (CGlobalVariables.BranchClientIDs.Contains(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColClientID).ToString()) && ValidateColumn() == false)
                        return;
                }
                else if (dy.Columns[LocConstants.ColTerminalID] != null)
                {
                    if (CGlobalVariables.BranchTerminalIDs.Contains(dy.GetCellValue(gv.FocusedRowHandle, LocConstants.ColTerminalID).ToString()))
                    {
                        if (ValidateColumn() == false) return;
                    }
                }
                int focusedRow = gv.FocusedRowHandle;
                if (focusedRow < 0) return;
                OrderInfo order = new OrderInfo();
                String txaction = String.Empty;
                txaction = dy.GetCellValue(focusedRow, LocConstants.ColTxAction).ToString().Trim();
                order.ChannelCode = dy.GetCellValue(focusedRow, LocConstants.ColCHL).ToString().Trim();
                order.LockChannelCode = dy.GetCellValue(focusedRow, LocConstants.ColLockCHL).ToString().Trim();

                // Rows whose action contains CONFIRM, or that are locked by the admin or RMS
                // channel, may go on only when the action is MODIFY, SUBMIT, INPROCESS, MOD_PB_REJ
                // or CONFIRM, compared case insensitively; e.g. an admin-locked row with another
                // action ends here.
                if (txaction.Trim().Contains("CONFIRM") || (order.LockChannelCode == LocConstants.LOCKCHL_ADMIN || order.LockChannelCode == LocConstants.LOCKCHL_RMS))
                {
                    if (string.Compare(txaction, "MODIFY", true) != 0 && string.Compare(txaction, "SUBMIT", true) != 0 && string.Compare(txaction, "INPROCESS", true) != 0
                        && string.Compare(txaction, "MOD_PB_REJ", true) != 0 && string.Compare(txaction, "CONFIRM", true) != 0)
                    {
                        // Only the admin square-off type explains the refusal and commits pending
                        // grid edits; other types return silently.
                        if (orderType == Constants.OrderType.AdminSquareOff)
                        {
                            CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("Request Is Already Raised,Please Check CXL/Modify Report.", "Info", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                            var temp = gv.CommitEditing();
                        }
                        return;
                    }
                }
                try
                {
                    CustomMessageBox.CustomMessageBox.MessageBoxResult result = CustomMessageBox.CustomMessageBox.Show("Do You Want To Pull Back The Order?", "Confirmation", CustomMessageBox.CustomMessageBox.MessageBoxButton.OKCancel, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                    // Either Cancel or No aborts before any order field beyond the channel codes
                    // is filled.
                    if (result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel || result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No) return;

                    order.Exchange = dy.GetCellValue(focusedRow, LocConstants.ColExchangeCode).ToString();
                    order.ScripName = dy.GetCellValue(focusedRow, LocConstants.ColScripName).ToString();
                    order.NewOrderStatus = (Constants.NewOrderStatus.PB_PENDING);
                    order.ClientCode = dy.GetCellValue(focusedRow, LocConstants.ColClientID).ToString();
                    order.TerminalID = dy.GetCellValue(focusedRow, LocConstants.ColTerminalID).ToString();
                    // The scrip code is looked up by name in the reverse scrip master of the row's
                    // exchange.
                    order.ScripCode = MarketData.GetReverseScripMaster(order.Exchange).GetScripCode(order.ScripName);
                    order.ActionType = orderType;
                    order.ExchangeSegment = AdminAppPreferences.ExchangeSegment(order.ChannelCode);
                    string exchOrdStatus = dy.GetCellValue(focusedRow, LocConstants.ColExchOrdStatus).ToString();
                    order.ExchangeOrderStatus = StringUtils.ConvertStringToExchangeOrderStatus(exchOrdStatus);
                    order.ExpiryDate = dy.GetCellValue(focusedRow, LocConstants.ColExpiryDate).ToString();
                    order.StrikePrice = dy.GetCellValue(focusedRow, LocConstants.ColStrikePrice).ToString();
                    order.Provider = (int)dy.GetCellValue(focusedRow, LocConstants.ColProvider);
                    order.OptionType = dy.GetCellValue(focusedRow, LocConstants.ColOptionType).ToString();
                    order.ModifiedRemainingVolume = dy.GetCellValue(focusedRow, LocConstants.ColPendingQty).ToString();
                    order.UserName = dy.GetCellValue(focusedRow, LocConstants.ColUserName).ToString();
                    order.Remarks = dy.GetCellValue(focusedRow, LocConstants.ColComments).ToString();
                    order.TraderID = dy.GetCellValue(focusedRow, LocConstants.ColTraderName).ToString();
                    order.OrderStatus = dy.GetCellValue(focusedRow, LocConstants.ColOrdStatus).ToString();
                    order.LimitPrice = dy.GetCellValue(focusedRow, LocConstants.ColLimitPrice).ToString();
                    // A market price on an admin-channel row is sent as zero limit, price and
                    // trigger; all other rows send the row's limit price as price together with
                    // the row's trigger price.
                    if (order.LimitPrice == LocConstants.PRICE_MARKET && dy.GetCellValue(focusedRow, LocConstants.ColCHL).ToString().Trim() == LocConstants.CHL_ADMIN.ToUpper())
                    {
                        order.LimitPrice = LocConstants.PRICE_ZERO;
                        order.Price = LocConstants.PRICE_ZERO;
                        order.TriggerPrice = "0";
                    }
                    else
                    {
                        order.Price = dy.GetCellValue(focusedRow, LocConstants.ColLimitPrice).ToString();
                        order.TriggerPrice = dy.GetCellValue(focusedRow, LocConstants.ColTriggerPrice).ToString();
                    }
                    // An empty or null trigger price is normalised to "0".
                    if (string.IsNullOrEmpty(order.TriggerPrice))
                    {
                        order.TriggerPrice = "0";
                    }
                    order.Quantity = Convert.ToInt32(dy.GetCellValue(focusedRow, LocConstants.ColOrderQty).ToString());
                    // CONFIRM and partial rows get zero disclosed qty, min fill and stop loss;
                    // SUBMIT and INPROCESS rows also get a zero strike price; other actions keep
                    // the OrderInfo defaults.
                    if (txaction == "CONFIRM" || txaction == LocConstants.TX_PARTIAL)
                    {
                        order.DisclosedQty = "0";
                        order.MinFillQty = "0";
                        order.StopLossPrice = "0";
                    }
                    else if (txaction == "SUBMIT" || txaction == "INPROCESS")
                    {
                        order.DisclosedQty = "0";
                        order.MinFillQty = "0";
                        order.StopLossPrice = "0";
                        order.StrikePrice = "0";
                    }
                    // The parent status sets the shared Constants.IsParenetgotExe flag, which
                    // stays set for later code until the next call here.
                    order.ParentOrderStatus = GetParentOrderStatus(dy.GetCellValue(focusedRow, LocConstants.ColTxAction).ToString());
                    if (order.ParentOrderStatus == LocConstants.STATUS_EXECUTED)
                    {
                        Constants.IsParenetgotExe = true;
                    }
                    else
                    {
                        Constants.IsParenetgotExe = false;
                    }
                    // For square off the quantity set above is replaced: a CONFIRM row sends order
                    // qty minus pending qty, e.g. 100 - 40 = 60, any other row the full order qty.
                    if (orderType == Constants.OrderType.AdminSquareOff)
                    {
                        if (txaction.Trim().Contains("CONFIRM"))
                        {
                            order.Quantity = Convert.ToInt32(dy.GetCellValue(focusedRow, LocConstants.ColOrderQty).ToString()) - Convert.ToInt32(dy.GetFocusedRowCellValue(LocConstants.ColPendingQty).ToString());
                        }
                        else
                        {
                            order.Quantity = Convert.ToInt32(dy.GetCellValue(focusedRow, LocConstants.ColOrderQty).ToString());
                        }
                        // The Ignite channel is mapped to its channel code constant; other channel
                        // values pass through unchanged.
                        if (dy.GetCellValue(focusedRow, LocConstants.ColOrderChannel).ToString() == LocConstants.CHL_IGNITE)
                        {
                            order.OrderChannel = Constants.IgniteChannelCode;
                        }
                        else
                        {
                            order.OrderChannel = dy.GetCellValue(focusedRow, LocConstants.ColOrderChannel).ToString();
                        }
                        // The order is sent only when i has a subscriber and control trade is
                        // enabled for the row's channel; with no subscriber nothing happens and no
                        // message is shown.
                        if (i != null)
                        {
                            if (IsControlTradeEnabled(order.ChannelCode))
                            {
                                i(order, false);
                            }
                            else
                            {
                                CustomMessageBox.CustomMessageBox.MessageBoxResult result1 = CustomMessageBox.CustomMessageBox.Show("Admin preference to enable control trade is disabled", "Info", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Information);
                                var temp = gv.CommitEditing();
                            }
                        }
                    }
                    else GeneralEvents.Reference.RaiseOnShowMessageBox(this, string.Concat(LocConstants.MSG_INVALID_ACTION, orderType.ToString()));
                }
                catch (Exception ex) { GeneralEvents.Reference.RaiseOnShowMessageBox(this, string.Concat("Error while Modifying", ex.Message, "\n", ex.StackTrace)); }
            }
            catch (Exception ex)
            {
                // Errors raised before the confirmation prompt, such as a missing cell value, are
                // reported here with the same text as the inner handler.
                GeneralEvents.Reference.RaiseOnShowMessageBox(this, string.Concat("Error while Modifying", ex.Message, "\n", ex.StackTrace));
            }
        }

        /// <summary>
        /// Opens the user selection dialog modally with the main window as owner and reads
        /// SelectedUserIDs only when the dialog returns true; Dispatcher.Invoke runs this
        /// synchronously on the control's dispatcher thread.
        /// </summary>
        private void mnuControlTrade_ItemClick(object sender, ItemClickEventArgs e)
        {
            string strUserIDFinal = string.Empty;
            var userSelectionWindow = new UC_UserSelectionWindow();
            userSelectionWindow.Title = LocConstants.TITLE_USER_SELECTION;
            Dispatcher.Invoke(new MethodInvoker(() =>
            {
                userSelectionWindow.Owner = CGlobalVariables.MainWindow;
                if (userSelectionWindow.ShowDialog() == true)
                {
                    strUserIDFinal = userSelectionWindow.SelectedUserIDs;
                }
            }), new object[0]);
        }
        #endregion
    }
}
