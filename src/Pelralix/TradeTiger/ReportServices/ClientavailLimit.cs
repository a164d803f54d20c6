/*
 * Parses paged client available limit responses into dtClientavalLmtReport. A page whose field 9
 * is the 901 response code carries the column header, and data pages that arrive before it are
 * queued in fetchDataList and replayed once it has been read. Data fields are grouped into rows,
 * with a field containing the OfflinPre marker closing each row, and each row is added to the
 * table under a lock. A running record count is compared with the server's total to detect
 * completion, after which the state resets, the request is removed and listeners are notified.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Diagnostics;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.TS.Derivatives;
using Pelralix.TradeTiger.Global;

namespace Pelralix.TradeTiger.ReportServices
{
    public class ClientavailLimit : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly ClientavailLimit OBJNCClientAvailHolder = new ClientavailLimit();

        /// <summary>
        /// Replayed pages overwrite this header, so the counts needed later are first copied into
        /// locals.
        /// </summary>
        OrderReportHeader orderReportHeader;
        /// <summary>
        /// True once the header page of the current report has been read. Data pages seen while it
        /// is false are queued rather than parsed.
        /// </summary>
        bool IsLastReceived = false;
        /// <summary>
        /// Data pages that arrived before the header, kept in arrival order and locked while being
        /// added or replayed.
        /// </summary>
        List<string[]> fetchDataList = new List<string[]>();

        public ClientavailLimit() { }

        /// <summary>
        /// Does nothing, because this report ignores confirmations.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
        }

        /// <summary>
        /// Does nothing, because price ticks do not change this report.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
        }

        /// <summary>
        /// Returns the same table whatever report name is passed.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return this.dtClientavalLmtReport;
        }

        /// <summary>
        /// Runs for every page of the response, including pages replayed by ProcessDataPending.
        /// Pages whose request id does not match the ClientavalLmt request are ignored.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            // The report name sent to listeners; it stays PlaceOrder unless the request id carries
            // a valid name after a dollar sign.
            ReportsName reportsCurName = ReportsName.PlaceOrder;
            try
            {
                dataColumnNunmberStart = 0;
                orderReportHeader = new OrderReportHeader(fetchData);

                if (ReportsUtility.IsRptReqIDMatching(ReportsName.ClientavalLmt, orderReportHeader.RequestId))
                {
                    // For an id like abc$Name, element 1 holds Name. It must match a ReportsName
                    // member, or the parse fails, is logged, and the default stays.
                    string[] arrInternalRequestCode = orderReportHeader.RequestId.Split('$');

                    try
                    {
                        if (arrInternalRequestCode.Length > 1)
                            reportsCurName = (ReportsName)Enum.Parse(typeof(ReportsName), arrInternalRequestCode[1]);
                    }
                    catch (Exception exc)
                    {
                        Logger.Logger.LogError(this, ConstantStrings.TradeTigerConstantStrings.EDITSAVE_ORDER + exc.Message + ConstantStrings.TradeTigerConstantStrings.STACK + exc.StackTrace);
                    }

                    // rowData collects only this page's header column names.
                    rowData.Clear();
                    object[] data = null;
                    // A count that cannot be converted throws and takes the catch path, which
                    // resets the running total.
                    int numRecs = Convert.ToInt32(orderReportHeader.MemRequestRecords);
                    int totRecs = Convert.ToInt32(orderReportHeader.TotalRecords);
                    // Error code 900 ends the download without adding to the running total or
                    // notifying report listeners.
                    if (orderReportHeader.ErrorCode.ToString() == "900")
                    {
                        isRequestDownloaded = ReportRequest.YES;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                        return;
                    }

                    // Running total across pages; once it reaches the server's total count the
                    // report is complete and the counter resets to zero.
                    totalCrntRecdCountClientavalLmt = totalCrntRecdCountClientavalLmt + numRecs;

                    // A page that would push the running total past the server total is not
                    // parsed, but the completion below still runs and resets the total.
                    if (totalCrntRecdCountClientavalLmt <= totRecs)
                    {
                        // Field 9 decides the page kind. A page with fewer than ten fields throws
                        // and goes to the catch path.
                        if (fetchData[9] == ConstantStrings.TradeTigerConstantStrings.RESPONSE_CODE_901)
                        {
                            dataColumnNunmberStart = 9;
                            recordcount = 0;
                            // Header names run from index 9 up to the first field containing the
                            // marker. The three characters from the marker onward become the last
                            // column name.
                            for (int i = dataColumnNunmberStart; i < fetchData.Count(); i++)
                            {
                                if (fetchData[i].IndexOf(ConstantStrings.TradeTigerConstantStrings.OfflinPre) < 0)
                                {
                                    rowData.Add(fetchData[i]);
                                    recordcount++;
                                }
                                else
                                {
                                    string strMayContWithTail = fetchData[i];
                                    string strMayContWithoutTail = strMayContWithTail.Substring(strMayContWithTail.IndexOf(ConstantStrings.TradeTigerConstantStrings.OfflinPre), 3);
                                    rowData.Add(strMayContWithoutTail);
                                    recordcount++;
                                    ReportUtil.Instance.AddColumnName(rowData);
                                    GridViewFormation(ReportsName.ClientavalLmt);
                                    // Moves the start past the header fields, so the row loop
                                    // below begins at the first data field of this same page.
                                    dataColumnNunmberStart = dataColumnNunmberStart + rowData.Count;
                                    break;
                                }
                            }

                            // Set before the replay, so queued pages take the parsing branch
                            // instead of being queued again.
                            IsLastReceived = true;

                            if (fetchDataList.Count > 0)
                            {
                                // Each replayed page resets and moves dataColumnNunmberStart, so
                                // the value is saved and restored for the row loop below.
                                var headerRecordStart = dataColumnNunmberStart;
                                ProcessDataPending();
                                dataColumnNunmberStart = headerRecordStart;
                            }
                        }
                        else if (!fetchData[9].Equals(ConstantStrings.TradeTigerConstantStrings.RESPONSE_CODE_901))
                        {
                            if (IsLastReceived == false)
                            {
                                // Takes the page's records back out of the running total so they
                                // are counted once, when replayed. For example, with 10 expected,
                                // a 4-record page arriving first leaves the total at 0.
                                totalCrntRecdCountClientavalLmt -= numRecs;
                                lock (fetchDataList)
                                {
                                    fetchDataList.Add(fetchData);
                                }
                                Logger.Logger.LogError(this, ConstantStrings.TradeTigerConstantStrings.CLIENTAVALLMT_RESPONSE_WAITTING);
                                return;
                            }
                            else
                            {
                                int columnCounter = 0;
                                dataColumnNunmberStart = 9;
                                // Each row spans as many fields as the header has columns, and
                                // recordcount holds that width to advance dataColumnNunmberStart
                                // by one row.
                                recordcount = ReportUtil.Instance.headClientavalLmt.Length;
                                // One buffer is reused for every row of the page, so a row with
                                // more fields than header columns throws IndexOutOfRangeException.
                                data = new object[ReportUtil.Instance.headClientavalLmt.Length];
                                for (int i = dataColumnNunmberStart; i < fetchData.Count(); i++)
                                {
                                    if (fetchData[i].IndexOf(ConstantStrings.TradeTigerConstantStrings.OfflinPre) < 0)
                                    {
                                        // Empty fields are stored as the FN_NA text.
                                        if (!string.IsNullOrEmpty(fetchData[i]))
                                        {
                                            data[columnCounter] = fetchData[i];
                                        }
                                        else
                                        {
                                            data[columnCounter] = ConstantStrings.TradeTigerConstantStrings.FN_NA;
                                        }
                                        columnCounter++;
                                    }
                                    else
                                    {
                                        // The marker field closes the row. Only the three
                                        // characters from the marker onward are kept as its last
                                        // value, and the column counter restarts for the next row.
                                        string value = fetchData[i].Substring(fetchData[i].IndexOf(ConstantStrings.TradeTigerConstantStrings.OfflinPre), 3);
                                        if (!string.IsNullOrEmpty(value))
                                        {
                                            data[columnCounter] = value;
                                        }
                                        else
                                        {
                                            data[columnCounter] = ConstantStrings.TradeTigerConstantStrings.FN_NA;
                                        }
                                        columnCounter++;
                                        columnCounter = 0;
                                        dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                        lock (dtClientavalLmtReport)
                                        {
                                            // The row is added the same way for every user id.
                                            switch (UserInfo.UserId)
                                            {
                                                case Constants.User.TSS:
                                                    DataRow dtrow = dtClientavalLmtReport.Rows.Add(data);
                                                    break;
                                                case Constants.User.TT:
                                                case Constants.User.HYPERTT:
                                                case Constants.User.TTWEB:
                                                default:
                                                    DataRow dtrow1 = dtClientavalLmtReport.Rows.Add(data);
                                                    break;
                                            }
                                        }
                                    }

                                }
                            }

                        }
                        // Reads rows starting at dataColumnNunmberStart, which on a header page is
                        // the first field after the header.
                        recordcount = ReportUtil.Instance.headClientavalLmt.Length;
                        data = new object[ReportUtil.Instance.headClientavalLmt.Length];
                        int intDataCol = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.Count(); i++)
                        {
                            if (fetchData[i].IndexOf(ConstantStrings.TradeTigerConstantStrings.OfflinPre) < 0)
                            {
                                if (!string.IsNullOrEmpty(fetchData[i]))
                                {
                                    data[intDataCol] = fetchData[i];
                                }
                                else
                                {
                                    data[intDataCol] = ConstantStrings.TradeTigerConstantStrings.FN_NA;
                                }
                                intDataCol++;
                            }
                            else
                            {
                                string value = fetchData[i].Substring(fetchData[i].IndexOf(ConstantStrings.TradeTigerConstantStrings.OfflinPre), 3);
                                if (!string.IsNullOrEmpty(value))
                                {
                                    data[intDataCol] = value;
                                }
                                else
                                {
                                    data[intDataCol] = ConstantStrings.TradeTigerConstantStrings.FN_NA;
                                }
                                intDataCol++;
                                intDataCol = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                lock (dtClientavalLmtReport)
                                { 
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.TSS:
                                            DataRow dtrow = dtClientavalLmtReport.Rows.Add(data);
                                            break;
                                        case Constants.User.TT:
                                        case Constants.User.HYPERTT:
                                        case Constants.User.TTWEB:
                                        default:
                                            DataRow dtrow1 = dtClientavalLmtReport.Rows.Add(data);
                                            break;
                                    } 
                                }
                            }

                        }
                    }

                    // Also reached after a page that overshot the total. Clearing IsLastReceived
                    // means the next report must deliver its header before its data pages are
                    // parsed.
                    if (totalCrntRecdCountClientavalLmt >= totRecs)
                    {
                        IsLastReceived = false;
                        totalCrntRecdCountClientavalLmt = 0;
                        ReportsUtility.RemoveLastReportReq(ReportsName.ClientavalLmt);
                        EventNotifier.DataNotifierNotify(ReportsName.ClientavalLmt, reportsCurName);
                    }

                    // For the TSS user, the first processed page marks the download done and
                    // raises completion, separately from the report's own completion above.
                    if (isRequestDownloaded == ReportRequest.NO)
                    {
                        if (UserInfo.UserId == Constants.User.TSS)
                        {
                            isRequestDownloaded = ReportRequest.YES;
                            RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                ReportsUtility.RemoveLastReportReq(ReportsName.ClientavalLmt);
                Logger.Logger.LogError(this, ConstantStrings.TradeTigerConstantStrings.CLIENTAVALLMT_RESPONSE + ex.Message + ConstantStrings.TradeTigerConstantStrings.STACK + ex.StackTrace);
                if (isRequestDownloaded == ReportRequest.NO)
                {
                    if (UserInfo.UserId == Constants.User.TSS)
                    {
                        isRequestDownloaded = ReportRequest.YES;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
                totalCrntRecdCountClientavalLmt = 0;
                EventNotifier.DataNotifierNotify(ReportsName.ClientavalLmt, reportsCurName);
            }
        }

        /// <summary>
        /// Does nothing.
        /// </summary>
        public void ProcessUpdateMTMCurr(double mtm, double bpl)
        {
        }

        /// <summary>
        /// Replays queued pages in arrival order through ProcessReport, and the lock is re-entrant
        /// for the same thread. The queue is cleared afterwards even if a page throws, and in that
        /// case the remaining pages are dropped unprocessed.
        /// </summary>
        private void ProcessDataPending()
        {
            lock (fetchDataList)
            {
                try
                {
                    foreach (var items in fetchDataList)
                    {
                        this.ProcessReport(items);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Logger.LogError(this, ConstantStrings.TradeTigerConstantStrings.CLIENTAVALLMT_PENDING_RESPONSE + ex.Message + ConstantStrings.TradeTigerConstantStrings.STACK + ex.StackTrace);
                }
                finally
                {
                    if (fetchDataList != null) fetchDataList.Clear();
                }
            }
        }
    }
}
