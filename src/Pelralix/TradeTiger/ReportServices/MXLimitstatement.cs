/*
 * Turns a limit-statement report message into a two-column table of names and values, and keeps a
 * total margin row up to date. ProcessReport reads a name block when field 9 holds the time-stamp
 * marker and hands the names to ReportsManager. It then reads the values after them into the
 * static oLimitstate buffer, rebuilds dtMXLimitStatement and totals selected entries into the
 * TotalExposureMargin row. Next it calls CalculateNetMargin, which sums the net-position table and
 * passes the totals through ProcessUpdateMTM to UpdateMTM; that step rewrites the unrealised and
 * MTM rows and recomputes the total from oLimitstate. Because ProcessReport sets oLimitstate to
 * null first, UpdateMTM changes nothing until a message has been parsed.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System;
using System.Data;
namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Represents MXLimitstatement's report.
    /// </summary>
    public class MXLimitstatement : PreRequest
    {
        #region Private Members

        /// <summary>
        /// Rows returned by the TotalExposureMargin lookup in ProcessReport; only the first match
        /// is written.
        /// </summary>
        private DataRow[] drLimitStatement;
        /// <summary>
        /// Value buffer of the last parsed message, indexed like the name list. It is static, so
        /// every instance shares it. ProcessReport sets it to null on entry, and UpdateMTM reads
        /// and writes it, including the fixed slots 6 and 7.
        /// </summary>
        static object[] oLimitstate;
        #endregion
        #region Public Methods
        public MXLimitstatement() : base()
        {
            
        }
        /// <summary>
        /// To process each record of report data.
        /// This method will be used to retreive the report message record and process it and update the data in table.
        /// </summary>
        /// <param name="inData">message</param>
        protected override void ProcessReport(string[] inData, ReportsName reportsName = default(ReportsName))
        {

            OrderReportHeader orderDataHeader = null;

            try
            {

                // Both the name list and the value buffer start empty for each message. If the
                // request ID check below returns early, oLimitstate stays null and UpdateMTM has
                // nothing to update.
                rowData.Clear();
                oLimitstate = null;
                //Get the message identifier.
                orderDataHeader = new OrderReportHeader(inData);

                // Messages whose request ID does not match the pending MXLimitstatement request
                // are dropped without touching the table.
                if (!ReportsUtility.IsRptReqIDMatching(ReportsName.MXLimitstatement, orderDataHeader.RequestId))
                {
                    return;
                }

                // A no-record error code ends the request at once: no table is built and
                // CalculateNetMargin is not called.
                if (Convert.ToString(orderDataHeader.ErrorCode).Trim() == Common.NoRecordIC)
                {
                    ReportsUtility.RemoveLastReportReq(ReportsName.MXLimitstatement);
                    isRequestDownloaded = ReportRequest.Completed;
                    // Raise Report event that report request completed
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }

                int iBlankRecDRCount = 0;

                // Field 9 holding the time-stamp marker means the message carries the name block.
                // Otherwise dataColumnNunmberStart keeps whatever value it last held, and the
                // values are read from there.
                if (inData[9] == Common.TimeStamp)
                {
                    dataColumnNunmberStart = 9;
                    recordcount = 0;
                    int startposition = dataColumnNunmberStart;
                    // The last element of inData (index GetUpperBound(0)) is never read, here or
                    // in the value loop.
                    while (startposition < inData.GetUpperBound(0))
                    {
                        // Names are taken up to the first field that contains the NoInformation
                        // marker, which closes the block.
                        if (inData[startposition].IndexOf(Common.NoInformation) < 0)
                        {
                            // Empty names are kept as empty entries, so the name list stays
                            // aligned with the fields read.
                            if (!string.IsNullOrEmpty(inData[startposition]))
                            {
                                rowData.Add(inData[startposition]);
                            }
                            else
                            {
                                rowData.Add(string.Empty);
                            }
                            iBlankRecDRCount++;
                            recordcount++;
                        }
                        else
                        {
                            // The three characters starting at the marker are kept as the last
                            // name. Example: names in fields 9 to 13 and the marker in field 14
                            // give recordcount 5 + 1 = 6, so dataColumnNunmberStart becomes 9 + 6
                            // = 15 and values are read from field 15.
                            string data = inData[startposition].Substring(inData[startposition].IndexOf(Common.NoInformation), 3);
                            if (!string.IsNullOrEmpty(data))
                            {
                                rowData.Add(data);
                            }
                            recordcount += 1;
                            dataColumnNunmberStart += recordcount;
                            ReportsManager.SetMXLimitStatementReports(rowData);
                            ReportsUtility.DataCompleted(ReportsName.MXLimitstatement);
                            break;
                        }
                        startposition++;
                    }
                }

                int i = 0;
                // The value buffer is sized to the number of names; values beyond the last name
                // are not read.
                recordcount = ReportsManager.MXLimitStatementReports.Count;
                oLimitstate = new object[recordcount];
                // A value field containing the marker stores its three-character fragment at slot
                // i without advancing i, so the next plain field overwrites that slot.
                for (int j = dataColumnNunmberStart; j < inData.GetUpperBound(0) && i < oLimitstate.Length; j++)
                {
                    if (inData[j].IndexOf(Common.NoInformation) < 0)
                    {
                        if (!string.IsNullOrEmpty(inData[j]))
                        {
                            oLimitstate[i] = inData[j];
                        }
                        else
                        {
                            oLimitstate[i] = Constants.NoValue;
                        }
                        i += 1;
                        recordcount += 1;
                    }
                    else
                    {
                        string data = inData[j].Substring(inData[j].IndexOf(Common.NoInformation), 3);
                        if (!string.IsNullOrEmpty(data))
                        {
                            oLimitstate[i] = data;
                        }
                        else
                        {
                            oLimitstate[i] = Constants.NoValue;
                        }
                        recordcount = recordcount + 1;
                    }
                }
                // The table is rebuilt from scratch under its lock. Name 0 and slot 0 are skipped,
                // so a buffer of 6 entries yields rows for slots 1 to 5.
                lock (dtMXLimitStatement)
                {

                    dtMXLimitStatement.Rows.Clear();
                    for (int p = 1; p <= oLimitstate.GetUpperBound(0); p++)
                    {
                        DataRow drTempRow = dtMXLimitStatement.Rows.Add(new object[] { ReportsManager.MXLimitStatementReports[p].Trim(), oLimitstate[p] });
                    }

                    // Slot 0 is null only when no value field was read; in that case the total row
                    // is left as it is.
                    if (oLimitstate[0] != null)
                    {

                        decimal dSum;
                        dSum = 0;
                        // The total sums slots 1 to Length - 2 and leaves out slot 2 and the last
                        // slot; with 6 entries that is slots 1, 3 and 4. A value that does not
                        // parse as a decimal throws, and the catch then skips both removing the
                        // request and CalculateNetMargin.
                        for (int k = 1; k <= oLimitstate.GetUpperBound(0) - 1; k++)
                        {
                            if (k != 2)
                            {
                                dSum = dSum + Convert.ToDecimal(Convert.ToString(oLimitstate[k]).Trim());
                            }
                        }
                        // Only the first row named TotalExposureMargin receives the total, rounded
                        // to two decimals; if no such row exists, nothing is written.
                        drLimitStatement = dtMXLimitStatement.Select("Propertiesparameters=" + "'" + "TotalExposureMargin" + "'");
                        if (drLimitStatement.Length != 0)
                        {
                            drLimitStatement[0][1] = Math.Round(dSum, 2).ToString();
                        }
                    }
                }
                // Completion is raised only when no other report request is pending and the user
                // is BackOffice.
                ReportsUtility.RemoveLastReportReq(ReportsName.MXLimitstatement);
                if (!ReportsUtility.IsContainsAnyReq())
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.Completed;
                        // Raise Report event that report request completed
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
                // Runs after the table has been rebuilt, so UpdateMTM finds the rows it
                // overwrites.
                CalculateNetMargin();
            }
            catch (Exception ex)
            {
                // The catch does not call RemoveLastReportReq, so the request stays registered,
                // though completion can still be raised below.
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcFetchReport, ex.Message, strStackTrace : ex.StackTrace));
                if (!ReportsUtility.IsContainsAnyReq())
                {
                    if (UserInfo.UserId == Constants.User.BackOffice)
                    {
                        isRequestDownloaded = ReportRequest.Completed;
                        // Raise Report event that report request completed
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
        }

       
        /// <summary>
        /// Sums the UnRealisedPnL and MTM columns of the net-position report over the rows matching
        /// the Common.CASE_SENSITIVE_NAME filter, and passes them to ProcessUpdateMTM as
        /// marketValue and Bpl. Nothing happens when the net-position object or its table is
        /// missing or has no rows. A sum that does not parse as a double, including the empty
        /// result of a filter matching no rows, is passed as 0.
        /// </summary>
        private  void CalculateNetMargin()
        {
            try
            {
                if (RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion != null)
                {
                    DataTable dtNetpostion = RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport;
                    if(dtNetpostion!=null)
                    if (dtNetpostion.Rows.Count > 0)
                    {

                        double dUnRealisedpnl = 0; double dMTM = 0;
                        bool dcv = Double.TryParse(Convert.ToString(dtNetpostion.Compute("Sum(UnRealisedPnL)", Common.CASE_SENSITIVE_NAME)).Trim(), out dUnRealisedpnl);
                        bool ss = Double.TryParse(Convert.ToString(dtNetpostion.Compute("Sum(MTM)", Common.CASE_SENSITIVE_NAME)).Trim(), out dMTM);
                        ProcessUpdateMTM(dUnRealisedpnl, dMTM);
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcCommonULXMessage, ex.Message, strStackTrace : ex.StackTrace));
            }
        }

        /// <summary>
        /// To process each confirmation message.
        /// This method will be used to retreive the confirm message record which updates the report message record and process it and update the data in table.
        /// </summary>
        /// <param name="fetchData">message</param>
        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = default(ReportsName))
        {
        }

        /// <summary>
        /// To Get Report Data.
        /// </summary>
        /// <param name="reportName">Desired Report Name. Based on the Report Name we Could Get desired Report Data </param>
        ///<returns>A DataTable object based Request type</returns>
        public override DataTable GetReport(ReportsName reportName)
        {
            // Returns the same live table for any report name; ProcessReport rebuilds it under its
            // lock.
            return dtMXLimitStatement;
        }

        /// <summary>
        /// Used for updating the price from tick event.
        /// It raises exception if there is no implementation.
        /// </summary>
        /// <param name="tick"></param>
        protected override void ProcessUpdatePrice(Tick tick)
        {
            // Tick prices are not handled by this report, so any tick routed here throws.
            throw new NotSupportedException();
        }
        /// <summary>
        /// To update the MTM.
        /// </summary>
        /// <param name="marketValue">Market value.</param>
        /// <param name="Bpl">BPL value</param>
        public void ProcessUpdateMTM(double marketValue, double Bpl)
        {
            // Any exception from UpdateMTM is logged here rather than passed to the caller.
            try
            {
                UpdateMTM(marketValue, Bpl);
            }
            catch (Exception ex)
            {
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcUpdateMTMPricesMX, ex.Message, strStackTrace : ex.StackTrace));
            }
        }
        /// <summary>
        /// Writes marketValue into the UnRealisedSPL1Rs. row and Bpl into the MTM row, mirrors them
        /// into slots 6 and 7 of oLimitstate, and recomputes TotalExposureMargin. It returns
        /// without changes while oLimitstate is null, slot 0 is null or slot 1 is blank.
        /// </summary>
        private void UpdateMTM(double marketValue, double Bpl)
        {
            try
            {
                decimal dSum;
                dSum = 0;

                if (oLimitstate != null)
                {
                    if (oLimitstate[0] != null)
                    {
                        if (oLimitstate[1] == null || string.IsNullOrEmpty(Convert.ToString(oLimitstate[1]).Trim()))
                        {
                            return;
                        }
                        DataRow[] drUnrealisedSpl = dtMXLimitStatement.Select("Propertiesparameters=" + "'" + "UnRealisedSPL1Rs." + "'");
                        DataRow[] drMTMSpl = this.dtMXLimitStatement.Select("Propertiesparameters=" + "'" + "MTM" + "'");
                        // Everything after the unrealised row update depends on that row existing;
                        // without it neither the MTM row nor the total changes.
                        if (drUnrealisedSpl.Length != 0)
                        {
                            drUnrealisedSpl[0][1] = marketValue.ToString();
                        }
                        if (drUnrealisedSpl.Length != 0)
                        {
                            if (drMTMSpl.Length != 0)
                            {
                                drMTMSpl[0][1] = Bpl.ToString();
                            }
                            // Slots 6 and 7 are fixed positions, so the buffer needs at least 8
                            // entries; a shorter buffer throws, and the exception is logged below.
                            oLimitstate[7] = Bpl.ToString();
                            dSum = 0;

                            // Only a loss is counted. For example, marketValue -250.5 stores
                            // "-250.5" in slot 6, while any value of zero or more stores
                            // Constants.NoValue.
                            if (marketValue < 0)
                            {
                                oLimitstate[6] = marketValue.ToString();
                            }
                            else
                            {
                                oLimitstate[6] = Constants.NoValue;
                            }
                            DataRow[] drloopNetMargin;

                            if (oLimitstate[0] != null )
                            {
                                // Unlike ProcessReport, this sum uses the fixed slots 1, 3, 4, 5,
                                // 6 and 7, whatever the buffer length.
                                for (int p = 1; p <= 7; p++)
                                {
                                    if (p != 2)
                                    {
                                        dSum = dSum + Convert.ToDecimal(Convert.ToString(oLimitstate[p]).Trim());
                                    }
                                }
                            }
                              
                                drloopNetMargin = dtMXLimitStatement.Select("Propertiesparameters=" + "'" + "TotalExposureMargin" + "'");
                                if (drloopNetMargin.Length != 0)
                                {
                                    drloopNetMargin[0][1] = Math.Round(dSum, 2).ToString();
                                }
                            }
                        
                    }
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger(Logger.Logger.AppendExceptionMessage(Common.ExcUpdateMTMPricesMX, ex.Message, strStackTrace : ex.StackTrace));
            }
            #endregion
        }
    }
}
