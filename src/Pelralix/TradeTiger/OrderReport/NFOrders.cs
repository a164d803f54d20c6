/*
 * Builds the NF order report table from streamed string-array messages and keeps it current from
 * order confirmations. ProcessReport reads a header message whose field 9 is "13230" to learn the
 * column names. It then splits later fields into rows, each ending at a field containing "RE", and
 * adds new rows keyed by column 1 to dtNFOrderReport. Data messages that arrive before that header
 * are queued in lstNFOrderData and replayed through ProcessReport once it arrives. A running
 * record count shared across calls decides when the report is complete, and completion adjusts
 * commodity prices and future expiries. UpdateOrderReport merges single confirmations into the
 * same table under a lock on it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pelralix.TradeTiger.DataModel;
using System.Linq;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The report tables, the running count, recordcount and the column-start index used below are
    /// not declared here and come from PreRequest; this class adds only the header flag and the
    /// pending queue.
    /// </summary>
    public class NFOrders : ReportServices.PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NFOrders OBJNFOrdersHolder = new NFOrders();

        /// <summary>
        /// Set once a header message (field 9 equal to "13230") has loaded the column names; while
        /// false, data messages are queued instead of parsed. It is cleared again when the report
        /// completes.
        /// </summary>
        private bool isMoreRecordPresent = false;
        /// <summary>
        /// Holds whole data messages received before the header. It is filled and replayed under a
        /// lock on the list itself, and emptied after each replay.
        /// </summary>
        private List<string[]> lstNFOrderData = new List<string[]>();
        public NFOrders()
        {
           
        }

        /// <summary>
        /// Handles one message of the report stream, whose header gives a per-message record count
        /// and the report's total. The message is parsed while the running count stays within the
        /// total, and completion work runs once the count reaches it, so both can happen in the
        /// same call. Any exception is logged and clears the pending request ID.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            Pelralix.TradeTiger.Global.OrderReportHeader orderReportHeader = null;
            try
            {
                // The header parsed from the message supplies the return value and the two record
                // counts used below.
                orderReportHeader = new OrderReportHeader(fetchData);
                dataColumnNunmberStart = 0;
                List<string> data = new List<string>();
                object[] RowData = null;
                object[] RowDataOrderDetail = null;

                int dataRecordCount = Convert.ToInt32(orderReportHeader.DataRecordCnt);
                int totalRecordCount = Convert.ToInt32(orderReportHeader.TotalRecordCnt);

                // An "ERR" reply ends the request. The request is marked as requested before any
                // rows are read.
                if ("ERR".Equals(Convert.ToString(orderReportHeader.RetValue), System.StringComparison.Ordinal))
                {
                    isRequestDownloaded = ReportRequest.IsRequested;
                    return;
                }

                // Example: with a total of 10, messages carrying 4, 4 and 2 records take the count
                // to 4, 8 and 10, and the third call also completes the report. A count past the
                // total skips the parsing block but still reaches the completion check.
                totalCrntRecdCountNFOrder = totalCrntRecdCountNFOrder + dataRecordCount;
                if (totalCrntRecdCountNFOrder <= totalRecordCount)
                {
                    // Field 9 equal to "13230" marks the header message that carries the column
                    // names; any other value marks a data message.
                    if (fetchData[9].Equals("13230", System.StringComparison.Ordinal))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;

                        // Collects names until the first field containing "RE", which closes the
                        // header. Example: fields "Id", "No", "xREy" from index 9 give the names
                        // "Id", "No", "REy" and move the start to 12, so records after the header
                        // in the same message are read by the second loop below.
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("RE") < 0)
                            {
                                data.Add(fetchData[i]);
                                recordcount++;
                            }
                            else
                            {
                                // Keeps three characters from where "RE" begins, so the field
                                // needs at least one character after "RE"; a shorter one throws
                                // and is handled by the catch.
                                string body = fetchData[i].Substring(fetchData[i].IndexOf("RE"), 3);
                                data.Add(body);
                                recordcount++;

                                ReportData.Instance.SetNFOrderReportColumnName(data);

                                GridViewFormation(ReportsName.FOrder);

                                dataColumnNunmberStart = dataColumnNunmberStart + data.Count;
                                break;
                            }
                        }

                        isMoreRecordPresent = true;
                        // Queued data messages are replayed now that names exist. Each replay
                        // passes through ProcessReport and moves dataColumnNunmberStart, so the
                        // header's value is saved and restored for the second loop.
                        if (lstNFOrderData.Count > 0)
                        {
                            var headerRecordStart = dataColumnNunmberStart;
                            ProcessConfirmation();
                            dataColumnNunmberStart = headerRecordStart;
                        }
                    }
                    else if (!fetchData[9].Equals("13230", System.StringComparison.Ordinal))
                    {
                        if (!isMoreRecordPresent)
                        {
                            // Without a header, the record count just added is taken back, so the
                            // queued message is counted only once, when it is replayed.
                            totalCrntRecdCountNFOrder = totalCrntRecdCountNFOrder - dataRecordCount;
                            lock (lstNFOrderData)
                            {
                                lstNFOrderData.Add(fetchData);
                            }

                            RaiseOnLogger("Added Record(Order)To Pending list");

                            return;
                        }

                        int k = 0;
                        dataColumnNunmberStart = 9;
                        // Every record spans as many fields as there are column names. RowData is
                        // reused for each record, which works because Rows.Add copies the values
                        // into a new row.
                        recordcount = ReportData.Instance.NFOrderReportColumnName.Length;
                        RowData = new object[ReportData.Instance.NFOrderReportColumnName.Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("RE") < 0)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(fetchData[i])))
                                {
                                    // Trade status codes become display text, and other values
                                    // pass through unchanged. The same mapping is repeated in the
                                    // second loop and in UpdateOrderReport.
                                    switch (Convert.ToString(fetchData[i]))
                                    {
                                        case "TradeStatusNoTradingStatusSpecified":
                                            fetchData[i] = "Thinly Traded";
                                            break;
                                        case "TradeStatusNotSet":
                                            fetchData[i] = "--";
                                            break;
                                        case "TradeStatusUsed":
                                            fetchData[i] = "Used";
                                            break;
                                        case "TradeStatusGreyMarket":
                                            fetchData[i] = "Grey Market";
                                            break;
                                        case "TradeStatusUnknown":
                                            fetchData[i] = "Unknown";
                                            break;
                                    }
                                    RowData[k] = fetchData[i];
                                }
                                else
                                    RowData[k] = global::System.String.Empty;

                                k++;
                            }
                            else
                            {
                                // A field containing "RE" is the last field of a record. Its three
                                // characters from "RE" fill the last slot, k goes back to 0 and
                                // the row is stored.
                                string OrderNum = fetchData[i].Substring(fetchData[i].IndexOf("RE"), 3);
                                if (!string.IsNullOrEmpty(OrderNum))
                                {
                                    RowData[k] = OrderNum;
                                }
                                else
                                    RowData[k] = global::System.String.Empty;
                                k = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                                lock (dtNFOrderReport)
                                {
                                    // Column 1 is the key checked with Rows.Contains, so a
                                    // repeated order is not added twice. An administrator only
                                    // gets rows whose column 0 matches the login ID, while other
                                    // users get every new row. Rows are added only when there are
                                    // at most 50 columns.
                                    switch ((int)UserInfo.UserId)
                                    {
                                        case (int)Constants.User.Administrator:
                                            if (!dtNFOrderReport.Rows.Contains(new object[] { Convert.ToString(RowData[1]) }))
                                            {
                                                if (UserInfo.LoginId == Convert.ToString(RowData[0]) && RowData.Length < 51)
                                                {
                                                    DataRow dataRowA = dtNFOrderReport.Rows.Add(RowData);
                                                }
                                            }
                                            break;
                                        default:
                                            if (!dtNFOrderReport.Rows.Contains(new object[] { Convert.ToString(RowData[1]) }) && RowData.Length < 51)
                                            {
                                                DataRow dataRowB = dtNFOrderReport.Rows.Add(RowData);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // Second pass from dataColumnNunmberStart. After a header it reads records
                    // that follow the header in the same message; after the data pass it starts
                    // where that pass left the index. It applies the same status mapping, key
                    // check and user filter.
                    recordcount = ReportData.Instance.NFOrderReportColumnName.Length;

                    RowDataOrderDetail = new object[ReportData.Instance.NFOrderReportColumnName.Length];
                    int m = 0;
                    for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                    {
                        if (fetchData[i].IndexOf("RE") < 0)
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(fetchData[i])))
                            {
                                switch (Convert.ToString(fetchData[i]))
                                {
                                    case "TradeStatusNoTradingStatusSpecified":
                                        fetchData[i] = "Thinly Traded";
                                        break;
                                    case "TradeStatusNotSet":
                                        fetchData[i] = "--";
                                        break;
                                    case "TradeStatusUsed":
                                        fetchData[i] = "Used";
                                        break;
                                    case "TradeStatusGreyMarket":
                                        fetchData[i] = "Grey Market";
                                        break;
                                    case "TradeStatusUnknown":
                                        fetchData[i] = "Unknown";
                                        break;
                                }
                                RowDataOrderDetail[m] = fetchData[i];
                            }
                            else
                                RowDataOrderDetail[m] = global::System.String.Empty;

                            m++;
                        }
                        else
                        {
                            string OrderNum = fetchData[i].Substring(fetchData[i].IndexOf("RE"), 3);
                            if (!string.IsNullOrEmpty(OrderNum))
                            {
                                RowDataOrderDetail[m] = OrderNum;
                            }
                            else
                                RowDataOrderDetail[m] = global::System.String.Empty;
                            m = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                            lock (dtNFOrderReport)
                            {
                                switch ((int)UserInfo.UserId)
                                {
                                    case (int)Constants.User.Administrator:
                                        if (!dtNFOrderReport.Rows.Contains(new object[] { Convert.ToString(RowDataOrderDetail[1]) }))
                                        {
                                            if (UserInfo.LoginId == Convert.ToString(RowDataOrderDetail[0]) && RowDataOrderDetail.Length < 51)
                                            {
                                                DataRow dataRowA = dtNFOrderReport.Rows.Add(RowDataOrderDetail);
                                            }
                                        }
                                        break;
                                    default:
                                        if (!dtNFOrderReport.Rows.Contains(new object[] { Convert.ToString(RowDataOrderDetail[1]) }) && RowDataOrderDetail.Length < 51)
                                        {
                                            DataRow dataRowB = dtNFOrderReport.Rows.Add(RowDataOrderDetail);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }

                // Progress is logged with the running count, before any completion reset.
                GeneralEvents.Reference.RaiseStatusLoggedEvent("NF-Orders Retrieved", "NF-Orders retrieved " + (orderReportHeader == null ? string.Empty : orderReportHeader.ToString()) + " Records:" + totalCrntRecdCountNFOrder.ToString());

                // Completion runs once the count reaches or passes the reported total. The count
                // and isMoreRecordPresent are reset, so rows of a later report are queued until its
                // header arrives.
                if (totalCrntRecdCountNFOrder >= totalRecordCount)
                {
                    isMoreRecordPresent = false;
                    GeneralEvents.Reference.RaiseStatusLoggedEvent("NF-Orders Completed", "NF-Orders retrieval completed " + (orderReportHeader == null ? string.Empty : orderReportHeader.ToString()) + " Records:" + totalCrntRecdCountNFOrder.ToString());

                    totalCrntRecdCountNFOrder = 0;

                    // Commodity prices and future expiries are adjusted across the whole table
                    // only when the report completes.
                    AddCommodityPercentageColumn();
                    GeneralEvents.Reference.RaiseStatusLoggedEvent("NF-Orders Completed", "NF-Orders retrieval completed " + (orderReportHeader == null ? string.Empty : orderReportHeader.ToString()));

                    GeneralEvents.Reference.RaiseStatusLoggedEvent("NF-Orders RequestID", "Total PendingRequestID " + ReportData.LastNseFnoRequestID);
                    ReportData.LastNseFnoRequestID = string.Empty;
                }
            }
            catch (System.Exception ex)
            {
                // A failure still clears the request ID, so the request is not left open.
                ReportData.LastNseFnoRequestID = string.Empty;
                RaiseOnLogger("N Orders-ProcessReport \n OrderReportHeader=" + (orderReportHeader == null ? string.Empty : orderReportHeader.ToString()) + "\n Message=" + ex.Message + "\n" + ex.StackTrace);
                GeneralEvents.Reference.RaiseStatusLoggedEvent("N Orders-ProcessReport", ex);
            }
        }

        /// <summary>
        /// Adds no column. For commodity sub-product codes it divides AvgTradePrice, Price and
        /// TriggerPrice by 100, rounded to two decimals, so 12345 becomes 123.45. For "FUT" rows it
        /// writes the scrip's expiry as ddMMyyyy. It walks every row of the table, and leaves other
        /// order types and futures whose scrip is not found unchanged.
        /// </summary>
        private void AddCommodityPercentageColumn()
        {
            foreach (System.Data.DataRow newOrderDataRow in dtNFOrderReport.Rows)
            {
                DerScripMaster derScripMaster;
                
                switch (Convert.ToString(newOrderDataRow["OrderType"]))
                {
                    case AccessCode.EquitySubProductCode.COMMODITY_MIS_SUBPRODUCT_CODE:
                    case AccessCode.EquitySubProductCode.COMMODITY_NRML_SUBPRODUCT_CODE:
                        // Formatting to "0.00" and parsing back rounds to two decimals. A value
                        // that is not a number throws, which ends the loop and is handled by the
                        // caller's catch.
                        newOrderDataRow["AvgTradePrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(newOrderDataRow["AvgTradePrice"])) / 100));
                        newOrderDataRow["Price"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(newOrderDataRow["Price"])) / 100));
                        newOrderDataRow["TriggerPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(newOrderDataRow["TriggerPrice"])) / 100));
                        break;
                    case "FUT":
                        derScripMaster = (DerScripMaster)MarketData.FetchScrip("NF", Convert.ToString(newOrderDataRow["DerScripToken"]));
                        if (derScripMaster != null)
                        {
                            newOrderDataRow["Expirydate"] = Convert.ToDateTime(derScripMaster.ExpiryDate).ToString("ddMMyyyy");
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Entry point for single confirmations. UpdateOrderReport logs its own errors, and
        /// anything escaping it is logged here with the message only.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                UpdateOrderReport(inData);
            }
            catch (Exception ex)
            {
                RaiseOnLogger("N Orders-ProcessConfirmation\n inData=" + ex.Message);
            }
        }

        /// <summary>
        /// Applies one confirmation to a copy of the live table and then swaps the copy's contents
        /// in, all under the table's lock. It does nothing until a header has set the column names.
        /// </summary>
        private void UpdateOrderReport(string[] inData)
        {
            lock (dtNFOrderReport)
            {
                try
                {
                    if (ReportData.Instance.NFOrderReportColumnName == null)
                    {
                        return;
                    }

                    // The copy carries schema, primary key and rows, so the confirmation is
                    // applied away from the live table until the swap.
                    DataTable dtCancelledOrder = dtNFOrderReport.Copy();

                    int cnt = 0;
                    object[] RowData = new object[ReportData.Instance.NFOrderReportColumnName.Length];
                    string trdStatus = string.Empty;
                    // Confirmation fields start at index 12 and fill RowData in column order. More
                    // fields than columns throws IndexOutOfRangeException, which is caught below;
                    // fewer leaves the remaining slots null.
                    for (int i = 12; i < inData.Length; i++)
                    {
                        trdStatus = Convert.ToString(inData[i]);
                        // Null fields skip the mapping and stay null in RowData.
                        if (trdStatus != null)
                        {
                            switch (trdStatus)
                            {
                                case "TradeStatusNoTradingStatusSpecified":
                                    inData[i] = "Thinly Traded";
                                    break;
                                case "TradeStatusNotSet":
                                    inData[i] = "--";
                                    break;
                                case "TradeStatusUsed":
                                    inData[i] = "Used";
                                    break;
                                case "TradeStatusGreyMarket":
                                    inData[i] = "Grey Market";
                                    break;
                                case "TradeStatusUnknown":
                                    inData[i] = "Unknown";
                                    break;
                            }
                        }

                        RowData[cnt] = Convert.ToString(inData[i]);
                        cnt++;
                    }

                    // Only an administrator whose login ID equals column 0 changes the table; any
                    // other confirmation is dropped.
                    if ((int)UserInfo.UserId == (int)Constants.User.Administrator)
                    {
                        if (Convert.ToString(RowData[0]) == UserInfo.LoginId)
                        {

                            // The copy's rows are accepted first: LoadDataRow looks the key up among
                            // the original rows only, so an order already in the table is updated.
                            dtCancelledOrder.AcceptChanges();
                            DataRow newDataRow = dtCancelledOrder.LoadDataRow(RowData, true);

                            // Post-processing runs only over the confirmation just added.
                            foreach (System.Data.DataRow newOrderDataRow in new DataRow[] { newDataRow })
                            {
                                // Same adjustments as AddCommodityPercentageColumn, but touching
                                // only this row, so other rows keep their values.
                                switch (Convert.ToString(newOrderDataRow["OrderType"]))
                                {
                                    case AccessCode.EquitySubProductCode.COMMODITY_MIS_SUBPRODUCT_CODE:
                                    case AccessCode.EquitySubProductCode.COMMODITY_NRML_SUBPRODUCT_CODE:
                                        newOrderDataRow["AvgTradePrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(newOrderDataRow["AvgTradePrice"])) / 100));
                                        newOrderDataRow["Price"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(newOrderDataRow["Price"])) / 100));
                                        newOrderDataRow["TriggerPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(newOrderDataRow["TriggerPrice"])) / 100));
                                        break;
                                    case "FUT":
                                        DerScripMaster derScripMaster = (DerScripMaster)MarketData.FetchScrip("NF", Convert.ToString(newOrderDataRow["DerScripToken"]));
                                        if (derScripMaster != null)
                                        {
                                            newOrderDataRow["Expirydate"] = Convert.ToDateTime(derScripMaster.ExpiryDate).ToString("ddMMyyyy");
                                        }
                                        break;
                                }
                            }
                            // For rows that have a column 52, the text in it saying that
                            // all orders are cancelled keeps the live table as it was.
                            if (RowData.Length > 52)
                            {
                                if (!Convert.ToString(RowData[52]).ToUpper().Equals("ALL ORDERS PLACED ARE CANCELLED"))
                                {
                                    // Clear followed by Merge refills the same DataTable object,
                                    // so the instance GetReport hands out keeps holding the data.
                                    // AcceptChanges leaves the merged rows in the unchanged state.
                                    dtNFOrderReport.Clear();
                                    dtNFOrderReport.Merge(dtCancelledOrder);
                                    dtNFOrderReport.AcceptChanges();
                                }
                            }
                            else
                            {
                                dtNFOrderReport.Clear();
                                dtNFOrderReport.Merge(dtCancelledOrder);
                                dtNFOrderReport.AcceptChanges();
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnLogger("Error @ UpdateOrderReport \n " + ex.Message + "\n" + ex.StackTrace);
                    GeneralEvents.Reference.RaiseStatusLoggedEvent("N Orders-UpdateOrderReport", ex);
                }
            }
        }

        /// <summary>
        /// Price ticks leave this report unchanged.
        /// </summary>
        protected override void ProcessUpdatePrice(Pelralix.TradeTiger.DataModel.Tick tick)
        {
        }

        public override DataTable GetReport(ReportsName reportName)
        {
            // The report name is parsed into Constants.Reports, so only exactly matching names are
            // found. Anything else gives -1 and an empty new table. Known names return the shared
            // live tables, not copies, so callers see later changes.
            int indx = Enum.TryParse(reportName.ToString(), out Constants.Reports report) ? (int)report : -1;
            DataTable dataTable = new DataTable();
            switch (indx)
            {
                case ((int)Constants.Reports.NFOrders):
                    return dtNFOrderReport;
                case ((int)Constants.Reports.NFOrders_Detail):
                    return dtNFOrderDetail;
                case ((int)Constants.Reports.NFTrades_Detail):
                    return dtNFTradeDetail;
                case ((int)Constants.Reports.MXOrders_Detail):
                    return dtMXOrderDetail;
                case ((int)Constants.Reports.MXTrades_Detail):
                    return dtMXTradeDetail;
            }
            return dataTable;
        }

        private void ProcessConfirmation()
        {
            // Replays queued data messages through ProcessReport while holding the list's lock.
            // The same thread takes that lock again inside ProcessReport without blocking, since
            // Monitor locks are reentrant.
            lock (lstNFOrderData)
            {
                try
                {
                    foreach (string[] nfOrderData in lstNFOrderData)
                    {
                        ProcessReport(nfOrderData);
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnLogger("Error @ ProcessConfirmation \n " + ex.Message + "\n" + ex.StackTrace);
                }
                finally
                {
                    // The list is emptied even after an error, so each queued message is replayed
                    // at most once.
                    if (lstNFOrderData != null)
                        lstNFOrderData.Clear();
                }
            }
        }
    }
}
