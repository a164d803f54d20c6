/*
 * Parses paged trail detail packets into dtTrlDetails using the same field layout as
 * NewOrderDetails. From index 9 on, the fields hold an optional PFRecords header followed by
 * records, and each record ends at a tab-bearing field. A record is added only when no existing
 * row matches it on fields 0 and 5, and field 5 of the last record parsed is remembered. When
 * totalCrntRecdCountNCTrailDet reaches the server total, a normal download clears its pending
 * request and passes the remembered value to SetTimeStampsForStatusUpdate, which swaps AvgPrice
 * and LimitRate for matching orders. OnDetailsReport is raised for normal and span export
 * downloads alike.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using System;
using System.Collections.Generic;
using System.Data;
namespace Pelralix.TradeTiger.ReportServices
{
    public class TrailDetails : PreRequest
    {

        /// <summary>
        /// This override and ProcessUpdatePrice below are empty, so confirmations and ticks leave
        /// the trail table unchanged.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
        }

        protected override void ProcessUpdatePrice(DataModel.Tick tick)
        {
        }

        /// <summary>
        /// Returns the live table that ProcessReport keeps adding to.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return this.dtTrlDetails;
        }
        public TrailDetails()
        {
        }
        /// <summary>
        /// Handles one packet. Any exception, such as a packet shorter than ten fields or counts
        /// that do not parse, is logged and the rest of the packet is dropped.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                dataColumnNunmberStart = 0;
                global::Pelralix.TradeTiger.Global.OrderReportHeader orderReportHeader = new OrderReportHeader(fetchData);
                bool flag = ReportsUtility.IsSpanExportReport(ReportsName.TrailDetails, orderReportHeader.RequestId);
                // A request id that does not match is ignored even for span exports, because this
                // check comes before flag is used.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.TrailDetails, orderReportHeader.RequestId))
                {
                    return;
                }
                rowData = new List<string>();
                object[] array = null;
                object[] array2 = null;
                // Holds field 5 of the last record parsed, which is used after completion to
                // select order report rows. It stays empty when no record is parsed.
                string text = string.Empty;
                int num = Convert.ToInt32(orderReportHeader.MemRequestRecords);
                int num2 = Convert.ToInt32(orderReportHeader.TotalRecords);
                // This error code ends the download without parsing and without raising
                // OnDetailsReport, and the running count is left as it is.
                if (string.Equals(Convert.ToString(orderReportHeader.ErrorCode), "534600664"))
                {
                    if (flag)
                    {
                        ReportsUtility.ExportSpanResetDownloadingStatus(ReportsName.TrailDetails);
                    }
                    else
                    {
                        ReportsUtility.RemoveLastReportReq(ReportsName.TrailDetails);
                    }
                    return;
                }
                // Example: a total of 120 sent as 60 and 60 gives running counts of 60 and then
                // 120, so only the second packet completes the download.
                totalCrntRecdCountNCTrailDet += num;
                // A total past the server count skips parsing. It still passes the completion
                // test below, so the counter is reset on that call.
                if (totalCrntRecdCountNCTrailDet <= num2)
                {
                    // A PFRecords marker at index 9 means the packet opens with a header row. Its
                    // names go to ReportsColumnMapping, and the offset then moves past them.
                    if (string.Equals(fetchData[9], "PFRecords"))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("\t") < 0)
                            {
                                this.rowData.Add(Convert.ToString(fetchData[i]));
                                recordcount++;
                            }
                            else
                            {
                                // The tab and the two characters after it are removed. With fewer
                                // than two characters after the tab, Remove throws into the catch.
                                string textToStore = fetchData[i].Remove(fetchData[i].IndexOf("\t"), 3);
                                this.rowData.Add(textToStore);
                                recordcount++;
                                ReportsColumnMapping.Instance.AddTrailDetailsColumns(this.rowData);
                                GridViewFormation(ReportsName.TrailDetails);
                                dataColumnNunmberStart += this.rowData.Count; // based on the col count of first record no need to find the count for remaining records.....
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != "PFRecords")
                    {
                        int num3 = 0;
                        dataColumnNunmberStart = 9;
                        // Without a header, the record width comes from the output values
                        // currently mapped, not from this packet.
                        recordcount = ReportsColumnMapping.Instance.GetTrailReportOutputValues().Length;
                        array = new object[ReportsColumnMapping.Instance.GetTrailReportOutputValues().Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("\t") < 0)
                            {
                                if (!string.IsNullOrEmpty(Convert.ToString(fetchData[i])))
                                {
                                    array[num3] = Convert.ToString(fetchData[i]);
                                }
                                else
                                {
                                    array[num3] = "";
                                }
                                num3++;
                            }
                            else
                            {
                                string text2 = fetchData[i].Remove(fetchData[i].IndexOf("\t"), 3);
                                if (!string.IsNullOrEmpty(text2))
                                {
                                    array[num3] = text2;
                                }
                                else
                                {
                                    array[num3] = "";
                                }
                                num3++;
                                num3 = 0;
                                dataColumnNunmberStart += recordcount;
                                lock (this.dtTrlDetails)
                                {
                                    // Rows.Contains with an array searches the table's primary
                                    // key, so the table needs a two-column key with fields 0 and 5
                                    // as its values. A record already present is skipped rather
                                    // than added twice.
                                    if (!this.dtTrlDetails.Rows.Contains(new object[] { Convert.ToString(array[0]), Convert.ToString(array[5]) }))
                                    {
                                        this.dtTrlDetails.Rows.Add(array);
                                    }
                                }
                                // Field 5 is remembered whether or not the row was new, so text
                                // ends up holding the value from the last record in the packet.
                                if (array[5] != null)
                                {
                                    text = Convert.ToString(array[5]);
                                }
                            }
                        }
                    }
                    // Parses records from the current offset to the end. Slots fill in order, and
                    // each tab-bearing field closes a record, offers it to the table and restarts
                    // filling at slot 0.
                    recordcount = ReportsColumnMapping.Instance.GetTrailReportOutputValues().Length;
                    // One array is refilled for every record, and Rows.Add builds a new row from
                    // its values at the time of the call.
                    array2 = new object[ReportsColumnMapping.Instance.GetTrailReportOutputValues().Length];
                    int num4 = 0;
                    int j = dataColumnNunmberStart;
                    while (j < fetchData.Length)
                    {
                        if (fetchData[j].IndexOf("\t") < 0)
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(fetchData[j])))
                            {
                                array2[num4] = Convert.ToString(fetchData[j]);
                            }
                            else
                            {
                                array2[num4] = "";
                            }
                            num4++;
                        }
                        else
                        {
                            string text3 = fetchData[j].Remove(fetchData[j].IndexOf("\t"), 3);
                            if (!string.IsNullOrEmpty(text3))
                            {
                                array2[num4] = text3;
                            }
                            else
                            {
                                array2[num4] = "";
                            }
                            num4++;
                            num4 = 0;
                            dataColumnNunmberStart += recordcount;
                            lock (this.dtTrlDetails)
                            {
                                if (!this.dtTrlDetails.Rows.Contains(new object[] { Convert.ToString(array2[0]), Convert.ToString(array2[5]) }))
                                {
                                    this.dtTrlDetails.Rows.Add(array2);
                                }
                            }
                            if (array2[5] != null)
                            {
                                text = Convert.ToString(array2[5]);
                            }
                        }
                        j++;
                    }
                }
                // The report is complete when the running total reaches or passes the server
                // total. The counter is cleared first so that the next download starts from
                // zero.
                if (totalCrntRecdCountNCTrailDet >= num2)
                {
                    totalCrntRecdCountNCTrailDet = 0;
                    // A span export only resets its download status. A normal download also drops
                    // its pending request and updates the orders that match the remembered field 5
                    // before OnDetailsReport is raised.
                    if (flag)
                    {
                        ReportsUtility.ExportSpanResetDownloadingStatus(ReportsName.TrailDetails);
                    }
                    else
                    {
                        ReportsUtility.RemoveLastReportReq(ReportsName.TrailDetails);
                        SetTimeStampsForStatusUpdate(text);
                    }
                    ReportsUtility.OnDetailsReport(orderReportHeader.RequestId, ReportsName.TrailDetails, flag);
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(string.Concat("Error in TrailDetails.ProcessReport : ", exception.Message, exception.StackTrace));
            }
        }
        /// <summary>
        /// Selects order report rows whose Symbol equals the given value, then swaps AvgPrice and
        /// LimitRate on trail rows with the same OrderNumber. The swap happens for New,
        /// Pendingoraccepted or Confirmed when Action is 0 or B, and for Accepted when Action is 1,
        /// S or 8. Example: AvgPrice 10 and LimitRate 12 become 12 and 10, and a second swap would
        /// restore them.
        /// </summary>
        private void SetTimeStampsForStatusUpdate(string lastTimeStampReceived)
        {
            try
            {
                decimal d;
                decimal d2;
                foreach (DataRow dataRow in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("Symbol = '" + lastTimeStampReceived + "'"))
                {
                    // The status text is compared as the order report holds it, as in NewOrderDetails.
                    string statuses = Convert.ToString(dataRow["Status"]);
                    switch (statuses)
                    {
                        case "New":
                        case "Pendingoraccepted":
                        case "Confirmed":
                            foreach (DataRow dataRow2 in this.dtTrlDetails.Select("OrderNumber = '" + Convert.ToString(dataRow["OrderNumber"]) + "'"))
                            {
                                string a = Convert.ToString(dataRow["Action"]);
                                if (a == "0" || a == "B")
                                {
                                    // Both values are parsed before either is written, so a field
                                    // that is not a decimal leaves this row intact, though the
                                    // catch then ends the whole pass.
                                    d = Convert.ToDecimal(Convert.ToString(dataRow2["AvgPrice"]));
                                    d2 = Convert.ToDecimal(Convert.ToString(dataRow2["LimitRate"]));
                                    dataRow2["AvgPrice"] = d2;
                                    dataRow2["LimitRate"] = d;
                                }
                            }
                            break;
                        case "Accepted":
                            foreach (DataRow dataRow2 in this.dtTrlDetails.Select("OrderNumber = '" + Convert.ToString(dataRow["OrderNumber"]) + "'"))
                            {
                                string a = Convert.ToString(dataRow["Action"]);
                                if (a == "1" || a == "S" || a == "8")
                                {
                                    d = Convert.ToDecimal(Convert.ToString(dataRow2["AvgPrice"]));
                                    d2 = Convert.ToDecimal(Convert.ToString(dataRow2["LimitRate"]));
                                    dataRow2["AvgPrice"] = d2;
                                    dataRow2["LimitRate"] = d;
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(string.Concat("Error in TrailDetails.SetTimeStampsForStatusUpdate : ", exception.Message, exception.StackTrace));
            }
        }
    }
}
