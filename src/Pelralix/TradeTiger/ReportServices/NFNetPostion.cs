/*
 * Builds a net-position DataTable from paged server messages and keeps its profit and loss columns
 * current as price ticks arrive. ProcessReport reads each page from field 9: a page whose field 9
 * is the OK marker supplies the column header and the grid, data pages that come earlier are
 * queued in eventReports and replayed right after it, and each data row is a run of header-length
 * fields ended by one carrying the unit separator. When the running row count reaches the
 * announced total, currency rows are rescaled, a detached copy is published and market data may be
 * subscribed. ProcessConfirmation merges single-row updates through LoadESession, and
 * ProcessUpdatePrice routes recognised ticks by segment to calculators that rewrite matching rows
 * under a lock on dtNFNetPostionReport and pass totals to limit objects on RequestUtilityNew. The
 * calculators share the class's scratch fields, which each one resets or reassigns before use.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.DataModel;
using Tick = Pelralix.TradeTiger.DataModel.Tick;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Fills and maintains dtNFNetPostionReport for ReportsName.NFNetPosition; the PreRequest
    /// overrides below are its entry points for report pages, confirmations, price ticks and report
    /// reads.
    /// </summary>
    public class NFNetPostion : PreRequest
    {
        /// <summary>
        /// Scratch quantities for one row calculation. Each *_ProcessCalculatedField method zeroes
        /// all five on entry, so values from the previous row do not carry into the next; because
        /// they are instance fields, the calculators depend on the table lock held by their callers
        /// to keep two calculations from interleaving.
        /// </summary>
        private long cfQty, netQty, buyQty, sellQty, squareOffQty;

        /// <summary>
        /// Scratch prices and the unrealized result for the current row calculation; every
        /// calculator zeroes them on entry together with the quantities above.
        /// </summary>
        private decimal avgOpenPrice, buyAvgPrice, sellAvgPrice, prevClose, unrealizedPL;

        /// <summary>
        /// More scratch results. The calculators zero realizedPL, ltp, mtom, cfPL, cfSquareOffPL
        /// and cfOpenPL on entry and read cfPrice from the row's CFRate before using it; only
        /// FC_ProcessCalculatedField and CO_ProcessCalculatedField set multiplier, starting it at
        /// one.
        /// </summary>
        private decimal realizedPL, ltp, cfPL, mtom, cfPrice, cfSquareOffPL, cfOpenPL, multiplier;

        /// <summary>
        /// isDtCreated becomes true once a header page has been handled and turns false when the
        /// report completes; while it is false, data pages are queued instead of parsed.
        /// isOptionUpdated and isCurrencyUpdated record that the current tick recalculated at least
        /// one row, and the finally blocks of OP_Tick and CD_Tick clear them so the next tick
        /// starts from false.
        /// </summary>
        private bool isDtCreated, isOptionUpdated, isCurrencyUpdated;

        /// <summary>
        /// Data pages received before the header page. Access is guarded by locking the list
        /// itself; UpdateReceivedRecord replays the pages in arrival order and then clears the
        /// list.
        /// </summary>
        private List<string[]> eventReports = new List<string[]>();

        #region Constructor
        public NFNetPostion()
        {
        }
        #endregion

        #region PreRequest Override
        /// <summary>
        /// Process Report
        /// </summary>
        /// <param name="fetchData"></param>
        /// <param name="reportsName"></param>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            // Declared outside the try so the catch block can put the request id in its log when
            // the header was parsed before the failure, and an empty string when it was not.
            OrderReportHeader header = null;
            try
            {
                header = new OrderReportHeader(fetchData);
                // A page whose request id does not match the one ReportsUtility holds for
                // NFNetPosition is dropped before any counter, queue or table changes.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NFNetPosition, header.RequestId))
                    return;

                // dataColumnNunmberStart is the index of the next field to parse; it starts at
                // zero here and whichever branch handles the page sets it to 9.
                dataColumnNunmberStart = 0;
                List<string> columnList = new List<string>();
                object[] dataArray = null;
                object[] rowArray = null;

                // RowCount is what this page adds to the running count, and TotalRowCount is the
                // total that count is compared against. A conversion failure here ends in the
                // catch block, which marks the request as errored.
                int dataRow = Convert.ToInt32(header.RowCount);
                int totalRowCount = Convert.ToInt32(header.TotalRowCount);

                // A zero MsgType ends the request at once: the last NFNetPosition request entry is
                // removed and completion is raised, while the running count, the table and the
                // queue are left as they are.
                if (Convert.ToString(header.MsgType).Equals(Constants.ServerMessages.Zero))
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.NFNetPosition);
                    isRequestDownloaded = ReportRequest.Exists;
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }

                // The running count spans calls and goes back to zero when the report completes or
                // when the catch block runs.
                totalCrntRecdCountNFNet = totalCrntRecdCountNFNet + dataRow;
                // Rows are counted before they are checked, so a message that would push the
                // running count past TotalRowCount is not parsed at all; the completion check
                // below then resets the count.
                if (totalCrntRecdCountNFNet <= totalRowCount)
                {
                    // A page whose field 9 equals the OK marker is handled as the header page and
                    // any other page as data; both layouts are read from index 9.
                    if (fetchData[9].Equals(Constants.ServerMessages.OK))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        // Header fields are collected until the first one that contains the unit
                        // separator; that field closes the header and every field before it is a
                        // column name. Example: plain fields 9 to 48 and a separator in field 49
                        // give 41 entries in columnList.
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf(Constants.UnitSeperator) < 0)
                            {
                                columnList.Add(fetchData[i]);
                                recordcount++;
                                continue;
                            }

                            // Keeps the separator and the two characters after it as the last
                            // header entry; Substring throws ArgumentOutOfRangeException when
                            // fewer than two characters follow, and the catch block then marks the
                            // request as errored.
                            string uniqueResult = fetchData[i].Substring(fetchData[i].IndexOf(Constants.UnitSeperator), 3);
                            columnList.Add(uniqueResult);
                            recordcount++;
                            ReportHeadersStorageUtility.NFNetPositionReportHeader.StoreHeader(columnList);
                            GridViewFormation(ReportsName.NFNetPosition);
                            // Moves the parse position past the header, so the row loop further
                            // down reads any data rows that share this page. In the example above
                            // the position becomes 9 + 41 = 50.
                            dataColumnNunmberStart = dataColumnNunmberStart + columnList.Count;
                            break;
                        }
                        // Set after the scan whether or not a terminating field was found, so
                        // later data pages are parsed rather than queued.
                        isDtCreated = true;
                        if (eventReports.Count > 0)
                        {
                            // Replaying queued pages re-enters ProcessReport, which resets
                            // dataColumnNunmberStart; saving and restoring the position keeps the
                            // row loop below reading from just after this page's header.
                            int headerDataStart = dataColumnNunmberStart;
                            UpdateReceivedRecord();
                            dataColumnNunmberStart = headerDataStart;
                        }
                    }
                    else
                    {
                        // A data page that arrives before any header cannot be split into rows, so
                        // it is queued and its rows are taken back out of the running count; they
                        // are counted again when UpdateReceivedRecord replays the page.
                        if (!isDtCreated)
                        {
                            totalCrntRecdCountNFNet = totalCrntRecdCountNFNet - dataRow;
                            lock (eventReports)
                            {
                                eventReports.Add(fetchData);
                            }
                            Logger.Logger.WriteLog(this, "Event added to ReportEventList!");
                            return;
                        }
                        int tempRecordCount = 0;
                        dataColumnNunmberStart = 9;
                        if (ReportHeadersStorageUtility.NFNetPositionReportHeader.Header == null)
                        {
                            Logger.Logger.WriteLog(this, "Authentication failed!");
                            return;
                        }
                        // Each row spans as many fields as the header has entries, with the unit
                        // separator marking its last field; dataArray holds one row's cells.
                        recordcount = ReportHeadersStorageUtility.NFNetPositionReportHeader.Header.Length;
                        dataArray = new object[recordcount];
                        // Plain fields fill dataArray from cell 0; the first field carrying the
                        // unit separator supplies the row's last cell as the separator plus two
                        // characters, and the completed row is then stored.
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf(Constants.UnitSeperator) < 0)
                            {
                                // Blank or whitespace fields become empty strings rather than
                                // nulls before the row is added.
                                if (!string.IsNullOrWhiteSpace(fetchData[i]))
                                {
                                    dataArray[tempRecordCount] = fetchData[i];
                                }
                                else
                                {
                                    dataArray[tempRecordCount] = "";
                                }
                                tempRecordCount++;
                                continue;
                            }
                            string uniqueResult = fetchData[i].Substring(fetchData[i].IndexOf(Constants.UnitSeperator), 3);
                            if (!string.IsNullOrWhiteSpace(uniqueResult))
                            {
                                dataArray[tempRecordCount] = uniqueResult;
                            }
                            else
                            {
                                dataArray[tempRecordCount] = "";
                            }

                            tempRecordCount++;
                            tempRecordCount = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                            // The table is locked while the row is added, the same lock the tick
                            // handlers and LoadESession hold while they change rows.
                            lock (dtNFNetPostionReport)
                            {
                                decimal avgOpenFlP, avgCloseFlP;
                                // Cells 32 and 33 are parsed as decimals; TryParse leaves zero in
                                // the out value for a null, blank or non-numeric cell.
                                bool avgOpenRes = decimal.TryParse(dataArray[32] == null ? "" : dataArray[32].ToString(), out avgOpenFlP);
                                bool avgCloseRes = decimal.TryParse(dataArray[33] == null ? "" : dataArray[33].ToString(), out avgCloseFlP);
                                // Unless cell 32 equals one, it is replaced by cell 32 divided by
                                // cell 33. Example: 1000 and 100 store 10, while a cell 32 of 1 is
                                // kept and cell 33 goes unused.
                                if (avgOpenFlP != decimal.One)
                                {
                                    dataArray[32] = (avgOpenFlP / avgCloseFlP);
                                }
                                // Back-office sessions keep only rows whose cell 0 equals
                                // Constants.UserID; other sessions keep every row. In both cases
                                // Rows.Contains tests the pair in cells 25 and 31 against the
                                // table's primary key, so a later row with the same pair is
                                // dropped and the first one stays.
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.BackOffice:
                                        if (!dtNFNetPostionReport.Rows.Contains(new object[] { dataArray[25], dataArray[31] }))
                                        {
                                            if (Constants.UserID == Convert.ToString(dataArray[0]))
                                            {
                                                DataRow dr = dtNFNetPostionReport.Rows.Add(dataArray);
                                            }
                                        }
                                        break;
                                    default:
                                        if (!dtNFNetPostionReport.Rows.Contains(new object[] { dataArray[25], dataArray[31] }))
                                        {
                                            DataRow dr = dtNFNetPostionReport.Rows.Add(dataArray);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                    // Fields after the current parse position are read here as rows by the same
                    // rules as above; after a header page these are the data rows in the same
                    // message. The header length sets the row width again because a replay may
                    // have changed recordcount.
                    recordcount = ReportHeadersStorageUtility.NFNetPositionReportHeader.Header.Length;

                    rowArray = new object[recordcount];
                    int dataCol = 0;
                    for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                    {
                        if (fetchData[i].IndexOf(Constants.UnitSeperator) < 0)
                        {
                            if (!string.IsNullOrWhiteSpace(fetchData[i]))
                            {
                                rowArray[dataCol] = fetchData[i];
                            }
                            else
                            {
                                rowArray[dataCol] = "";
                            }
                            dataCol++;
                            continue;
                        }
                        string uniqueResult = fetchData[i].Substring(fetchData[i].IndexOf(Constants.UnitSeperator), 3);
                        if (!string.IsNullOrWhiteSpace(uniqueResult))
                        {
                            rowArray[dataCol] = uniqueResult;
                        }
                        else
                        {
                            rowArray[dataCol] = "";
                        }

                        // The cell index starts again at zero for the next row. rowArray is reused
                        // for every row; Rows.Add copies its values into a new DataRow, so reusing
                        // the array does not change rows already stored.
                        dataCol = 0;
                        dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                        // Same rescaling of cell 32, same back-office filter on cell 0 and same
                        // duplicate-key rule on cells 25 and 31 as for the rows parsed above.
                        lock (dtNFNetPostionReport)
                        {
                            decimal avgOpenFlP, avgCloseFlP;
                            bool avgOpenRes = decimal.TryParse(rowArray[32] == null ? "" : rowArray[32].ToString(), out avgOpenFlP);
                            bool avgCloseRes = decimal.TryParse(rowArray[33] == null ? "" : rowArray[33].ToString(), out avgCloseFlP);
                            if (avgOpenFlP != decimal.One)
                            {
                                rowArray[32] = (avgOpenFlP / avgCloseFlP);
                            }

                            switch (UserInfo.UserId)
                            {
                                case Constants.User.BackOffice:
                                    if (!dtNFNetPostionReport.Rows.Contains(new object[] { rowArray[25], rowArray[31] }))
                                    {
                                        if (Constants.UserID == Convert.ToString(rowArray[0]))
                                        {
                                            DataRow dr = dtNFNetPostionReport.Rows.Add(rowArray);
                                        }
                                    }
                                    break;
                                default:
                                    if (!dtNFNetPostionReport.Rows.Contains(new object[] { rowArray[25], rowArray[31] }))
                                    {
                                        DataRow dr = dtNFNetPostionReport.Rows.Add(rowArray);
                                    }
                                    break;
                            }
                        }
                    }
                }
                // The report is final once the running count reaches or passes the announced
                // total. The counter and isDtCreated are cleared first, so a new request starts
                // from an empty state.
                if (totalRowCount > 0 && totalCrntRecdCountNFNet >= totalRowCount)
                {
                    isDtCreated = false;
                    totalCrntRecdCountNFNet = totalRowCount = 0;
                    ReportsUtility.RemoveLastReportReq(ReportsName.NFNetPosition);
                    // GetCalculatedField divides the price columns of currency rows by 100. It
                    // runs once per completed report, before the copy is taken, so the published
                    // copy already holds the scaled values; running it again on the same rows
                    // would divide them a second time.
                    GetCalculatedField();
                    // && binds tighter than ||. Market data for the rows is subscribed either for a
                    // back-office server or for a dealer house with advance orders off and the
                    // dynamic cash report flag set to true.
                    if (Constants.IsServer && UserInfo.UserId == Constants.User.BackOffice ||
                        UserInfo.UserId == Constants.User.DealerHouse &&
                        !AdminSettings.Reference.IsAdvanceOrderEnabled &&
                        AdminSettings.Reference.IsDynCashRptEnablePB.HasValue &&
                        AdminSettings.Reference.IsDynCashRptEnablePB.Value)
                    {
                        RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.NCFONetPositionRpt, true);
                    }
                    // DataCompleted receives a copy built by GetDefaultDataTable, so the tick
                    // handlers that keep rewriting dtNFNetPostionReport do not change the data
                    // handed over here.
                    ReportsUtility.DataCompleted(ReportsName.NFNetPosition, GetDefaultDataTable());
                    // The request is recorded as SearchCompleted, and ScriptListComplted is then
                    // signalled with no list.
                    RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NFNetPosition, Constants.ReportStatus.SearchCompleted);
                    ReportsUtility.ScriptListComplted(ReportsName.NFNetPosition, null);
                }
                // This check sits outside the completion block, so a back-office session on the
                // server raises OnRepCompleted after every page that reaches this point, not only
                // after the last one.
                if (Constants.IsServer)
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.Exists;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in parsing or storing marks the request as errored and removes it
                // from the pending list; a back-office server session still raises completion, as
                // on the normal path.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NFNetPosition, Constants.ReportStatus.ErrorOccured);
                ReportsUtility.RemoveLastReportReq(ReportsName.NFNetPosition);
                Logger.Logger.WriteLog(this, "EXCEPTION AT ProcessReport of Net Position " + (header == null ? "" : header.RequestId) + " Exception: " + ex.Message + " StackTrace: " + ex.StackTrace);
                if (Constants.IsServer)
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.Exists;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
                // Clearing the running count lets the next request count its pages from zero; rows
                // already added to the table stay in it.
                totalCrntRecdCountNFNet = 0;
            }
        }

        /// <summary>
        /// Returns a detached copy of the report: Clone copies the schema and constraints without
        /// rows, and each row is added again from its ItemArray, so later edits to the live table
        /// do not reach the copy. A row that fails to add is logged and skipped; if cloning itself
        /// fails, the method returns null.
        /// </summary>
        private DataTable GetDefaultDataTable()
        {
            DataTable dtCloned = null;
            try
            {
                lock (dtNFNetPostionReport)
                {
                    dtCloned = dtNFNetPostionReport.Clone();
                    foreach (DataRow otherRow in dtNFNetPostionReport.AsEnumerable())
                    {
                        try
                        {
                            dtCloned.Rows.Add(otherRow.ItemArray);
                        }
                        catch (Exception ee)
                        {
                            Logger.Logger.WriteLog(this, "EXCEPTION AT GetDefaultDataTable of Net Position " + ee.Message + " StackTrace: " + ee.StackTrace);

                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION AT GetDefaultDataTable of Net Position " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
            return dtCloned;
        }

        /// <summary>
        /// Rescales currency rows in the live table. For FUTCUR and OPTCUR rows, StrikePrice,
        /// CFRate, BuyAvgRate, SellAvgRate and OverallBEP are each divided by 100, formatted with
        /// Constants.DecimalFormat and converted back to decimal; a BuyAvgRate of 8250, for
        /// example, becomes 82.5 subject to that format's rounding. Other instruments are left
        /// unchanged.
        /// </summary>
        private void GetCalculatedField()
        {
            try
            {
                lock (dtNFNetPostionReport)
                {
                    foreach (DataRow dataRow in dtNFNetPostionReport.AsEnumerable())
                    {
                        try
                        {
                            string instrument = Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]);
                            if (instrument != null)
                            {
                                switch (instrument)
                                {
                                    case Constants.Instrument.FUTCUR:
                                    case Constants.Instrument.OPTCUR:
                                        // Each conversion runs inside the per-row try, so a value
                                        // that does not convert is logged and the loop moves to
                                        // the next row; columns rescaled before the failure keep
                                        // their new values.
                                        dataRow[NFNetPositionColumn.StrikePrice] = dataRow[NFNetPositionColumn.StrikePrice] == null ? Convert.ToDecimal(string.Format(Constants.DecimalFormat, 0)) : Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(dataRow[NFNetPositionColumn.StrikePrice])) / 100));
                                        dataRow[NFNetPositionColumn.CFRate] = dataRow[NFNetPositionColumn.CFRate] == null ? Convert.ToDecimal(string.Format(Constants.DecimalFormat, 0)) : Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(dataRow[NFNetPositionColumn.CFRate])) / 100));
                                        dataRow[NFNetPositionColumn.BuyAvgRate] = dataRow[NFNetPositionColumn.BuyAvgRate] == null ? Convert.ToDecimal(string.Format(Constants.DecimalFormat, 0)) : Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(dataRow[NFNetPositionColumn.BuyAvgRate])) / 100));
                                        dataRow[NFNetPositionColumn.SellAvgRate] = dataRow[NFNetPositionColumn.SellAvgRate] == null ? Convert.ToDecimal(string.Format(Constants.DecimalFormat, 0)) : Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(dataRow[NFNetPositionColumn.SellAvgRate])) / 100));
                                        dataRow[NFNetPositionColumn.OverallBEP] = dataRow[NFNetPositionColumn.OverallBEP] == null ? Convert.ToDecimal(string.Format(Constants.DecimalFormat, 0)) : Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(dataRow[NFNetPositionColumn.OverallBEP])) / 100));
                                        break;
                                    default:
                                        break;
                                }
                            }

                        }
                        catch (Exception ex)
                        {
                            Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION1 GetCalculatedField " + ex.Message + " StackTrace: " + ex.StackTrace);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION2 GetCalculatedField " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Position of a column in the live table, or -1 when there is no such column; the
        /// calculators use it to index their copied ItemArray, where -1 throws and sends them to
        /// their catch block.
        /// </summary>
        private int ColumnIndex(string columnName)
        {
            return dtNFNetPostionReport.Columns.IndexOf(columnName);
        }
        #endregion

        #region ProcessConfirmation Override
        /// <summary>
        /// Process Confirmation
        /// </summary>
        /// <param name="inData"></param>
        /// <param name="reportsName"></param>
        protected override void ProcessConfirmation(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                // Nothing is merged until a header has been stored, since LoadESession takes the
                // row width from it.
                if (ReportHeadersStorageUtility.NFNetPositionReportHeader.Header == null)
                    return;
                // && binds tighter than ||: the update is taken by a back-office session when
                // field 12 equals Constants.UserID, or by a dealer-house session with advance
                // orders off when field 12 equals Constants.Client_S2KID; any other update is
                // ignored.
                if (UserInfo.UserId == Constants.User.BackOffice &&
                    Convert.ToString(inData[12]) == Constants.UserID ||
                    UserInfo.UserId == Constants.User.DealerHouse &&
                    !AdminSettings.Reference.IsAdvanceOrderEnabled &&
                    Convert.ToString(inData[12]) == Constants.Client_S2KID)
                {
                    // After the row is merged, field 14 is passed on to DataCompleted and a
                    // multicast completion with an empty payload follows. A failure anywhere is
                    // logged and not rethrown.
                    LoadESession(inData);
                    ReportsUtility.DataCompleted(ReportsName.NFNetPosition, inData[14]);
                    ReportsUtility.MultiCastDataCompleted(ReportsName.NFNetPosition, "");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION AT ProcessConfirmation of Pending Order " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Merges one update row into dtNFNetPostionReport. The row is first built in an empty
        /// clone of the table, so its values are converted to the column types and rescaled there;
        /// it is then copied into the existing row with the same key or added as a new row, and
        /// market data for its scrip may be subscribed. The whole merge runs under the table lock.
        /// </summary>
        private void LoadESession(string[] inData)
        {
            try
            {
                lock (dtNFNetPostionReport)
                {
                    DataTable dtClone;
                    // Takes header length minus two fields from index 12 on and joins them with
                    // Constants.Seperator. Example: a 40-column header joins fields 12 to 49,
                    // which is 38 values. string.Join throws ArgumentOutOfRangeException when
                    // inData is too short, and the catch logs it.
                    string eSessionData = string.Join(Constants.Seperator, inData, 12, ReportHeadersStorageUtility.NFNetPositionReportHeader.Header.Length - 2);
                    // Only the clone of the report schema is used.
                    dtClone = dtNFNetPostionReport.Clone();
                    DataRowCollection dr = dtClone.Rows;
                    DataRow existingRow;
                    MarketWatchItem watchItem;
                    // Split treats each character of Constants.Seperator as a delimiter, so a
                    // value that itself contains one of those characters becomes extra cells and
                    // shifts the rest.
                    object[] eSessionRow = eSessionData.Split(Constants.Seperator.ToCharArray());
                    // Rows.Add gives the columns past the supplied values their defaults and
                    // converts each value to its column type, throwing when one does not convert.
                    dr.Add(eSessionRow);

                    // The clone holds only the new row. FUTCUR and OPTCUR rows get the same
                    // division by 100 as GetCalculatedField, so the merged row uses the scale of
                    // the bulk report rows; FUTSTK rows take ExpiryDate from the future scrip
                    // master with the date separator removed, and keep the sent value when no
                    // master is found.
                    foreach (DataRow drrr in dtClone.AsEnumerable())
                    {
                        string instrument = Convert.ToString(drrr[NFNetPositionColumn.InstrumentName]);
                        if (instrument != null)
                        {
                            switch (instrument)
                            {
                                case Constants.Instrument.FUTCUR:
                                case Constants.Instrument.OPTCUR:
                                    drrr[NFNetPositionColumn.StrikePrice] = Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(drrr[NFNetPositionColumn.StrikePrice])) / 100));
                                    drrr[NFNetPositionColumn.CFRate] = Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(drrr[NFNetPositionColumn.CFRate])) / 100));
                                    drrr[NFNetPositionColumn.BuyAvgRate] = Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(drrr[NFNetPositionColumn.BuyAvgRate])) / 100));
                                    drrr[NFNetPositionColumn.SellAvgRate] = Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(drrr[NFNetPositionColumn.SellAvgRate])) / 100));
                                    drrr[NFNetPositionColumn.OverallBEP] = Convert.ToDecimal(string.Format(Constants.DecimalFormat, Convert.ToDecimal(Convert.ToString(drrr[NFNetPositionColumn.OverallBEP])) / 100));
                                    break;
                                case Constants.Instrument.FUTSTK:
                                    DerScripMaster oDerScripMaster = MarketData.FetchScrip(Constants.ServerSegments.NFNet_Future, Convert.ToString(drrr[NFNetPositionColumn.ScripCode])) as DerScripMaster;
                                    if (oDerScripMaster != null)
                                    {
                                        drrr[NFNetPositionColumn.ExpiryDate] = oDerScripMaster.ExpiryDate.Replace(Constants.DateSeperator, "");
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }

                    // Find looks the pair up in the table's primary key, scrip code first and
                    // product type second; a table without a primary key makes Find throw
                    // MissingPrimaryKeyException.
                    existingRow = dtNFNetPostionReport.Rows.Find(new object[] { dtClone.Rows[0][NFNetPositionColumn.ScripCode], dtClone.Rows[0][NFNetPositionColumn.ProductType] });
                    if (existingRow == null)
                    {
                        // When no row has this key, a new row takes every value of the clone row.
                        existingRow = dtNFNetPostionReport.NewRow();
                        existingRow.ItemArray = dtClone.Rows[0].ItemArray;
                        dtNFNetPostionReport.Rows.Add(existingRow);
                    }
                    else
                    {
                        // For an existing row, values are copied by position, which lines up
                        // because the clone shares the column order; read-only columns keep their
                        // current values, and BeginEdit and EndEdit apply the changes as one edit.
                        existingRow.BeginEdit();
                        for (int i = 0; i < dtClone.Rows[0].ItemArray.Length; i++)
                        {
                            if (!dtNFNetPostionReport.Columns[i].ReadOnly)
                            {
                                existingRow[i] = dtClone.Rows[0].ItemArray[i];
                            }
                        }
                        existingRow.EndEdit();
                    }

                    if (existingRow != null)
                    {
                        // Unless it equals one, the row's Multiplier is replaced by Multiplier
                        // divided by Divisor, and a missing column counts as one. Example:
                        // Multiplier 1000 and Divisor 100 store 10. On an update the Multiplier
                        // cell has just been overwritten with the sent value, unless that column
                        // is read-only, so the division applies to the new value.
                        decimal rowMultiplier = decimal.Zero;
                        decimal rowDivisor = decimal.Zero;
                        if (existingRow.Table.Columns.Contains(NFNetPositionColumn.Multiplier))
                        {
                            rowMultiplier = Convert.ToDecimal(Convert.ToString(existingRow[NFNetPositionColumn.Multiplier]));
                        }
                        else
                        {
                            rowMultiplier = decimal.One;
                        }
                        if (existingRow.Table.Columns.Contains(NFNetPositionColumn.Divisor))
                        {
                            rowDivisor = Convert.ToDecimal(Convert.ToString(existingRow[NFNetPositionColumn.Divisor]));
                        }
                        else
                        {
                            rowDivisor = decimal.One;
                        }
                        if (rowMultiplier != decimal.One)
                        {
                            existingRow[NFNetPositionColumn.Multiplier] = rowMultiplier / rowDivisor;
                        }
                    }

                    // The watch item carries only this row's instrument type and scrip code, so
                    // the subscription call covers this one scrip rather than the whole report.
                    watchItem = new MarketWatchItem();
                    watchItem.InstrumentType = Convert.ToString(dtClone.Rows[0][NFNetPositionColumn.InstrumentName]);
                    watchItem.ScripCode = Convert.ToString(dtClone.Rows[0][NFNetPositionColumn.ScripCode]);

                    // This subscription rule differs from ProcessReport. Here any back-office session
                    // subscribes, whether or not it is the server.
                    if (UserInfo.UserId == Constants.User.BackOffice ||
                        UserInfo.UserId == Constants.User.DealerHouse &&
                        !AdminSettings.Reference.IsAdvanceOrderEnabled &&
                        AdminSettings.Reference.IsDynCashRptEnablePB.HasValue &&
                        AdminSettings.Reference.IsDynCashRptEnablePB.Value)
                    {
                        RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.NCFONetPositionRpt, true, watchItem);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION AT LoadESession of  Net Position " + ex.Message + ex.StackTrace);
            }
        }
        #endregion

        #region ProcessUpdatePrice Override
        /// <summary>
        /// Update Price
        /// </summary>
        /// <param name="tick"></param>
        protected override void ProcessUpdatePrice(Tick tick)
        {
            try
            {
                // Ticks are ignored while the report is empty. Equity and future segments go to
                // EF_Tick, call and put segments to OP_Tick, and the two CDS segments to CD_Tick;
                // a null or any other exchange code does nothing.
                if (dtNFNetPostionReport.Rows.Count > 0)
                {
                    string segment = tick.ExchCode;
                    if (segment != null)
                    {
                        switch (segment)
                        {
                            case Constants.ServerSegments.NFNet_Equity:
                            case Constants.ServerSegments.NFNet_Future:
                                EF_Tick(tick);
                                break;
                            case Constants.ServerSegments.NFNet_Call:
                            case Constants.ServerSegments.NFNet_Put:
                                OP_Tick(tick);
                                break;
                            case Constants.ServerSegments.NFNet_CDSFuture:
                            case Constants.ServerSegments.NFNet_CDSOption:
                                CD_Tick(tick);
                                break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION AT ProcessUpdatePrice of Net Position " + ex.Message + ex.StackTrace);
            }
        }

        private void EF_Tick(Tick tick)
        {
            try
            {
                // The table lock is held for the whole recalculation and summation, so
                // ProcessReport and LoadESession cannot add or merge rows in between.
                lock (dtNFNetPostionReport)
                {
                    // Select returns every row whose Scripcode matches the tick, for example one
                    // row per product type, and each of them is recalculated in turn.
                    DataRow[] dr = dtNFNetPostionReport.Select("Scripcode='" + tick.ScripCode + "'");

                    if (dr.Length != 0)
                    {
                        decimal totalUnrealizedPL = decimal.Zero;
                        decimal totalRealizedPL = decimal.Zero;
                        for (int i = 0; i < dr.Length; i++)
                        {
                            EF_ProcessCalculatedField(dr[i], tick);
                        }

                        // The totals cover all FUTIDX and FUTSTK rows in the table, not only the
                        // rows of this scrip, so each tick sends the figure for all those futures
                        // rows.
                        foreach (DataRow dataRow in dtNFNetPostionReport.Rows)
                        {
                            if (Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.FUTIDX
                                    || Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.FUTSTK)
                            {
                                // Unrealized total: only Delivery rows with a loss count, and
                                // among them intraday rows with any nonzero net quantity or other
                                // rows with a short net quantity. Example: an intraday row with
                                // net 50 and -1200 and a non-intraday row with net 25 and -300 add
                                // up to -1200, since the second is not short.
                                if (Convert.ToString(dataRow[NFNetPositionColumn.ProductType]).Trim().ToUpper() == Constants.Product.Delivery)
                                {
                                    if ((decimal)dataRow[NFNetPositionColumn.UnrealizedPL] < decimal.Zero)
                                    {
                                        // The casts unbox the cells directly, so UnrealizedPL must
                                        // hold a decimal and NetQty an int; a cell of another type
                                        // throws InvalidCastException and the tick ends in the
                                        // catch without sending totals.
                                        if (Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) == Constants.PositionType.Intraday && (int)dataRow[NFNetPositionColumn.NetQty] != 0
                                            || Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) != Constants.PositionType.Intraday && (int)dataRow[NFNetPositionColumn.NetQty] < 0)
                                        {
                                            totalUnrealizedPL = totalUnrealizedPL + (decimal)dataRow[NFNetPositionColumn.UnrealizedPL];
                                        }
                                    }
                                }
                            }

                            if (Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.FUTIDX
                                    || Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.FUTSTK)
                            {
                                // Realized total: intraday rows, plus non-intraday rows whose
                                // product type is Margin.
                                if (Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) == Constants.PositionType.Intraday
                                    || Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) != Constants.PositionType.Intraday && Convert.ToString(dataRow[NFNetPositionColumn.ProductType]).Trim().ToUpper() == Constants.Product.Margin)
                                {
                                    totalRealizedPL = totalRealizedPL + (decimal)dataRow[NFNetPositionColumn.RealizedPL];
                                }
                            }
                        }
                        // The unrealized total goes through a string round trip and is passed with
                        // Constants.NOTFNO and the realized total.
                        RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.ProcessUpdateMTM(Convert.ToDecimal(totalUnrealizedPL.ToString()), Constants.NOTFNO, totalRealizedPL);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION AT EF_Tick " + ex.Message + ex.StackTrace);
            }
        }

        private void OP_Tick(Tick tick)
        {
            double callValue = 0;
            double putValue = 0;
            lock (dtNFNetPostionReport)
            {
                try
                {
                    // Only the first row each Select returns is recalculated.
                    DataRow[] drCall = dtNFNetPostionReport.Select("Scripcode='" + tick.ScripCode + "' AND Symbol='" + Constants.NFNetIndecies.Nifty + "'");
                    if (drCall.Length != 0)
                    {
                        isOptionUpdated = true;
                        OP_ProcessCalculatedField(drCall[0], tick);
                    }
                    DataRow[] drPut = dtNFNetPostionReport.Select("Scripcode='" + tick.ScripCode + "' AND Symbol='" + Constants.NFNetIndecies.Nifty + "'");
                    if (drPut.Length != 0)
                    {
                        isOptionUpdated = true;
                        OP_ProcessCalculatedField(drPut[0], tick);
                    }
                    // Aggregates run only when a row was recalculated. AcceptChanges commits
                    // pending row edits first; Compute evaluates the call and put expressions with
                    // their filters from NFNetPositionFilter, and when nothing matches Compute
                    // returns DBNull, which converts to an empty string so TryParse leaves zero.
                    if (isOptionUpdated)
                    {
                        dtNFNetPostionReport.AcceptChanges();
                        bool callRes = double.TryParse(Convert.ToString(dtNFNetPostionReport.Compute(NFNetPositionFilter.CallExpression, NFNetPositionFilter.CallFilter)), out callValue);
                        bool putRes = double.TryParse(Convert.ToString(dtNFNetPostionReport.Compute(NFNetPositionFilter.PutExpression, NFNetPositionFilter.PutFilter)), out putValue);
                        // The call and put values go to oMXLimitstatement while the table lock is
                        // still held.
                        RequestUtilityNew.ObjRequestUtilityNew.oMXLimitstatement.ProcessUpdateMTM(callValue, putValue);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION AT OP_Tick " + ex.Message + ex.StackTrace);
                }
                finally
                {
                    // The flag is cleared even after an exception, so a failed tick cannot make
                    // the next one aggregate without a recalculation.
                    isOptionUpdated = false;
                }
            }
        }

        private void CD_Tick(Tick tick)
        {
            double unrealizedValue = 0;
            double realizedValue = 0;
            lock (dtNFNetPostionReport)
            {
                try
                {
                    // Future rows are matched by ContractType and option rows by InstrumentName;
                    // as in OP_Tick, only the first match of each is recalculated.
                    DataRow[] drFuture = dtNFNetPostionReport.Select("Scripcode='" + tick.ScripCode + "' AND ContractType='" + DERContractType.Futcds + "'");
                    if (drFuture.Length != 0)
                    {
                        isCurrencyUpdated = true;
                        FC_ProcessCalculatedField(drFuture[0], tick);
                    }

                    DataRow[] drOption = dtNFNetPostionReport.Select("Scripcode='" + tick.ScripCode + "' AND " + NFNetPositionColumn.InstrumentName + "='" + Constants.Instrument.OPTCUR + "'");
                    if (drOption.Length != 0)
                    {
                        isCurrencyUpdated = true;
                        CO_ProcessCalculatedField(drOption[0], tick);
                    }

                    if (isCurrencyUpdated)
                    {
                        dtNFNetPostionReport.AcceptChanges();
                        // Totals cover every FUTCUR and OPTCUR row. Unrealized follows the same
                        // net quantity rule as EF_Tick but without the Delivery and loss filters;
                        // realized counts intraday rows only. Example: an intraday row with net 0
                        // and unrealized 40 is skipped, while a non-intraday row with net -5 and
                        // unrealized -75 adds -75.
                        foreach (DataRow dataRow in dtNFNetPostionReport.Rows)
                        {
                            if (Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.FUTCUR
                                    || Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.OPTCUR)
                            {
                                if (Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) == Constants.PositionType.Intraday && (int)dataRow[NFNetPositionColumn.NetQty] != 0
                                    || Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) != Constants.PositionType.Intraday && (int)dataRow[NFNetPositionColumn.NetQty] < 0)
                                {
                                    unrealizedValue = unrealizedValue + Convert.ToDouble(Convert.ToString(dataRow[NFNetPositionColumn.UnrealizedPL]));
                                }
                            }

                            if (Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.FUTCUR
                                    || Convert.ToString(dataRow[NFNetPositionColumn.InstrumentName]) == Constants.Instrument.OPTCUR)
                            {
                                if (Convert.ToString(dataRow[NFNetPositionColumn.PositionType]) == Constants.PositionType.Intraday)
                                {
                                    realizedValue = realizedValue + Convert.ToDouble(Convert.ToString(dataRow[NFNetPositionColumn.RealizedPL]));
                                }
                            }
                        }
                        // Both totals are passed to oNCCurrencyLimit as doubles.
                        RequestUtilityNew.ObjRequestUtilityNew.oNCCurrencyLimit.ProcessUpdateMTMCurr(unrealizedValue, realizedValue);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION AT CO_Tick " + ex.Message + ex.StackTrace);
                }
                finally
                {
                    isCurrencyUpdated = false;
                }
            }
        }

        /// <summary>
        /// Recomputes the P&amp;L columns of one equity or futures row from the tick's last and
        /// previous-close prices and the row's quantities and averages. All writes go to a copy of
        /// ItemArray that is assigned back at the end, so an exception part way through stores none
        /// of the new values. Results are rounded to two places.
        /// </summary>
        private void EF_ProcessCalculatedField(DataRow dr, Tick tick)
        {
            if (dr == null || tick == null)
                return;
            object[] row = dr.ItemArray;
            cfQty = netQty = buyQty = sellQty = squareOffQty = 0;
            avgOpenPrice = buyAvgPrice = sellAvgPrice = prevClose = unrealizedPL = 0;
            realizedPL = ltp = mtom = cfPL = cfSquareOffPL = cfOpenPL = 0;

            // These stay zero when reading the tick prices fails; that failure is logged and the
            // calculation then goes on with zero prices.
            decimal lastPrice = 0, closePrice = 0;
            try
            {
                cfPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.CFRate]));
                try
                {
                    float ft = tick.LTPrice;
                    lastPrice = decimal.Parse(ft.ToString());
                    // When TokenManager returns a nonzero multiplier for the value in cell 2, the
                    // previous close is scaled by it, and a zero multiplier leaves the close as
                    // sent. The last price is not scaled.
                    decimal priceMultiplier = TokenManager.GetPriceMultiplier(Constants.ServerSegments.NFNet_Equity, Convert.ToString(row[2]));
                    if (priceMultiplier != decimal.Zero)
                    {
                        ft = tick.PrevDayClose;
                        closePrice = decimal.Parse(ft.ToString()) * priceMultiplier;
                    }
                    else
                    {
                        ft = tick.PrevDayClose;
                        closePrice = decimal.Parse(ft.ToString());
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION TickToDecimal " + ex.Message + " Exception: " + ex.StackTrace);
                }
                cfQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.CFQty]));
                netQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.NetQty]));
                buyQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.BuyQty]));
                sellQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.SellQty]));
                ltp = lastPrice;
                prevClose = closePrice;
                buyAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.BuyAvgRate]));
                sellAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.SellAvgRate]));
                row[ColumnIndex(NFNetPositionColumn.LTP)] = ltp;
                row[ColumnIndex(NFNetPositionColumn.PrevClose)] = closePrice;
                // Long or flat position. When netQty is at most buyQty, the whole open quantity is
                // priced at the buy average.
                if (netQty >= 0)
                {
                    if (netQty <= buyQty)
                    {
                        avgOpenPrice = buyAvgPrice;
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty, 2);
                    }
                    else
                    {
                        // Otherwise the part above buyQty is priced at the previous close and
                        // blended in. Example: net 100, buy 60 at 200 and close 190 give (12000 +
                        // 7600) / 100 = 196, and an LTP of 205 makes unrealized (205 - 196) * 100
                        // = 900. A non-positive numerator sets the average to zero.
                        if (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose > decimal.Zero)
                            avgOpenPrice = (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose) / netQty;
                        else
                            avgOpenPrice = decimal.Zero;
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty, 2);
                    }
                }
                else if (Math.Abs(netQty) <= Math.Abs(sellQty))
                {
                    // Short position covered by sells: priced at the sell average. Because netQty
                    // is negative, a price below the average gives a gain, e.g. net -30 sold at
                    // 150 with LTP 145 gives (145 - 150) * -30 = 150.
                    avgOpenPrice = sellAvgPrice;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty, 2);
                }
                else
                {
                    // Short beyond sellQty: the extra quantity is priced at the previous close.
                    // Example: net -80, sell 30 at 150 and close 155 give (4500 + 7750) / 80 =
                    // 153.125, and LTP 150 gives (150 - 153.125) * -80 = 250.
                    if (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose > decimal.Zero)
                        avgOpenPrice = (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose) / Math.Abs(netQty);
                    else
                        avgOpenPrice = decimal.Zero;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty, 2);
                }
                row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)] = unrealizedPL.ToString();
                // CF P&L values the CF quantity from CFRate to the previous close: CF qty 50,
                // CFRate 180 and close 190 give 500. A negative CF quantity turns a rise into a
                // loss.
                cfPL = Math.Round((closePrice - cfPrice) * cfQty, 2);
                row[ColumnIndex(NFNetPositionColumn.CFPL)] = cfPL.ToString();
                // Positive CF quantity: squareOffQty is the sold quantity set against CF plus
                // bought units, capped by sellQty. Example: CF 50, buy 60 at 200, sell 80 at 210
                // and close 190 give min(110, 80) = 80.
                if (cfQty > 0)
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty + buyQty), Math.Abs(sellQty));
                    // When squareOffQty covers the CF quantity, the CF part is costed at the
                    // previous close and the rest at the buy average: 80 * 210 - (50 * 190 + 30 *
                    // 200) = 1300. Otherwise all sells are set against squareOffQty at the
                    // previous close; CF 50, no buys and sell 20 at 210 give 20 * 210 - 20 * 190 =
                    // 400.
                    if (squareOffQty >= Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(squareOffQty) * sellAvgPrice - (Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * buyAvgPrice), 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(sellQty) * sellAvgPrice - Math.Abs(squareOffQty) * prevClose, 2);
                    // CF square-off P&L is zero when squareOffQty exceeds the CF quantity or CF
                    // P&L is zero; otherwise the unsquared CF part is valued from CFRate to close.
                    // In the 400 example that is (50 - 20) * (190 - 180) = 300, so CF open P&L is
                    // 500 - 300 = 200.
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = decimal.Zero;
                    else
                        cfSquareOffPL = (cfQty - squareOffQty) * (closePrice - cfPrice);
                    row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                    cfOpenPL = cfPL - cfSquareOffPL;
                    row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                }
                else
                {
                    // Zero or negative CF quantity: the roles flip, with bought units set against
                    // CF plus sold units. A flat CF leaves the plain day trade: CF 0, buy 40 at
                    // 100 and sell 30 at 110 give squareOffQty 30 and realized 30 * 110 - 30 * 100
                    // = 300.
                    squareOffQty = Math.Min(Math.Abs(cfQty) + Math.Abs(sellQty), Math.Abs(buyQty));
                    if (Math.Abs(squareOffQty) >= Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * sellAvgPrice - Math.Abs(squareOffQty) * buyAvgPrice, 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(squareOffQty) * prevClose - Math.Abs(buyQty) * buyAvgPrice, 2);
                    // (-cfPrice) - (-closePrice) equals closePrice - cfPrice, applied here to the
                    // unsquared CF quantity.
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = decimal.Zero;
                    else
                        cfSquareOffPL = (Math.Abs(cfQty) - Math.Abs(squareOffQty)) * ((-cfPrice) - (-closePrice));
                    row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                    cfOpenPL = cfPL - cfSquareOffPL;
                    row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                }
                row[ColumnIndex(NFNetPositionColumn.RealizedPL)] = realizedPL.ToString();
                // MTM adds CF open P&L and realized P&L: 200 + 400 = 600 in the CF 50 example with
                // 20 sold.
                mtom = Math.Round(cfOpenPL + realizedPL, 2);
                row[ColumnIndex(NFNetPositionColumn.MTM)] = mtom.ToString();
                // Net unrealized reads the unrealized value back from the copied row, where it was
                // stored as a string, and adds the CF square-off P&L.
                decimal netUnrealizedPL = Math.Round(Convert.ToDecimal(Convert.ToString(row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)])) + cfSquareOffPL, 2);
                row[ColumnIndex(NFNetPositionColumn.NetUnrealizedPL)] = netUnrealizedPL.ToString();
                row[ColumnIndex(NFNetPositionColumn.BuyValue)] = buyQty * buyAvgPrice;
                row[ColumnIndex(NFNetPositionColumn.SellValue)] = sellQty * sellAvgPrice;
                // One assignment writes all computed cells back; ItemArray converts each value to
                // its column type and throws if one does not convert, which the catch logs.
                dr.ItemArray = row;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION EF_ProcessCalculatedField " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same position arithmetic as EF_ProcessCalculatedField, applied to option rows, with
        /// three differences: a zero last price falls back to the previous close, the previous
        /// close is not scaled by TokenManager, and the P&amp;L figures are scaled by the scrip
        /// master's Multiplier.
        /// </summary>
        private void OP_ProcessCalculatedField(DataRow dr, Tick tick)
        {
            if (dr == null || tick == null)
                return;
            object[] row = dr.ItemArray;
            cfQty = netQty = buyQty = sellQty = squareOffQty = 0;
            avgOpenPrice = buyAvgPrice = sellAvgPrice = prevClose = unrealizedPL = 0;
            realizedPL = ltp = mtom = cfPL = cfSquareOffPL = cfOpenPL = 0;

            decimal lastPrice = 0, closePrice = 0;
            try
            {
                cfPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.CFRate]));
                CommScripMaster oCommScripMaster;
                try
                {
                    float ft = tick.LTPrice;
                    lastPrice = decimal.Parse(ft.ToString());
                    ft = tick.PrevDayClose;
                    closePrice = decimal.Parse(ft.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION TickToDecimal " + ex.Message + " Exception: " + ex.StackTrace);
                }
                cfQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.CFQty]));
                netQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.NetQty]));
                buyQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.BuyQty]));
                sellQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.SellQty]));
                ltp = lastPrice;
                cfPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.CFRate]));
                prevClose = closePrice;
                buyAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.BuyAvgRate]));
                sellAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.SellAvgRate]));
                // A zero last price is replaced by the previous close both in the row and in the
                // calculation, so unrealized P&L is then measured against the previous close.
                if (ltp != decimal.Zero)
                {
                    row[ColumnIndex(NFNetPositionColumn.LTP)] = ltp;
                }
                else
                {
                    row[ColumnIndex(NFNetPositionColumn.LTP)] = closePrice;
                    ltp = closePrice;
                }
                row[ColumnIndex(NFNetPositionColumn.PrevClose)] = closePrice;
                // The scrip master is looked up by the tick's exchange code and the row's scrip
                // code; when none is found, or it is not a CommScripMaster, the method returns
                // before assigning the copy back, so even the LTP and previous close set above are
                // not stored.
                oCommScripMaster = MarketData.FetchScrip(tick.ExchCode, Convert.ToString(dr[NFNetPositionColumn.ScripCode])) as CommScripMaster;
                if (oCommScripMaster == null)
                    return;
                if (netQty >= 0)
                {
                    if (netQty <= buyQty)
                    {
                        avgOpenPrice = buyAvgPrice;
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                    }
                    else
                    {
                        if (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose > decimal.Zero)
                            avgOpenPrice = (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose) / netQty;
                        else
                            avgOpenPrice = decimal.Zero;
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                    }
                }
                else if (Math.Abs(netQty) <= Math.Abs(sellQty))
                {
                    avgOpenPrice = sellAvgPrice;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                }
                else
                {
                    if (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose > decimal.Zero)
                        avgOpenPrice = (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose) / Math.Abs(netQty);
                    else
                        avgOpenPrice = decimal.Zero;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                }
                row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)] = unrealizedPL.ToString();
                // CF P&L, unrealized and CF square-off P&L carry the master multiplier here, but
                // realizedPL stays unscaled until it is written; with Multiplier 10, for example,
                // a realizedPL of 13.5 is stored and added to MTM as 135.
                cfPL = Math.Round((closePrice - cfPrice) * cfQty * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                row[ColumnIndex(NFNetPositionColumn.CFPL)] = cfPL.ToString();
                if (cfQty > 0)
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty + buyQty), Math.Abs(sellQty));
                    if (squareOffQty >= Math.Abs(cfQty))
                        realizedPL = Math.Abs(squareOffQty) * sellAvgPrice - (Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * buyAvgPrice);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(sellQty) * sellAvgPrice - Math.Abs(squareOffQty) * prevClose, 2);
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = 0.00m;
                    else
                        cfSquareOffPL = Math.Round((cfQty - squareOffQty) * (closePrice - cfPrice) * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                }
                else
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty) + Math.Abs(sellQty), Math.Abs(buyQty));
                    if (Math.Abs(squareOffQty) >= Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * sellAvgPrice - Math.Abs(squareOffQty) * buyAvgPrice, 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round(Math.Abs(squareOffQty) * prevClose - Math.Abs(buyQty) * buyAvgPrice, 2);
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = 0.00m;
                    else
                        cfSquareOffPL = Math.Round((Math.Abs(cfQty) - Math.Abs(squareOffQty)) * ((-cfPrice) - (-closePrice)) * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                }
                row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                cfOpenPL = cfPL - cfSquareOffPL;
                row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                row[ColumnIndex(NFNetPositionColumn.RealizedPL)] = Math.Round(realizedPL * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2);
                mtom = Math.Round(cfOpenPL + Math.Round(realizedPL * Convert.ToDecimal(oCommScripMaster.Multiplier.ToString()), 2), 2);
                row[ColumnIndex(NFNetPositionColumn.MTM)] = mtom.ToString();
                decimal netUnrealizedPL = Math.Round(Convert.ToDecimal(Convert.ToString(row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)])) + cfSquareOffPL, 2);
                row[ColumnIndex(NFNetPositionColumn.NetUnrealizedPL)] = netUnrealizedPL.ToString();
                // Buy and sell values include the master multiplier as well.
                row[ColumnIndex(NFNetPositionColumn.BuyValue)] = buyQty * buyAvgPrice * (decimal)oCommScripMaster.Multiplier;
                row[ColumnIndex(NFNetPositionColumn.SellValue)] = sellQty * sellAvgPrice * (decimal)oCommScripMaster.Multiplier;
                dr.ItemArray = row;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION OP_ProcessCalculatedField " + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recalculates a currency-future row with the EF position arithmetic, scaled twice: by the
        /// scrip master's Multiplier inside each P&amp;L figure, and by the row's own Multiplier
        /// column on the stored unrealized and realized values. Prices and P&amp;L are written as
        /// strings formatted with Constants.DecimalFormat and Constants.AmountFormat.
        /// </summary>
        private void FC_ProcessCalculatedField(DataRow dr, Tick currentTick)
        {
            object[] row = dr.ItemArray;
            cfQty = netQty = buyQty = sellQty = squareOffQty = 0;
            avgOpenPrice = buyAvgPrice = sellAvgPrice = prevClose = unrealizedPL = 0;
            realizedPL = ltp = mtom = cfPL = cfSquareOffPL = cfOpenPL = 0;
            decimal lastPrice = 0, closePrice = 0;
            multiplier = decimal.One;
            try
            {
                CurrencyScripMaster oCurrencyScripMaster;
                decimal realizedValue;
                try
                {
                    cfPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.CFRate]));
                    float prcs = currentTick.LTPrice;
                    lastPrice = decimal.Parse(prcs.ToString());
                    prcs = currentTick.PrevDayClose;
                    closePrice = decimal.Parse(prcs.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION TickToDecimal " + ex.Message + " Exception: " + ex.StackTrace);
                }
                cfQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.CFQty]));
                netQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.NetQty]));
                buyQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.BuyQty]));
                sellQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.SellQty]));
                ltp = lastPrice;
                prevClose = closePrice;
                buyAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.BuyAvgRate]));
                sellAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.SellAvgRate]));
                row[ColumnIndex(NFNetPositionColumn.LTP)] = string.Format(Constants.DecimalFormat, ltp);
                row[ColumnIndex(NFNetPositionColumn.PrevClose)] = string.Format(Constants.DecimalFormat, closePrice);
                // The row multiplier is read from the row and defaults to one when the column is
                // missing; it may be the value LoadESession divided by Divisor.
                if (dr.Table.Columns.Contains(NFNetPositionColumn.Multiplier))
                {
                    multiplier = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.Multiplier]));
                }
                else
                {
                    multiplier = decimal.One;
                }
                // The master is looked up by the tick's exchange and scrip codes. The cast throws
                // InvalidCastException for a master of another type, which the catch logs; a null
                // master returns without storing anything.
                oCurrencyScripMaster = (CurrencyScripMaster)MarketData.FetchScrip(currentTick.ExchCode, currentTick.ScripCode);
                if (oCurrencyScripMaster == null)
                    return;
                if (netQty >= 0)
                {
                    if (netQty <= buyQty)
                    {
                        avgOpenPrice = buyAvgPrice;
                        // Example: master Multiplier 1000, net 10 bought at 82.50 and LTP 82.75
                        // give 0.25 * 10 * 1000 = 2500 before the row multiplier is applied.
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                    }
                    else
                    {
                        if (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose > decimal.Zero)
                            avgOpenPrice = (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose) / netQty;
                        else
                            avgOpenPrice = decimal.Zero;
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                    }
                }
                else if (Math.Abs(netQty) <= Math.Abs(sellQty))
                {
                    avgOpenPrice = sellAvgPrice;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                }
                else
                {
                    if (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose > decimal.Zero)
                        avgOpenPrice = (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose) / Math.Abs(netQty);
                    else
                        avgOpenPrice = decimal.Zero;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                }
                // The row multiplier is applied only to the stored unrealized and realized values;
                // cfPL, cfSquareOffPL and cfOpenPL carry the master multiplier alone.
                row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)] = string.Format(Constants.AmountFormat, unrealizedPL * multiplier);
                cfPL = Math.Round((closePrice - cfPrice) * cfQty * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                row[ColumnIndex(NFNetPositionColumn.CFPL)] = cfPL.ToString();
                if (cfQty > 0)
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty + buyQty), Math.Abs(sellQty));
                    if (squareOffQty >= Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(squareOffQty) * sellAvgPrice - (Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * buyAvgPrice)) * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(sellQty) * sellAvgPrice - Math.Abs(squareOffQty) * prevClose) * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = decimal.Zero;
                    else
                        cfSquareOffPL = (cfQty - squareOffQty) * (closePrice - cfPrice) * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString());
                    row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                    cfOpenPL = cfPL - cfSquareOffPL;
                    row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                }
                else
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty) + Math.Abs(sellQty), Math.Abs(buyQty));
                    if (Math.Abs(squareOffQty) >= Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * sellAvgPrice - Math.Abs(squareOffQty) * buyAvgPrice) * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(squareOffQty) * prevClose - Math.Abs(buyQty) * buyAvgPrice) * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString()), 2);
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = decimal.Zero;
                    else
                        cfSquareOffPL = (Math.Abs(cfQty) - Math.Abs(squareOffQty)) * ((-cfPrice) - (-closePrice)) * Convert.ToDecimal(oCurrencyScripMaster.Multiplier.ToString());
                    row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                    cfOpenPL = cfPL - cfSquareOffPL;
                    row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                }
                // MTM combines CF open P&L with the realized value after the row multiplier, e.g.
                // CF open 120 and realized 2500 with row multiplier 1 give 2620.
                realizedValue = realizedPL * multiplier;
                row[ColumnIndex(NFNetPositionColumn.RealizedPL)] = string.Format(Constants.AmountFormat, realizedValue);
                mtom = Math.Round(cfOpenPL + realizedValue, 2);
                row[ColumnIndex(NFNetPositionColumn.MTM)] = string.Format(Constants.AmountFormat, mtom);
                // Net unrealized parses the formatted unrealized string back, so it includes the
                // row multiplier and any rounding by AmountFormat, then adds cfSquareOffPL, which
                // has no row multiplier.
                row[ColumnIndex(NFNetPositionColumn.NetUnrealizedPL)] = string.Format(Constants.AmountFormat, Math.Round(Convert.ToDecimal(Convert.ToString(row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)])) + cfSquareOffPL, 2));
                // Buy and sell values use the master multiplier but not the row multiplier.
                row[ColumnIndex(NFNetPositionColumn.BuyValue)] = buyQty * buyAvgPrice * (decimal)oCurrencyScripMaster.Multiplier;
                row[ColumnIndex(NFNetPositionColumn.SellValue)] = sellQty * sellAvgPrice * (decimal)oCurrencyScripMaster.Multiplier;
                dr.ItemArray = row;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION FC_ProcessCalculatedField" + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recalculates a currency-option row like FC_ProcessCalculatedField, but every P&amp;L
        /// figure is also multiplied by the master's LotSize; the buy and sell values at the end
        /// use the master multiplier without LotSize.
        /// </summary>
        private void CO_ProcessCalculatedField(DataRow dr, Tick currentTick)
        {
            object[] row = dr.ItemArray;
            cfQty = netQty = buyQty = sellQty = squareOffQty = 0;
            avgOpenPrice = buyAvgPrice = sellAvgPrice = prevClose = unrealizedPL = 0;
            realizedPL = ltp = mtom = cfPL = cfSquareOffPL = cfOpenPL = 0;
            decimal lastPrice = 0, closePrice = 0;
            multiplier = decimal.One;
            try
            {
                CurrencyScripMaster oOptionScripMaster;
                decimal realizedValue;
                try
                {
                    cfPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.CFRate]));
                    float prcs = currentTick.LTPrice;
                    lastPrice = decimal.Parse(prcs.ToString());
                    prcs = currentTick.PrevDayClose;
                    closePrice = decimal.Parse(prcs.ToString());
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION TickToDecimal " + ex.Message + " Exception: " + ex.StackTrace);
                }
                cfQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.CFQty]));
                netQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.NetQty]));
                buyQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.BuyQty]));
                sellQty = Convert.ToInt64(Convert.ToString(dr[NFNetPositionColumn.SellQty]));
                ltp = lastPrice;
                prevClose = closePrice;
                buyAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.BuyAvgRate]));
                sellAvgPrice = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.SellAvgRate]));
                row[ColumnIndex(NFNetPositionColumn.LTP)] = string.Format(Constants.DecimalFormat, ltp);
                row[ColumnIndex(NFNetPositionColumn.PrevClose)] = string.Format(Constants.DecimalFormat, closePrice);
                if (dr.Table.Columns.Contains(NFNetPositionColumn.Multiplier))
                {
                    multiplier = Convert.ToDecimal(Convert.ToString(dr[NFNetPositionColumn.Multiplier]));
                }
                else
                {
                    multiplier = decimal.One;
                }
                // Looked up by the tick's codes and cast to CurrencyScripMaster as in the future
                // calculator; a null master returns and leaves the row unchanged.
                oOptionScripMaster = (CurrencyScripMaster)MarketData.FetchScrip(currentTick.ExchCode, currentTick.ScripCode);
                if (oOptionScripMaster == null)
                    return;
                if (netQty >= 0)
                {
                    if (netQty <= buyQty)
                    {
                        avgOpenPrice = buyAvgPrice;
                        // Example: LotSize 1000, Multiplier 1, net 2 bought at 0.30 and LTP 0.35
                        // give 0.05 * 2 * 1000 * 1 = 100.
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                    }
                    else
                    {
                        if (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose > decimal.Zero)
                            avgOpenPrice = (buyQty * buyAvgPrice + (netQty - buyQty) * prevClose) / netQty;
                        else
                            avgOpenPrice = decimal.Zero;
                        unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                    }
                }
                else if (Math.Abs(netQty) <= Math.Abs(sellQty))
                {
                    avgOpenPrice = sellAvgPrice;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                }
                else
                {
                    if (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose > decimal.Zero)
                        avgOpenPrice = (Math.Abs(sellQty) * sellAvgPrice + (Math.Abs(netQty) - Math.Abs(sellQty)) * prevClose) / Math.Abs(netQty);
                    else
                        avgOpenPrice = decimal.Zero;
                    unrealizedPL = Math.Round((ltp - avgOpenPrice) * netQty * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                }
                row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)] = string.Format(Constants.AmountFormat, unrealizedPL * multiplier);
                // CF P&L multiplies by LotSize and Multiplier as well: CF 2, CFRate 0.25 and close
                // 0.30 give 0.05 * 1000 * 2 = 100.
                cfPL = Math.Round((closePrice - cfPrice) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()) * cfQty, 2);
                row[ColumnIndex(NFNetPositionColumn.CFPL)] = cfPL.ToString();
                if (cfQty > 0)
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty + buyQty), Math.Abs(sellQty));
                    if (squareOffQty >= Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(squareOffQty) * sellAvgPrice - (Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * buyAvgPrice)) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(sellQty) * sellAvgPrice - Math.Abs(squareOffQty) * prevClose) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = decimal.Zero;
                    else
                        cfSquareOffPL = (cfQty - squareOffQty) * (closePrice - cfPrice) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString());
                    row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                    cfOpenPL = cfPL - cfSquareOffPL;
                    row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                }
                else
                {
                    squareOffQty = Math.Min(Math.Abs(cfQty) + Math.Abs(sellQty), Math.Abs(buyQty));
                    if (Math.Abs(squareOffQty) >= Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(cfQty) * prevClose + (Math.Abs(squareOffQty) - Math.Abs(cfQty)) * sellAvgPrice - Math.Abs(squareOffQty) * buyAvgPrice) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                    else if (Math.Abs(squareOffQty) < Math.Abs(cfQty))
                        realizedPL = Math.Round((Math.Abs(squareOffQty) * prevClose - Math.Abs(buyQty) * buyAvgPrice) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString()), 2);
                    if (squareOffQty > Math.Abs(cfQty) || cfPL == decimal.Zero)
                        cfSquareOffPL = decimal.Zero;
                    else
                        cfSquareOffPL = (Math.Abs(cfQty) - Math.Abs(squareOffQty)) * ((-cfPrice) - (-closePrice)) * oOptionScripMaster.LotSize * Convert.ToDecimal(oOptionScripMaster.Multiplier.ToString());
                    row[ColumnIndex(NFNetPositionColumn.CFSquareOffPL)] = cfSquareOffPL.ToString();
                    cfOpenPL = cfPL - cfSquareOffPL;
                    row[ColumnIndex(NFNetPositionColumn.CFOpenPL)] = cfOpenPL.ToString();
                }
                // The row multiplier applies to the realized value here too, and MTM adds the
                // result to CF open P&L.
                realizedValue = realizedPL * multiplier;
                row[ColumnIndex(NFNetPositionColumn.RealizedPL)] = string.Format(Constants.AmountFormat, realizedValue);
                mtom = Math.Round(cfOpenPL + realizedValue, 2);
                row[ColumnIndex(NFNetPositionColumn.MTM)] = string.Format(Constants.AmountFormat, mtom);
                row[ColumnIndex(NFNetPositionColumn.NetUnrealizedPL)] = string.Format(Constants.AmountFormat, Math.Round(Convert.ToDecimal(Convert.ToString(row[ColumnIndex(NFNetPositionColumn.UnrealizedPL)])) + cfSquareOffPL, 2));
                // Buy and sell values leave LotSize out.
                row[ColumnIndex(NFNetPositionColumn.BuyValue)] = buyQty * buyAvgPrice * (decimal)oOptionScripMaster.Multiplier;
                row[ColumnIndex(NFNetPositionColumn.SellValue)] = sellQty * sellAvgPrice * (decimal)oOptionScripMaster.Multiplier;
                dr.ItemArray = row;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(this, "EXCEPTION IN CALCULATION CO_ProcessCalculatedField" + ex.Message + " StackTrace: " + ex.StackTrace);
            }
        }
        #endregion

        #region GetReport Override
        /// <summary>
        /// Returns the live table itself for NFNetPosition and null for any other report; ticks and
        /// merges keep changing that table under its own lock after it is handed out.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            try
            {
                if (reportName == ReportsName.NFNetPosition)
                {
                    return dtNFNetPostionReport;
                }
                return null;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteLog(GeneralEvents.Reference, "EXCEPTION AT GetReport of Net Position ", ex.Message + " StackTrace: " + ex.StackTrace);
                return null;
            }
        }
        #endregion

        /// <summary>
        /// Replays queued data pages through ProcessReport while holding the queue lock.
        /// isDtCreated is already set by then, so each page takes the data path and its rows are
        /// counted now. ProcessReport catches its own exceptions, and the finally block empties the
        /// queue in any case, so no page is replayed twice.
        /// </summary>
        private void UpdateReceivedRecord()
        {
            lock (eventReports)
            {
                try
                {
                    foreach (string[] eventReport in eventReports)
                    {
                        ProcessReport(eventReport, ReportsName.None);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteLog(this, "EXCEPTION AT UpdateReceivedRecord of Net Position " + ex.Message + " StackTrace: " + ex.StackTrace);
                }
                finally
                {
                    if (eventReports != null)
                    {
                        eventReports.Clear();
                    }
                }
            }
        }
    }
}
