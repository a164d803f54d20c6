/*
 * Parses paged new-order detail packets into dtNewOrderDetails and, once a download is complete,
 * rewrites price columns against the order report. ProcessReport gets one fetchData array per
 * packet. From index 9 on, the fields hold either a PFRecords header or data records, and each
 * header or record ends at the field that contains a tab. The running count in
 * totalCrntRecdCountNCOrdDet persists across calls and decides when the download is complete. At
 * that point the pending request is cleared or the span export status is reset, and
 * OnDetailsReport is raised; normal downloads then also run UpdatePriceIfTheOrderPending over the
 * finished table. GetReport and GetOrdedetailsReport read the table.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Links;
using System;
using System.Collections.Generic;
using System.Data;
namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// rowData, recordcount, dataColumnNunmberStart and dtNewOrderDetails are not declared here and
    /// are inherited, so their per-packet parse values live on the instance between calls.
    /// </summary>
    public class NewOrderDetails : PreRequest
    {

        /// <summary>
        /// This override and ProcessUpdatePrice below are empty, so confirmation packets and price
        /// ticks leave the details table unchanged.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
        }

        protected override void ProcessUpdatePrice(DataModel.Tick tick)
        {
        }
        public NewOrderDetails()
        {
        }
        /// <summary>
        /// Handles one packet. With PFRecords at index 9 and a tab in field 13, for example, fields
        /// 9 to 13 are the header, and data parsing resumes at index 14. Any exception, such as a
        /// packet shorter than ten fields or counts that do not parse, is logged and the rest of
        /// the packet is dropped.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                // The parse offset is relative to this fetchData only, so it starts from zero on
                // every packet.
                dataColumnNunmberStart = 0;
                global::Pelralix.TradeTiger.Global.OrderReportHeader orderReportHeader = new OrderReportHeader(fetchData);
                // A packet whose request id does not match is still processed when it belongs to a
                // span export download; otherwise it is ignored.
                bool flag = ReportsUtility.IsSpanExportReport(ReportsName.NewOrderDetails, orderReportHeader.RequestId);
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.NewOrderDetails, orderReportHeader.RequestId))
                {
                    if (!flag)
                    {
                        return;
                    }
                }
                rowData = new List<string>();
                object[] array = null;
                object[] array2 = null;
                // num is the number of records in this packet and num2 is the total the server
                // will send.
                int num = Convert.ToInt32(orderReportHeader.MemRequestRecords);
                int num2 = Convert.ToInt32(orderReportHeader.TotalRecords);
                // This error code ends the download without parsing. The export status or the
                // pending request is cleared, the running count is not touched and OnDetailsReport
                // is not raised.
                if (string.Equals(Convert.ToString(orderReportHeader.ErrorCode), "534600664"))
                {
                    if (flag)
                    {
                        ReportsUtility.ExportSpanResetDownloadingStatus(ReportsName.NewOrderDetails);
                    }
                    else
                    {
                        ReportsUtility.RemoveLastReportReq(ReportsName.NewOrderDetails);
                    }
                    return;
                }
                // Example: a total of 250 sent as 100, 100 and 50 gives running counts of 100, 200
                // and 250. All three packets are parsed and only the third completes the download.
                // A count past 250 skips parsing but still completes and resets the counter.
                totalCrntRecdCountNCOrdDet += num;
                if (totalCrntRecdCountNCOrdDet <= num2)
                {
                    // A PFRecords marker at index 9 means the packet opens with a header row.
                    if (string.Equals(fetchData[9], "PFRecords"))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            // Fields without a tab are header names, and the first field with a
                            // tab is the last name in the header.
                            if (fetchData[i].IndexOf("\t") < 0)
                            {
                                this.rowData.Add(Convert.ToString(fetchData[i]));
                                recordcount++;
                            }
                            else
                            {
                                // The tab and the two characters after it are removed, so the tab
                                // must be followed by at least two characters or Remove throws
                                // into the catch.
                                string textToStore = fetchData[i].Remove(fetchData[i].IndexOf("\t"), 3);
                                this.rowData.Add(textToStore);
                                recordcount++;
                                // The header names go to ReportsColumnMapping and
                                // GridViewFormation runs once the header is complete. The offset
                                // then moves past the header, so the loop below starts at the
                                // first data field.
                                ReportsColumnMapping.Instance.AddNewOrderDetailsColumns(this.rowData);
                                GridViewFormation(ReportsName.NewOrderDetails);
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
                        // currently mapped in ReportsColumnMapping, not from this packet.
                        recordcount = ReportsColumnMapping.Instance.GetNewOrderReportOutputValues().Length;
                        array = new object[ReportsColumnMapping.Instance.GetNewOrderReportOutputValues().Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("\t") < 0)
                            {
                                // Null or empty fields are stored as empty strings.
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
                                string text = fetchData[i].Remove(fetchData[i].IndexOf("\t"), 3);
                                if (!string.IsNullOrEmpty(text))
                                {
                                    array[num3] = text;
                                }
                                else
                                {
                                    array[num3] = "";
                                }
                                num3++;
                                num3 = 0;
                                dataColumnNunmberStart += recordcount;
                                // Adds are made under a lock on the table, so they serialize with
                                // any other code that locks the same instance.
                                lock (this.dtNewOrderDetails)
                                {
                                    this.dtNewOrderDetails.Rows.Add(array);
                                }
                            }
                        }
                    }
                    // Parses records from the current offset to the end of the packet. Slots fill
                    // in order, and the tab-bearing field that closes a record adds array2 as a
                    // row and restarts filling at slot 0.
                    recordcount = ReportsColumnMapping.Instance.GetNewOrderReportOutputValues().Length;
                    // One array is refilled for every record, and Rows.Add builds a new row from
                    // its values at the time of the call.
                    array2 = new object[ReportsColumnMapping.Instance.GetNewOrderReportOutputValues().Length];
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
                            string text2 = fetchData[j].Remove(fetchData[j].IndexOf("\t"), 3);
                            if (!string.IsNullOrEmpty(text2))
                            {
                                array2[num4] = text2;
                            }
                            else
                            {
                                array2[num4] = "";
                            }
                            num4++;
                            num4 = 0;
                            dataColumnNunmberStart += recordcount;
                            lock (this.dtNewOrderDetails)
                            {
                                this.dtNewOrderDetails.Rows.Add(array2);
                            }
                        }
                        j++;
                    }
                }
                // The counter is cleared before the notifications so the next download counts from
                // zero.
                if (totalCrntRecdCountNCOrdDet >= num2)
                {
                    totalCrntRecdCountNCOrdDet = 0;
                    // A span export only resets its download status. A normal download clears its
                    // pending request, raises OnDetailsReport and then adjusts prices on the
                    // finished table.
                    if (flag)
                    {
                        ReportsUtility.ExportSpanResetDownloadingStatus(ReportsName.NewOrderDetails);
                        ReportsUtility.OnDetailsReport(orderReportHeader.RequestId, ReportsName.NewOrderDetails, flag);
                    }
                    else
                    {
                        ReportsUtility.RemoveLastReportReq(ReportsName.NewOrderDetails);
                        ReportsUtility.OnDetailsReport(orderReportHeader.RequestId, ReportsName.NewOrderDetails, flag);
                        this.UpdatePriceIfTheOrderPending();
                    }
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(string.Concat("Error in NewOrderDetails.ProcessReport : ", exception.Message, exception.StackTrace));
            }
        }
        /// <summary>
        /// Walks every row of the shared order report and rewrites, in place, each detail row with
        /// the same OrderNumber, based on the order's Status and Action. For New, BackOrder or
        /// Accepted, Action 0 or B sets LimitRate to Price minus LimitRate (Price 100 and LimitRate
        /// 2 give 98), and Action 1, S or 8 swaps AvgPrice and LimitRate. A second run would apply
        /// the change again (98 becomes 2).
        /// </summary>
        private void UpdatePriceIfTheOrderPending()
        {
            try
            {
                decimal d = default(decimal);
                decimal d2 = default(decimal);
                foreach (DataRow dataRow in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select())
                {
                    string a = Convert.ToString(dataRow["Status"]);
                    switch (a)
                    {
                        case "New":
                        case "BackOrder":
                        case "Accepted":
                            // Every detail row carrying this order number is adjusted, not just
                            // the first.
                            foreach (DataRow dataRow2 in this.dtNewOrderDetails.Select("OrderNumber = '" + Convert.ToString(dataRow["OrderNumber"]) + "'"))
                            {
                                string a2 = Convert.ToString(dataRow["Action"]);
                                if (a2 == "0" || a2 == "B")
                                {
                                    // Values pass through Convert.ToString and then ToDecimal, so
                                    // an empty or DBNull field throws FormatException. The catch
                                    // then ends the whole pass, and rows changed before the
                                    // failure keep their new values.
                                    dataRow2["LimitRate"] = Convert.ToDecimal(Convert.ToString(dataRow2["Price"])) - Convert.ToDecimal(Convert.ToString(dataRow2["LimitRate"]));
                                }
                                else if (a2 == "1" || a2 == "S" || a2 == "8")
                                {
                                    d = Convert.ToDecimal(Convert.ToString(dataRow2["AvgPrice"]));
                                    d2 = Convert.ToDecimal(Convert.ToString(dataRow2["LimitRate"]));
                                    dataRow2["AvgPrice"] = d2;
                                    dataRow2["LimitRate"] = d;
                                }
                            }
                            break;
                        // For Pendingoraccepted or Confirmed, only rows with a positive Price
                        // change. Action 0 or B adds LimitRate to Price (100 and 2 give 102), and
                        // Action 1, S or 8 subtracts it (98).
                        case "Pendingoraccepted":
                        case "Confirmed":
                            foreach (DataRow dataRow2 in this.dtNewOrderDetails.Select("OrderNumber = '" + Convert.ToString(dataRow["OrderNumber"]) + "'"))
                            {
                                if (Convert.ToDecimal(Convert.ToString(dataRow2["Price"])) > decimal.Zero)
                                {
                                    string a2 = Convert.ToString(dataRow["Action"]);
                                    if (a2 == "0" || a2 == "B")
                                    {
                                        dataRow2["LimitRate"] = Convert.ToDecimal(Convert.ToString(dataRow2["Price"])) + Convert.ToDecimal(Convert.ToString(dataRow2["LimitRate"]));
                                    }
                                    else if (a2 == "1" || a2 == "S" || a2 == "8")
                                    {
                                        dataRow2["LimitRate"] = Convert.ToDecimal(Convert.ToString(dataRow2["Price"])) - Convert.ToDecimal(Convert.ToString(dataRow2["LimitRate"]));
                                    }
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(string.Concat("Error in NewOrderDetails price update : ", exception.Message, exception.StackTrace));
            }
        }
        /// <summary>
        /// Looks up each detail row's order by OrderNumber. For status BackOrder, Accepted,
        /// Pendingoraccepted or Confirmed, Action 0, B or 6 sets LimitRate to Price minus
        /// LimitRate, and Action 1, S, 8 or 3 sets it to Price plus LimitRate (Price 50 and
        /// LimitRate 1 give 49 or 51). Other statuses and actions leave the row unchanged, and
        /// unlike UpdatePriceIfTheOrderPending there is no check on the sign of Price.
        /// </summary>
        private void SetLimitRate()
        {
            try
            {
                foreach (DataRow dataRow in this.dtNewOrderDetails.Rows)
                {
                    foreach (DataRow dataRow2 in RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("OrderNumber = '" + Convert.ToString(dataRow["OrderNumber"]) + "'"))
                    {
                        string a = Convert.ToString(dataRow2["Status"]);
                        switch (a)
                        {
                            case "BackOrder":
                            case "Accepted":
                            case "Pendingoraccepted":
                            case "Confirmed":
                                string a2 = Convert.ToString(dataRow2["Action"]);
                                switch (a2)
                                {
                                    case "0":
                                    case "B":
                                    case "6":
                                        dataRow["LimitRate"] = Convert.ToDecimal(Convert.ToString(dataRow["Price"])) - Convert.ToDecimal(Convert.ToString(dataRow["LimitRate"]));
                                        break;
                                    case "1":
                                    case "S":
                                    case "8":
                                    case "3":
                                        dataRow["LimitRate"] = Convert.ToDecimal(Convert.ToString(dataRow["Price"])) + Convert.ToDecimal(Convert.ToString(dataRow["LimitRate"]));
                                        break;
                                }
                                break;
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                RaiseOnLogger(string.Concat("Error in NewOrderDetails price update : ", exception.Message, exception.StackTrace));
            }
        }
        /// <summary>
        /// Returns the live table rather than a copy, so callers see rows that later packets add.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return this.dtNewOrderDetails;
        }
        /// <summary>
        /// The filter is set on the table's DefaultView and stays there after the call, so other
        /// users of DefaultView see only this order until it is changed. ToTable returns a separate
        /// table holding the filtered rows. With no rows, the previous filter is left in place.
        /// </summary>
        public DataTable GetOrdedetailsReport(string orderId)
        {
            if (this.dtNewOrderDetails.Rows.Count > 0)
            {
                this.dtNewOrderDetails.DefaultView.RowFilter = "OrderNumber = '" + orderId + "'";
            }
            return this.dtNewOrderDetails.DefaultView.ToTable();
        }
    }
}
