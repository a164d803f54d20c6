/*
 * Builds and maintains a net position table for derivatives, commodity and currency contracts from
 * report packets, order confirmations and price ticks, and passes margin totals from it to the
 * limit displays. ProcessReport first takes a column packet (field 9 is "GridID") that defines the
 * columns, then data rows, each ending at a field that holds the "¬" marker; data packets that
 * arrive before the column packet are queued and replayed through ProcessBeforConfirmation. When
 * the running record count reaches the header's total, ProcessValuationCalculation rescales option
 * prices and fills futures company names. ProcessConfirmation merges one confirmed row, and
 * ProcessUpdatePrice sends each tick by exchange to calculators that rewrite a row's P&L columns
 * and then report spread or margin totals. The calculators share instance scratch fields, and the
 * three tick handlers run them only while holding the lock on dtNFNetPostionReport.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;


namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Serves the report through the PreRequest hooks: ProcessReport fills the table,
    /// ProcessConfirmation merges confirmed rows, ProcessUpdatePrice recalculates rows on ticks and
    /// GetReport hands the table out. Row additions from packets, the confirmation merge and tick
    /// recalculation all take a lock on dtNFNetPostionReport.
    /// </summary>
    public class NFNetPostion : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly NFNetPostion OBJNFNetPostionHolder = new NFNetPostion();

        /// <summary>
        /// These fields are scratch space for one row's calculation: ResetCalculationValues zeroes
        /// them, a Calculate method fills them from one row and one tick, and CalculateBepPrice
        /// reads them. They hold only the last row worked on, so two calculations must not run at
        /// once; the tick handlers call the calculators only inside the table lock.
        /// </summary>
        long broughtForwardQty = 0;
        long netQuantity = 0;
        long overAllBuyQty = 0;
        long overAllSellQty = 0;
        long netOpenQuantity = 0;
        decimal bepPrice = 0;
        decimal buyPrice = 0;
        decimal sellPrice = 0;
        decimal closePrice = 0;
        decimal pandL = 0;
        decimal closedPAndL = 0;
        decimal ltpPrice = 0;
        decimal markToMarket = 0;
        decimal totalPAndL = 0;
        /// <summary>
        /// bfPrice is not cleared by ResetCalculationValues; each calculator reads it from the
        /// row's BFPrice column before using it.
        /// </summary>
        decimal bfPrice = 0;
        decimal openPAndL = 0;
        decimal netMarkToMarket = 0;
        /// <summary>
        /// Set to 1 at the start of each currency calculation and replaced from the
        /// ClosePriceMultipler column when the table has one; only the currency calculations read
        /// it, to scale PAndL and ClosedPL.
        /// </summary>
        decimal multiplier = 0;

        /// <summary>
        /// True from the handling of a column packet until a download completes. While it is false,
        /// ProcessReport queues data packets instead of parsing them, because the column list they
        /// are mapped onto may not be set yet.
        /// </summary>
        bool isDataProcessBegan = false;
        /// <summary>
        /// Data packets that arrived before the column packet, in arrival order. Additions in
        /// ProcessReport and the replay in ProcessBeforConfirmation both lock the list itself, and
        /// the replay empties it.
        /// </summary>
        List<string[]> indexDerivativeNetpostionCommingInBetweenOrderconfirmation = new List<string[]>();

        public NFNetPostion()
        {

        }

        /// <summary>
        /// Handles one report packet. From index 9 on, the packet carries either column names or
        /// data rows; each row is a run of fields, one per column, whose last field contains the
        /// "¬" marker. Record counts from the header decide when the download is complete. Any
        /// exception is logged, clears the pending request id and, for PelralixPlus with the
        /// progress bar, still refreshes the loading status.
        /// </summary>
        protected override void ProcessReport(string[] fetchData)
        {
            OrderReportHeader header = null;
            try
            {
                // The header supplies the request id and the record counts used below; if this
                // call throws, header stays null and the catch logs an empty id.
                header = Utility.DeserializeToObject(fetchData);

                // While a request id is pending, a packet answering a different request is dropped
                // and the pending id is cleared, so later packets of any request pass this check
                // until a new id is set.
                if (!string.IsNullOrEmpty(ReportData.LastNseFnoTurnOverRequestID))
                {
                    if (ReportData.LastNseFnoTurnOverRequestID != header.OriginalRequestId)
                    {
                        ReportData.LastNseFnoTurnOverRequestID = string.Empty;
                        return;
                    }
                }

                // Reset for each packet; the branches below set it to 9, the index of the first
                // column name or data field.
                dataColumnNunmberStart = 0;
                List<string> filterFieldsByExchange = new List<string>();
                int currPktRecCountWithoutHeader, totalRecCountInReport;
                object[] myScrip = null;
                object[] myPreviousRow = null;

                // Both counts go through Convert.ToInt32, so a non-numeric count throws and the
                // catch logs the packet without storing any row.
                currPktRecCountWithoutHeader = Convert.ToInt32(header.CurrentRecordCount);
                totalRecCountInReport = Convert.ToInt32(header.ReportTotalRecords);

                // An empty report ends the download here, leaving the running count and
                // isDataProcessBegan untouched.
                if (Convert.ToString(header.ResponseMessage) == "No Record Found")
                {
                    isRequestDownloaded = isRequest.isRequested;
                    ReportData.LastNseFnoTurnOverRequestID = string.Empty;
                    GeneralParams.MainInstance.OnLoadingStatusChanged();
                    return;
                }

                // totalCrntRecdCountNFNet sums the record counts of the packets of the current
                // download; it is set back to 0 once it reaches the report total.
                totalCrntRecdCountNFNet += currPktRecCountWithoutHeader;

                // Rows are parsed only while the running total stays within the header's total; a
                // packet that pushes it past the total is not parsed but still reaches the
                // completion check below.
                if (totalCrntRecdCountNFNet <= totalRecCountInReport)
                {
                    // A column packet: field 9 is the literal GridID, and the names that follow
                    // end at the first field holding the marker.
                    if (fetchData[9] == "GridID")
                    {
                        string tmpValue;
                        dataColumnNunmberStart = 9;
                        recordcount = 0;

                        for (var i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            // Fields without the marker are plain column names.
                            if (fetchData[i].IndexOf("¬") < 0)
                            {
                                filterFieldsByExchange.Add(fetchData[i]);
                                recordcount++;
                            }
                            else
                            {
                                // Remove drops the marker and the two characters after it, so
                                // "Name¬xy" becomes "Name". A marker fewer than three characters
                                // from the end of its field makes Remove throw
                                // ArgumentOutOfRangeException, which the outer catch logs.
                                tmpValue = fetchData[i].Remove(fetchData[i].IndexOf("¬"), 3);
                                filterFieldsByExchange.Add(tmpValue);
                                recordcount++;

                                // SetFields runs before InitializeReport; the data branch and the
                                // second pass below size their row arrays from
                                // ReportData.NFNetPositionColumns.Fields.
                                ReportData.NFNetPositionColumns.SetFields(filterFieldsByExchange);
                                InitializeReport("NFNetPosition");
                                // Moves the offset past the names: with 40 names starting at 9 it
                                // becomes 49, where the second pass below looks for rows sent in
                                // the same packet.
                                dataColumnNunmberStart = dataColumnNunmberStart + filterFieldsByExchange.Count;

                                break;
                            }
                        }

                        // From here on data packets are parsed directly, and any packets queued
                        // before this point are replayed at once.
                        isDataProcessBegan = true;
                        if (indexDerivativeNetpostionCommingInBetweenOrderconfirmation.Count > 0)
                        {
                            ProcessBeforConfirmation();
                        }
                    }
                    else if (fetchData[9] != "GridID")
                    {
                        // A data packet that comes before any column packet of this download has
                        // no columns to be mapped onto.
                        if (isDataProcessBegan == false)
                        {
                            // Packet coming in between grid confirmation and first order confirmation
                            totalCrntRecdCountNFNet = totalCrntRecdCountNFNet - currPktRecCountWithoutHeader;
                            lock (indexDerivativeNetpostionCommingInBetweenOrderconfirmation)
                            {
                                indexDerivativeNetpostionCommingInBetweenOrderconfirmation.Add(fetchData);
                            }
                            GeneralEvents.DebugPrint(this, "NetPosition packet queued before grid confirmation");
                            return;

                        }

                        int j = 0;
                        string temp1;
                        dataColumnNunmberStart = 9;

                        // Without a column set there is nothing to size rows by, so the packet is
                        // dropped; its record count has already been added to the running total.
                        if (ReportData.NFNetPositionColumns.Fields == null)
                        {
                            GeneralEvents.DebugPrint(this, "NetPosition grid columns not found");
                            return;
                        }

                        // Each row array holds one value per column. A row with more fields than
                        // columns makes the store into myScrip throw IndexOutOfRangeException; the
                        // outer catch logs it, rows already added stay, and the rest of the packet
                        // is lost.
                        recordcount = ReportData.NFNetPositionColumns.Fields.Length;
                        myScrip = new object[recordcount];

                        // This pass walks every field from index 9 to the end of the packet,
                        // finishing a row at each marked field.
                        for (var i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf("¬") < 0)
                            {
                                // Empty fields are stored as "0" so the column receives a parsable
                                // value.
                                if (!string.IsNullOrEmpty(Convert.ToString(fetchData[i])))
                                {
                                    myScrip[j] = fetchData[i];
                                }

                                else
                                    myScrip[j] = "0";

                                j++;
                            }
                            else
                            {
                                // The marked field is the row's last value; its marker is stripped
                                // the same way as in the column packet.
                                temp1 = fetchData[i].Remove(fetchData[i].IndexOf("¬"), 3);
                                if (!string.IsNullOrEmpty(temp1))
                                {
                                    myScrip[j] = temp1;
                                }

                                else
                                    myScrip[j] = "0";

                                j++;
                                // The column counter restarts for the next row, which is built in
                                // the same myScrip array.
                                j = 0;

                                // The offset advances by one column count per finished row; the
                                // second pass below starts where this leaves it.
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                                lock (dtNFNetPostionReport)
                                {
                                    decimal closingQty = default(decimal);
                                    decimal closingPrice = default(decimal);
                                    // Fields 32 and 33 are read as a closing quantity and a
                                    // closing price; a field that fails to parse leaves 0.
                                    var ParseClsgQty = Decimal.TryParse(myScrip[32] == null ? "0" : Convert.ToString(myScrip[32]), out closingQty);
                                    var ParseClsgPrc = Decimal.TryParse(myScrip[33] == null ? "0" : Convert.ToString(myScrip[33]), out closingPrice);

                                    // A quantity above 1 is replaced by quantity divided by price,
                                    // so 500 and 250 give 2. A quantity of 1 or less, or one that
                                    // failed to parse, is left as it came. A price of 0 with a
                                    // quantity above 1 makes Divide throw DivideByZeroException,
                                    // and the outer catch drops the rest of the packet.
                                    if (closingQty > 1m)
                                    {
                                        myScrip[32] = decimal.Divide(closingQty, closingPrice);
                                    }

                                    // The user type only decides whether the RMSID filter applies;
                                    // every case checks the key first.
                                    switch (Constants.MyUser)
                                    {
                                        case Constants.User.PelralixPlus:
                                            // Fields 25 and 31 form the table's primary key, so a
                                            // row whose key is already present is skipped instead
                                            // of throwing on Add. In the PelralixPlus build a row
                                            // is kept only when field 0 matches this login's
                                            // RMSID.
                                            if (!dtNFNetPostionReport.Rows.Contains(new object[] { myScrip[25], myScrip[31] }))
                                            {
                                                if (GeneralParams.RMSID == Convert.ToString(myScrip[0]))
                                                {
                                                    DataRow dtr = dtNFNetPostionReport.Rows.Add(myScrip);
                                                }
                                            }
                                            break;
                                        case Constants.User.InhouseAdmin:
                                        case Constants.User.Stl:
                                        case Constants.User.StlLite:
                                        default:
                                            // Other user types store every row whose key is new,
                                            // whatever its field 0 holds.
                                            if (!dtNFNetPostionReport.Rows.Contains(new object[] { myScrip[25], myScrip[31] }))
                                            {
                                                DataRow dtr = dtNFNetPostionReport.Rows.Add(myScrip);
                                            }
                                            break;
                                    }
                                }
                            }
                        }
                    }

                    // A second pass parses rows from dataColumnNunmberStart onward. After a column
                    // packet that is the first field past the names, so rows carried in the same
                    // packet are stored here; after a data packet the first pass has already moved
                    // the offset past the rows it read.
                    recordcount = ReportData.NFNetPositionColumns.Fields.Length;
                    // myPreviousRow plays the role myScrip plays above, sized from the column set
                    // that is now in place.
                    myPreviousRow = new object[recordcount];
                    int k = 0;
                    string temp2;
                    for (var i = dataColumnNunmberStart; i < fetchData.Length; i++)
                    {
                        if (fetchData[i].IndexOf("¬") < 0)
                        {
                            if (!string.IsNullOrEmpty(Convert.ToString(fetchData[i])))
                            {
                                myPreviousRow[k] = fetchData[i];
                            }

                            else
                                myPreviousRow[k] = "0";

                            k++;
                        }
                        else
                        {
                            temp2 = fetchData[i].Remove(fetchData[i].IndexOf("¬"), 3);
                            if (!string.IsNullOrEmpty(temp2))
                            {
                                myPreviousRow[k] = temp2;
                            }

                            else
                                myPreviousRow[k] = "0";

                            // k is reset without first being advanced; the marked value is already
                            // stored, so the next row still starts at index 0.
                            k = 0;

                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;

                            // Each finished row gets the same closing-quantity adjustment and key
                            // check as in the first pass.
                            lock (dtNFNetPostionReport)
                            {
                                decimal closingQty = default(decimal);
                                decimal closingPrice = default(decimal);
                                var ParseClsgQty = Decimal.TryParse(myPreviousRow[32] == null ? "0" : Convert.ToString(myPreviousRow[32]), out closingQty);
                                var ParseClsgPrc = Decimal.TryParse(myPreviousRow[33] == null ? "0" : Convert.ToString(myPreviousRow[33]), out closingPrice);

                                // As above: 500 and 250 give 2, and a zero price with a larger
                                // quantity throws into the outer catch.
                                if (closingQty > 1m)
                                {
                                    myPreviousRow[32] = decimal.Divide(closingQty, closingPrice);
                                }

                                switch (Constants.MyUser)
                                {
                                    case Constants.User.PelralixPlus:
                                        // Same key check and PelralixPlus RMSID filter as the first
                                        // pass.
                                        if (!dtNFNetPostionReport.Rows.Contains(new object[] { myPreviousRow[25], myPreviousRow[31] }))
                                        {
                                            if (GeneralParams.RMSID == Convert.ToString(myPreviousRow[0]))
                                            {
                                                DataRow dtr = dtNFNetPostionReport.Rows.Add(myPreviousRow);
                                            }
                                        }
                                        break;
                                    case Constants.User.InhouseAdmin:
                                    case Constants.User.Stl:
                                    case Constants.User.StlLite:
                                    default:
                                        if (!dtNFNetPostionReport.Rows.Contains(new object[] { myPreviousRow[25], myPreviousRow[31] }))
                                        {
                                            DataRow dtr = dtNFNetPostionReport.Rows.Add(myPreviousRow);
                                        }
                                        break;
                                }
                            }
                        }
                    }

                }

                // Logs the request id and the running total after every packet that got this far,
                // including ones whose rows were skipped.
                GeneralEvents.Reference.ReportPacketEvents("IncomingData", "RecordCountInCurrentPacket :" + (header == null ? "" : header.OriginalRequestId) + ", TotalCurrentRecordCountRecieved : " + totalCrntRecdCountNFNet.ToString());

                // Completion is reached by the packet that brings the running total to or past the
                // header's total.
                if (totalCrntRecdCountNFNet >= totalRecCountInReport)
                {
                    // Resetting the flag makes the next download queue its data packets until its
                    // own column packet arrives.
                    isDataProcessBegan = false;
                    GeneralEvents.Reference.ReportPacketEvents("RecievedSuccess", "header :" + (header == null ? "" : header.OriginalRequestId) + ", TotalCurrentRecordCountRecieved : " + totalCrntRecdCountNFNet.ToString());
                    GeneralEvents.Reference.ReportPacketEvents("BeforeCalculation", "BeforeLastFNOCalculation OriginalID :" + ReportData.LastNseFnoTurnOverRequestID);
                    ReportData.LastNseFnoTurnOverRequestID = string.Empty;

                    // The counter is reset before ProcessValuationCalculation, so an exception
                    // there still leaves the next download counting from 0.
                    totalCrntRecdCountNFNet = 0;
                    // Price scaling and company names are applied once all rows of the download
                    // are in the table.
                    ProcessValuationCalculation();
                    GeneralEvents.Reference.ReportPacketEvents("RecievedSuccess", "header :" + (header == null ? "" : header.OriginalRequestId));
                    ReportData.LastNseFnoTurnOverRequestID = string.Empty;

                    // Keeps the loading entry for PelralixPlus with the progress bar on, or for Stl
                    // without advanced orders and with the dynamic cash progress bar off. Every
                    // other setup drops the entry.
                    if ((Utility.ShowProgressBar() && Constants.MyUser == Constants.User.PelralixPlus) || (Constants.MyUser == Constants.User.Stl && !GeneralParams.UGI.IsAdvanceOrderEnabled && Utility.IsFalse(ref GeneralParams.UGI.IsDynCashRptEnablePB) && PreferenceValues.IsFalse(ref GeneralParams.UGI.IsDynCashRptEnablePB)))
                    {
                        GeneralParams.MainInstance.UpdateLoadingReports("dynderivativestopnet", true);
                    }
                    else
                    {
                        GeneralParams.MainInstance.RemoveLoadingReport("dynderivativestopnet");
                    }
                }

                // With the progress bar on, PelralixPlus refreshes the loading status after every
                // packet, not only the last one.
                if (Utility.ShowProgressBar())
                {
                    if (Constants.MyUser == Constants.User.PelralixPlus)
                    {
                        // In this setup the request is marked downloaded after every packet,
                        // before the status event is raised.
                        isRequestDownloaded = isRequest.isRequested;

                        // Constants.IsNewReport picks which status event the main window raises;
                        // ProcessDerivatives uses the same flag to pick its margin call.
                        if (Constants.IsNewReport)
                        {
                            GeneralParams.MainInstance.OnNewLoadingStatusChanged();
                        }
                        else
                        {
                            GeneralParams.MainInstance.OnLoadingStatusChanged();
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                // Any failure clears the pending request id, so the check at the top stops
                // filtering by request until a new id is set.
                ReportData.LastNseFnoTurnOverRequestID = string.Empty;
                GeneralEvents.DebugPrint(this, "Exception header :" + (header == null ? "" : header.OriginalRequestId) + ", Exception Message :" + ex.Message + " ," + ex.StackTrace);

                if (Utility.ShowProgressBar())
                {
                    if (Constants.MyUser == Constants.User.PelralixPlus)
                    {
                        // The same status refresh as for a successful packet, so the loading state
                        // still moves on after a failure.
                        isRequestDownloaded = isRequest.isRequested;
                        GeneralParams.MainInstance.OnLoadingStatusChanged();
                    }

                }

            }
        }

        /// <summary>
        /// Post-processing for a completed download, run over every row of the table: FUTSTK rows
        /// get the company name from the NSEFO scrip master, and OPTIDX and OPTSTK rows have five
        /// price columns divided by 100. Other categories are left alone. This method has no catch,
        /// so an exception here, such as from an empty price cell, reaches the catch in
        /// ProcessReport.
        /// </summary>
        private void ProcessValuationCalculation()
        {
            foreach (DataRow dataRow in dtNFNetPostionReport.AsEnumerable())
            {
                string productCategory = Convert.ToString(dataRow["ProductCategory"]);
                if (productCategory != null)
                {
                    if (productCategory == "FUTSTK")
                    {
                        // The lookup uses the row's TokenNumber; a row with no scrip keeps its
                        // current company name, and a returned object that is not a DerScripMaster
                        // makes the cast throw.
                        DerScripMaster derScripMaster = (DerScripMaster)MarketData.FetchScrip("NSEFO", Convert.ToString(dataRow["TokenNumber"]));
                        if (derScripMaster == null)
                        {
                            continue;
                        }

                        // Spaces are removed from the symbol, so "ABC LTD" is stored as "ABCLTD".
                        dataRow["CompanyName"] = derScripMaster.SymbolName.Replace(" ", "");
                        continue;
                    }

                    if (productCategory == "OPTIDX" || productCategory == "OPTSTK")
                    {
                        // Each column is divided by 100 and rounded to two decimals through a
                        // formatted string: a StrikePrice of 1850050 becomes 18500.50 and 1234567
                        // becomes 12345.67. A DataRow returns DBNull rather than null for an empty
                        // cell, so an empty cell reaches Convert.ToDecimal as an empty string and
                        // throws FormatException.
                        dataRow["StrikePrice"] = (dataRow["StrikePrice"] == null) ? Convert.ToDecimal(string.Format("{0:0.00}", 0)) : Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dataRow["StrikePrice"])), 100m)));
                        dataRow["BFPrice"] = (dataRow["BFPrice"] == null) ? Convert.ToDecimal(string.Format("{0:0.00}", 0)) : Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dataRow["BFPrice"])), 100m)));
                        dataRow["BuyAvgPrice"] = (dataRow["BuyAvgPrice"] == null) ? Convert.ToDecimal(string.Format("{0:0.00}", 0)) : Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dataRow["BuyAvgPrice"])), 100m)));
                        dataRow["SellAvgPrice"] = (dataRow["SellAvgPrice"] == null) ? Convert.ToDecimal(string.Format("{0:0.00}", 0)) : Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dataRow["SellAvgPrice"])), 100m)));
                        dataRow["PremiumPrice"] = (dataRow["PremiumPrice"] == null) ? Convert.ToDecimal(string.Format("{0:0.00}", 0)) : Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dataRow["PremiumPrice"])), 100m)));
                    }
                }
            }
        }

        /// <summary>
        /// Applies an order confirmation to the table, then marks the dynderivativestopnet loading
        /// entry as loaded. ProcessAfterConfirmation catches its own exceptions, so the entry is
        /// updated even when the merge fails.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData)
        {
            try
            {
                ProcessAfterConfirmation(inData);
                GeneralParams.MainInstance.UpdateLoadingReports("dynderivativestopnet", true);
            }
            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerivativesNETException  " + e.Message);
            }

        }

        /// <summary>
        /// Builds one row from the confirmation, adds it to a copy of the table, applies the same
        /// option price scaling and FUTSTK company names as ProcessValuationCalculation to that
        /// copy, and merges the copy back under the table lock. Confirmations that arrive before
        /// any column set is known are ignored.
        /// </summary>
        private void ProcessAfterConfirmation(string[] inData)
        {
            try
            {
                lock (dtNFNetPostionReport)
                {
                    if (ReportData.NFNetPositionColumns.Fields != null)
                    {
                        // Field 12 is the client code. Only confirmations for this client are
                        // applied: the RMSID for PelralixPlus, and the LoginID for Stl without
                        // advanced orders.
                        if ((Constants.MyUser == Constants.User.PelralixPlus && Convert.ToString(inData[12]) == GeneralParams.RMSID) || (Constants.MyUser == Constants.User.Stl && !GeneralParams.UGI.IsAdvanceOrderEnabled && Convert.ToString(inData[12]) == GeneralParams.LoginID))
                        {
                            // Utility.rtrim is given the separator, the confirmation, the start
                            // index 12 and the column count minus two; its result is split on the
                            // same separator into the values of one row.
                            string CLEINT = Utility.rtrim("|", inData, 12, ReportData.NFNetPositionColumns.Fields.Length - 2);

                            // Work is done on a copy so the live table is touched only by the
                            // merge. The copy keeps the table's schema and constraints, so a row
                            // whose values break them makes Add throw; the catch logs it and the
                            // live table stays as it was.
                            DataTable dt = dtNFNetPostionReport.Copy();

                            DataRowCollection dataRows = dt.Rows;
                            // The split yields strings, which Add converts to each column's type
                            // in column order; more values than columns makes Add throw
                            // ArgumentException.
                            object[] rowValues = CLEINT.Split(Convert.ToChar("|"));
                            dataRows.Add(rowValues);

                            // The loop visits every row in the copy, the added one and those
                            // copied from the live table alike.
                            foreach (DataRow dtr in dt.AsEnumerable())
                            {
                                string productCategory = Convert.ToString(dtr["ProductCategory"]);
                                if (productCategory != null)
                                {
                                    if (productCategory == "OPTIDX" || productCategory == "OPTSTK")
                                    {
                                        // The same division by 100 to two decimals as in
                                        // ProcessValuationCalculation, with no fallback branch:
                                        // 1850050 becomes 18500.50.
                                        dtr["StrikePrice"] = Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dtr["StrikePrice"])), 100m)));
                                        dtr["BFPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dtr["BFPrice"])), 100m)));
                                        dtr["BuyAvgPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dtr["BuyAvgPrice"])), 100m)));
                                        dtr["SellAvgPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dtr["SellAvgPrice"])), 100m)));
                                        dtr["PremiumPrice"] = Convert.ToDecimal(string.Format("{0:0.00}", decimal.Divide(Convert.ToDecimal(Convert.ToString(dtr["PremiumPrice"])), 100m)));
                                        continue;
                                    }

                                    if (productCategory == "FUTSTK")
                                    {
                                        // A missing scrip leaves CompanyName as it was.
                                        DerScripMaster derScripMaster = (DerScripMaster)MarketData.FetchScrip("NSEFO", Convert.ToString(dtr["TokenNumber"]));
                                        if (derScripMaster != null)
                                        {
                                            dtr["CompanyName"] = derScripMaster.SymbolName.Replace(" ", "");
                                        }
                                    }
                                }
                            }

                            // BeginLoadData suspends notifications, index upkeep and constraints
                            // during the merge. Merge matches copied rows to live rows by primary
                            // key, overwriting their values, and appends the new row;
                            // AcceptChanges then marks every row unchanged.
                            dtNFNetPostionReport.BeginLoadData();
                            dtNFNetPostionReport.Merge(dt);
                            dtNFNetPostionReport.EndLoadData();
                            dtNFNetPostionReport.AcceptChanges();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.DebugPrint(this, "Exception in ProcessAftrConfirmation" + ex.Message + ex.StackTrace);

            }

        }

        /// <summary>
        /// Routes a price tick to the calculator for its exchange: BSEFO and NSEFO go to
        /// ProcessDerivatives, MCX and NCDEX to ProcessCommodity, NSECDS and BSECDS to
        /// ProcessCurrency. A tick from any other exchange, or with no exchange, changes nothing.
        /// ProcessCommodity and ProcessCurrency have no catch of their own, so their exceptions are
        /// logged here.
        /// </summary>
        protected override void ProcessUpdatePrice(Tick tick)
        {
            try
            {
                // With an empty table only an event is reported and no calculator runs.
                if (dtNFNetPostionReport.Rows.Count == 0)
                {
                    GeneralEvents.Reference.ReportPacketEvents(this, "NoNetPositionData");
                }
                else
                {
                    string exchange = tick.Exchange;

                    if (exchange != null)
                    {
                        if (exchange == "BSEFO" || exchange == "NSEFO")
                        {
                            ProcessDerivatives(tick);
                        }
                        else if (exchange == "MCX" || exchange == "NCDEX")
                        {
                            ProcessCommodity(tick);
                        }
                        else if (exchange == "NSECDS" || exchange == "BSECDS")
                        {
                            ProcessCurrency(tick);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerivativesNETException " + e.Message + e.StackTrace);

            }
        }

        /// <summary>
        /// Recomputes every row for the tick's token, then sums two totals over the whole table and
        /// sends them to the margin display. The totals are sent only when at least one row matched
        /// the token.
        /// </summary>
        private void ProcessDerivatives(Tick tickData)
        {
            try
            {
                decimal spreadPAndL = decimal.Zero;
                decimal spreadClosedPAndL = decimal.Zero;

                lock (dtNFNetPostionReport)
                {
                    // Select filters on TokenNumber with the token written into the expression as
                    // a quoted string literal.
                    DataRow[] dataRows = dtNFNetPostionReport.Select("TokenNumber = '" + tickData.Token + "'");

                    if (dataRows.Length != 0)
                    {
                        for (int i = 0; i < dataRows.Length; i++)
                        {
                            CalculateDerivativesPAndL(dataRows[i], tickData);
                        }

                        // The sums cover every FUTIDX and FUTSTK row in the table, not only the
                        // ones this tick changed, so each row contributes its latest stored value.
                        foreach (DataRow dr in dtNFNetPostionReport.Rows)
                        {
                            string productCategory = Convert.ToString(dr["ProductCategory"]);
                            if (productCategory == "FUTIDX" || productCategory == "FUTSTK")
                            {
                                // Only SPREAD orders count toward spreadPAndL, compared after
                                // trimming and upper-casing, so " spread " also matches.
                                if (Convert.ToString(dr["OrderType"]).Trim().ToUpper() == "SPREAD")
                                {
                                    // The casts unbox PAndL and ClosedPL as decimal and
                                    // NetQuantity as int, so those columns must have exactly those
                                    // types; any other type throws InvalidCastException, the catch
                                    // logs it and no margin update is sent.
                                    if ((decimal)dr["PAndL"] != decimal.Zero)
                                    {
                                        // A row counts when its Status is "B" with a non-zero net
                                        // quantity, or when it has another Status with a negative
                                        // net quantity: a row with Status "S" and NetQuantity 25
                                        // is left out, and one with -25 is included.
                                        if ((Convert.ToString(dr["Status"]) == "B" && (int)dr["NetQuantity"] != 0) || (Convert.ToString(dr["Status"]) != "B" && (int)dr["NetQuantity"] < 0))
                                        {
                                            spreadPAndL = decimal.Add(spreadPAndL, (decimal)dr["PAndL"]);
                                        }
                                    }
                                }
                            }

                            if (productCategory == "FUTIDX" || productCategory == "FUTSTK")
                            {
                                // ClosedPL is summed for every FUTIDX and FUTSTK row with Status
                                // "B", whether SPREAD or not.
                                if (Convert.ToString(dr["Status"]) == "B")
                                {
                                    spreadClosedPAndL = decimal.Add(spreadClosedPAndL, (decimal)dr["ClosedPL"]);
                                }
                            }
                        }

                        // Constants.IsNewReport picks between Utility.MarginUsedBySpread and the
                        // limit statement's UpdateMargin with the "SPD" tag; both receive the same
                        // two totals.
                        if (Constants.IsNewReport)
                        {
                            Utility.MarginUsedBySpread(Convert.ToDecimal(spreadPAndL.ToString()), spreadClosedPAndL);
                        }
                        else
                        {
                            GeneralParams.MainInstance.oLimitstatement.UpdateMargin(
                                               Convert.ToDecimal(spreadPAndL.ToString()), "SPD", spreadClosedPAndL);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerivativesNETSpreadException " + e.Message + e.StackTrace);
            }
        }

        /// <summary>
        /// Recomputes only the first FUTCOM row and the first OPTCOM row for the tick's token, then
        /// sums MarginUsed over all FUTCOM rows and ExposureMarginUsed over all OPTCOM rows and
        /// sends both to the commodity limit statement. Unlike ProcessDerivatives, the update is
        /// sent for every tick routed here, whether or not a row matched.
        /// </summary>
        private void ProcessCommodity(Tick tickData)
        {
            double totalMarginUsedOfFutures = 0;
            double totalMarginUsedOfOptions = 0;

            lock (dtNFNetPostionReport)
            {
                DataRow[] dataRowsFutures = dtNFNetPostionReport.Select("TokenNumber = '" + tickData.Token + "' and ProductCategory = 'FUTCOM'");
                if (dataRowsFutures.Length != 0)
                {
                    CalculateCommodityPAndL(dataRowsFutures[0], tickData);
                }

                DataRow[] dataRowsOptions = dtNFNetPostionReport.Select("TokenNumber = '" + tickData.Token + "' and ProductCategory = 'OPTCOM'");
                if (dataRowsOptions.Length != 0)
                {
                    CalculateCommodityPAndL(dataRowsOptions[0], tickData);
                }

                // Compute returns DBNull when no row matches the filter; Convert.ToString turns
                // that into an empty string, TryParse fails and the total is 0.
                bool ParseMarginUsedOnFutures = Double.TryParse(Convert.ToString(dtNFNetPostionReport.Compute("Sum(MarginUsed)", "ProductCategory = 'FUTCOM'")), out totalMarginUsedOfFutures);
                bool ParseMarginUsedOnOptions = Double.TryParse(Convert.ToString(dtNFNetPostionReport.Compute("Sum(ExposureMarginUsed)", "ProductCategory = 'OPTCOM'")), out totalMarginUsedOfOptions);

                // AcceptChanges marks the rows just rewritten, and all other rows, as unchanged
                // before the totals are passed on.
                dtNFNetPostionReport.AcceptChanges();
                GeneralParams.MainInstance.oMXLimitstatement.UpdateMargin(totalMarginUsedOfFutures, totalMarginUsedOfOptions);
            }
        }

        /// <summary>
        /// The same flow as ProcessCommodity for FUTCUR and OPTCUR rows, with
        /// CalculateCurrencyFutures and CalculateCurrencyOptions as the calculators and the
        /// currency limit object receiving the totals. With no matching rows both totals come out
        /// as 0.
        /// </summary>
        private void ProcessCurrency(Tick tickData)
        {
            double totalMarginUsedOfFutures = 0;
            double totalMarginUsedOfOptions = 0;

            lock (dtNFNetPostionReport)
            {
                DataRow[] dataRowsFutures = dtNFNetPostionReport.Select("TokenNumber = '" + tickData.Token + "' and ProductCategory = 'FUTCUR'");
                if (dataRowsFutures.Length != 0)
                {
                    CalculateCurrencyFutures(dataRowsFutures[0], tickData);
                }

                DataRow[] dataRowsOptions = dtNFNetPostionReport.Select("TokenNumber = '" + tickData.Token + "' and ProductCategory = 'OPTCUR'");
                if (dataRowsOptions.Length != 0)
                {
                    CalculateCurrencyOptions(dataRowsOptions[0], tickData);
                }

                bool ParseMarginUsedOnFutures = Double.TryParse(Convert.ToString(dtNFNetPostionReport.Compute("Sum(MarginUsed)", "ProductCategory = 'FUTCUR'")), out totalMarginUsedOfFutures);
                bool ParseMarginUsedOnOptions = Double.TryParse(Convert.ToString(dtNFNetPostionReport.Compute("Sum(ExposureMarginUsed)", "ProductCategory = 'OPTCUR'")), out totalMarginUsedOfOptions);

                dtNFNetPostionReport.AcceptChanges();
                GeneralParams.MainInstance.oNCCurrencyLimit.UpdateMargin(totalMarginUsedOfFutures, totalMarginUsedOfOptions);
            }
        }

        /// <summary>
        /// indx is not used: the live table object is returned, the same one the handlers lock and
        /// change.
        /// </summary>
        public override DataTable GetReport(int indx)
        {
            return dtNFNetPostionReport;
        }

        /// <summary>
        /// Returns -1 for a missing column; the calculators then index objectGrid with -1, which
        /// throws IndexOutOfRangeException into their catch before the row is written back.
        /// </summary>
        private int ColumnIndex(string columnName)
        {
            return dtNFNetPostionReport.Columns.IndexOf(columnName);
        }

        /// <summary>
        /// Zeroes the scratch fields before each row's calculation so the previous row's values do
        /// not carry over; bfPrice and multiplier are left for the calculators to set.
        /// </summary>
        private void ResetCalculationValues()
        {
            broughtForwardQty = 0;
            netQuantity = 0;
            overAllBuyQty = 0;
            overAllSellQty = 0;
            netOpenQuantity = 0;
            bepPrice = 0;
            buyPrice = 0;
            sellPrice = 0;
            closePrice = 0;
            pandL = 0;
            closedPAndL = 0;
            ltpPrice = 0;
            totalPAndL = 0;
            markToMarket = 0;
            openPAndL = 0;
            netMarkToMarket = 0;
        }

        /// <summary>
        /// Reads the four quantity columns through their string form. An empty cell becomes an
        /// empty string and a value such as "10.5" has a fraction; Convert.ToInt64 throws
        /// FormatException for both, which the calling calculator catches.
        /// </summary>
        private void ReadQuantitiesAndPrices(DataRow dataRow)
        {
            broughtForwardQty = Convert.ToInt64(Convert.ToString(dataRow["BFQuantity"]));
            netQuantity = Convert.ToInt64(Convert.ToString(dataRow["NetQuantity"]));
            overAllBuyQty = Convert.ToInt64(Convert.ToString(dataRow["BuyQuantity"]));
            overAllSellQty = Convert.ToInt64(Convert.ToString(dataRow["SellQuantity"]));
        }

        /// <summary>
        /// Sets bepPrice from netQuantity, the buy and sell quantities and averages, and
        /// closePrice, so those must be set first. A long or flat position no larger than the buy
        /// quantity breaks even at the buy average, and a short no larger than the sell quantity at
        /// the sell average. Otherwise the part of the position beyond those quantities is valued
        /// at closePrice and averaged in.
        /// </summary>
        private void CalculateBepPrice()
        {
            if (netQuantity >= 0)
            {
                // netQuantity 0 lands here as long as the buy quantity is not negative, giving the
                // buy average.
                if (netQuantity <= overAllBuyQty)
                {
                    bepPrice = buyPrice;
                }
                else
                {
                    // Example: buy 100 at 50, net 150, close 40 gives 100 × 50 + 50 × 40 = 7000,
                    // and when Utility.GreaterThan accepts it against zero, 7000 / 150 ≈ 46.67.
                    // Here netQuantity exceeds a non-negative buy quantity, so the divisor is at
                    // least 1.
                    decimal totalValue = decimal.Add(decimal.Multiply(Convert.ToDecimal(overAllBuyQty), buyPrice),
                                                     decimal.Multiply(Convert.ToDecimal(netQuantity - overAllBuyQty), closePrice));
                    if (Utility.GreaterThan(totalValue, decimal.Zero))
                    {
                        bepPrice = decimal.Divide(totalValue, Convert.ToDecimal(netQuantity));
                    }
                    else
                    {
                        bepPrice = decimal.Zero;
                    }
                }
            }
            else if (Math.Abs(netQuantity) <= Math.Abs(overAllSellQty))
            {
                // A short position no larger than the sell quantity uses the sell average.
                bepPrice = sellPrice;
            }
            else
            {
                // The long case mirrored with magnitudes: sell 100 at 60, net -150, close 70 gives
                // 6000 + 3500 = 9500, and 9500 / 150 ≈ 63.33.
                decimal totalValue = decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllSellQty)), sellPrice),
                                                 decimal.Multiply(Convert.ToDecimal(Math.Abs(netQuantity) - Math.Abs(overAllSellQty)), closePrice));
                if (Utility.GreaterThan(totalValue, decimal.Zero))
                {
                    bepPrice = decimal.Divide(totalValue, Convert.ToDecimal(Math.Abs(netQuantity)));
                }
                else
                {
                    bepPrice = decimal.Zero;
                }
            }
        }

        /// <summary>
        /// Recomputes one derivatives row from a tick. It works on a copy of the row's values,
        /// fills the price and P&amp;L columns, and writes them all back in one ItemArray
        /// assignment at the end, so any exception before that assignment leaves the row unchanged
        /// and is only logged.
        /// </summary>
        private void CalculateDerivativesPAndL(DataRow dataRow, Tick tickData)
        {
            object[] objectGrid = dataRow.ItemArray;
            ResetCalculationValues();
            decimal nearbyTokenltpDecimal = decimal.Zero;
            decimal closeTokenDecimal = decimal.Zero;
            try
            {
                // BFPrice is read through its string form, so an empty cell throws FormatException
                // into the outer catch and nothing is written.
                bfPrice = Convert.ToDecimal(Convert.ToString(dataRow["BFPrice"]));
                float tempTokenPrice;
                try
                {
                    // The float prices pass through their string form into decimal. A float
                    // printed in exponent form, as for very small or very large values, fails
                    // decimal.Parse, which accepts no exponent by default; the inner catch logs it
                    // and the calculation continues with that price still 0.
                    tempTokenPrice = tickData.LastTradePrice;
                    nearbyTokenltpDecimal = decimal.Parse(tempTokenPrice.ToString());
                    // The multiplier is looked up with the exchange name BSEFO and the row's field
                    // 2; a value above zero scales only the close price, not the last trade price.
                    decimal priceMultiplier = ReportServices.TokenManager.GetPriceMultiplier("BSEFO", Convert.ToString(objectGrid[2]));
                    if (priceMultiplier > decimal.Zero)
                    {
                        tempTokenPrice = tickData.ClosePrice;
                        closeTokenDecimal = decimal.Multiply(decimal.Parse(tempTokenPrice.ToString()), priceMultiplier);
                    }
                    else
                    {
                        tempTokenPrice = tickData.ClosePrice;
                        closeTokenDecimal = decimal.Parse(tempTokenPrice.ToString());
                    }
                }
                catch (Exception e)
                {
                    GeneralEvents.DebugPrint(this, "DerNETLTPException " + e.Message);
                }

                ReadQuantitiesAndPrices(dataRow);
                ltpPrice = nearbyTokenltpDecimal;
                closePrice = closeTokenDecimal;
                buyPrice = Convert.ToDecimal(Convert.ToString(dataRow["BuyAvgPrice"]));
                sellPrice = Convert.ToDecimal(Convert.ToString(dataRow["SellAvgPrice"]));

                // LTP and ClosePrice are set in the copy before anything that could throw, but
                // reach the row only with the final assignment.
                objectGrid[ColumnIndex("LTP")] = ltpPrice;
                objectGrid[ColumnIndex("ClosePrice")] = closeTokenDecimal;

                CalculateBepPrice();
                // Example: LTP 48, break-even 46 and net quantity 150 give (48 - 46) × 150 =
                // 300.00; a short of -150 at the same prices gives -300.00.
                pandL = decimal.Round(decimal.Multiply(decimal.Subtract(ltpPrice, bepPrice), Convert.ToDecimal(netQuantity)), 2);
                objectGrid[ColumnIndex("PAndL")] = pandL.ToString();

                // MTM values the brought-forward quantity at the move from BFPrice to the close:
                // close 40, BFPrice 38 and 50 carried give 100.00. A brought-forward quantity of 0
                // always gives 0.
                markToMarket = decimal.Round(decimal.Multiply(decimal.Subtract(closePrice, bfPrice), Convert.ToDecimal(broughtForwardQty)), 2);
                objectGrid[ColumnIndex("MTM")] = markToMarket.ToString();

                // Only a positive brought-forward quantity takes this branch; zero and negative
                // values take the else branch.
                if (broughtForwardQty > 0)
                {
                    // netOpenQuantity comes from Utility.Subtract applied to |bf + buy| and
                    // |sell|.
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty + overAllBuyQty), Math.Abs(overAllSellQty));

                    // This test uses netOpenQuantity without Math.Abs, so a negative value whose
                    // magnitude is at least the brought-forward quantity matches neither branch
                    // and closedPAndL keeps the zero set by ResetCalculationValues.
                    if (netOpenQuantity >= Math.Abs(broughtForwardQty))
                    {
                        // Sells at their average, less the carried quantity at close and the rest
                        // at the buy average: netOpen 80, bf 50, sell 45, close 40 and buy 42 give
                        // 3600 - (2000 + 1260) = 340.00.
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), sellPrice),
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), buyPrice))), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        // With netOpen 20, sell quantity 30 at 45 and close 40: 30 × 45 - 20 × 40
                        // = 550.00.
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllSellQty)), sellPrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice)), 2);
                    }

                    // OpenPL is zero when netOpenQuantity is above the carried quantity or MTM is
                    // zero; otherwise the carried part no longer open is valued at the close move,
                    // unrounded: bf 50, netOpen 20, close 40 and BFPrice 38 give 30 × 2 = 60.
                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = decimal.Zero;
                    }
                    else
                    {
                        openPAndL = decimal.Multiply(Convert.ToDecimal(broughtForwardQty - netOpenQuantity), decimal.Subtract(closePrice, bfPrice));
                    }
                }
                else
                {
                    // For a zero or negative carried quantity, netOpenQuantity comes from
                    // Utility.Subtract applied to |bf| + |sell| and |buy|.
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty) + Math.Abs(overAllSellQty), Math.Abs(overAllBuyQty));

                    // With nothing brought forward the carried magnitude is 0, so this branch
                    // always applies, and MTM is 0, so OpenPL is 0 as well.
                    if (Math.Abs(netOpenQuantity) >= Math.Abs(broughtForwardQty))
                    {
                        // Example with nothing carried: netOpen 30, sell 45 and buy 40 give (0 +
                        // 30 × 45) - 30 × 40 = 150.00.
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), sellPrice)),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), buyPrice)), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        // With netOpen 20 at close 40 and buy quantity 30 at 42: 800 - 1260 =
                        // -460.00.
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllBuyQty)), buyPrice)), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = decimal.Zero;
                    }
                    else
                    {
                        // A short carry uses |BFPrice| - |close|: bf -50, netOpen 20, BFPrice 38
                        // and close 40 give 30 × (38 - 40) = -60.
                        openPAndL = decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty) - Math.Abs(netOpenQuantity)),
                                                     decimal.Subtract(Math.Abs(bfPrice), Math.Abs(closePrice)));
                    }
                }

                objectGrid[ColumnIndex("OpenPL")] = openPAndL.ToString();
                // NetMTM takes the open part out of MTM: MTM 100 and OpenPL 60 give 40.
                netMarkToMarket = decimal.Subtract(markToMarket, openPAndL);
                objectGrid[ColumnIndex("NetMTM")] = netMarkToMarket.ToString();

                objectGrid[ColumnIndex("ClosedPL")] = closedPAndL.ToString();
                // TotalPL adds the closed result: NetMTM 40 and ClosedPL 550 give 590.00.
                totalPAndL = decimal.Round(decimal.Add(netMarkToMarket, closedPAndL), 2);
                objectGrid[ColumnIndex("TotalPL")] = totalPAndL.ToString();

                // UnrealisedPL reads PAndL back from the copy, where it was stored as a string,
                // and adds OpenPL: 300 and 60 give 360.00.
                decimal unrealisedPAndL = decimal.Round(decimal.Add(Convert.ToDecimal(Convert.ToString(objectGrid[ColumnIndex("PAndL")])), openPAndL), 2);
                objectGrid[ColumnIndex("UnrealisedPL")] = unrealisedPAndL.ToString();
                // BuyValue and SellValue are quantity times average price, 100 at 50 giving 5000,
                // with no lot factor in this calculation.
                objectGrid[ColumnIndex("BuyValue")] = decimal.Multiply(Convert.ToDecimal(overAllBuyQty), buyPrice);
                objectGrid[ColumnIndex("SellValue")] = decimal.Multiply(Convert.ToDecimal(overAllSellQty), sellPrice);

                // This assignment converts each value to its column's type; a value the column
                // cannot take throws into the catch below.
                dataRow.ItemArray = objectGrid;
            }

            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerNETException " + e.Message + " ," + e.StackTrace);

            }

        }

        /// <summary>
        /// Commodity version of the row calculation: the derivatives formulas scaled by the scrip's
        /// lot multiplier, a last trade price of zero or less replaced by the close, and no
        /// close-price multiplier. The row is rewritten only when both arguments are non-null and a
        /// CommScripMaster is found.
        /// </summary>
        private void CalculateCommodityPAndL(DataRow dataRow, Tick tickData)
        {
            if (dataRow == null || tickData == null)
            {
                return;
            }

            object[] objectGrid = dataRow.ItemArray;
            ResetCalculationValues();
            decimal nearbyTokenltpDecimal = decimal.Zero;
            decimal closeTokenDecimal = decimal.Zero;
            try
            {
                bfPrice = Convert.ToDecimal(Convert.ToString(dataRow["BFPrice"]));
                float tempTokenPrice;
                try
                {
                    tempTokenPrice = tickData.LastTradePrice;
                    nearbyTokenltpDecimal = decimal.Parse(tempTokenPrice.ToString());
                    tempTokenPrice = tickData.ClosePrice;
                    closeTokenDecimal = decimal.Parse(tempTokenPrice.ToString());
                }
                catch (Exception e)
                {
                    GeneralEvents.DebugPrint(this, "DerNETTickException " + e.Message);
                }

                ReadQuantitiesAndPrices(dataRow);
                ltpPrice = nearbyTokenltpDecimal;
                closePrice = closeTokenDecimal;
                buyPrice = Convert.ToDecimal(Convert.ToString(dataRow["BuyAvgPrice"]));
                sellPrice = Convert.ToDecimal(Convert.ToString(dataRow["SellAvgPrice"]));

                // A tick with no last trade price above zero is valued at the close, so PAndL then
                // uses ClosePrice in place of LTP.
                if (ltpPrice > decimal.Zero)
                {
                    objectGrid[ColumnIndex("LTP")] = ltpPrice;
                }
                else
                {
                    objectGrid[ColumnIndex("LTP")] = closeTokenDecimal;
                    ltpPrice = closeTokenDecimal;
                }
                objectGrid[ColumnIndex("ClosePrice")] = closeTokenDecimal;

                // The scrip master is looked up by the tick's exchange and the row's token; if
                // none is found, or it is not a CommScripMaster, the method returns without
                // writing anything to the row.
                CommScripMaster commScripMaster = Utility.GetScripMaster(tickData.Exchange, Convert.ToString(dataRow["TokenNumber"])) as CommScripMaster;
                if (commScripMaster == null)
                {
                    return;
                }

                // lotMultiplier scales PAndL, MTM and OpenPL here and ClosedPL further down: (48 -
                // 46) × 150 × 10 = 3000.00 for a multiplier of 10.
                decimal lotMultiplier = Convert.ToDecimal(commScripMaster.Multiplier.ToString());

                CalculateBepPrice();
                pandL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(ltpPrice, bepPrice), Convert.ToDecimal(netQuantity)), lotMultiplier), 2);
                objectGrid[ColumnIndex("PAndL")] = pandL.ToString();

                markToMarket = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(closePrice, bfPrice), Convert.ToDecimal(broughtForwardQty)), lotMultiplier), 2);
                objectGrid[ColumnIndex("MTM")] = markToMarket.ToString();

                if (broughtForwardQty > 0)
                {
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty + overAllBuyQty), Math.Abs(overAllSellQty));

                    // In this branch the first closed formula is unrounded and the second is
                    // rounded; both are multiplied by lotMultiplier and rounded to two decimals
                    // further down.
                    if (netOpenQuantity >= Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), sellPrice),
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), buyPrice)));
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllSellQty)), sellPrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice)), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = 0.00m;
                    }
                    else
                    {
                        openPAndL = decimal.Round(decimal.Multiply(decimal.Multiply(Convert.ToDecimal(broughtForwardQty - netOpenQuantity),
                                                                                    decimal.Subtract(closePrice, bfPrice)), lotMultiplier), 2);
                    }
                }
                else
                {
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty) + Math.Abs(overAllSellQty), Math.Abs(overAllBuyQty));

                    if (Math.Abs(netOpenQuantity) >= Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), sellPrice)),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), buyPrice)), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllBuyQty)), buyPrice)), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = 0.00m;
                    }
                    else
                    {
                        openPAndL = decimal.Round(decimal.Multiply(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty) - Math.Abs(netOpenQuantity)),
                                                                                    decimal.Subtract(Math.Abs(bfPrice), Math.Abs(closePrice))), lotMultiplier), 2);
                    }
                }

                objectGrid[ColumnIndex("OpenPL")] = openPAndL.ToString();
                netMarkToMarket = decimal.Subtract(markToMarket, openPAndL);
                objectGrid[ColumnIndex("NetMTM")] = netMarkToMarket.ToString();

                // ClosedPL is scaled only here: 340 with a multiplier of 10 gives 3400.00, stored
                // as a decimal rather than a string.
                decimal closedPAndLValue = decimal.Round(decimal.Multiply(closedPAndL, lotMultiplier), 2);
                objectGrid[ColumnIndex("ClosedPL")] = closedPAndLValue;
                totalPAndL = decimal.Round(decimal.Add(netMarkToMarket, closedPAndLValue), 2);
                objectGrid[ColumnIndex("TotalPL")] = totalPAndL.ToString();

                decimal unrealisedPAndL = decimal.Round(decimal.Add(Convert.ToDecimal(Convert.ToString(objectGrid[ColumnIndex("PAndL")])), openPAndL), 2);
                objectGrid[ColumnIndex("UnrealisedPL")] = unrealisedPAndL.ToString();
                // BuyValue and SellValue include the multiplier: 100 at 50 with multiplier 10 give
                // 50000.
                objectGrid[ColumnIndex("BuyValue")] = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(overAllBuyQty), buyPrice), Convert.ToDecimal(commScripMaster.Multiplier));
                objectGrid[ColumnIndex("SellValue")] = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(overAllSellQty), sellPrice), Convert.ToDecimal(commScripMaster.Multiplier));

                dataRow.ItemArray = objectGrid;
            }

            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerNETCommodityException " + e.Message + " ," + e.StackTrace);

            }

        }

        /// <summary>
        /// Currency futures version: the derivatives formulas with the CurrencyScripMaster's lot
        /// multiplier folded into PAndL, MTM, ClosedPL and OpenPL, and multiplier from
        /// ClosePriceMultipler scaling the displayed PAndL and ClosedPL. LTP and ClosePrice are
        /// stored as text with two decimals, and the P&amp;L columns as text with four.
        /// </summary>
        private void CalculateCurrencyFutures(DataRow dataRow, Tick tickData)
        {
            object[] objectGrid = dataRow.ItemArray;
            ResetCalculationValues();
            decimal nearbyTokenltpDecimal = decimal.Zero;
            decimal closeTokenDecimal = decimal.Zero;
            multiplier = decimal.One;
            try
            {
                float tempTokenPrice;
                try
                {
                    bfPrice = Convert.ToDecimal(Convert.ToString(dataRow["BFPrice"]));
                    tempTokenPrice = tickData.LastTradePrice;
                    nearbyTokenltpDecimal = decimal.Parse(tempTokenPrice.ToString());
                    tempTokenPrice = tickData.ClosePrice;
                    closeTokenDecimal = decimal.Parse(tempTokenPrice.ToString());
                }
                catch (Exception e)
                {
                    GeneralEvents.DebugPrint(this, "DerNETTickException " + e.Message);
                }

                ReadQuantitiesAndPrices(dataRow);
                ltpPrice = nearbyTokenltpDecimal;
                closePrice = closeTokenDecimal;
                buyPrice = Convert.ToDecimal(Convert.ToString(dataRow["BuyAvgPrice"]));
                sellPrice = Convert.ToDecimal(Convert.ToString(dataRow["SellAvgPrice"]));

                // Formatting to two decimals affects only the stored text; ltpPrice and closePrice
                // keep full precision for the formulas below.
                objectGrid[ColumnIndex("LTP")] = string.Format("{0:0.00}", ltpPrice);
                objectGrid[ColumnIndex("ClosePrice")] = string.Format("{0:0.00}", closeTokenDecimal);

                // The scrip master is looked up by the tick's exchange and token, not the row's; a
                // returned object of another type makes the cast throw into the catch.
                CurrencyScripMaster currencyScripMaster = (CurrencyScripMaster)Utility.GetScripMaster(tickData.Exchange, tickData.Token);

                // Tables without a ClosePriceMultipler column keep multiplier at 1, so the
                // displayed values equal the computed ones.
                if (dataRow.Table.Columns.Contains("ClosePriceMultipler"))
                {
                    multiplier = Convert.ToDecimal(Convert.ToString(dataRow["ClosePriceMultipler"]));
                    objectGrid[ColumnIndex("ClosePriceMultipler")] = decimal.Divide(multiplier, 10000m);
                }
                else
                {
                    multiplier = decimal.One;
                }

                // With no scrip master the method returns before the final assignment, so none of
                // the values set above reach the row.
                if (currencyScripMaster == null)
                {
                    return;
                }

                decimal lotMultiplier = Convert.ToDecimal(currencyScripMaster.Multiplier.ToString());

                CalculateBepPrice();
                pandL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(ltpPrice, bepPrice), Convert.ToDecimal(netQuantity)), lotMultiplier), 2);
                // pandL is rounded before it is scaled: 300.00 with multiplier 2 is shown as
                // 600.0000.
                objectGrid[ColumnIndex("PAndL")] = string.Format("{0:0.0000}", decimal.Multiply(pandL, multiplier));

                // MTM is scaled by the lot multiplier but not by multiplier.
                markToMarket = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(closePrice, bfPrice), Convert.ToDecimal(broughtForwardQty)), lotMultiplier), 2);
                objectGrid[ColumnIndex("MTM")] = markToMarket.ToString();

                if (broughtForwardQty > 0)
                {
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty + overAllBuyQty), Math.Abs(overAllSellQty));

                    if (netOpenQuantity >= Math.Abs(broughtForwardQty))
                    {
                        // The closed formulas are the derivatives ones multiplied by lotMultiplier
                        // before rounding: 340 with a lot multiplier of 1000 gives 340000.00.
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), sellPrice),
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), buyPrice))), lotMultiplier), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllSellQty)), sellPrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice)), lotMultiplier), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = decimal.Zero;
                    }
                    else
                    {
                        openPAndL = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(broughtForwardQty - netOpenQuantity),
                                                                      decimal.Subtract(closePrice, bfPrice)), lotMultiplier);
                    }
                }
                else
                {
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty) + Math.Abs(overAllSellQty), Math.Abs(overAllBuyQty));

                    if (Math.Abs(netOpenQuantity) >= Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Subtract(
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), sellPrice)),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), buyPrice)), lotMultiplier), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllBuyQty)), buyPrice)), lotMultiplier), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = decimal.Zero;
                    }
                    else
                    {
                        openPAndL = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty) - Math.Abs(netOpenQuantity)),
                                                                      decimal.Subtract(Math.Abs(bfPrice), Math.Abs(closePrice))), lotMultiplier);
                    }
                }

                objectGrid[ColumnIndex("OpenPL")] = openPAndL.ToString();
                netMarkToMarket = decimal.Subtract(markToMarket, openPAndL);
                objectGrid[ColumnIndex("NetMTM")] = netMarkToMarket.ToString();

                // ClosedPL is scaled by multiplier and enters TotalPL in that scaled form, while
                // NetMTM is not scaled.
                decimal closedPAndLValue = decimal.Multiply(closedPAndL, multiplier);
                objectGrid[ColumnIndex("ClosedPL")] = string.Format("{0:0.0000}", closedPAndLValue);
                totalPAndL = decimal.Round(decimal.Add(netMarkToMarket, closedPAndLValue), 2);
                objectGrid[ColumnIndex("TotalPL")] = string.Format("{0:0.0000}", totalPAndL);
                // UnrealisedPL reads back the scaled PAndL text and adds the unscaled OpenPL.
                objectGrid[ColumnIndex("UnrealisedPL")] = string.Format("{0:0.0000}", decimal.Round(decimal.Add(Convert.ToDecimal(Convert.ToString(objectGrid[ColumnIndex("PAndL")])), openPAndL), 2));
                // BuyValue and SellValue use currencyScripMaster.Multiplier, the same value
                // lotMultiplier was taken from.
                objectGrid[ColumnIndex("BuyValue")] = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(overAllBuyQty), buyPrice), Convert.ToDecimal(currencyScripMaster.Multiplier));
                objectGrid[ColumnIndex("SellValue")] = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(overAllSellQty), sellPrice), Convert.ToDecimal(currencyScripMaster.Multiplier));

                dataRow.ItemArray = objectGrid;
            }

            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerNETCurrencyFutException " + e.Message + " ," + e.StackTrace);

            }

        }

        /// <summary>
        /// Currency options version: like CalculateCurrencyFutures, except that every P&amp;L
        /// figure is also multiplied by the scrip's LotSize and the scrip lookup comes after the
        /// ClosePriceMultipler step.
        /// </summary>
        private void CalculateCurrencyOptions(DataRow dataRow, Tick tickData)
        {
            object[] objectGrid = dataRow.ItemArray;
            ResetCalculationValues();
            decimal nearbyTokenltpDecimal = decimal.Zero;
            decimal closeTokenDecimal = decimal.Zero;
            multiplier = decimal.One;
            try
            {
                float tempTokenPrice;
                try
                {
                    bfPrice = Convert.ToDecimal(Convert.ToString(dataRow["BFPrice"]));
                    tempTokenPrice = tickData.LastTradePrice;
                    nearbyTokenltpDecimal = decimal.Parse(tempTokenPrice.ToString());
                    tempTokenPrice = tickData.ClosePrice;
                    closeTokenDecimal = decimal.Parse(tempTokenPrice.ToString());
                }
                catch (Exception e)
                {
                    GeneralEvents.DebugPrint(this, "DerNETTickException " + e.Message);
                }

                ReadQuantitiesAndPrices(dataRow);
                ltpPrice = nearbyTokenltpDecimal;
                closePrice = closeTokenDecimal;
                buyPrice = Convert.ToDecimal(Convert.ToString(dataRow["BuyAvgPrice"]));
                sellPrice = Convert.ToDecimal(Convert.ToString(dataRow["SellAvgPrice"]));

                objectGrid[ColumnIndex("LTP")] = string.Format("{0:0.00}", ltpPrice);
                objectGrid[ColumnIndex("ClosePrice")] = string.Format("{0:0.00}", closeTokenDecimal);

                if (dataRow.Table.Columns.Contains("ClosePriceMultipler"))
                {
                    multiplier = Convert.ToDecimal(Convert.ToString(dataRow["ClosePriceMultipler"]));
                    objectGrid[ColumnIndex("ClosePriceMultipler")] = decimal.Divide(multiplier, 10000m);
                }
                else
                {
                    multiplier = decimal.One;
                }

                CurrencyScripMaster currencyScripMaster = (CurrencyScripMaster)Utility.GetScripMaster(tickData.Exchange, tickData.Token);
                if (currencyScripMaster == null)
                {
                    return;
                }

                decimal lotMultiplier = Convert.ToDecimal(currencyScripMaster.Multiplier.ToString());
                // lotSize and lotMultiplier both scale the figures: (48 - 46) × 150 × 100 × 1 =
                // 30000.00 for lot size 100 and lot multiplier 1.
                decimal lotSize = Convert.ToDecimal(currencyScripMaster.LotSize);

                CalculateBepPrice();
                pandL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Multiply(decimal.Subtract(ltpPrice, bepPrice), Convert.ToDecimal(netQuantity)), lotSize), lotMultiplier), 2);
                objectGrid[ColumnIndex("PAndL")] = string.Format("{0:0.0000}", decimal.Multiply(pandL, multiplier));

                // MTM applies lot size and lot multiplier to the price move before the carried
                // quantity: (40 - 38) × 100 × 1 × 50 = 10000.00.
                markToMarket = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Multiply(decimal.Subtract(closePrice, bfPrice), lotSize), lotMultiplier), Convert.ToDecimal(broughtForwardQty)), 2);
                objectGrid[ColumnIndex("MTM")] = markToMarket.ToString();

                if (broughtForwardQty > 0)
                {
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty + overAllBuyQty), Math.Abs(overAllSellQty));

                    if (netOpenQuantity >= Math.Abs(broughtForwardQty))
                    {
                        // The closed formulas match the futures ones with lotSize as an extra
                        // factor.
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), sellPrice),
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), buyPrice))), lotSize), lotMultiplier), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllSellQty)), sellPrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice)), lotSize), lotMultiplier), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = decimal.Zero;
                    }
                    else
                    {
                        openPAndL = decimal.Multiply(decimal.Multiply(decimal.Multiply(Convert.ToDecimal(broughtForwardQty - netOpenQuantity),
                                                                                       decimal.Subtract(closePrice, bfPrice)), lotSize), lotMultiplier);
                    }

                    // In this version OpenPL and NetMTM are written inside each branch rather than
                    // after both.
                    objectGrid[ColumnIndex("OpenPL")] = openPAndL.ToString();
                    netMarkToMarket = decimal.Multiply(decimal.Subtract(markToMarket, openPAndL), lotMultiplier);
                    objectGrid[ColumnIndex("NetMTM")] = netMarkToMarket.ToString();
                }
                else
                {
                    netOpenQuantity = Utility.Subtract(Math.Abs(broughtForwardQty) + Math.Abs(overAllSellQty), Math.Abs(overAllBuyQty));

                    if (Math.Abs(netOpenQuantity) >= Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(
                            decimal.Add(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty)), closePrice),
                                        decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity) - Math.Abs(broughtForwardQty)), sellPrice)),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), buyPrice)), lotSize), lotMultiplier), 2);
                    }
                    else if (Math.Abs(netOpenQuantity) < Math.Abs(broughtForwardQty))
                    {
                        closedPAndL = decimal.Round(decimal.Multiply(decimal.Multiply(decimal.Subtract(
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(netOpenQuantity)), closePrice),
                            decimal.Multiply(Convert.ToDecimal(Math.Abs(overAllBuyQty)), buyPrice)), lotSize), lotMultiplier), 2);
                    }

                    if (netOpenQuantity > Math.Abs(broughtForwardQty) || markToMarket == decimal.Zero)
                    {
                        openPAndL = decimal.Zero;
                    }
                    else
                    {
                        openPAndL = decimal.Multiply(decimal.Multiply(decimal.Multiply(Convert.ToDecimal(Math.Abs(broughtForwardQty) - Math.Abs(netOpenQuantity)),
                                                                                       decimal.Subtract(Math.Abs(bfPrice), Math.Abs(closePrice))), lotSize), lotMultiplier);
                    }

                    objectGrid[ColumnIndex("OpenPL")] = openPAndL.ToString();
                    netMarkToMarket = decimal.Subtract(markToMarket, openPAndL);
                    objectGrid[ColumnIndex("NetMTM")] = netMarkToMarket.ToString();
                }

                // As in the futures version, ClosedPL is scaled by multiplier and TotalPL adds it
                // to NetMTM.
                decimal closedPAndLValue = decimal.Multiply(closedPAndL, multiplier);
                objectGrid[ColumnIndex("ClosedPL")] = string.Format("{0:0.0000}", closedPAndLValue);
                totalPAndL = decimal.Round(decimal.Add(netMarkToMarket, closedPAndLValue), 2);
                objectGrid[ColumnIndex("TotalPL")] = string.Format("{0:0.0000}", totalPAndL);
                objectGrid[ColumnIndex("UnrealisedPL")] = string.Format("{0:0.0000}", decimal.Round(decimal.Add(Convert.ToDecimal(Convert.ToString(objectGrid[ColumnIndex("PAndL")])), openPAndL), 2));
                objectGrid[ColumnIndex("BuyValue")] = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(overAllBuyQty), buyPrice), Convert.ToDecimal(currencyScripMaster.Multiplier));
                objectGrid[ColumnIndex("SellValue")] = decimal.Multiply(decimal.Multiply(Convert.ToDecimal(overAllSellQty), sellPrice), Convert.ToDecimal(currencyScripMaster.Multiplier));

                dataRow.ItemArray = objectGrid;
            }

            catch (Exception e)
            {
                GeneralEvents.DebugPrint(this, "DerNETCurrencyOptException " + e.Message + " ," + e.StackTrace);

            }

        }

        /// <summary>
        /// Replays the packets queued before the column packet through ProcessGridChange, in
        /// arrival order, while holding the queue's lock, so other threads wait to queue a packet
        /// until the replay ends. The finally block clears the queue whether or not the replay
        /// succeeds, so packets after a failing one are not replayed.
        /// </summary>
        private void ProcessBeforConfirmation()
        {
            lock (indexDerivativeNetpostionCommingInBetweenOrderconfirmation)
            {
                try
                {
                    // The foreach runs over the list itself, so the list must not change during
                    // the replay; the lock keeps other threads from adding to it.
                    foreach (string[] data in indexDerivativeNetpostionCommingInBetweenOrderconfirmation)
                    {
                        ProcessGridChange(data);
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.DebugPrint(this, "DerivativesCommoditiesNetPosExceptionindexin between confirmationgridconfirmation Data --" + ex.Message + " ," + ex.StackTrace);
                }
                finally
                {
                    if (indexDerivativeNetpostionCommingInBetweenOrderconfirmation != null)
                    {
                        indexDerivativeNetpostionCommingInBetweenOrderconfirmation.Clear();
                    }
                }
            }

        }
    }
}
