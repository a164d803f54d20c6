/*
 * Turns one currency-limit report message, a string array, into a two-column table of title-cased
 * label and value, and keeps the values for a later payout update. ProcessReport drops messages
 * whose request ID does not match and ends early on access denied. On an initialize phase it first
 * collects and stores the column headers, then reads the values against those stored headers and
 * fills the table. It then computes a payout sum into one row and calls ProcessMTMValue, which
 * reads market value and BPL totals from the net-position table and passes them through
 * ProcessUpdateMTMCurr to ProcessNCFundOrNCMTM. That method rewrites the market-value, MTM and
 * payout rows from the kept values.
 */
using System;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;
using System.Data;
namespace Pelralix.TradeTiger.ReportServices
{
    public class NCCurrencyLimit : PreRequest
    {
        /// <summary>
        /// Built from each incoming message in ProcessReport; only its RequestId and MessagePhase
        /// are read here.
        /// </summary>
        OrderReportHeader orderReportHeader;
        /// <summary>
        /// Static, so every instance shares the values of the latest message. ProcessReport resets
        /// it to null first, so after an early return the later MTM pass finds null and does
        /// nothing.
        /// </summary>
        static Object[] allRowData;
        public NCCurrencyLimit()
        {

        }
        /// <summary>
        /// Order matters: the headers must already be stored, by this message or an earlier
        /// initialize message, before the values are read, because the value array and the row
        /// labels both come from the stored header.
        /// </summary>
        protected override void ProcessReport(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            try
            {
                this.rowData.Clear();
                allRowData = null;
                this.orderReportHeader = new OrderReportHeader(inData);

                // A reply to some other request is ignored; it leaves the table untouched and
                // raises no completion.
                if (false == ReportsUtility.IsRptReqIDMatching(ReportsName.NcCurLimit, this.orderReportHeader.RequestId))
                {
                    return;
                }

                // Access denied still counts as a finished, successful download, so completion is
                // raised without filling the table.
                if (TigerConstants.INITMSG_ACCESS_DENIED == Convert.ToString(this.orderReportHeader.MessagePhase))
                {
                    isRequestDownloaded = ReportRequest.YES;
                    RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NcCurLimit, Constants.ReportStatus.Successful);
                    RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    return;
                }

                if (TigerConstants.MSGPHASE_INITIALIZE == inData[9])
                {
                    // The loop starts at the field just compared to the initialize phase, so that
                    // field becomes header entry 0 when it has no colon. The table rows below
                    // start at index 1 and so never show entry 0.
                    this.dataColumnNunmberStart = 9;
                    this.recordcount = 0;
                    for (int i = this.dataColumnNunmberStart; i < inData.Length; i++)
                    {
                        // A field without a colon is a column header; the first field with a colon
                        // ends the header run and is kept as the row count. An empty header is kept
                        // as an empty name, so the names stay aligned with the values.
                        if (0 > inData[i].IndexOf(TigerConstants.COLON))
                        {
                            if (false == string.IsNullOrEmpty(inData[i]))
                                this.rowData.Add(inData[i]);
                            else
                                this.rowData.Add(string.Empty);
                            this.recordcount++;
                        }
                        else
                        {
                            // Keeps the colon and the two characters after it.
                            string reportRowCount = inData[i].Substring(inData[i].IndexOf(TigerConstants.COLON), 3);
                            if (false == string.IsNullOrEmpty(reportRowCount))
                                this.rowData.Add(reportRowCount);
                            this.recordcount++;
                            // Moves the start past the headers and the count field; with five
                            // headers plus the count field, recordcount is 6 and the start becomes
                            // 9 + 6 = 15. When the message is not an initialize phase, the value
                            // already in this field is used.
                            this.dataColumnNunmberStart += this.recordcount;
                            // store the collected headers
                            ReportHeadersStorageUtility.NcCurrencyLimitReportHeader.StoreHeader(this.rowData);
                            RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NcCurLimit, Constants.ReportStatus.Successful);
                            // collection done, fetch the data
                            break;
                        }
                    }
                }

                int i1 = 0;
                // The value array is sized from the stored header count, so each value lines up
                // with the header at the same index; values beyond the last header are not read.
                this.recordcount = ReportHeadersStorageUtility.NcCurrencyLimitReportHeader.Header.Length;
                allRowData = new Object[this.recordcount];
                for (int i = this.dataColumnNunmberStart; i < inData.Length && i1 < allRowData.Length; i++)
                {
                    if (0 > inData[i].IndexOf(TigerConstants.COLON))
                    {
                        // An empty value is shown as a hyphen.
                        if (false == string.IsNullOrEmpty(inData[i]))
                            allRowData[i1] = inData[i];
                        else
                            allRowData[i1] = TigerConstants.HYPEN;

                        i1++;

                        this.recordcount++;

                    }
                    else
                    {
                        string reportRowCount = inData[i].Substring(inData[i].IndexOf(TigerConstants.COLON), 3);
                        if (false == string.IsNullOrEmpty(reportRowCount))
                            allRowData[i1] = reportRowCount;
                        else
                            allRowData[i1] = TigerConstants.HYPEN;

                        this.recordcount++;

                    }
                }

                // update the table

                DataTable workTableOrder = this.dtNCCurLimitStatement;
                var loadImmediatelyOrder = false;
                try
                {
                    workTableOrder.BeginLoadData();
                    loadImmediatelyOrder = true;
                    this.dtNCCurLimitStatement.Rows.Clear();

                    // loop from the index 1 on wards
                    for (int i = 1; i < allRowData.Length; i++)
                    {
                        // Row i pairs header i, lowered and then title-cased in the current
                        // culture, with value i.
                        DataRow row = this.dtNCCurLimitStatement.Rows.Add(new object[] { System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(Convert.ToString(ReportHeadersStorageUtility.NcCurrencyLimitReportHeader.Header[i]).ToLower()), allRowData[i] });
                    }

                    // The sum covers value indexes 1 to the end and leaves out index 2. For
                    // example, values "100", "50" and "25.5" at indexes 1 to 3 give 125.5, written
                    // as "125.5" because rounding to two places does not add digits.
                    if (null != allRowData[0])
                    {
                        decimal sumAllocatedValue = 0;

                        // sum of all the rows included on the display
                        for (int m = 1; m <= allRowData.Length - 1; m++)
                        {
                            if (m != 2)
                                sumAllocatedValue = sumAllocatedValue + Convert.ToDecimal(Convert.ToString(allRowData[m]));
                        }

                        // Select takes the constant as a filter expression; only the first
                        // matching row gets the sum, and with no match the sum is dropped.
                        DataRow[] dataRow1 = this.dtNCCurLimitStatement.Select(TigerConstants.TABLE_HEADER_VALID_AMOUNT_PAYOUT);
                        if (dataRow1.Length != 0)
                        {
                            DataRow row1 = dataRow1[0];
                            row1[1] = decimal.Round(sumAllocatedValue, 2).ToString();
                        }
                    }
                }
                finally
                {
                    // EndLoadData ends the load mode begun above, and it runs even when filling
                    // the table throws.
                    if (loadImmediatelyOrder)
                    {
                        workTableOrder.EndLoadData();
                    }
                }
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NcCurLimit, Constants.ReportStatus.Successful);

                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NcCurLimit, Constants.ReportStatus.Successful);
                // For a dealer, completion is raised here once, on the first download, and the
                // flag keeps later messages from raising it again in this branch.
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.Dealer)
                    {
                        isRequestDownloaded = ReportRequest.YES;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
                // Runs after the table is filled, because the MTM pass rewrites rows that must
                // already exist.
                this.ProcessMTMValue();
                RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                ReportsUtility.DataCompleted(ReportsName.NcCurLimit, null);
            }
            catch (System.Exception ex)
            {
                // Even on failure the request is recorded as successful, and a dealer's first
                // download is still completed, so waiting callers are released.
                RequestUtilityNew.ObjRequestUtilityNew.AddReportRequest(ReportsName.NcCurLimit, Constants.ReportStatus.Successful);
                RaiseOnLogger(string.Concat(TigerConstants.LABEL_FOR_ERROR_PROCESS_REPORT, ex.Message, Environment.NewLine, ex.StackTrace));
                if (isRequestDownloaded == ReportRequest.No)
                {
                    if (UserInfo.UserId == Constants.User.Dealer)
                    {
                        isRequestDownloaded = ReportRequest.YES;
                        RequestUtilityNew.ObjRequestUtilityNew.RaiseOnRepCompleted();
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing when the net-position table is empty.
        /// </summary>
        private void ProcessMTMValue()
        {
            try
            {
                if (0 != RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport.Rows.Count)
                {

                    double marketValue = 0;
                    double bpl = 0;

                    // Rows.Find looks the row up by primary key. When the key row is missing,
                    // indexing the null result throws and is logged below. When the text will not
                    // parse, TryParse leaves the value at 0.
                    var parsedMarketValue = double.TryParse(Convert.ToString(RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport
                        .Rows.Find(TigerConstants.NETPOSITION_BMVALUE_SUM_HEADER_NAME)[TigerConstants.SUM_HEADER_VALUE_CELL]), out marketValue);

                    var parsedBPL = double.TryParse(Convert.ToString(RequestUtilityNew.ObjRequestUtilityNew.oNFNetPostion.dtNFNetPostionReport
                        .Rows.Find(TigerConstants.NETPOSITION_BPLVALUE_SUM_HEADER_NAME)[TigerConstants.SUM_HEADER_VALUE_CELL]), out bpl);

                    this.ProcessUpdateMTMCurr(marketValue, bpl);
                }

            }
            catch (System.Exception ex)
            {
                RaiseOnLogger(string.Concat(TigerConstants.LABEL_FOR_ERROR_PROCESS_MTM, ex.Message, ex.StackTrace));
            }
        }

        /// <summary>
        /// A public entry point that passes totals straight through and logs any exception.
        /// </summary>
        public void ProcessUpdateMTMCurr(double marketValue, double Bpl)
        {
            try
            {
                this.ProcessNCFundOrNCMTM(marketValue, Bpl);
            }
            catch (System.Exception ex)
            {
                RaiseOnLogger(string.Concat(TigerConstants.LABEL_FOR_UPDATE_MTM_EXCEPTION, ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }

        // does the bpl and mtm calculations locally, without waiting for the server
        private void ProcessNCFundOrNCMTM(double marketValue, double Bpl)
        {
            try
            {
                decimal sumAllocatedValue = 0;

                if (allRowData != null)
                {
                    if (null != allRowData[0])
                    {
                        if (false == string.IsNullOrEmpty(Convert.ToString(allRowData[1])))
                        {
                            DataTable workNcCurrencyLimit = this.dtNCCurLimitStatement;
                            var loadImmediatelyFund = false;
                            try
                            {

                                workNcCurrencyLimit.BeginLoadData();
                                loadImmediatelyFund = true;

                                DataRow[] dataRowMarketValue = this.dtNCCurLimitStatement.Select(TigerConstants.TABLE_HEADER_MARKET_VALUE);
                                DataRow[] dataRowMTM = this.dtNCCurLimitStatement.Select(TigerConstants.TABLE_HEADER_MTM_PAYOUT);

                                if (dataRowMarketValue.Length != 0)
                                {
                                    // Column 1 holds the value; column 0 holds the label.
                                    dataRowMarketValue[0][1] = marketValue.ToString();
                                }
                                if (dataRowMTM.Length != 0)
                                {
                                    dataRowMTM[0][1] = Bpl.ToString();
                                    // BPL also replaces kept value 7, so it enters the sum below.
                                    allRowData[7] = Bpl.ToString();
                                    this.dtNCCurLimitStatement.BeginLoadData();
                                    sumAllocatedValue = 0;

                                    // Only a negative market value is kept at index 6; a zero or
                                    // positive one is replaced by a hyphen.
                                    if (marketValue < 0)
                                    {
                                        allRowData[6] = marketValue.ToString();
                                    }
                                    else
                                    {
                                        allRowData[6] = TigerConstants.HYPEN;
                                    }

                                    // sum of all the rows included on the display minus allocated margin header
                                    if (allRowData[0] != null)
                                    {
                                        // Unlike ProcessReport, this sum stops at index 7 and
                                        // still leaves out index 2. For example, 100, 10, 0 and 5
                                        // at indexes 1, 3, 4 and 5, with market value -200 and BPL
                                        // 30, give -55.
                                        for (int m = 1; m <= 7; m++)
                                        {
                                            if (m != 2)
                                                sumAllocatedValue = sumAllocatedValue + Convert.ToDecimal(Convert.ToString(allRowData[m]));
                                        }
                                    }

                                    DataRow[] validAmountOOMRowsFrist = this.dtNCCurLimitStatement.Select(TigerConstants.TABLE_HEADER_VALID_AMOUNT_PAYOUT);
                                    if (validAmountOOMRowsFrist.Length != 0)
                                    {
                                        DataRow validAmountOOMRow = validAmountOOMRowsFrist[0];
                                        validAmountOOMRow[1] = decimal.Round(sumAllocatedValue, 2).ToString();
                                    }
                                }
                            }

                            finally
                            {
                                if (loadImmediatelyFund)
                                {
                                    workNcCurrencyLimit.EndLoadData();
                                }
                            }
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                RaiseOnLogger(string.Concat(TigerConstants.EXCEPTION_MTM_PAY_OUT, ex.Message, Environment.NewLine, ex.StackTrace));
            }
        }
        /// <summary>
        /// Returns the same table whatever report name is passed.
        /// </summary>
        public override DataTable GetReport(ReportsName reportName)
        {
            return this.dtNCCurLimitStatement;
        }

        /// <summary>
        /// Price ticks do not change this report.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
        }

        protected override void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None)
        {

        }

    }
}
