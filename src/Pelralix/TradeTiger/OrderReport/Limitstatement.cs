/*
 * Builds and maintains a two-column limit table of descriptions and values from delimited report
 * messages, and keeps its MTM rows current. ProcessReport parses a full message: it may first
 * record the column header, then fills updatelimitItem by position, rebuilds dtLimitReport, writes
 * a rounded total into the last row and recomputes F&O MTM from the net position table.
 * ProcessConfirmation rebuilds the same table from a confirmation message, reusing the item array
 * left by an earlier ProcessReport. ProcessUpdateMTM later patches MTM rows and fixed item slots
 * and recomputes the total row. Every write to dtLimitReport happens inside a lock on it, and the
 * processing methods log exceptions instead of rethrowing them.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System;
using System.Data;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Limit Statement Report Builder
    /// </summary>
    public class Limitstatement : ReportServices.PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly Limitstatement OBJLimitMasterHolder = new Limitstatement();


        /// <summary>
        /// One DataColumn per header entry from index 1, rebuilt by SetColumnAttribute for each
        /// confirmation; BindColumnValue reads only its upper bound to decide how many rows to add,
        /// then sets it to null.
        /// </summary>
        private object[] limitItem;
        /// <summary>
        /// Positional values of the latest limit message, one slot per header entry; slot 0 is
        /// compared with ReportData.Payin and gets no row, while slots 1 onward map to rows by
        /// index.
        /// </summary>
        private object[] updatelimitItem;
        public Limitstatement()
        {
           
        }

        /// <summary>
        /// Process Limit report and Reflect the same in Limit report building.
        ///  </summary>
        /// <param name="inData"></param>
        protected override void ProcessReport(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                // Both are reset for each message, so after a message that fails before allocation
                // updatelimitItem stays null until the next full message.
                rowData.Clear();
                updatelimitItem = null;
                decimal Total = 0;
                OrderReportHeader srh = new OrderReportHeader(inData); //get action type
                dataColumnNunmberStart = 0; // Data Column index setting 
                // On action code 910 the download state is set to ReportRequest.IsRequested and
                // completion is raised, leaving the table as it was.
                if (srh.ActionCode.ToString() == "910")  // Failure Response Message for DataColumn(X)
                {
                    isRequestDownloaded = ReportRequest.IsRequested;
                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }
                // Only a message whose tenth field equals "F&o" exactly, case-sensitive, carries a
                // header; otherwise data is read from index 0 against the header stored earlier.
                if (inData[9] == "F&o") // collecting starting point of current logged in data 
                {
                    dataColumnNunmberStart = 9;
                    recordcount = 0;
                    // Scans from field 9, excluding the last element, adding fields to rowData
                    // until one contains the column delimiter, which ends the header.
                    for (int i = dataColumnNunmberStart; i < inData.GetUpperBound(0); i++)
                    {
                        if (inData[i].IndexOf(ReportServices.Common.COLUMN_DELIMITER) < 0)
                        {
                            rowData.Add(inData[i].ToString());
                            recordcount++;
                        }
                        else
                        {
                            // Three characters from the delimiter are cut off and the data start
                            // moves past the header: a delimiter in the fourth field, index 12,
                            // gives recordcount 4 and data starting at index 13.
                            string str = inData[i].Remove(inData[i].IndexOf(ReportServices.Common.COLUMN_DELIMITER), 3);
                            rowData.Add(str);
                            recordcount++;
                            dataColumnNunmberStart += recordcount;
                            // The collected fields go to ReportData.LimitHeader, whose
                            // ar_OutMessage array later sizes the item array and supplies row
                            // descriptions.
                            ReportData.LimitHeader.Add(rowData);
                            RaiseOnLogger("End   ");
                            break;
                        }
                    }
                }
                int j = 0;
                // The item array is sized by the header, so a message with more data fields than
                // header entries throws on the index and ends in the catch.
                recordcount = ReportData.LimitHeader.ar_OutMessage.Length;
                updatelimitItem = new object[recordcount];
                for (int i = dataColumnNunmberStart; i < inData.GetUpperBound(0); i++)
                {
                    // Empty fields and the literal "F&O" become Constants.NotAvailable.
                    if (inData[i].IndexOf(ReportServices.Common.COLUMN_DELIMITER) < 0)
                    {
                        if (!string.IsNullOrEmpty(inData[i]) && inData[i] != "F&O")
                            updatelimitItem[j] = inData[i];
                        else
                            updatelimitItem[j] = Constants.NotAvailable;
                        j++;
                        recordcount++;//Calculate column(X) 
                    }
                    else
                    {
                        // A delimited field is trimmed like the header field, but j is not
                        // advanced, so the next field writes over the same slot.
                        string str = inData[i].Remove(inData[i].IndexOf(ReportServices.Common.COLUMN_DELIMITER), 3);
                        if (!string.IsNullOrEmpty(str) && str != "F&O")
                            updatelimitItem[j] = str;
                        else
                            updatelimitItem[j] = Constants.NotAvailable;
                        recordcount++;//calculate X
                    }
                }

                DataRow dataRow;
                // The MTM updates take the same lock, so they cannot run while the table is half
                // rebuilt.
                lock (dtLimitReport)
                {
                    dtLimitReport.Rows.Clear();
                    switch (UserInfo.UserId)
                    {
                        case Constants.User.iWebB2B:
                            // Slots 1 to the last each become one row named by the header entry at
                            // the same index, so the table has Length - 1 rows.
                            for (int index = 1; index <= updatelimitItem.GetUpperBound(0); index++)
                            {
                                dtLimitReport.Rows.Add(new object[] { ReportData.LimitHeader.ar_OutMessage[index].Description, updatelimitItem[index] }); // Add Limit in Grid
                            }
                            if (updatelimitItem[0] == null)
                                updatelimitItem[0] = "";
                            // Only a pay-in message gets a total here: slots 1 to the second last
                            // are summed into row Length - 2, the last row. With 13 slots, slots 1
                            // to 11 are summed into row 11, replacing slot 12's value on screen.
                            // Any slot that Convert.ToDecimal cannot parse throws and ends in the
                            // catch.
                            if (updatelimitItem[0].ToString() == ReportData.Payin)
                            {
                                for (int index = 1; index <= updatelimitItem.GetUpperBound(0) - 1; index++)
                                    Total += Convert.ToDecimal(updatelimitItem[index].ToString());
                                // The total goes into the row at updatelimitItem.Length - 2, which
                                // follows the header length.
                                dataRow = dtLimitReport.Rows[updatelimitItem.Length - 2];
                                dataRow[1] = Decimal.Round(Total, 2).ToString();
                                dtLimitReport.AcceptChanges();
                                // Slot 1 becomes the cash limit; an empty cash limit falls back to
                                // Constants.NotAvailable below.
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.cashLmt = updatelimitItem[1].ToString();
                            }
                            if (string.IsNullOrEmpty(ReportServices.RequestUtilityNew.ObjRequestUtilityNew.cashLmt))
                            {
                                ReportServices.RequestUtilityNew.ObjRequestUtilityNew.cashLmt = Constants.NotAvailable;
                            }
                            break;
                        default:
                            for (int index = 1; index <= updatelimitItem.GetUpperBound(0); index++)
                            {
                                dtLimitReport.Rows.Add(new object[] { ReportData.LimitHeader.ar_OutMessage[index].Description, updatelimitItem[index] }); // Add Limit in Grid
                            }
                            Total = 0;
                            // Other users always get the total row; with slot 0 null it stays 0,
                            // otherwise slots 1 to the second last are summed.
                            if (updatelimitItem[0] != null)
                            {
                                for (int index = 1; index <= updatelimitItem.GetUpperBound(0) - 1; index++)
                                    Total += Convert.ToDecimal(updatelimitItem[index].ToString());
                            }
                            dataRow = dtLimitReport.Rows[updatelimitItem.Length - 2];
                            dataRow[1] = Decimal.Round(Total, 2).ToString();
                            dtLimitReport.AcceptChanges();
                            break;
                    }
                }
               
                ReportData.LastCashRequestID = string.Empty;
                // Once the table is rebuilt, F&O MTM is recomputed from the net position report so
                // the new rows carry current values.
                HandleLimitNetPostionRpt();
                HandleLimitNetTurnOverRpt();

                // Completion is raised here only in pay-in processing for iWebB2B users;
                // DataCompleted runs for every message that gets this far.
                if (ReportData.BrokerConfig.IsPayInProcees)
                    if (UserInfo.UserId == Constants.User.iWebB2B)
                    {
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.isFirstLmtUpdate = true;
                        isRequestDownloaded = ReportRequest.IsRequested;
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                ReportServices.ReportsUtility.DataCompleted(ReportsName.LimitReport);
            }
            catch (Exception ex)
            {
                RaiseOnLogger("0x00118" + "\t" + ex.Message + "\t\n" + ex.StackTrace);
                // The same completion is raised on failure, so pay-in callers still receive it
                // when parsing throws.
                if (ReportData.BrokerConfig.IsPayInProcees)
                    if (UserInfo.UserId == Constants.User.iWebB2B)
                    {
                        isRequestDownloaded = ReportRequest.IsRequested;
                        ReportServices.RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
            }
        }

        protected override void ProcessConfirmation(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            
            try
            {
                // BindColumnValue writes into updatelimitItem, so it needs the array from an
                // earlier ProcessReport; a null array throws there and is logged.
                limitItem = new object[ReportData.LimitHeader.ar_OutMessage.Length];
                SetColumnAttribute();
                lock (dtLimitReport) // To update Limit readeaquestData
                    BindColumnValue(inData);
            }
            catch (Exception ex)
            {
                RaiseOnLogger("0x00121" + "\t" + ex.Message + "\t\n" + ex.StackTrace);
            }
        }

        /// <summary>
        /// Price ticks do not change this report; its MTM rows change only through
        /// ProcessUpdateMTM.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {

        }

        /// <summary>
        /// Mark Column for Highlight Key 
        /// </summary>
        void SetColumnAttribute()
        {
            try
            {
                // The columns are kept only in limitItem and are not added to dtLimitReport; entry
                // 0 is skipped as in the row-building loops.
                for (int index = 1; index < ReportData.LimitHeader.ar_OutMessage.Length; index++) // Column 0 = First Item
                {
                    DataColumn col = new DataColumn(ReportData.LimitHeader.ar_OutMessage[index].Description);
                    switch (ReportData.LimitHeader.ar_OutMessage[index].Key) //DataColumn Description Key
                    {
                        case Constants.EQLMT:
                            col.ExtendedProperties.Add("Highlight", "Pink");
                            break;
                        case Constants.FNOLMT:
                            col.ExtendedProperties.Add("Highlight", "LightBlue");
                            break;
                        case Constants.SLBMLMT:
                            col.ExtendedProperties.Add("Highlight", "YellowGreen");
                            break;
                        case Constants.CURRLMT:
                            col.ExtendedProperties.Add("Highlight", "Pink");
                            break;
                        default:
                            break;
                    }
                    limitItem[index] = col; // Set Highlight Header
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger("0x00194" + "\t" + ex.Message + ex.StackTrace);
            }
        }

        /// <summary>
        /// Update the Limit Value ( Most Useful For Mobike Stock Feed Update)
        /// </summary>
        /// <param name="marketValue"></param>
        public void ProcessUpdateMTM(decimal marketValue,string segment,decimal Bpl)
        {
            try
            {
                // A null or unmatched segment does nothing; the NOTEQUITY path ignores Bpl, which
                // only the NOTFNO path uses.
                if (segment != null)
                {
                    switch (segment)
                    {
                       
                        case Constants.NOTEQUITY:
                            {                                
                                UpdateEQMtM(marketValue);
                                break;
                            }
                           
                        case Constants.NOTFNO:
                            {
                                UpdateFNOMtm(marketValue, Bpl);
                                break;
                            }
                    }
                }
            }                
            catch (Exception ex)
            {
                RaiseOnLogger("0x00191" + "\t" + ex.Message + "\t\n" + ex.StackTrace);
            }
        }

        

        private void HandleLimitNetPostionRpt()
        {
            try
            {
                // An empty net position report leaves the MTM rows as they are; exceptions from
                // UpdateFNONet are logged by this catch.
                if (ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Count != 0)
                {

                    UpdateFNONet();
                }
            }
            catch (Exception ex)
            {
                RaiseOnLogger("0x000211" + "\t" + ex.Message + ex.StackTrace);
            }

        }

        private void HandleLimitNetTurnOverRpt()
        {
            try
            {
                int rowCount = ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNetposition.dtNetTurnOverReport.Rows.Count;
            }
            catch (Exception ex)
            {
                RaiseOnLogger("Limit Net Turnover" + "\t" + ex.Message + ex.StackTrace);
            }
        }

        private void UpdateFNONet()
        {
            // The (decimal) and (int) casts unbox, so a cell of another type throws, and with no
            // catch here the exception reaches HandleLimitNetPostionRpt.
            decimal NetValue = 0;
            decimal BplNetValue = 0;
            foreach (DataRow row in ReportServices.RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows)
            {
                if (Convert.ToString(row[Constants.NET_ACTION_TYPE_INDEX]) == "OPTSTK" || Convert.ToString(row[Constants.NET_ACTION_TYPE_INDEX]) == "OPTIDX")
                {
                    if (Convert.ToString(row[Constants.NET_BUFFER_INDEX]).Trim().ToUpper() == "C")
                    {
                        // && binds tighter than ||: a row counts when its flag is B with a
                        // non-zero net quantity, or any other flag with a negative one. Example:
                        // OPTIDX, buffer " c ", flag B, quantity 5, value 150 adds 150 to
                        // NetValue.
                        if ((decimal)row[Constants.NET_SCOUNT_INDEX] != 0)
                            if (Convert.ToString(row[Constants.NET_FLAG_INDEX]) == "B" && (int)row[Constants.NET_NET_QUANIT_INDEX] != 0 || Convert.ToString(row[Constants.NET_FLAG_INDEX]) != "B" && (int)row[Constants.NET_NET_QUANIT_INDEX] < 0)
                            {
                                NetValue += (decimal)row[Constants.NET_SCOUNT_INDEX];
                            }

                    }
                }
                if (Convert.ToString(row[Constants.NET_ACTION_TYPE_INDEX]) == "OPTSTK" || Convert.ToString(row[Constants.NET_ACTION_TYPE_INDEX]) == "OPTIDX")
                {
                    // Every B-flagged option row adds its net amount regardless of the buffer
                    // field; net amount -300 makes BplNetValue -300.
                    if (Convert.ToString(row[Constants.NET_FLAG_INDEX]).Equals("B"))
                    {
                        BplNetValue += (decimal)row[Constants.NET_NET_AMT_INDEX];
                    }
                }                
            }
            ProcessUpdateMTM(NetValue, Constants.NOTFNO, BplNetValue);
        }

        private void UpdateEQMtM(decimal marketValue)
        {
            try
            {
                // The lock covers the whole if statement that follows, including every update.
                lock (dtLimitReport)
                if (dtLimitReport.Rows.Count != 0)
                {
                    decimal sum = 0;
                    DataRow[] drLimitrow = dtLimitReport.Select("Description = 'EQ-MTM'");                        
                    if (drLimitrow.Length > 0)
                    {
                        // When slot 9 is null it is seeded with 0; without an item array there
                        // is nothing to update.
                        if (updatelimitItem == null)
                            return;
                        if (updatelimitItem[9] == null)
                            updatelimitItem[9] = 0;
                        // A slot 9 that parses as zero becomes the integer 0; a value that does
                        // not parse throws and the update stops in the catch.
                        if (Convert.ToDecimal(updatelimitItem[9].ToString()) == 0)
                            updatelimitItem[9] = 0;

                        // Slots 5, 9 and 11 are fixed positions that must match the header order,
                        // since rows are found by description but slots by index. A zero value
                        // shows 0 in the row but NotAvailable in the slot.
                        if (marketValue != 0)
                        {
                            drLimitrow[0][1] = marketValue.ToString();
                            updatelimitItem[5] = marketValue.ToString();
                            ReportServices.RequestUtilityNew.ObjRequestUtilityNew.isLimitUPdate = true;
                        }
                        else
                        {
                            drLimitrow[0][1] = 0;
                            updatelimitItem[5] = Constants.NotAvailable;
                        }
                        sum = 0;
                        // Unlike ProcessReport, the total here includes the last slot and is
                        // written to the last table row.
                        for (int index = 1; index <= updatelimitItem.GetUpperBound(0); index++)
                            sum += Convert.ToDecimal(updatelimitItem[index].ToString());
                        DataRow dtr = dtLimitReport.Rows[dtLimitReport.Rows.Count - 1];
                        dtr[1] = Decimal.Round(sum, 2).ToString();                           
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "0x00191" + "\t" + ex.Message + "\t\n" + ex.StackTrace);
            }
        }

        private void UpdateFNOMtm(decimal marketValue, decimal Bpl)
        {
            try
            {
                // The row count is checked outside the lock; inside it, a missing 'Cash * CashMTM'
                // row or null item array fails at once and the catch logs it before anything is
                // written.
                if (dtLimitReport != null)
                {
                    if (dtLimitReport.Rows.Count > 0 )
                    {
                        lock (dtLimitReport)
                        {
                            decimal sum = 0;
                            DataRow[] drLimitrow = dtLimitReport.Select("Description = 'MTM'");
                            DataRow[] drLimitrowPayin = dtLimitReport.Select("Description = 'Cash * CashMTM'");
                            // The cash MTM row and slot 11 take Bpl even when no 'MTM' row exists.
                            drLimitrowPayin[0][1] = Bpl.ToString();
                            updatelimitItem[11] = Bpl.ToString();


                            // A null slot 5 throws here, leaving the MTM row and total unchanged.
                            if (Convert.ToDecimal(updatelimitItem[5].ToString()) == 0)
                                updatelimitItem[5] = 0;
                            if (drLimitrow.Length != 0)
                            {
                                drLimitrow[0][1] = marketValue.ToString();

                                drLimitrowPayin[0][1] = Bpl.ToString();
                                updatelimitItem[11] = Bpl.ToString();

                                sum = 0;
                                // A zero value shows 0 in the MTM row but NotAvailable in slot 9;
                                // only a non-zero one sets isLimitUPdateFno.
                                if (marketValue != 0) 
                                {
                                    updatelimitItem[9] = marketValue.ToString();
                                    ReportServices.RequestUtilityNew.ObjRequestUtilityNew.isLimitUPdateFno = true;
                                }
                                else
                                    updatelimitItem[9] = Constants.NotAvailable;
                                for (int index = 1; index <= updatelimitItem.GetUpperBound(0); index++)
                                    sum += Convert.ToDecimal(updatelimitItem[index].ToString());
                                DataRow dtr = dtLimitReport.Rows[dtLimitReport.Rows.Count - 1];
                                dtr[1] = Decimal.Round(sum, 2).ToString();      
                            
                                dtLimitReport.AcceptChanges();
                            }

                        }


                    }
                }
               
            }
            catch (Exception ex)
            {
                RaiseOnLogger("0x00197" + "\t" + ex.Message + ex.StackTrace);
            }

        }
        /// <summary>
        /// Bind Column Value
        /// </summary>
        void BindColumnValue(string[] inData)
        {
            try
            {
                int j= 0;
                dtLimitReport.Rows.Clear(); // Clear RowData
                decimal Total;
                // Copies fields from index 12 up to the third last into slots from 0: with 20
                // fields, indices 12 to 17 fill slots 0 to 5, and later slots keep the values left
                // by ProcessReport.
                for (int i = 12; i < inData.GetUpperBound(0) - 1; i++)
                {
                    
                    if (!String.IsNullOrEmpty(inData[i]))
                    {                            
                        updatelimitItem[j] = Convert.ToString(inData[i]);
                    }
                    else
                    {
                        updatelimitItem[j] = Constants.NotAvailable;
                    }
                    j++;
                }
                Total = 0;
                switch (UserInfo.UserId)
                {
                    case Constants.User.iWebB2B:
                        // For iWebB2B users rows are added only for a pay-in message; otherwise
                        // the table stays empty after the clear and limitItem is kept.
                        if (updatelimitItem[0].ToString() == ReportData.Payin)
                        {
                            // Rows run to the header size; the total covers slots 1 to the last,
                            // unlike ProcessReport, which stops before the last.
                            for (int index = 1; index <= limitItem.GetUpperBound(0); index++)
                            {
                                dtLimitReport.Rows.Add(new object[] { ReportData.LimitHeader.ar_OutMessage[index].Description, updatelimitItem[index] }); // Add Limit in Grid
                            }
                            Total = 0;
                            for (int y = 1; y <= updatelimitItem.GetUpperBound(0); y++)
                            {
                                Total += Convert.ToDecimal(updatelimitItem[y].ToString());
                            }
                            // Row Length - 2 is the last row only when updatelimitItem has as many
                            // slots as the header.
                            DataRow dataRow = dtLimitReport.Rows[updatelimitItem.Length - 2];
                            dataRow[1] = Decimal.Round(Total, 2).ToString();
                            dtLimitReport.AcceptChanges();
                            limitItem = null;
                        }
                     break;
                    default:
                        for (int index = 1; index <= limitItem.GetUpperBound(0); index++)
                        {
                            dtLimitReport.Rows.Add(new object[] { ReportData.LimitHeader.ar_OutMessage[index].Description, updatelimitItem[index] }); // Add Limit in Grid
                        }
                        for (int index = 1; index <= updatelimitItem.GetUpperBound(0); index++)
                            Total += Convert.ToDecimal(updatelimitItem[index].ToString());
                        DataRow drlimit = dtLimitReport.Rows[updatelimitItem.Length - 2];
                        drlimit[1] = Decimal.Round(Total, 2).ToString();
                        dtLimitReport.AcceptChanges();
                        limitItem = null;
                        break;
                }                    
            }
            catch (Exception ex)
            {
                Logger.Logger.LogError(GeneralEvents.Reference, this, "0x00190" + "\t" + ex.Message + "\t\n" + ex.StackTrace);
            }
        }

        public override DataTable GetReport(ReportsName reportName)
        {
            // Returns the shared table itself whatever reportName is, so callers see later updates
            // made under its lock.
            return dtLimitReport;
        }
    }
}
