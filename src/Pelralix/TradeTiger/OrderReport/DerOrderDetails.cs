/*
 * Parses derivative order-detail report messages, which arrive as arrays of fields, into the
 * shared dtNFOrderDetail table, and finishes the report once all announced records have arrived.
 * ProcessReport reads counts and an error code through OrderReportHeader. It then handles either a
 * header message, whose names from field 9 up to the first field holding '\r' define the columns,
 * or a data-only message. In both cases it cuts the remaining fields into rows of
 * DerivativeOrderDetailFormat.Length values. A running total kept in totalCrntRecdCountNFOrdDet
 * across calls shows when the last batch has come; SymbolNameConvert then rescales the price
 * columns of every row and fills in scrip names. Only the BOSetup user sends acknowledgements back
 * to the server.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Data;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.OrderReport
{
    public class DerOrderDetails : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly DerOrderDetails OBJNFOrderDetaiHolder = new DerOrderDetails();

        public DerOrderDetails()
        {
        }

        protected override void ProcessReport(string[] fetchData)
        {
            try
            {
                // The header is built from the same array; this method itself reads the array only
                // from index 9 on.
                OrderReportHeader OrdHeader = new OrderReportHeader(fetchData);
                dataColumnNunmberStart = 0;
                List<string> headerParameter = new List<string>();
                object[] columnValue1 = null;
                object[] columnValue2 = null;

                int count = Convert.ToInt32(OrdHeader.Recordcount);
                int totalcount = Convert.ToInt32(OrdHeader.TotalNumberOfRecord);

                // With error code 1221 the message is acknowledged and dropped before the running
                // total or the table changes, so it never counts toward completion.
                if (Convert.ToString(OrdHeader.ErrorCode) == "1221")
                {
                    isRequestDownloaded = isRequest.isRequested;
                    AckForReport(NewApp.GetSetupname());
                    return;
                }

                // The running total is kept across calls and is reset only when it equals
                // totalcount exactly. If it overshoots totalcount, it is held at totalcount so
                // the rows in this message are still parsed and the reset below fires.
                totalCrntRecdCountNFOrdDet = totalCrntRecdCountNFOrdDet + count;
                if (totalCrntRecdCountNFOrdDet > totalcount)
                    totalCrntRecdCountNFOrdDet = totalcount;

                if (totalCrntRecdCountNFOrdDet <= totalcount)
                {
                    int hdrIndex;
                    string hdrColumnVal;

                    // Field 9 tells the two message kinds apart; an array shorter than ten fields
                    // throws here and ends in the catch below.
                    if (fetchData[9] == "ScripName")
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        // Header names run from field 9 up to and including the first field that
                        // contains '\r'; the text before '\r' in that field is the last name.
                        for (int j = dataColumnNunmberStart; j < fetchData.Length; j++)
                        {
                            if (fetchData[j].IndexOf('\r') < 0)
                            {
                                headerParameter.Add(fetchData[j]);
                                recordcount++;
                            }
                            else
                            {
                                hdrColumnVal = fetchData[j].Substring(0, fetchData[j].IndexOf('\r'));
                                headerParameter.Add(hdrColumnVal);
                                recordcount++;

                                // Passes the collected names to ReportsUtility and sets up the
                                // table's columns; every row array below is sized by
                                // DerivativeOrderDetailFormat.Length.
                                ReportServices.ReportsUtility.SetDerivativeOrderDetailFormat(headerParameter);
                                SetHeaderColumns("OrderDetails");
                                // Moves the start past the header, e.g. 20 names in fields 9 to 28
                                // put the first data field at 29 for the second pass further down.
                                dataColumnNunmberStart = dataColumnNunmberStart + headerParameter.Count;
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != "ScripName")
                    {
                        int columnValueIndex = 0;
                        dataColumnNunmberStart = 9;
                        // recordcount becomes the fixed row width, used as the stride each time a
                        // row ends.
                        recordcount = ReportServices.ReportsUtility.DerivativeOrderDetailFormat.Length;
                        columnValue1 = new object[ReportServices.ReportsUtility.DerivativeOrderDetailFormat.Length];
                        // Each field holding '\r' closes a row and values fill the array in order;
                        // a row with more fields than the format width throws
                        // IndexOutOfRangeException, which the catch below handles.
                        for (int j = dataColumnNunmberStart; j < fetchData.Length; j++)
                        {
                            if (fetchData[j].IndexOf('\r') < 0)
                            {
                                // Empty fields are stored as the text "NULL", not as DBNull, and
                                // such price fields later fail decimal parsing in
                                // SymbolNameConvert.
                                if (fetchData[j] != null && fetchData[j] != "")
                                {
                                    columnValue1[columnValueIndex] = fetchData[j];
                                }
                                else
                                {
                                    columnValue1[columnValueIndex] = "NULL";
                                }
                                columnValueIndex++;
                            }
                            else
                            {
                                string columnval = fetchData[j].Substring(0, fetchData[j].IndexOf('\r'));
                                if (columnval != null && columnval != "")
                                {
                                    columnValue1[columnValueIndex] = columnval;
                                }
                                else
                                {
                                    columnValue1[columnValueIndex] = "NULL";
                                }
                                columnValueIndex++;

                                // The array is reused for the next row and never cleared, so a row
                                // shorter than the width keeps the previous row's trailing values
                                // in its unfilled slots; Rows.Add builds a new DataRow from the
                                // values, so rows already added don't change.
                                columnValueIndex = 0;
                                // After N rows the start is 9 + N × width; with width 20 and two
                                // rows of exactly 20 fields that is 49, the array's length, so the
                                // second pass below reads nothing.
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                // Each insert is done under a lock on the table, which is shared
                                // state that GetReport hands out.
                                lock (dtNFOrderDetail)
                                {
                                    // Both user cases add the row the same way, with no filtering.
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.BOSetup:
                                            dtNFOrderDetail.Rows.Add(columnValue1);
                                            break;

                                        case Constants.User.DemoSetup:
                                        default:
                                            dtNFOrderDetail.Rows.Add(columnValue1);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    recordcount = ReportServices.ReportsUtility.DerivativeOrderDetailFormat.Length;

                    columnValue2 = new object[ReportServices.ReportsUtility.DerivativeOrderDetailFormat.Length];
                    int index = 0;
                    // The second pass begins where the first stopped: at the first data field
                    // after a header, or past all rows of a data-only message. Rows are closed by
                    // '\r' fields as above.
                    for (hdrIndex = dataColumnNunmberStart; hdrIndex < fetchData.Length; hdrIndex++)
                    {
                        if (fetchData[hdrIndex].IndexOf('\r') < 0)
                        {
                            if (fetchData[hdrIndex] != null && fetchData[hdrIndex] != "")
                            {
                                columnValue2[index] = fetchData[hdrIndex];
                            }
                            else
                            {
                                columnValue2[index] = "NULL";
                            }
                            index++;
                        }
                        else
                        {

                            string lastcolumnData = fetchData[hdrIndex].Substring(0, fetchData[hdrIndex].IndexOf('\r'));

                            if (lastcolumnData != null && lastcolumnData != "")
                            {
                                columnValue2[index] = lastcolumnData;
                            }
                            else
                            {
                                columnValue2[index] = "NULL";
                            }

                            // index goes back to 0 so the next row fills columnValue2 from its
                            // first slot.
                            index = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                            lock (dtNFOrderDetail)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.BOSetup:
                                        dtNFOrderDetail.Rows.Add(columnValue2);
                                        break;

                                    case Constants.User.DemoSetup:
                                    default:
                                        dtNFOrderDetail.Rows.Add(columnValue2);
                                        break;
                                }
                            }
                        }
                    }

                }


                // With totalcount 50 and batches of 20, 20 and 10, the total goes 20, 40, 50, so
                // only the third call passes this test, resets the total and converts.
                if (totalCrntRecdCountNFOrdDet == totalcount)
                {
                    totalCrntRecdCountNFOrdDet = 0;
                    // Runs over every row in dtNFOrderDetail, so it must be called once per
                    // finished report; a second call would divide the prices again.
                    SymbolNameConvert();
                    ReportData.LastNseFnoRequestID = string.Empty;

                }
                // The request is marked and acknowledged only when ReportServices says acks are
                // due and the user is BOSetup; IsNewReport picks which ack call is used.
                if (ReportServices.Common.SendAckToServer())
                {
                    if (UserInfo.UserId == Constants.User.BOSetup)
                    {
                        isRequestDownloaded = isRequest.isRequested;

                        if (Constants.IsNewReport)
                        {
                            AckNewReport(NewApp.GetSetupname());
                        }
                        else
                        {
                            AckForReport(NewApp.GetSetupname());
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure, including a bad field count, is raised as a window exception; the
                // BOSetup ack here always uses AckForReport, whatever IsNewReport says.
                GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, "ProcessReport() - " + ex.Message + Environment.NewLine + ex.StackTrace);

                if (ReportServices.Common.SendAckToServer())
                {
                    if (UserInfo.UserId == Constants.User.BOSetup)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        AckForReport(NewApp.GetSetupname());
                    }
                }
            }
        }

        /// <summary>
        /// Converts raw price fields to decimals row by row, choosing the divisor by SegmentType,
        /// and for NF rows replaces ScripName with the trading symbol from MarketData.
        /// </summary>
        void SymbolNameConvert()
        {
            foreach (DataRow dr in dtNFOrderDetail.Rows)
            {
                // Each row has its own try, so a row that fails to parse is logged and the loop
                // goes on; columns already converted in that row before the failure keep their new
                // values.
                try
                {
                    DerScripMaster derScripMaster;
                    string SegmentType = Convert.ToString(dr["SegmentType"]);
                    if (SegmentType != null)
                    {
                        switch (SegmentType)
                        {
                            case "RF":
                            case "RO":
                                // RF and RO prices carry four implied decimals: "1234567" becomes
                                // 123.4567, rounded to four places through the "0.0000" format and
                                // parsed back.
                                dr["OrderPrice"] = Convert.ToDecimal(string.Format("{0:0.0000}", Convert.ToDecimal(Convert.ToString(dr["OrderPrice"])) / 10000m));
                                dr["TriggerPrice"] = Convert.ToDecimal(string.Format("{0:0.0000}", Convert.ToDecimal(Convert.ToString(dr["TriggerPrice"])) / 10000m));
                                dr["LimitPrice"] = Convert.ToDecimal(string.Format("{0:0.0000}", Convert.ToDecimal(Convert.ToString(dr["LimitPrice"])) / 10000m));
                                break;
                            case "NF":
                                {
                                    // Two implied decimals here: "12345" becomes 123.45, and
                                    // 12345.6 would round to 123.46 through the "0.00" format.
                                    dr["OrderPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["OrderPrice"])) / 100m));
                                    dr["TriggerPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["TriggerPrice"])) / 100m));
                                    dr["LimitPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["LimitPrice"])) / 100m));

                                    // The ScripToken lookup runs after the prices, so a price that
                                    // fails to parse leaves ScripName as received. If no scrip is
                                    // found the name also stays as received, and a null symbol
                                    // becomes an empty string.
                                    derScripMaster = (DerScripMaster)MarketData.FetchScrip("NF", Convert.ToString(dr["ScripToken"]));

                                    if (derScripMaster != null)
                                    {
                                        dr["ScripName"] = (derScripMaster.TradingSymbol ?? "");
                                    }
                                }
                                break;
                            default:
                                // Any other segment uses the same two-decimal rule as NF, without
                                // the name lookup.
                                dr["OrderPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["OrderPrice"])) / 100m));
                                dr["TriggerPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["TriggerPrice"])) / 100m));
                                dr["LimitPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["LimitPrice"])) / 100m));
                                break;
                        }
                    }
                    else
                    {
                        dr["OrderPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["OrderPrice"])) / 100m));
                        dr["TriggerPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["TriggerPrice"])) / 100m));
                        dr["LimitPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["LimitPrice"])) / 100m));
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.InvokeRaiseWindowExceptions(GeneralEvents.Reference, this, "SymbolNameConvert() - " + ex.Message + Environment.NewLine + ex.StackTrace);

                }
            }

        }

        /// <summary>
        /// Confirmations and price updates are not handled by this report and throw.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData) { throw (new NotSupportedException()); }

        /// <summary>
        /// Returns the same shared table whatever indx is; it is the instance the parser locks
        /// while adding rows.
        /// </summary>
        public override DataTable GetReport(int indx) { return dtNFOrderDetail; }

        protected override void ProcessUpdatePrice(Tick tick) { throw (new NotSupportedException()); }
    }
}
