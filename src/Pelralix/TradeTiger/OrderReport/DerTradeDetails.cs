/*
 * Parses derivative trade-detail report messages into the shared dtNFTradeDetail table, skips
 * trades already present, and rescales values once all announced records have arrived.
 * ProcessReport reads counts and an error code through OrderReportHeader. It then handles either a
 * header message, whose names from field 9 up to the first '\r' field set the columns, or a
 * data-only message, and cuts the rest into rows of DerivativeTradeDetailFormat.Length values. The
 * duplicate check looks up each row by the value in slot 4; for BOSetup, rows are also filtered by
 * slot 7. A running total in totalCrntRecdCountNFTradeDet, kept across calls, marks the last
 * batch, when SymbolNameConvert runs; only BOSetup sends acknowledgements.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Data;
using System.Collections.Generic;

namespace Pelralix.TradeTiger.OrderReport
{
    public class DerTradeDetails : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly DerTradeDetails OBJNFTradeDetailsHolder = new DerTradeDetails();

        public DerTradeDetails()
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
                // total or the table changes.
                if (Convert.ToString(OrdHeader.ErrorCode) == "1221")
                {
                    isRequestDownloaded = isRequest.isRequested;
                    AckForReport(NewApp.GetSetupname());
                    return;
                }

                // With totalcount 50 and batches of 30 and 30, the total is 30 after the first
                // call; after the second it is 60, held at 50, so the second call completes the
                // report.
                totalCrntRecdCountNFTradeDet = totalCrntRecdCountNFTradeDet + count;

                // If the running total overshoots totalcount, it is held at totalcount so the
                // rows in this message are still parsed and the reset below fires.
                if (totalCrntRecdCountNFTradeDet > totalcount)
                    totalCrntRecdCountNFTradeDet = totalcount;

                if (totalCrntRecdCountNFTradeDet <= totalcount)
                {
                    int hdrIndex;
                    string hdrColumnVal;

                    // Field 9 tells the two message kinds apart; an array shorter than ten fields
                    // throws here and ends in the catch below.
                    if (fetchData[9] == "ScripName")
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        // Header names run from field 9 up to and including the first field
                        // containing '\r'; only the text before '\r' in that field is kept.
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

                                // Passes the names to ReportsUtility and sets up the table's
                                // columns; every row array below is sized by
                                // DerivativeTradeDetailFormat.Length.
                                ReportServices.ReportsUtility.SetDerivativeTradeDetailFormat(headerParameter);
                                SetHeaderColumns("TradeDetails");
                                // Moves the start past the header, e.g. 15 names in fields 9 to 23
                                // put the first data field at 24.
                                dataColumnNunmberStart = dataColumnNunmberStart + headerParameter.Count;
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != "ScripName")
                    {
                        int columnValueIndex = 0;
                        dataColumnNunmberStart = 9;
                        // recordcount is the fixed row width, added to the start each time a row
                        // closes; extra fields in a row throw IndexOutOfRangeException, which is
                        // caught below.
                        recordcount = ReportServices.ReportsUtility.DerivativeTradeDetailFormat.Length;
                        columnValue1 = new object[ReportServices.ReportsUtility.DerivativeTradeDetailFormat.Length];
                        for (int j = dataColumnNunmberStart; j < fetchData.Length; j++)
                        {
                            if (fetchData[j].IndexOf('\r') < 0)
                            {
                                // Empty fields are stored as the text "NULL", which later fails
                                // decimal parsing in SymbolNameConvert.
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

                                // The array is reused without clearing, so a short row keeps
                                // trailing values from the row before it; Rows.Add builds a new
                                // DataRow from the values.
                                columnValueIndex = 0;
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                // Inserts are done under a lock on the table because it is shared
                                // across calls.
                                lock (dtNFTradeDetail)
                                {
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.BOSetup:
                                            // Rows.Contains with a key array searches the table's
                                            // primary key, so the table needs a one-column key
                                            // compared with slot 4 as a string, and an existing
                                            // key skips the row. BOSetup also needs slot 7 to
                                            // equal Constants.GrossorAveragePrice; rows with any
                                            // other value there are dropped.
                                            if (!dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(columnValue1[4]) }))
                                                if (Constants.GrossorAveragePrice == Convert.ToString(columnValue1[7]))
                                                {
                                                    dtNFTradeDetail.Rows.Add(columnValue1);
                                                }
                                            break;

                                        case Constants.User.DemoSetup:
                                        // Other users get only the duplicate check.
                                        default:
                                            if (!dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(columnValue1[4]) }))
                                                dtNFTradeDetail.Rows.Add(columnValue1);
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // The second pass starts where the first stopped: at the first data field
                    // after a header, or at 9 + rows × width after a data-only message.
                    recordcount = ReportServices.ReportsUtility.DerivativeTradeDetailFormat.Length;

                    columnValue2 = new object[ReportServices.ReportsUtility.DerivativeTradeDetailFormat.Length];
                    int index = 0;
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
                            lock (dtNFTradeDetail)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.BOSetup:
                                        // Same filter as the first pass, so a trade repeated
                                        // within one message or across messages is added once.
                                        if (!dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(columnValue2[4]) }))
                                            if (Constants.GrossorAveragePrice == Convert.ToString(columnValue2[7]))
                                            {
                                                dtNFTradeDetail.Rows.Add(columnValue2);
                                            }
                                        break;

                                    case Constants.User.DemoSetup:
                                    default:
                                        if (!dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(columnValue2[4]) }))
                                            dtNFTradeDetail.Rows.Add(columnValue2);

                                        break;
                                }
                            }
                        }
                    }

                }


                // Rescaling and symbol lookup run only once, when the final batch brings the
                // running total to totalcount (an overshoot is held at totalcount above). Running
                // them earlier would divide rows that
                // already arrived a second time.
                if (totalCrntRecdCountNFTradeDet == totalcount)
                {
                    // Resetting lets the next request's batches count from zero.
                    totalCrntRecdCountNFTradeDet = 0;
                    SymbolNameConvert();
                    // Cleared only on completion, so a report still arriving in batches leaves it
                    // set.
                    ReportData.LastNseFnoRequestID = string.Empty;

                }
                // The request is marked and acknowledged only when ReportServices says acks are
                // due and the user is BOSetup; IsNewReport picks the ack call.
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
                // Failures are raised as window exceptions; the BOSetup ack here always uses
                // AckForReport, whatever IsNewReport says.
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
        /// Converts the raw trade price, strike price and quantity of every row to decimals by
        /// SegmentType, and for NF rows sets ScripName from MarketData.
        /// </summary>
        void SymbolNameConvert()
        {
            foreach (DataRow dr in dtNFTradeDetail.Rows)
            {
                // Each row has its own try, so a bad row is logged and skipped; columns converted
                // before the failure keep their new values.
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
                                // RF and RO trade prices carry four implied decimals: "1500000"
                                // becomes 150.0000 through the "0.0000" format.
                                dr["TradePrice"] = Convert.ToDecimal(string.Format("{0:0.0000}", Convert.ToDecimal(Convert.ToString(dr["TradePrice"])) / 10000m));
                                // Strike price and quantity are divided by 100 with no rounding
                                // step: "2550" becomes 25.5 and "500" becomes 5.
                                dr["StrikePrice"] = Convert.ToDecimal(Convert.ToString(dr["StrikePrice"])) / 100m;
                                dr["Quantity"] = Convert.ToDecimal(Convert.ToString(dr["Quantity"])) / 100m;
                                break;
                            case "NF":
                                {
                                    // The ScripCode lookup runs before the conversions, so the
                                    // name is set even if a value below fails to parse; a missing
                                    // scrip leaves the name as received.
                                    derScripMaster = (DerScripMaster)MarketData.FetchScrip("NF", Convert.ToString(dr["ScripCode"]));

                                    if (derScripMaster != null)
                                    {
                                        dr["ScripName"] = (derScripMaster.TradingSymbol ?? "");
                                    }

                                    // NF trade prices have two implied decimals: "12345" becomes
                                    // 123.45, rounded through the "0.00" format.
                                    dr["TradePrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["TradePrice"])) / 100m));
                                    dr["StrikePrice"] = Convert.ToDecimal(Convert.ToString(dr["StrikePrice"])) / 100m;
                                    dr["Quantity"] = Convert.ToDecimal(Convert.ToString(dr["Quantity"])) / 100m;
                                }
                                break;
                            // Any other segment follows the NF rules without the name lookup.
                            default: dr["TradePrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["TradePrice"])) / 100m));
                                dr["StrikePrice"] = Convert.ToDecimal(Convert.ToString(dr["StrikePrice"])) / 100m;
                                dr["Quantity"] = Convert.ToDecimal(Convert.ToString(dr["Quantity"])) / 100m;
                                break;
                        }
                    }
                    else
                    {
                        dr["TradePrice"] = Convert.ToDecimal(string.Format("{0:0.00}", Convert.ToDecimal(Convert.ToString(dr["TradePrice"])) / 100m));
                        dr["StrikePrice"] = Convert.ToDecimal(Convert.ToString(dr["StrikePrice"])) / 100m;
                        dr["Quantity"] = Convert.ToDecimal(Convert.ToString(dr["Quantity"])) / 100m;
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
        /// Unlike the order report, the table is not returned through this override; the call
        /// always throws.
        /// </summary>
        public override DataTable GetReport(int indx) { throw (new NotSupportedException()); }

        protected override void ProcessUpdatePrice(Tick tick) { throw (new NotSupportedException()); }
    }
}
