/*
 * Collects margin records that arrive over several report messages into dtNFULWiseMarginReport,
 * and applies later confirmation updates to it. ProcessReport accepts only messages for the
 * pending request and adds each message's record count to a running total. A message whose field 9
 * holds the time-stamp marker is the header with the column names; data messages that arrive
 * before it are queued and then replayed through ProcessReport. Records end at fields containing
 * the NoInformation marker and are added when their key is new. When the count reaches the
 * announced total, a table copy is reported and the count resets.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Represents NFULWiseMargin's report.
    /// </summary>
    public class NFULWiseMargin : PreRequest 
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NFULWiseMargin OBJNFULWiseMarginHolder = new NFULWiseMargin();
        /// <summary>
        /// The key this report is registered under in the order report utility (RequestUtility
        /// .ProcessAddIntoHashtablePreRequest).
        /// </summary>
        public static string strReportKey = "RnfULWiseMarginReport";

        #region Private Members
        /// <summary>
        /// Header of the message being processed; a replayed message overwrites it.
        /// </summary>
        private OrderReportHeader orderDataHeader;
       
        /// <summary>
        /// True once the header with the column names has been parsed; while it is false, data
        /// messages are queued instead of parsed. The completion step resets it, but the catch
        /// block does not.
        /// </summary>
        private bool isMsgDownloadCompleted = false;
       
        /// <summary>
        /// Data messages received before the header, kept in arrival order. The list is guarded by
        /// its own lock and cleared after replay.
        /// </summary>
        private List<string[]> lstPendingConfirmationMessages = new List<string[]>();
        #endregion
        #region Public Methods
        public NFULWiseMargin() : base()
        {
        }

        /// <summary>
        /// To process each record of report data.
        /// This method will be used to retreive the report message record and process it and update the data in table.
        /// </summary>
        /// <param name="fetchData">message</param>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
            try
            {
                //Get the message identifier.
                orderDataHeader = new OrderReportHeader(fetchData);

                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NFULWiseMargin, orderDataHeader.RequestId))
                {
                    return;
                }

                dataColumnNunmberStart = 0;
                List<string> rowdata;
                object[] rdata;
                object[] tempdr;
                // These conversions run before the no-record check, so a count that does not parse
                // as an integer throws even for a no-record reply, and the catch then marks the
                // request failed.
                int crntRecordsCount = Convert.ToInt32(orderDataHeader.MemRequestRecords);
                int totalRecordsCount = Convert.ToInt32(orderDataHeader.TotalRecords);

                if (Convert.ToString(orderDataHeader.ErrorCode).Trim() == Common.NoRecordIC)
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.NFULWiseMargin);
                    isRequestDownloaded = ReportRequest.Completed;
                    // Raise Report event that report request completed
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }

                // totalCrntRecdCountNFUlwise accumulates across messages and is reset only on
                // completion or failure. Example: with 10 records announced, messages of 4, 4 and
                // 2 records bring it to 4, 8 and 10, and the third message completes the request.
                totalCrntRecdCountNFUlwise += crntRecordsCount;

                // Once the running count passes the announced total, no row parsing is done, but
                // the completion check below still runs and resets the count.
                if (totalCrntRecdCountNFUlwise <= totalRecordsCount)
                {
                    // Header message: the names run from field 9 up to and including the first
                    // field with the marker. Example: names in fields 9 to 12 and the marker in
                    // field 13 give five names, so dataColumnNunmberStart becomes 9 + 5 = 14, and
                    // the records after them are read by the second pass below.
                    if (fetchData[9] == Common.TimeStamp)
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        rowdata = new List<string>();
                        for (int startposition = dataColumnNunmberStart; startposition < fetchData.GetUpperBound(0); startposition++)
                        {
                            if (fetchData[startposition].IndexOf(Common.NoInformation) < 0)
                            {
                                rowdata.Add(Convert.ToString(fetchData[startposition]).Trim());
                                recordcount += 1;
                            }
                            else
                            {
                                string data = fetchData[startposition].Substring(fetchData[startposition].IndexOf(Common.NoInformation), 3);
                                rowdata.Add(data);
                                recordcount += 1;
                                // The stored names include the marker fragment, and their count
                                // sizes every record buffer below.
                                ReportsManager.SetNFULWiseReports(rowdata);
                                ReportsUtility.DataCompleted(ReportsName.NFULWiseMargin);
                                dataColumnNunmberStart += rowdata.Count;
                                break;
                            }
                        }

                        isMsgDownloadCompleted = true;
                        if (lstPendingConfirmationMessages.Count > 0)
                        {
                            // Data messages that arrived before the header are replayed now that
                            // the column count is known.
                            int headerColumnStart = dataColumnNunmberStart;
                            UpdateNFULWiseMarginReportWithUpdatedConfMsg();
                            // The replay calls ProcessReport again, which overwrites
                            // dataColumnNunmberStart, so the header's position is restored for the
                            // second pass over this message.
                            dataColumnNunmberStart = headerColumnStart;
                        }
                    }
                    else if (fetchData[9] != Common.TimeStamp)
                    {
                        // The queued message's records are taken back out of the running count,
                        // because the replay adds them again.
                        if (!isMsgDownloadCompleted)
                        {
                            totalCrntRecdCountNFUlwise -= crntRecordsCount;

                            lock (lstPendingConfirmationMessages)
                            {
                                lstPendingConfirmationMessages.Add(fetchData);
                            }
                            RaiseOnLogger(Common.Exception);

                            return;
                        }

                        // Data message: each record's fields are read into rdata, one slot per
                        // name, and a field containing the marker ends the record.
                        int index = 0;
                        dataColumnNunmberStart = 9;
                        recordcount = ReportsManager.NFULWisereports.Length;
                        // rdata is allocated once per message and reused for each record, so a
                        // record with fewer fields than names keeps the trailing values of the
                        // record before it. A record with more fields than names throws, and the
                        // catch marks the request failed.
                        rdata = new object[recordcount];
                        for (int startposition = dataColumnNunmberStart; startposition < fetchData.GetUpperBound(0); startposition++)
                        {
                            if (fetchData[startposition].IndexOf(Common.NoInformation) < 0)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(fetchData[startposition]).Trim()))
                                {
                                    rdata[index] = Convert.ToString(fetchData[startposition]).Trim();
                                }
                                else
                                {
                                    rdata[index] = Constants.NoValue;
                                }
                                index += 1;
                            }
                            else
                            {
                                string data = fetchData[startposition].Substring(fetchData[startposition].IndexOf(Common.NoInformation), 3);
                                if (!string.IsNullOrEmpty(data))
                                {
                                    rdata[index] = data;
                                }
                                else
                                {
                                    rdata[index] = string.Empty;
                                }

                                index += 1;
                                index = 0;
                                // Each record moves dataColumnNunmberStart on by the name count.
                                // After two records of a 10-name report it stands at 9 + 20 = 29,
                                // where the second pass begins.
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                lock (dtNFULWiseMarginReport)
                                {
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.BackOffice:
                                            // Rows.Contains compares these four values with the
                                            // table's primary key columns in key order, and a
                                            // record whose key is already present is skipped.
                                            // BackOffice users get only the rows whose first field
                                            // equals ClientSettings.ClientId.
                                            if (!dtNFULWiseMarginReport.Rows.Contains(new object[4] { Convert.ToString(rdata[0]).Trim(), Convert.ToString(rdata[1]).Trim(), Convert.ToString(rdata[7]).Trim(), Convert.ToString(rdata[8]).Trim() }))
                                            {
                                                if (ClientSettings.ClientId == Convert.ToString(rdata[0]).Trim())
                                                {
                                                    DataRow newRow = dtNFULWiseMarginReport.Rows.Add(rdata);
                                                }
                                            }
                                            break;
                                        default:
                                            if (!dtNFULWiseMarginReport.Rows.Contains(new object[4] { Convert.ToString(rdata[0]).Trim(), Convert.ToString(rdata[1]).Trim(), Convert.ToString(rdata[7]).Trim(), Convert.ToString(rdata[8]).Trim() }))
                                            {
                                                DataRow newRow = dtNFULWiseMarginReport.Rows.Add(rdata);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    //CollectiveInfomaion Message

                    recordcount = ReportsManager.NFULWisereports.Length;
                    // Second pass: reads records from dataColumnNunmberStart to the end under the
                    // same rules. This covers the records that follow the names in a header
                    // message and any fields beyond the first pass's position in a data message.
                    tempdr = new object[recordcount];

                    int i = 0;
                    for (int startposition = dataColumnNunmberStart; startposition < fetchData.GetUpperBound(0); startposition++)
                    {
                        if (fetchData[startposition].IndexOf(Common.NoInformation) < 0)
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(fetchData[startposition]).Trim()))
                            {
                                tempdr[i] = Convert.ToString(fetchData[startposition]).Trim();
                            }
                            else
                            {
                                tempdr[i] = Constants.NoValue;
                            }
                            i += 1;
                        }
                        else
                        {
                            string data = fetchData[startposition].Substring(fetchData[startposition].IndexOf(Common.NoInformation), 3);
                            if (!string.IsNullOrEmpty(data))
                            {
                                tempdr[i] = data;
                            }
                            else
                            {
                                tempdr[i] = Constants.NoValue;
                            }
                            i = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                            lock (dtNFULWiseMarginReport)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.BackOffice:
                                        // The duplicate and client checks match the first pass, so
                                        // a record seen in both passes is added once.
                                        if (!dtNFULWiseMarginReport.Rows.Contains(new object[4] { Convert.ToString(tempdr[0]).Trim(), Convert.ToString(tempdr[1]).Trim(), Convert.ToString(tempdr[7]).Trim(), Convert.ToString(tempdr[8]).Trim() }))
                                        {
                                            if (ClientSettings.ClientId == Convert.ToString(tempdr[0]).Trim())
                                            {
                                                DataRow newRow = dtNFULWiseMarginReport.Rows.Add(tempdr);
                                            }
                                        }
                                        break;
                                    default:
                                        if (!dtNFULWiseMarginReport.Rows.Contains(new object[4] { Convert.ToString(tempdr[0]).Trim(), Convert.ToString(tempdr[1]).Trim(), Convert.ToString(tempdr[7]).Trim(), Convert.ToString(tempdr[8]).Trim() }))
                                        {
                                            DataRow newRow = dtNFULWiseMarginReport.Rows.Add(tempdr);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }

                // Completion runs when the count reaches or passes the total, so an overshoot
                // also completes and resets the count.
                if (totalCrntRecdCountNFUlwise >= totalRecordsCount)
                {
                    // Clearing the flag makes the next request's data messages wait in the queue
                    // until that request's header arrives.
                    isMsgDownloadCompleted = false;
                    ReportsUtility.RemoveLastReportReq(ReportsName.NFULWiseMargin);
                    totalCrntRecdCountNFUlwise = 0;
                    DataTable dtReportCopy = null;
                    lock (dtNFULWiseMarginReport)
                    {
                        // The copy is taken under the lock, so DataCompleted receives a snapshot
                        // that later merges do not change.
                        dtReportCopy = dtNFULWiseMarginReport.Copy();
                    }
                    ReportsUtility.DataCompleted(ReportsName.NFULWiseMargin, dtReportCopy);
                    RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NFULWiseMargin, Constants.ReportStatus.Completed);
                }

                // MTF & Non MTF Report Download Completed
                if (!ReportsUtility.IsContainsAnyReq())
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.Completed;
                        // Raise Report event that report request completed
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure marks the request failed, removes it and, at the end, resets the
                // running count. isMsgDownloadCompleted and any queued messages are left as they
                // are.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NFULWiseMargin, Constants.ReportStatus.Failed);
                ReportsUtility.RemoveLastReportReq(ReportsName.NFULWiseMargin);
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcFetchReport, ex.Message, strStackTrace : ex.StackTrace));
                // MTF & Non MTF Report Download Completed
                if (!ReportsUtility.IsContainsAnyReq())
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.Completed;
                        // Raise Report event that report request completed
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
                totalCrntRecdCountNFUlwise = 0;
            }
        }

        /// <summary>
        /// To process each confirmation message.
        /// This method will be used to retreive the confirm message record which updates the report message record and process it and update the data in table.
        /// </summary>
        /// <param name="fetchData">message</param>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
            try
            {
                // Confirmations are ignored until ReportsManager holds the column names from a
                // header message.
                if (ReportsManager.NFULWisereports == null) return;
                // For both user types, field 12 must equal the logged-in client. A Trader also
                // needs advance orders disabled, and any other user is ignored.
                if ((UserInfo.UserId == Constants.User.BackOffice && Convert.ToString(fetchData[12]).Trim() == ClientSettings.ClientId)
                    || (UserInfo.UserId == Constants.User.Trader && !AdminSettings.Reference.IsAdvanceOrderEnabled && Convert.ToString(fetchData[12]).Trim() == ClientSettings.ClientId) )
                {
                    UpdateNFULWiseMarginReport(fetchData);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcUpdateTurnOverReport, ex.Message, strStackTrace : ex.StackTrace));
            }
        }

        /// <summary>
        /// Rebuilds one record from the confirmation fields starting at index 12, taking one field
        /// per column name, and merges it into the table. Merge overwrites the row whose primary
        /// key matches, or adds the record as a new row. Example: 10 names take fields 12 to 21. A
        /// message shorter than 12 plus the name count throws, and the exception is logged.
        /// </summary>
        private void UpdateNFULWiseMarginReport(string[] confirmData)
        {
            try
            {

                lock (dtNFULWiseMarginReport)
                {
                    string limitvalue = string.Join(Common.COLUMN_DELIMITER, confirmData, 12, ReportsManager.NFULWisereports.Length);
                    DataTable dtTemp = dtNFULWiseMarginReport.Clone();
                    // Joining and splitting again turns the fields into row values. A field that
                    // contains a delimiter character splits into extra values, and more values
                    // than columns makes Rows.Add throw.
                    object[] rowValues = limitvalue.Split(Common.COLUMN_DELIMITER.ToCharArray());
                    DataRow drTemp = dtTemp.Rows.Add(rowValues);
                    dtNFULWiseMarginReport.Merge(dtTemp);
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcUpdateNFULWiseMarginReport, ex.Message, strStackTrace : ex.StackTrace));
            }
        }

        /// <summary>
        /// To Get Report Data.
        /// </summary>
        /// <param name="reportName">Desired Report Name. Based on the Report Name we Could Get desired Report Data </param>
        ///<returns>A DataTable object based Request type</returns>
        public override DataTable GetReport(ReportsName reportName)
        {
            // Returns the live table for any report name; ProcessReport hands out a copy only at
            // completion.
            return dtNFULWiseMarginReport;
        }

        /// <summary>
        /// Replays the queued messages in arrival order while holding the queue lock, then always
        /// clears the queue. ProcessReport logs its own exceptions, so a failing message does not
        /// stop the rest from being replayed.
        /// </summary>
        private void UpdateNFULWiseMarginReportWithUpdatedConfMsg()
        {
            lock (lstPendingConfirmationMessages)
            {
                try
                {
                    foreach (var updatePendingConfMsg in lstPendingConfirmationMessages)
                    {
                        // Replay runs through the same report path, so each queued message is
                        // parsed and counted as a data message.
                        ProcessReport(updatePendingConfMsg, ReportsName.NFULWiseMargin);
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcUpdatePendingConfMsg, ex.Message, strStackTrace: ex.StackTrace));
                }
                finally
                {
                    if (lstPendingConfirmationMessages != null)
                    {
                        lstPendingConfirmationMessages.Clear();
                    }
                }
            }
        }

        /// <summary>
        /// Used for updating the price from tick event.
        /// </summary>
        /// <param name="tick"></param>
        protected override void ProcessUpdatePrice(Tick tick)
        {

        }
        #endregion
    }
}
