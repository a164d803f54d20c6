/*
 * Parses one reply of a paged report download into rows of the shared table dtNCTradeReport.
 * ProcessReport reads the error code, this reply's record count and the expected total from the
 * header. It adds the reply's count to a running counter and parses rows only while that counter
 * has not passed the total. Fields from index 9 on are split into rows at each field that holds
 * character 31. A row is added only when its key is not already in the table and its user column
 * matches the logged-in user. The other overrides throw NotSupportedException, so this class
 * handles only report replies.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Non-Cleared Trade
    /// </summary>
    public class TradeReport : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly TradeReport OBJTradeMastyerHolder = new TradeReport();

        /// <summary>
        /// default constructor
        /// </summary>
        public TradeReport()
        {
        }

        /// <summary>
        /// This function used to populate records of datatable with report received from backend according
        /// to the segment is selected by end user
        /// </summary>
        /// <param name="fetchData">Array of all the order status received from the backend</param>
        protected override void ProcessReport(string[] fetchData)
        {

            // Any failure, such as a non-numeric record count in int.Parse or a row with more
            // fields than the table has columns, is reported through GeneralEvents in the catch
            // below and is not rethrown.
            try
            {

                // dataColumnNunmberStart and rowData live on the instance, so they are reset at
                // the start of each reply before any field is read.
                dataColumnNunmberStart = 0;
                var orderReportHeader = new OrderReportHeader(fetchData);
                rowData = new List<string>();
                object[] rowValues = null, arrRecord = null;

                int isEnd = int.Parse(orderReportHeader.MemRequestRecords);
                int totalRecd = orderReportHeader.TotalRecords;

                // A reply whose trimmed error code is "2002" is dropped before the running counter
                // changes, so it adds no rows and resets nothing.
                if ((MyUtility.SRtrim(orderReportHeader.ErrorCode)) == "2002")
                {
                    return;
                }

                // The running count is kept across replies and grows by the header's record count (MemRequestRecords)
                // on each one, for example 0, then 25, then 50 when it is 25 each time; once it
                // passes TotalRecords the rows of this reply are not parsed.
                totalCrntRecdCountNCTradeDet = totalCrntRecdCountNCTradeDet + isEnd;
                if (totalCrntRecdCountNCTradeDet <= totalRecd)
                {

                    // Index 9 is the first field after the header, and its value picks one of two
                    // ways of reading the first row.
                    if (fetchData[9] == "NSECM")
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            // A field without character 31 is an inner field of the current row; a
                            // field that contains it is the last field of that row.
                            if (((fetchData[i].IndexOf((char)31))).Equals(-1))
                            {
                                rowData.Add(MyUtility.SRtrim(fetchData[i]));
                                recordcount++;
                            }
                            else
                            {
                                // Remove cuts the marker and the two characters after it, so
                                // "12.5" followed by character 31 and "AB" becomes "12.5"; if
                                // fewer than two characters follow the marker, Remove throws and
                                // the catch reports it.
                                string lastField = fetchData[i].Remove(fetchData[i].IndexOf((char)31), 3);
                                rowData.Add(lastField);
                                recordcount++;
                                // For this value only the first row is added here, without the key
                                // and user checks used below, and ReportData.FiillArrayVal is
                                // called with "IF"; the start index then moves past that row's
                                // fields so the loop further down reads the rest.
                                dtNCTradeReport.Rows.Add(rowData.ToArray());
                                ReportData.FiillArrayVal(this, "IF");
                                dataColumnNunmberStart = dataColumnNunmberStart + rowData.Count;
                                break;
                            }
                        }

                    }
                    else if (fetchData[9] != "NSECM")
                    {
                        int index = 0;
                        dataColumnNunmberStart = 9;
                        // The row width is the table's column count, and the start index moves by
                        // that width for each finished row, whatever number of fields the row
                        // held; with 10 columns and two rows the start goes 9, 19, 29.
                        recordcount = MyUtility.GetdtColumns(dtNCTradeReport).Length;
                        rowValues = new object[(MyUtility.GetdtColumns(dtNCTradeReport).Length)];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (((fetchData[i].IndexOf((char)31))).Equals(-1))
                            {
                                if (!(MyUtility.RtrmStr(fetchData[i])).IsNull())
                                {
                                    rowValues[index] = MyUtility.RtrmStr(fetchData[i]);
                                }
                                else
                                {
                                    rowValues[index] = MyUtility.EmptyStr;
                                }
                                index++;
                            }
                            else
                            {
                                string lastField = fetchData[i].Remove(fetchData[i].IndexOf((char)31), 3);
                                if (!(lastField).IsNull())
                                {
                                    rowValues[index] = lastField;
                                }
                                else
                                {
                                    rowValues[index] = MyUtility.EmptyStr;
                                }
                                index++;
                                // index is stepped and then set to 0, so the next field goes into
                                // the first column of the next row.
                                index = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                                //*** Duplicate orders in Trade book begin 
                                lock (dtNCTradeReport)
                                {
                                    // The lock serializes this check-and-add with other code that
                                    // locks on the same table. Rows.Contains with a key array
                                    // needs a primary key on the table; the key here is the
                                    // trimmed column 1, so a row whose key is already present is
                                    // skipped. A new row is kept only when its column 6 equals
                                    // Constants.UserID.
                                    if (!dtNCTradeReport.Rows.Contains(new object[] { MyUtility.RtrmStr(rowValues[1]) }))
                                    {
                                        if (Constants.UserID == MyUtility.SRtrim(rowValues[6]))
                                        {
                                            DataRow row = dtNCTradeReport.Rows.Add(rowValues);
                                        }
                                    }
                                }
                                //*** Duplicate orders in Trade book end


                            }

                        }
                    }


                    // This loop starts wherever the branch above left the start index. After the
                    // NSECM branch it reads every row after the first. After the other branch,
                    // when each row held exactly as many fields as the table has columns, the
                    // start index equals the array length and the loop does nothing.
                    recordcount = MyUtility.GetdtColumns(dtNCTradeReport).Length;
                    rowValues = new object[(MyUtility.GetdtColumns(dtNCTradeReport).Length)];
                    int j = 0;

                    for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                    {
                        if (((fetchData[i].IndexOf((char)31))).Equals(-1))
                        {
                            if (!(MyUtility.RtrmStr(fetchData[i])).IsNull())
                            {
                                rowValues[j] = MyUtility.RtrmStr(fetchData[i]);
                            }
                            else
                            {
                                rowValues[j] = MyUtility.EmptyStr;
                            }
                            j++;
                        }
                        else
                        {
                            string lastField = fetchData[i].Remove(fetchData[i].IndexOf((char)31), 3);
                            if (!(lastField).IsNull())
                            {
                                rowValues[j] = lastField;
                            }
                            else
                            {
                                rowValues[j] = MyUtility.EmptyStr;
                            }
                            j++;
                            // As above, j goes back to 0 so the next row fills from the first
                            // column, and the start index moves by one table width.
                            j = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                            //*** Duplicate orders in Trade book begin 
                            lock (dtNCTradeReport)
                            {
                                // The same duplicate key and user checks as in the branch above
                                // decide whether the row is added.
                                if (!dtNCTradeReport.Rows.Contains(new object[] { MyUtility.RtrmStr(rowValues[1]) }))
                                {
                                    if (Constants.UserID == MyUtility.SRtrim(rowValues[6]))
                                    {
                                        DataRow row = dtNCTradeReport.Rows.Add(rowValues);
                                    }
                                }
                            }
                            //*** Duplicate orders in Trade book end


                        }
                    }
                }

                // At or past the last expected record, the counter and the last request id are cleared
                // so the next download starts again from zero.
                if (totalCrntRecdCountNCTradeDet >= totalRecd)
                {
                    totalCrntRecdCountNCTradeDet = 0;
                    ReportData.LastCashRequestID = string.Empty;
                }

            }
            catch (Exception ex)
            {
                // The message starts with "Trade book - " and carries the stack trace; because
                // nothing is rethrown, the caller sees a normal return.
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, "Trade book - " + ex.Message + ex.StackTrace);
            }
        }


        /// <summary>
        /// Confirmations, report fetches and price updates are not handled by this report, and each
        /// of them throws NotSupportedException.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        /// This function used to Fetch records from Datatable
        /// </summary>
        /// <param name="indx">Reference id for combobox</param>
        /// <returns>datatable with completed records</returns>
        public override DataTable GetReport(int indx)
        {
            throw new NotSupportedException();
        }

        protected override void ProcessUpdatePrice(Tick tick)
        {
            throw new NotSupportedException();
        }
    }
}
