/*
 * Turns paged trade-detail report packets into rows of a shared DataTable, first checking each
 * packet's request ID, error code and running record count from its header. A packet whose field
 * at index 9 is "-8220" starts with column names, which are registered and used to build the grid
 * before any rows that follow are read. Otherwise every field from index 9 on belongs to a record.
 * A field holding a "*" ends the header or a record; the star and the two characters after it are
 * cut away. Once the summed record count reaches the header's total, the counter is cleared, the
 * pending request is released and the details-report notification is raised.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    public class NewTradeDetails : PreRequest
    {
        public NewTradeDetails() { }
        /// <summary>
        /// Confirmations, price ticks and GetReport are not handled by this report type; each
        /// throws NotSupportedException.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            throw new NotSupportedException();
        }
        protected override void ProcessUpdatePrice(Tick tick)
        {
            throw new NotSupportedException();
        }
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                dataColumnNunmberStart = 0;
                OrderReportHeader orderHeader = new OrderReportHeader(fetchData);

                // The backup flag decides, at both exits below, whether the export's downloading
                // status is reset or the last report request is removed.
                bool isBackup = ReportsUtility.IsSpanExportReport(ReportsName.NewTradeDetails, orderHeader.RequestId);

                // Packets for any other request ID are ignored before the running count is
                // touched.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NewTradeDetails, orderHeader.RequestId))
                    return;


                rowData = new List<String>();
                object[] rowData2 = null;
                object[] rowData3 = null;

                int currestRecordCount = Convert.ToInt32(orderHeader.MemRequestRecords);
                int totalRecordCount = Convert.ToInt32(orderHeader.TotalRecords);

                // Error code -4900 ends the request with no rows stored, no notification and the
                // running count left unchanged.
                if (string.Equals((Convert.ToString(orderHeader.ErrorCode) ?? string.Empty), "-4900"))
                {
                    if (isBackup)
                        ReportsUtility.ExportSpanResetDownloadingStatus(ReportsName.NewTradeDetails);
                    else
                        ReportsUtility.RemoveLastReportReq(ReportsName.NewTradeDetails);

                    return;
                }


                // The running count is kept across calls, so paged packets add up until they reach
                // the header's total. If the sum passes the total, the packet is dropped and the
                // counter is reset below.
                totalCrntRecdCountNCTradeDet += currestRecordCount;

                // Example: a total of 10 sent in packets of 4, 4 and 2 gives sums of 4, 8 and 10,
                // so every packet is stored and the last one completes the request. A stray packet
                // of 3 arriving at 8 makes 11, so its rows are skipped, yet the completion step
                // below still fires.
                if (totalCrntRecdCountNCTradeDet <= totalRecordCount)
                {
                    // Index 9 is the first field after the header, and "-8220" there marks a
                    // packet whose fields begin with column names.
                    if (string.Equals(fetchData[9], "-8220"))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("*") < 0)
                            {
                                rowData.Add((fetchData[i] ?? string.Empty));
                                recordcount++;
                            }
                            else
                            {
                                // Remove cuts the "*" and the two characters after it, so "abc*xy"
                                // becomes "abc". With fewer than two characters after the star,
                                // Remove throws and the catch below logs it.
                                String changeData = fetchData[i].Remove(fetchData[i].IndexOf("*"), 3);

                                rowData.Add(changeData);
                                recordcount++;
                                // The names gathered so far form the column set and the grid is
                                // built from them. The scan start then moves past the header, so
                                // the loop further down reads the data that follows in the same
                                // packet; a 12-name header moves it from 9 to 21.
                                ReportsColumnMapping.Instance.AddTradeDetailsColumns(rowData);
                                GridViewFormation(ReportsName.NewTradeDetails);
                                dataColumnNunmberStart = dataColumnNunmberStart + rowData.Count;
                                break;
                            }
                        }

                    }
                    else if (!string.Equals(fetchData[9], "-8220"))
                    {
                        int count = 0;
                        dataColumnNunmberStart = 9;
                        // Each record is assumed to span the full column width. rowData3 is sized
                        // to that width, so a record with more fields throws
                        // IndexOutOfRangeException, which is caught below.
                        recordcount = ReportsColumnMapping.Instance.GetTradeReportOutputValues().Length;
                        rowData3 = new Object[ReportsColumnMapping.Instance.GetTradeReportOutputValues().Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("*") < 0)
                            {
                                // Empty or null fields are stored as "-".
                                if (!string.IsNullOrEmpty((fetchData[i] ?? string.Empty)))
                                    rowData3[count] = (fetchData[i] ?? string.Empty);
                                else
                                    rowData3[count] = "-";
                                count++;
                            }
                            else
                            {
                                String changeData2 = fetchData[i].Remove(fetchData[i].IndexOf("*"), 3);
                                if (!string.IsNullOrEmpty(changeData2))
                                    rowData3[count] = changeData2;
                                else
                                    rowData3[count] = "-";
                                count++;

                                // A "*" field closes a record, and count restarts at 0 for the
                                // next one. The same array is reused for every row, which works
                                // because DataRowCollection.Add copies the values into a new row.
                                count = 0;
                                // The scan start advances by a full row width, not by the fields
                                // seen. It only tracks the data when every record has exactly
                                // ReportsColumnMapping.Instance.GetTradeReportOutputValues().Length fields.
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                // Locking on the table serializes row additions with any other
                                // code that locks the same table.
                                lock (dtTradeDetail)
                                {
                                    dtTradeDetail.Rows.Add(rowData3);
                                }
                            }
                        }
                    }


                    // Reads records from wherever the scan start was left: just past the header in
                    // a "-8220" packet, or past the rows counted by the loop above otherwise.
                    recordcount = ReportsColumnMapping.Instance.GetTradeReportOutputValues().Length;
                    rowData2 = new Object[ReportsColumnMapping.Instance.GetTradeReportOutputValues().Length];
                    int i2, count2 = 0;
                    for (i2 = dataColumnNunmberStart; i2 < fetchData.Length; i2++)
                    {
                        if (fetchData[i2].IndexOf("*") < 0)
                        {
                            if (!string.IsNullOrEmpty((fetchData[i2] ?? string.Empty)))
                                rowData2[count2] = (fetchData[i2] ?? string.Empty);
                            else

                                rowData2[count2] = "-";
                            count2++;
                        }
                        else
                        {
                            String changeData3 = fetchData[i2].Remove(fetchData[i2].IndexOf("*"), 3);
                            if (!string.IsNullOrEmpty(changeData3))
                                rowData2[count2] = changeData3;
                            else
                                rowData2[count2] = "-";
                            count2++;

                            count2 = 0;
                            // The same fixed-width advance is used as in the loop above.
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                            lock (dtTradeDetail)
                            {
                                dtTradeDetail.Rows.Add(rowData2);
                            }
                        }
                    }
                }


                // The refresh and notification fire when the sum reaches or passes the total.
                // The counter is then cleared for the next request.
                if (totalCrntRecdCountNCTradeDet >= totalRecordCount)
                {
                    // The counter is cleared here even when the sum overshot, so the next
                    // request's packets start counting from zero.
                    totalCrntRecdCountNCTradeDet = 0;

                    if (isBackup)
                        ReportsUtility.ExportSpanResetDownloadingStatus(ReportsName.NewTradeDetails);
                    else
                        ReportsUtility.RemoveLastReportReq(ReportsName.NewTradeDetails);

                    // Raised once per completed request, passing the request ID and the backup
                    // flag.
                    ReportsUtility.OnDetailsReport(orderHeader.RequestId, ReportsName.NewTradeDetails, isBackup);

                }


            }
            catch (Exception e)
            {
                // A parsing failure, such as a short field after "*" or a record wider than the
                // column count, is logged, and the packet's remaining fields are skipped. The
                // running count keeps what was already added, and no completion step runs for this
                // packet.
                Logger.Logger.WriteException(this, "SSO_STR_Message1", e.Message, e.StackTrace);
            }

        }

        public override DataTable GetReport(ReportsName reportName)
        {
            throw new NotSupportedException();
        }
    }

}
