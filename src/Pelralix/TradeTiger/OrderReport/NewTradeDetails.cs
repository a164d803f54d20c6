/*
 * Fills the shared dtTradeDetail table from report replies given as arrays of string fields.
 * ProcessReport drops failed replies and adds each page's record count to a running total that
 * persists between calls. It parses from field 9 only while that total stays within the announced
 * total. A page starting with the header marker yields the column names, which are kept in
 * lstEquityResponseString and announced through RaiseCatcherCancelledEvent, and its data rows
 * follow. Pages without the marker are sized by the first stored column list.
 */
using Pelralix.TradeTiger.Global;
using System;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    public class NewTradeDetails : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NewTradeDetails OBJNewTradeDetailholder = new NewTradeDetails();

        /// <summary>
        /// Errors of any kind, including a data page arriving before any column list or a row
        /// longer than the column count, end in the catch and are reported through
        /// RaiseExceptionEvent.
        /// </summary>
        protected override void ProcessReport(string[] fetchData)
        {
            try
            {
                dataColumnNunmberStart = 0;
                OrderReportHeader response = GetResponseHeaderWithRecordCount(fetchData);
                rowData = new System.Collections.Generic.List<string>();
                object[] row = null, row1 = null;
                string sTrailingData = string.Empty;
                int crntRecdCnt = Convert.ToInt32(GetRecordCountInCurrentResponse(response));
                int totalRecdCnt = Convert.ToInt32(GetTotalRecordCount(response));
                // Returning here leaves the running total untouched, so a failed page neither
                // counts nor causes a reset.
                if (Convert.ToString(GetResponseResult(response)) == cEQRES_FAILURE)
                    return;
                // The total is kept across replies. When it passes the announced total, no rows
                // are parsed and it is reset below.
                totalCrntRecdCountNCTradeDet += crntRecdCnt;
                if (totalCrntRecdCountNCTradeDet <= totalRecdCnt)
                {
                    // Field 9 separates a page that opens with column names from a page that
                    // carries only data rows.
                    if (fetchData[9] == cRPT_NEWTRDDETHDR)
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
                                // A row ends at the field containing cNEWLINE. Three characters
                                // are removed from the marker's position, leaving the final value.
                                sTrailingData = fetchData[i].Remove(fetchData[i].IndexOf(cNEWLINE), 3);
                                rowData.Add(sTrailingData);
                                recordcount += 1;
                                // The column list must be stored first, because every later page
                                // sizes its rows from the first entry in this list.
                                lstEquityResponseString.Add(rowData.ToArray());
                                RaiseCatcherCancelledEvent(cEQRES_NEWTRDDETREQID);
                                // For example, 7 column names move the start to 9 + 7 = 16, where
                                // the tail loop picks up the data rows.
                                dataColumnNunmberStart += rowData.Count();
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != cRPT_NEWTRDDETHDR)
                    {
                        var count = 0;
                        dataColumnNunmberStart = 9;
                        // This takes the column count from the first stored list. Without a stored
                        // list, the null from FirstOrDefault makes this throw.
                        recordcount = (lstEquityResponseString.FirstOrDefault()).Length;
                        row = new object[(lstEquityResponseString.FirstOrDefault()).Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.GetLength(0); i++)
                        {
                            if (fetchData[i].IndexOf(cNEWLINE) < 0)
                            {
                                // A blank field becomes cSTRING_NULL instead of an empty string.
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
                                // Each finished row moves the offset by the column count. For
                                // example, three 4-column rows give 9 + 12 = 21, which is where
                                // the tail loop starts.
                                dataColumnNunmberStart += recordcount;
                                // Adds are made under a lock on the table object, since DataTable
                                // does not serialize writes on its own.
                                lock (dtTradeDetail)
                                {
                                    dtTradeDetail.Rows.Add(row);
                                }
                            }
                        }
                    }

                    // The tail loop handles the data rows after a column-name page. After a
                    // data-only page, it covers only fields past the offset reached above.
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
                            lock (dtTradeDetail)
                            {
                                dtTradeDetail.Rows.Add(row1);
                            }
                        }
                    }
                }
                // Completion or overrun clears the total and LastCashRequestID.
                if (totalCrntRecdCountNCTradeDet >= totalRecdCnt)
                {
                    totalCrntRecdCountNCTradeDet = 0;
                    ReportData.LastCashRequestID = string.Empty;
                }
            }
            catch (Exception ex)
            {
                RaiseExceptionEvent("CASH" + ex.Message + ex.StackTrace);
            }
        }

        protected override void ProcessConfirmation(string[] fetchData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// Price ticks are not handled, and neither are confirmations. Both throw
        /// NotSupportedException.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// The index is ignored, and the shared table itself is returned, so callers see rows that
        /// later pages add.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            return dtTradeDetail;
        }
    }
}
