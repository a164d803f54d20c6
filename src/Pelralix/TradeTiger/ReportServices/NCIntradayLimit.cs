/*
 * Builds the NC intraday limit report from split server messages and keeps it in two tables. A
 * message whose field 9 is "::" carries the column names: it defines the details table's columns
 * and key, then its own records are parsed. Any other message carries records, which are parsed
 * straight into the raw table once the column message has been handled, and are queued until then.
 * Each message's record count is added to a running total. When that total reaches the header's
 * total, rows of four segments are copied from the raw table into the details table, which
 * GetReport returns.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Used to pull details of NC Intraday Details
    /// </summary>
    public class NCIntradayLimit : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NCIntradayLimit OBJNCIntradayLimitHolder = new NCIntradayLimit();

        /// <summary>
        /// Used to denote whether this is the first message. This is done to identify whether this is the first message or the value is true we will clear the table otherwise we will not clear the value.
        /// </summary>
        private bool isFirstMessage = false;

        /// <summary>
        /// Used to store the stream messages which is sent. This would be used to check whether the current message is part of the stream block or not.
        /// </summary>
        private List<string[]> streamList = new List<string[]>();

        /// <summary>
        /// Constructor call
        /// </summary>
        public NCIntradayLimit() { }

        /// <summary>
        /// This method is used for processing intraday limit data.
        /// </summary>
        /// <param name="fetchData"></param>
        /// <param name="reportsName"></param>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            // Any exception while parsing is caught at the end of this method, which logs it,
            // marks the report as Error and may still raise completion for a dealer.
            try
            {
                /*Variable Declaration*/
                OrderReportHeader orderReportHeaderData = new OrderReportHeader(fetchData);

                // Replies to a request that is not the current one are dropped here, before any
                // counter or table is touched.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NCIntradayLimit, orderReportHeaderData.RequestId))
                    return;

                // These parse fields are reset on every call, including calls replayed from the
                // queue, so any caller that needs its own offset must save it first.
                dataColumnNunmberStart = 0;  //--store when we have multiple record
                rowData = new List<string>();
                object[] dataArray = null;
                object[] streamDataArray = null;

                // Convert.ToInt32 turns a null count into 0 and throws on non-numeric text, which
                // sends the message to the catch block.
                int currentRecordCount = Convert.ToInt32(orderReportHeaderData.MemRequestRecords);

                int totalRecordCount = Convert.ToInt32(orderReportHeaderData.TotalRecords);

                // This path returns before the running total changes and raises completion for
                // every user, not only dealers.
                if (Convert.ToString(orderReportHeaderData.ErrorCode) == "::")
                {
                    //--No record .. display msg
                    ReportsUtility.RemoveLastReportReq(ReportsName.NCIntradayLimit);
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }

                // The total accumulates across all messages of one request; for example, with a
                // header total of 10, messages of 4 and 6 records give 4 and then 10, and the
                // second one completes the report.
                totalCrntRecdCountNCIntrLmt = totalCrntRecdCountNCIntrLmt + currentRecordCount;

                // When the running total goes past the header total, nothing is parsed. The
                // completion check further down still fires and resets the total.
                if (totalCrntRecdCountNCIntrLmt <= totalRecordCount)
                {
                    // Fewer than ten fields makes this index throw, and the catch block handles
                    // it.
                    if (fetchData[9].Equals("::"))
                    {
                        // Starting at index 9 means the "::" marker itself becomes the first entry
                        // of rowData.
                        dataColumnNunmberStart = 9; //When Record Count is 0
                        recordcount = 0;

                        for (int j = dataColumnNunmberStart; j < fetchData.Length; j++)
                        {
                            if ((fetchData[j].IndexOf("|") < 0))
                            {
                                rowData.Add((fetchData[j] ?? string.Empty));
                                recordcount = recordcount + 1;
                            }
                            else
                            {
                                // Removes the pipe and the two characters after it; for example,
                                // "Status|ab" becomes "Status". If fewer than two characters
                                // follow the pipe, Remove throws.
                                string lastColumn = fetchData[j].Remove(fetchData[j].IndexOf("|"), 3);
                                
                                rowData.Add(lastColumn);
                                recordcount = recordcount + 1;

                                // The adapter must receive the column names before SetColumn runs,
                                // because SetColumn reads them back through GetColumns.
                                ListIntradayLimitAdapter.SetColumns(ListIntradayLimitAdapter.GetInstance(), rowData);

                                ReportsUtility.DataCompleted(ReportsName.NCIntradayLimit);

                                SetColumn();

                                // For example, a column section spanning indexes 9 through 16
                                // gives eight names, so record parsing below starts at 17.
                                dataColumnNunmberStart = dataColumnNunmberStart + rowData.Count;

                                break;
                            }
                        }
                        //Check whether this is a stream message or not, if it is a stream message then process the stream data. 
                        isFirstMessage = true;

                        // Replayed messages add their own counts to the running total, so the
                        // completion block may run during this replay. The replay also happens
                        // before this message's own records are parsed by the loop below.
                        if (streamList.Count > 0)
                        {
                            // The replay overwrites dataColumnNunmberStart, so the offset is saved
                            // and restored so the loop below starts after this message's column
                            // names.
                            var headerRecordStart = dataColumnNunmberStart;
                            UpdateAfterProcessing();
                            dataColumnNunmberStart = headerRecordStart;
                        }
                    }
                    else if (!(fetchData[9].Equals("::")))
                    {

                        /*This condition is checked for stream messages, it checks whether the data is already loaded or not, if not the data which has come as part of the streaming would be processed after the data has been loaded*/
                        if (!isFirstMessage)
                        {
                            // The count is taken back out so the message is counted only once,
                            // when it is replayed.
                            totalCrntRecdCountNCIntrLmt = totalCrntRecdCountNCIntrLmt - currentRecordCount;

                            lock (streamList)
                            {
                                streamList.Add(fetchData);
                            }
                            RaiseOnLogger("Intraday Limit - NC - Stream message queued until the report is loaded");
                            return;
                        }

                        int k = 0;
                        dataColumnNunmberStart = 9;
                        // Every record must have exactly this many fields before its piped last
                        // field; more fields overflow dataArray and throw.
                        recordcount = ListIntradayLimitAdapter.GetRecordFields(ListIntradayLimitAdapter.GetInstance()).Length;
                        dataArray = new object[recordcount];
                        for (int j = dataColumnNunmberStart; j < fetchData.Length; j = j + 1)
                        {
                            if ((fetchData[j].IndexOf("|") < 0))
                            {
                                if (!string.IsNullOrEmpty((fetchData[j] ?? string.Empty)))
                                {
                                    dataArray[k] = (fetchData[j] ?? string.Empty);
                                }
                                else
                                {
                                    // An empty field is stored as a non-breaking space instead of
                                    // an empty string.
                                    dataArray[k] = "\u00a0";
                                }

                                k = k + 1;

                            }
                            else
                            {
                                string lastColumn = fetchData[j].Remove(fetchData[j].IndexOf("|"), 3);

                                if (!string.IsNullOrEmpty(lastColumn))
                                {
                                    dataArray[k] = lastColumn;
                                }
                                else
                                {
                                    dataArray[k] = "\u00a0";
                                }
                                // k goes back to 0 so the next record fills the same array from
                                // the start.
                                k = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                                lock (dtIntradayLimit)
                                {
                                    // A row is added only if the raw table does not already hold
                                    // its first two values, which needs a two-column primary key
                                    // on that table in that order. A repeated record is therefore
                                    // skipped.
                                    if (!(dtIntradayLimit.Rows.Contains(new object[] { Convert.ToString(dataArray[0]), Convert.ToString(dataArray[1]) })))
                                    {
                                        DataRow oDataRow = dtIntradayLimit.Rows.Add(dataArray);
                                    }
                                }
                            }


                        }
                    }

                    //This section stores the records data. Identifies whether the streaming message is part of the loading or not and updates it accordingly, if not then the data is directly update to the datatable.
                    recordcount = ListIntradayLimitAdapter.GetRecordFields(ListIntradayLimitAdapter.GetInstance()).Length;
                    // This second pass parses records from the current offset. After a column
                    // message it starts at the first record; after a record message the offset has
                    // already moved past each record parsed above.
                    streamDataArray = new object[recordcount];
                    int i = 0;
                    for (int j = dataColumnNunmberStart; j < fetchData.Length; j = j + 1)
                    {
                        if ((fetchData[j].IndexOf("|") < 0))
                        {
                            if (!string.IsNullOrEmpty(fetchData[j]))
                            {
                                streamDataArray[i] = fetchData[j];
                            }
                            else
                            {
                                streamDataArray[i] = "\u00a0";
                            }

                            i = i + 1;
                        }
                        else
                        {
                            string lastColumn = fetchData[j].Remove(fetchData[j].IndexOf("|"), 3);

                            if (!string.IsNullOrEmpty(lastColumn))
                            {
                                streamDataArray[i] = lastColumn;
                            }
                            else
                            {
                                streamDataArray[i] = "\u00a0";
                            }
                            i = 0;
                            // The offset moves by one record's width, for example from 17 to 17 +
                            // recordcount.
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                            lock (dtIntradayLimit)
                            {
                                // Uses the same two-value key check as the first pass, so a record
                                // parsed by both loops is stored once.
                                if (!(dtIntradayLimit.Rows.Contains(new object[] { Convert.ToString(streamDataArray[0]), Convert.ToString(streamDataArray[1]) })))
                                {
                                    DataRow oDataRow = dtIntradayLimit.Rows.Add(streamDataArray);
                                }
                            }
                        }


                    }
                }

                #region Responses for Intraday Limit are not received in continous stream. 

                // Reaching or passing the header total means every record has arrived (or a
                // message came twice); the count is reset below.
                if (totalCrntRecdCountNCIntrLmt >= totalRecordCount)
                {
                    /*After the first execution, the record count would be greater than the total count value, hence this is place*/
                    isFirstMessage = false;

                    #region Populate Detailed Truv-Turn

                    // Copying into the details table happens only here, once the running total
                    // shows that all records have arrived.
                    ReportsUtility.RemoveLastReportReq(ReportsName.NCIntradayLimit);

                    lock (dtIntradayLimit)
                    {
                        // One array sized to the details columns is reused for every copied row;
                        // indexes 0 to 6 are written, so the table needs at least seven columns or
                        // each row's copy throws and is logged.
                        var values = new object[dtIntradayLimitDetails.Columns.Count];

                        // If the raw table has no SegmentName column, Select throws, and the outer
                        // catch handles it.
                        foreach (DataRow dr in dtIntradayLimit.Select("SegmentName='Truv-Turn'"))
                        {
                            try
                            {
                                values[0] = dr["ParameterName"];
                                values[1] = dr["BranchCode"];
                                // The third key part is a constant per segment, so the same
                                // parameter and branch can appear once for each of the four
                                // segments.
                                values[2] = ApplicationConstants.RCVBeanClientGroup;
                                values[3] = dr["GrossExposureLimit"];
                                values[4] = dr["ExposureAmount"];
                                values[5] = dr["CumExposureAmount"];
                                values[6] = Convert.ToString(dr["Status"]);

                                // This three-value key matches the key SetColumn places on the
                                // first three columns, in the same order.
                                if (!(dtIntradayLimitDetails.Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[2]) })))
                                {
                                    DataRow addRow = dtIntradayLimitDetails.Rows.Add(values);
                                }
                            }
                            catch (Exception ex)
                            {
                                // A failure on one row is logged and the loop goes on with the
                                // next row.
                                RaiseOnLogger(string.Concat("Adding columns to datatable Truv-Turn - Client Group ", ex.Message, " - ", ex.StackTrace));
                            }
                        }


                        // Same copy as above for the shared segment, with a different constant as
                        // the third key part.
                        foreach (DataRow dr in dtIntradayLimit.Select("SegmentName='Truv-Turn-Sh'"))
                        {
                            try
                            {
                                values[0] = dr["ParameterName"];
                                values[1] = dr["BranchCode"];
                                values[2] = ApplicationConstants.RCVBeanClientGroupShare;
                                values[3] = dr["GrossExposureLimit"];
                                values[4] = dr["ExposureAmount"];
                                values[5] = dr["CumExposureAmount"];
                                values[6] = Convert.ToString(dr["Status"]);

                                if (!(dtIntradayLimitDetails.Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[2]) })))
                                {
                                    DataRow addRow = dtIntradayLimitDetails.Rows.Add(values);
                                }
                            }
                            catch (Exception ex)
                            {
                                RaiseOnLogger(string.Concat("Adding columns to datatable Truv-Turn-Sh - Client Group ", ex.Message, " - ", ex.StackTrace));
                            }
                        }
                    #endregion Populate Detailed Truv-Turn

                    #region Populate Detailed SWAT

                        // The SWAT copies run only when at least one of the exposure columns
                        // exists in the raw table.
                        if (dtIntradayLimit.Columns.Contains("GrossExposureLimit") || dtIntradayLimit.Columns.Contains("ExposureAmount"))
                        {
                            foreach (DataRow dr in dtIntradayLimit.Select("SegmentName='SWAT-F'"))
                            {
                                try
                                {
                                    values[0] = dr["ParameterName"];
                                    values[1] = dr["BranchCode"];
                                    values[2] = ApplicationConstants.RCVBeanClientTruvSWAT;
                                    values[3] = dr["GrossExposureLimit"];
                                    values[4] = dr["ExposureAmount"];
                                    values[5] = dr["CumExposureAmount"];
                                    values[6] = Convert.ToString(dr["Status"]);

                                    if (!(dtIntradayLimitDetails.Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[2]) })))
                                    {
                                        DataRow addRow = dtIntradayLimitDetails.Rows.Add(values);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    RaiseOnLogger(string.Concat("Adding columns to datatable CLIENT-TURNOVER-SIDEWAYS-ATTRITION - Client Group ", ex.Message, " - ", ex.StackTrace));
                                }
                            }
                        }

                        // Same guard and copy as the SWAT-F block, for the SWAT-SH segment with
                        // its own constant.
                        if (dtIntradayLimit.Columns.Contains("GrossExposureLimit") || dtIntradayLimit.Columns.Contains("ExposureAmount"))
                        {
                            foreach (DataRow dr in dtIntradayLimit.Select("SegmentName='SWAT-SH'"))
                            {
                                try
                                {
                                    values[0] = dr["ParameterName"];
                                    values[1] = dr["BranchCode"];
                                    values[2] = ApplicationConstants.RCVBeanClientTruvSWATCatsSh;
                                    values[3] = dr["GrossExposureLimit"];
                                    values[4] = dr["ExposureAmount"];
                                    values[5] = dr["CumExposureAmount"];
                                    values[6] = Convert.ToString(dr["Status"]);

                                    if (!(dtIntradayLimitDetails.Rows.Contains(new object[] { Convert.ToString(values[0]), Convert.ToString(values[1]), Convert.ToString(values[2]) })))
                                    {
                                        DataRow addRow = dtIntradayLimitDetails.Rows.Add(values);
                                    }
                                }
                                catch (Exception ex)
                                {
                                    RaiseOnLogger(string.Concat("Adding columns to datatable SWAT-SH - Client Group ", ex.Message, " - ", ex.StackTrace));
                                }
                            }
                        }
                    }
                    #endregion Populate Detailed SWAT

                    /*Once the processing of the data is completed then the count is updated to zero. Could have done this at the begining but have handled it like this for simplicity.*/
                    totalCrntRecdCountNCIntrLmt = 0;

                    // Marks the report as successful only after the details table has been filled
                    // and the running total has been reset.
                    RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NCIntradayLimit, Constants.ReportStatus.Successful);
                    ReportsUtility.RemoveLastReportReq(ReportsName.NCIntradayLimit);
                }
                #endregion Responses for Intraday Limit are not received in continous stream. 

                // For a dealer, completion is raised once per download; after the status becomes
                // Downloaded, later messages skip this.
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.Dealer)
                    {
                        isRequestDownloaded = ReportRequest.Downloaded;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
            catch (Exception e)
            {
                //If an error this has to be updated . This is handled in SendInquiry and RequestReport s
                RaiseOnLogger(string.Concat("Intraday Limit - NC - Processing Report - ", e.Message, " - ", e.StackTrace));
                // The catch block records an Error status in place of the success status set in
                // the completion block.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NCIntradayLimit, Constants.ReportStatus.Error);
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.Dealer)
                    {
                        isRequestDownloaded = ReportRequest.Downloaded;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
        }

        /// <summary>
        /// Left empty, so confirmation messages for this report are ignored.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
        }

        /// <summary>
        /// This function would set the column for the data when sending the message.
        /// </summary>
        private void SetColumn()
        {
            try
            {

                DataColumn[] keys;
                // Column names come from the adapter in the order the column message listed them.
                for (int i = 0; i < ListIntradayLimitAdapter.GetColumns(ListIntradayLimitAdapter.GetInstance()).Length; i++)
                {
                    DataColumn dataColumnDetailsSet = new DataColumn(ListIntradayLimitAdapter.GetColumns(ListIntradayLimitAdapter.GetInstance())[i].ToString());

                    string requestType = Convert.ToString(ListIntradayLimitAdapter.GetColumns(ListIntradayLimitAdapter.GetInstance())[i]);

                    if (!(requestType == null))
                    {
                        switch (requestType)
                        {
                            case "GrossExposureLimit":
                                // Only these four exposure columns are typed as decimal; every
                                // other column gets the DataColumn default type.
                                dataColumnDetailsSet.DataType = Type.GetType("System.Decimal");
                                break;
                            case "ExposureAmount":
                                dataColumnDetailsSet.DataType = Type.GetType("System.Decimal");
                                break;
                            case "CumExposureAmount":
                                dataColumnDetailsSet.DataType = Type.GetType("System.Decimal");
                                break;
                            case "AvailableExposure":
                                dataColumnDetailsSet.DataType = Type.GetType("System.Decimal");
                                break;
                        }

                    }
                    lock (dtIntradayLimitDetails)
                    {
                        // Columns already present are skipped, so a repeated column message adds
                        // no duplicates and does not change existing column types.
                        if (!(dtIntradayLimitDetails.Columns.Contains(ListIntradayLimitAdapter.GetColumns(ListIntradayLimitAdapter.GetInstance())[i].ToString())))
                        {
                            dtIntradayLimitDetails.Columns.Add(dataColumnDetailsSet);
                        }
                    }
                }
                // The key is the first three columns, and it must match the order of values[0] to
                // values[2] used when copying rows. A table with fewer than three columns throws
                // here, and the error is logged.
                keys = new DataColumn[3];
                keys[0] = dtIntradayLimitDetails.Columns[0];
                keys[1] = dtIntradayLimitDetails.Columns[1];
                keys[2] = dtIntradayLimitDetails.Columns[2];
                dtIntradayLimitDetails.PrimaryKey = keys;
            }
            catch (Exception e)
            {
                //If an error this has to be updated . This is handled in ProcessReport
                RaiseOnLogger(string.Concat("NC Intradayl Limit Update Price - ", e.Message, " - ", e.StackTrace));
            }
        }

        /// <summary>
        /// This function would be used to update price. In this case we do not require price to be updated. Hence this function is empty
        /// </summary>
        /// <param name="tick"></param>
        protected override void ProcessUpdatePrice(Tick tick)
        {

        }

        /// <summary>
        /// Used to specifiy the report name.
        /// </summary>
        /// <param name="reportName"></param>
        /// <returns></returns>
        public override DataTable GetReport(ReportsName reportName)
        {
            // Returns the details table whatever report name is passed.
            return dtIntradayLimitDetails;
        }

        /// <summary>
        /// This method processes the stream messages received before the report data was loaded.
        /// </summary>
        private void UpdateAfterProcessing()
        {
            // ProcessReport is called while this lock is held. Monitor locks are re-entrant, so a
            // nested lock on the same list by the same thread does not block.
            lock (streamList)
            {
                try
                {
                    // isFirstMessage is already true at this point, so each replayed record
                    // message is parsed directly instead of being queued again.
                    foreach (string[] data in streamList)
                    {
                        ProcessReport(data);
                    }
                }
                catch (Exception ex)
                {
                    RaiseOnLogger(string.Concat("Intraday Limit - NC - Error Processing Streaming Data - ", ex.Message, " - ", ex.StackTrace));
                }
                finally
                {
                    // The queue is cleared in finally, so queued messages are dropped after one
                    // replay whether or not they parsed.
                    if (streamList != null)
                        streamList.Clear();
                }
            }
        }
    }
}
