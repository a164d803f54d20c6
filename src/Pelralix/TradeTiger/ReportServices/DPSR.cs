/*
 * Builds the DPSR report table from paged report replies and keeps it current afterwards.
 * ProcessReport learns the column layout from a "5001" header page and splits each later record at
 * the (char)17 mark into a staging table, dtDPSRReportTemp. That table is merged into dtDPSRReport
 * in batches and when the last page arrives. Data pages that come before the header are queued in
 * XMLlist and replayed once the header is handled. After a download, rows with units are shared as
 * EMF-to-DP lines and their scrips are subscribed for prices. Confirmations then patch single
 * rows, price ticks recompute the derived columns, and news updates fill MarketNews.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Dynamic;
using System.Linq;
using System.Windows;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using Pelralix.TradeTiger.TS.Equity;


namespace Pelralix.TradeTiger.ReportServices
{
    public partial class DPSR : PreRequest
    {
        /// <summary>
        /// This is set once a "5001" header page has been handled, and cleared again when a
        /// single-series download completes. While it is false, data pages are queued in XMLlist
        /// rather than parsed, since the column layout is not known yet.
        /// </summary>
        /// <summary>
        /// The mark that ends a record (and the header) in a DPSR reply, with the two characters
        /// after it; the order report's DPSR reads the same reply with (char)17.
        /// </summary>
        private const char StatusCode = (char)17;
        /// <summary>
        /// ProcessXMLDATA replays queued pages only after this flag is true, so those pages take
        /// the parsing path in ProcessReport rather than being queued again.
        /// </summary>
        private bool newsRefreshed;
        /// <summary>
        /// Holds raw pages that arrive before the header, in arrival order. Every access locks the
        /// list itself, and ProcessXMLDATA empties it after replaying.
        /// </summary>
        private List<string[]> XMLlist = new List<string[]>();
        /// <summary>
        /// These four lists are set by SortMktNews from the store last passed to UpdateMKTNews, and
        /// GetEvents reads them. Each stays null until a store with a matching key arrives, and a
        /// later store without that key leaves the old list in place.
        /// </summary>
        private List<MarketWatchItem> generalNews = null;
        private List<MarketWatchItem> corporateNews = null;
        private List<MarketWatchItem> resultNews = null;
        private List<MarketWatchItem> dividendNews = null;

        public DPSR()
        {
        }
        public IEnumerable<string> GetDPSRScript
        {
            get
            {
                return GetDPSRScripList().AsEnumerable();
            }
        }

        #region Process Report

        /// <summary>
        /// Handles one page of a DPSR reply. It checks the header and adds the page's record count
        /// to a running total. A header page fixes the columns, and a data page is either parsed or
        /// queued. Every record found goes into dtDPSRReportTemp. Once the running total reaches
        /// TotalRecords, it flushes, publishes and shares the result and resets the counters for
        /// the next request.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            OrderReportHeader orderReportHeader = null;
            try
            {
                // This is a shared field holding the index of the first field in fetchData that
                // has not been parsed yet. Both parsing loops below read it and move it forward.
                dataColumnNunmberStart = 0;
                orderReportHeader = new OrderReportHeader(fetchData);
                // A RequestId without '$' splits into one part and is handled as a single-series
                // request, which gets the full completion path below. For example, "R1$2" gives
                // two parts and skips that path.
                var totalRecordInSeries = orderReportHeader.RequestId.Split('$');
                // Replies whose RequestId does not match the current DPSR request are dropped
                // before any counter or table changes.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.DPSR, orderReportHeader.RequestId))
                {
                    return;
                }
                // rowData is reused from earlier pages, so it must be emptied before a header page
                // fills it with column names.
                rowData.Clear();
                object[] columnValues = null;
                object[] orderValues = null;
                // MemRequestRecords is the number of records in this page, and TotalRecords is the
                // number expected for the whole request. Text that is not numeric makes
                // Convert.ToInt32 throw, and the outer catch then marks the report as an error.
                var intRequestRecords = Convert.ToInt32(orderReportHeader.MemRequestRecords);
                var totalRecords = Convert.ToInt32(orderReportHeader.TotalRecords);

                // When ErrorCode is "4900", the page is treated as a finished download with no
                // data, and the exchange request is sent again at once. Counters and tables are
                // left unchanged.
                if (orderReportHeader.ErrorCode.TrimEnd().Equals("4900"))
                {
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    isRequestDownloaded = ReportRequest.InProgress;
                    RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    return;
                }

                // This is a running total across pages. For example, pages of 200, 200 and 100
                // against a total of 500 give 200, 400 and 500, and the third page reaches the
                // completion check.
                totalCrntRecdCountNCDpsr += intRequestRecords;

                // Pages that would push the count past TotalRecords are skipped. They still reach
                // the completion check below.
                if (totalCrntRecdCountNCDpsr <= totalRecords)
                {
                    // A header page carries "5001" at field 9. Every other page is read as data.
                    if (fetchData[9].Equals("5001"))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;

                        // Collects header fields from index 9 onward, so "5001" itself becomes
                        // rowData's first entry. It stops at the field that carries the mark.
                        for (var cnt = dataColumnNunmberStart; cnt < fetchData.Length; cnt++)
                        {
                            if (fetchData[cnt].IndexOf(StatusCode) < 0)
                            {
                                rowData.Add(fetchData[cnt].TrimEnd());
                                recordcount++;
                            }
                            else
                            {
                                // Remove(index, 3) drops the mark and the two characters after it.
                                // For example, "Units" followed by the mark and two characters
                                // becomes "Units". If fewer than two characters follow the mark,
                                // Remove throws and the outer catch handles the page.
                                var strValueData = fetchData[cnt].Remove(fetchData[cnt].IndexOf(StatusCode), 3);
                                rowData.Add(strValueData);
                                recordcount++;
                                // The column names are set before GridViewFormation builds the
                                // grid from them. The start index then moves past the whole
                                // header. For example, 20 header fields starting at index 9 put
                                // the first record at index 29.
                                ReportsColumnMapping.Instance.SetDPSRColumns(rowData);
                                GridViewFormation(ReportsName.DPSR);
                                dataColumnNunmberStart = dataColumnNunmberStart + rowData.Count();
                                break;
                            }
                        }

                        // This is set before the replay below, so queued pages are parsed rather
                        // than queued again.
                        newsRefreshed = true;
                        if (XMLlist.Count > 0)
                        {
                            // Each replayed page runs ProcessReport again and overwrites the
                            // shared start index. Restoring it lets the loop after this branch
                            // read the records that follow the header in this same page.
                            var headerRecordStart = dataColumnNunmberStart;
                            ProcessXMLDATA();
                            dataColumnNunmberStart = headerRecordStart;
                        }
                    }
                    else
                    {
                        if (!newsRefreshed)
                        {
                            // The page's count is taken back out of the total because
                            // ProcessXMLDATA replays it later, and the count is added again then.
                            // Without this, the page would be counted twice.
                            totalCrntRecdCountNCDpsr -= intRequestRecords;
                            lock (XMLlist)
                            {
                                XMLlist.Add(fetchData);
                            }
                            Logger.Logger.WriteLog(this, "DPSR data queued until news refresh");
                            return;
                        }
                        // j is the column position inside the current record. It goes back to 0
                        // after each field that carries the mark.
                        int j = 0;
                        dataColumnNunmberStart = 9;
                        // recordcount is the number of columns, and it is used as the step from
                        // one record to the next in fetchData.
                        recordcount = ReportsColumnMapping.Instance.DPSRColumns.Length;
                        // The same array is refilled for every record. Rows.Add(object[]) copies
                        // the values into a new DataRow, so rows already added are not changed by
                        // the next record.
                        columnValues = new object[ReportsColumnMapping.Instance.DPSRColumns.Length];

                        for (var cnt = dataColumnNunmberStart; cnt < fetchData.Length; cnt++)
                        {
                            if (fetchData[cnt].IndexOf(StatusCode) < 0)
                            {
                                // Blank fields get Constants.NotAvailable, so later TrimEnd and Convert
                                // calls never see an empty cell.
                                if (!string.IsNullOrEmpty(fetchData[cnt].TrimEnd()))
                                    columnValues[j] = fetchData[cnt].TrimEnd();
                                else
                                    columnValues[j] = Constants.NotAvailable;
                                j++;

                            }
                            else
                            {
                                // The field with the mark is the last column of a record. It is
                                // stored, j is reset, and the start index moves forward by one
                                // record's width.
                                var strValueData = fetchData[cnt].Remove(fetchData[cnt].IndexOf(StatusCode), 3);
                                if (!string.IsNullOrEmpty(strValueData))
                                    columnValues[j] = strValueData.TrimEnd();
                                else
                                    columnValues[j] = Constants.NotAvailable;
                                j++;
                                j = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                // This is the same lock WriteOrderInTable takes before it copies
                                // and clears the staging table, so a record is never added halfway
                                // through that copy.
                                lock (dtDPSRReportTemp)
                                {
                                    // Column 3 is the exchange. A dual-listed scrip (column 2)
                                    // keeps its own exchange. Any other scrip becomes "NSE" when
                                    // NCStatus is not None, and otherwise keeps the received value
                                    // untrimmed.
                                    columnValues[3] = MarketWatchItem.IsDualListed(Convert.ToString(columnValues[2]).TrimEnd())
                                        ? Convert.ToString(columnValues[3]).TrimEnd()
                                        : (UserInfo.NCStatus != Constants.TradeStatus.None) ? "NSE" : columnValues[3];
                                    // BackOffice users keep only records whose column 0 equals
                                    // Constants.UserID. Every other user type keeps every record.
                                    // In both cases, a record whose (scrip, exchange) key is
                                    // already staged is dropped, so the first copy wins.
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.BackOffice:
                                            {
                                                // Rows.Contains with two values looks up the staging
                                                // table's primary key, so that table must have a
                                                // two-column key matching columns 2 and 3.
                                                if (!dtDPSRReportTemp.Rows.Contains(new object[] { Convert.ToString(columnValues[2]).TrimEnd(), Convert.ToString(columnValues[3]).TrimEnd() }))
                                                {
                                                    if (Convert.ToString(columnValues[0]).TrimEnd() == Constants.UserID)
                                                    {
                                                        dtDPSRReportTemp.Rows.Add(columnValues);
                                                    }
                                                }
                                            }
                                            break;
                                        case Constants.User.Branch:
                                        case Constants.User.DP:
                                        case Constants.User.MobileDP:
                                        default:
                                            {
                                                if (!dtDPSRReportTemp.Rows.Contains(new object[] { Convert.ToString(columnValues[2]).TrimEnd(), Convert.ToString(columnValues[3]).TrimEnd() }))
                                                {
                                                    dtDPSRReportTemp.Rows.Add(columnValues);
                                                }
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        // Staged rows are flushed in batches. For example, pages of 150 and 150
                        // make 300, which is at least 200, so the rows are merged and the batch
                        // count goes back to 0.
                        TemptotalCrntRecdCountDpsr += intRequestRecords;
                        if (TemptotalCrntRecdCountDpsr >= 200)
                        {
                            WriteOrderInTable(totalRecords);
                        }
                    }

                    // This loop reads whatever lies after the current start index. On a header
                    // page, that is the records following the header. On a data page, the loop
                    // above has already reached the end. For example, 9 + 2 records × 20 columns =
                    // 49, and with 49 fields nothing more is read.
                    recordcount = ReportsColumnMapping.Instance.DPSRColumns.Length;
                    orderValues = new object[ReportsColumnMapping.Instance.DPSRColumns.Length];
                    int i = 0;

                    for (var cnt = dataColumnNunmberStart; cnt < fetchData.Length; cnt++)
                    {
                        if (fetchData[cnt].IndexOf(StatusCode) < 0)
                        {
                            if (!string.IsNullOrEmpty(fetchData[cnt].TrimEnd()))
                                orderValues[i] = fetchData[cnt].TrimEnd();
                            else
                                orderValues[i] = Constants.NotAvailable;
                            i++;

                        }
                        else
                        {
                            var strValueData = fetchData[cnt].Remove(fetchData[cnt].IndexOf(StatusCode), 3);
                            if (!string.IsNullOrEmpty(strValueData))
                                orderValues[i] = strValueData.TrimEnd();
                            else
                                orderValues[i] = Constants.NotAvailable;
                            i++;
                            // The record is complete here. The column index resets and the start
                            // index moves by one record width, the same as in the data-page loop.
                            i = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                            lock (dtDPSRReportTemp)
                            {
                                // The rule matches the data-page loop, except that a
                                // non-dual-listed scrip with NCStatus None keeps a trimmed
                                // exchange value here.
                                orderValues[3] = MarketWatchItem.IsDualListed(Convert.ToString(orderValues[2]).TrimEnd()) ? Convert.ToString(orderValues[3]).TrimEnd() :
                                    (UserInfo.NCStatus != Constants.TradeStatus.None) ? "NSE" : Convert.ToString(orderValues[3]).TrimEnd();
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.BackOffice:
                                        {
                                            if (!dtDPSRReportTemp.Rows.Contains(new object[] { Convert.ToString(orderValues[2]).TrimEnd(), Convert.ToString(orderValues[3]).TrimEnd() }))
                                            {
                                                if (Convert.ToString(orderValues[0]).TrimEnd() == Constants.UserID)
                                                {
                                                    dtDPSRReportTemp.Rows.Add(orderValues);
                                                }
                                            }
                                        }
                                        break;
                                    case Constants.User.Branch:
                                    case Constants.User.DP:
                                    case Constants.User.MobileDP:
                                    default:
                                        {
                                            if (!dtDPSRReportTemp.Rows.Contains(new object[] { Convert.ToString(orderValues[2]).TrimEnd(), Convert.ToString(orderValues[3]).TrimEnd() }))
                                            {
                                                dtDPSRReportTemp.Rows.Add(orderValues);
                                            }
                                        }
                                        break;
                                }
                            }

                        }
                    }
                }

                // Reaching or passing the total marks the last page, so a count that overshoots
                // because of duplicate pages still completes and resets here.
                if (totalCrntRecdCountNCDpsr >= totalRecords)
                {
                    // Both counters are reset before the remaining steps, so a later failure in
                    // this block still leaves the next request starting from zero.
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    totalCrntRecdCountNCDpsr = TemptotalCrntRecdCountDpsr = 0;

                    // When the RequestId contains '$', this block is skipped. Rows below the 200
                    // batch size stay in dtDPSRReportTemp, and the sharing code reads that table
                    // instead.
                    if (totalRecordInSeries.Length == 1)
                    {
                        // Clearing the flag makes the next download's data pages wait for a new
                        // header.
                        newsRefreshed = false;
                        WriteOrderInTable(totalRecords);
                        GC.Collect();

                        // DataCompleted gets a copy taken under the lock, so later merges,
                        // confirmations and price ticks do not change what it received.
                        DataTable dtDPSRReportData = null;
                        lock (dtDPSRReport)
                        {
                            dtDPSRReportData = dtDPSRReport.Copy();
                        }
                        ReportsUtility.DataCompleted(ReportsName.DPSR, dtDPSRReportData);
                        RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.DPSR, Constants.ReportStatus.Completed);

                        ReportsUtility.RemoveLastReportReq(ReportsName.DPSR);

                        // Prices are subscribed only for BackOffice users, or for Branch users
                        // with advance orders off and the dynamic cash PB setting present and
                        // true. The subscription is also skipped when the table has more rows than
                        // Constants.MarketWatchScripLimit.
                        if ((UserInfo.UserId == Constants.User.BackOffice) || ((UserInfo.UserId == Constants.User.Branch) && AdminSettings.Reference.IsAdvanceOrderEnabled == false && AdminSettings.Reference.IsDynCashRptEnablePB.HasValue && AdminSettings.Reference.IsDynCashRptEnablePB.Value))
                        {
                            if (dtDPSRReport.Rows.Count <= Constants.MarketWatchScripLimit)
                            {
                                RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.DpsrReport, true);
                            }
                        }
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnDynaColo();
                    }

                    #region Sharing Data
                    try
                    {
                        if (Segregation.IsEMFEnabled)
                        {
                            if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail != null)
                            {
                                if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
                                {
                                    // Earlier DPSR lines are removed first so a repeated download
                                    // replaces them instead of adding duplicates. Lines of other
                                    // EMF types stay.
                                    RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail.RemoveAll(x => x.EMFType == EMFType.DPSR);
                                    DataTable dtDPSRReportfOrSharing = null;
                                    if (totalRecordInSeries.Length == 1)
                                        dtDPSRReportfOrSharing = dtDPSRReport;
                                    else
                                        dtDPSRReportfOrSharing = dtDPSRReportTemp;

                                    DataRow[] sharingRows;
                                    // The rows are copied to an array under the lock. The loop
                                    // then runs outside the lock on those same DataRow objects.
                                    lock (dtDPSRReportfOrSharing)
                                    {
                                        sharingRows = dtDPSRReportfOrSharing.Rows.Cast<DataRow>().ToArray();
                                    }
                                    foreach (DataRow dr in sharingRows)
                                    {
                                        try
                                        {
                                            // Only rows with positive PlayerUnits are shared. A
                                            // value that is not numeric throws, is logged here,
                                            // and skips just that row.
                                            if (Convert.ToInt64(Convert.ToString(dr["PlayerUnits"]).TrimEnd()) > 0)
                                            {
                                                EMFToDPDetail emfToDPDetail = GetEMFToDPDetail(Convert.ToString(dr["ScripCode"]).TrimEnd(), Convert.ToString(dr["ISINCode"]).TrimEnd(), Convert.ToString(dr["PlayerUnits"]).TrimEnd());
                                                ReportsUtil.CreateBindingCollection(RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail, emfToDPDetail);
                                            }
                                        }
                                        catch (Exception ex)
                                        {
                                            Logger.Logger.WriteLog(this, "- DPSR ProcessReport 1874" + ((orderReportHeader == null) ? "" : orderReportHeader.RequestId) + " " + ex.Message + " " + ex.StackTrace);
                                        }
                                    }
                                    ReportsUtility.RemoveLastReportReq(ReportsName.EMFToDP);
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.WriteLog(this, "- DPSR ProcessReport 1948" + ((orderReportHeader == null) ? "" : orderReportHeader.RequestId) + " " + ex.Message + " " + ex.StackTrace);
                    }
                    #endregion
                    // A back-office server re-requests the module as soon as a download ends.
                    if (Constants.IsServer)
                    {
                        if (UserInfo.UserId == Constants.User.BackOffice)
                        {
                            isRequestDownloaded = ReportRequest.InProgress;
                            RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                        }
                    }
                }
            }
            catch (Exception err)
            {
                // On failure, only the running total is reset. The batch count and any staged rows
                // stay as they are for the next page.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.DPSR, Constants.ReportStatus.Error);
                Logger.Logger.WriteLog(this, "- DPSR ProcessReport 2025" + ((orderReportHeader == null) ? "" : orderReportHeader.RequestId) + " " + err.Message + " " + err.StackTrace);
                if (Constants.IsServer)
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.InProgress;
                        RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    }
                }
                totalCrntRecdCountNCDpsr = 0;
            }
        }
        /// <summary>
        /// Moves staged rows into dtDPSRReport. It resets the batch count, updates the report
        /// progress, and then recalculates the table and may subscribe through
        /// SendSubscribeRequest.
        /// </summary>
        private void WriteOrderInTable(int totalRecords)
        {
            try
            {
                TemptotalCrntRecdCountDpsr = 0;
                DataTable temptable = null;
                // Copying and clearing under one lock lets new pages keep staging into an empty
                // table while the copy is merged.
                lock (dtDPSRReportTemp)
                {
                    temptable = dtDPSRReportTemp.Copy();
                    dtDPSRReportTemp.Clear();
                }

                if (temptable != null)
                {
                    lock (dtDPSRReport)
                    {
                        // UpdateScripList receives the staged rows before they are merged. Because
                        // dtDPSRReport has a primary key, Merge updates rows whose key already
                        // exists and appends the rest.
                        UpdateScripList(Tuple.Create(temptable, ReportsName.DPSR));
                        dtDPSRReport.Merge(temptable);
                    }
                }
                // Both the received count and the total are passed reduced by one.
                ReportsUtility.UpdateReports(ReportsName.DPSR, totalCrntRecdCountNCDpsr - 1, totalRecords - 1);
                // The flag is true only for a BackOffice user with rows within the limit. In that
                // case, SendSubscribeRequest only recalculates and leaves subscription to the
                // completion path. Other users get the subscription items built there.
                SendSubscribeRequest((UserInfo.UserId == Constants.User.BackOffice) && !(dtDPSRReport.Rows.Count > Constants.MarketWatchScripLimit));

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, "DPSR-WriteOrderInTable()", ex.Message + " " + ex.StackTrace);
            }
        }
        #endregion

        #region Process Confirmation

        /// <summary>
        /// Applies a single-row confirmation to the finished table, but only once the header has
        /// set DPSRColumns.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                if (ReportsColumnMapping.Instance.DPSRColumns == null)
                {
                    return;
                }

                // Field 12 selects which confirmations apply. For BackOffice it must equal
                // Constants.UserID. For Branch with advance orders off, it must equal
                // OrderPlacingPortals.TTWX.
                if (((UserInfo.UserId == Constants.User.BackOffice) && (inData[12].TrimEnd() == Constants.UserID)) ||
                    ((UserInfo.UserId == Constants.User.Branch) && !AdminSettings.Reference.IsAdvanceOrderEnabled && (inData[12].TrimEnd() == OrderPlacingPortals.TTWX)))
                {
                    UpdateDpsrOrder(inData);
                    ReportsUtility.MultiCastDataCompleted(ReportsName.DPSR, "");
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, "DPSR-ProcessConfirmation()", ex.Message + " " + ex.StackTrace);
            }
        }
        /// <summary>
        /// Turns a confirmation into one DPSR row, inserts it or overwrites the existing row,
        /// publishes it, refreshes its subscriptions, and updates the DP balance on matching EMF
        /// lines.
        /// </summary>
        private void UpdateDpsrOrder(string[] value)
        {
            try
            {
                if (ReportsColumnMapping.Instance.DPSRColumns.Length == 0)
                {
                    return;
                }

                // Fields from index 12 onward are joined with spaces and split again, dropping
                // empty entries. For example, "U1", "  ", "500" become ["U1", "500"]. A blank
                // field vanishes and a field with an inner space becomes two entries, so positions
                // match DPSRColumns only when every field is one non-empty token.
                string[] dpsrValue = string.Join(" ", value, 12, value.Length - 12).Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);

                var scripcode = dpsrValue[2].TrimEnd();
                // The exchange rule is the same as in ProcessReport, so the lookup key below
                // matches keys built there.
                dpsrValue[3] = MarketWatchItem.IsDualListed(dpsrValue[2].TrimEnd())
                    ? dpsrValue[3].TrimEnd()
                    : (UserInfo.NCStatus != Constants.TradeStatus.None) ? "NSE" : dpsrValue[3];
                DataRow dr = null;
                lock (dtDPSRReport)
                {
                    // Rows.Find uses the (scrip, exchange) primary key. A missing row is added,
                    // and an existing one is overwritten.
                    dr = dtDPSRReport.Rows.Find(new object[] { scripcode, dpsrValue[3].TrimEnd() });
                    if (dr == null)
                    {
                        dr = dtDPSRReport.NewRow();
                        // ItemArray fills columns by position, starting from column 0.
                        dr.ItemArray = dpsrValue;
                        dtDPSRReport.Rows.Add(dr);
                    }
                    else
                    {
                        dr.BeginEdit();
                        // Overwrites columns by position. Columns past the end of dpsrValue keep
                        // their old values.
                        for (int j = 0; j < dpsrValue.Length; j++)
                            dr[j] = dpsrValue[j];
                        dr.EndEdit();
                    }
                }
                // This passes only the scrip code, unlike the download path, which passes a copy
                // of the whole table.
                ReportsUtility.DataCompleted(ReportsName.DPSR, scripcode);
                UpdateDpsrOrderPB(dr);
                try
                {
                    if (Segregation.IsEMFEnabled)
                    {
                        if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail != null)
                        {
                            if (RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail != null)
                            {
                                try
                                {
                                    // Every EMF line with this scrip code gets the new units,
                                    // whatever its EMFType. A PlayerUnits value that is not
                                    // numeric throws and is logged by the catch below.
                                    foreach (EMFToDPDetail emfToDpItems in RequestUtilityNew.ObjRequestUtilityNew.emfToDPDetail.LstEMFToDPDetail)
                                    {
                                        if (emfToDpItems.ScripCode.Trim().Equals(scripcode.Trim()))
                                        {
                                            emfToDpItems.DPBalanceAC = Convert.ToInt64(Convert.ToString(dr["PlayerUnits"]).TrimEnd());
                                        }

                                    }
                                    ReportsUtility.RemoveLastReportReq(ReportsName.EMFToDP);
                                }
                                catch (Exception ex)
                                {
                                    Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-ProcessConfirmation-EMF() " + ex.Message + " " + ex.StackTrace);
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.WriteException(GeneralEvents.Reference, this, "UpdateDpsrOrder- EMFCheck " + ex.Message + " " + ex.StackTrace);
                }

            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "UpdateDpsrOrder " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Requests prices for the scrip of one confirmed row. For a BSE scrip found under "NC", it
        /// also requests the NSE listing.
        /// </summary>
        private void UpdateDpsrOrderPB(DataRow dataRow)
        {
            try
            {
                if (dataRow != null)
                {
                    if (dataRow.ItemArray.Count() > 0)
                    {
                        List<MarketWatchItem> mktItemsDPSR = new List<MarketWatchItem>();
                        string exchange = Convert.ToString(dataRow["Exchange"]);
                        string scripCode = Convert.ToString(dataRow["ScripCode"]);
                        string exchangeName = Utility.GetLongExchangeName(exchange);
                        var item = new MarketWatchItem
                        {
                            ScripName = MarketData.GetScripName(exchangeName, scripCode),
                            ExchangeShortName = exchange,
                            ExchangeName = exchangeName,
                            ScripCode = scripCode
                        };
                        if (item != null)
                        {
                            if (!mktItemsDPSR.Contains(item))
                                mktItemsDPSR.Add(item);
                        }
                        // Under the same condition as the download's completion path, items are
                        // subscribed one at a time through ProcessSubscripUnSubscription.
                        // Otherwise they are collected and sent together through OnScripReq.
                        if ((UserInfo.UserId == Constants.User.BackOffice) || ((UserInfo.UserId == Constants.User.Branch) && !AdminSettings.Reference.IsAdvanceOrderEnabled && AdminSettings.Reference.IsDynCashRptEnablePB.HasValue && AdminSettings.Reference.IsDynCashRptEnablePB.Value))
                        {

                            RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.DpsrReport, true, item);
                            if (item.ExchangeShortName.Equals("BSE") && (MarketData.FetchScrip("NC", scripCode) != null))
                            {
                                //Subscribe NSE only if BSE Script found in NSEList...
                                var mktItem = new MarketWatchItem
                                {
                                    ExchangeShortName = "NSE",
                                    ExchangeName = Constants.SWNSEEquity,
                                    ScripName = MarketData.GetScripName(Constants.SWNSEEquity, scripCode),
                                    ScripCode = scripCode
                                };
                                RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.DpsrReport, true, mktItem);
                            }
                        }
                        else
                        {
                            if (item.ExchangeShortName.Equals("BSE"))
                            {
                                if (MarketData.FetchScrip("NC", scripCode) != null)
                                {
                                    //If BSE script is available in NSE SymbolList... then Subscribing NSE marketItem...
                                    var mktItem = new MarketWatchItem
                                    {
                                        ExchangeShortName = "NSE",
                                        ExchangeName = Constants.SWNSEEquity,
                                        ScripName = MarketData.GetScripName(Constants.SWNSEEquity, scripCode),
                                        ScripCode = scripCode
                                    };
                                    if (mktItem != null)
                                    {
                                        if (!mktItemsDPSR.Contains(mktItem))
                                            mktItemsDPSR.Add(mktItem);
                                    }
                                }
                            }
                            // If OnScripReq has no handler, nothing is requested.
                            RequestUtilityNew.ObjRequestUtilityNew.OnScripReq?.Invoke(mktItemsDPSR, true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "UpdateDpsrOrderPB " + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion

        #region Price Event

        protected override void ProcessUpdatePrice(Tick tick)
        {
        }


        //Update DPSR LTP Value
        public void UpdateDpsrValue(CashScripMaster cashMaster, string scripCode, Tick tick, string exchange, string exchangeSht)
        {
            // Entry point for price ticks. It finds the cash scrip master and passes that master's
            // scrip code to DPsrUpdateCashLTP.
            try
            {
                lock (dtDPSRReport)
                {
                    // An empty table has nothing to update, so the tick is ignored without a scrip
                    // lookup.
                    if (dtDPSRReport.Rows.Count == 0)
                    {
                        return;
                    }
                }
                if (exchangeSht != null)
                {
                    // Only ticks whose short exchange equals Constants.SWBSEEquity or
                    // Constants.SWNSEEquity are handled. Others are ignored.
                    if (exchangeSht.Equals(Constants.SWBSEEquity) || exchangeSht.Equals(Constants.SWNSEEquity))
                    {
                        if (cashMaster == null)
                        {
                            // A scrip that cannot be found, or is not a CashScripMaster, leaves
                            // cashMaster null, and no row is updated.
                            cashMaster = MarketData.FetchScrip(exchangeSht, scripCode) as CashScripMaster;
                        }
                        if (cashMaster != null)
                        {
                            DPsrUpdateCashLTP(cashMaster.ScripCode, tick, exchange);
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR- UpdateDpsrValue() " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Updating cash LTP
        /// </summary>
        private void DPsrUpdateCashLTP(string scripCode, Tick tick, string exchange)
        {
            try
            {
                // Recomputes one row's derived columns from a tick: the first row matching the
                // exchange and scrip code, under the table lock.
                string ltpRate;
                double ltp, closePrice;
                ltpRate = tick.LTP.ToString();
                ltp = tick.LTP;
                closePrice = tick.ClosePrice;
                lock (dtDPSRReport)
                {
                    var dv = dtDPSRReport.DefaultView;
                    // The filter is built from the exchange and scrip code, and only the first
                    // matching row is changed.
                    dv.RowFilter = "Exchange='" + exchange + "' and ScripCode='" + scripCode + "'";
                    if (dv != null)
                    {
                        if (dv.Count > 0)
                        {
                            var dr = dv[0];
                            // Stored values are strings, so each is trimmed and parsed before use.
                            // Text that is not numeric throws, and the catch below logs it.
                            double averagePrice = Convert.ToDouble(Convert.ToString(dr["AveragePrice"]).TrimEnd());
                            double bSECashPriceInPaisa = Convert.ToDouble(Convert.ToString(dr["BSECashClosePriceinPaisa"]).TrimEnd());
                            if (string.IsNullOrEmpty(ltpRate))
                                dr["CurrentHoldingQty"] = Constants.NotAvailable;
                            else
                                dr["CurrentHoldingQty"] = Convert.ToDouble(ltpRate).ToString(Constants.DecimalFormat);
                            // Example: with LTP 105, BSECashClosePriceinPaisa 2, AveragePrice 10
                            // and HoldingQty 8, MarketPositionRs = 105 × 12 = 1260 and
                            // MarketPosition = 8 × 12 = 96. That gives LTP(BSE Cash) = 1164 and
                            // BSEPositionDelta = 1164 × 100 / 96 = 1212.5.
                            dr["MarketPositionRs"] = Math.Round(Convert.ToDouble(ltpRate) * (bSECashPriceInPaisa + averagePrice), 2).ToString(Constants.DecimalFormat);
                            dr["MarketPosition"] = Math.Round(Convert.ToSingle(Convert.ToString(dr["HoldingQty"]).TrimEnd()) * (bSECashPriceInPaisa + averagePrice), 2).ToString(Constants.DecimalFormat);
                            dr["LTP(BSE Cash)"] = Math.Round(Convert.ToSingle(Convert.ToString(dr["MarketPositionRs"]).TrimEnd()) - Convert.ToSingle(Convert.ToString(dr["MarketPosition"]).TrimEnd()), 2).ToString(Constants.DecimalFormat);

                            // Prevents division by zero. Zero and negative positions show
                            // Constants.NotAvailable.
                            if (Convert.ToSingle(Convert.ToString(dr["MarketPosition"]).TrimEnd()) > 0f)
                            {
                                dr["BSEPositionDelta"] = Math.Round(Convert.ToSingle(Convert.ToString(dr["LTP(BSE Cash)"]).TrimEnd()) * 100f
                                    / Convert.ToSingle(Convert.ToString(dr["MarketPosition"]).TrimEnd()), 2).ToString(Constants.DecimalFormat);
                            }
                            else
                            {
                                dr["BSEPositionDelta"] = Constants.NotAvailable;
                            }
                            if (string.IsNullOrEmpty(closePrice.ToString()))
                                dr["TradePricePaisa"] = Constants.NotAvailable;
                            else
                                dr["TradePricePaisa"] = closePrice.ToString(Constants.DecimalFormat);
                            // Continuing the example with close price 100: UnrealisedPNLRs = 5 ×
                            // 10 = 50, UnrealisedPNL = 5 / 100 × 100 = 5, and
                            // UnrealisedPNLExpenses = 5 × 2 = 10. A close price of 0 gives
                            // UnrealisedPNL "0".
                            dr["UnrealisedPNLRs"] = Math.Round((ltp - closePrice) * averagePrice, 2).ToString(Constants.DecimalFormat);
                            dr["UnrealisedPNL"] = closePrice != 0 ? Math.Round((ltp - closePrice) / closePrice * 100, 2).ToString(Constants.DecimalFormat) : "0";
                            dr["UnrealisedPNLExpenses"] = Math.Round((ltp - closePrice) * bSECashPriceInPaisa, 2).ToString(Constants.DecimalFormat);
                        }
                    }
                    // An NSE tick writes LTP(NSE Cash) on every row with this scrip code, whatever
                    // that row's exchange.
                    if (exchange.Equals("NSE"))
                    {
                        foreach (DataRow row in dtDPSRReport.Select("ScripCode='" + scripCode + "'"))
                        {
                            row["LTP(NSE Cash)"] = Convert.ToDouble(ltpRate).ToString(Constants.DecimalFormat);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-PerformCashOperation() " + ex.Message + " " + ex.StackTrace);
            }
        }
        #endregion
        /// <summary>
        /// Recalculates every row's derived columns from stored values. When isSubscribed is false,
        /// it also collects a price subscription for each row, and for each non-NSE row found under
        /// "NC" it adds one more for the NSE listing.
        /// </summary>
        private void SendSubscribeRequest(bool isSubscribed)
        {
            try
            {
                List<MarketWatchItem> mktItem = new List<MarketWatchItem>();
                MarketWatchItem item;
                string scripCode;
                var exchange = string.Empty;
                float marketPosition = 0f;
                lock (dtDPSRReport)
                {
                    foreach (DataRow dataRow in dtDPSRReport.Rows)
                    {
                        // A value that is not numeric in any row throws into the catch below. That
                        // stops the loop, leaves later rows as they were, and sends no
                        // subscription.
                        double currentHoldingQty = Convert.ToDouble(Convert.ToString(dataRow["CurrentHoldingQty"]).TrimEnd());
                        double tradePricePaisa = Convert.ToDouble(Convert.ToString(dataRow["TradePricePaisa"]).TrimEnd());
                        double averagePrice = Convert.ToDouble(Convert.ToString(dataRow["AveragePrice"]).TrimEnd());
                        double bSECashPriceInPaisa = Convert.ToDouble(Convert.ToString(dataRow["BSECashClosePriceinPaisa"]).TrimEnd());
                        // These are the same formulas as DPsrUpdateCashLTP, using stored
                        // CurrentHoldingQty in place of the tick's LTP and TradePricePaisa in
                        // place of its close price. For example, 105 and 100 give UnrealisedPNL =
                        // 5.
                        dataRow["MarketPositionRs"] = Math.Round(currentHoldingQty * (bSECashPriceInPaisa + averagePrice), 2).ToString(Constants.DecimalFormat);
                        dataRow["MarketPosition"] = Math.Round(Convert.ToSingle(Convert.ToString(dataRow["HoldingQty"]).TrimEnd()) * (bSECashPriceInPaisa + averagePrice), 2).ToString(Constants.DecimalFormat);
                        marketPosition = Convert.ToSingle(Convert.ToString(dataRow["MarketPosition"]).TrimEnd());
                        dataRow["LTP(BSE Cash)"] = Math.Round(Convert.ToSingle(Convert.ToString(dataRow["MarketPositionRs"]).TrimEnd()) - marketPosition, 2).ToString(Constants.DecimalFormat);

                        if (marketPosition > 0f)
                        {
                            dataRow["BSEPositionDelta"] = Math.Round(Convert.ToSingle(Convert.ToString(dataRow["LTP(BSE Cash)"]).TrimEnd()) * 100f
                                / marketPosition, 2).ToString(Constants.DecimalFormat);
                        }
                        else
                        {
                            dataRow["BSEPositionDelta"] = Constants.NotAvailable;
                        }
                        dataRow["UnrealisedPNLRs"] = Math.Round((currentHoldingQty - tradePricePaisa) * averagePrice, 2).ToString(Constants.DecimalFormat);
                        dataRow["UnrealisedPNL"] = tradePricePaisa != 0 ? Math.Round((currentHoldingQty - tradePricePaisa) / tradePricePaisa * 100, 2).ToString(Constants.DecimalFormat) : "0";
                        dataRow["UnrealisedPNLExpenses"] = Math.Round((currentHoldingQty - tradePricePaisa) * bSECashPriceInPaisa, 2).ToString(Constants.DecimalFormat);
                        if (!isSubscribed)
                        {
                            exchange = Convert.ToString(dataRow["Exchange"]).TrimEnd();
                            scripCode = Convert.ToString(dataRow["ScripCode"]).TrimEnd();
                            item = new MarketWatchItem();
                            item.ExchangeShortName = exchange;
                            item.ExchangeName = Utility.GetLongExchangeName(exchange);
                            item.ScripName = MarketData.GetScripName(item.ExchangeName, scripCode);
                            item.ScripCode = scripCode;
                            if (item.ScripName != null)
                            {
                                // dicSubscripedList is keyed by ScripName, and the first scrip
                                // code added for a name is kept. Items with no name are still
                                // requested.
                                if (!RequestUtilityNew.ObjRequestUtilityNew.dicSubscripedList.ContainsKey(item.ScripName))
                                    RequestUtilityNew.ObjRequestUtilityNew.dicSubscripedList.Add(item.ScripName, item.ScripCode);
                            }
                            mktItem.Add(item);
                            // A non-NSE row also gets an NSE item, but only when its scrip code is
                            // found under "NC".
                            if (exchange != "NSE")
                            {
                                if (MarketData.FetchScrip("NC", Convert.ToString(dataRow["ScripCode"]).TrimEnd()) != null)
                                {
                                    item = new MarketWatchItem();
                                    item.ExchangeShortName = "NSE";
                                    item.ExchangeName = Utility.GetLongExchangeName(item.ExchangeShortName);
                                    item.ScripCode = Convert.ToString(dataRow["ScripCode"]).TrimEnd();
                                    item.ScripName = MarketData.GetScripName(item.ExchangeName, item.ScripCode);
                                    if (item.ScripName != null)
                                    {
                                        if (!RequestUtilityNew.ObjRequestUtilityNew.dicSubscripedList.ContainsKey(item.ScripName))
                                            RequestUtilityNew.ObjRequestUtilityNew.dicSubscripedList.Add(item.ScripName, item.ScripCode);
                                    }
                                    mktItem.Add(item);
                                }
                            }
                        }
                    }
                }
                // All items are sent in one OnScripReq call after the lock is released. An empty
                // list sends nothing.
                if (mktItem.Count > 0)
                {
                    RequestUtilityNew.ObjRequestUtilityNew.OnScripReq?.Invoke(mktItem, true);
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-SendSubscribeRequest() " + ex.Message + " " + ex.StackTrace);
            }
        }

        #region Market NEWS

        /// <summary>
        /// Assigns each store entry to one of the four news lists when the entry's key contains
        /// that news type's name. The checks run in a fixed order, and a later matching key
        /// overwrites an earlier one.
        /// </summary>
        private void SortMktNews(Dictionary<string, List<MarketWatchItem>> NewsDataStore)
        {
            try
            {
                foreach (KeyValuePair<string, List<MarketWatchItem>> list in NewsDataStore)
                {
                    if (list.Key.Contains(Constants.NewsNeventsModuleType.NSEWBEXCGeneralNews.ToString()))
                    {
                        generalNews = list.Value;
                        continue;
                    }

                    if (list.Key.Contains(Constants.NewsNeventsModuleType.NSEWBEXCCorporateNews.ToString()))
                    {
                        corporateNews = list.Value;
                        continue;
                    }
                    if (list.Key.Contains(Constants.NewsNeventsModuleType.NSEWBEXCResultNews.ToString()))
                    {
                        resultNews = list.Value;
                        continue;
                    }
                    if (list.Key.Contains(Constants.NewsNeventsModuleType.NSEWBEXCDividendNews.ToString()))
                    {
                        dividendNews = list.Value;
                        continue;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-SortMktNews() " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the news lists from NewsDataStore and then rebuilds the MarketNews text of every
        /// row under the table lock. A null store changes nothing.
        /// </summary>
        public void UpdateMKTNews(Dictionary<string, List<MarketWatchItem>> NewsDataStore)
        {
            try
            {
                if (NewsDataStore != null)
                {
                    try
                    {
                        SortMktNews(NewsDataStore);

                        lock (dtDPSRReport)
                        {
                            foreach (DataRow dataRow in dtDPSRReport.Rows)
                            {
                                var evetenNDay = GetEvents(Convert.ToString(dataRow["Exchange"]).TrimEnd(), Convert.ToString(dataRow["ScripCode"]).TrimEnd());
                                dataRow["MarketNews"] = evetenNDay;
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-UpdateMKTNews() " + ex.Message + " " + ex.StackTrace);
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-UpdateMKTNews() " + ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Returns the concatenated day flags for a scrip, in the order general, corporate, result,
        /// dividend, followed by one space. It returns "" when the scrip has no news, and null when
        /// the exchange or scrip code is empty or an error occurs. Only the scrip code is matched
        /// against the lists.
        /// </summary>
        private string GetEvents(string strExchange, string strScripCode)
        {
            try
            {
                string returnvalue = null;
                if (string.IsNullOrEmpty(strExchange) == false)
                {
                    if (string.IsNullOrEmpty(strScripCode) == false)
                    {
                        // The else belongs to the inner if. When generalNews is null, returnvalue
                        // stays null until the null-to-empty step below.
                        if (generalNews != null)
                            if (generalNews.Any(c => c.ScripCode.Equals(strScripCode)))
                            {
                                returnvalue = Constants.NewsDAYGeneral;
                            }
                            else
                                returnvalue = null;

                        if (corporateNews != null)
                            if (corporateNews.Any(c => c.ScripCode.Equals(strScripCode)))
                            {
                                returnvalue = (returnvalue ?? "") + Constants.NewsDAYCorporate;
                            }
                        // From here on returnvalue is at least "", so later flags are appended to
                        // a string rather than to null.
                        returnvalue = returnvalue ?? "";

                        if (resultNews != null)
                            if (resultNews.Any(c => c.ScripCode.Equals(strScripCode)))
                            {
                                returnvalue = returnvalue + Constants.NewsDAYResult;
                            }
                        returnvalue = returnvalue ?? "";
                        if (dividendNews != null)
                            if (dividendNews.Any(c => c.ScripCode.Equals(strScripCode)))
                            {
                                returnvalue = returnvalue + Constants.NewsDAYDividend;
                            }
                        returnvalue = returnvalue ?? "";
                    }
                }

                // Example: a scrip in the corporate and dividend lists returns NewsDAYCorporate +
                // NewsDAYDividend + " ". A scrip with no news returns "" with no space.
                if (string.IsNullOrEmpty(returnvalue) == false)
                {
                    returnvalue = returnvalue + " ";
                }
                return returnvalue;
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, "DPSR-GetEvents() ", ex.Message + " " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// Refreshes MarketNews only for rows named by an incoming news batch. A data argument that
        /// is not the expected tuple is ignored.
        /// </summary>
        private void MktNewsdpsr(Object data)
        {
            try
            {
                var tupleMktNews = data as Tuple<Constants.NewsNeventsModuleType, List<MarketWatchItem>>;
                if (tupleMktNews == null)
                {
                    return;
                }

                List<MarketWatchItem> mktNewsItems = tupleMktNews.Item2;
                // The method returns early when the table has no columns, or has neither a
                // ScripCode nor an Exchange column.
                if ((dtDPSRReport.Columns.Count == 0) || !(dtDPSRReport.Columns.Contains("ScripCode") || dtDPSRReport.Columns.Contains("Exchange")))
                {
                    return;
                }
                // Each incoming item selects rows by scrip code and exchange, and only the first
                // match is updated.
                foreach (MarketWatchItem mktItem in mktNewsItems)
                {
                    DataRow[] scripcode = null;

                    scripcode = dtDPSRReport.Select("ScripCode='" + mktItem.ScripCode + "' and Exchange='" + mktItem.ExchangeShortName + "'");
                    if (scripcode.Length > 0)
                    {
                        // The flags come from the four lists stored by the last UpdateMKTNews
                        // call. The incoming items only choose which rows to refresh and are not
                        // added to those lists.
                        var eventDay = GetEvents(Convert.ToString(scripcode[0]["Exchange"]).TrimEnd(), Convert.ToString(scripcode[0]["ScripCode"]).TrimEnd());
                        scripcode[0]["MarketNews"] = eventDay;
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-EventDayMktNews- " + ex.Message + " " + ex.StackTrace);
            }
        }


        /// <summary>
        /// Packs the news type and items into the tuple MktNewsdpsr expects.
        /// </summary>
        public void DynamicUpdateMKTNews(Constants.NewsNeventsModuleType newsType, List<MarketWatchItem> mktitems)
        {
            try
            {
                MktNewsdpsr(Tuple.Create(newsType, mktitems));
            }
            catch (Exception ex)
            {
                Logger.Logger.WriteException(GeneralEvents.Reference, this, "DPSR-DynamicUpdateMKTNews- " + ex.Message + " " + ex.StackTrace);
            }
        }

        #endregion

        /// <summary>
        /// The EMF-to-DP line a DPSR holding is shared as: its scrip code, its units as the DP
        /// balance, and EMFType.DPSR (the lines RequestUtilityNew keeps when it clears the others and
        /// ProcessReport removes before sharing again). The line holds no ISIN.
        /// </summary>
        private EMFToDPDetail GetEMFToDPDetail(string scripCode, string isinCode, string playerUnits)
        {
            // ProcessReport calls this only for rows whose PlayerUnits already parsed as a
            // positive Int64, so the conversion here succeeds for those rows.
            return new EMFToDPDetail { ScripCode = scripCode, DPBalanceAC = Convert.ToInt64(playerUnits), EMFType = EMFType.DPSR };
        }

        /// <summary>
        /// Returns the live table that the methods here lock and change in place, not a copy like
        /// the one given to DataCompleted.
        /// </summary>
        public override DataTable GetReport(ReportsName reportname)
        {
            return dtDPSRReport;
        }

        /// <summary>
        /// Replays queued pages through ProcessReport once a header has set the layout. It is
        /// called with the shared start index saved by the caller.
        /// </summary>
        private void ProcessXMLDATA()
        {
            lock (XMLlist)
            {
                try
                {
                    // Pages are replayed in arrival order. Each replay adds its record count back
                    // to the running total and can reach the completion path itself.
                    foreach (string[] xmldata in XMLlist)
                    {
                        ProcessReport(xmldata, ReportsName.None);
                    }
                }
                catch (Exception ex)
                {
                    // An exception that escapes ProcessReport stops the replay. The finally block
                    // still clears the list, so the remaining queued pages are dropped.
                    Logger.Logger.WriteLog(this, "DPSR-ProcessXMLDATA() " + ex.Message + " " + ex.StackTrace);
                }
                finally { if (XMLlist != null) { XMLlist.Clear(); } }
            }
        }
    }
}
