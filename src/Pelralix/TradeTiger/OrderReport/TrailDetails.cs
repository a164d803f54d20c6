/*
 * Fills the shared dtTrlDetails table from report replies given as arrays of string fields,
 * skipping rows already present. ProcessReport drops failed replies, adds each page's record count
 * to a running total kept between calls, and parses from field 9 while that total is within the
 * announced total. A page whose field 9 is the header marker gives the column names, which are
 * stored in lstEquityResponseString and announced by an event, and its data rows follow. Other
 * pages use the first stored column list. Each row is checked against the table's key of columns 0
 * and 5 before it is added.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Pelralix.TradeTiger.OrderReport
{
    public class TrailDetails : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly TrailDetails OBJTrailDetails = new TrailDetails();

        /// <summary>
        /// Any exception, for example from a missing primary key, a missing column list or an
        /// over-long row, is caught and passed to RaiseExceptionEvent.
        /// </summary>
        protected override void ProcessReport(string[] fetchData)
        {
            try
            {
                dataColumnNunmberStart = 0;
                OrderReportHeader response = GetResponseHeaderWithRecordCount(fetchData);
                rowData = new List<string>();
                object[] row = null, row1 = null;
                var sTrailingData = string.Empty;
                int crntRecdCnt = Convert.ToInt32(GetRecordCountInCurrentResponse(response));
                int totalRecdCnt = Convert.ToInt32(GetTotalRecordCount(response));
                // A failed reply exits before the running total is updated.
                if (Convert.ToString(GetResponseResult(response)) == cEQRES_FAILURE)
                    return;
                // The running total spans several replies. Rows are parsed only while it stays at
                // or below the announced total, and it is reset when it reaches or passes that
                // total.
                totalCrntRecdCountNCTrailDet += crntRecdCnt;
                if (totalCrntRecdCountNCTrailDet <= totalRecdCnt)
                {
                    // Field 9 decides whether this page opens with column names or holds only data
                    // rows.
                    if (fetchData[9] == cRPT_TRLDETHDR)
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                        {
                            if (fetchData[i].IndexOf(cNEWLINE) < 0)
                            {
                                rowData.Add(Convert.ToString(fetchData[i]));
                                recordcount += 1;
                            }
                            else
                            {
                                // The field holding cNEWLINE closes a row. Three characters are
                                // removed at the marker's position, and the remainder is the row's
                                // last value.
                                sTrailingData = fetchData[i].Remove(fetchData[i].IndexOf(cNEWLINE), 3);
                                rowData.Add(sTrailingData);
                                recordcount += 1;
                                // This is stored first, because both data loops size their rows
                                // from the first stored column list.
                                lstEquityResponseString.Add(rowData.ToArray());
                                RaiseCatcherCancelledEvent(cEQRES_TRLDETREQID);
                                // For example, 10 column names move the start to 9 + 10 = 19,
                                // where the tail loop reads the data rows.
                                dataColumnNunmberStart += rowData.Count();
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != cRPT_TRLDETHDR)
                    {
                        var count = 0;
                        dataColumnNunmberStart = 9;
                        // This is the column count from the first stored list. If none exists yet,
                        // FirstOrDefault gives null and Length throws.
                        recordcount = (lstEquityResponseString.FirstOrDefault()).Length;
                        row = new object[(lstEquityResponseString.FirstOrDefault()).Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                        {
                            if (fetchData[i].IndexOf(cNEWLINE) < 0)
                            {
                                // Blank fields are stored as cSTRING_NULL.
                                if (!IsStringEmpty(fetchData[i]))
                                    row[count] = fetchData[i];
                                else
                                    row[count] = cSTRING_NULL;
                                count += 1;
                            }
                            else
                            {
                                sTrailingData = fetchData[i].Remove(fetchData[i].IndexOf(cNEWLINE), 3);
                                if (!IsStringEmpty(sTrailingData))
                                    row[count] = sTrailingData;
                                else
                                    row[count] = cSTRING_NULL;
                                count += 1;
                                count = 0;
                                // Each completed row moves the offset by one row's width. For
                                // example, two 6-column rows give 9 + 6 + 6 = 21, the starting
                                // point of the tail loop.
                                dataColumnNunmberStart += recordcount;
                                lock (dtTrlDetails)
                                {
                                    // Rows.Contains with a key array needs a two-column primary
                                    // key on the table and throws MissingPrimaryKeyException
                                    // without one. The key is columns 0 and 5 as strings. A row
                                    // seen in an earlier reply is skipped, since Rows.Add would
                                    // otherwise throw a ConstraintException and stop the rest of
                                    // the page.
                                    if (!dtTrlDetails.Rows.Contains(new object[] { Convert.ToString(row[0]), Convert.ToString(row[5]) }))
                                    {
                                        dtTrlDetails.Rows.Add(row);
                                    }
                                }
                            }
                        }
                    }

                    // After a column-name page, this tail loop reads all data rows that follow the
                    // names. After a data-only page, it reads only fields past the offset reached
                    // above.
                    recordcount = (lstEquityResponseString.FirstOrDefault()).Length;
                    row1 = new object[(lstEquityResponseString.FirstOrDefault()).Length];
                    int count1 = 0;
                    for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                    {
                        if (fetchData[i].IndexOf(cNEWLINE) < 0)
                        {
                            if (!IsStringEmpty(fetchData[i]))
                                row1[count1] = fetchData[i];
                            else
                                row1[count1] = cSTRING_NULL;
                            count1 += 1;
                        }
                        else
                        {
                            sTrailingData = fetchData[i].Remove(fetchData[i].IndexOf(cNEWLINE), 3);
                            if (!IsStringEmpty(sTrailingData))
                                row1[count1] = sTrailingData;
                            else
                                row1[count1] = cSTRING_NULL;
                            count1 += 1;
                            count1 = 0;
                            dataColumnNunmberStart += recordcount;
                            // This applies the same key check as above, so duplicates are skipped
                            // here too. The check and the add happen under one lock on the table.
                            lock (dtTrlDetails)
                            {
                                if (!dtTrlDetails.Rows.Contains(new object[] { Convert.ToString(row1[0]), Convert.ToString(row1[5]) }))
                                {

                                    dtTrlDetails.Rows.Add(row1);
                                }
                            }
                        }
                    }
                }
                // Reaching or passing the announced total ends the report. It then clears the
                // running total and LastCashRequestID so that the next request starts from zero.
                if (totalCrntRecdCountNCTrailDet >= totalRecdCnt)
                {
                    totalCrntRecdCountNCTrailDet = 0;
                    ReportData.LastCashRequestID = string.Empty;
                }
            }
            catch (Exception ex)
            {
                RaiseExceptionEvent("CASH" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only report replies are handled here. Confirmations and price ticks throw
        /// NotSupportedException.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData)
        {
            throw new NotSupportedException();
        }

        protected override void ProcessUpdatePrice(Tick tick)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Index 12 returns the shared table itself. Any other index gets a new empty table.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            DataTable dtEquityReports = new DataTable();

            switch (indx)
            {
                case 12:
                    return dtTrlDetails;
            }
            return dtEquityReports;
        }
    }
}
