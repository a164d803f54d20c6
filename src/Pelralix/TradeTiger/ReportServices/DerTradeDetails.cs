/*
 * Turns the packets of a derivative trade-detail report into rows of a shared data table, skipping
 * trades already present, and adjusts those rows after the last packet. ProcessReport drops any
 * packet whose request ID does not match. It keeps a running record count across calls in
 * totalCrntRecdCountNFTradeDet. As in DerOrderDetails, field 9 tells a column-name packet from a
 * row packet. Before a record is added, its column 4 value is checked against the table, and for
 * the CONN user its column 7 is also compared with Constants.UserID. At completion the count is
 * reset; unless the request is a span export, NFTradeDetailManupulation rewrites the rows before
 * OnDetailsReport is called.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Collections.Generic;
using System.Data;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Fills dtNFTradeDetail, which GetReport returns and ProcessReport adds to while holding the
    /// table's lock.
    /// </summary>
    public class DerTradeDetails : PreRequest
    {
        public DerTradeDetails()
        {
        }

        /// <summary>
        /// Uses the same packet layout as DerOrderDetails.ProcessReport: data from index 9, and a
        /// field with character 127 closing each run. It differs in the stricter request check, the
        /// duplicate filter, and what expires changes at completion.
        /// </summary>
        protected override void ProcessReport(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
            OrderReportHeader orderReportHeaders = null;
            
            try
            {
                orderReportHeaders = OrderReportHeader.ParseOrderReportHeader(fetchData);
                // Here expires only changes what the status branch and completion do. It does not
                // exempt a packet from the request ID check.
                var expires = ReportsUtility.IsSpanExportReport(ReportsName.DerivativeTradeDetail, orderReportHeaders.RECIEVER);
                // Unlike the order-detail handler, a mismatched request ID always drops the
                // packet, span export or not.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.DerivativeTradeDetail, orderReportHeaders.RECIEVER))
                {
                    return;
                }
                this.dataColumnNunmberStart = 0;
                List<string> columnNames = new List<string>();
                object[] firstRowValues = null;
                object[] rowValues = null;
                int packetRecordCount = Convert.ToInt32(orderReportHeaders.RECORD_COUNT);
                int totalRecordCount = Convert.ToInt32(orderReportHeaders.TOTAL_RECORD_COUNT);
                // This status adds no rows. With expires set, a stored request is removed instead
                // of raising the logger event. Either way, the request is marked downloaded and
                // the exchange request is updated.
                if (Convert.ToString(orderReportHeaders.STATUS).Equals("O&଄ଌ\u0D7D"))
                {
                    if (expires)
                    {
                        ReportsUtility.RemoveLastReportReq(ReportsName.DerivativeOrderDetail);
                    }
                    else
                    {
                        this.RaiseOnLogger(Convert.ToString(ReportsName.DerivativeTradeDetail));
                    }
                    this.isRequestDownloaded = ReportRequest.Yes;
                    RequestUtilityNew.ObjRequestUtilityNew.UpdateExchangeRequest();
                    return;
                }
                else
                {
                    // The running count is kept across packets and only reset on completion. A
                    // packet that pushes it past the total holds it at the total, so its rows are
                    // still added and the completion below runs.
                    this.totalCrntRecdCountNFTradeDet = this.totalCrntRecdCountNFTradeDet +
                                                        packetRecordCount;
                    // For a total of 300 sent as 120, 120 and 60, the count goes 120, 240, 300. A
                    // third packet of 100 would instead give 340, which is held at 300, so
                    // completion still runs.
                    if (this.totalCrntRecdCountNFTradeDet > totalRecordCount)
                        this.totalCrntRecdCountNFTradeDet = totalRecordCount;
                    if (this.totalCrntRecdCountNFTradeDet <= totalRecordCount)
                    {
                        // Field 9 equal to "O" marks a column-name packet, which sets
                        // DerivativeTradeDetailFormat and builds the grid before rows are read.
                        // Any other value means field 9 starts the first record.
                        if (fetchData[9].Equals("O"))
                        {
                            this.dataColumnNunmberStart = 9;
                            this.recordcount = 0;
                            // With names in fields 9 to 29 and the last one carrying character
                            // 127, 21 names are kept and row reading starts at field 30.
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
                                    ReportsUtility.SetDerivativeTradeDetailFormat(columnNames);
                                    this.GridViewFormation(ReportsName.DerivativeTradeDetail);
                                    this.dataColumnNunmberStart = this.dataColumnNunmberStart + columnNames.Count;
                                    break;
                                }
                            }
                        }
                        else
                        {
                            // The row array is sized by the format set from an earlier column-name
                            // packet. A record longer than that throws, and the catch below
                            // handles it.
                            int columnIndex = 0;
                            this.dataColumnNunmberStart = 9;
                            this.recordcount = ReportsUtility.DerivativeTradeDetailFormat.Length;
                            firstRowValues = new object[ReportsUtility.DerivativeTradeDetailFormat.Length];
                            for (int j = this.dataColumnNunmberStart; j < fetchData.Length; j++)
                            {
                                if (fetchData[j].IndexOf((char)127) < 0)
                                {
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
                                    // The step is the format length, not the number of fields
                                    // read. It matches the real record boundaries only when every
                                    // record has exactly that many fields.
                                    this.dataColumnNunmberStart = this.dataColumnNunmberStart + this.recordcount;
                                    lock (this.dtNFTradeDetail)
                                    {
                                        // Rows.Contains searches the table's primary key with the
                                        // column 4 value and throws if the table has no primary
                                        // key. Rows from CONN also need column 7 to equal
                                        // Constants.UserID; all other user IDs get only the
                                        // duplicate check.
                                        switch (UserInfo.UserId)
                                        {
                                            case Constants.User.CONN:
                                                {
                                                    if (!this.dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(firstRowValues[4]) }) && Constants.UserID.Equals(Convert.ToString(firstRowValues[7])))
                                                    {
                                                        this.dtNFTradeDetail.Rows.Add(firstRowValues);
                                                    }
                                                    break;
                                                }
                                            case Constants.User.ACCO:
                                            case Constants.User.APPL:
                                            case Constants.User.KYC:
                                            default:
                                                {
                                                    if (!this.dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(firstRowValues[4]) }))
                                                    {
                                                        this.dtNFTradeDetail.Rows.Add(firstRowValues);
                                                    }
                                                    break;
                                                }
                                        }
                                    }
                                }
                            }
                        }
                        // Second pass, from the current read position, with the same duplicate and
                        // user filters as the first pass.
                        this.recordcount = ReportsUtility.DerivativeTradeDetailFormat.Length;
                        rowValues = new object[ReportsUtility.DerivativeTradeDetailFormat.Length];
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
                                this.dataColumnNunmberStart = this.dataColumnNunmberStart + this.recordcount;
                                lock (this.dtNFTradeDetail)
                                {
                                    switch (UserInfo.UserId)
                                    {
                                        // The check runs against every row already in the table,
                                        // so a trade repeated in a later packet, or a later
                                        // report, is skipped too.
                                        case Constants.User.CONN:
                                            {
                                                if (!this.dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(rowValues[4]) }) && Constants.UserID.Equals(Convert.ToString(rowValues[7])))
                                                {
                                                    this.dtNFTradeDetail.Rows.Add(rowValues);
                                                }
                                                break;
                                            }
                                        case Constants.User.ACCO:
                                        case Constants.User.APPL:
                                        case Constants.User.KYC:
                                        default:
                                            {
                                                if (!this.dtNFTradeDetail.Rows.Contains(new object[] { Convert.ToString(rowValues[4]) }))
                                                {
                                                    this.dtNFTradeDetail.Rows.Add(rowValues);
                                                }
                                                break;
                                            }
                                    }
                                }
                            }
                        }
                    }
                    // Completion resets the count first. For a span export, the stored
                    // trade-detail request is removed and both the logger event and the row
                    // rewrite are skipped. Otherwise the rows are rewritten. OnDetailsReport is
                    // called in both cases, after any rewrite.
                    if (this.totalCrntRecdCountNFTradeDet == totalRecordCount)
                    {
                        this.totalCrntRecdCountNFTradeDet = 0;
                        if (expires)
                        {
                            ReportsUtility.RemoveLastReportReq(ReportsName.DerivativeTradeDetail);
                        }
                        else
                        {
                            this.RaiseOnLogger(Convert.ToString(ReportsName.DerivativeTradeDetail));
                            this.NFTradeDetailManupulation();
                        }
                        ReportsUtility.OnDetailsReport(orderReportHeaders.RECIEVER,
                            ReportsName.DerivativeTradeDetail, expires);
                    }
                }
            }
            catch (Exception exception)
            {
                // When the header parsed, the stored request is removed and the logger event
                // raised. A failure inside the parse only writes the exception. The running count
                // is left as it was.
                if (orderReportHeaders != null)
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.DerivativeTradeDetail);
                    this.RaiseOnLogger(Convert.ToString(ReportsName.DerivativeTradeDetail));
                }
                Logger.Logger.WriteException(this, string.Concat(CQCnst.OUTPUT_METHOD, exception.Message,
                        "-", exception.StackTrace));
            }
        }

        /// <summary>
        /// Rewrites every row of dtNFTradeDetail in place, branching on the text in column 10 the
        /// same way as the order-detail rewrite. In every branch, columns 20 and 21 are divided by
        /// 100, so a stored 12345 becomes 123.45. Column 13 is rewritten in every branch as well.
        /// </summary>
        private void NFTradeDetailManupulation()
        {
            DataRow[] rows = this.dtNFTradeDetail.Select();
            for (int i = 0; i < rows.Length; i++)
            {
                DataRow row = rows[i];
                // Each row has its own try. A row whose value does not convert to a decimal is
                // logged and skipped, but any columns rewritten before the failure keep their new
                // values.
                try
                {
                    var org = Convert.ToString(row[10]);
                    if (org != null)
                    {
                        if (org.Equals("IF") || org.Equals("IO"))
                        {
                            row[13] = Convert.ToDecimal(string.Format("255", Convert.ToDecimal(Convert.ToString(row[13])) / 10000m));
                            row[20] = Convert.ToDecimal(Convert.ToString(row[20])) / 100m;
                            row[21] = Convert.ToDecimal(Convert.ToString(row[21])) / 100m;
                        }
                        else if (org.Equals("FO"))
                        {
                            // For "FO" rows, the scrip is fetched under "NF" by column 14. When it
                            // is found, its TradingSymbol, or empty if that is null, replaces
                            // column 4. Column 4 also holds the value ProcessReport passes to
                            // Rows.Contains.
                            var derScripMaster = (DerScripMaster)MarketData.FetchScrip("NF", Convert.ToString(row[14]));
                            if (derScripMaster != null)
                            {
                                row[4] = derScripMaster.TradingSymbol ?? string.Empty;
                            }
                            row[13] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[13])) / 100m));
                            row[20] = Convert.ToDecimal(Convert.ToString(row[20])) / 100m;
                            row[21] = Convert.ToDecimal(Convert.ToString(row[21])) / 100m;
                        }
                        else
                        {
                            row[13] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[13])) / 100m));
                            row[20] = Convert.ToDecimal(Convert.ToString(row[20])) / 100m;
                            row[21] = Convert.ToDecimal(Convert.ToString(row[21])) / 100m;
                        }
                    }
                    else
                    {
                        row[13] = Convert.ToDecimal(string.Format("65535", Convert.ToDecimal(Convert.ToString(row[13])) / 100m));
                        row[20] = Convert.ToDecimal(Convert.ToString(row[20])) / 100m;
                        row[21] = Convert.ToDecimal(Convert.ToString(row[21])) / 100m;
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
        /// Returns the single trade-detail table for whatever reportName is passed.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return this.dtNFTradeDetail;
        }

        /// <summary>
        /// Price ticks do not change this report.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
        }
    }
}
