/*
 * Turns a report key or menu option into one action on the admin report grid `dy`. The action may
 * place, modify, convert or cancel orders, open an EMF, scrip-info, market-picture or
 * order-details window, refresh the report, or pass on the selected client. Most cases run their
 * own chain of guards, such as a busy report, a member-scheme connection or password and client
 * checks, and return quietly at the first one that fails. Each case then builds an IOrder or a
 * list of rows from the focused or visible grid rows and hands it to helpers such as
 * DoPlaceOnlineOrder, CancelEquityOrders or objOrderManager.OrderGenerateStatus. The split between
 * equity and derivative work comes from the row's exchange column or from the cmbExchange
 * selection.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Shapes;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System.IO;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.OrderReport;
using GrdCtrl = DevExpress.Xpf.Grid.GridControl;

namespace Pelralix.TradeTiger.AdminReport
{
    /// <summary>
    /// Interaction logic for AdminReportRep.xaml
    /// </summary>
    public partial class AdminReportRep : UserControl
    {
        #region private function

        /// <summary>
        /// MethodOn Action Ctrl Mail
        /// </summary>
        /// <param name="reportOption"></param>
        private void ExecCtrlMail(ReportOptions reportOption)
        {
            // The try wraps the whole switch, so an exception thrown by any helper or conversion
            // in any case is logged by the catch below. When that happens, the rest of that case
            // is skipped and nothing is rethrown to the caller.
            try
            {
                // These two locals are scratch values shared by several cases, because all switch
                // sections share one scope. Each case assigns them before it reads them, so no
                // value carries over from one case to another.
                DataRowView drSelected = null;
                string strExchange = null;

                // Invocating report on key press
                IExecute iExecute = ExecuteFactory.GetExecute(reportOption);

                // There is no default section, so a ReportOptions value not listed here does
                // nothing.
                switch (reportOption)
                {
                    // Bulk placement runs only when the grid has at least one visible row. With
                    // zero rows the user and broker-password checks are never shown, and the case
                    // ends with no message.
                    case ReportOptions.CtrlB:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount > 0)
                        {
                            if (!IsUserValidated())
                                return;
                            if (!IsBrokerPassValidated(null))
                                return;
                            // DataTable is a reference type, so these locals point to the same
                            // DtReport and dtReportChild tables rather than to copies.
                            DataTable dtTemp = DtReport;
                            DataTable dtReportChildTemp = this.dtReportChild;
                            // Only a central admin with at least one mapped client reaches the
                            // multi-equity place-order flow, with OrderType.None. Every other user
                            // gets a tuple of true, the CentralAdminAccessDenied text and a null
                            // order. The same tuple shape recurs below: true with a message and no
                            // order, or false with an empty text and a built order.
                            if (Utility.ApplicationMode == Constants.User.CentralAdmin && Utility.MappedClientCount > 0)
                                this.DoSetAdminValueOnPlaceOrder(ReportsName.PlaceOrderMultipleEquityReport, dtTemp, dtReportChildTemp, OrderType.None);
                            else
                            {
                                Tuple<bool, string, IOrder> objPlaceOrder = new Tuple<bool, string, IOrder>(true, Constants.CentralAdminAccessDenied, null);
                                DoPlaceOnlineOrder(objPlaceOrder, OrderInvoke.ExecuteFromReport);
                            }
                        }
                        break;
                    // Sells from the focused row. It checks the order-management password and the
                    // row's client before it decides which row the sell is placed against.
                    case ReportOptions.CtrlS:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (!IsordermanagementPassvalidated())
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected != null)
                        {
                            // From here drCurrGrdRow can be swapped for another row or set to
                            // null, and the checks at the end of this case act on whichever row it
                            // holds then.
                            DataRow drCurrGrdRow = drSelected.ToDataRow();
                            if (!IsClientValid(drCurrGrdRow[MCon._str_colClientId].ToString()))
                                return;

                            string strCompInstrumentToken = drCurrGrdRow[MCon._str_colCompositeInstrumentToken].ToString();

                            // The counterparty name is upper-cased before the
                            // EmptySell/ExternalSell test. A row that fails this test, or the
                            // product or order-source tests below, keeps the focused row itself as
                            // the row to sell.
                            if (drCurrGrdRow[MCon._str_colCpName].ToString().ToUpper() == Constants.EmptySell || drCurrGrdRow[MCon._str_colCpName].ToString().ToUpper() == Constants.ExternalSell)
                            {
                                // The MTF branch is taken only when the scrip code converts to an
                                // integer greater than zero. An NRML product passes whatever its
                                // scrip code is.
                                if (drCurrGrdRow[MCon._str_colProduct].ToString().ToUpper() == Constants.NRML || (drCurrGrdRow[MCon._str_colProduct].ToString().ToUpper() == Constants.MTF && Conversion.ConvertStringToInteger(drCurrGrdRow[MCon._str_colScripCode].ToString()) > 0))
                                {
                                    if (drCurrGrdRow[MCon._str_colOrderSource].ToString().ToUpper() == Constants.Empty)
                                    {
                                        // This is the field this.dtReportChildTemp, not the local
                                        // of the same name in the CtrlB case. Only the first
                                        // matching child row, drTemp[0], is read.
                                        DataRow[] drTemp = this.dtReportChildTemp.Select(Constants.TokenFilterPrefix + strCompInstrumentToken + Constants.TokenFilterSuffix);
                                        if (drTemp.Length > 0)
                                        {
                                            // For example, if the child row's available-quantity
                                            // value converts to 0, the row becomes null and the
                                            // ExternalSell proceed message path below is taken. If
                                            // it holds 5, the row is replaced by GridRowFiltered
                                            // for the same token.
                                            if (Conversion.ConvertStringToDecimal(drTemp[0][MCon._str_colAvailableQuantityExpression].ToString()) == 0)
                                            {
                                                drCurrGrdRow = null;
                                            }
                                            else
                                                drCurrGrdRow = GridRowFiltered(strCompInstrumentToken);
                                        }
                                        else
                                            drCurrGrdRow = GridRowFiltered(strCompInstrumentToken);
                                    }
                                }
                            }

                            // A null here comes either from a zero available quantity or from
                            // GridRowFiltered returning null. Both cases end in the
                            // proceed-message tuple and return without placing a sell against a
                            // row.
                            if (drCurrGrdRow == null)
                            {
                                Tuple<bool, string, IOrder> objPlaceOrder = new Tuple<bool, string, IOrder>(true, Constants.ExternalSellProceed, null);
                                DoPlaceOnlineOrder(objPlaceOrder, OrderInvoke.ExecuteFromReport);
                                return;
                            }
                            else
                            {
                                // The flag is set from ShowConfirmation just before the call, so
                                // it holds the current setting while DoSetAdminValueOnPlaceOrder
                                // runs for the sell.
                                this.IsMsgBoxReturnYes = ShowConfirmation;
                                DoSetAdminValueOnPlaceOrder(drCurrGrdRow, OrderType.Sell);
                            }
                        }
                        break;
                    // Insert and Delete share this code, and the option only picks which EMF
                    // report opens. Unlike most cases, there is no busy-report check here.
                    case ReportOptions.Insert:
                    case ReportOptions.Delete:
                        if (!IsValidMemberSchemeConnected())
                            return;
                        string strClientCode = null;
                        // The client code depends on the application mode. A trader uses the
                        // profile ClientCode and a reference user uses ReferenceClientCode. A
                        // central admin uses the focused row's ClientCode when advance orders are
                        // enabled, or ReferenceClientCode when they are not. Any other mode, or a
                        // central admin with no focused row, passes null.
                        if (Utility.ApplicationMode == Constants.User.Trader)
                            strClientCode = UserProfile.ClientCode;
                        else if (Utility.ApplicationMode == Constants.User.ReferenceUser)
                            strClientCode = UserProfile.ReferenceClientCode;
                        else if (Utility.ApplicationMode == Constants.User.CentralAdmin)
                        {
                            if (SettingsHandler.GetSettings().IsAdvanceOrderEnabled)
                            {
                                drSelected = this.dy.GetFocusedRow() as DataRowView;
                                if (drSelected != null)
                                    strClientCode = drSelected.ToDataRow()[MCon._str_colClientCode].ToString();
                            }
                            else
                                strClientCode = UserProfile.ReferenceClientCode;
                        }
                        WndEMFReport frmEMFReport = ReportHandler.EMFReport(reportOption == ReportOptions.Insert ? ReportsName.PlaceOrderEMFInsertReport : ReportsName.PlaceOrderEMFDeleteReport, strClientCode);
                        // OnSell is wired to DoSell after the window is shown with its WPF parent
                        // but before ShowDialog. The handler is therefore in place for the whole
                        // modal session, and ShowDialog blocks until the window closes.
                        MainImplementor.OShowWindow(frmEMFReport, Utility.WPFParent);
                        frmEMFReport.OnSell = DoSell;
                        Nullable<bool> blnDialogResult = frmEMFReport.ShowDialog();
                        break;
                    // Opens the place-order popup for the focused row. An empty grid returns
                    // quietly, but visible rows with no focused row show the GridReportEmpty
                    // error.
                    case ReportOptions.Open:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount <= 0)
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                        {
                            // No item is selected in Report
                            CMessageBox.Show(Constants.GridReportEmpty, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }

                        // The order number is written to the text box before the popup, so it
                        // stays updated even when ShowPopupToPlaceOrder returns false.
                        this.txtSelectedOrderNo.Text = Convert.ToString(drSelected[MCon._str_colOrderNo]);

                        if (!ShowPopupToPlaceOrder(drSelected.ToDataRow(), reportOption))
                            return;

                        // The audit entry holds the order number, exchange, quantity and the
                        // swOrderEntry elapsed milliseconds, and is saved under the row's client
                        // id. Stopwatch.Reset stops the watch and zeroes it, so it must come after
                        // the elapsed time is read here, or the audit would record zero.
                        string[] arrNestedItems = new string[] { Convert.ToString(drSelected.ToDataRow()[MCon._str_colOrderNo]), Convert.ToString(drSelected.ToDataRow()[MCon._str_colExchange]), Convert.ToString(drSelected.ToDataRow()[MCon._str_colQuantity]), this.swOrderEntry.Elapsed.TotalMilliseconds.ToString() };
                        this.SaveAuditTrail(arrNestedItems, drSelected.ToDataRow()[MCon._str_colClientId].ToString());

                        this.swOrderEntry.Reset();
                        this.DoChangeButtonState(Constants.eUserAction.PlaceOrder);
                        break;
                    // Esc closes the filter popup and returns focus to the grid. When the
                    // directory of the layout path does not exist, the case breaks before the
                    // popup is closed or focus moves.
                    case ReportOptions.Esc:
                        if (IsReportBusy())
                            return;
                        if (this.dy == null)
                            return;
                        if (!Directory.Exists(System.IO.Path.GetDirectoryName(FoldersPath.Reference.LayoutPath)))
                            break;
                        this.popupFilter.Close();
                        this.dy.Focus();
                        break;
                    // Modify breaks quietly on an empty grid, on no focused row, or when
                    // GetOrderModifyOrCancel yields null. A refusal from IsOrderActionAllowed,
                    // checked against the row's OrderNo, returns instead.
                    case ReportOptions.Modify:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount <= 0)
                            break;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        if (!OrderValidator.IsOrderActionAllowed(Convert.ToString(drSelected[MCon._str_colOrderNo]), reportOption))
                            return;
                        IOrder objModifyOrder = GetOrderModifyOrCancel(drSelected.ToDataRow(), reportOption);
                        if (objModifyOrder == null)
                            break;
                        this.objOrderManager.OrderGenerateStatus(objModifyOrder, OrderInvoke.ModifyFromReport);
                        break;
                    // All four GTD options share this code. Unlike Modify, the action check uses
                    // the AdvanceOrderNo column, the order is always built with
                    // ProductType.Normal, and it is sent with AdvanceModifyFromReport.
                    case ReportOptions.ModifyGtd:
                    case ReportOptions.ModifyGtdFromMenu:
                    case ReportOptions.ModifyGtdNSE:
                    case ReportOptions.ModifyGtdBSE:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount <= 0)
                            break;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        if (!OrderValidator.IsOrderActionAllowed(Convert.ToString(drSelected[MCon._str_colAdvanceOrderNo]), reportOption))
                            return;
                        IOrder objAdvanceOrder = GetAdvanceOrderModify(drSelected.ToDataRow(), reportOption, ProductType.Normal);
                        if (objAdvanceOrder == null)
                            break;
                        this.objOrderManager.OrderGenerateStatus(objAdvanceOrder, OrderInvoke.AdvanceModifyFromReport);
                        break;
                    case ReportOptions.Sell:
                        // A negative focused row handle returns before the busy and connection
                        // checks.
                        if (this.tblViewAdminReport.FocusedRowHandle < 0)
                            return;
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        // NSE and BSE rows take the equity path. It needs both a built sell order
                        // and at least one OnModifyCancelOrder subscriber, and if either is absent
                        // the case ends with no order placed. Rows on any other exchange go to
                        // PlaceDerivativeOrder.
                        if (drSelected[MCon._str_colExchange].ToString() == Constants.NSE || drSelected[MCon._str_colExchange].ToString() == Constants.BSE)
                        {
                            IOrder objSellOrder = GetOrderOnModify(drSelected.ToDataRow(), OrderType.Sell, false, OrderInvoke.ExecuteFromReport);
                            if (objSellOrder == null || OnModifyCancelOrder == null)
                                break;
                            // The false and empty-text form of the tuple carries the built order
                            // into DoPlaceOnlineOrder.
                            Tuple<bool, string, IOrder> objSellPlaceOrder = new Tuple<bool, string, IOrder>(false, string.Empty, objSellOrder);
                            DoPlaceOnlineOrder(objSellPlaceOrder, OrderInvoke.ExecuteFromReport);
                            break;
                        }
                        PlaceDerivativeOrder(drSelected.ToDataRow(), OrderType.Sell);
                        break;
                    // Buy follows the Sell path but adds a client-validity check and a market-open
                    // check for the row's exchange. A closed market shows the MarketClosed error
                    // and stops.
                    case ReportOptions.Buy:
                        if (this.tblViewAdminReport.FocusedRowHandle < 0)
                            return;
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        if (!IsClientValid(drSelected.ToDataRow()[MCon._str_colClientId].ToString()))
                            return;
                        if (!Utility.IsMarketOpen(drSelected[MCon._str_colExchange].ToString()))
                        {
                            CMessageBox.Show(Constants.MarketClosed, Utility.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                            return;
                        }
                        if (drSelected[MCon._str_colExchange].ToString() == Constants.NSE || drSelected[MCon._str_colExchange].ToString() == Constants.BSE)
                        {
                            // The equity buy order needs both a built order and an
                            // OnModifyCancelOrder subscriber. Without either, nothing is placed.
                            IOrder objBuyOrder = GetOrderOnModify(drSelected.ToDataRow(), OrderType.Buy, false, OrderInvoke.ExecuteFromReport);
                            if (objBuyOrder == null || OnModifyCancelOrder == null)
                                break;
                            Tuple<bool, string, IOrder> objBuyPlaceOrder = new Tuple<bool, string, IOrder>(false, string.Empty, objBuyOrder);
                            DoPlaceOnlineOrder(objBuyPlaceOrder, OrderInvoke.ExecuteFromReport);
                            break;
                        }
                        PlaceDerivativeOrder(drSelected.ToDataRow(), OrderType.Buy);
                        break;
                    // Sends every visible row in one batch after the broker-password check. There
                    // is no per-row blocking check in this case.
                    case ReportOptions.ExecuteAll:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (!IsBrokerPassValidated(null))
                            return;
                        if (this.dy.VisibleRowCount <= 0)
                            break;
                        // The array is sized to VisibleRowCount, and each entry comes from GetRow
                        // for handles 0 up to VisibleRowCount − 1. The direct cast throws if
                        // GetRow returns something other than a DataRowView, and the catch then
                        // logs it.
                        DataRow[] arrRows = new DataRow[this.dy.VisibleRowCount];
                        for (int intRow = 0; intRow < this.dy.VisibleRowCount; intRow++)
                        {
                            arrRows[intRow] = ((DataRowView)this.dy.GetRow(intRow)).ToDataRow();
                        }
                        // The route follows the exchange combo, not each row's exchange.
                        // Convert.ToString of a null selection gives an empty string, which
                        // matches none of the equity values and goes to PlaceDerivativeOrders.
                        strExchange = Convert.ToString(this.cmbExchange.SelectedItem);
                        if (strExchange == Constants.EquityAll || strExchange == Constants.NSE || strExchange == Constants.BSE)
                        {
                            PlaceEquityOrders(arrRows);
                            break;
                        }
                        PlaceDerivativeOrders(arrRows);
                        break;
                    // The single-row cancel routes by the focused row's own exchange column, not
                    // by the combo box.
                    case ReportOptions.Cancel:
                    case ReportOptions.CancelNSE:
                    case ReportOptions.CancelBSE:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount < 0)
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        if (drSelected[MCon._str_colExchange].ToString() == Constants.NSE || drSelected[MCon._str_colExchange].ToString() == Constants.BSE)
                        {
                            // Only the equity path runs IsActionBlocked, with false for a single
                            // row. The row is wrapped in a one-item list, and CancelEquityOrders
                            // receives true to mark a single cancel. A derivative row goes
                            // straight to CancelDerivativeOrder without a blocking check.
                            if (IsActionBlocked(drSelected.ToDataRow(), false, Constants.Cancel))
                                return;
                            List<DataRow> lstCancelRow = new List<DataRow>();
                            lstCancelRow.Add(drSelected.ToDataRow());
                            CancelEquityOrders(lstCancelRow, true, reportOption);
                            break;
                        }
                        CancelDerivativeOrder(drSelected.ToDataRow());
                        break;
                    case ReportOptions.CancelAll:
                    case ReportOptions.CancelAllNSE:
                    case ReportOptions.CancelAllBSE:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount <= 0)
                            return;
                        // The exchange-specific variants pass their exchange to the
                        // broker-password check. For example, CancelAllBSE passes BSE, and plain
                        // CancelAll passes null.
                        string strCancelExchange = null;
                        if (reportOption == ReportOptions.CancelAllNSE || reportOption == ReportOptions.CancelAllBSE)
                            strCancelExchange = reportOption == ReportOptions.CancelAllNSE ? Constants.NSE : Constants.BSE;
                        if (!IsBrokerPassValidated(strCancelExchange))
                            return;
                        if (!IsMultipleOrderActionAllowed())
                            return;
                        // The loop sorts every visible row into either the cancel list or the MTF
                        // skip. Rows that IsActionBlocked reports as blocked are left out without
                        // any message.
                        List<DataRow> lstCancelRows = new List<DataRow>();
                        bool blnMtfFound = false;
                        for (int intIndex = 0; intIndex < this.dy.VisibleRowCount; intIndex++)
                        {
                            drSelected = this.dy.GetRow(intIndex) as DataRowView;
                            if (drSelected == null)
                                continue;
                            // The MTF scan runs only in segment index 1 and checks every visible
                            // row. Every MTF row with a non-zero quantity
                            // or lot count is skipped by the continue statements, and only the
                            // other rows are checked by IsActionBlocked. Convert.ToInt32
                            // throws on a blank or non-numeric quantity, and the outer catch logs
                            // that exception and ends the whole action.
                            if (this.cmbSegment.SelectedIndex == 1)
                            {
                                int intQuantity;
                                strExchange = Convert.ToString(this.cmbExchange.SelectedItem);
                                if (strExchange == Constants.EquityAll || strExchange == Constants.NSE || strExchange == Constants.BSE)
                                {
                                    intQuantity = Convert.ToInt32(drSelected.ToDataRow()[MCon._str_colQuantity].ToString());
                                    if (drSelected.ToDataRow()[MCon._str_colProductType].ToString() == Constants.MtfProduct && intQuantity != 0)
                                    {
                                        blnMtfFound = true;
                                        continue;
                                    }
                                }
                                else
                                {
                                    intQuantity = Convert.ToInt32(drSelected.ToDataRow()[MCon._str_colLots].ToString());
                                    if (drSelected.ToDataRow()[MCon._str_colFnoProductType].ToString() == Constants.MtfProduct && intQuantity != 0)
                                    {
                                        blnMtfFound = true;
                                        continue;
                                    }
                                }
                            }
                            // In this bulk path IsActionBlocked receives true, whereas the
                            // single-row paths pass false.
                            if (!IsActionBlocked(drSelected.ToDataRow(), true, Constants.Cancel))
                                lstCancelRows.Add(drSelected.ToDataRow());
                        }
                        // The MTF message does not stop the action. For example, with three rows
                        // in segment 1 of which one is MTF with quantity 10, the message is shown
                        // and the other two are still cancelled if not blocked.
                        if (blnMtfFound)
                        {
                            CMessageBox.Show(Constants.MtfOrderCancelNotAllowed, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        }
                        if (lstCancelRows.Count > 0)
                        {
                            // The bulk cancel routes by the exchange combo, and CancelEquityOrders
                            // gets false here where the single-row cancel passes true.
                            strExchange = Convert.ToString(this.cmbExchange.SelectedItem);
                            if (strExchange == Constants.EquityAll || strExchange == Constants.NSE || strExchange == Constants.BSE)
                            {
                                CancelEquityOrders(lstCancelRows, false, reportOption);
                                break;
                            }
                            CancelDerivativeOrders(lstCancelRows);
                            break;
                        }
                        // This line is reached only when no row survived the filters, so after an
                        // all-MTF grid the user sees both the MTF message and this one.
                        CMessageBox.Show(Constants.NoOrdersToCancel, Constants.TradeTiger, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    // Scrip info needs a composite token that is non-null, non-empty and not
                    // Constants.Zero. A DataRow returns DBNull for a null cell, and
                    // DBNull.ToString() is empty, so such a cell fails the empty test and shows
                    // InvalidScripToken.
                    case ReportOptions.ScripInfo:
                        if (IsReportBusy())
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        if (drSelected.ToDataRow()[MCon._str_colCompositeInstrumentToken] != null && !string.IsNullOrEmpty(drSelected.ToDataRow()[MCon._str_colCompositeInstrumentToken].ToString()) && drSelected.ToDataRow()[MCon._str_colCompositeInstrumentToken].ToString() != Constants.Zero)
                        {
                            strExchange = Convert.ToString(this.cmbExchange.SelectedItem);
                            // An exchange selection in neither list opens no window, and the case
                            // still breaks without a message.
                            if (strExchange == Constants.EquityAll || strExchange == Constants.NSE || strExchange == Constants.BSE)
                                this.DisplayReport(ReportsName.ScripInfoEquityReport, drSelected.ToDataRow(), true);
                            else if (strExchange == Constants.NSEFO || strExchange == Constants.BSEFO || strExchange == Constants.NSECDS || strExchange == Constants.BSECDS || strExchange == Constants.MCX || strExchange == Constants.NCDEX)
                                this.DisplayReport(ReportsName.ScripInfoDerivativeReport, drSelected.ToDataRow(), true);
                            break;
                        }
                        CMessageBox.Show(Constants.InvalidScripToken, Constants.ScripInfoTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                        return;
                    case ReportOptions.MarketPicture:
                        if (IsReportBusy())
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        // A blank scrip-code cell falls back to Constants.Zero. int.Parse throws a
                        // FormatException on a non-numeric code, and the outer catch logs it.
                        string strScripCode;
                        if (drSelected.ToDataRow()[MCon._str_colScripCode] != null && !string.IsNullOrEmpty(drSelected.ToDataRow()[MCon._str_colScripCode].ToString()))
                            strScripCode = drSelected.ToDataRow()[MCon._str_colScripCode].ToString();
                        else
                            strScripCode = Constants.Zero;
                        // The product is read through the DataRowView indexer and the scrip code
                        // through the converted DataRow. Both refer to the same focused row.
                        if (!IsScripAllowed(drSelected[MCon._str_colProduct].ToString(), int.Parse(strScripCode)))
                            return;
                        strExchange = Convert.ToString(this.cmbExchange.SelectedItem);
                        // The report choice follows the exchange combo, as in ScripInfo. An
                        // unlisted exchange opens nothing.
                        if (strExchange == Constants.EquityAll || strExchange == Constants.NSE || strExchange == Constants.BSE)
                            this.DisplayReport(ReportsName.MarketPictureEquityReport, drSelected.ToDataRow(), true);
                        else if (strExchange == Constants.NSEFO || strExchange == Constants.BSEFO || strExchange == Constants.NSECDS || strExchange == Constants.BSECDS || strExchange == Constants.MCX || strExchange == Constants.NCDEX)
                            this.DisplayReport(ReportsName.MarketPictureDerivativeReport, drSelected.ToDataRow(), true);
                        break;
                    // Order details has no busy or connection check. EmptySell and ExternalSell
                    // rows are compared as stored, without the ToUpper used in CtrlS, and must
                    // carry an exchange order number that is neither empty nor Constants.Zero.
                    case ReportOptions.OrderDetails:
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        if (drSelected.ToDataRow()[MCon._str_colCpName].ToString() == Constants.EmptySell || drSelected.ToDataRow()[MCon._str_colCpName].ToString() == Constants.ExternalSell)
                        {
                            if (drSelected.ToDataRow()[MCon._str_colExchangeOrderNo] == null || drSelected.ToDataRow()[MCon._str_colExchangeOrderNo].ToString() == string.Empty || drSelected.ToDataRow()[MCon._str_colExchangeOrderNo].ToString() == Constants.Zero)
                            {
                                CMessageBox.Show(Constants.OrderDetailsNotAvailable, Utility.ApplicationTitle, CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Error, CustomMessageBox.CustomMessageBox.SetButtonFocus.First);
                                return;
                            }
                        }
                        if (drSelected.ToDataRow() == null)
                            break;
                        strExchange = Convert.ToString(this.cmbExchange.SelectedItem);
                        // Only the equity exchange selections open OrderDetailsReport. A
                        // derivative selection ends the case with no window and no message.
                        if (strExchange == Constants.EquityAll || strExchange == Constants.NSE || strExchange == Constants.BSE)
                            this.DisplayReport(ReportsName.OrderDetailsReport, drSelected.ToDataRow(), false);
                        break;
                    // Conversion depends on the segment. Segment index 1 checks the row's OrderNo
                    // and refuses MTF and BTST products. Segment index 2 checks AdvanceOrderNo and
                    // switches to ConvertAdvanceReport. Any other segment goes straight to the
                    // blocking check with ConvertEquityReport.
                    case ReportOptions.Convert:
                    case ReportOptions.ConvertFromMenu:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        if (this.dy.VisibleRowCount <= 0)
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected == null)
                            break;
                        ReportsName enReportName = ReportsName.ConvertEquityReport;
                        ProductType enProductType = ProductType.Normal;
                        if (this.cmbSegment.SelectedIndex == 1)
                        {
                            enReportName = ReportsName.ConvertEquityReport;
                            Exchange enExchange = Utility.GetExchange(drSelected.ToDataRow()[MCon._str_colExchange].ToString());
                            if (!OrderValidator.IsOrderActionAllowed(Convert.ToString(drSelected[MCon._str_colOrderNo]), reportOption))
                                return;
                            enProductType = Utility.GetProductType(drSelected.ToDataRow()[MCon._str_colProductType].ToString(), enExchange, false);
                            // The refusal text joins a prefix, the enum name and a suffix. For
                            // ProductType.BTST the middle part is "BTST", because enum ToString
                            // returns the member name. The text is passed through the message form
                            // of the tuple.
                            if (enProductType == ProductType.MTF || enProductType == ProductType.BTST)
                            {
                                DoPlaceOnlineOrder(new Tuple<bool, string, IOrder>(true, Constants.ProductConversionPrefix + enProductType.ToString() + Constants.ProductConversionSuffix, null), OrderInvoke.ExecuteFromReport);
                                return;
                            }
                        }
                        if (this.cmbSegment.SelectedIndex == 2)
                        {
                            if (!OrderValidator.IsOrderActionAllowed(Convert.ToString(drSelected[MCon._str_colAdvanceOrderNo]), reportOption))
                                return;
                            enReportName = ReportsName.ConvertAdvanceReport;
                        }
                        // The blocking check runs after the segment checks, so an MTF or BTST
                        // refusal in segment 1 ends the case before it is reached.
                        if (IsActionBlocked(drSelected.ToDataRow(), false, Constants.ConvertAction))
                            return;
                        IOrder objConvertOrder = GetOrderForConvert(drSelected.ToDataRow(), enReportName, reportOption);
                        // As with Sell and Buy, a built order and at least one OnModifyCancelOrder
                        // subscriber are both needed before the order is placed.
                        if (objConvertOrder == null || OnModifyCancelOrder == null)
                            break;
                        Tuple<bool, string, IOrder> objConvertPlaceOrder = new Tuple<bool, string, IOrder>(false, string.Empty, objConvertOrder);
                        DoPlaceOnlineOrder(objConvertPlaceOrder, OrderInvoke.ExecuteFromReport);
                        break;
                    // Raises an admin event with Action set to Refresh and leaves the reload
                    // itself to the event's handlers.
                    case ReportOptions.Refresh:
                        if (IsReportBusy())
                            return;
                        if (!IsValidMemberSchemeConnected())
                            return;
                        AdminEventArgs objAdminArgs = new AdminEventArgs();
                        // Segment indexes 4, 5 and 6 keep the user's search text and fall back to
                        // SearchAll only when it is empty. Every other segment always resets the
                        // text to SearchAll before the event is raised.
                        if (this.cmbSegment.SelectedIndex == 4 || this.cmbSegment.SelectedIndex == 5 || this.cmbSegment.SelectedIndex == 6)
                        {
                            if (string.IsNullOrEmpty(this.txtSearch.Text))
                                this.txtSearch.Text = Constants.SearchAll;
                        }
                        else
                            this.txtSearch.Text = Constants.SearchAll;
                        objAdminArgs.Action = Constants.Refresh;
                        this.RaiseAdminEvent(this, objAdminArgs);
                        break;
                    // With no focused row the client id stays empty, and OnClientSelected is still
                    // raised with that empty string if it has subscribers.
                    case ReportOptions.ClientInfo:
                        if (IsReportBusy())
                            return;
                        string strClientId = string.Empty;
                        if (this.dy.VisibleRowCount < 0)
                            return;
                        drSelected = this.dy.GetFocusedRow() as DataRowView;
                        if (drSelected != null)
                            strClientId = drSelected.ToDataRow()[MCon._str_colClientId].ToString();
                        if (OnClientSelected != null)
                            OnClientSelected(strClientId);
                        break;
                }
            }
            catch (Exception exc)
            {
                // Only the exception's message and source are logged under the AdminReportRep tag.
                // The stack trace is not passed on, and the exception is not rethrown.
                GeneralEvents.Reference.LogException(Constants.AdminReportRep, exc.Message + Constants.Source + exc.Source);
            }
        }
        #endregion
    }
}
