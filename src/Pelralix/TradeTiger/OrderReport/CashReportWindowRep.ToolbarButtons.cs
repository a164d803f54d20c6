/*
 * Toolbar actions of the cash report window are handled here. DownloadOrders re-submits open limit
 * or stop-loss cash orders as one batch, and the transfer handlers send fund or share movement
 * requests for the focused grid row. DownloadOrders filters cashList with a DataTable.Select
 * expression, looks up each row's client in equityList, builds IOrder objects through OrderFactory
 * and passes the whole list on in a single call. Each transfer handler checks the amount typed
 * into jy against an available-fund column of the focused row and fills an OrderReportHeader with
 * the session and a request ID derived from its tran code. It then sends the serialized request,
 * stores the ID in ReportData.LastCashRequestID, clears the input and broadcasts a synchronize
 * message. Every handler except btnMarketWatch_Click catches its own exceptions and publishes them
 * through GeneralEvents.
 */
using System;
using System.Text;
using System.Globalization;
using System.Data;
using System.Collections.Generic;
using System.Windows;

using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.CustomMessageBox;
using Pelralix.TradeTiger.ReportServices;
namespace Pelralix.TradeTiger.OrderReport
{
    public partial class CashReportWindowRep
    {

        /// <summary>
        /// Re-submits pending cash orders as one batch. Guards run in order: empty grid, locked
        /// terminal, pending transfer and missing grid source, and each one returns early.
        /// eExchangeType only selects the prompt text and whether stop-loss rows are kept or
        /// excluded. The exchange-type code in the filter is always 'A'.
        /// </summary>
        private void DownloadOrders(int eExchangeType, DataTable cashList, DataTable equityList, Constants.OrderType eOrderType)
        {
            try
            {
                String strStatus = string.Empty;
                DataRow selectedRow = null;
                StringBuilder strCriteria = new StringBuilder();

                // An empty visible grid returns silently, before the lock, pending or source
                // checks can show any message.
                if (gridControl.VisibleRowCount <= 0)
                {
                    return;
                }

                if (Constants.IsTerminalLocked)
                {
                    var Result1 = CustomMessageBox.CustomMessageBox.Show("\nFailed to Process Order Request. Your Terminal is Locked.\n", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                // A false result from IsUpdationNotPending("10") blocks the download, and the
                // message shown says a margin/beneficiary transfer is still in process.
                if (!IsUpdationNotPending("10"))
                {
                    var Result1 = CustomMessageBox.CustomMessageBox.Show("Your request(s) for margintobeneficiary or beneficiarytomargin is in In Process. Please try after some time.", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                if (gridControl.ItemsSource == null)
                {
                    var Result1 = CustomMessageBox.CustomMessageBox.Show("Equity list Data is Missing \n pls try after some time.", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }

                #region Condition For LIMIT/SL-LIMIT Order

                String strData = string.Empty;
                // A value of 1 selects limit orders by excluding RECOMENDEDBY 'Stoploss', and any
                // other value keeps only stop-loss rows. Both filters keep the statuses Open,
                // PartialExec and Pending. Example: eExchangeType 2 builds STATUS IN
                // ('Open','PartialExec','Pending') AND RECOMENDEDBY = 'Stoploss' AND
                // EXCHANGETYPECODE = 'A'.
                if (eExchangeType == 1)
                {
                    strData = "You are going to Download Limit Orders. Please sure all orders has correct Price. Otherwise Cancel all.";
                    strCriteria.Append("STATUS IN ('Open','PartialExec','Pending') AND RECOMENDEDBY <> 'Stoploss' AND EXCHANGETYPECODE = '").Append("A").Append("'");
                }
                else
                {
                    strData = "You are going to Download SL Orders. Please sure all orders has correct Trigger Price + Price. Otherwise Cancel all.";
                    strCriteria.Append("STATUS IN ('Open','PartialExec','Pending') AND RECOMENDEDBY = 'Stoploss' AND EXCHANGETYPECODE = '").Append("A").Append("'");
                }

                #endregion

                #region Order Conformation Prompt

                CustomMessageBox.CustomMessageBox.MessageBoxResult Result;

                // DataTable.Select evaluates the built expression against cashList. The column
                // names in it must exist in cashList's schema; otherwise Select throws and the
                // outer catch publishes the error.
                DataRow[] drArrList = cashList.Select(strCriteria.ToString());

                if (drArrList.Length == 0)
                {
                    var Result1 = CustomMessageBox.CustomMessageBox.Show("Your Selected orders are not Vaild for Download.", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    return;
                }
                else
                {
                    // The user confirms once for the whole batch. No or Cancel returns before any
                    // order object is built.
                    Result = CustomMessageBox.CustomMessageBox.Show(strData, "Download Order Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.YesNo, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    if (Result == CustomMessageBox.CustomMessageBox.MessageBoxResult.No || Result == CustomMessageBox.CustomMessageBox.MessageBoxResult.Cancel)
                    {
                        return;
                    }
                }

                #endregion

                #region Selecting Orders and create CASHREQUESTs
                // Rows are converted one at a time. A row whose client has no match in equityList
                // is skipped silently, and a row that throws inside the inner try is published and
                // skipped, so the rest of the batch goes on. Failures while creating the order
                // object and setting its scrip fields happen outside that inner try and end the
                // whole download through the outer catch.
                List<IOrder> lstOrder = new List<IOrder>();
                for (int CounnterIndex = 0; CounnterIndex < drArrList.Length; CounnterIndex++)
                {
                    selectedRow = drArrList[CounnterIndex];
                    Exchange eExchange;
                    AdvOrderType eAdvorderType;
                    IOrder order;
                    strStatus = string.Empty;
                    // strCriteria still holds the status filter, so it must be cleared before the
                    // per-row client lookup is built in it.
                    strCriteria.Clear();
                    DataRow[] arrPDRow;


                    strCriteria.Append("CLIENTCODE = '").Append(selectedRow["CLIENTCODE"]);
                    strCriteria.Append("'");
                    // The lookup matches only on CLIENTCODE. Only the first match, arrPDRow[0],
                    // supplies the symbol and the DP client code.
                    arrPDRow = equityList.Select(strCriteria.ToString());
                    if (arrPDRow.Length != 0)
                    {
                        eExchange = CommonMethods.GetExchangeFromSegment(Convert.ToString(selectedRow["EXCHSEGMENT"]));
                        eAdvorderType = APIGatewayUtility.GetAPIGatewayAdvOrderType(selectedRow, true);
                        order = OrderFactory.GetOrderObject(eExchange, eAdvorderType, null);
                        order.ScripCode = Utility.ToInteger(Convert.ToString(selectedRow["SCRIPCODE"]));
                        order.ExchangeCode = CommonMethods.GetExchangeCode(Convert.ToString(selectedRow["SCRIPCODE"]), eExchange, false);
                        // The series code passed on is "Y" when the equity symbol's exchange-type
                        // code is "T", and "N" otherwise.
                        order.ScripSymbol = CommonMethods.GetScripSymbol(GetSeriesCode(CommonMethods.GetExchangeTypeCodeFromSymbol(Convert.ToString(arrPDRow[0]["SYMBOL"])) == "T" ? "Y" : "N"));

                        // For "T", "Z" and "TS" symbols, selectedRow is switched to the equityList
                        // row, so every later field read (channel, TRANCODE, PRICE, QUANTITY,
                        // GOODTILLDATE and so on) comes from that row and not from the cash row,
                        // and the customer becomes its DPCLIENTCODE. Other codes keep the cash row
                        // and use its CLIENTCODE.
                        switch (CommonMethods.GetExchangeTypeCodeFromSymbol(Convert.ToString(arrPDRow[0]["SYMBOL"])))
                        {
                            case "T":
                            case "Z":
                            case "TS":
                                order.RecommendedBy = RecommendedSource.None;
                                selectedRow = arrPDRow[0];
                                order.CustomerID = Convert.ToString(selectedRow["DPCLIENTCODE"]);
                                break;
                            default:
                                order.RecommendedBy = RecommendedSource.Customer;
                                order.CustomerID = Convert.ToString(selectedRow["CLIENTCODE"]);
                                break;
                        }

                        try
                        {
                            // Whichever branch runs, ChannelCode ends up equal to the row's
                            // CHANNELCODE text; the exact-match branch assigns the constant that
                            // the text already equals.
                            if (UserInfo.UserId == Constants.User.SIMULATOR)
                            {
                                order.ChannelCode = Utility.ConvertToString(selectedRow["CHANNELCODE"]);
                            }
                            else if (Utility.ConvertToString(selectedRow["CHANNELCODE"]) == Constants.IgniteChannelCode)
                            {
                                order.ChannelCode = Constants.IgniteChannelCode;
                            }
                            else if (Utility.ConvertToString(selectedRow["CHANNELCODE"]).Contains(Constants.IgniteChannelCode))
                            {
                                if (Utility.ConvertToString(selectedRow["CHANNELCODE"]).Contains(Constants.IgniteGroupCode))
                                {
                                    order.ChannelCode = Utility.ConvertToString(selectedRow["CHANNELCODE"]);
                                }
                                else
                                {
                                    order.ChannelCode = Utility.ConvertToString(selectedRow["CHANNELCODE"]);
                                }
                            }
                            else
                            {
                                order.ChannelCode = Utility.ConvertToString(selectedRow["CHANNELCODE"]);
                            }

                            // SMS channels override both fields: RecommendedBy becomes SMS and
                            // ChannelCode is rebuilt as customer|channel|identification code|SEND.
                            // This must come after CustomerID is set. Example: customer C01 on
                            // channel X gives "C01|X|" + Constants.IdentificationCode + "|SEND".
                            if (Utility.ConvertToString(selectedRow["CHANNELCODE"]).Contains(CommonMethods.GetChannelCode("SMS")))
                            {
                                order.RecommendedBy = RecommendedSource.SMS;
                                order.ChannelCode = string.Format("{0}|{1}|{2}|{3}", order.CustomerID, Utility.ConvertToString(selectedRow["CHANNELCODE"]), Constants.IdentificationCode, "SEND");
                            }

                            // strStatus is the exchange-type code of whichever row selectedRow now
                            // holds, which is the equity row for T/Z/TS, and it drives the
                            // pending-quantity switch below.
                            strStatus = CommonMethods.GetExchangeTypeCodeFromSymbol(Convert.ToString(selectedRow["SYMBOL"]));
                            order.ClientSuppliedOrderId = Utility.ConvertToString(selectedRow["TRANCODE"]);
                            order.OrderRefNo = Utility.ConvertToString(selectedRow["ORDERREFNO"]);
                            order.CmoOrderReferenceNumber = Utility.ConvertToString(selectedRow["CMO_REFERENCE"]);
                            // OrderType is set to LIMIT for every row, including stop-loss rows.
                            // The trigger price is carried separately from TRIGGERPRICE.
                            order.OrderType = OrderType.LIMIT;
                            order.BuySell = Convert.ToString(selectedRow["BUYSELL_ENUM"]);
                            order.OrderPrice = Utility.ToDecimal(Convert.ToString(selectedRow["PRICE"]));
                            // This is a direct unboxing cast. QUANTITY must be stored as Int32 in
                            // the row; otherwise an InvalidCastException sends the row to the
                            // inner catch and it is skipped.
                            order.Quantity = (int)selectedRow["QUANTITY"];
                            order.DisclosedQty = Convert.ToString(selectedRow["DISCLOSEDQTY"]);
                            order.ExecutedQty = Convert.ToString(selectedRow["TradedQty"]);
                            order.TriggerPrice = Utility.ToDecimal(Convert.ToString(selectedRow["TRIGGERPRICE"]));
                            order.AveragePrice = Convert.ToString(selectedRow["AVGPRICE"]);
                            order.Validity = Utility.GetOrderValidity(Convert.ToString(selectedRow["VALIDITY_ENUM"]));
                            // GTCNEW becomes a DAY order noted "GTC". Otherwise a null, empty or
                            // "0" GOODTILLDATE also means "GTC". Any other value must be an
                            // eight-digit yyyyMMdd string, which is parsed with the invariant
                            // culture and formatted by CommonMethods.GetDateString. A malformed
                            // value throws and skips the row.
                            if (order.Validity == OrderValidity.GTCNEW)
                            {
                                order.Validity = OrderValidity.DAY;
                                order.OrderNote = "GTC";
                            }
                            else if (selectedRow["GOODTILLDATE"] == DBNull.Value || Convert.ToString(selectedRow["GOODTILLDATE"]) == "" || Convert.ToString(selectedRow["GOODTILLDATE"]) == "0")
                            {
                                order.OrderNote = "GTC";
                            }
                            else
                            {
                                order.OrderNote = CommonMethods.GetDateString(DateTime.ParseExact(Convert.ToString(selectedRow["GOODTILLDATE"]), "yyyyMMdd", CultureInfo.InvariantCulture));
                            }

                            // This is the fallback for when the date formatting yields an empty
                            // note.
                            if (string.IsNullOrEmpty(order.OrderNote))
                            {
                                order.OrderNote = "GTC";
                            }

                            // The default is the row's PendingQty, and codes "A" and "B" reassign
                            // the same value. For "TS", "Z" and "T" the price is zeroed and the
                            // traded quantity subtracted, so PendingQty 100 with TradedQty 40
                            // gives 60. Any other code keeps the default.
                            order.PendingQty = Utility.ToInteger(Convert.ToString(selectedRow["PendingQty"]));
                            switch (strStatus)
                            {
                                case "A":
                                case "B":
                                    order.PendingQty = Utility.ToInteger(Convert.ToString(selectedRow["PendingQty"]));
                                    break;
                                case "TS":
                                case "Z":
                                case "T":
                                    order.OrderPrice = 0;
                                    order.PendingQty = Utility.ToInteger(Convert.ToString(selectedRow["PendingQty"])) - Utility.ToInteger(Convert.ToString(selectedRow["TradedQty"]));
                                    break;
                            }
                            lstOrder.Add(order);
                        }
                        catch (Exception exc)
                        {
                            GeneralEvents.Reference.PublishException("DownloadOrders Row: " + exc.Message + Environment.NewLine + exc.StackTrace);
                        }
                    }
                }
                #endregion

                // The batch goes out only when fx is non-null: fp is then invoked once with the
                // whole list as LIMIT/NORMAL. If no row produced an order, the "not valid" warning
                // is shown instead. With fx null, nothing is sent and no message appears.
                if (fx != null)
                {
                    if (lstOrder.Count > 0)
                    {
                        fp(lstOrder, OrderType.LIMIT, OrderInvoke.NORMAL);
                    }
                    else
                    {
                        var Result1 = CustomMessageBox.CustomMessageBox.Show("Your Selected orders are not Vaild for Download.", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("DownloadOrders: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sets hk's selection to index 2, then calls ReportData.CashOrderProcess unless the user
        /// is logged in as a branch user.
        /// </summary>
        private void btnBacktoLimit_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                hk.SelectedIndex = 2;
                if (!(Constants.IsLogin && UserInfo.UserType == Constants.UserType.BRANCH))
                {
                    ReportData.CashOrderProcess(this, null, null);
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.PublishException("btnBacktoLimit_Click: " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// The EOD page address gets "&amp;uc=" plus the API gateway key ID, and the same ID is
        /// passed as gb's third argument. Nothing happens when gb is null.
        /// </summary>
        private void btnEODReports_Click(object sender, RoutedEventArgs e)
        {

            try
            {
                if (gb != null)
                {
                    gb(ReportConstants.EODMainPage + "&uc=" + GetAPIGatewayKeyID(), Constants.BrowserOption.CLIENT, GetAPIGatewayKeyID());
                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.PublishException("btnEODReports_Click: " + Convert.ToString(ex));
            }
        }

        private void btnMarketWatch_Click(object sender, RoutedEventArgs e)
        {
            Reset();

        }

        /// <summary>
        /// With no selection (-1) nothing is saved. Otherwise the selected item's text is saved and
        /// a message requests a refresh of the last-report history list.
        /// </summary>
        private void btnSaveReport_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (hk.SelectedIndex == -1)
                {
                    return;
                }
                SaveLastReport(Convert.ToString(hk.Items[hk.SelectedIndex]));
                this.SendMessage(Constants.eUserAction.UpdateLastReportHistoryEntryList);


            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.PublishException("btnSaveReport_Click: " + Convert.ToString(ex));
            }
        }

        /// <summary>
        /// Opens the UpdateDPSR dialog and fills its settlement-method list by user: SIMULATOR gets
        /// one list, BACKOFFICE and BRANCH fall through to the other, and any other user gets none.
        /// The parent list comes from hx.Items with the first entry selected. Cancelling the dialog
        /// returns before any request is built; otherwise a tran code 1146 request is sent through
        /// fv.
        /// </summary>
        private void btnUpdateDPSR_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                this.hc = new UpdateDPSR();
                // A new dialog is created on every click, so this handler is attached only once
                // per dialog instance.
                this.hc.btnAdd.Click += new RoutedEventHandler(this.btnAdd_Click);
                switch (UserInfo.UserId)
                {
                    case Constants.User.SIMULATOR:
                        this.hc.cboSettlementMethod.ItemsSource = ReportData.GetDPBankSettlementMethodList();
                        break;
                    case Constants.User.BACKOFFICE:

                    case Constants.User.BRANCH:
                        this.hc.cboSettlementMethod.ItemsSource = ReportData.GetBankSettlementDPMethodList();
                        break;
                }
                this.hc.cboDPSR.ItemsSource = hx.Items;
                this.hc.cboDPSR.SelectedIndex = 0;
                if (this.hc.ShowDialog() == false)
                    return;
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Constants.SessionID.ToString();
                header.TranCode = 1146.ToString();
                // The request ID is produced from the tran code text by
                // OrderReportUtility.StringFormat, the same way as in the transfer handlers.
                header.RequestId = OrderReportUtility.StringFormat(header.TranCode, "");
                header.ChannelID = "1";
                header.ClientID = string.Empty;
                header.UserID = string.Empty;
                header.ClientBrokerID = string.Empty;
                header.BranchID = "0";
                SimulatorUpdateDPSR data = new SimulatorUpdateDPSR();
                data.OrderReportHeader = header;

                // The name is built as name, hyphen, number and a trailing space, so "ABC" and
                // "12" give "ABC-12 ".
                data.DPSRName = this.hc.tbDPSRName.Text + "-" + this.hc.tbDPSRNo.Text + " ";
                data.SettlementMethod = this.hc.cboSettlementMethod.Text;
                data.ParentDPSR = this.hc.cboDPSR.Text;
                // Convert.ToString on the data object calls its ToString, so that override defines
                // the text sent.
                if (fv != null)
                    fv(Constants.TradeRequestTranCode.SET_RMS_SIMULATOR_UPD_DP_SETTLEMENT, Convert.ToString(data));
                // The dialog is closed and the field reset whether or not fv was set.
                this.hc.Close();
                hc = null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.PublishException("TranCode:1146 " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Forwards the dialog's Add button click to gi when gi is set.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (this.gi != null)
                {
                    this.gi();
                }
            }
            catch (Exception exp)
            {
                GeneralEvents.Reference.PublishException("btnAdd_Click: " + exp.Message + Environment.NewLine + exp.StackTrace);
            }
        }

        /// <summary>
        /// kb's content picks the direction. "&lt;&lt;" sends a MargintoInvestment request with
        /// transfer type MARGIN_TO_DP (tran code 1147), and "&gt;&gt;" sends a ShareMovement with
        /// an empty movement type (tran code 1141). Any other content does nothing.
        /// </summary>
        private void btnDPtoMagin_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A handle below -1 shows the message and then also returns through the next
                // check, while -1 returns without a message.
                if (gvCash.FocusedRowHandle < -1)
                {
                    ga("No Client Account Found");
                }
                if (gvCash.FocusedRowHandle < 0)
                {
                    return;
                }

                if (Convert.ToString(kb.Content) == "<<")
                {
                    jz.Text = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "38"));
                    // The decimal-to-long cast drops the fraction, so 1500.75 becomes 1500. A
                    // result of zero stops the transfer.
                    long lMarginWiseAvalFundNse = (long)Convert.ToDecimal(gridControl.GetCellValue(gvCash.FocusedRowHandle, "38053"));
                    if (lMarginWiseAvalFundNse == 0)
                    {
                        var Result = CustomMessageBox.CustomMessageBox.Show("Please select Client Account to Transfer.", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);


                        return;
                    }
                    if (Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "ISLINK")) == "1")
                    {
                        var Result = CustomMessageBox.CustomMessageBox.Show("Please transfer through Margin to Beneficiary account ", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);


                        return;
                    }

                    // The amount must be whole-number text. Text such as "10.5" makes
                    // Convert.ToInt32 throw, and the outer catch publishes it without any user
                    // message.
                    if (string.IsNullOrEmpty(jy.Text) || Convert.ToInt32(jy.Text) == 0)
                    {
                        var Result = CustomMessageBox.CustomMessageBox.Show("Please Enter Amount to Transfer", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);


                        return;
                    }
                    // A positive DPMargin value on the row refuses a new request.
                    if (Convert.ToInt64(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "DPMargin"))) > 0)
                    {
                        var Result = CustomMessageBox.CustomMessageBox.Show("Previous Request not completed..", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);


                        return;
                    }
                    long lTransferAmount = Convert.ToInt64(jy.Text);

                    // With 1500 available, an entry of 2000 is refused and 1500 is accepted.
                    if (lTransferAmount > lMarginWiseAvalFundNse)
                    {
                        var Result = CustomMessageBox.CustomMessageBox.Show("Amount cannot be greater Available Funds for Transaction.", "Alert!", CustomMessageBox.CustomMessageBox.MessageBoxButton.OK, CustomMessageBox.CustomMessageBox.MessageBoxIcon.Warning);


                        return;
                    }
                    int intTranCode;
                    string strRequestID;
                    intTranCode = 1147;
                    strRequestID = OrderReportUtility.StringFormat(intTranCode.ToString(), "");
                    OrderReportHeader header = new OrderReportHeader();
                    header.SessionID = Constants.SessionID.ToString();
                    header.TranCode = intTranCode.ToString();
                    header.RequestId = strRequestID;
                    header.ChannelID = "1";
                    header.ClientID = string.Empty;
                    header.UserID = string.Empty;
                    header.ClientBrokerID = string.Empty;
                    header.BranchID = "0";

                    MargintoInvestment Data = new MargintoInvestment();
                    Data.OrderReportHeader = header;
                    Data.BranchID = GetAPIGatewayKeyID();
                    Data.Segment = "CASH";
                    Data.UserID = Constants.UserID;
                    // jz.Text was filled from the same column above, so the later assignment from
                    // jz.Text keeps this value.
                    Data.BankSettDPNo = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "38"));
                    Data.ClientCode = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "CLIENTCODE"));
                    Data.BankSettDPNo = jz.Text;
                    Data.TransferAmount = lTransferAmount.ToString();
                    Data.TransferType = Constants.TransferType.MARGIN_TO_DP;
                    // SettlementType is "Regular" when the same available-fund column reads above
                    // zero through Utility.ToInteger, and "Expiry" otherwise.
                    if (Utility.ToInteger(Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "38053"))) > 0)
                    {
                        Data.SettlementType = "Regular";
                    }
                    else
                    {
                        Data.SettlementType = "Expiry";
                    }
                    // The request ID is recorded even when fy is null and nothing is sent.
                    ReportData.LastCashRequestID = strRequestID;
                    if (fy != null)
                    {
                        fy(Convert.ToString(Data));
                    }
                    // The amount box is cleared and the window synchronized after the send
                    // attempt, whether or not fy was set.
                    jy.Clear();
                    this.SendMessage(Constants.eUserAction.SynchronizeCashReportWindow);
                }
                else if (Convert.ToString(kb.Content) == ">>")
                {
                    jz.Text = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "18"));
                    // The ">>" path compares double values without rounding. Amounts below 1, such
                    // as 0.5, are refused, and 1.5 against 1.4 available is refused.
                    double lDpAvalFundNse = Convert.ToDouble(gridControl.GetCellValue(gvCash.FocusedRowHandle, "38051"));
                    if (string.IsNullOrEmpty(jy.Text))
                    {
                        ga("Please enter amount to transfer");
                        return;
                    }
                    double lTransferAmount = Convert.ToDouble(jy.Text);
                    if (lTransferAmount < 1)
                    {
                        ga("Amount cannot be less than One");
                        return;
                    }
                    if (lTransferAmount > lDpAvalFundNse)
                    {
                        ga("Amount cannot be greater Available Funds for Transaction");
                        return;
                    }
                    int intTranCode;
                    string strRequestID;
                    intTranCode = 1141;
                    strRequestID = OrderReportUtility.StringFormat(intTranCode.ToString(), "");
                    OrderReportHeader header = new OrderReportHeader();
                    header.SessionID = Constants.SessionID.ToString();
                    header.TranCode = intTranCode.ToString();
                    header.RequestId = strRequestID;
                    header.ChannelID = "1";
                    header.ClientID = string.Empty;
                    header.UserID = string.Empty;
                    header.ClientBrokerID = string.Empty;
                    header.BranchID = "0";

                    ShareMovement Data = new ShareMovement();
                    Data.OrderReportHeader = header;
                    Data.BranchID = GetAPIGatewayKeyID();
                    Data.Segment = "CASH";
                    Data.UserID = Constants.UserID;
                    Data.MovementType = string.Empty;
                    Data.ClientCode = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "CLIENTCODE"));
                    Data.BankSettDPNo = jz.Text;
                    Data.TransferAmount = lTransferAmount.ToString();
                    ReportData.LastCashRequestID = strRequestID;
                    if (fy != null)
                    {
                        fy(Convert.ToString(Data));
                    }
                    jy.Clear();
                    this.SendMessage(Constants.eUserAction.SynchronizeDPToMargin);

                }
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.PublishException("btnDPtoMagin_Click: " + ex.Message + Environment.NewLine + ex.StackTrace);
            }
        }

        /// <summary>
        /// Sends a tran code 1142 ShareMovement with MovementType "BENE" for the focused row,
        /// checked against column "18054". The steps mirror the "&gt;&gt;" branch of
        /// btnDPtoMagin_Click and differ only in the fund column, movement type, tran code and
        /// synchronize message.
        /// </summary>
        private void btnMagintoDP_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (gvCash.FocusedRowHandle < -1)
                {
                    ga("No Client Account Found");
                }
                if (gvCash.FocusedRowHandle < 0)
                {
                    return;
                }

                jz.Text = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "18"));
                double lBeneAvalFund = Convert.ToDouble(gridControl.GetCellValue(gvCash.FocusedRowHandle, "18054"));
                if (string.IsNullOrEmpty(jy.Text))
                {
                    ga("Please enter amount to transfer");
                    return;
                }
                double lTransferAmount = Convert.ToDouble(jy.Text);
                if (lTransferAmount < 1)
                {
                    ga("Amount cannot be less than One");
                    return;
                }
                if (lTransferAmount > lBeneAvalFund)
                {
                    ga("Amount cannot be greater Available Funds for Transaction");
                    return;
                }
                int intTranCode;
                string strRequestID;
                intTranCode = 1142;
                strRequestID = OrderReportUtility.StringFormat(intTranCode.ToString(), "");
                OrderReportHeader header = new OrderReportHeader();
                header.SessionID = Constants.SessionID.ToString();
                header.TranCode = intTranCode.ToString();
                header.RequestId = strRequestID;
                header.ChannelID = "1";
                header.ClientID = string.Empty;
                header.UserID = string.Empty;
                header.ClientBrokerID = string.Empty;
                header.BranchID = "0";

                ShareMovement Data = new ShareMovement();
                Data.OrderReportHeader = header;
                Data.BranchID = GetAPIGatewayKeyID();
                Data.Segment = "CASH";
                Data.UserID = Constants.UserID;
                Data.MovementType = "BENE";
                Data.ClientCode = Convert.ToString(gridControl.GetCellValue(gvCash.FocusedRowHandle, "CLIENTCODE"));
                Data.BankSettDPNo = jz.Text;
                Data.TransferAmount = lTransferAmount.ToString();
                // The request ID is stored before the send, and it is stored even when fy is null.
                ReportData.LastCashRequestID = strRequestID;
                if (fy != null)
                {
                    fy(Convert.ToString(Data));
                }
                jy.Clear();
                // The message sent here is SynchronizeBeneToMargin, unlike the two messages sent
                // from btnDPtoMagin_Click.
                this.SendMessage(Constants.eUserAction.SynchronizeBeneToMargin);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.PublishException("btnMagintoDP_Click: " + Convert.ToString(ex));
            }

        }
    }
}
