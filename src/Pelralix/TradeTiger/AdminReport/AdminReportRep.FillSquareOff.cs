/*
 * Takes one batch of admin report responses, picks a handler from the transaction code in the
 * report header, and feeds each record into the shared report tables: dtReport, plus the
 * dtCommonReport tables that are merged into it for common reports. The method is called once per
 * batch. noOfRecords keeps a running count across calls, and only when that count matches the
 * header's TotalRecords does the method bind dtReport to the grid dy, restore or build the column
 * layout for the report chosen in cmbReportType, apply formatting and save the data. Earlier
 * batches only advance the progress display and set isColumnsLoaded, which stops column creation
 * on later batches. Errors are logged per record so one bad record does not stop the batch, and an
 * outer catch logs anything else.
 */
using DevExpress.Xpf.Grid;
using DevExpress.Xpf.Printing;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

namespace Pelralix.TradeTiger.AdminReport
{
    public partial class AdminReportRep : UserControl
    {

        /// <summary>
        /// Doubles every single quote so the value can sit inside a quoted string literal of a
        /// DataTable.Select filter expression. For example, A'B becomes A''B; the callers close the
        /// literal by appending a quote after the escaped value. A null input is returned as null
        /// instead of throwing.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// message is shown in the error or status area by most branches. Response is the batch and
        /// is emptied before the method returns. reportType supplies TranCode, RecordCount and
        /// TotalRecords as strings.
        /// </summary>
        private void _SetModifyModeForAdminDetailedFillSquareOff(string message, List<AdminReportResponse> Response, OrderReportHeader reportType)
        {
            // Scratch values reused by every branch: num holds a recomputed matched quantity and
            // num2 the parsed unmatched quantity.
            decimal num;
            decimal num2;
            try
            {
                // Enum.Parse reads the enum member name, or a numeric string, from TranCode. An
                // unknown name throws here; the outer catch logs it, and the batch is neither
                // processed nor counted.
                Constants.TradeRequestTranCode tranCode = (Constants.TradeRequestTranCode)Enum.Parse(typeof(Constants.TradeRequestTranCode), reportType.TranCode);
                DataRow[] rowArray;
                DataRow[] rowArray2;
                switch (tranCode)
                {
                    case Constants.TradeRequestTranCode.AdminAllDetailFilledOrder:
                        // This branch and the order-detail branch both point reportMaster at the
                        // same preloaded AdminDetailedFill XML under ReportPath.
                        reportMaster = FoldersPath.Reference.ReportPath + string.Concat("preload/", ReportsName.AdminDetailedFill.ToString(), ".xml");
                        if (!string.IsNullOrEmpty(message))
                        {
                            this.ShowErrorMessage(true);
                            this.ShowErrorMessage(message);
                        }
                        // For a common report, the rows gathered in the dtCommonReport tables are
                        // first merged into dtReport, and the child table into dtReportChild. Each
                        // source table's rows, constraints and columns are then cleared so the
                        // same data is not merged again on the next batch. The extra and child
                        // tables are optional and are skipped when null.
                        if (isCommon)
                        {
                            dtReport.Merge(dtCommonReport);
                            dtCommonReport.Clear();
                            dtCommonReport.Rows.Clear();
                            dtCommonReport.Constraints.Clear();
                            dtCommonReport.Columns.Clear();
                            if (dtCommonReportExtra != null)
                            {
                                dtReport.Merge(dtCommonReportExtra);
                                dtCommonReportExtra.Clear();
                                dtCommonReportExtra.Rows.Clear();
                                dtCommonReportExtra.Constraints.Clear();
                                dtCommonReportExtra.Columns.Clear();
                            }
                            if (dtCommonReportChild != null)
                            {
                                dtReportChild.Merge(dtCommonReportChild);
                                dtCommonReportChild.Clear();
                                dtCommonReportChild.Rows.Clear();
                                dtCommonReportChild.Constraints.Clear();
                                dtCommonReportChild.Columns.Clear();
                            }
                            // Each record is matched to existing dtReport rows by its client code.
                            // A matched row is updated in place; otherwise the record is added,
                            // and the quantities of the rows it produces are recalculated.
                            foreach (AdminReportResponse response2 in Response)
                            {
                                try
                                {
                                    // The client code is the second element of the record's object
                                    // array. A shorter array throws, and the per-record catch logs
                                    // it and moves on to the next record. The value is escaped
                                    // because it is embedded in a quoted filter string.
                                    string clientCode = EscapeFilterValue(((object[])response2.Records)[1]?.ToString());
                                    rowArray = dtReport.Select(Constants.KeyClientCode + clientCode + "'");
                                    if (rowArray.Length != 0)
                                    {
                                        // When the board-lot column reads "0", the buy/sell column
                                        // is rewritten before CollectData sees the row: to the YES
                                        // constant for a buy and to the NO constant for anything
                                        // else. Only the first matching row is touched here and in
                                        // the steps below.
                                        if (Convert.ToString(rowArray[0][Constants.Attribute_boardLotQuantity]).Equals("0"))
                                        {
                                            rowArray[0][Constants.Attribute_buySell] = Convert.ToString(rowArray[0][Constants.Attribute_buySell]).Equals(Constants.SysData_Buy) ? Constants.SysData_YES : Constants.SysData_NO;
                                        }
                                        this.CollectData(response2, rowArray);
                                        // For a row whose board-lot column holds the PE constant,
                                        // the matched quantity is recalculated from the filled
                                        // quantity: buy or O rows subtract it, all other rows add
                                        // it. Example: filled 500 and matched 200 gives 300 for a
                                        // buy and 700 for a sell.
                                        if (Convert.ToString(rowArray[0][Constants.Attribute_boardLotQuantity]).Equals(Constants.SysData_PE))
                                        {
                                            if ((Convert.ToString(rowArray[0][Constants.Attribute_buySell]).Equals(Constants.SysData_Buy)) || (Convert.ToString(rowArray[0][Constants.Attribute_buySell]).Equals(Constants.SysData_O)))
                                            {
                                                num = Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.Attribute_filledQuantity])) - Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.KeyCouMatchedQty]));
                                                rowArray[0][Constants.KeyCouMatchedQty] = num;
                                            }
                                            else
                                            {
                                                num = Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.Attribute_filledQuantity])) + Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.KeyCouMatchedQty]));
                                                rowArray[0][Constants.KeyCouMatchedQty] = num;
                                            }
                                        }
                                        // Only rows whose code option is the matched or partially
                                        // matched remark have their unmatched quantity adjusted,
                                        // and only when that quantity is zero or negative.
                                        // TryParse leaves num2 at zero when the text does not
                                        // parse.
                                        if ((Convert.ToString(rowArray[0][Constants.Attribute_codeOption]).Equals(Constants.SysData_RemarkMatched)) || (Convert.ToString(rowArray[0][Constants.Attribute_codeOption]).Equals(Constants.SysData_PartialMarched)))
                                        {
                                            decimal.TryParse(Convert.ToString(rowArray[0][Constants.KeyCouUnmatchedQty]), out num2);
                                            if (num2 <= Decimal.Zero)
                                            {
                                                // Buy or O rows add the stored unmatched quantity to
                                                // the cumulative quantity, and other rows subtract
                                                // it. Example: cumulative 100 and unmatched -20
                                                // gives 80 for a buy and 120 for a sell; an
                                                // unmatched 0 becomes 100 either way.
                                                if ((Convert.ToString(rowArray[0][Constants.Attribute_buySell]).Equals(Constants.SysData_Buy)) || (Convert.ToString(rowArray[0][Constants.Attribute_buySell]).Equals(Constants.SysData_O)))
                                                {
                                                    rowArray[0][Constants.KeyCouUnmatchedQty] = Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.Attribute_cummedQuantity])) + Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.KeyCouUnmatchedQty]));
                                                }
                                                else
                                                {
                                                    rowArray[0][Constants.KeyCouUnmatchedQty] = Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.Attribute_cummedQuantity])) - Convert.ToDecimal(Convert.ToString(rowArray[0][Constants.KeyCouUnmatchedQty]));
                                                }
                                            }
                                        }
                                        // AcceptChanges commits the edits, so the rows read as
                                        // unchanged before the next record is matched.
                                        dtReport.AcceptChanges();
                                    }
                                    else
                                    {
                                        // No row has this client code yet, so UniqueOrderData
                                        // takes the record first. The selects below run afterwards
                                        // and therefore see any rows it added.
                                        this.UniqueOrderData(response2);
                                        // Unlike the matched path, every row that passes the
                                        // option filter is adjusted, not only the first. Each row
                                        // has its own try, so one bad value skips just that row.
                                        rowArray2 = dtReport.Select(Constants.KeyClientCodeOptionFilter + clientCode + "'");
                                        foreach (DataRow row in rowArray2)
                                        {
                                            try
                                            {
                                                if ((Convert.ToString(row[Constants.Attribute_buySell]).Equals(Constants.SysData_Buy)) || (Convert.ToString(row[Constants.Attribute_buySell]).Equals(Constants.SysData_O)))
                                                {
                                                    num = Convert.ToDecimal(Convert.ToString(row[Constants.Attribute_filledQuantity])) - Convert.ToDecimal(Convert.ToString(row[Constants.KeyCouMatchedQty]));
                                                    row[Constants.KeyCouMatchedQty] = num;
                                                }
                                                else
                                                {
                                                    num = Convert.ToDecimal(Convert.ToString(row[Constants.Attribute_filledQuantity])) + Convert.ToDecimal(Convert.ToString(row[Constants.KeyCouMatchedQty]));
                                                    row[Constants.KeyCouMatchedQty] = num;
                                                }
                                            }
                                            catch (Exception exception)
                                            {
                                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyMessageError, exception.Message, Constants.Symbol_Plus, exception.StackTrace));
                                            }
                                        }
                                        // This pass uses a different filter and adds or subtracts
                                        // the parsed num2 directly instead of re-reading the
                                        // column. It follows the same sign rule as the matched
                                        // path.
                                        rowArray2 = dtReport.Select(Constants.KeyClientCodeFilter + clientCode + "'");
                                        foreach (DataRow row2 in rowArray2)
                                        {
                                            decimal.TryParse(Convert.ToString(row2[Constants.KeyCouUnmatchedQty]), out num2);
                                            if (num2 <= Decimal.Zero)
                                            {
                                                if ((Convert.ToString(row2[Constants.Attribute_buySell]).Equals(Constants.SysData_Buy)) || (Convert.ToString(row2[Constants.Attribute_buySell]).Equals(Constants.SysData_O)))
                                                {
                                                    row2[Constants.KeyCouUnmatchedQty] = Convert.ToDecimal(Convert.ToString(row2[Constants.Attribute_cummedQuantity])) + num2;
                                                }
                                                else
                                                {
                                                    row2[Constants.KeyCouUnmatchedQty] = Convert.ToDecimal(Convert.ToString(row2[Constants.Attribute_cummedQuantity])) - num2;
                                                }
                                            }
                                        }
                                        dtReport.AcceptChanges();
                                    }
                                }
                                catch (Exception exception2)
                                {
                                    GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyMessageErrorDetail, exception2.Message, Constants.Symbol_Plus, exception2.StackTrace));
                                }
                            }
                            // break leaves the switch, so the non-common loop below runs only when
                            // isCommon is false.
                            break;
                        }
                        // Non-common reports always go through UniqueOrderData and then receive
                        // the same two quantity passes as above. Here a failure on one row
                        // abandons the rest of that record's rows, because the only try surrounds
                        // the whole record.
                        foreach (AdminReportResponse response3 in Response)
                        {
                            try
                            {
                                this.UniqueOrderData(response3);
                                string clientCode = EscapeFilterValue(((object[])response3.Records)[1]?.ToString());
                                rowArray2 = dtReport.Select(Constants.KeyClientCodeOptionFilter + clientCode + "'");
                                foreach (DataRow row in rowArray2)
                                {
                                    if ((Convert.ToString(row[Constants.Attribute_buySell]).Equals(Constants.SysData_Buy)) || (Convert.ToString(row[Constants.Attribute_buySell]).Equals(Constants.SysData_O)))
                                    {
                                        num = Convert.ToDecimal(Convert.ToString(row[Constants.Attribute_filledQuantity])) - Convert.ToDecimal(Convert.ToString(row[Constants.KeyCouMatchedQty]));
                                        row[Constants.KeyCouMatchedQty] = num;
                                    }
                                    else
                                    {
                                        num = Convert.ToDecimal(Convert.ToString(row[Constants.Attribute_filledQuantity])) + Convert.ToDecimal(Convert.ToString(row[Constants.KeyCouMatchedQty]));
                                        row[Constants.KeyCouMatchedQty] = num;
                                    }
                                }
                                rowArray2 = dtReport.Select(Constants.KeyClientCodeFilter + clientCode + "'");
                                foreach (DataRow row2 in rowArray2)
                                {
                                    decimal.TryParse(Convert.ToString(row2[Constants.KeyCouUnmatchedQty]), out num2);
                                    if (num2 <= Decimal.Zero)
                                    {
                                        if ((Convert.ToString(row2[Constants.Attribute_buySell]).Equals(Constants.SysData_Buy)) || (Convert.ToString(row2[Constants.Attribute_buySell]).Equals(Constants.SysData_O)))
                                        {
                                            row2[Constants.KeyCouUnmatchedQty] = Convert.ToDecimal(Convert.ToString(row2[Constants.Attribute_cummedQuantity])) + Convert.ToDecimal(Convert.ToString(row2[Constants.KeyCouUnmatchedQty]));
                                        }
                                        else
                                        {
                                            row2[Constants.KeyCouUnmatchedQty] = Convert.ToDecimal(Convert.ToString(row2[Constants.Attribute_cummedQuantity])) - Convert.ToDecimal(Convert.ToString(row2[Constants.KeyCouUnmatchedQty]));
                                        }
                                    }
                                }
                                dtReport.AcceptChanges();
                            }
                            catch (Exception exception3)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyMessageErrorDetail, exception3.Message, Constants.Symbol_Plus, exception3.StackTrace));
                            }
                        }
                        break;

                    // Help-log DR1 shows the fixed status text instead of message and hands
                    // message to SetHelpLogMessage. It then adds each record's detail and binds
                    // the help-log data once per batch, after the loop.
                    case Constants.TradeRequestTranCode.AdminHelpLogRequestCodeDR1:
                        this.ShowErrorMessage(false);
                        statusMessage = Constants.KeyComman1003;
                        this.ShowErrorMessage(statusMessage);
                        this.SetHelpLogMessage(message);
                        foreach (AdminReportResponse response4 in Response)
                        {
                            try
                            {
                                this.AddHelpLogDetail(response4);
                            }
                            catch (Exception exception4)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyHelpLogError, exception4.Message, Constants.Symbol_Plus, exception4.StackTrace));
                            }
                        }
                        BindHelpLogData();
                        break;

                    // Both order-detail codes share this branch. message is shown even when it is
                    // empty, unlike most other branches.
                    case Constants.TradeRequestTranCode.AdminAllOrderDetailsTxCodeRequestCode:
                    case Constants.TradeRequestTranCode.AdminUserDetailOrderRequestCode:
                        reportMaster = FoldersPath.Reference.ReportPath + string.Concat("preload/", ReportsName.AdminDetailedFill.ToString(), ".xml");
                        this.ShowErrorMessage(true);
                        this.ShowErrorMessage(message);
                        // Only the main and extra common tables are merged and cleared here; the
                        // child table is not used. Records whose client code already has a row go
                        // to CollectData, and all others go to AddDetailOrderData.
                        if (isCommon)
                        {
                            dtReport.Merge(dtCommonReport);
                            dtCommonReport.Rows.Clear();
                            dtCommonReport.Constraints.Clear();
                            dtCommonReport.Columns.Clear();
                            dtReport.Merge(dtCommonReportExtra);
                            dtCommonReportExtra.Rows.Clear();
                            dtCommonReportExtra.Constraints.Clear();
                            dtCommonReportExtra.Columns.Clear();
                            foreach (AdminReportResponse response10 in Response)
                            {
                                try
                                {
                                    rowArray = dtReport.Select(Constants.KeyClientCode + EscapeFilterValue(((object[])response10.Records)[1]?.ToString()) + "'");
                                    if (rowArray.Length != 0)
                                    {
                                        this.CollectData(response10, rowArray);
                                    }
                                    else
                                    {
                                        this.AddDetailOrderData(response10);
                                    }
                                }
                                catch (Exception exception5)
                                {
                                    GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyMessageErrorDetail, exception5.Message, Constants.Symbol_Plus, exception5.StackTrace));
                                }
                            }
                            break;
                        }
                        // Without isCommon, every record is added as new through
                        // AddDetailOrderData.
                        foreach (AdminReportResponse response11 in Response)
                        {
                            try
                            {
                                this.AddDetailOrderData(response11);
                            }
                            catch (Exception exception6)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyMessageErrorDetail, exception6.Message, Constants.Symbol_Plus, exception6.StackTrace));
                            }
                        }
                        break;

                    // DR2 and DR3 share one handler that adds each record through
                    // AddHelpLogRecord.
                    case Constants.TradeRequestTranCode.AdminHelpLogRequestCodeDR2:
                    case Constants.TradeRequestTranCode.AdminHelpLogRequestCodeDR3:
                        this.ShowErrorMessage(false);
                        this.ShowErrorMessage(message);
                        foreach (AdminReportResponse response6 in Response)
                        {
                            try
                            {
                                this.AddHelpLogRecord(response6);
                            }
                            catch (Exception exception7)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyHelpLogDetailError, exception7.Message, Constants.Symbol_Plus, exception7.StackTrace));
                            }
                        }
                        break;

                    // The plain help-log code passes each record to SetUniqueColumns, logging
                    // failures under the help-log column error key.
                    case Constants.TradeRequestTranCode.AdminHelpLogRequestCode:
                        if (!string.IsNullOrEmpty(message))
                        {
                            this.ShowErrorMessage(false);
                            this.ShowErrorMessage(message);
                        }
                        foreach (AdminReportResponse response7 in Response)
                        {
                            try
                            {
                                this.SetUniqueColumns(response7);
                            }
                            catch (Exception exception8)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyHelpLogColumnError, exception8.Message, Constants.Symbol_Plus, exception8.StackTrace));
                            }
                        }
                        break;

                    // The dealer, audit-trail and system-trail codes each hand every record to a
                    // single handler, and the per-record catch logs under that report's own error
                    // key.
                    case Constants.TradeRequestTranCode.AdminDealerReportRequestCode:
                        if (!string.IsNullOrEmpty(message))
                        {
                            this.ShowErrorMessage(false);
                            this.ShowErrorMessage(message);
                        }
                        foreach (AdminReportResponse response8 in Response)
                        {
                            try
                            {
                                this.AddDealerReportData(response8);
                            }
                            catch (Exception exception9)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyDealerReportError, exception9.Message, Constants.Symbol_Plus, exception9.StackTrace));
                            }
                        }
                        break;

                    case Constants.TradeRequestTranCode.AdminAuditTrailRequestCode:
                        if (!string.IsNullOrEmpty(message))
                        {
                            this.ShowErrorMessage(false);
                            this.ShowErrorMessage(message);
                        }
                        foreach (AdminReportResponse response9 in Response)
                        {
                            try
                            {
                                this.AuditTrailQueryData(response9);
                            }
                            catch (Exception exception10)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyAuditTrailError, exception10.Message, Constants.Symbol_Plus, exception10.StackTrace));
                            }
                        }
                        break;

                    // The order-status combo chooses the handler: index 1 sends records to
                    // AdminOpenOrderData, and any other index, including -1 when nothing is
                    // selected, sends them to AdminOrderData.
                    case Constants.TradeRequestTranCode.AdminPendingUserOrderRequestCode:
                        this.ShowErrorMessage(false);
                        this.ShowErrorMessage(message);
                        if (cmbOrderStatus.SelectedIndex == 1)
                        {
                            foreach (AdminReportResponse response12 in Response)
                            {
                                try
                                {
                                    this.AdminOpenOrderData(response12);
                                }
                                catch (Exception exception11)
                                {
                                    GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyPendingOrderError, exception11.Message, Constants.Symbol_Plus, exception11.StackTrace));
                                }
                            }
                            break;
                        }
                        foreach (AdminReportResponse response12 in Response)
                        {
                            try
                            {
                                this.AdminOrderData(response12);
                            }
                            catch (Exception exception12)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyPendingOrderError, exception12.Message, Constants.Symbol_Plus, exception12.StackTrace));
                            }
                        }
                        break;

                    // With the first report type selected, this batch's records are skipped
                    // entirely. The record count below still advances, so the batch still counts
                    // toward completion.
                    case Constants.TradeRequestTranCode.AdminNetPositionRequestCode:
                        if (cmbReportType.SelectedIndex == 0)
                        {
                            break;
                        }
                        if (!string.IsNullOrEmpty(message))
                        {
                            this.ShowErrorMessage(false);
                            this.ShowErrorMessage(message);
                        }
                        foreach (AdminReportResponse response15 in Response)
                        {
                            try
                            {
                                this.AddAdminPositionData(response15);
                            }
                            catch (Exception exception13)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeyPositionError, exception13.Message, Constants.Symbol_Plus, exception13.StackTrace));
                            }
                        }
                        break;

                    // A non-empty message is not shown as text. The fixed secondary-log message is
                    // shown instead, and message goes to the string overload of SetUniqueColumns
                    // before records are added. BindSecondaryLogData then runs once for the batch.
                    case Constants.TradeRequestTranCode.AdminSecondaryLogRequestCode:
                        if (!string.IsNullOrEmpty(message))
                        {
                            this.ShowErrorMessage(false);
                            this.ShowErrorMessage(Constants.KeySecondaryLogMessage);
                            this.SetUniqueColumns(message);
                        }
                        foreach (AdminReportResponse response13 in Response)
                        {
                            try
                            {
                                this.AdminSecoundoryLogQueryData(response13);
                            }
                            catch (Exception exception14)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeySecondaryLogError, exception14.Message, Constants.Symbol_Plus, exception14.StackTrace));
                            }
                        }
                        BindSecondaryLogData();
                        break;

                    case Constants.TradeRequestTranCode.AdminSysTrailRequestCode:
                        this.ShowErrorMessage(false);
                        this.ShowErrorMessage(message);
                        foreach (AdminReportResponse response14 in Response)
                        {
                            try
                            {
                                this.AdminSetSystemTrailData(response14);
                            }
                            catch (Exception exception15)
                            {
                                GeneralException.LogError(GeneralEvents.Reference, this, string.Concat(Constants.KeySystemTrailError, exception15.Message, Constants.Symbol_Plus, exception15.StackTrace));
                            }
                        }
                        break;

                    // Unhandled codes add nothing, but the counting and binding below still run
                    // for them.
                    default:
                        break;
                }

                // The loading text is replaced by the row count at the end of the method, unless
                // an audit-trail view mode returns first.
                lblRecordCount.Text = Constants.KeyLoadingData;
                // Columns are created only while isColumnsLoaded is false, which lasts until the
                // first batch that does not complete the report. Only the audit-trail and
                // pending-order codes create columns here.
                if (!isColumnsLoaded)
                {
                    // Column creation and rebinding lock on dy, so they cannot interleave
                    // with other code that locks the same grid.
                    lock (dy)
                    {
                        if (tranCode == Constants.TradeRequestTranCode.AdminAuditTrailRequestCode)
                        {
                            CreateAuditTrailColumns();
                        }
                        else if (tranCode == Constants.TradeRequestTranCode.AdminPendingUserOrderRequestCode)
                        {
                            CreatePendingOrderColumns();
                        }
                    }
                }
                // Response is the caller's list and is emptied here, after all its records have
                // been copied into the tables.
                Response.Clear();
                // noOfRecords is a field, so it sums RecordCount across batches, and a non-numeric
                // count throws into the outer catch. The final step runs only when the decimal
                // text of the sum equals TotalRecords exactly. Example: counts 50, 50 and 20 with
                // TotalRecords "120" finish on the third batch.
                noOfRecords += Convert.ToInt32(reportType.RecordCount);
                if (noOfRecords.ToString() == reportType.TotalRecords)
                {
                    lock (dy)
                    {
                        // The grid is re-pointed at dtReport under the lock. Assigning null first
                        // makes the second assignment a real change even when dtReport is the
                        // instance already bound, and RefreshData then redraws the grid.
                        ClearAdminReportGroupRows();
                        dy.ItemsSource = null;
                        dy.ItemsSource = dtReport;
                        dy.RefreshData();
                    }
                    // The layout file is named from the layout prefix, the text of the selected
                    // report and .xml, under ReportPath. Several branches below rebuild the name
                    // to include the segment or the order status.
                    string selectedReport = cmbReportType.SelectedItem.ToString();
                    string layoutFile = string.Concat(Constants.KeyLayoutPrefix, selectedReport, ".xml");
                    StringBuilder layoutPath = new StringBuilder().Append(FoldersPath.Reference.ReportPath).Append(layoutFile);

                    if (selectedReport == Constants.KeyReportHelpLog)
                    {
                        // A saved layout replaces the column set, so the Show column is hidden and
                        // removed from the column chooser again after restoring. Without a file,
                        // the default help-log columns are built. Formatting runs in both cases.
                        if (File.Exists(layoutPath.ToString()))
                        {
                            dy.RestoreLayoutFromXml(layoutPath.ToString());
                            dy.Columns[Constants.KeyReportShow].Visible = false;
                            dy.Columns[Constants.KeyReportShow].ShowInColumnChooser = false;
                        }
                        else
                        {
                            CreateHelpLogColumns();
                        }
                        FormatHelpLogColumns();
                    }
                    else if (selectedReport == Constants.KeyReportDealer)
                    {
                        // Dealer reports have no default column builder here: without a saved
                        // layout, the existing columns are only formatted.
                        if (File.Exists(layoutPath.ToString()))
                        {
                            dy.RestoreLayoutFromXml(layoutPath.ToString());
                            dy.Columns[Constants.KeyReportShow].Visible = false;
                            dy.Columns[Constants.KeyReportShow].ShowInColumnChooser = false;
                        }
                        FormatDealerColumns();
                    }
                    else if (selectedReport == Constants.KeyReportPendingOrder)
                    {
                        // Pending-order layouts are kept per order status by putting the status
                        // text before the report name. With no saved file, IsAllOrderSelected
                        // chooses the open-order or the pending column set, and it chooses the
                        // matching formatting either way.
                        layoutFile = string.Concat(Constants.KeyLayoutPrefix, cmbOrderStatus.SelectedItem?.ToString(), selectedReport, ".xml");
                        layoutPath = new StringBuilder().Append(FoldersPath.Reference.ReportPath).Append(layoutFile);
                        if (File.Exists(layoutPath.ToString()))
                        {
                            dy.RestoreLayoutFromXml(layoutPath.ToString());
                        }
                        else if (IsAllOrderSelected())
                        {
                            CreateOpenOrderColumns();
                        }
                        else
                        {
                            CreatePendingColumns();
                        }
                        if (IsAllOrderSelected())
                        {
                            FormatOpenOrderColumns();
                        }
                        else
                        {
                            FormatPendingColumns();
                        }
                    }
                    else if (selectedReport == Constants.KeyReportSystemTrail)
                    {
                        // System-trail and audit-trail reports follow the same pattern: restore a
                        // saved layout or build the default columns, then always apply their
                        // formatting.
                        if (File.Exists(layoutPath.ToString()))
                        {
                            dy.RestoreLayoutFromXml(layoutPath.ToString());
                        }
                        else
                        {
                            CreateSystemTrailColumns();
                        }
                        FormatSystemTrailColumns();
                    }
                    else if (selectedReport == Constants.KeyReportAuditTrail)
                    {
                        if (File.Exists(layoutPath.ToString()))
                        {
                            dy.RestoreLayoutFromXml(layoutPath.ToString());
                        }
                        else
                        {
                            CreateAuditColumns();
                        }
                        FormatAuditColumns();
                        // With the first report type selected, the Summary view shows the audit
                        // summary and returns, and the export, print and mail modes return at
                        // once. Both paths skip the common formatting, the progress update, the
                        // save, the completion flag and the final record count below. Other view
                        // modes fall through.
                        if (cmbReportType.SelectedIndex == 0)
                        {
                            switch (this.ViewMode)
                            {
                                case ReportViewMode.Summary:
                                    ShowAuditTrailSummary();
                                    return;
                                case ReportViewMode.Excel:
                                case ReportViewMode.Pdf:
                                case ReportViewMode.Print:
                                case ReportViewMode.Mail:
                                    return;
                            }
                        }
                    }
                    else if (selectedReport == Constants.KeyReportOrderDetail)
                    {
                        // The count label is set both before and after the cash-segment summaries
                        // are built.
                        lblRecordCount.Text = string.Concat(dy.VisibleRowCount.ToString(), Constants.KeyRecordOf, dtReport.Rows.Count.ToString());
                        string segment = cmbSegment.SelectedItem.ToString();
                        // Order-detail layouts are keyed by segment with spaces removed, so each
                        // segment keeps its own saved layout.
                        layoutFile = string.Concat(Constants.KeySegmentLayoutPrefix, segment.Replace(Constants.Symbol_Space, ""), selectedReport, ".xml");
                        layoutPath = new StringBuilder().Append(FoldersPath.Reference.ReportPath).Append(layoutFile);
                        // The three cash segments get the order message, hidden unused columns,
                        // and group and total summaries before the layout is restored or the cash
                        // columns are built. Other segments get derivative columns and derivative
                        // formatting.
                        if (segment == Constants.SysData_NSECash || segment == Constants.SysData_BSECash || segment == Constants.SysData_MFCash)
                        {
                            SetOrderMessage(message);
                            HideUnusedColumns();
                            SetGroupSummary();
                            SetTotalSummary();
                            lblRecordCount.Text = string.Concat(dy.VisibleRowCount.ToString(), Constants.KeyRecordOf, dtReport.Rows.Count.ToString());
                            if (File.Exists(layoutPath.ToString()))
                            {
                                dy.RestoreLayoutFromXml(layoutPath.ToString());
                            }
                            else
                            {
                                CreateCashOrderColumns();
                            }
                        }
                        else
                        {
                            if (File.Exists(layoutPath.ToString()))
                            {
                                dy.RestoreLayoutFromXml(layoutPath.ToString());
                            }
                            else
                            {
                                CreateDerivativeOrderColumns();
                            }
                            FormatDerivativeOrderColumns();
                        }
                        // The order-detail data is saved here. The general save near the end runs
                        // again unless tranCode is the detailed filled-order code.
                        this.SaveReportData(dtReport, tranCode);
                    }
                    else if (selectedReport == Constants.KeyReportFilledOrder)
                    {
                        // Filled-order reports pick cash or derivative fill columns from the
                        // segment. The Show column is hidden only when a cash layout is restored.
                        string segment = cmbSegment.SelectedItem.ToString();
                        bool isCashSegment = segment == Constants.SysData_NSECash || segment == Constants.SysData_BSECash || segment == Constants.SysData_MFCash;
                        layoutFile = string.Concat(Constants.KeySegmentLayoutPrefix, segment.Replace(Constants.Symbol_Space, ""), selectedReport, ".xml");
                        layoutPath = new StringBuilder().Append(FoldersPath.Reference.ReportPath).Append(layoutFile);
                        if (File.Exists(layoutPath.ToString()))
                        {
                            dy.RestoreLayoutFromXml(layoutPath.ToString());
                            if (isCashSegment)
                            {
                                dy.Columns[Constants.KeyReportShow].Visible = false;
                                dy.Columns[Constants.KeyReportShow].ShowInColumnChooser = false;
                            }
                        }
                        else if (isCashSegment)
                        {
                            CreateCashFillColumns();
                        }
                        else
                        {
                            CreateDerivativeFillColumns();
                        }
                        if (isCashSegment)
                        {
                            FormatCashFillColumns();
                        }
                        else
                        {
                            FormatDerivativeFillColumns();
                        }
                    }
                    else
                    {
                        // Any other report goes to RestoreGridLayout with a file name built from
                        // the segment text and the report name.
                        this.RestoreGridLayout(string.Concat(Constants.KeyLayoutPrefix, cmbSegment.SelectedItem?.ToString(), selectedReport, ".xml"));
                    }

                    // These steps run for every report that reaches this point: grid formatting,
                    // column settings and the column order from reportColumns, then focus on the
                    // first row when the grid has any rows.
                    SetGridFormatting();
                    ApplyColumnSettings();
                    SetColumnOrder(reportColumns);
                    tableView.Focus();
                    if (dy.VisibleRowCount > 0)
                    {
                        tableView.FocusedRowHandle = 0;
                    }
                    // Help-log and dealer reports force a layout pass on the control.
                    if (tranCode == Constants.TradeRequestTranCode.AdminHelpLogRequestCode || tranCode == Constants.TradeRequestTranCode.AdminDealerReportRequestCode)
                    {
                        this.UpdateLayout();
                    }
                    // The no-record box is modal and owned by the main window, so the conditional
                    // formatting, progress update and save after it wait until the user closes it.
                    if (dy.VisibleRowCount <= 0)
                    {
                        MessageBox.Show(Application.Current.MainWindow, Constants.KeyNoRecordFound, Constants.ApplicationTitle);
                    }
                    ApplyConditionalFormatting();
                    // The progress call receives 0, the total and the running count, the same call
                    // made for intermediate batches.
                    this.UpdateProgress(0, Convert.ToInt32(reportType.TotalRecords), noOfRecords);
                    UpdateExportButtons();
                    // The detailed filled-order code is never saved at this point; every other
                    // code is.
                    if (tranCode != Constants.TradeRequestTranCode.AdminAllDetailFilledOrder)
                    {
                        this.SaveReportData(dtReport, tranCode);
                    }
                    // isAdminRptCompleted is set only after a batch completes the report and the
                    // audit-trail returns above were not taken.
                    ReportData.isAdminRptCompleted = true;
                }
                else
                {
                    // An intermediate batch only updates progress and marks the columns as loaded,
                    // so the column creation above is skipped on later batches.
                    this.UpdateProgress(0, Convert.ToInt32(reportType.TotalRecords), noOfRecords);
                    isColumnsLoaded = true;
                }
                // Shows visible rows against all rows in dtReport; the visible count can be
                // smaller when the grid filters rows.
                lblRecordCount.Text = string.Concat(dy.VisibleRowCount.ToString(), Constants.KeyRecordOf, dtReport.Rows.Count.ToString());
            }
            catch (Exception exception16)
            {
                // Anything not caught per record, such as an unknown TranCode, a non-numeric count
                // or a null report-type selection, is logged with the full exception text and ends
                // processing of this batch.
                GeneralException.LogError(GeneralEvents.Reference, this, exception16.ToString());
            }
        }
    }
}
