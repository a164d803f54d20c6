/*
 * Reads order report packets from the server into the dtOrderReport table, merges single
 * confirmations into that table, and hands tables to the view by index. ProcessReport takes
 * packets in chunks. A running total of their record counts, kept in totalCrntRecdCountNCOrder
 * across calls, decides when the whole transfer has arrived, and only then does
 * ProcessCloseOutstandingRecord recompute quantity columns. Each packet's data fields start at
 * index 9, and a field containing a marker string closes each record. Row additions and the
 * confirmation merge take a lock on dtOrderReport itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pelralix.TradeTiger.Global;
using System.Windows;
using Pelralix.TradeTiger.OrderServices;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderReport.Properties;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// The only state declared here is the singleton below; the tables, counters, flags and
    /// commands used throughout are inherited from the base class.
    /// </summary>
    public class NCOrder : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NCOrder OBJOrdermasterholder = new NCOrder();

        
        public NCOrder()
        {
        }

        protected override void ProcessReport(string[] fetchData)
        {
            // Declared outside the try and set to null first, so the catch block can tell whether
            // header parsing got far enough to log the header text.
            OrderReportHeader ordRepHeader = null;


            try
            {
                // Reset on every packet, because it is the index of the next unread field and the
                // steps below only ever move it forward.
                dataColumnNunmberStart = 0;
                ordRepHeader = OrderReportHeader.GetHeader(fetchData);


                // A fresh list on each call, so fields from an earlier packet never end up in the
                // record handed to NCSubDataSet.
                rowData = new List<string>();


                object[] oldRowData = null, emptyRowData = null;

                // Record count carried by this packet; it is added to the running total below.
                int totalRecordCountServer = ordRepHeader.GetRecordCount().ToInt();
                // Count for the whole transfer, compared with the running total to tell when the
                // last chunk has arrived.
                int totalCurrentTransCount = ordRepHeader.GetTranferredCount().ToInt();

                // Packets of this request type only mark the request as downloaded and load the
                // grid column widths, returning before the running total changes.
                if ("1221" == ordRepHeader.GetRequestType())
                {

                    isRequestDownloaded = isRequest.isRequested;
                    cmdLoadDataGridRowColumnWidth.Execute(grdOrdBkReq);
                    return;
                }
                // The running total is not a local, so it keeps growing over the packets of one
                // transfer until the completion check resets it.
                totalCrntRecdCountNCOrder += totalRecordCountServer;

                // Rows are read only while the running total has not passed the transferred count.
                // Example: with a transferred count of 50 and chunks of 20, 20 and 10, the totals
                // are 20, 40 and 50, so all three chunks are read and the third also triggers the
                // completion step. A chunk that lifts the total past 50 adds no rows but still
                // triggers it.
                if (totalCrntRecdCountNCOrder <= totalCurrentTransCount)
                {
                    if (fetchData[9] == "401")//First time record request
                    {
                        // Fields before index 9 are not read here; OrderReportHeader.GetHeader
                        // took its values from the same array.
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int index = dataColumnNunmberStart; index < fetchData.Length; index++)
                        {
                            if (fetchData[index].IndexOf(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1 ) < 0)
                            {
                                rowData.Add(fetchData[index]);
                                recordcount++;
                            }
                            else
                            {                               
                                // Remove(position, 3) deletes three characters starting where the
                                // marker begins, keeping the text before it and anything after
                                // those three; the cleaned field becomes the last value of the
                                // first record.
                                string aa = fetchData[index].Remove(fetchData[index].IndexOf(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1), 3);
                                rowData.Add(aa); recordcount++;                              
                                // The completed first record goes to NCSubDataSet, followed by a
                                // property-changed notification under a property name held in
                                // resources.
                                NCSubDataSet.FillBy(rowData);
                                NCSubDataSet.GetDataBy(rowData);                               
                                RaisePropertyChanged(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1258);
                                // Moves the read position past the first record, so the pass after
                                // this branch starts at the next record; a 12-field first record
                                // gives 9 + 12 = 21.
                                dataColumnNunmberStart += rowData.Count;                               
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != "401")
                    {
                        int counter = 0;
                        dataColumnNunmberStart = 9;
                        // Each row array has as many slots as NCSubDataSet reports, and the read
                        // position moves forward by that many fields at each record end.
                        recordcount = NCSubDataSet.GetNCOrderDataRowDataArrayData().Length;
                        // One array is reused for every record. DataRowCollection.Add copies its
                        // values into a new row, so overwriting the array for the next record
                        // leaves rows already added unchanged.
                        oldRowData = new object[NCSubDataSet.GetNCOrderDataRowDataArrayData().Length];

                        for (int index = dataColumnNunmberStart; index < fetchData.Length; index++)
                        {
                            if (fetchData[index].IndexOf(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1) < 0)
                            {

                                if (!string.IsNullOrEmpty(fetchData[index]))
                                {

                                    // These substitutions run on every field whatever its column,
                                    // so any field equal to one of these resource strings is
                                    // replaced. UpdateConfirmat applies the same mapping to its
                                    // buy/sell and status columns.
                                    if (fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1232)
                                    {
                                        fetchData[index] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1238;
                                    }

                                    if (fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1245)
                                    {
                                        fetchData[index] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272;
                                    }
                                    else if (fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1332)
                                    {
                                        fetchData[index] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301;
                                    }


                                    // counter is the slot within the current record; it resets to
                                    // zero when the marker field closes the record.
                                    oldRowData[counter] = fetchData[index];



                                }
                                else
                                {
                                    // Empty fields get a placeholder string rather than staying
                                    // null, so the slot still holds a value when the row is added.
                                    oldRowData[counter] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1149;
                                }
                                counter++;
                            }
                            else
                            {

                                string aa = fetchData[index].Remove(fetchData[index].IndexOf(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1), 3);
                                if (!string.IsNullOrEmpty(aa))
                                {
                                    oldRowData[counter] = aa;
                                }
                                else
                                {
                                    oldRowData[counter] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1149;
                                }
                                counter = 0;
                                // The read position moves by the row length at each record end;
                                // starting from 9 with 20 slots, two records leave it at 49.
                                dataColumnNunmberStart += recordcount;
                                // Rows.Contains searches the table's primary key, so dtOrderReport
                                // must have one. A record whose key in slot 1 is already present
                                // is dropped, which keeps repeated records from adding duplicate
                                // rows.
                                lock (dtOrderReport)
                                {
                                    switch (_owner)
                                    {
                                        // An Admin session keeps only records whose slot 0 equals
                                        // TTConfiguration.Owner; for any other owner value every
                                        // new record is kept.
                                        case Constants.User.Admin:
                                            if (!dtOrderReport.Rows.Contains(Convert.ToString(oldRowData[1])))
                                            {
                                                if (TTConfiguration.Owner == Convert.ToString(oldRowData[0]))
                                                    dtOrderReport.Rows.Add(oldRowData);
                                            }
                                            break;

                                        default:
                                            if (!dtOrderReport.Rows.Contains(Convert.ToString(oldRowData[1])))
                                                dtOrderReport.Rows.Add(oldRowData);
                                            break;
                                    }
                                }
                            }
                        }
                    }
                    // This pass reads from the current read position to the end of the packet
                    // under the same rules as the loop above. After the first-record branch it
                    // starts at the first data record; after the other branch it starts wherever
                    // that loop left the position.
                    recordcount = NCSubDataSet.GetNCOrderDataRowDataArrayData().Length;
                    emptyRowData = new object[NCSubDataSet.GetNCOrderDataRowDataArrayData().Length];
                    int counter1 = 0;
                    for (int index = dataColumnNunmberStart; index < fetchData.Length; index++)
                    {
                        if (fetchData[index].IndexOf(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1) < 0)
                        {

                            if (!string.IsNullOrEmpty(fetchData[index]))
                            {

                                if (fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1232)
                                {
                                    fetchData[index] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1238;
                                }

                                if (fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1245)
                                {
                                    fetchData[index] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272;
                                }
                                else if (fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || fetchData[index] == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1332)
                                {
                                    fetchData[index] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301;
                                }


                                emptyRowData[counter1] = fetchData[index];



                            }
                            else
                            {
                                emptyRowData[counter1] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1149;
                            }
                            counter1++;
                        }
                        else
                        {

                            string aa = fetchData[index].Remove(fetchData[index].IndexOf(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1), 3);
                            if (!string.IsNullOrEmpty(aa))
                            {
                                emptyRowData[counter1] = aa;
                            }
                            else
                            {
                                emptyRowData[counter1] = Resources.Resources_Dup_NCOrder_OrderReport_WPF_1149;
                            }
                            counter1 = 0;
                            dataColumnNunmberStart += recordcount;
                            lock (dtOrderReport)
                            {
                                // Same key check and owner filter as in the loop above: Admin rows
                                // are added only when slot 0 matches TTConfiguration.Owner.
                                switch (_owner)
                                {
                                    case Pelralix.TradeTiger.Global.Constants.User.Admin:
                                        if (!dtOrderReport.Rows.Contains(Convert.ToString(emptyRowData[1])))
                                        {
                                            if (TTConfiguration.Owner == Convert.ToString(emptyRowData[0]))
                                                dtOrderReport.Rows.Add(emptyRowData);
                                        }
                                        break;

                                    default:
                                        if (!dtOrderReport.Rows.Contains(Convert.ToString(emptyRowData[1])))
                                            dtOrderReport.Rows.Add(emptyRowData);
                                        break;
                                }
                            }

                        }
                    }
                }
                // Runs when the running total reaches or passes the transferred count, meaning
                // the whole transfer has arrived. The counter is reset here, so the next request
                // starts from zero.
                if (totalCrntRecdCountNCOrder >= totalCurrentTransCount)
                {
                    totalCrntRecdCountNCOrder = 0;

                    // Quantity columns are recomputed only once the whole transfer is in, because
                    // the close-out works over every matching row of the table.
                    ProcessCloseOutstandingRecord();

                    // Cleared here and also in the catch block, so it is empty after a transfer
                    // completes and after any packet fails.
                    ReportData.LastCashRequestID = string.Empty;
                }
                // For an Admin cash login the request is marked downloaded and the column widths
                // are reloaded after every packet, not only after the last one.
                if (isCashLoginRequested)
                {
                    if (_owner == Pelralix.TradeTiger.Global.Constants.User.Admin)
                    {


                        isRequestDownloaded = isRequest.isRequested;
                        cmdLoadDataGridRowColumnWidth.Execute(grdOrdBkReq);
                    }
                }


            }
            catch (Exception ex)
            {
                ReportData.LastCashRequestID = string.Empty;
                // The log entry includes the header text when the header was parsed, and an empty
                // string when GetHeader itself threw.
                GeneralEvents.Reference.Error(this, FormattedExceptionMsg(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1181,
                   (ordRepHeader != null ? ordRepHeader.ToStringEx() : String.Empty),
                    Resources.Resources_Dup_NCOrder_OrderReport_WPF_1191, Pelralix.TradeTiger.Logger.Exceptions.Messages(ex),
                    Resources.Resources_Dup_NCOrder_OrderReport_WPF_1175, ex.RecurssiveStackTrace()));
                // The catch block repeats the Admin cash-login step, so the grid is still loaded
                // after a failed packet.
                if (isCashLoginRequested)
                {
                    if (_owner == Pelralix.TradeTiger.Global.Constants.User.Admin)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        cmdLoadDataGridRowColumnWidth.Execute(grdOrdBkReq);
                    }
                }
            }

        }

        /// <summary>
        /// Recomputes two quantity columns over the whole table without taking the table lock. In
        /// the first loop, rows whose buy/sell value matches either of two resource strings get
        /// SubtractCumQty of two columns and all other rows get CalcureCumQty; the second loop
        /// swaps that pairing. Each loop changes only the rows its filter expression selects.
        /// </summary>
        void ProcessCloseOutstandingRecord()
        {
            foreach (DataRow row in dtOrderReport.Select(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272279))
            {
                if (row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1736) || row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1753))
                    row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1758).SubtractCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790)));
                else
                    row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1758).CalcureCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790)));

            }
            foreach (DataRow row in dtOrderReport.Select(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1318800))
            {
                decimal CumQty = 0;
                // TryParse leaves CumQty at 0 when the text is not a number, so such rows fail the
                // greater-than-zero test and keep their value; zero and negative quantities are
                // skipped the same way.
                bool IsCumArrived = decimal.TryParse(row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815].GetStringValue(), out CumQty);
                if (CumQty > 0)
                {
                    if (row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1736) || row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1753))
                        row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1863).CalcureCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815)));
                    else
                        row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1863).SubtractCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815)));
                }
            }

        }

        /// <summary>
        /// Does the same recomputation as the overload above, but extends each filter expression
        /// with rowArray[13] and a closing resource string, narrowing it to matching rows. rowArray
        /// needs at least 14 items. Any exception, including one from a shorter array, is logged
        /// with a Closeout_ex prefix and not rethrown.
        /// </summary>
        private void ProcessCloseOutstandingRecord(string[] rowArray)
        {
            // Declared outside the loop, but TryParse overwrites it for each row, so no value
            // carries over from one row to the next.
            decimal CumQty = 0;
            try
            {
                foreach (DataRow row in dtOrderReport.Select(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272279 + rowArray[13] + Resources.Resources_Dup_NCOrder_OrderReport_WPF_2036))
                {
                    if (row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1736) || row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1753))
                        row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1758).SubtractCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790)));
                    else
                        row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1758).CalcureCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1790)));
                }
                foreach (DataRow row in dtOrderReport.Select(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1318800 + rowArray[13] + Resources.Resources_Dup_NCOrder_OrderReport_WPF_2036))
                {
                    bool IsCumArrived = decimal.TryParse(row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815].GetStringValue(), out CumQty);


                    if (CumQty > 0)
                    {
                        if (row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1736) || row["Buy / Sell"].GetStringValue().Equals(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1753))
                            row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1863).CalcureCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815)));
                        else
                            row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815, row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1863).SubtractCumQty(row.GetLongValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_1815)));
                    }

                }


            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.Error(this, "Closeout_ex:" + Pelralix.TradeTiger.Logger.Exceptions.Messages(ex));

            }

        }

        /// <summary>
        /// Empty override: confirmations arriving through the base path change nothing here.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData)
        {
        }

        /// <summary>
        /// Applies one confirmation to dtOrderReport while holding its lock. It returns true when
        /// nothing was applied: a non-Admin session, a confirmation for another owner, no layout
        /// from GetRejectMsg, or a status check below that keeps the stored row. It returns false
        /// after replacing the table contents.
        /// </summary>
        public bool UpdateConfirmat(string[] inData)
        {
            DataTable dt = new DataTable();
            lock (dtOrderReport)
            {
                if (_owner == Constants.User.Admin)
                {
                    if (inData[12] == TTConfiguration.Owner)
                    {
                        if (NCSubDataSet.GetRejectMsg() == null)
                            return true;

                        // Fields from index 12 are joined with the separator and split again on
                        // its characters, giving GetRejectMsg().Length values when no field
                        // contains a separator character. Example: with a 30-item layout,
                        // inData[12] to inData[41] become the new row, so inData needs at least 42
                        // items.
                        string stringxx = string.Join(Resources.Resources_Dup_NCOrder_OrderReport_WPF_41, inData, 12, NCSubDataSet.GetRejectMsg().Length);
                        // The row is built in an empty clone with the same columns, so it can be
                        // checked against the live table before that table is touched.
                        dt = dtOrderReport.CloneEmptyDataTableEx();
                        DataRow temp = dt.Rows.Add(stringxx.Split(Resources.Resources_Dup_NCOrder_OrderReport_WPF_41.ToCharArray()));

                        DataRow row = dt.Select()[0];

                        if (row["Buy / Sell"].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1232)
                            row.SetValue("Buy / Sell", Resources.Resources_Dup_NCOrder_OrderReport_WPF_1238);
                        // When the filter built around inData[13] finds no stored row, the table
                        // is emptied and the new row merged in. AcceptChanges then marks that row
                        // unchanged, so the table holds just this row.
                        if (dtOrderReport.Select(Resources.Resources_Dup_NCOrder_OrderReport_WPF_2007 + inData[13] + Resources.Resources_Dup_NCOrder_OrderReport_WPF_2036).Length == 0)
                        {
                            dtOrderReport.Clear();
                            dtOrderReport.Merge(dt);
                            dtOrderReport.AcceptChanges();
                            return false;
                        }

                        DataRow changedRow = dtOrderReport.Select(Resources.Resources_Dup_NCOrder_OrderReport_WPF_2007 + inData[13] + Resources.Resources_Dup_NCOrder_OrderReport_WPF_2036)[0];
                        // Status checks on one column decide whether the stored row wins; the
                        // comparison uses only the first stored row that matches the filter.
                        if (row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_2112)
                        {
                            if (changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301)
                                return true;
                            else if (changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272)
                                return true;
                        }
                        else if (row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1332)
                        {
                            if (changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_2112 || changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1231)
                            {
                                // Compares an integer column of both rows and ignores the new row
                                // when its value is lower. Example: a new value of 3 against a
                                // stored 5 returns true and leaves the table unchanged, while 7
                                // against 5 falls through and the row is applied.
                                if (row.GetIntValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_2125) < changedRow.GetIntValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_2125))
                                    return true;
                            }
                            else if (changedRow[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272)
                                return true;
                        }

                        if (row["Buy / Sell"].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1232)
                        {
                            row.SetValue("Buy / Sell", Resources.Resources_Dup_NCOrder_OrderReport_WPF_1238);
                        }
                        // The same status substitutions as in ProcessReport, so a confirmed row
                        // carries the same stored values as rows loaded from the report.
                        if (row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1245)
                        {
                            row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069, Resources.Resources_Dup_NCOrder_OrderReport_WPF_1272);
                        }
                        else if (row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301 || row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1332)
                        {
                            row.SetValue(Resources.Resources_Dup_NCOrder_OrderReport_WPF_2069, Resources.Resources_Dup_NCOrder_OrderReport_WPF_1301);
                        }
                        // When these two column checks pass, the net position view model gets a
                        // price update from three columns of the confirmed row before the table is
                        // replaced. The second check compares the value after trimming,
                        // upper-casing and removing whitespace.
                        if (row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2173].GetStringValue() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_1407)
                        {
                            if (row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2194].GetStringValue().TrimUpperCaseAndRemoveWhiteSpace() == Resources.Resources_Dup_NCOrder_OrderReport_WPF_2225)
                            {
                                ReportData.oNetposition.SetPriceByLtpInViewModel(row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_20].GetStringValue(), row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2004].GetStringValue(), row[Resources.Resources_Dup_NCOrder_OrderReport_WPF_2228].GetStringValue());
                            }
                        }
                        // As in the early return above, Clear removes every row, so after the
                        // merge the table holds only the confirmed row, and AcceptChanges leaves
                        // it in the Unchanged state.
                        dtOrderReport.Clear();
                        dtOrderReport.Merge(dt);
                        dtOrderReport.AcceptChanges();
                        dt = null;
                        return false;
                    }
                }
                // Reached only by non-Admin sessions or by confirmations for another owner.
                return true;
            }
        }
        /// <summary>
        /// Empty override: price ticks do not change this report.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
        }

        /// <summary>
        /// Sets the Bkt Detail column of every row to Visibility.Visible, without taking the table
        /// lock.
        /// </summary>
        public void UpdateBKTDetailsData()
        {
            foreach (DataRow row in dtOrderReport.Select())
            {
                row.SetField("Bkt Detail", Visibility.Visible);
            }
        }
        /// <summary>
        /// Maps a view index to an inherited table; only 0, 10, 11 and 14 are recognised. Any other
        /// index returns a new empty DataTable built on each call, so the caller gets no rows and
        /// nothing written to it is kept.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            DataTable dt = new DataTable();
            switch (indx)
            {
                case 0: return dtOrderReport;
                case 10: return dtBktDetails;
                case 11: return dtTradeDetail;
                case 14: return dtOrderDetail;
            }
            return dt;
        }
    }
}
