/*
 * Turns the packets of a derivative order-detail report into rows of a shared data table, and
 * adjusts those rows once the last packet is in. ProcessReport parses each packet's header and
 * drops the packet when its request ID does not match, unless it is a span export. It keeps a
 * running record count across calls in totalCrntRecdCountNFOrdDet. A packet whose field 9 is "O"
 * carries column names, which set the report format and build the grid before any rows are read;
 * other packets carry only rows. When the running count reaches the header total, the count is
 * reset, completion is signalled and NFOrderDetailManupulation rewrites the collected rows.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Fills dtNFOrderDetail, which GetReport hands out and ProcessReport adds to while holding the
    /// table's lock.
    /// </summary>
    public class DerOrderDetails : PreRequest
    {
        public DerOrderDetails()
        {
        }

        /// <summary>
        /// Handles one packet. fetchData is the packet split into fields, and data begins at index
        /// 9. Fields are read in runs. A field that contains character 127 ends a run, and the text
        /// before that character is the run's last value.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
            OrderReportHeader orderReportHeaders = null;
            
            try
            {
                orderReportHeaders = OrderReportHeader.ParseOrderReportHeader(fetchData);
                // expires is whatever IsSpanExportReport returns for this receiver. It lets a
                // packet through the request ID check below and is passed to OnDetailsReport at
                // completion.
                var expires = ReportsUtility.IsSpanExportReport(ReportsName.DerivativeOrderDetail, orderReportHeaders.RECIEVER);
                // The packet is dropped only when its request ID does not match and it is also not
                // a span export.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.DerivativeOrderDetail, orderReportHeaders.RECIEVER))
                {
                    if (expires == false)
                    {
                        return;
                    }
                }
                // dataColumnNunmberStart is the index of the next unread field. It starts at 0 for
                // each packet and is moved to 9 before anything is read.
                this.dataColumnNunmberStart = 0;
                List<string> columnNames = new List<string>();
                object[] firstRowValues = null;
                object[] rowValues = null;
                // A count that Convert.ToInt32 cannot parse throws, and the catch below handles
                // it.
                int packetRecordCount = Convert.ToInt32(orderReportHeaders.RECORD_COUNT);
                int totalRecordCount = Convert.ToInt32(orderReportHeaders.TOTAL_RECORD_COUNT);
                // A packet with this status adds no rows. It raises the logger event, marks the
                // request downloaded, updates the exchange request and leaves the running count
                // untouched.
                if (Convert.ToString(orderReportHeaders.STATUS).Equals("O&଄ଌ\u0D7D"))
                {
                    this.RaiseOnLogger(Convert.ToString(ReportsName.DerivativeOrderDetail));
                    this.isRequestDownloaded = ReportRequest.Yes;
                    RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    return;
                }
                else
                {
                    // The running count is kept across packets and only reset when the report
                    // completes. A packet that pushes it past the total holds it at the total, so
                    // its rows are still added and completion is signalled.
                    this.totalCrntRecdCountNFOrdDet = this.totalCrntRecdCountNFOrdDet +
                                                      packetRecordCount;
                    // For a total of 250 sent as 100, 100 and 50, the count goes 100, 200, 250. A
                    // second packet of 180 would instead give 280, which is held at 250.
                    if (this.totalCrntRecdCountNFOrdDet > totalRecordCount)
                        this.totalCrntRecdCountNFOrdDet = totalRecordCount;
                    if (this.totalCrntRecdCountNFOrdDet <= totalRecordCount)
                    {
                        // Field 9 equal to "O" marks a column-name packet. Any other value means
                        // field 9 is the first value of the first record.
                        if (fetchData[9].Equals("O"))
                        {
                            this.dataColumnNunmberStart = 9;
                            this.recordcount = 0;
                            // Names are collected up to the one carrying character 127. With names
                            // in fields 9 to 13, five names are kept and the row pass below starts
                            // at 14. If no field carries character 127, the format is never set
                            // from this packet.
                            for (int i = this.dataColumnNunmberStart; i < fetchData.Length; i++)
                            {
                                if (fetchData[i].IndexOf((char)127) < 0)
                                {
                                    columnNames.Add(fetchData[i]);
                                    this.recordcount++;
                                }
                                else
                                {
                                    string lastColumnName = fetchData[i].Substring(0, fetchData[i].IndexOf((char)127));
                                    columnNames.Add(lastColumnName);
                                    this.recordcount++;
                                    // The row arrays below are sized from
                                    // DerivativeOrderDetailFormat, so the format set here decides
                                    // how many values each record holds in later packets.
                                    ReportsUtility.SetDerivativeOrderDetailFormat(columnNames);
                                    this.GridViewFormation(ReportsName.DerivativeOrderDetail);
                                    this.dataColumnNunmberStart = this.dataColumnNunmberStart + columnNames.Count;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // Row packet: every field from index 9 is copied in order into
                            // firstRowValues. Each 127-marked field closes a record, adds it as a
                            // row and restarts at column 0. The same array is refilled for each
                            // record. A record with more fields than the format length throws
                            // IndexOutOfRangeException.
                            int columnIndex = 0;
                            this.dataColumnNunmberStart = 9;
                            this.recordcount = ReportsUtility.DerivativeOrderDetailFormat.Length;
                            firstRowValues = new object[ReportsUtility.DerivativeOrderDetailFormat.Length];
                            for (int j = this.dataColumnNunmberStart; j < fetchData.Length; j++)
                            {
                                if (fetchData[j].IndexOf((char)127) < 0)
                                {
                                    // Empty fields are stored as DBNull.Value rather than as empty
                                    // strings.
                                    if (!string.IsNullOrEmpty(fetchData[j]))
                                    {
                                        firstRowValues[columnIndex] = fetchData[j];
                                    }
                                    else
                                    {
                                        firstRowValues[columnIndex] = DBNull.Value;
                                    }
                                    columnIndex++;
                                }
                                else
                                {
                                    string value = fetchData[j].Substring(0, fetchData[j].IndexOf((char)127));
                                    if (!string.IsNullOrEmpty(value))
                                    {
                                        firstRowValues[columnIndex] = value;
                                    }
                                    else
                                    {
                                        firstRowValues[columnIndex] = DBNull.Value;
                                    }
                                    columnIndex = 0;
                                    // The read position moves by the format length, not by the
                                    // number of fields actually read. With a format of 20 and two
                                    // records in fields 9 to 48, it ends at 49.
                                    this.dataColumnNunmberStart = this.dataColumnNunmberStart + this.recordcount;
                                    lock (this.dtNFOrderDetail)
                                    {
                                        // Every user ID takes the same path here: the row is added
                                        // with no duplicate check.
                                        switch (UserInfo.UserId)
                                        {
                                            case Constants.User.CONN:
                                                {
                                                    this.dtNFOrderDetail.Rows.Add(firstRowValues);
                                                    break;
                                                }
                                            case Constants.User.ACCO:
                                            case Constants.User.APPL:
                                            case Constants.User.KYC:
                                            default:
                                                {
                                                    this.dtNFOrderDetail.Rows.Add(firstRowValues);
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                        }
                        // Second pass, from the current read position. After a column-name packet,
                        // this is where the records begin. After a row packet, it only sees fields
                        // past the position the first pass advanced to.
                        this.recordcount = ReportsUtility.DerivativeOrderDetailFormat.Length;
                        rowValues = new object[ReportsUtility.DerivativeOrderDetailFormat.Length];
                        int valueIndex = 0;
                        for (int k = this.dataColumnNunmberStart; k < fetchData.Length; k++)
                        {
                            if (fetchData[k].IndexOf((char)127) < 0)
                            {
                                if (!string.IsNullOrEmpty(fetchData[k]))
                                {
                                    rowValues[valueIndex] = fetchData[k];
                                }
                                else
                                {
                                    rowValues[valueIndex] = DBNull.Value;
                                }
                                valueIndex++;
                            }
                            else
                            {
                                string lastValue = fetchData[k].Substring(0, fetchData[k].IndexOf((char)127));
                                if (!string.IsNullOrEmpty(lastValue))
                                {
                                    rowValues[valueIndex] = lastValue;
                                }
                                else
                                {
                                    rowValues[valueIndex] = DBNull.Value;
                                }
                                valueIndex = 0;
                                // Same fixed step as in the first pass, so the position stays
                                // aligned only when every record has exactly the format's number
                                // of fields.
                                this.dataColumnNunmberStart = this.dataColumnNunmberStart + this.recordcount;
                                lock (this.dtNFOrderDetail)
                                {
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.CONN:
                                            {
                                                this.dtNFOrderDetail.Rows.Add(rowValues);
                                                break;
                                            }
                                        case Constants.User.ACCO:
                                        case Constants.User.APPL:
                                        case Constants.User.KYC:
                                        default:
                                            {
                                                this.dtNFOrderDetail.Rows.Add(rowValues);
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }
                    // Completion resets the running count before anything else, so the next report
                    // starts from zero. OnDetailsReport is called before NFOrderDetailManupulation
                    // rewrites the rows.
                    if (this.totalCrntRecdCountNFOrdDet == totalRecordCount)
                    {
                        this.totalCrntRecdCountNFOrdDet = 0;
                        this.RaiseOnLogger(Convert.ToString(ReportsName.DerivativeOrderDetail));
                        ReportsUtility.OnDetailsReport(orderReportHeaders.RECIEVER, ReportsName.DerivativeOrderDetail, expires);
                        this.NFOrderDetailManupulation();
                    }
                }
            }
            catch (Exception exception)
            {
                // When the header parsed, the stored request is removed and the logger event
                // raised. A failure inside the parse only writes the exception. The running count
                // is not reset here.
                if (orderReportHeaders != null)
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.DerivativeOrderDetail);
                    this.RaiseOnLogger(Convert.ToString(ReportsName.DerivativeOrderDetail));
                }
                Logger.Logger.WriteException(this, string.Concat(CQCnst.OUTPUT_METHOD, exception.Message, "-", exception.StackTrace));
            }
        }

        /// <summary>
        /// Rewrites every row of dtNFOrderDetail in place, branching on the text in column 10. "IF"
        /// and "IO" take one branch; "FO" takes another that also looks up the scrip; anything else
        /// takes a third. Select() with no filter returns an array of all rows.
        /// </summary>
        private void NFOrderDetailManupulation()
        {
            DataRow[] rows = this.dtNFOrderDetail.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                // Each row has its own try, so a row that fails to convert is logged and the
                // remaining rows still run. Columns changed before the failure stay changed.
                try
                {
                    var org = Convert.ToString(row[10]);
                    if (org != null)
                    {
                        if (org.Equals("IF") || org.Equals("IO"))
                        {
                            row[10] = Convert.ToDecimal(string.Format("255", Convert.ToDecimal(Convert.ToString(row[10])) / 10000m));
                            row[11] = Convert.ToDecimal(string.Format("255", Convert.ToDecimal(Convert.ToString(row[11])) / 10000m));
                            row[12] = Convert.ToDecimal(string.Format("255", Convert.ToDecimal(Convert.ToString(row[12])) / 10000m));
                        }
                        else if (org.Equals("FO"))
                        {
                            row[10] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[10])) / 100m));
                            row[11] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[11])) / 100m));
                            row[12] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[12])) / 100m));
                            // For "FO" rows, the scrip is fetched under "NF" by column 4. When it
                            // is found, column 0 becomes its TradingSymbol, or empty if that is
                            // null. When it is not found, column 0 keeps the received value.
                            var derScripMaster = (DerScripMaster)MarketData.FetchScrip("NF", Convert.ToString(row[4]));
                            if (derScripMaster != null)
                            {
                                row[0] = derScripMaster.TradingSymbol ?? string.Empty;
                            }
                        }
                        else
                        {
                            row[10] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[10])) / 100m));
                            row[11] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[11])) / 100m));
                            row[12] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[12])) / 100m));
                        }
                    }
                    else
                    {
                        row[10] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[10])) / 100m));
                        row[11] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[11])) / 100m));
                        row[12] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[12])) / 100m));
                    }
                }
                catch (Exception exception)
                {
                    Logger.Logger.WriteException(this, string.Concat(ExceptionMessageEnum.ProcessOrderDetailEx, exception.Message, "-", exception.StackTrace));
                }
            }
        }

        /// <summary>
        /// This report takes no action on confirmations.
        /// </summary>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
        }

        /// <summary>
        /// Returns the single order-detail table for whatever reportName is passed.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return this.dtNFOrderDetail;
        }

        /// <summary>
        /// Price ticks do not change this report.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
        }
    }
}
