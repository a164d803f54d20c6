using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using System.Windows.Threading;
using static System.String;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Net-position report handler. It overrides the report, confirmation and price-tick entry
    /// points and GetReport. The counters and the three tables it works on (dtNetPostionReportTemp,
    /// dtNetPostionReport, dtNetTurnOverReport) are used across all of these calls.
    /// </summary>
    public class Netposition : PreRequest
    {
        /// <summary>
        /// False until a "4903" header message has set the columns. While it is false, data
        /// messages are queued instead of parsed. It goes back to false when a report completes, so
        /// data for the next request waits for that request's own header.
        /// </summary>
        private bool processStatus;
        /// <summary>
        /// Raw messages that arrived before the header, in arrival order. They are added under a
        /// lock on this list and replayed and cleared by ProcessPendingConfirmationFirstTime, also
        /// under that lock.
        /// </summary>
        private List<string[]> requestData = new List<string[]>();

        public Netposition()
        {
        }

        /// <summary>
        /// Handles one message of the report stream. Stale and "4900" messages return early. Header
        /// messages build the columns and replay queued data, and data messages are parsed into
        /// rows of dtNetPostionReportTemp. When the running count reaches the total, the report is
        /// flushed, published and marked DONE. Any exception marks the report ERROR.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = 0)
        {
            try
            {
                // Index of the field where the next row starts. It is reset on every message
                // because the value left by the previous message (or by a replay) must not leak
                // into this one.
                dataColumnNunmberStart = 0;
                // Wraps the raw array to read the request id, total record count, count in this
                // message and confirmation number used below.
                OrderReportHeader orderReportHeader = new OrderReportHeader(fetchData);
                // Messages of a request this report is not waiting for belong to a stale request
                // and are dropped without being counted.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NET_POSITION_REPORTS, orderReportHeader.RequestId))
                    return;

                List<string> list = new List<string>();
                object[] data = null;
                object[] finalData = null;

                // A count that Convert.ToInt32 cannot parse throws here, and the catch block
                // records the report as ERROR.
                int totalRecordCount = Convert.ToInt32(orderReportHeader.TotalRecordCount);

                int incommingRecordCount = Convert.ToInt32(orderReportHeader.RecordCountInMessage);

                // A "4900" confirmation ends the report's request and marks it downloading. It
                // returns before the record counter is touched, so this message adds nothing to
                // the count.
                if (string.Equals(Convert.ToString(orderReportHeader.ConfimationNo), "4900"))
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.NET_POSITION_REPORTS);
                    isRequestDownloaded = ReportRequest.DOWNLOADING;
                    return;
                }

                // The count is added before the range check. When the count is ahead of the total,
                // all row parsing is skipped, but the completion test below still fires and resets
                // the count.
                totalCrntRecdCountNCNet += incommingRecordCount;

                // Example: total 500, 450 already counted, this message brings 100. The running
                // count becomes 550, which is above 500, so none of this message's rows are
                // parsed, but the completion block below still runs.
                if (totalCrntRecdCountNCNet <= totalRecordCount)
                {
                    // A "4903" value in field 9 makes this message the column header. Fields from
                    // index 9 up to and including the first one containing '*' are taken as column
                    // names, so the "4903" field itself becomes the first name.
                    if (string.Equals(fetchData[9], "4903"))
                    {
                        // The header fields start at index 9, the same index where data rows start
                        // in later messages, so header position n and data position n refer to the
                        // same column.
                        dataColumnNunmberStart = 9;
                        recordcount = 0;

                        for (int s = dataColumnNunmberStart; s < fetchData.GetLength(0); s++)
                        {
                            // A field without '*' is a whole column name. A field with '*' ends
                            // the header, and only the three characters from the '*' onward are
                            // kept as the last name.
                            if (fetchData[s].IndexOf("*") < 0)
                            {
                                list.Add(Convert.ToString(fetchData[s]));
                                recordcount++;
                            }
                            else
                            {
                                // Example: "ab*Xy" gives "*Xy". If fewer than two characters
                                // follow the '*', Substring throws and the message ends up in the
                                // catch block.
                                var str = fetchData[s].Substring(fetchData[s].IndexOf("*"), 3);
                                list.Add(str);
                                recordcount++;

                                // The column list must be stored first: the grid setup and
                                // CreateColumnInTurnOverReport both read NetPositionColumns, and
                                // the parsing of every later data message sizes its row array from
                                // it.
                                ReportsColumnMapping.Instance.SetNetPositionColumns(list);
                                GridViewFormation(ReportsName.NET_POSITION_REPORTS);
                                CreateColumnInTurnOverReport();

                                // Moves the start past the header. Example: 20 header fields
                                // starting at index 9 give 29. The trailing loop then reads any
                                // rows carried in the same message after the header.
                                dataColumnNunmberStart += list.Count;
                                break;
                            }
                        }
                        processStatus = true;
                        // Replay runs ProcessReport again for each queued message, and each call
                        // resets dataColumnNunmberStart to 0 and then 9. The header's value is
                        // saved and restored so that the trailing loop below still starts right
                        // after this message's header.
                        if (requestData.Count > 0)
                        {
                            var headerRecordStart = dataColumnNunmberStart;
                            ProcessPendingConfirmationFirstTime();
                            dataColumnNunmberStart = headerRecordStart;
                        }
                    }
                    else
                    {
                        // Before any header there are no columns to parse into. The count added
                        // above is taken back so the message is counted only once, when it is
                        // replayed, and the raw array is queued.
                        if (!processStatus)
                        {
                            totalCrntRecdCountNCNet -= incommingRecordCount;
                            lock (requestData)
                            {
                                requestData.Add(fetchData);
                            }
                            RaiseOnLogger("Please wait still we are loading...!");
                            return;
                        }

                        // k is the column position within the current row. Each row is exactly as
                        // wide as the header, so recordcount holds that width for advancing the
                        // start index.
                        int k = 0;
                        dataColumnNunmberStart = 9;
                        recordcount = ReportsColumnMapping.Instance.NetPositionColumns.Length;
                        data = new object[ReportsColumnMapping.Instance.NetPositionColumns.Length];

                        // Rows are packed one after another. Each row ends at a field containing
                        // '*', and the same '*'-substring rule as the header gives that row's last
                        // value. Empty fields are stored as "-".
                        for (int s = dataColumnNunmberStart; s < fetchData.GetLength(0); s++)
                        {
                            if (fetchData[s].IndexOf("*") < 0)
                            {
                                if (!IsNullOrEmpty(fetchData[s]))
                                {
                                    data[k] = Convert.ToString(fetchData[s]);
                                }
                                else
                                {
                                    data[k] = "-";
                                }
                                k++;
                            }
                            else
                            {
                                var str = fetchData[s].Substring(fetchData[s].IndexOf("*"), 3);

                                if (!IsNullOrEmpty(str))
                                {
                                    data[k] = str;
                                }
                                else
                                {
                                    data[k] = "-";
                                }
                                k++;
                                // Resets the column position so the next row fills data from index
                                // 0 again. Rows.Add copies the values into a new row, so reusing
                                // the same array does not change rows already added.
                                k = 0;
                                // Advances the start by one row width per completed row. Example:
                                // three rows of 20 fields move it from 9 to 69, and the trailing
                                // loop below starts there.
                                dataColumnNunmberStart += recordcount;
                                // Locked on the temp table because ProcessingFullReportData merges
                                // and clears it under the same lock, possibly on another call
                                // path.
                                lock (dtNetPostionReportTemp)
                                {
                                    // For the ACE user only rows whose first value is
                                    // "ForexMarket" are kept. For other users every row is kept.
                                    // Either way a row is dropped when its key is already present.
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.ACE:
                                            // Rows.Contains needs the temp table to have a
                                            // two-part primary key, which is matched here by
                                            // values 3 and then 2. A row whose key already exists
                                            // is skipped, so a resent row is not added twice.
                                            if (!((dtNetPostionReportTemp).Rows.Contains(new object[] { Convert.ToString(data[3]), Convert.ToString(data[2]) })))
                                            {
                                                if (string.Equals(Convert.ToString(data[0]), "ForexMarket"))
                                                {
                                                    DataRow row = (dtNetPostionReportTemp).Rows.Add(data);
                                                }
                                            }
                                            break;
                                        default:
                                            if (!((dtNetPostionReportTemp).Rows.Contains(new object[] { Convert.ToString(data[3]), Convert.ToString(data[2]) })))
                                            {
                                                DataRow row = (dtNetPostionReportTemp).Rows.Add(data);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                        // Counts records parsed since the last flush. Example: messages of 80
                        // records give 80, 160 and then 240, so the third message triggers a
                        // partial flush, which resets this counter to 0.
                        TemptotalCrntRecdCountNetPos = TemptotalCrntRecdCountNetPos + incommingRecordCount;
                        if (TemptotalCrntRecdCountNetPos >= 200)
                        {
                            ProcessingFullReportData(totalRecordCount);
                        }
                    }
                    // Reads rows from wherever dataColumnNunmberStart was left. After a header
                    // that is the first field past the header, and after a data message it is 9
                    // plus one row width per row already parsed.
                    recordcount = ReportsColumnMapping.Instance.NetPositionColumns.Length;
                    finalData = new object[ReportsColumnMapping.Instance.NetPositionColumns.Length];
                    int i = 0;
                    // Same parsing and filtering as the data branch above: '*' ends a row, empty
                    // fields become "-", and the ACE user keeps only "ForexMarket" rows whose
                    // two-part key is not yet present.
                    for (int j = dataColumnNunmberStart; j < fetchData.GetLength(0); j++)
                    {
                        if (fetchData[j].IndexOf("*") < 0)
                        {
                            if (!IsNullOrEmpty(fetchData[j]))
                            {
                                finalData[i] = Convert.ToString(fetchData[j]);
                            }
                            else
                            {
                                finalData[i] = "-";
                            }
                            i++;
                        }
                        else
                        {
                            var str = fetchData[j].Substring(fetchData[j].IndexOf("*"), 3);

                            if (!IsNullOrEmpty(str))
                            {
                                finalData[i] = str;
                            }
                            else
                            {
                                finalData[i] = "-";
                            }
                            // The column position is reset without adding a row's worth of width
                            // here because dataColumnNunmberStart is advanced on the next line.
                            i = 0;
                            dataColumnNunmberStart += recordcount;
                            lock (dtNetPostionReportTemp)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.ACE:
                                        if (!((dtNetPostionReportTemp).Rows.Contains(new object[] { Convert.ToString(finalData[3]), Convert.ToString(finalData[2]) })))
                                        {

                                            if (string.Equals(Convert.ToString(finalData[0]), "ForexMarket"))
                                            {
                                                DataRow row = (dtNetPostionReportTemp).Rows.Add(finalData);
                                            }
                                        }
                                        break;
                                    default:
                                        if (!((dtNetPostionReportTemp).Rows.Contains(new object[] { Convert.ToString(finalData[3]), Convert.ToString(finalData[2]) })))
                                        {
                                            DataRow row = (dtNetPostionReportTemp).Rows.Add(finalData);
                                        }
                                        break;
                                }
                            }
                        }
                    }

                }
                // Reaching or passing the total triggers completion, so a count that overshoots
                // the total is still reset here.
                if (totalCrntRecdCountNCNet >= totalRecordCount)
                {
                    // Clearing processStatus makes data for any later request wait for that
                    // request's own header.
                    processStatus = false;
                    TemptotalCrntRecdCountNetPos = 0;
                    ReportsUtility.RemoveLastReportReq(ReportsName.NET_POSITION_REPORTS);

                    // The final flush must run before the count is reset: ProcessingFullReportData
                    // reports progress from totalCrntRecdCountNCNet. Example: a 500-record report
                    // reports 499 of 499.
                    ProcessingFullReportData(totalRecordCount);
                    totalCrntRecdCountNCNet = 0;

                    DataTable dtNetPositionReport = null;
                    lock (dtNetTurnOverReport)
                    {
                        // DataCompleted receives a copy of the turnover table taken under its
                        // lock, so later ticks and confirmations that change the live table do not
                        // alter the copy.
                        dtNetPositionReport = dtNetTurnOverReport.Copy();
                    }
                    ReportsUtility.DataCompleted(ReportsName.NET_POSITION_REPORTS, dtNetPositionReport);
                    RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NET_POSITION_REPORTS, Constants.ReportStatus.DONE);
                    // The ACE role, or the RE role with advanced orders off and both dynamic-cash
                    // checks passing, subscribes market data for the turnover rows (as DPSR does for
                    // its roles). The same condition appears in ProcessConfirmation.
                    if (UserInfo.UserId == Constants.User.ACE || (UserInfo.UserId == Constants.User.RE && AdminSettings.Reference.IsAdvanceOrderEnabled == false && AdminSettings.Reference.IsDynCashRptEnablePB.HasValue && AdminSettings.Reference.IsDynCashRptEnablePB.Value))
                    {
                        // Passes no single instrument, unlike the per-confirmation call in
                        // ProcessConfirmation, which passes the one item it built.
                        RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.CashNetPositionReport, true);

                    }
                }

                // Runs after every message, including failed ones in the catch block, so that an
                // ACE user's pending download request is marked downloading consistently.
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.ACE)
                    {
                        isRequestDownloaded = ReportRequest.DOWNLOADING;
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in parsing or completion marks the report as ERROR and logs the
                // exception. Counters keep whatever values they had reached when the exception was
                // thrown.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NET_POSITION_REPORTS, Constants.ReportStatus.ERROR);
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ExecuteProcess()", ex.Message + " " + ex.StackTrace);
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.ACE)
                    {
                        isRequestDownloaded = ReportRequest.DOWNLOADING;
                    }
                }
            }
        }

        /// <summary>
        /// Publishes what has been collected so far. The position table is cleared and refilled
        /// from the temp table, so it holds only the rows gathered since the previous flush. The
        /// turnover table is not cleared, so rows accumulate there across flushes and duplicates
        /// are dropped by its primary key. Progress is reported as count minus one and total minus
        /// one. Example: 200 of 500 gives 199 and 499.
        /// </summary>
        private void ProcessingFullReportData(int totalCount)
        {
            try
            {
                // Reset here as well as by the caller, so the 200-record batch counter restarts
                // after every flush, partial or final.
                TemptotalCrntRecdCountNetPos = 0;
                lock (dtNetPostionReportTemp)
                {
                    dtNetPostionReport.Clear();
                    dtNetPostionReport.Merge(dtNetPostionReportTemp);
                    // AcceptChanges marks the merged rows unchanged, so the position table carries
                    // no pending row states into later Select or Merge calls.
                    dtNetPostionReport.AcceptChanges();
                    // The split into turnover rows reads the temp table, so it must run before the
                    // temp table is cleared on the next line.
                    ProcessDefaultListData();
                    dtNetPostionReportTemp.Clear();
                }
                ReportsUtility.UpdateReports(ReportsName.NET_POSITION_REPORTS, totalCrntRecdCountNCNet - 1, totalCount - 1);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessingFullReportData", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Applies one confirmed record outside the bulk download. It only acts for the ACE user
        /// when field 12 is "ForexMarket", or for the RE user with advanced orders off when field
        /// 12 is "F&amp;O". Field 12 is the first column of the embedded row. Each helper parses
        /// the same record and updates or adds the turnover row of its own asset kind, and the
        /// results are combined below.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData, ReportsName reportsName = 0)
        {
            try
            {
                // Reads inData[12] directly, so a message shorter than 13 fields throws and is
                // only logged.
                if (((UserInfo.UserId == Constants.User.ACE) && (string.Equals(Convert.ToString(inData[12]), "ForexMarket"))) || ((UserInfo.UserId == Constants.User.RE) && (!AdminSettings.Reference.IsAdvanceOrderEnabled) && (string.Equals(Convert.ToString(inData[12]), "F&O"))))
                {
                    string exchange = Empty;
                    string scripCode = Empty;
                    // Returns null only when no column mapping exists yet, that is, before any
                    // header has been processed. After that it returns a tuple even when parsing
                    // failed, possibly with empty strings.
                    var pendingOrderDetails = GetPendingOrderOfNetPositionReport(inData);

                    if (pendingOrderDetails == null) return;

                    // Item3 is the security code only when the record is a CAPITALMARKET row,
                    // otherwise it is empty. Item1 is the record's TradingSymbol whatever its
                    // kind.
                    scripCode = pendingOrderDetails.Item3;
                    exchange = pendingOrderDetails.Item1;

                    // Returns null under the same no-mapping condition as above. Otherwise it
                    // returns the TradingSymbol and code of a FORWARDOPTIONCHANGE record, or two
                    // empty strings.
                    var forwardOptionOrderDetails = ForwardOptionchangeOrderOfNetPositionReport(inData);

                    if (forwardOptionOrderDetails == null) return;

                    // Values found earlier take precedence. Later helpers only fill values that
                    // are still empty.
                    if (IsNullOrEmpty(exchange)) exchange = forwardOptionOrderDetails.Item1;

                    if (IsNullOrEmpty(scripCode)) scripCode = forwardOptionOrderDetails.Item2;

                    // The forward and option helpers return null when the new F&O report setting
                    // is off or the parsed row has no BQHoldingQty column, so their fallbacks are
                    // skipped then.
                    forwardOptionOrderDetails = ForwardOrderOfNetPositionReport(inData);
                    if (forwardOptionOrderDetails != null)
                    {
                        if (IsNullOrEmpty(exchange)) exchange = forwardOptionOrderDetails.Item1;
                    }

                    forwardOptionOrderDetails = OptionOrderofNetPositionReport(inData);
                    if (forwardOptionOrderDetails != null)
                    {
                        if (IsNullOrEmpty(exchange)) exchange = forwardOptionOrderDetails.Item1;
                    }

                    if (!IsNullOrEmpty(scripCode))
                    {
                        // Signals completion for this one code. When no helper produced a code,
                        // nothing is signalled.
                        ReportsUtility.DataCompleted(ReportsName.NET_POSITION_REPORTS, scripCode);
                    }

                    #region FIRADPROCESSING
                    MarketWatchItem item = new MarketWatchItem();

                    // Exchange is taken from the parsed SecurityCode (Item2), and the segment is
                    // derived from it. The other two fields take Item3 and the combined exchange
                    // value exactly as assigned here.
                    item.Exchange = pendingOrderDetails.Item2;
                    item.Segment = ExchangeMap.GetExchangeSegment(item.Exchange);
                    item.ScripName = pendingOrderDetails.Item3;
                    item.ScripCode = exchange;

                    if (UserInfo.UserId == Constants.User.ACE || (UserInfo.UserId == Constants.User.RE && AdminSettings.Reference.IsAdvanceOrderEnabled == false && AdminSettings.Reference.IsDynCashRptEnablePB.HasValue && AdminSettings.Reference.IsDynCashRptEnablePB.Value))
                    {
                        // Subscribes using the single item built above, under the same role
                        // condition as the completion path.
                        RequestUtilityNew.ObjRequestUtilityNew.ProcessSubscripUnSubscription(ReportsName.CashNetPositionReport, true, item);
                    }

                    #endregion
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessConfirmation", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Recomputes LTP and MTM in the turnover table for the ticked instrument.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
            try
            {
                // The tick's short exchange name is later matched against TradingSymbol in the
                // turnover table, and the LTP is passed on as text.
                string symbol = tick.ScripCode;
                float fltp = tick.LTP;
                string lastTradePrice = Convert.ToString(fltp);
                string exchange = tick.ExchangeShort;
                string scripCode = Empty;
                CashScripMaster cashScripMaster = null;

                // With no table or no rows nothing is recomputed, and the limit statement gets no
                // MTM update for this tick.
                if (dtNetTurnOverReport != null)
                {
                    if (dtNetTurnOverReport.Rows.Count != 0)
                    {
                        if (tick.Exchange != null)
                        {
                            // Only NSEFO and BSEFO ticks look up a scrip to get a security code.
                            // For any other tick, or when the lookup gives no CashScripMaster, the
                            // code stays empty and the row filters below match only rows whose
                            // SecurityCode is empty.
                            if (string.Equals(tick.Exchange, "NSEFO") || string.Equals(tick.Exchange, "BSEFO"))
                            {
                                cashScripMaster = MarketData.FetchScrip(tick.ExchCode, symbol) as CashScripMaster;
                                if (cashScripMaster != null)
                                {
                                    scripCode = cashScripMaster.ScripCode;
                                }
                            }
                        }

                        // Called even when no code was found, so the MTM totals over all rows are
                        // still recomputed and sent on every tick.
                        ProcessNetPositionTurnOverReportUpdateMTMPosition(scripCode, exchange, lastTradePrice);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessUpdatePrice()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Builds the turnover table's columns from the header's column names and then keys it.
        /// ReportDataProcessor prepares the position table first. Columns that already exist are
        /// skipped, so a second header does not add duplicates.
        /// </summary>
        private void CreateColumnInTurnOverReport()
        {
            try
            {
                ReportDataProcessor.CreateColumnInTurnOverReport(dtNetPostionReport);
                DataTable dt = dtNetTurnOverReport;
                lock (dtNetTurnOverReport)
                {
                    for (int i = 0; i < ReportsColumnMapping.Instance.NetPositionColumns.Length; i++)
                    {
                        // new DataColumn(name) leaves the default data type. Caption only changes
                        // the displayed text, and the ColumnName used by every lookup stays the
                        // header name.
                        DataColumn column = new DataColumn(ReportsColumnMapping.Instance.NetPositionColumns[i]);
                        string columName = ReportsColumnMapping.Instance.NetPositionColumns[i];

                        if (columName != null)
                        {
                            if (string.Equals(columName, "SetteType"))
                            {
                                column.Caption = @"Sett Type";
                            }
                            else if (string.Equals(columName, "BS"))
                            {
                                column.Caption = @"B / S";
                            }
                            else if (string.Equals(columName, "ExDate"))
                            {
                                column.Caption = @"Expiry Date";
                            }
                            else if (string.Equals(columName, "Symbol"))
                            {
                                column.Caption = @"Symbol";
                            }
                        }
                        // Adding a column whose name already exists would throw a
                        // DuplicateNameException, so existing names are left alone.
                        if (!(dt.Columns.Contains(ReportsColumnMapping.Instance.NetPositionColumns[i])))
                        {
                            dt.Columns.Add(column);
                        }
                    }

                    // The key is columns 0, 1 and 3. The split passes and the confirmation helpers
                    // put TradingSymbol, SecurityCode and the asset kind in those positions, and
                    // their Rows.Contains checks pass the same three values. A table with fewer
                    // than four columns makes this indexing throw, which is only logged.
                    DataColumn[] dcs = new DataColumn[3];
                    dcs[0] = dt.Columns[0];
                    dcs[1] = dt.Columns[1];
                    dcs[2] = dt.Columns[3];
                    dt.PrimaryKey = dcs;
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::CreateColumnInTurnOverReport()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Splits the temp table's rows into turnover rows, one pass per BS value. The cash pass
        /// runs on the UI thread and the others on the caller's thread. Each pass catches its own
        /// errors, so one failing pass does not stop the next.
        /// </summary>
        private void ProcessDefaultListData()
        {
            try
            {
                ProcessCashEquityData();
                ProcessForwardOptionChangeData();
                ProcessForexForwardData();
                ProcessFutureData();
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetDefaultListData()", ex.Message + " " + ex.StackTrace);
            }
        }

        private void ProcessCashEquityData()
        {
            try
            {
                // Dispatcher.Invoke is synchronous. ProcessData has finished on the UI thread
                // before this returns, so its reads of the temp table complete before the caller
                // clears it.
                object result = System.Windows.Application.Current.Dispatcher.Invoke(DispatcherPriority.Normal, new ThreadStart(ProcessData));
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetCashEquityData()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Copies every temp row whose BS is FORWARDOPTIONCHANGE into a turnover row with that
        /// value as its asset. Values are placed by position, so they must line up with the
        /// turnover column order set from NetPositionColumns. A key that already exists is left
        /// unchanged, so this pass never updates existing rows.
        /// </summary>
        private void ProcessForwardOptionChangeData()
        {
            try
            {
                // One array is reused for every row. A row that fails partway is skipped, so no
                // partial or previous values are added under the lock below.
                object[] values = new object[18];
                string net;
                string scripCode = Empty;

                // Select returns a fixed array of matching rows, so adding rows to the turnover
                // table inside the loop does not affect the enumeration.
                foreach (DataRow row in (dtNetPostionReportTemp).Select("BS='FORWARDOPTIONCHANGE'"))
                {
                    try
                    {
                        values[0] = net = row["TradingSymbol"].ToString();
                        values[1] = scripCode = row["SecurityCode"].ToString();

                        string key = scripCode;

                        if (IsNullOrEmpty(key))
                        {
                            values[2] = "-";
                        }
                        else
                        {
                            // Series comes from the scrip master for the code's segment. A null
                            // lookup gives "-", and a result of another type throws on the cast,
                            // so that row is skipped.
                            string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), key))?.Series;
                            if (IsNullOrEmpty(BC))
                            {
                                values[2] = "-";
                            }
                            else
                            {
                                values[2] = BC;
                            }
                        }

                        values[3] = "FORWARDOPTIONCHANGE";
                        values[4] = row["BQHoldingQty"].ToString();
                        values[5] = row["BQFreeQty"].ToString();
                        values[6] = row["BQHoldingPrice"].ToString();
                        values[7] = row["BQNetPosition"].ToString();
                        values[8] = row["BQNetOpenPrice"].ToString();
                        values[9] = row["BQBookedNetPL"].ToString();
                        values[10] = row["SQHoldingQty"].ToString();
                        values[11] = row["SQNetPosition"].ToString();
                        values[12] = row["NetTurnover"].ToString();
                        values[13] = row["RMS_Allocation"].ToString();
                        values[14] = row["AdvancedCash"].ToString();
                        // Unlike the other passes, this one copies AutoIntradaySqOff from the
                        // source row instead of writing "-". This pass also has no BQHoldingQty
                        // column check, so when that column is absent every row throws here and is
                        // skipped.
                        values[15] = row["AutoIntradaySqOff"].ToString();
                        values[16] = row["CurBalanceQty"].ToString();
                        values[17] = key;
                    }
                    catch (Exception ex)
                    {
                        GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetCashEquityData()", ex.Message + " " + ex.StackTrace);
                        continue;
                    }
                    lock (dtNetTurnOverReport)
                    {
                        // The three-value lookup matches the primary key set in
                        // CreateColumnInTurnOverReport, and it throws if that key has not been
                        // set.
                        if (!((dtNetTurnOverReport).Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[3]) })))
                        {
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(values);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetCashEquityData()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same copy as the FORWARDOPTIONCHANGE pass, but for BS='FOREXFORWARD'. It returns at once
        /// when the temp table has no BQHoldingQty column, which is the case before the header has
        /// built the columns.
        /// </summary>
        private void ProcessForexForwardData()
        {
            try
            {
                if (dtNetPostionReportTemp.Columns["BQHoldingQty"] == null) return;

                object[] values = new object[18];
                string net = string.Empty;
                string scripCode = Empty;

                foreach (DataRow row in (dtNetPostionReportTemp).Select("BS='FOREXFORWARD'"))
                {
                    try
                    {
                        values[0] = net = row["TradingSymbol"].ToString();
                        values[1] = scripCode = row["SecurityCode"].ToString();

                        string key = scripCode;

                        if (IsNullOrEmpty(key))
                        {
                            values[2] = "-";
                        }
                        else
                        {
                            string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), key))?.Series;
                            if (IsNullOrEmpty(BC))
                            {
                                values[2] = "-";
                            }
                            else
                            {
                                values[2] = BC;
                            }
                        }

                        values[3] = "FOREXFORWARD";
                        values[4] = row["BQHoldingQty"].ToString();
                        values[5] = row["BQFreeQty"].ToString();
                        values[6] = row["BQHoldingPrice"].ToString();
                        values[7] = row["BQNetPosition"].ToString();
                        values[8] = row["BQNetOpenPrice"].ToString();
                        values[9] = row["BQBookedNetPL"].ToString();
                        values[10] = row["SQHoldingQty"].ToString();
                        values[11] = row["SQNetPosition"].ToString();
                        values[12] = row["NetTurnover"].ToString();
                        values[13] = row["RMS_Allocation"].ToString();
                        values[14] = row["AdvancedCash"].ToString();
                        // AutoIntradaySqOff is always "-" for forex-forward rows.
                        values[15] = "-";
                        values[16] = row["CurBalanceQty"].ToString();
                        values[17] = key;
                    }
                    catch (Exception ex)
                    {
                        GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessAddedList()", ex.Message + " " + ex.StackTrace);
                        continue;
                    }
                    lock (dtNetTurnOverReport)
                    {
                        if (!((dtNetTurnOverReport).Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[3]) })))
                        {
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(values);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessAddedList()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Same copy as the forex-forward pass, for BS='FUTURE' rows, with the same guard on the
        /// BQHoldingQty column and the same rule that keys already present are not updated.
        /// </summary>
        private void ProcessFutureData()
        {
            try
            {
                if (dtNetPostionReportTemp.Columns["BQHoldingQty"] == null) return;

                object[] values = new object[18];
                string net = string.Empty;
                string scripCode = Empty;

                foreach (DataRow row in (dtNetPostionReportTemp).Select("BS='FUTURE'"))
                {
                    try
                    {
                        values[0] = net = row["TradingSymbol"].ToString();
                        values[1] = scripCode = row["SecurityCode"].ToString();

                        string key = scripCode;

                        if (IsNullOrEmpty(key))
                        {
                            values[2] = "-";
                        }
                        else
                        {
                            string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), key))?.Series;
                            if (IsNullOrEmpty(BC))
                            {
                                values[2] = "-";
                            }
                            else
                            {
                                values[2] = BC;
                            }
                        }

                        values[3] = "FUTURE";
                        values[4] = row["BQHoldingQty"].ToString();
                        values[5] = row["BQFreeQty"].ToString();
                        values[6] = row["BQHoldingPrice"].ToString();
                        values[7] = row["BQNetPosition"].ToString();
                        values[8] = row["BQNetOpenPrice"].ToString();
                        values[9] = row["BQBookedNetPL"].ToString();
                        values[10] = row["SQHoldingQty"].ToString();
                        values[11] = row["SQNetPosition"].ToString();
                        values[12] = row["NetTurnover"].ToString();
                        values[13] = row["RMS_Allocation"].ToString();
                        values[14] = row["AdvancedCash"].ToString();
                        values[15] = "-";
                        values[16] = row["CurBalanceQty"].ToString();
                        values[17] = key;
                    }
                    catch (Exception ex)
                    {
                        GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessFutureData():0", ex.Message + " " + ex.StackTrace);
                        continue;
                    }
                    lock (dtNetTurnOverReport)
                    {
                        if (!((dtNetTurnOverReport).Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[3]) })))
                        {
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(values);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessFutureData()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Parses the confirmation into a one-row copy of the position table's schema. If the row's
        /// BS is CAPITALMARKET, it updates the matching turnover row, or adds one when none
        /// matches. It returns null only when no column mapping exists. Otherwise it returns
        /// (TradingSymbol, SecurityCode, asset), where asset is the code only for a CAPITALMARKET
        /// record.
        /// </summary>
        private Tuple<string, string, string> GetPendingOrderOfNetPositionReport(string[] inData)
        {
            if (ReportsColumnMapping.Instance.NetPositionColumns == null)
            {
                return null;
            }

            string exchange = string.Empty;
            string scripCode = string.Empty;
            string asset = string.Empty;
            try
            {
                DataTable dtNetPosTemp = new DataTable();
                // Takes as many fields as there are columns, starting at index 12. Example: 18
                // columns use fields 12 to 29. A shorter array makes Join throw, which is caught,
                // and the empty strings set above are returned.
                string joinedData = Join("|", inData, 12, ReportsColumnMapping.Instance.NetPositionColumns.Length);
                object[] column_value_pairs;
                DataRow[] foundRows;

                lock (dtNetPostionReport)
                {
                    // Clone copies only the schema. The lock is held only while cloning, and the
                    // one parsed row lives in this local table. A field containing '|' splits into
                    // extra values, and Rows.Add then throws.
                    dtNetPosTemp = dtNetPostionReport.Clone();
                    DataRow row = (dtNetPosTemp.Rows).Add(joinedData.Split("|".ToCharArray(), StringSplitOptions.None));
                    exchange = Convert.ToString(dtNetPosTemp.Rows[0]["TradingSymbol"]);
                    scripCode = Convert.ToString(dtNetPosTemp.Rows[0]["SecurityCode"]);
                }


                column_value_pairs = new object[18];

                // The local table has one row, so at most one row matches and foundRows[0] is that
                // row.
                foundRows = dtNetPosTemp.Select("BS='CAPITALMARKET'");
                if (foundRows.Length != 0)
                {
                    column_value_pairs[0] = exchange = Convert.ToString(foundRows[0]["TradingSymbol"]);
                    column_value_pairs[1] = scripCode = Convert.ToString(foundRows[0]["SecurityCode"]);
                    asset = scripCode;
                    if (IsNullOrEmpty(asset))
                    {
                        column_value_pairs[2] = "-";
                    }
                    else
                    {
                        string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), asset))?.Series;
                        if (IsNullOrEmpty(BC))
                        {
                            column_value_pairs[2] = "-";
                        }
                        else
                        {
                            column_value_pairs[2] = BC;
                        }
                    }
                    column_value_pairs[3] = "CAPITALMARKET";
                    column_value_pairs[4] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                    column_value_pairs[5] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                    column_value_pairs[6] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                    column_value_pairs[7] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                    column_value_pairs[8] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                    column_value_pairs[9] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                    column_value_pairs[10] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                    column_value_pairs[11] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                    column_value_pairs[12] = Convert.ToString(foundRows[0]["NetTurnover"]);
                    column_value_pairs[13] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                    column_value_pairs[14] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                    column_value_pairs[15] = "-";
                    column_value_pairs[16] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                    column_value_pairs[17] = asset;

                    lock (dtNetTurnOverReport)
                    {
                        // The filter matches the cash-market pass's CAPITALMARKET rows of the
                        // instrument. Values that contain a quote break the filter expression.
                        DataRow[] turnOverRows = dtNetTurnOverReport.Select("SecurityCode = '" + scripCode + "' and TradingSymbol='" + exchange + "' and Asset = 'CAPITALMARKET'");
                        if (turnOverRows.Length != 0)
                        {
                            // BeginEdit and EndEdit apply all the field changes as one edit of the
                            // row.
                            turnOverRows[0].BeginEdit();
                            turnOverRows[0]["BQHoldingQty"] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                            turnOverRows[0]["BuyAvgPrice"] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                            turnOverRows[0]["BuyValue"] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                            turnOverRows[0]["BQNetPosition"] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                            turnOverRows[0]["SellAvgPrice"] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                            turnOverRows[0]["SellValue"] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                            turnOverRows[0]["NetQty"] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                            turnOverRows[0]["NetTurnOver"] = Convert.ToString(foundRows[0]["NetTurnover"]);
                            turnOverRows[0]["LTP"] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                            turnOverRows[0]["MTM_Position"] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                            turnOverRows[0]["AutoIntradaySqOff"] = "-";
                            turnOverRows[0]["SellQty"] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                            turnOverRows[0]["CurBalanceQty"] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                            turnOverRows[0].EndEdit();
                        }
                        else
                        {
                            // The new row is added by position from column_value_pairs, so its
                            // layout must match the turnover column order.
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(column_value_pairs);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetPendingOrderOfNetPositionReport", ex.Message + " " + ex.StackTrace);
            }
            return Tuple.Create(exchange, scripCode, asset);
        }

        /// <summary>
        /// Same parse as GetPendingOrderOfNetPositionReport, for a FORWARDOPTIONCHANGE record. It
        /// returns (TradingSymbol, SecurityCode) of that record, or two empty strings when the
        /// record is of another kind or parsing fails. Unlike the forward and option helpers it
        /// runs whatever the new F&amp;O report setting is.
        /// </summary>
        private Tuple<string, string> ForwardOptionchangeOrderOfNetPositionReport(string[] inData)
        {
            if (ReportsColumnMapping.Instance.NetPositionColumns == null)
            {
                return null;
            }

            string net = string.Empty;
            string scripCode;
            string asset = string.Empty;
            try
            {
                DataTable dtNetPosTemp = new DataTable();
                string joinedData = Join("|", inData, 12, ReportsColumnMapping.Instance.NetPositionColumns.Length);
                object[] column_value_pairs;
                DataRow[] foundRows;

                lock (dtNetPostionReport)
                {
                    dtNetPosTemp = dtNetPostionReport.Clone();
                    DataRow row = (dtNetPosTemp.Rows).Add(joinedData.Split("|".ToCharArray(), StringSplitOptions.None));
                }

                column_value_pairs = new object[18];

                foundRows = dtNetPosTemp.Select("BS='FORWARDOPTIONCHANGE'");
                if (foundRows.Length != 0)
                {
                    column_value_pairs[0] = net = Convert.ToString(foundRows[0]["TradingSymbol"]);
                    column_value_pairs[1] = scripCode = Convert.ToString(foundRows[0]["SecurityCode"]);
                    asset = scripCode;

                    if (IsNullOrEmpty(asset))
                    {
                        column_value_pairs[2] = "-";
                    }
                    else
                    {
                        string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), asset))?.Series;
                        if (IsNullOrEmpty(BC))
                        {
                            column_value_pairs[2] = "-";
                        }
                        else
                        {
                            column_value_pairs[2] = BC;
                        }
                    }

                    column_value_pairs[3] = "FORWARDOPTIONCHANGE";
                    column_value_pairs[4] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                    column_value_pairs[5] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                    column_value_pairs[6] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                    column_value_pairs[7] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                    column_value_pairs[8] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                    column_value_pairs[9] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                    column_value_pairs[10] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                    column_value_pairs[11] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                    column_value_pairs[12] = Convert.ToString(foundRows[0]["NetTurnover"]);
                    column_value_pairs[13] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                    column_value_pairs[14] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                    column_value_pairs[15] = Convert.ToString(foundRows[0]["AutoIntradaySqOff"]);
                    column_value_pairs[16] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                    column_value_pairs[17] = asset;

                    lock (dtNetTurnOverReport)
                    {
                        // Both the update and the added row take AutoIntradaySqOff from the
                        // record, where the other helpers write "-".
                        DataRow[] turnOverRows = dtNetTurnOverReport.Select("SecurityCode = '" + scripCode + "' and TradingSymbol='" + net + "' and Asset = 'FORWARDOPTIONCHANGE'");
                        if (turnOverRows.Length != 0)
                        {
                            turnOverRows[0].BeginEdit();
                            turnOverRows[0]["BQHoldingQty"] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                            turnOverRows[0]["BuyAvgPrice"] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                            turnOverRows[0]["BuyValue"] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                            turnOverRows[0]["BQNetPosition"] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                            turnOverRows[0]["SellAvgPrice"] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                            turnOverRows[0]["SellValue"] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                            turnOverRows[0]["NetQty"] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                            turnOverRows[0]["NetTurnOver"] = Convert.ToString(foundRows[0]["NetTurnover"]);
                            turnOverRows[0]["LTP"] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                            turnOverRows[0]["MTM_Position"] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                            turnOverRows[0]["CurBalanceQty"] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                            turnOverRows[0]["AutoIntradaySqOff"] = Convert.ToString(foundRows[0]["AutoIntradaySqOff"]);
                            turnOverRows[0]["SellQty"] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                            turnOverRows[0].EndEdit();
                        }
                        else
                        {
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(column_value_pairs);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetForwardOptionchangeOrderData()", ex.Message + " " + ex.StackTrace);
            }

            return Tuple.Create(net, asset);
        }

        /// <summary>
        /// Only active with the new F&amp;O report setting. It handles a FOREXFORWARD record like
        /// the cash helper handles a CAPITALMARKET one and returns (TradingSymbol, SecurityCode),
        /// or null when the parsed schema has no BQHoldingQty column.
        /// </summary>
        private Tuple<string, string> ForwardOrderOfNetPositionReport(string[] inData)
        {
            if (!Constants.IsNewFOReport)
            {
                return null;
            }

            if (ReportsColumnMapping.Instance.NetPositionColumns == null)
            {
                return null;
            }

            string net = string.Empty;
            string scripCode = string.Empty;
            string asset = string.Empty;
            try
            {
                DataTable dtNetPosTemp = new DataTable();
                string joinedData = Join("|", inData, 12, ReportsColumnMapping.Instance.NetPositionColumns.Length);
                object[] column_value_pairs;
                DataRow[] foundRows;

                lock (dtNetPostionReport)
                {
                    dtNetPosTemp = dtNetPostionReport.Clone();

                    DataRow row = (dtNetPosTemp.Rows).Add(joinedData.Split("|".ToCharArray(), StringSplitOptions.None));
                }

                // Returning here also skips the caller's fallback for this kind, since
                // ProcessConfirmation ignores a null result.
                if (dtNetPosTemp.Columns["BQHoldingQty"] == null)
                {
                    return null;
                }

                column_value_pairs = new object[18];
                foundRows = dtNetPosTemp.Select("BS='FOREXFORWARD'");
                if (foundRows.Length != 0)
                {
                    column_value_pairs[0] = net = Convert.ToString(foundRows[0]["TradingSymbol"]);
                    column_value_pairs[1] = scripCode = Convert.ToString(foundRows[0]["SecurityCode"]);
                    asset = scripCode;

                    if (IsNullOrEmpty(asset))
                    {
                        column_value_pairs[2] = "-";
                    }
                    else
                    {
                        string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), asset))?.Series;
                        if (IsNullOrEmpty(BC))
                        {
                            column_value_pairs[2] = "-";
                        }
                        else
                        {
                            column_value_pairs[2] = BC;
                        }
                    }

                    column_value_pairs[3] = "FOREXFORWARD";
                    column_value_pairs[4] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                    column_value_pairs[5] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                    column_value_pairs[6] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                    column_value_pairs[7] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                    column_value_pairs[8] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                    column_value_pairs[9] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                    column_value_pairs[10] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                    column_value_pairs[11] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                    column_value_pairs[12] = Convert.ToString(foundRows[0]["NetTurnover"]);
                    column_value_pairs[13] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                    column_value_pairs[14] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                    column_value_pairs[15] = "-";
                    column_value_pairs[16] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                    column_value_pairs[17] = asset;

                    lock (dtNetTurnOverReport)
                    {
                        // The lookup tests FOREXFORWARD rows of the instrument. When nothing
                        // matches, a new FOREXFORWARD row is added.
                        DataRow[] turnOverRows = dtNetTurnOverReport.Select("SecurityCode = '" + scripCode + "' and TradingSymbol='" + net + "' and Asset = 'FOREXFORWARD'");
                        if (turnOverRows.Length != 0)
                        {
                            turnOverRows[0].BeginEdit();
                            turnOverRows[0]["BQHoldingQty"] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                            turnOverRows[0]["BuyAvgPrice"] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                            turnOverRows[0]["BuyValue"] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                            turnOverRows[0]["BQNetPosition"] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                            turnOverRows[0]["SellAvgPrice"] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                            turnOverRows[0]["SellValue"] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                            turnOverRows[0]["NetQty"] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                            turnOverRows[0]["NetTurnOver"] = Convert.ToString(foundRows[0]["NetTurnover"]);
                            turnOverRows[0]["LTP"] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                            turnOverRows[0]["MTM_Position"] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                            turnOverRows[0]["CurBalanceQty"] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                            turnOverRows[0]["AutoIntradaySqOff"] = "-";
                            turnOverRows[0]["SellQty"] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                            turnOverRows[0].EndEdit();
                        }
                        else
                        {
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(column_value_pairs);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetForwardOrderData()", ex.Message + " " + ex.StackTrace);
            }
            return Tuple.Create(net, asset);
        }

        /// <summary>
        /// Only active with the new F&amp;O report setting. It handles a FUTURE record, matching
        /// turnover rows whose asset is FUTURE, and returns (TradingSymbol, SecurityCode) or null
        /// under the same conditions as ForwardOrderOfNetPositionReport.
        /// </summary>
        private Tuple<string, string> OptionOrderofNetPositionReport(string[] inData)
        {
            if (!Constants.IsNewFOReport)
            {
                return null;
            }

            if (ReportsColumnMapping.Instance.NetPositionColumns == null)
            {
                return null;
            }

            string net = string.Empty;
            string scripCode = string.Empty;
            string asset = string.Empty;
            try
            {
                DataTable dtNetPosTemp = new DataTable();
                string joinedData = Join("|", inData, 12, ReportsColumnMapping.Instance.NetPositionColumns.Length);
                object[] column_value_pairs;
                DataRow[] foundRows;

                lock (dtNetPostionReport)
                {
                    dtNetPosTemp = dtNetPostionReport.Clone();
                    DataRow row = (dtNetPosTemp.Rows).Add(joinedData.Split("|".ToCharArray(), StringSplitOptions.None));
                }

                if (dtNetPosTemp.Columns["BQHoldingQty"] == null)
                {
                    return null;
                }

                column_value_pairs = new object[18];
                foundRows = dtNetPosTemp.Select("BS='FUTURE'");
                if (foundRows.Length != 0)
                {
                    column_value_pairs[0] = net = Convert.ToString(foundRows[0]["TradingSymbol"]);
                    column_value_pairs[1] = scripCode = Convert.ToString(foundRows[0]["SecurityCode"]);
                    asset = scripCode;

                    if (IsNullOrEmpty(asset))
                    {
                        column_value_pairs[2] = "-";
                    }
                    else
                    {
                        string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), asset))?.Series;
                        if (IsNullOrEmpty(BC))
                        {
                            column_value_pairs[2] = "-";
                        }
                        else
                        {
                            column_value_pairs[2] = BC;
                        }
                    }

                    column_value_pairs[3] = "FUTURE";
                    column_value_pairs[4] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                    column_value_pairs[5] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                    column_value_pairs[6] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                    column_value_pairs[7] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                    column_value_pairs[8] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                    column_value_pairs[9] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                    column_value_pairs[10] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                    column_value_pairs[11] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                    column_value_pairs[12] = Convert.ToString(foundRows[0]["NetTurnover"]);
                    column_value_pairs[13] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                    column_value_pairs[14] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                    column_value_pairs[15] = "-";
                    column_value_pairs[16] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                    column_value_pairs[17] = asset;

                    lock (dtNetTurnOverReport)
                    {
                        DataRow[] turnOverRows = dtNetTurnOverReport.Select("SecurityCode = '" + scripCode + "' and TradingSymbol='" + net + "' and Asset = 'FUTURE'");
                        if (turnOverRows.Length != 0)
                        {
                            turnOverRows[0].BeginEdit();
                            turnOverRows[0]["BQHoldingQty"] = Convert.ToString(foundRows[0]["BQHoldingQty"]);
                            turnOverRows[0]["BuyAvgPrice"] = Convert.ToString(foundRows[0]["BQFreeQty"]);
                            turnOverRows[0]["BuyValue"] = Convert.ToString(foundRows[0]["BQHoldingPrice"]);
                            turnOverRows[0]["BQNetPosition"] = Convert.ToString(foundRows[0]["BQNetPosition"]);
                            turnOverRows[0]["SellAvgPrice"] = Convert.ToString(foundRows[0]["BQNetOpenPrice"]);
                            turnOverRows[0]["SellValue"] = Convert.ToString(foundRows[0]["BQBookedNetPL"]);
                            turnOverRows[0]["NetQty"] = Convert.ToString(foundRows[0]["SQNetPosition"]);
                            turnOverRows[0]["NetTurnOver"] = Convert.ToString(foundRows[0]["NetTurnover"]);
                            turnOverRows[0]["LTP"] = Convert.ToString(foundRows[0]["RMS_Allocation"]);
                            turnOverRows[0]["MTM_Position"] = Convert.ToString(foundRows[0]["AdvancedCash"]);
                            turnOverRows[0]["CurBalanceQty"] = Convert.ToString(foundRows[0]["CurBalanceQty"]);
                            turnOverRows[0]["AutoIntradaySqOff"] = "-";
                            turnOverRows[0]["SellQty"] = Convert.ToString(foundRows[0]["SQHoldingQty"]);
                            turnOverRows[0].EndEdit();
                        }
                        else
                        {
                            DataRow row2 = (dtNetTurnOverReport).Rows.Add(column_value_pairs);
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::GetOptionOrderData()", ex.Message + " " + ex.StackTrace);
            }
            return Tuple.Create(net, asset);
        }

        /// <summary>
        /// Under the turnover-table lock, it sets LTP and MTM on the matching CAPITALMARKET row and
        /// every matching FUTURE row. It then sums MTM over all rows into a cash total and a
        /// forex-forward total and sends both to the limit statement outside the lock.
        /// </summary>
        private void ProcessNetPositionTurnOverReportUpdateMTMPosition(string scripCode, string symbol, string lastTradePrice)
        {
            decimal totalBuyValue = 0;
            decimal totalFutureBuyValue = 0;
            int netQty = 0;
            decimal priceDifference = 0;
            try
            {
                lock (dtNetTurnOverReport)
                {
                    // Only the first matching cash row is updated. A failure here is logged and
                    // the future rows and totals still run.
                    DataRow[] foundRows = (dtNetTurnOverReport).Select("SecurityCode='" + scripCode + "' and TradingSymbol='" + symbol + "' and Asset ='CAPITALMARKET'");
                    try
                    {
                        if (foundRows.Length != 0)
                        {
                            object[] column_value_pairs = foundRows[0].ItemArray;
                            netQty = Convert.ToInt32(Convert.ToString(foundRows[0]["NetQty"]));
                            decimal lastPrice = Convert.ToDecimal(lastTradePrice);
                            column_value_pairs[dtNetTurnOverReport.Columns.IndexOf("LTP")] = lastPrice.ToString("0.00");
                            // MTM is (LTP minus average) times net quantity, using BuyAvgPrice for
                            // a long position and SellAvgPrice otherwise. Example: net 10, buy
                            // average 100, LTP 105.5 gives 55. Net -10, sell average 100, LTP 95
                            // gives 50. Net 0 gives 0.
                            if (netQty > 0)
                            {
                                priceDifference = lastPrice - Convert.ToDecimal(Convert.ToString(foundRows[0]["BuyAvgPrice"]));
                            }
                            else
                            {
                                priceDifference = lastPrice - Convert.ToDecimal(Convert.ToString(foundRows[0]["SellAvgPrice"]));
                            }
                            column_value_pairs[dtNetTurnOverReport.Columns.IndexOf("MTM_Position")] = Math.Round(priceDifference * netQty, 2);

                            foundRows[0].BeginEdit();
                            // The whole value array is written back at once, so LTP and MTM change
                            // together within one edit.
                            foundRows[0].ItemArray = column_value_pairs;
                            foundRows[0].EndEdit();
                        }
                    }
                    catch (Exception ex)
                    {
                        GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessNetPositionTurnOverReportUpdateMTMPosition():Cash", ex);
                    }

                    DataRow[] futureRows = (dtNetTurnOverReport).Select("SecurityCode='" + scripCode + "' and TradingSymbol = '" + symbol + "' and Asset ='FUTURE'");
                    if (futureRows.Length != 0)
                    {
                        // One try covers the whole loop, so a row that fails to convert stops the
                        // updates to the remaining future rows.
                        try
                        {
                            for (int i = 0; i < futureRows.Length; i++)
                            {
                                object[] column_value_pairs = futureRows[i].ItemArray;
                                netQty = Convert.ToInt32(Convert.ToString(futureRows[i]["NetQty"]));
                                decimal lastPrice = Convert.ToDecimal(lastTradePrice);
                                column_value_pairs[dtNetTurnOverReport.Columns.IndexOf("LTP")] = lastPrice.ToString("0.00");
                                if (netQty > 0)
                                {
                                    priceDifference = lastPrice - Convert.ToDecimal(Convert.ToString(futureRows[i]["BuyAvgPrice"]));
                                }
                                else
                                {
                                    priceDifference = lastPrice - Convert.ToDecimal(Convert.ToString(futureRows[i]["SellAvgPrice"]));
                                }
                                column_value_pairs[dtNetTurnOverReport.Columns.IndexOf("MTM_Position")] = Math.Round(priceDifference * netQty, 2);

                                futureRows[i].BeginEdit();
                                futureRows[i].ItemArray = column_value_pairs;
                                futureRows[i].EndEdit();
                            }
                        }
                        catch (Exception ex)
                        {
                            GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessNetPositionTurnOverReportUpdateMTMPosition():Future", ex);
                        }
                    }

                    // The totals read MTM_Position, NetQty and CurBalanceQty as decimal and int
                    // values. A value of another type makes the cast throw, the outer catch logs
                    // it, and no update is sent for this tick.
                    foreach (DataRow row in dtNetTurnOverReport.Rows)
                    {
                        decimal mtmPosition = (decimal)row["MTM_Position"];
                        if (mtmPosition != decimal.Zero)
                        {
                            int rowNetQty = (int)row["NetQty"];
                            // A long cash position adds its full MTM to the cash total.
                            if (string.Equals(Convert.ToString(row["Asset"]), "CAPITALMARKET") && rowNetQty != 0 && rowNetQty > 0)
                            {
                                totalBuyValue = totalBuyValue + mtmPosition;
                            }
                            else if (string.Equals(Convert.ToString(row["Asset"]), "CAPITALMARKET") && rowNetQty != 0 && rowNetQty < 0)
                            {
                                // A short cash position counts only the part of the short beyond
                                // CurBalanceQty, pro rata. Example: net -10, balance 4, MTM 50
                                // gives 50 / 10 × 6 = 30. When the short is no larger than the
                                // balance, nothing is added.
                                int grossActualQty = (int)row["CurBalanceQty"];
                                int netQty2 = Math.Abs(rowNetQty);
                                decimal res = Convert.ToDecimal(netQty2 - grossActualQty);
                                if (netQty2 > grossActualQty)
                                {
                                    totalBuyValue = totalBuyValue + (mtmPosition / netQty2) * res;
                                }
                            }
                            // Only long FOREXFORWARD positions feed the second total. FUTURE rows
                            // get LTP and MTM above but add to neither total.
                            if (string.Equals(Convert.ToString(row["Asset"]), "FOREXFORWARD") && rowNetQty != 0 && rowNetQty > 0)
                            {
                                totalFutureBuyValue = totalFutureBuyValue + mtmPosition;
                            }
                        }
                    }
                }

                RequestUtilityNew.ObjRequestUtilityNew.oLimitstatement.ProcessUpdateMTM(totalBuyValue, Constants.NOTEQUITY, totalFutureBuyValue);
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessNetPositionTurnOverReportUpdateMTMPosition()", ex);
            }
        }

        /// <summary>
        /// Returns the live turnover table itself, not a copy, whatever report name is passed.
        /// Other threads change it under a lock on the same object.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return dtNetTurnOverReport;
        }

        /// <summary>
        /// Subtracts orderQty from BackQueueQty on every matching cash row. This runs under the
        /// turnover-table lock.
        /// </summary>
        public void UpdateBktQtyValue(string exchange, string scripCode, string orderQty)
        {
            try
            {
                lock (dtNetTurnOverReport)
                {
                    // Matches on code, symbol and the CAPITALMARKET asset. A symbol or code
                    // containing a quote breaks the filter expression, and the error is only
                    // logged.
                    DataRow[] foundRows = dtNetTurnOverReport.Select("SecurityCode='" + scripCode + "' and TradingSymbol='" + exchange + "' and Asset ='CAPITALMARKET'");
                    foreach (var row in foundRows)
                    {
                        // Example: BackQueueQty 50 and orderQty "20" give 30. A non-numeric order
                        // quantity, a null value or a table without a BackQueueQty column throws
                        // on the first row, so no row changes.
                        row["BackQueueQty"] = Convert.ToInt32(row["BackQueueQty"]) - Convert.ToInt32(orderQty);
                    }
                }
            }
            catch (Exception ex)
            {
                GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::UpdateBktQtyValue()", ex.Message + " " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Replays the messages queued before the header, in order. processStatus is already true,
        /// so ProcessReport parses them instead of queuing them again, and their counts are added
        /// once on replay. The finally block empties the list even after an error, so no message is
        /// replayed twice.
        /// </summary>
        private void ProcessPendingConfirmationFirstTime()
        {
            lock (requestData)
            {
                try
                {
                    foreach (var data in requestData)
                    {
                        // Each ProcessReport call catches its own errors, so one bad message is
                        // recorded as ERROR without stopping the rest of the replay.
                        ProcessReport(data, 0);
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnLogger("Netposition::ProcessPendingConfirmationFirstTime()" + ex.Message + " " + ex.StackTrace);
                }
                finally
                {
                    if (requestData != null)
                    {
                        requestData.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Runs on the UI thread through ProcessCashEquityData. It copies each CAPITALMARKET temp
        /// row into a turnover row with that asset. As in the other passes, keys already present
        /// are left unchanged and a row that fails partway is skipped. Rows.Add copies the values,
        /// so the one array can be refilled for every row.
        /// </summary>
        private void ProcessData()
        {
            object[] values = new object[18];
            foreach (DataRow row in dtNetPostionReportTemp.Select("BS='CAPITALMARKET'"))
            {
                // The source row's values are saved here and written back once the row has been
                // handled. A row skipped by the catch is not written back.
                object[] tempValues = row.ItemArray;
                string net, scripCode;
                try
                {
                    net = string.Empty;
                    values[0] = net = row["TradingSymbol"].ToString();
                    values[1] = scripCode = row["SecurityCode"].ToString();

                    string key = scripCode;
                    if (IsNullOrEmpty(key))
                    {
                        values[2] = "-";
                    }
                    else
                    {
                        string BC = ((CashScripMaster)MarketData.FetchScrip(ExchangeMap.GetExchangeSegment(scripCode), key))?.Series;
                        if (IsNullOrEmpty(BC))
                        {
                            values[2] = "-";
                        }
                        else
                        {
                            values[2] = BC;
                        }
                    }
                    values[3] = "CAPITALMARKET";
                    values[4] = row["BQHoldingQty"].ToString();
                    values[5] = row["BQFreeQty"].ToString();
                    values[6] = row["BQHoldingPrice"].ToString();
                    values[7] = row["BQNetPosition"].ToString();
                    values[8] = row["BQNetOpenPrice"].ToString();
                    values[9] = row["BQBookedNetPL"].ToString();
                    values[10] = row["SQHoldingQty"].ToString();
                    values[11] = row["SQNetPosition"].ToString();
                    values[12] = row["NetTurnover"].ToString();
                    values[13] = row["RMS_Allocation"].ToString();
                    values[14] = row["AdvancedCash"].ToString();
                    // AutoIntradaySqOff is always "-" for cash rows. Values are placed by
                    // position, so the order must match the turnover columns.
                    values[15] = "-";
                    values[16] = row["CurBalanceQty"].ToString();
                    values[17] = key;
                }
                catch (Exception ex)
                {
                    GlobalLogger.LogWrite(GeneralEvents.Reference, "Netposition::ProcessData():0", ex.Message + " " + ex.StackTrace);
                    continue;
                }
                lock (dtNetTurnOverReport)
                {
                    // Same three-value key as the table's primary key: symbol, code and asset
                    // kind.
                    if (!((dtNetTurnOverReport).Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[3]) })))
                    {
                        DataRow row2 = (dtNetTurnOverReport).Rows.Add(values);
                    }
                }
                row.ItemArray = tempValues;
            }
        }
    }
}
