/*
 * Turns report replies, already split into string fields, into rows of the shared
 * dtNewOrderDetails table. Each ProcessReport call checks the reply header and adds the page's
 * record count to a running total kept across calls. It then reads fields from index 9 onward, but
 * only while that total stays within the announced total. A page whose field 9 is the header
 * marker supplies the column names, which are stored in lstEquityResponseString and announced by
 * an event before any data rows are read. Later pages are read against the first stored column
 * list, and GetReport hands out the same table for index 13.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public class NewOrderDetails : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NewOrderDetails OBJNewOrderDetailsholder = new NewOrderDetails();


        /// <summary>
        /// Any exception, such as one from a missing column list or a row with more fields than
        /// columns, is caught below and reported through RaiseExceptionEvent instead of reaching
        /// the caller.
        /// </summary>
        protected override void ProcessReport(string[] fetchData)
        {
            try
            {

                dataColumnNunmberStart = 0;
                OrderReportHeader response = GetResponseHeaderWithRecordCount(fetchData);
                rowData = new System.Collections.Generic.List<string>();
                object[] row = null, row1 = null;
                var sTrailingData = string.Empty;
                int crntRecdCnt = Convert.ToInt32(GetRecordCountInCurrentResponse(response));
                int totalRecdCnt = Convert.ToInt32(GetTotalRecordCount(response));
                // A failed reply returns before the running total changes, so it neither counts
                // toward the total nor triggers the reset at the end.
                if (Convert.ToString(GetResponseResult(response)) == cEQRES_FAILURE)
                    return;
                // The total is kept across replies. Parsing happens only while it is at or below
                // the announced total, and it is reset when it reaches or passes that total.
                totalCrntRecdCountNCOrdDet += crntRecdCnt;
                if (totalCrntRecdCountNCOrdDet <= totalRecdCnt)
                {
                    // Fields before index 9 are never read as row data here, and field 9 tells a
                    // column-name page from a data-only page.
                    if (fetchData[9] == cRPT_NEWORDDETHDR)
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
                                // The field that contains cNEWLINE ends a row. Three characters
                                // are cut from where the marker starts, and what is left is the
                                // last value of that row.
                                sTrailingData = fetchData[i].Remove(fetchData[i].IndexOf(cNEWLINE), 3);
                                rowData.Add(sTrailingData);
                                recordcount += 1;
                                // The column list is stored before any data is parsed, because
                                // both data loops size their rows from the first stored list.
                                lstEquityResponseString.Add(rowData.ToArray());
                                RaiseCatcherCancelledEvent(cEQRES_NEWORDDETREQID);
                                // Moves the start past the column names. For example, 9 names give
                                // 9 + 9 = 18, so the tail loop below reads data rows from index
                                // 18.
                                dataColumnNunmberStart += rowData.Count();
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != cRPT_NEWORDDETHDR)
                    {
                        var count = 0;
                        dataColumnNunmberStart = 9;
                        // recordcount now means columns per row. If no column list was stored yet,
                        // FirstOrDefault yields null, and the Length access throws into the catch.
                        recordcount = (lstEquityResponseString.FirstOrDefault()).Length;
                        row = new object[(lstEquityResponseString.FirstOrDefault()).Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                        {
                            if (fetchData[i].IndexOf(cNEWLINE) < 0)
                            {
                                // Empty fields are stored as cSTRING_NULL instead of the raw empty
                                // text.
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
                                // Advances by one row's width per finished row. For example, two
                                // 5-column rows give 9 + 5 + 5 = 19, which is where the tail loop
                                // then starts.
                                dataColumnNunmberStart += recordcount;
                                // DataTable does not synchronize writes itself, so each add takes
                                // a lock on the table object.
                                lock (dtNewOrderDetails)
                                {
                                    dtNewOrderDetails.Rows.Add(row);
                                }
                            }
                        }
                    }

                    // This is the shared tail loop. After a column-name page it reads every data
                    // row that follows the names. After a data-only page it reads only the fields
                    // beyond the offset advanced above.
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
                            lock (dtNewOrderDetails)
                            {
                                dtNewOrderDetails.Rows.Add(row1);
                            }
                        }
                    }
                }
                // Completion or overrun clears the running total and LastCashRequestID for the
                // next request.
                if (totalCrntRecdCountNCOrdDet >= totalRecdCnt)
                {
                    totalCrntRecdCountNCOrdDet = 0;
                    ReportData.LastCashRequestID = string.Empty;
                }
            }
            catch (Exception ex)
            {
                RaiseExceptionEvent("CASH" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Only report replies are handled here. Confirmations and price ticks are rejected.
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
        /// Index 13 returns the shared table itself, so callers see rows that later replies add.
        /// Any other index returns a new empty table.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            DataTable dtEquityReports = new DataTable();
            switch (indx)
            {
                case 13:
                    return dtNewOrderDetails;
            }
            return dtEquityReports;
        }

    }
}
