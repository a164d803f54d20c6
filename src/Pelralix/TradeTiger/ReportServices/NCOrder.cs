using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;


using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Links;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// The tables, counters and column start index used here keep their values between calls, so
    /// the order in which batches reach ProcessReport changes the result.
    /// </summary>
    public class NCOrder : PreRequest
    {
        /// <summary>
        /// This boolean variable used to check the RE documents for NC orders
        /// </summary>
        private bool isFetchDataRefPresent = false;
        /// <summary>
        /// Batches that arrived before the "C" batch, kept in arrival order; they are added under a
        /// lock on this list and emptied by ProcessCachedReport after replay.
        /// </summary>
        List<string[]> cachedInData = new List<string[]>();

        public NCOrder()
        {

        }

        #region Abstract Methods

        /// <summary>
        /// Handles one batch: header check, count bookkeeping, then header parsing for a "C" batch,
        /// caching for an early non-"C" batch, or row parsing; then a second parsing loop from
        /// dataColumnNunmberStart, and finally completion and status handling. Any exception,
        /// including a non-numeric count in the header, lands in the outer catch, which zeroes the
        /// running count.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
            OrderReportHeader orderReportHeader = new OrderReportHeader(fetchData);

            try
            {
                // Batches that belong to another report request are dropped before any counter is
                // touched.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NCOrder, orderReportHeader.RequestId)) { return; }

                // These working fields are reset for each batch; the cache replay below calls this
                // method again and overwrites them, which is why the "C" branch saves and restores
                // dataColumnNunmberStart around the replay.
                dataColumnNunmberStart = 0;
                rowData = new List<string>();
                object[] innerRowData = null;
                object[] innerRowData2 = null;
                // Count received for NC Order
                int totalcountThis = Convert.ToInt32(orderReportHeader.MemRequestRecords);

                int totalCount = Convert.ToInt32(orderReportHeader.TotalRecords);
                // A header whose sequence number is this exact literal only updates the request
                // status; its record count is not added and no rows are parsed.
                if (Convert.ToString(orderReportHeader.SequenceNumber) == "88888888888888")
                {
                    RequestUtilityNew.ObjRequestUtilityNew.SetReportRequestStatus();

                    return;
                }

                // Count the received count
                totalCrntRecdCountNCOrder = totalCrntRecdCountNCOrder + totalcountThis;

                // Once the running count is past the announced total, parsing is skipped and only
                // the completion and status checks run. Example: with a total of 500, counts of
                // 300 and then 250 give 550, so the second batch's rows are not parsed, yet
                // completion still fires because 550 is at least 500.
                if (totalCrntRecdCountNCOrder <= totalCount)
                {
                    // Field 9 marks the batch type; in both branches data fields are read from
                    // index 9 on.
                    if (fetchData[9] == "C")
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;

                        // Collects header fields into rowData up to and including the first field
                        // that contains "RE_Reason".
                        for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                        {
                            if (fetchData[i].IndexOf("RE_Reason") < 0)
                            {
                                rowData.Add(fetchData[i].ToString());
                                recordcount++;
                            }
                            else
                            {
                                // Substring starts at the marker's position and takes three
                                // characters, so rowData receives the first three characters of
                                // the marker text.
                                string original_OrderID = fetchData[i].Substring(fetchData[i].IndexOf("RE_Reason"), 3);
                                rowData.Add(original_OrderID);
                                recordcount++;
                                // rowData sets both the column list for report rows and the one
                                // for confirmations; later steps size row buffers from
                                // CmtObjFields.Length and slice confirmations by
                                // CmtObjConfFields.Length.
                                ReportsColumnMapping.Instance.SetCmtObjFields(rowData);
                                ReportsColumnMapping.Instance.SetCmtObjConfFields(rowData);

                                // Rebuilds the child and child staging tables from the main
                                // table's schema, so child rows from an earlier download are
                                // discarded here.
                                CreateBKTRows();
                                // Moves the start index past the header block so the loop after
                                // this branch parses the data rows of the same batch. Example: a
                                // header scanned from index 9 that put 25 entries into rowData
                                // gives 34.
                                dataColumnNunmberStart = dataColumnNunmberStart + rowData.Count;
                                break;
                            }
                        }

                        // Set before the replay so that replayed batches take the parsing path
                        // instead of being cached again.
                        isFetchDataRefPresent = true;
                        if (cachedInData.Count > 0)
                        {
                            // The replay re-enters this method, which resets
                            // dataColumnNunmberStart; restoring it afterwards lets the loop below
                            // parse this batch's own rows from the right index.
                            var headerRecordStart = dataColumnNunmberStart;
                            ProcessCachedReport();
                            dataColumnNunmberStart = headerRecordStart;
                        }
                    }
                    else
                    {
                        if (!isFetchDataRefPresent)
                        {
                            // The count is taken back out because the replay adds it again;
                            // without this a cached batch would count twice toward completion.
                            totalCrntRecdCountNCOrder = totalCrntRecdCountNCOrder - totalcountThis;
                            lock (cachedInData)
                            {
                                cachedInData.Add(fetchData);
                            }
                            RaiseOnLogger("NCOrder ProcessReport() >> Fetch data cached until reference data is received");
                            return;
                        }

                        // Row parsing: j is the position inside the current row buffer,
                        // recordcount is the row width from the column list, and the field
                        // containing "RE_Reason" closes each row.
                        int j = 0;
                        dataColumnNunmberStart = 9;
                        recordcount = ReportsColumnMapping.Instance.CmtObjFields.Length;
                        // The buffer is reused for every row; RECreationTemp copies its values
                        // into a new DataRow through ItemArray, so rows do not share it. A row
                        // with more fields before its marker than the column list has entries
                        // fails on write and ends in the outer catch.
                        innerRowData2 = new object[ReportsColumnMapping.Instance.CmtObjFields.Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                        {
                            if (fetchData[i].IndexOf("RE_Reason") < 0)
                            {
                                if (!string.IsNullOrEmpty(fetchData[i].ToString()))
                                {
                                    // Values are normalised before storing: "AM" becomes "AI", the
                                    // traded status becomes the executed status, and "cn" becomes
                                    // "CO"; IsCreationOfConfirmationRequired applies a similar
                                    // mapping to confirmations, but per column.
                                    if (fetchData[i].ToString() == "AM")
                                    {
                                        fetchData[i] = "AI";
                                    }
                                    if (fetchData[i].ToString() == OrderStatusTypes.TRADED)
                                    {
                                        fetchData[i] = OrderStatusTypes.EXECUTED;
                                    }
                                    else if (fetchData[i].ToString() == "CO" || fetchData[i].ToString() == "cn")
                                    {
                                        fetchData[i] = "CO";
                                    }
                                    innerRowData2[j] = fetchData[i].ToString();
                                }
                                else
                                {
                                    // Empty fields are stored as the text "null", which later
                                    // checks compare against.
                                    innerRowData2[j] = "null";
                                }
                                j++;
                            }
                            else
                            {
                                string original_OrderID = fetchData[i].Substring(fetchData[i].IndexOf("RE_Reason"), 3);
                                if (!string.IsNullOrEmpty(original_OrderID))
                                {
                                    innerRowData2[j] = original_OrderID;
                                }
                                else
                                {
                                    innerRowData2[j] = "null";
                                }

                                // Resetting j starts the next row in the same buffer, and the
                                // start index advances by one row width per completed row.
                                // Example: width 30 and two rows move it from 9 to 69.
                                j = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                // The staging lock keeps the duplicate check and the insert
                                // together. Column 1 is looked up as the staging table's
                                // one-column primary key, so an already staged row is skipped; for
                                // the dealer user only rows whose column 0 equals Constants.UserID
                                // are kept.
                                lock (dtOrderReportTemp)
                                {
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.dealer:
                                            if (!dtOrderReportTemp.Rows.Contains(innerRowData2[1].ToString()))
                                            {
                                                if (Constants.UserID == innerRowData2[0].ToString())
                                                {
                                                    RECreationTemp(innerRowData2);
                                                }
                                            }
                                            break;
                                        default:
                                            if (!dtOrderReportTemp.Rows.Contains(innerRowData2[1].ToString()))
                                            {
                                                RECreationTemp(innerRowData2);
                                            }
                                            break;
                                    }
                                }
                            }
                        }

                        // Counts records staged since the last copy; at 200 or more the staging
                        // rows are copied into the main table before the download ends. Example:
                        // batches of 60 reach 240 on the fourth batch, which triggers a copy and
                        // restarts the count from 0.
                        TemptotalCrntRecdCountNCOrder = TemptotalCrntRecdCountNCOrder + totalcountThis;
                        if (TemptotalCrntRecdCountNCOrder >= 200)
                        {
                            AddTempDataTableValueInOrginal(totalCount);
                        }
                    }
                    // Second parsing loop with the same rules as the first. For a "C" batch it
                    // parses the rows after the header block; for other batches it starts at the
                    // index the first loop advanced to, so it only sees fields beyond the row
                    // widths counted there.
                    recordcount = ReportsColumnMapping.Instance.CmtObjFields.Length;
                    innerRowData = new object[ReportsColumnMapping.Instance.CmtObjFields.Length];
                    int innerJcounter = 0;

                    for (int k = dataColumnNunmberStart; k < fetchData.GetLength(0); k++)
                    {

                        if (fetchData[k].IndexOf("RE_Reason") < 0)
                        {
                            if (!string.IsNullOrEmpty(fetchData[k].ToString()))
                            {
                                if (fetchData[k].ToString() == "AM")
                                {
                                    fetchData[k] = "AI";
                                }
                                if (fetchData[k].ToString() == OrderStatusTypes.TRADED)
                                {
                                    fetchData[k] = OrderStatusTypes.EXECUTED;
                                }
                                else if (fetchData[k].ToString() == "CO" || fetchData[k].ToString() == "cn")
                                {
                                    fetchData[k] = "CO";
                                }
                                innerRowData[innerJcounter] = fetchData[k].ToString();
                            }
                            else
                            {
                                innerRowData[innerJcounter] = "null";
                            }
                            innerJcounter++;
                        }
                        else
                        {
                            string original_OrderID_INNER = fetchData[k].Substring(fetchData[k].IndexOf("RE_Reason"), 3);

                            if (!string.IsNullOrEmpty(original_OrderID_INNER))
                            {
                                innerRowData[innerJcounter] = original_OrderID_INNER;
                            }
                            else
                            {
                                innerRowData[innerJcounter] = "null";
                            }

                            innerJcounter = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                            lock (dtOrderReportTemp)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.dealer:
                                        if (!dtOrderReportTemp.Rows.Contains(innerRowData[1].ToString()))
                                        {
                                            if (Constants.UserID == innerRowData[0].ToString())
                                            {
                                                RECreationTemp(innerRowData);
                                            }
                                        }
                                        break;
                                    default:
                                        if (!dtOrderReportTemp.Rows.Contains(innerRowData[1].ToString()))
                                        {
                                            RECreationTemp(innerRowData);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }

                // Completion is detected when the running count reaches or passes the announced
                // total. It then resets for the next download. The reference flag is also cleared,
                // so the next download must start with a "C" batch again.
                if (totalCrntRecdCountNCOrder >= totalCount)
                {
                    totalCrntRecdCountNCOrder = 0;
                    isFetchDataRefPresent = false;

                    // Copies all staged rows into the main table before children are linked,
                    // because CreatePendingChildRows looks parents up in dtOrderReport.
                    AddTempDataTableValueInOrginal(totalCount);

                    try
                    {
                        // Has its own catch so that a failure while linking child rows still lets
                        // the completed report be handed over.
                        CreatePendingChildRows();
                    }
                    catch (Exception ex)
                    {

                        RaiseOnLogger(string.Concat("NCOrder ProcessReport CreatePendingChildRows : ", ex.Message, " StackTrace : ", ex.StackTrace));
                    }

                    DataTable dataTableCopy = null;
                    lock (dtOrderReport)
                    {
                        // The consumer receives a copy made under the lock, so later edits to
                        // dtOrderReport do not change what it holds.
                        dataTableCopy = dtOrderReport.Copy();
                    }
                    ReportsUtility.DataCompleted(ReportsName.NCOrder, dataTableCopy);

                    // Net values are computed after the copy was handed over, so that copy carries
                    // the figures as they stood before this step.
                    CalculateNetValues();
                }
                // Runs after every batch and in the catch below; for the dealer user it moves the
                // request state from No to Generated once and reports the status, so later batches
                // skip this.
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.dealer)
                    {
                        isRequestDownloaded = ReportRequest.Generated;
                        RequestUtilityNew.ObjRequestUtilityNew.SetReportRequestStatus();
                    }
                }
            }
            catch (Exception ex)
            {

                // A failed batch restarts the running count from zero; the status update below
                // still runs, so a dealer request does not stay at No.
                totalCrntRecdCountNCOrder = 0;
                RaiseOnLogger(string.Concat("NCOrder ProcessReport() >> ", ex.Message, " StackTrace : ", ex.StackTrace));
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.dealer)
                    {
                        isRequestDownloaded = ReportRequest.Generated;
                        RequestUtilityNew.ObjRequestUtilityNew.SetReportRequestStatus();
                    }
                }
            }
        }

        /// <summary>
        /// Sorts one parsed row by request type and original order id: parent rows go to the
        /// staging table, bracket parents also get a pair of child rows, and other rows become
        /// child staging records that CreatePendingChildRows later attaches to their parents.
        /// Errors are logged and the row is dropped.
        /// </summary>
        private void RECreationTemp(object[] dbInData)
        {
            try
            {
                // The row takes the staging table's schema, so the array must fit its column count
                // for the ItemArray assignment.
                DataRow newRow = dtOrderReportTemp.NewRow();
                newRow.ItemArray = dbInData;

                string requestType = newRow[Constants.FIELDCOLNAME_REQUEST_TYPE].ToString();
                string originalOrderId = newRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString();

                // Square-off rows, new or plain rows whose original id converts to 0 (for example
                // "0"), and bracket rows that carry an original id are stored as parent rows only.
                if (requestType == Constants.REQUEST_TYPE_SQUARE_OFF
                    || ((requestType == Constants.REQUEST_TYPE_NEW || requestType == Constants.REQUEST_TYPE_PLAIN)
                        && (Convert.ToInt32(originalOrderId) == 0 || originalOrderId == "null"))
                    || (requestType == Constants.REQUEST_TYPE_BRACKET && originalOrderId != "null"))
                {
                    AddParentRowInTemp(newRow);
                    return;
                }
                if (requestType == Constants.REQUEST_TYPE_BRACKET
                    && (Convert.ToInt32(originalOrderId) == 0 || originalOrderId == "null"))
                {
                    AddParentRowInTemp(newRow);
                    CreateBracketChildRows(newRow);
                    return;
                }

                // Remaining rows, such as a new row whose original id converts to a nonzero
                // number, become child staging records matched later by that original id.
                AddChildRowInTemp(dbInData);
            }
            catch (Exception ex)
            {

                RaiseOnLogger(string.Concat("NCOrder RECreationTemp() >> Error in NCOrder RECreationTemp : ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Prepares empty child tables with the main table's columns; it runs for every "C" batch
        /// and so discards the child rows of an earlier download.
        /// </summary>
        private void CreateBKTRows()
        {
            try
            {
                lock (dtOrderReport)
                {
                    // Clone copies the schema without rows, taken under the same lock that other
                    // readers and writers of dtOrderReport use.
                    dtReportChild = dtOrderReport.Clone();
                    dtReportChildTemp = dtOrderReport.Clone();
                }

                dtReportChild.Constraints.Clear();
                // Clearing the expressions turns the parent order id and child type into ordinary
                // columns that the child builders can assign, since expression columns are
                // read-only; the display id then gets CHILD_DISPLAY_ID_EXPRESSION so it stays
                // computed.
                dtReportChild.Columns[Constants.FIELDCOLNAME_CHILD_DISPLAY_ID].Expression = null;
                dtReportChild.Columns[Constants.FIELDCOLNAME_PARENT_ORDERID].Expression = null;
                dtReportChild.Columns[Constants.FIELDCOLNAME_CHILD_TYPE].Expression = null;
                dtReportChild.Columns[Constants.FIELDCOLNAME_CHILD_DISPLAY_ID].Expression = Constants.CHILD_DISPLAY_ID_EXPRESSION;

                // Key of parent order id, scrip code and child type: each parent and scrip can
                // hold one first and one second child, and both child builders check this key
                // before adding.
                DataColumn[] primaryKey = new DataColumn[3];
                primaryKey[0] = dtReportChild.Columns[Constants.FIELDCOLNAME_PARENT_ORDERID];
                primaryKey[1] = dtReportChild.Columns[Constants.FIELDCOLNAME_SCRIP_CODE];
                primaryKey[2] = dtReportChild.Columns[Constants.FIELDCOLNAME_CHILD_TYPE];
                dtReportChild.PrimaryKey = primaryKey;

                dtReportChildTemp.Constraints.Clear();
                // The child staging table has no key, so several records with the same order id
                // can coexist; it is searched with Select filters instead.
                dtReportChildTemp.PrimaryKey = null;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "NCOrder CreateBKTRows() >> Error in NCOrder CreateBKTRows",
                    string.Concat(ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Runs once per completed download under the main table lock. The first pass adjusts net
        /// quantity on rows matched by FILTER_NET_QUANTITY_ROWS, and the second fills net turnover
        /// on rows matched by FILTER_NET_TURNOVER_ROWS. An exception stops both passes for the
        /// remaining rows and is logged.
        /// </summary>
        private void CalculateNetValues()
        {
            decimal netTurnOver = 0;
            decimal otherNetTurnOver = 0;
            try
            {
                lock (dtOrderReport)
                {
                    if (dtOrderReport.Rows.Count > 0)
                    {
                        foreach (DataRow row in dtOrderReport.Select(Constants.FILTER_NET_QUANTITY_ROWS))
                        {
                            string buySell = row[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                            if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN)
                            {
                                // Buy and margin-buy rows add the quantity to the stored net
                                // quantity, other rows subtract the net quantity from the
                                // quantity. Example: quantity 10 and net 2 give 12 for a buy and 8
                                // for a sell.
                                row[Constants.FIELDCOLNAME_NET_QUANTITY] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_QUANTITY].ToString())
                                    + Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_QUANTITY].ToString());
                            }
                            else
                            {
                                row[Constants.FIELDCOLNAME_NET_QUANTITY] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_QUANTITY].ToString())
                                    - Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_QUANTITY].ToString());
                            }
                        }

                        foreach (DataRow row in dtOrderReport.Select(Constants.FILTER_NET_TURNOVER_ROWS))
                        {
                            string buySell = row[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                            if (buySell == BuySell.BUY_COVER || buySell == BuySell.SELL_COVER)
                            {
                                // Only rows whose net turnover parses to zero are recalculated;
                                // rows already holding a non-zero value keep it.
                                decimal.TryParse(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString(), out netTurnOver);
                                if (netTurnOver == decimal.Zero)
                                {
                                    // For cover rows the value comes from the first child staging
                                    // record matching the row's original order id: its quantity
                                    // minus its net quantity for a buy cover, plus for a sell
                                    // cover. Example: quantity 50 and net 5 give 45 for a buy
                                    // cover.
                                    DataRow[] childRows = dtReportChildTemp.Select(string.Concat(Constants.FILTER_CHILD_TEMP_BY_ORDERID,
                                        row[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString(), "'"));
                                    if (childRows.Length != 0)
                                    {
                                        if (buySell == BuySell.BUY_COVER)
                                        {
                                            row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(childRows[0][Constants.FIELDCOLNAME_QUANTITY].ToString())
                                                - Convert.ToDecimal(childRows[0][Constants.FIELDCOLNAME_NET_QUANTITY].ToString());
                                        }
                                        else
                                        {
                                            row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(childRows[0][Constants.FIELDCOLNAME_QUANTITY].ToString())
                                                + Convert.ToDecimal(childRows[0][Constants.FIELDCOLNAME_NET_QUANTITY].ToString());
                                        }
                                    }
                                    else if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN || buySell == BuySell.BUY_COVER)
                                    {
                                        // Without a matching staging record the row's own turnover
                                        // is used; since the net turnover was zero here, the
                                        // result equals the turnover, so 5000 stays 5000.
                                        row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_TURN_OVER].ToString())
                                            - Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString());
                                    }
                                    else
                                    {
                                        row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_TURN_OVER].ToString())
                                            + Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString());
                                    }
                                }
                            }
                            else
                            {
                                // Non-cover rows follow the same zero check, subtracting for buy
                                // and margin buy and adding otherwise.
                                decimal.TryParse(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString(), out otherNetTurnOver);
                                if (otherNetTurnOver == decimal.Zero)
                                {
                                    if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN)
                                    {
                                        row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_TURN_OVER].ToString())
                                            - Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString());
                                    }
                                    else
                                    {
                                        row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_TURN_OVER].ToString())
                                            + Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString());
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "NCOrder CalculateNetValues() >> Error in NCOrder CalculateNetValues",
                    string.Concat(ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Applies the net quantity and net turnover rules of CalculateNetValues only to rows
        /// matched by the order id in confirmation field 13; cover rows get no child staging lookup
        /// here, and no lock on dtOrderReport is taken.
        /// </summary>
        private void UpdateNetValuesInParentTable(string[] inData)
        {
            decimal netTurnOver = 0;
            try
            {
                foreach (DataRow row in dtOrderReport.Select(string.Concat(Constants.FILTER_QUANTITY_BY_ORDERID, inData[13].ToString(), "'")))
                {
                    string buySell = row[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                    if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN)
                    {
                        row[Constants.FIELDCOLNAME_NET_QUANTITY] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_QUANTITY].ToString())
                            + Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_QUANTITY].ToString());
                        continue;
                    }
                    row[Constants.FIELDCOLNAME_NET_QUANTITY] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_QUANTITY].ToString())
                        - Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_QUANTITY].ToString());
                }

                foreach (DataRow row in dtOrderReport.Select(string.Concat(Constants.FILTER_TURNOVER_BY_ORDERID, inData[13].ToString(), "'")))
                {
                    decimal.TryParse(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString(), out netTurnOver);
                    if (netTurnOver == decimal.Zero)
                    {
                        string buySell = row[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                        if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN || buySell == BuySell.BUY_COVER)
                        {
                            row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_TURN_OVER].ToString())
                                - Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString());
                        }
                        else
                        {
                            row[Constants.FIELDCOLNAME_NET_TURN_OVER] = Convert.ToDecimal(row[Constants.FIELDCOLNAME_TURN_OVER].ToString())
                                + Convert.ToDecimal(row[Constants.FIELDCOLNAME_NET_TURN_OVER].ToString());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(string.Concat("NCOrder UpdateNetValuesInParentTable() >> ", ex.Message, " >> ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Applies one confirmation to child rows in two passes. The first refreshes or creates the
        /// child pair of each parent matched by field 13; the second copies the confirmation's own
        /// values onto one child of each matching order and turns the other child into a
        /// placeholder. It returns at once until a "C" batch has set the confirmation column list.
        /// </summary>
        private void UpdateValueInParentTable(string[] inData)
        {
            try
            {
                if (ReportsColumnMapping.Instance.CmtObjConfFields == null)
                {
                    return;
                }

                DataRow confirmationRow = null;
                lock (dtOrderReport)
                {
                    // Runs under the main table lock, and the child table is edited inside the
                    // same lock.
                    foreach (DataRow parentRow in dtOrderReport.Select(string.Concat(Constants.FILTER_PARENT_BY_ORDERID, inData[13].ToString(), "'")))
                    {
                        // Each parent has its own try block, so a failure on one parent is logged
                        // and the loop moves on to the next.
                        try
                        {
                            if (!dtReportChild.Columns.Contains(Constants.FIELDCOLNAME_PARENT_ORDERID))
                            {
                                continue;
                            }

                            string parentOrderId = parentRow[Constants.FIELDCOLNAME_ORDER_ID].ToString();
                            // When the parent already has children, prices, times and net turnover
                            // are copied from it; otherwise both children are built from the
                            // parent alone.
                            if (dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, parentOrderId, "'")).Length != 0)
                            {
                                // Example of the price split: for a buy parent the first child is
                                // reversed to sell and so takes the parent's buy price, while the
                                // second child takes the sell price.
                                foreach (DataRow firstChild in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, parentOrderId, Constants.FILTER_FIRST_CHILD_SUFFIX)))
                                {
                                    string buySell = firstChild[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                                    if (buySell == BuySell.BUY_MARGIN || buySell == BuySell.BUY || buySell == BuySell.BUY_COVER)
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_SELL_PRICE];
                                    }
                                    else
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_BUY_PRICE];
                                    }
                                    firstChild[Constants.FIELDCOLNAME_ORDER_DATE_TIME] = parentRow[Constants.FIELDCOLNAME_ORDER_DATE_TIME];
                                    firstChild[Constants.FIELDCOLNAME_TRIGGER_PRICE] = parentRow[Constants.FIELDCOLNAME_TRIGGER_PRICE];
                                    firstChild[Constants.FIELDCOLNAME_LIMIT_PRICE] = parentRow[Constants.FIELDCOLNAME_LIMIT_PRICE];
                                    firstChild[Constants.FIELDCOLNAME_NET_TURN_OVER] = parentRow[Constants.FIELDCOLNAME_NET_TURN_OVER];
                                }

                                foreach (DataRow secondChild in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, parentOrderId, Constants.FILTER_SECOND_CHILD_SUFFIX)))
                                {
                                    string buySell = secondChild[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                                    if (buySell == BuySell.BUY_MARGIN || buySell == BuySell.BUY || buySell == BuySell.BUY_COVER)
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_BUY_PRICE];
                                    }
                                    else
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_SELL_PRICE];
                                    }
                                    // The second child's quantity mirrors the parent's turnover
                                    // column, as CreateSecondChildRow fills it.
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = parentRow[Constants.FIELDCOLNAME_TURN_OVER];
                                    secondChild[Constants.FIELDCOLNAME_ORDER_DATE_TIME] = parentRow[Constants.FIELDCOLNAME_ORDER_DATE_TIME];
                                    secondChild[Constants.FIELDCOLNAME_TRIGGER_PRICE] = parentRow[Constants.FIELDCOLNAME_TRIGGER_PRICE];
                                    secondChild[Constants.FIELDCOLNAME_LIMIT_PRICE] = parentRow[Constants.FIELDCOLNAME_LIMIT_PRICE];
                                    secondChild[Constants.FIELDCOLNAME_NET_TURN_OVER] = parentRow[Constants.FIELDCOLNAME_NET_TURN_OVER];
                                }

                                // The three status checks run in order and a later match overrides
                                // an earlier one, so a parent with a triggered condition and a
                                // frozen status leaves its children frozen. The exchange order id
                                // is copied in every case.
                                foreach (DataRow childRow in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, parentOrderId, "'")))
                                {
                                    if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString().ToUpper() == OrderStatusTypes.TRIGGERED
                                        || parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.TRIGGER_PENDING)
                                    {
                                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.TRIGGER_PENDING;
                                    }
                                    if (parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.AMO)
                                    {
                                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.AMO;
                                    }
                                    if (parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.FREEZED)
                                    {
                                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.FREEZED;
                                    }
                                    childRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID] = parentRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID];
                                }
                                // AcceptChanges marks the child edits as unchanged.
                                dtReportChild.AcceptChanges();
                            }
                            else
                            {
                                // Both builders skip a child whose key already exists, so calling
                                // them for an existing parent adds nothing twice.
                                CreateFirstChildRow(parentRow, null);
                                CreateSecondChildRow(parentRow, null);
                            }
                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.WriteLog(GeneralEvents.Reference, "NCOrder UpdateValueInParentTable() >> Error while updating child rows",
                                string.Concat(ex.Message, " StackTrace : ", ex.StackTrace));
                        }
                    }
                }

                // Reads the table of the NCOrder held by RequestUtilityNew, outside the lock
                // released above; rows whose response-to id matches field 13 and that carry an
                // original order id are updated.
                foreach (DataRow ncRow in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select(string.Concat(Constants.FILTER_RESPONSE_TO_ORDERID, inData[13].ToString(), "'")))
                {
                    if (ncRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString() != "null")
                    {
                        confirmationRow = dtReportChild.NewRow();
                        // The confirmation fills fields 12 onward, one per confirmation column;
                        // they are joined and split on the separator characters to build the row.
                        // Example: 30 confirmation columns use inData[12] through inData[41].
                        string joinedData = string.Join(Constants.DATA_SEPARATOR, inData, 12, ReportsColumnMapping.Instance.CmtObjConfFields.Length);
                        object[] values = joinedData.Split(Constants.DATA_SEPARATOR.ToCharArray());
                        confirmationRow.ItemArray = values;

                        // Roll type picks the child that receives the confirmation: 0 writes to
                        // the first child, any other value to the second. For cover orders it is
                        // read from the stored order when the confirmation's buy/sell column
                        // equals REQUEST_TYPE_NEW, otherwise from the confirmation.
                        short rollType = 0;
                        bool isCoverOrder = ncRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.BUY_COVER
                            || ncRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.SELL_COVER;
                        if (isCoverOrder)
                        {
                            if (confirmationRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == Constants.REQUEST_TYPE_NEW)
                            {
                                rollType = Convert.ToInt16(ncRow[Constants.FIELDCOLNAME_ROLL_TYPE]);
                            }
                            else
                            {
                                rollType = Convert.ToInt16(confirmationRow[Constants.FIELDCOLNAME_ROLL_TYPE]);
                            }
                        }
                        else
                        {
                            rollType = Convert.ToInt16(ncRow[Constants.FIELDCOLNAME_ROLL_TYPE]);
                        }

                        if (rollType == 0)
                        {
                            if (!dtReportChild.Columns.Contains(Constants.FIELDCOLNAME_PARENT_ORDERID))
                            {
                                continue;
                            }

                            string firstChildStatus = string.Empty;
                            string firstChildQuantity = "null";
                            foreach (DataRow firstChild in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, ncRow[Constants.FIELDCOLNAME_ORDER_ID].ToString(), Constants.FILTER_FIRST_CHILD_SUFFIX)))
                            {
                                firstChild.BeginEdit();
                                firstChild[Constants.FIELDCOLNAME_ORDER_ID] = confirmationRow[Constants.FIELDCOLNAME_ORDER_ID];
                                firstChild[Constants.FIELDCOLTYPE_STATUS] = confirmationRow[Constants.FIELDCOLTYPE_STATUS];
                                firstChild[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID] = confirmationRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID];
                                firstChild[Constants.FIELDCOLTYPE_PRICE] = confirmationRow[Constants.FIELDCOLTYPE_PRICE];
                                firstChild[Constants.FIELDCOLNAME_EXECUTED_QTY] = confirmationRow[Constants.FIELDCOLNAME_EXECUTED_QTY];
                                firstChild[Constants.FIELDCOLNAME_PENDING_QTY] = confirmationRow[Constants.FIELDCOLNAME_PENDING_QTY];
                                firstChild[Constants.FIELDCOLNAME_REMARKS] = confirmationRow[Constants.FIELDCOLNAME_REMARKS];
                                if (firstChild[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.BUY_COVER
                                    || ncRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.SELL_COVER)
                                {
                                    firstChild[Constants.FIELDCOLNAME_QUANTITY] = confirmationRow[Constants.FIELDCOLNAME_QUANTITY];
                                    firstChildQuantity = confirmationRow[Constants.FIELDCOLNAME_QUANTITY].ToString();
                                }
                                firstChild[Constants.FIELDCOLNAME_REJECTION_REASON] = confirmationRow[Constants.FIELDCOLNAME_REJECTION_REASON];
                                firstChild[Constants.FIELDCOLNAME_EXCHANGE_TIME] = confirmationRow[Constants.FIELDCOLNAME_EXCHANGE_TIME];
                                firstChild[Constants.FIELDCOLNAME_MODIFIED_TIME] = confirmationRow[Constants.FIELDCOLNAME_MODIFIED_TIME];
                                firstChildStatus = confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString();
                                firstChild.EndEdit();
                            }

                            // The other child becomes a placeholder with order id "null",
                            // not-applicable status, and the stored order's turnover as quantity.
                            foreach (DataRow secondChild in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, ncRow[Constants.FIELDCOLNAME_ORDER_ID].ToString(), Constants.FILTER_SECOND_CHILD_SUFFIX)))
                            {
                                secondChild.BeginEdit();
                                secondChild[Constants.FIELDCOLNAME_ORDER_ID] = "null";
                                secondChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                secondChild[Constants.FIELDCOLNAME_QUANTITY] = ncRow[Constants.FIELDCOLNAME_TURN_OVER];
                                // For cover orders the placeholder status follows the live child:
                                // AMO, trigger pending and frozen are copied; rejected, or
                                // partially cancelled or expired with quantity zero, give not
                                // applicable; replaced or modified clear the quantity to "null";
                                // any other status gives waiting, so an executed live child leaves
                                // the placeholder waiting.
                                if (isCoverOrder)
                                {
                                    string upperStatus = firstChildStatus.ToUpper();
                                    if (upperStatus == OrderStatusTypes.AMO || upperStatus == OrderStatusTypes.TRIGGER_PENDING || upperStatus == OrderStatusTypes.FREEZED)
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_STATUS] = firstChildStatus;
                                    }
                                    else if (upperStatus == OrderStatusTypes.REJECTED
                                        || (upperStatus == OrderStatusTypes.PARTIALLY_CANCELLED && decimal.Equals(decimal.Parse(firstChildQuantity), decimal.Zero))
                                        || (upperStatus == OrderStatusTypes.EXPIRED && decimal.Equals(decimal.Parse(firstChildQuantity), decimal.Zero)))
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                    }
                                    else if (upperStatus == OrderStatusTypes.REPLACED || upperStatus == OrderStatusTypes.MODIFIED)
                                    {
                                        secondChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                    }
                                    else
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.WAITING;
                                    }
                                }
                                secondChild.EndEdit();
                            }
                        }
                        else
                        {
                            // Mirror case: the second child takes the confirmation values and the
                            // first child becomes the placeholder under the same status rules; a
                            // second child that is not a cover leg gets quantity "null".
                            if (!dtReportChild.Columns.Contains(Constants.FIELDCOLNAME_PARENT_ORDERID))
                            {
                                continue;
                            }

                            string secondChildStatus = string.Empty;
                            string secondChildQuantity = "null";
                            foreach (DataRow secondChild in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, ncRow[Constants.FIELDCOLNAME_ORDER_ID].ToString(), Constants.FILTER_SECOND_CHILD_SUFFIX)))
                            {
                                secondChild.BeginEdit();
                                secondChild[Constants.FIELDCOLNAME_ORDER_ID] = confirmationRow[Constants.FIELDCOLNAME_ORDER_ID];
                                secondChild[Constants.FIELDCOLTYPE_STATUS] = confirmationRow[Constants.FIELDCOLTYPE_STATUS];
                                secondChild[Constants.FIELDCOLTYPE_PRICE] = confirmationRow[Constants.FIELDCOLTYPE_PRICE];
                                if (secondChild[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.BUY_COVER
                                    || secondChild[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.SELL_COVER)
                                {
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = confirmationRow[Constants.FIELDCOLNAME_QUANTITY];
                                    secondChildQuantity = confirmationRow[Constants.FIELDCOLNAME_QUANTITY].ToString();
                                }
                                else
                                {
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                }
                                secondChild[Constants.FIELDCOLNAME_EXECUTED_QTY] = confirmationRow[Constants.FIELDCOLNAME_EXECUTED_QTY];
                                secondChild[Constants.FIELDCOLNAME_PENDING_QTY] = confirmationRow[Constants.FIELDCOLNAME_PENDING_QTY];
                                secondChild[Constants.FIELDCOLNAME_REMARKS] = confirmationRow[Constants.FIELDCOLNAME_REMARKS];
                                secondChild[Constants.FIELDCOLNAME_REJECTION_REASON] = confirmationRow[Constants.FIELDCOLNAME_REJECTION_REASON];
                                secondChild[Constants.FIELDCOLNAME_EXCHANGE_TIME] = confirmationRow[Constants.FIELDCOLNAME_EXCHANGE_TIME];
                                secondChild[Constants.FIELDCOLNAME_MODIFIED_TIME] = confirmationRow[Constants.FIELDCOLNAME_MODIFIED_TIME];
                                secondChildStatus = confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString();
                                secondChild.EndEdit();
                            }

                            foreach (DataRow firstChild in dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID, ncRow[Constants.FIELDCOLNAME_ORDER_ID].ToString(), Constants.FILTER_FIRST_CHILD_SUFFIX)))
                            {
                                firstChild.BeginEdit();
                                firstChild[Constants.FIELDCOLNAME_ORDER_ID] = "null";
                                firstChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                if (isCoverOrder)
                                {
                                    string upperStatus = secondChildStatus.ToUpper();
                                    if (upperStatus == OrderStatusTypes.AMO || upperStatus == OrderStatusTypes.TRIGGER_PENDING || upperStatus == OrderStatusTypes.FREEZED)
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_STATUS] = secondChildStatus;
                                    }
                                    else if (upperStatus == OrderStatusTypes.REJECTED
                                        || (upperStatus == OrderStatusTypes.PARTIALLY_CANCELLED && decimal.Equals(decimal.Parse(secondChildQuantity), decimal.Zero))
                                        || (upperStatus == OrderStatusTypes.EXPIRED && decimal.Equals(decimal.Parse(secondChildQuantity), decimal.Zero)))
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                    }
                                    else if (upperStatus == OrderStatusTypes.REPLACED || upperStatus == OrderStatusTypes.MODIFIED)
                                    {
                                        firstChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                    }
                                    else
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.WAITING;
                                    }
                                }
                                firstChild.BeginEdit();
                            }
                        }
                        dtReportChild.AcceptChanges();
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(string.Concat("NCOrder UpdateValueInParentTable() >> ", ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Replaces the main table's rows with the staging rows and reports progress. Both tables
        /// are locked, staging first and then main, and other code taking both has to keep that
        /// order. After the merge the main table holds exactly what staging held, so rows present
        /// only in the main table are dropped.
        /// </summary>
        private void AddTempDataTableValueInOrginal(int count)
        {
            try
            {
                lock (dtOrderReportTemp)
                {
                    // Resetting here restarts the 200-record count used by ProcessReport, whether
                    // the copy was triggered by that threshold or by completion.
                    TemptotalCrntRecdCountNCOrder = 0;
                    lock (dtOrderReport)
                    {
                        dtOrderReport.Clear();
                        dtOrderReport.Merge(dtOrderReportTemp);
                        // AcceptChanges marks the merged rows as unchanged.
                        dtOrderReport.EndLoadData();
                        dtOrderReport.AcceptChanges();
                    }
                    dtOrderReportTemp.Dispose();
                }
                // Progress is passed as the running count minus 1 and the total minus 2. For
                // example, with 502 received and 1000 announced, the values passed are 501 and
                // 998.
                ReportsUtility.UpdateReports(ReportsName.NCOrder,
                    (totalCrntRecdCountNCOrder - 1),
                    (count - 2));
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "NCOrder AddTempDataTableValueInOrginal() >> Main Error in AddTempDataTableValueInOrginal",
                    string.Concat(ex.Message, " StackTrace : ", ex.StackTrace));
                lock (dtOrderReportTemp)
                {
                    dtOrderReportTemp.Dispose();
                }
            }
        }
        #endregion

        #region Protected Overrides

        /// <summary>
        /// Confirmations are handled for the dealer user when field 12 equals Constants.UserID, and
        /// for the client user when advance orders are disabled and field 12 is the TTWX portal;
        /// all others are ignored. In both handled cases field 16 is passed to
        /// ReportsUtility.DataCompleted.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData,
            ReportsName reportsName = default(ReportsName))
        {
            try
            {
                if (UserInfo.UserId == Constants.User.dealer)
                {
                    if (inData[12].ToString() == Constants.UserID)
                    {
                        // A true result means the upsert alone handled the confirmation, so net
                        // values and child rows are not touched.
                        if (IsCreationOfConfirmationRequired(inData))
                        {
                            ReportsUtility.DataCompleted(ReportsName.NCOrder, inData[16]);
                            return;
                        }

                        // Net values come before the child update because UpdateValueInParentTable
                        // copies the parent's net turnover onto its children.
                        UpdateNetValuesInParentTable(inData);

                        // Update value in Parent table
                        UpdateValueInParentTable(inData);
                        ReportsUtility.DataCompleted(ReportsName.NCOrder, inData[16]);
                    }
                }
                else if (UserInfo.UserId == Constants.User.client &&
                    AdminSettings.Reference.IsAdvanceOrderEnabled == false && inData[12].ToString() == OrderPlacingPortals.TTWX)
                {
                    if (IsCreationOfConfirmationRequired(inData))
                    {
                        ReportsUtility.DataCompleted(ReportsName.NCOrder, inData[16]);
                        return;
                    }

                    UpdateNetValuesInParentTable(inData);

                    // Update value in Parent table
                    UpdateValueInParentTable(inData);
                    ReportsUtility.DataCompleted(ReportsName.NCOrder, inData[16]);
                }
            }
            catch (Exception ex)
            {

                RaiseOnLogger(string.Concat("NCOrder ProcessConfirmation() >> In NCOrder ProcessConfirmation :", ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// Upserts one confirmation into dtOrderReport under its lock and tells the caller whether
        /// it is done. It returns true when the column list is missing, for new or square-off
        /// orders without an original id, and in cases no branch covers; it returns false for
        /// bracket and plain orders, for new orders with an original id, for modify requests and
        /// after any exception.
        /// </summary>
        private bool IsCreationOfConfirmationRequired(string[] inData)
        {
            try
            {
                lock (dtOrderReport)
                {
                    if (ReportsColumnMapping.Instance.CmtObjConfFields == null)
                    {
                        return true;
                    }

                    // Uses the same field slice as UpdateValueInParentTable; adding it to a
                    // schema-only clone gives a typed row without touching the main table.
                    string joinedData = string.Join(Constants.DATA_SEPARATOR, inData, 12, ReportsColumnMapping.Instance.CmtObjConfFields.Length);
                    DataTable clonedTable = dtOrderReport.Clone();
                    object[] values = joinedData.Split(Constants.DATA_SEPARATOR.ToCharArray());
                    clonedTable.Rows.Add(values);
                    DataRow confirmationRow = clonedTable.Rows[0];

                    // Normalised per column: a buy/sell of "AM" becomes "AI", and the status
                    // mapping turns traded into executed and "cn" into "CO".
                    if (confirmationRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == "AM")
                    {
                        confirmationRow[Constants.FIELDCOLTYPE_BUY_SELL] = "AI";
                    }
                    if (confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString() == OrderStatusTypes.TRADED)
                    {
                        confirmationRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.EXECUTED;
                    }
                    else if (confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString() == "CO" || confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString() == "cn")
                    {
                        confirmationRow[Constants.FIELDCOLTYPE_STATUS] = "CO";
                    }

                    bool isOpenOrder = false;
                    bool isParentOpenOrder = false;
                    string requestType = confirmationRow[Constants.FIELDCOLNAME_REQUEST_TYPE].ToString();
                    string originalOrderId = confirmationRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString();

                    // Bracket orders take their group from the status, with a child status of
                    // executed when triggered and pending otherwise; only this branch computes
                    // isOpenOrder, so other types are stored with the open flag false.
                    if (requestType == Constants.REQUEST_TYPE_BRACKET)
                    {
                        if (confirmationRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString() == OrderStatusTypes.TRIGGERED)
                        {
                            confirmationRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString(), OrderStatusTypes.EXECUTED);
                        }
                        else
                        {
                            confirmationRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString(), OrderStatusTypes.PENDING);
                        }
                        isOpenOrder = IsOpenOrderGroup(confirmationRow[Constants.FIELDCOLNAME_ORDER_GROUP].ToString());
                    }
                    else if (((requestType == Constants.REQUEST_TYPE_NEW || requestType == Constants.REQUEST_TYPE_SQUARE_OFF) && originalOrderId == "null")
                        || requestType == Constants.REQUEST_TYPE_PLAIN)
                    {
                        confirmationRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString(), string.Empty);
                    }
                    else if ((requestType == Constants.REQUEST_TYPE_NEW && originalOrderId != "null") || requestType == Constants.REQUEST_TYPE_MODIFY)
                    {
                        // For new orders with an original id and for modify requests, the stored
                        // order whose response-to id matches is regrouped from its own status and
                        // the confirmation's status and its open flag is updated; the confirmation
                        // itself is not stored.
                        DataRow[] parentRows = dtOrderReport.Select(string.Concat(Constants.FILTER_RESPONSE_TO_ORDERID,
                            confirmationRow[Constants.FIELDCOLNAME_ORDER_ID].ToString(), "'"));
                        if (parentRows.Length != 0)
                        {
                            parentRows[0][Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRows[0][Constants.FIELDCOLTYPE_STATUS].ToString(),
                                confirmationRow[Constants.FIELDCOLTYPE_STATUS].ToString());
                            isParentOpenOrder = IsOpenOrderGroup(parentRows[0][Constants.FIELDCOLNAME_ORDER_GROUP].ToString());
                            parentRows[0][Constants.FIELDCOLNAME_IS_OPEN_ORDER] = isParentOpenOrder;
                        }

                        if (requestType == Constants.REQUEST_TYPE_MODIFY)
                        {
                            DataRow[] childTempRows = dtReportChildTemp.Select(string.Concat(Constants.FILTER_ORDERID,
                                confirmationRow[Constants.FIELDCOLNAME_ORDER_ID].ToString(), "'"));
                            if (childTempRows.Length != 0)
                            {
                                dtReportChildTemp.Rows.Remove(childTempRows[0]);
                            }
                            // The child staging record with the same order id is replaced; the
                            // array is split again from the joined text, so it holds the values
                            // before normalisation.
                            values = joinedData.Split(Constants.DATA_SEPARATOR.ToCharArray());
                            AddChildRowInTemp(values);
                        }
                    }

                    if ((requestType == Constants.REQUEST_TYPE_NEW && originalOrderId != "null") || requestType == Constants.REQUEST_TYPE_MODIFY)
                    {
                        return false;
                    }

                    // Square-off buy/sell is relabelled: a trimmed upper-case buy becomes buy
                    // square-off and anything else sell square-off, the same rule
                    // AddParentRowInTemp applies during downloads.
                    if (requestType == Constants.REQUEST_TYPE_SQUARE_OFF)
                    {
                        if (confirmationRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString().Trim().ToUpper() == BuySell.BUY)
                        {
                            confirmationRow[Constants.FIELDCOLTYPE_BUY_SELL] = BuySell.BUY_SQUAREOFF;
                        }
                        else
                        {
                            confirmationRow[Constants.FIELDCOLTYPE_BUY_SELL] = BuySell.SELL_SQUAREOFF;
                        }
                    }

                    confirmationRow[Constants.FIELDCOLNAME_IS_OPEN_ORDER] = isOpenOrder;
                    // Find needs a primary key on the main table and looks up the order id. An
                    // existing row is updated column by column, skipping read-only columns such as
                    // expression columns.
                    DataRow existingRow = dtOrderReport.Rows.Find(new object[] { confirmationRow[Constants.FIELDCOLNAME_ORDER_ID] });
                    if (existingRow == null)
                    {
                        existingRow = dtOrderReport.NewRow();
                        existingRow.ItemArray = confirmationRow.ItemArray;
                        dtOrderReport.Rows.Add(existingRow);
                    }
                    else
                    {
                        existingRow.BeginEdit();
                        for (int i = 0; i < confirmationRow.ItemArray.Length; i++)
                        {
                            if (!dtOrderReport.Columns[i].ReadOnly)
                            {
                                existingRow[i] = confirmationRow.ItemArray[i];
                            }
                        }
                        existingRow.EndEdit();
                    }

                    // Returning false makes ProcessConfirmation update net values and child rows
                    // for bracket and plain orders.
                    if (requestType == Constants.REQUEST_TYPE_BRACKET || requestType == Constants.REQUEST_TYPE_PLAIN)
                    {
                        return false;
                    }

                    if (requestType == Constants.REQUEST_TYPE_NEW || requestType == Constants.REQUEST_TYPE_SQUARE_OFF)
                    {
                        if (originalOrderId == "null")
                        {
                            return true;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // An exception returns false, so the caller still runs the net value and child
                // updates.
                Logger.Logger.WriteException(GeneralEvents.Reference, null, ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Price ticks leave this report unchanged.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick) { }
        #endregion

        #region Function Used By Custom Plugin

        /// <summary>
        /// <para>@purpose: Get the dataTable based on report name. </para>
        /// <para>@return type : DataTable</para>
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            try
            {
                // Returns the live table rather than a copy, so callers share the object that the
                // other methods lock and edit; any other report name gives null.
                if (reportName == ReportsName.NCOrder)
                {
                    return dtOrderReport;
                }
                else
                {
                    return null;
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "NCOrder GetReport() >> Error in NCOrder GetReport",
                    string.Concat(ex.Message, " StackTrace : ", ex.StackTrace));
                return null;
            }
        }

        /// <summary>
        /// Returns a view of the child table filtered on the without_parent_id column equal to
        /// orderId, or null when nothing matches or an error occurs; the view stays attached to
        /// dtReportChild.
        /// </summary>
        public DataView CreateBKTRows(string orderId)
        {
            try
            {
                DataView dataTableNCOrderExtended = null;
                dataTableNCOrderExtended = new DataView(dtReportChild);

                dataTableNCOrderExtended.RowFilter = string.Concat("without_parent_id='", orderId, "'");
                if (dataTableNCOrderExtended.Count <= 0) { return null; }

                return dataTableNCOrderExtended;
            }
            catch (Exception ex)
            {
                RaiseOnLogger(string.Concat("NCOrder CreateBKTRows() >> ", ex.Message, " StackTrace : ", ex.StackTrace));
                return null;
            }
        }

        #endregion

        /// <summary>
        /// Runs at completion. For each child staging record with an original order id it finds the
        /// parent in dtOrderReport, makes sure both children exist, copies the record onto the
        /// first child (roll type 0) or the second (any other roll type), and turns the other child
        /// into a placeholder. The parent's order group is then recomputed from its status and the
        /// live child's status.
        /// </summary>
        private void CreatePendingChildRows()
        {
            try
            {
                foreach (DataRow childTempRow in dtReportChildTemp.Rows)
                {
                    if (childTempRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString() != "null")
                    {
                        DataRow[] parentRows = dtOrderReport.Select(string.Concat(Constants.FILTER_ORDERID,
                            childTempRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString(), "'"));
                        if (parentRows.Length != 0)
                        {
                            bool isCoverOrder = parentRows[0][Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.BUY_COVER
                                || parentRows[0][Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.SELL_COVER;
                            // Passing the staging record lets the builders take the traded price,
                            // order time and exchange order id from it for cover orders.
                            CreateFirstChildRow(parentRows[0], childTempRow);
                            CreateSecondChildRow(parentRows[0], childTempRow);

                            short rollType = 0;
                            // The code takes index 0 of this selection as the first child and
                            // index 1 as the second.
                            DataRow[] childRows = dtReportChild.Select(string.Concat(Constants.FILTER_PARENT_ORDERID,
                                parentRows[0][Constants.FIELDCOLNAME_ORDER_ID].ToString(), Constants.FILTER_CHILD_ROWS_SUFFIX));
                            // For cover orders the roll type comes from the parent when the first
                            // child's buy/sell column equals REQUEST_TYPE_NEW, otherwise from that
                            // child; non-cover orders use the parent's value.
                            if (isCoverOrder)
                            {
                                if (childRows.Length != 0 && childRows[0][Constants.FIELDCOLTYPE_BUY_SELL].ToString() == Constants.REQUEST_TYPE_NEW)
                                {
                                    rollType = Convert.ToInt16(parentRows[0][Constants.FIELDCOLNAME_ROLL_TYPE]);
                                }
                                else
                                {
                                    rollType = Convert.ToInt16(childRows[0][Constants.FIELDCOLNAME_ROLL_TYPE]);
                                }
                            }
                            else
                            {
                                rollType = Convert.ToInt16(parentRows[0][Constants.FIELDCOLNAME_ROLL_TYPE]);
                            }

                            if (rollType == 0)
                            {
                                DataRow firstChild = childRows[0];
                                firstChild[Constants.FIELDCOLNAME_ORDER_ID] = childTempRow[Constants.FIELDCOLNAME_ORDER_ID];
                                firstChild[Constants.FIELDCOLNAME_REJECTION_REASON] = childTempRow[Constants.FIELDCOLNAME_REJECTION_REASON];
                                firstChild[Constants.FIELDCOLTYPE_STATUS] = childTempRow[Constants.FIELDCOLTYPE_STATUS];
                                firstChild[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID] = childTempRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID];
                                firstChild[Constants.FIELDCOLNAME_QUANTITY] = childTempRow[Constants.FIELDCOLNAME_QUANTITY];
                                firstChild[Constants.FIELDCOLTYPE_PRICE] = childTempRow[Constants.FIELDCOLTYPE_PRICE];
                                firstChild[Constants.FIELDCOLNAME_EXCHANGE_TIME] = childTempRow[Constants.FIELDCOLNAME_EXCHANGE_TIME];
                                firstChild[Constants.FIELDCOLNAME_MODIFIED_TIME] = childTempRow[Constants.FIELDCOLNAME_MODIFIED_TIME];
                                firstChild[Constants.FIELDCOLNAME_EXECUTED_QTY] = childTempRow[Constants.FIELDCOLNAME_EXECUTED_QTY];
                                firstChild[Constants.FIELDCOLNAME_PENDING_QTY] = childTempRow[Constants.FIELDCOLNAME_PENDING_QTY];
                                firstChild[Constants.FIELDCOLNAME_REMARKS] = childTempRow[Constants.FIELDCOLNAME_REMARKS];
                                // Both children get an empty original id in place of the value
                                // copied from the parent.
                                firstChild[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE] = string.Empty;

                                DataRow secondChild = childRows[1];
                                secondChild[Constants.FIELDCOLNAME_ORDER_ID] = "null";
                                secondChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                // Placeholder status follows the rules used in
                                // UpdateValueInParentTable, except that rejected and zero-quantity
                                // cancel or expiry also clear the quantity to "null"; non-cover
                                // placeholders keep the parent's turnover as quantity with
                                // not-applicable status.
                                if (isCoverOrder)
                                {
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = parentRows[0][Constants.FIELDCOLNAME_TURN_OVER];
                                    string upperStatus = firstChild[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper();
                                    if (upperStatus == OrderStatusTypes.AMO || upperStatus == OrderStatusTypes.TRIGGER_PENDING || upperStatus == OrderStatusTypes.FREEZED)
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_STATUS] = firstChild[Constants.FIELDCOLTYPE_STATUS].ToString();
                                    }
                                    else if (upperStatus == OrderStatusTypes.REJECTED
                                        || (upperStatus == OrderStatusTypes.PARTIALLY_CANCELLED && decimal.Equals(decimal.Parse(firstChild[Constants.FIELDCOLNAME_QUANTITY].ToString()), decimal.Zero))
                                        || (upperStatus == OrderStatusTypes.EXPIRED && decimal.Equals(decimal.Parse(firstChild[Constants.FIELDCOLNAME_QUANTITY].ToString()), decimal.Zero)))
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                        secondChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                    }
                                    else if (upperStatus == OrderStatusTypes.REPLACED || upperStatus == OrderStatusTypes.MODIFIED)
                                    {
                                        secondChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                    }
                                    else
                                    {
                                        secondChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.WAITING;
                                    }
                                }
                                else
                                {
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = parentRows[0][Constants.FIELDCOLNAME_TURN_OVER];
                                }
                                secondChild[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE] = string.Empty;
                                // Example: an executed parent with a pending first child is
                                // grouped Open, and with a cancelled first child Executed.
                                parentRows[0][Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRows[0][Constants.FIELDCOLTYPE_STATUS].ToString(),
                                    firstChild[Constants.FIELDCOLTYPE_STATUS].ToString());
                            }
                            else
                            {
                                // Mirror case for a non-zero roll type: the second child receives
                                // the record, with a quantity only for cover legs, and the first
                                // child becomes the placeholder.
                                DataRow secondChild = childRows[1];
                                secondChild[Constants.FIELDCOLNAME_ORDER_ID] = childTempRow[Constants.FIELDCOLNAME_ORDER_ID];
                                secondChild[Constants.FIELDCOLNAME_REJECTION_REASON] = childTempRow[Constants.FIELDCOLNAME_REJECTION_REASON];
                                secondChild[Constants.FIELDCOLTYPE_STATUS] = childTempRow[Constants.FIELDCOLTYPE_STATUS];
                                secondChild[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID] = childTempRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID];
                                if (childTempRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.BUY_COVER
                                    || childTempRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString() == BuySell.SELL_COVER)
                                {
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = childTempRow[Constants.FIELDCOLNAME_QUANTITY];
                                }
                                else
                                {
                                    secondChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                }
                                secondChild[Constants.FIELDCOLTYPE_PRICE] = childTempRow[Constants.FIELDCOLTYPE_PRICE];
                                secondChild[Constants.FIELDCOLNAME_EXECUTED_QTY] = childTempRow[Constants.FIELDCOLNAME_EXECUTED_QTY];
                                secondChild[Constants.FIELDCOLNAME_PENDING_QTY] = childTempRow[Constants.FIELDCOLNAME_PENDING_QTY];
                                secondChild[Constants.FIELDCOLNAME_EXCHANGE_TIME] = childTempRow[Constants.FIELDCOLNAME_EXCHANGE_TIME];
                                secondChild[Constants.FIELDCOLNAME_MODIFIED_TIME] = childTempRow[Constants.FIELDCOLNAME_MODIFIED_TIME];
                                secondChild[Constants.FIELDCOLNAME_REMARKS] = childTempRow[Constants.FIELDCOLNAME_REMARKS];
                                secondChild[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE] = string.Empty;

                                DataRow firstChild = childRows[0];
                                firstChild[Constants.FIELDCOLNAME_ORDER_ID] = "null";
                                firstChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                if (isCoverOrder)
                                {
                                    string upperStatus = secondChild[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper();
                                    if (upperStatus == OrderStatusTypes.AMO || upperStatus == OrderStatusTypes.TRIGGER_PENDING || upperStatus == OrderStatusTypes.FREEZED)
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_STATUS] = secondChild[Constants.FIELDCOLTYPE_STATUS].ToString();
                                    }
                                    else if (upperStatus == OrderStatusTypes.REJECTED
                                        || (upperStatus == OrderStatusTypes.PARTIALLY_CANCELLED && decimal.Equals(decimal.Parse(secondChild[Constants.FIELDCOLNAME_QUANTITY].ToString()), decimal.Zero))
                                        || (upperStatus == OrderStatusTypes.EXPIRED && decimal.Equals(decimal.Parse(secondChild[Constants.FIELDCOLNAME_QUANTITY].ToString()), decimal.Zero)))
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.NOT_APPLICABLE;
                                        firstChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                    }
                                    else if (upperStatus == OrderStatusTypes.REPLACED || upperStatus == OrderStatusTypes.MODIFIED)
                                    {
                                        firstChild[Constants.FIELDCOLNAME_QUANTITY] = "null";
                                    }
                                    else
                                    {
                                        firstChild[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.WAITING;
                                    }
                                }
                                firstChild[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE] = string.Empty;
                                parentRows[0][Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRows[0][Constants.FIELDCOLTYPE_STATUS].ToString(),
                                    secondChild[Constants.FIELDCOLTYPE_STATUS].ToString());
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {

                RaiseOnLogger(string.Concat("NCOrder CreatePendingChildRows() >> Error in NCOrder CreatePendingChildRows", ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Builds a parent's first child as a copy of the parent with buy/sell reversed, quantities
        /// and prices reset and a status derived from the parent. Nothing is added when the
        /// three-part key (the parent row's parent order id, its scrip code and the first-child
        /// marker) already exists in dtReportChild; errors are logged here.
        /// </summary>
        private void CreateFirstChildRow(DataRow parentRow, DataRow childTempRow)
        {
            try
            {
                if (!dtReportChild.Rows.Contains(new object[] { parentRow[Constants.FIELDCOLNAME_PARENT_ORDERID], parentRow[Constants.FIELDCOLNAME_SCRIP_CODE], Constants.CHILD_TYPE_FIRST }))
                {
                    DataRow childRow = dtReportChild.NewRow();
                    childRow.ItemArray = parentRow.ItemArray;
                    childRow[Constants.FIELDCOLNAME_ORDER_ID] = "null";
                    // Reversal examples: buy becomes sell and buy cover becomes sell cover; an
                    // unlisted code gives an empty string.
                    childRow[Constants.FIELDCOLTYPE_BUY_SELL] = GetReverseBuySell(parentRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString());

                    string buySell = parentRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                    if (buySell == BuySell.BUY_COVER || buySell == BuySell.SELL_COVER)
                    {
                        if (childTempRow != null)
                        {
                            childRow[Constants.FIELDCOLNAME_ORDER_DATE_TIME] = childTempRow[Constants.FIELDCOLNAME_ORDER_DATE_TIME];
                            childRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID] = childTempRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID];
                        }
                    }
                    // Cover legs take the staging record's traded price when one is given, else
                    // the parent's price on the same side; buy and margin buy take the buy price,
                    // everything else the sell price. Example: a buy parent with buy price 100 and
                    // sell price 110 gives this child 100 and the second child 110.
                    if (buySell == BuySell.BUY_COVER)
                    {
                        childRow[Constants.FIELDCOLTYPE_PRICE] = childTempRow == null ? parentRow[Constants.FIELDCOLNAME_BUY_PRICE] : childTempRow[Constants.FIELDCOLNAME_TRADED_PRICE];
                    }
                    else if (buySell == BuySell.SELL_COVER)
                    {
                        childRow[Constants.FIELDCOLTYPE_PRICE] = childTempRow == null ? parentRow[Constants.FIELDCOLNAME_SELL_PRICE] : childTempRow[Constants.FIELDCOLNAME_TRADED_PRICE];
                    }
                    else if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN)
                    {
                        childRow[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_BUY_PRICE];
                    }
                    else
                    {
                        childRow[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_SELL_PRICE];
                    }
                    childRow[Constants.FIELDCOLNAME_EXECUTED_QTY] = 0;
                    childRow[Constants.FIELDCOLNAME_PENDING_QTY] = 0;
                    childRow[Constants.FIELDCOLNAME_QTY_DISCLOSED] = 0;
                    childRow[Constants.FIELDCOLNAME_QUANTITY] = 0;

                    // Status order: AMO, then triggered condition or trigger-pending status, then
                    // frozen, then stop-loss pending for any parent whose condition is not stop
                    // loss; a stop-loss parent matching none of these keeps the status copied from
                    // it.
                    if (parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.AMO)
                    {
                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.AMO;
                    }
                    else if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString().ToUpper() == OrderStatusTypes.TRIGGERED
                        || parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.TRIGGER_PENDING)
                    {
                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.TRIGGER_PENDING;
                    }
                    else if (parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.FREEZED)
                    {
                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.FREEZED;
                    }
                    else if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString().ToUpper() != OrderStatusTypes.STOP_LOSS)
                    {
                        childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.STOP_LOSS_PENDING;
                    }
                    childRow[Constants.FIELDCOLNAME_ORDER_CONDITION] = "";
                    childRow[Constants.FIELDCOLNAME_REJECTION_REASON] = "";
                    childRow[Constants.FIELDCOLNAME_EXCHANGE_TIME] = "";
                    childRow[Constants.FIELDCOLNAME_MODIFIED_TIME] = "";
                    childRow[Constants.FIELDCOLNAME_REMARKS] = "";
                    childRow[Constants.FIELDCOLNAME_NET_QUANTITY] = 0;
                    childRow[Constants.FIELDCOLNAME_TRADED_PRICE] = 0;
                    childRow[Constants.FIELDCOLNAME_BUY_PRICE] = 0;
                    childRow[Constants.FIELDCOLNAME_SELL_PRICE] = 0;
                    childRow[Constants.FIELDCOLNAME_TURN_OVER] = 0;
                    // Without a staging record the roll type is the text "null".
                    childRow[Constants.FIELDCOLNAME_ROLL_TYPE] = childTempRow == null ? "null" : childTempRow[Constants.FIELDCOLNAME_ROLL_TYPE].ToString();
                    childRow[Constants.FIELDCOLNAME_CHILD_TYPE] = Constants.CHILD_TYPE_FIRST;
                    // The child's parent order id is the parent's order id, which is how
                    // UpdateValueInParentTable and CreatePendingChildRows find children.
                    childRow[Constants.FIELDCOLNAME_PARENT_ORDERID] = parentRow[Constants.FIELDCOLNAME_ORDER_ID];
                    dtReportChild.Rows.Add(childRow);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "NCOrder CreateFirstChildRow() >> Error in NCOrder CreateFirstChildRow",
                    string.Concat(ex.Message, " StackTrace : ", ex.StackTrace));
            }
        }

        /// <summary>
        /// Builds the second child like the first, with prices from the opposite side and the
        /// parent's turnover as quantity. It has no catch of its own, so an exception, such as a
        /// duplicate key on Rows.Add, reaches the caller's handler.
        /// </summary>
        private void CreateSecondChildRow(DataRow parentRow, DataRow childTempRow)
        {
            if (!dtReportChild.Rows.Contains(new object[] { parentRow[Constants.FIELDCOLNAME_PARENT_ORDERID], parentRow[Constants.FIELDCOLNAME_SCRIP_CODE], Constants.CHILD_TYPE_SECOND }))
            {
                DataRow childRow = dtReportChild.NewRow();
                childRow.ItemArray = parentRow.ItemArray;
                childRow[Constants.FIELDCOLNAME_ORDER_ID] = "null";
                childRow[Constants.FIELDCOLTYPE_BUY_SELL] = GetReverseBuySell(parentRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString());

                string buySell = parentRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString();
                if (buySell == BuySell.BUY_COVER || buySell == BuySell.SELL_COVER)
                {
                    if (childTempRow != null)
                    {
                        childRow[Constants.FIELDCOLNAME_ORDER_DATE_TIME] = childTempRow[Constants.FIELDCOLNAME_ORDER_DATE_TIME];
                        childRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID] = childTempRow[Constants.FIELDCOLNAME_EXCHANGE_ORDER_ID];
                    }
                }
                if (buySell == BuySell.BUY_COVER)
                {
                    childRow[Constants.FIELDCOLTYPE_PRICE] = childTempRow == null ? parentRow[Constants.FIELDCOLNAME_SELL_PRICE] : childTempRow[Constants.FIELDCOLNAME_TRADED_PRICE];
                }
                else if (buySell == BuySell.SELL_COVER)
                {
                    childRow[Constants.FIELDCOLTYPE_PRICE] = childTempRow == null ? parentRow[Constants.FIELDCOLNAME_BUY_PRICE] : childTempRow[Constants.FIELDCOLNAME_TRADED_PRICE];
                }
                else if (buySell == BuySell.BUY || buySell == BuySell.BUY_MARGIN)
                {
                    childRow[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_SELL_PRICE];
                }
                else
                {
                    childRow[Constants.FIELDCOLTYPE_PRICE] = parentRow[Constants.FIELDCOLNAME_BUY_PRICE];
                }
                childRow[Constants.FIELDCOLNAME_EXECUTED_QTY] = 0;
                childRow[Constants.FIELDCOLNAME_PENDING_QTY] = 0;
                childRow[Constants.FIELDCOLNAME_QTY_DISCLOSED] = 0;
                childRow[Constants.FIELDCOLNAME_QUANTITY] = parentRow[Constants.FIELDCOLNAME_TURN_OVER];

                // Frozen is checked before the trigger states here, so a parent with a triggered
                // condition and a frozen status gives a frozen second child but a trigger-pending
                // first child.
                if (parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.AMO)
                {
                    childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.AMO;
                }
                else if (parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.FREEZED)
                {
                    childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.FREEZED;
                }
                else if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString().ToUpper() == OrderStatusTypes.TRIGGERED
                    || parentRow[Constants.FIELDCOLTYPE_STATUS].ToString().ToUpper() == OrderStatusTypes.TRIGGER_PENDING)
                {
                    childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.TRIGGER_PENDING;
                }
                else if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString().ToUpper() != OrderStatusTypes.STOP_LOSS)
                {
                    childRow[Constants.FIELDCOLTYPE_STATUS] = OrderStatusTypes.STOP_LOSS_PENDING;
                }
                childRow[Constants.FIELDCOLNAME_REJECTION_REASON] = "";
                childRow[Constants.FIELDCOLNAME_EXCHANGE_TIME] = "";
                childRow[Constants.FIELDCOLNAME_MODIFIED_TIME] = "";
                childRow[Constants.FIELDCOLNAME_REMARKS] = "";
                childRow[Constants.FIELDCOLNAME_ORDER_CONDITION] = "";
                childRow[Constants.FIELDCOLNAME_NET_QUANTITY] = 0;
                childRow[Constants.FIELDCOLNAME_TRADED_PRICE] = 0;
                childRow[Constants.FIELDCOLNAME_BUY_PRICE] = 0;
                childRow[Constants.FIELDCOLNAME_SELL_PRICE] = 0;
                childRow[Constants.FIELDCOLNAME_TURN_OVER] = 0;
                childRow[Constants.FIELDCOLNAME_ROLL_TYPE] = childTempRow == null ? "null" : childTempRow[Constants.FIELDCOLNAME_ROLL_TYPE].ToString();
                childRow[Constants.FIELDCOLNAME_CHILD_TYPE] = Constants.CHILD_TYPE_SECOND;
                childRow[Constants.FIELDCOLNAME_PARENT_ORDERID] = parentRow[Constants.FIELDCOLNAME_ORDER_ID];
                dtReportChild.Rows.Add(childRow);
            }
        }

        /// <summary>
        /// Maps an order status, and for executed orders a child status, to an OrderGroup name. A
        /// null status or any status outside both lists gives Closed, and open-type statuses,
        /// including the literal "CO", give Open.
        /// </summary>
        private string GetOrderGroup(string status, string childStatus)
        {
            try
            {
                if (status == null)
                {
                    return OrderGroup.Closed.ToString();
                }

                if (status == OrderStatusTypes.PENDING || status == "CO" || status == OrderStatusTypes.QUEUED
                    || status == OrderStatusTypes.SENT || status == OrderStatusTypes.OPEN || status == OrderStatusTypes.REQUESTED)
                {
                    return OrderGroup.Open.ToString();
                }

                // An executed order is Open while its child is still working (pending, open, sent,
                // queued, stop-loss pending, untriggered and similar) and Executed otherwise,
                // including for an empty or null child status. Example: executed with "" gives
                // Executed, executed with pending gives Open.
                if (status == OrderStatusTypes.EXECUTED)
                {
                    if (childStatus != null)
                    {
                        if (childStatus == OrderStatusTypes.EXECUTED || childStatus == OrderStatusTypes.NOT_APPLICABLE
                            || childStatus == OrderStatusTypes.LAPSED || childStatus == OrderStatusTypes.DELETED
                            || childStatus == OrderStatusTypes.CANCELLED)
                        {
                            return OrderGroup.Executed.ToString();
                        }
                        if (childStatus == OrderStatusTypes.PENDING || childStatus == OrderStatusTypes.OPEN
                            || childStatus == OrderStatusTypes.REQUESTED || childStatus == OrderStatusTypes.SENT
                            || childStatus == OrderStatusTypes.QUEUED || childStatus == OrderStatusTypes.STOP_LOSS_PENDING
                            || childStatus == OrderStatusTypes.UNTRIGGERED || childStatus == OrderStatusTypes.STOP_LOSS)
                        {
                            return OrderGroup.Open.ToString();
                        }
                    }
                    return OrderGroup.Executed.ToString();
                }

                return OrderGroup.Closed.ToString();
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, "NCOrder GetOrderGroup() >> Error in NCOrder GetOrderGroup", ex);
                return OrderGroup.Closed.ToString();
            }
        }

        /// <summary>
        /// Parses the group name back to OrderGroup; a name that does not parse is logged and
        /// treated as not open.
        /// </summary>
        private bool IsOpenOrderGroup(string orderGroup)
        {
            try
            {
                if ((OrderGroup)Enum.Parse(typeof(OrderGroup), orderGroup) == OrderGroup.Open)
                {
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, "NCOrder IsOpenOrderGroup() >> Error in NCOrder IsOpenOrderGroup", ex);
                return false;
            }
        }

        /// <summary>
        /// Reverses a buy/sell code for the opposite leg. "AI" also maps to buy while buy maps to
        /// sell, so for "AI" the mapping is not its own inverse; codes not listed give an empty
        /// string.
        /// </summary>
        private static string GetReverseBuySell(string buySell)
        {
            try
            {
                if (buySell == BuySell.BUY)
                {
                    return BuySell.SELL;
                }
                if (buySell == BuySell.BUY_MARGIN)
                {
                    return BuySell.SELL_MARGIN;
                }
                if (buySell == BuySell.SELL || buySell == "AI")
                {
                    return BuySell.BUY;
                }
                if (buySell == BuySell.SELL_MARGIN)
                {
                    return BuySell.BUY_MARGIN;
                }
                if (buySell == BuySell.BUY_COVER)
                {
                    return BuySell.SELL_COVER;
                }
                if (buySell == BuySell.SELL_COVER)
                {
                    return BuySell.BUY_COVER;
                }
                if (buySell == BuySell.BUY_SQUAREOFF)
                {
                    return BuySell.SELL_SQUAREOFF;
                }
                if (buySell == BuySell.SELL_SQUAREOFF)
                {
                    return BuySell.BUY_SQUAREOFF;
                }
                return string.Empty;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, "NCOrder GetReverseBuySell() >> Error in NCOrder GetReverseBuySell", ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Sets the order group and open flag on a parent row and adds it to the staging table.
        /// Square-off rows are relabelled first; bracket rows without an original id use the
        /// triggered/pending rule; new or plain rows with original id 0 use an empty child status.
        /// Other rows, including bracket rows that carry an original id, are logged as unexpected
        /// and grouped from status alone; a duplicate key on add is logged.
        /// </summary>
        private void AddParentRowInTemp(DataRow parentRow)
        {
            try
            {
                string requestType = parentRow[Constants.FIELDCOLNAME_REQUEST_TYPE].ToString();
                if (requestType == Constants.REQUEST_TYPE_SQUARE_OFF)
                {
                    parentRow.BeginEdit();
                    if (parentRow[Constants.FIELDCOLTYPE_BUY_SELL].ToString().Trim().ToUpper() == BuySell.BUY)
                    {
                        parentRow[Constants.FIELDCOLTYPE_BUY_SELL] = BuySell.BUY_SQUAREOFF;
                    }
                    else
                    {
                        parentRow[Constants.FIELDCOLTYPE_BUY_SELL] = BuySell.SELL_SQUAREOFF;
                    }
                    parentRow.EndEdit();
                    parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), string.Empty);
                }
                else if ((requestType == Constants.REQUEST_TYPE_NEW || requestType == Constants.REQUEST_TYPE_PLAIN)
                    && (Convert.ToInt32(parentRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString()) == 0
                        || parentRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString() == "null"))
                {
                    parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), string.Empty);
                }
                else if (requestType == Constants.REQUEST_TYPE_BRACKET
                    && parentRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString() == "null")
                {
                    if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString() == OrderStatusTypes.TRIGGERED)
                    {
                        parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), OrderStatusTypes.EXECUTED);
                    }
                    else
                    {
                        parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), OrderStatusTypes.PENDING);
                    }
                }
                else
                {
                    RaiseOnLogger(string.Concat(new string[]
                    {
                        "NCOrder AddParentRowInTemp() >> Unexpected order, status : ",
                        parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(),
                        " | ",
                        requestType,
                        " | ",
                        parentRow[Constants.FIELDCOLNAME_ORIGINAL_ORDERID_ON_RE].ToString()
                    }));
                    parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), string.Empty);
                }

                parentRow[Constants.FIELDCOLNAME_IS_OPEN_ORDER] = IsOpenOrderGroup(parentRow[Constants.FIELDCOLNAME_ORDER_GROUP].ToString());
                dtOrderReportTemp.Rows.Add(parentRow);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(string.Concat("NCOrder AddParentRowInTemp() >> ", ex.ToString()));
            }
        }

        /// <summary>
        /// Adds both children for a bracket parent with no staging record, so prices come from the
        /// parent, then sets the parent's group; the children copied the parent before this update
        /// and keep its earlier group value.
        /// </summary>
        private void CreateBracketChildRows(DataRow parentRow)
        {
            try
            {
                CreateFirstChildRow(parentRow, null);
                CreateSecondChildRow(parentRow, null);
                if (parentRow[Constants.FIELDCOLNAME_ORDER_CONDITION].ToString() == OrderStatusTypes.TRIGGERED)
                {
                    parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), OrderStatusTypes.EXECUTED);
                }
                else
                {
                    parentRow[Constants.FIELDCOLNAME_ORDER_GROUP] = GetOrderGroup(parentRow[Constants.FIELDCOLTYPE_STATUS].ToString(), OrderStatusTypes.PENDING);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(string.Concat("NCOrder CreateBracketChildRows() >> ", ex.ToString()));
            }
        }

        /// <summary>
        /// Stores a record as a child staging row with an empty child type; an array longer than
        /// the column count fails and is logged.
        /// </summary>
        private void AddChildRowInTemp(object[] values)
        {
            try
            {
                DataRow childRow = dtReportChildTemp.NewRow();
                childRow.ItemArray = values;
                childRow[Constants.FIELDCOLNAME_CHILD_TYPE] = string.Empty;
                dtReportChildTemp.Rows.Add(childRow);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(string.Concat("NCOrder AddChildRowInTemp() >> ", ex.ToString()));
            }
        }

        /// <summary>
        /// Replays cached batches in arrival order through ProcessReport while holding the cache
        /// lock; C# locks are re-entrant, so the nested lock on the same list in ProcessReport does
        /// not block. The reference flag is already set, so no replayed batch is cached again.
        /// </summary>
        private void ProcessCachedReport()
        {
            lock (cachedInData)
            {
                try
                {
                    foreach (string[] cachedData in cachedInData)
                    {
                        // Each replay adds its record count back, since that count was removed
                        // when the batch was cached.
                        ProcessReport(cachedData);
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(string.Concat("NCOrder ProcessCachedReport() >> ", ex.Message, " StackTrace : ", ex.StackTrace));
                }
                finally
                {
                    // The cache is emptied even when the loop throws, so batches after a failing
                    // one are not replayed.
                    if (cachedInData != null)
                    {
                        cachedInData.Clear();
                    }
                }
            }
        }
    }
}
