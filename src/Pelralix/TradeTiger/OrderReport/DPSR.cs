/*
 * Parses DPSR report packets from the server into the dtDPSRReport table, keeps that table's
 * price-derived columns and news indicator current, and subscribes its scrips for market data.
 * ProcessReport reads each packet from field 9 and ends a record at the field that holds char 17.
 * It adds rows keyed by scrip code and exchange segment and keeps a record count across packets.
 * When that count reaches the header's total, PrintData recomputes every row and subscribes the
 * scrips, and completion is signalled. Confirmations replace one row, UpdateDpsrValue recomputes
 * one row from a new last traded price, and UpdateMKTNews stores the news lists that must be set
 * before DynamicUpdateMKTNews can put any letter in the indicator.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.DataModel;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Report handler for DPSR packets; its rows live in dtDPSRReport, which GetReport hands out
    /// directly, so the parsing, price and news methods here all read or change that one table.
    /// </summary>
    public class DPSR : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly DPSR OBJDPSrmasterholder = new DPSR();

        /// <summary>
        /// Four news lists, set by UpdateNewsHash and read by CheckNewsModule; each stays null
        /// until a dictionary carrying its module key arrives, and a null list adds nothing to a
        /// row's news indicator.
        /// </summary>
        private List<MarketWatchItem> marketNewsMarketWatchItems = null;
        private List<MarketWatchItem> highLowMarketWatchItems = null;
        private List<MarketWatchItem> priceshockersPriceFreezeMarketWatchItems = null;
        private List<MarketWatchItem> fullRangePriceRangeMarketWatchItems = null;

        public DPSR()
        {
        }

        /// <summary>
        /// This method handles DPSR report message from server.
        /// </summary>
        /// <param name="fetchData">List of values from message which we get from server</param>
        protected override void ProcessReport(string[] fetchData)
        {
            // Declared outside the try so the catch block can put the header text in its error
            // message, or an empty string when the failure came before the header was read.
            OrderReportHeader header = null;

            try
            {
                // Reset on each packet; the parse below sets it to 9 and then moves it past each
                // record so the second pass knows where to resume.
                dataColumnNunmberStart = 0;
                header = OrderReportHelper.GetOrderReportHeader(fetchData);
                // Clearing rowData keeps its Count equal to the field count of this packet's first
                // NSE record, which is later added to dataColumnNunmberStart.
                rowData.Clear();

                object[] tempValues = null;
                object[] tempStockValues = null;

                //Getting number of records in this packet
                int packetRecordCount = Convert.ToInt32(header.GetRecordCount());

                //GetTotalRecords
                int noOfRecords = Convert.ToInt32(header.GetTotalRecords());

                // A response equal to Constants.ArrowUp carries no records: the request is marked
                // as sent, a new DPSR request is issued, and the packet is neither parsed nor
                // counted toward the total.
                if (Convert.ToString(header.GetResponseAsStr()) == Constants.ArrowUp)
                {
                    isRequestDownloaded = PreRequest.isRequest.isRequested;
                    ReportData.Current.DPSRRequest();
                    return;
                }

                //signifies that data is recieved in chunks and not in single packet
                totalCrntRecdCountNCDpsr = totalCrntRecdCountNCDpsr + packetRecordCount;
                // The running sum lives across calls so chunked replies add up, e.g. packets of
                // 20, 20 and 5 records against a total of 45 give 20, 40, 45; a packet is parsed
                // only while the sum stays at or below the total.
                if (totalCrntRecdCountNCDpsr <= noOfRecords)
                {
                    // Field 9 picks the path: NSE packets send their first record through rowData
                    // and ProcessDPSRData, while any other value is parsed record by record into
                    // tempValues here.
                    if (fetchData[9] == "NSE")
                    {
                        #region NSE DPSR Records Processing
                        ////Starting Column Number from Data to be read for the actual data...
                        dataColumnNunmberStart = 9;
                        // recordcount counts the fields of the first record; the loop stops at the
                        // first field holding char 17, which marks the end of a record.
                        recordcount = 0;
                        //Data from index 9 to (fetchData.Length - 1)
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            if (fetchData[i].IndexOf((char)17) < 0)
                            {
                                //position to be in this order
                                rowData.Add(Convert.ToString(fetchData[i]));
                                recordcount++;
                            }
                            else
                            {
                                // Remove deletes the char 17 and the two characters after it; if
                                // fewer than two follow, Remove throws and the outer catch resets
                                // the running count.
                                string strfetchDataI = fetchData[i].Remove(fetchData[i].IndexOf((char)17), 3);
                                //position to be in this order
                                rowData.Add(strfetchDataI);
                                recordcount++;
                                // ProcessDPSRData gets the whole first record once its closing
                                // field is read, and OnReportReceived then raises the DPSR notice;
                                // neither runs for later records in this packet.
                                reportDataHelper.ProcessDPSRData(rowData);
                                this.OnReportReceived("DPSR");

                                // This points the second pass past the first record: a first
                                // record in fields 9 to 13 gives rowData.Count 5, so the second
                                // pass starts at field 14.
                                dataColumnNunmberStart += Convert.ToInt32(rowData.Count);
                                break;
                            }
                        }
                        #endregion
                    }
                    else if (fetchData[9] != "NSE")
                    {
                        #region BSE DPSR Records processing
                        int cnt = 0;
                        dataColumnNunmberStart = 9;
                        // Each record fills slots of an array sized by RecievedResponse.Length; a
                        // record with more fields than that overruns tempValues and the outer
                        // catch handles the exception.
                        recordcount = reportDataHelper.RecievedResponse.Length;
                        // Allocated once per packet and refilled from slot 0 after each record
                        // end.
                        tempValues = new object[reportDataHelper.RecievedResponse.Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {
                            // A field without char 17 fills the next slot; an empty one is stored
                            // as Constants.NOT_AVAILABLE so each filled cell has a value.
                            if (fetchData[i].IndexOf((char)17) < 0)
                            {
                                //position to be in this order
                                if (!ReportUtil.IsEmpty(Convert.ToString(fetchData[i])))
                                {
                                    tempValues[cnt] = Convert.ToString(fetchData[i]);
                                }
                                else
                                {
                                    tempValues[cnt] = Constants.NOT_AVAILABLE;
                                }
                                cnt++;
                            }
                            else
                            {

                                string fetchDataI = fetchData[i].Remove(fetchData[i].IndexOf((char)17), 3);
                                //position to be in this order
                                if (!ReportUtil.IsEmpty(fetchDataI))
                                {
                                    tempValues[cnt] = Convert.ToString(fetchDataI);
                                }
                                else
                                {
                                    tempValues[cnt] = Constants.NOT_AVAILABLE;
                                }
                                cnt++;

                                // The slot index restarts for the next record and the resume
                                // position moves by the fixed record width, so after k records it
                                // is 9 plus k times RecievedResponse.Length.
                                cnt = 0;
                                dataColumnNunmberStart += recordcount;

                                // Rows are added under a lock on the table because PrintData
                                // iterates the same table under the same lock.
                                lock (dtDPSRReport)
                                {
                                    //BSE need not copy 
                                    switch (reportDataHelper.Investor)
                                    {
                                        case Constants.User.C:
                                            // Contains searches the table's primary key with slot
                                            // 2 and slot 3, so a scrip already in the table, from
                                            // this packet or an earlier one, is not added twice;
                                            // investor C also requires slot 0 to equal its own
                                            // ClientCode.
                                            if (!dtDPSRReport.Rows.Contains(new object[] { tempValues[2].ToString(), tempValues[3].ToString() }))
                                            {
                                                if (tempValues[0].ToString() == reportDataHelper.ClientCode)
                                                {
                                                    dtDPSRReport.Rows.Add(tempValues);//ScripCode = 2 and ExchangSgmtName = 3
                                                }
                                            }
                                            break;
                                        // Other investor types add every new key whatever client
                                        // code slot 0 holds.
                                        default:
                                            if (!dtDPSRReport.Rows.Contains(new object[] { tempValues[2].ToString(), tempValues[3].ToString() }))
                                            {
                                                dtDPSRReport.Rows.Add(tempValues);//ScripCode = 2 and ExchangSgmtName = 3
                                            }
                                            break;
                                    }
                                }


                            }


                        }

                        #endregion
                    }


                    ///////////////LAST PACKET
                    recordcount = reportDataHelper.RecievedResponse.Length;
                    // The second pass resumes at dataColumnNunmberStart: for NSE that is the field
                    // after the first record, so the remaining records reach the table here;
                    // otherwise it is where the first pass stopped, and the duplicate check keeps
                    // rows already added from being added again.
                    tempStockValues = new object[reportDataHelper.RecievedResponse.Length];
                    int count1 = 0;
                    for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                    {
                        if (fetchData[i].IndexOf((char)17) < 0)
                        {
                            //position to be in this order
                            if (!ReportUtil.IsEmpty(Convert.ToString(fetchData[i])))
                            {
                                tempStockValues[count1] = Convert.ToString(fetchData[i]);
                            }
                            else
                            {
                                tempStockValues[count1] = Constants.NOT_AVAILABLE;
                            }
                            count1++;
                        }
                        else
                        {
                            string fetchDataI = fetchData[i].Remove(fetchData[i].IndexOf((char)17), 3);
                            //position to be in this order
                            if (!ReportUtil.IsEmpty(fetchDataI))
                            {
                                tempStockValues[count1] = Convert.ToString(fetchDataI);
                            }
                            else
                            {
                                tempStockValues[count1] = Constants.NOT_AVAILABLE;
                            }
                            count1++;

                            // Same restart of the slot index and advance of the resume position as
                            // in the first pass.
                            count1 = 0;
                            dataColumnNunmberStart += recordcount;

                            lock (dtDPSRReport)
                            {
                                //BSE need not copy 
                                switch (reportDataHelper.Investor)
                                {
                                    case Constants.User.C:
                                        if (!dtDPSRReport.Rows.Contains(new object[] { tempStockValues[2].ToString(), tempStockValues[3].ToString() }))
                                        {
                                            if (tempStockValues[0].ToString() == reportDataHelper.ClientCode)
                                            {
                                                dtDPSRReport.Rows.Add(tempStockValues);//ScripCode = 2 and ExchangSgmtName = 3
                                            }

                                        }
                                        break;
                                    default:

                                        if (!dtDPSRReport.Rows.Contains(new object[] { tempStockValues[2].ToString(), tempStockValues[3].ToString() }))
                                        {
                                            dtDPSRReport.Rows.Add(tempStockValues);//ScripCode = 2 and ExchangSgmtName = 3
                                        }
                                        break;
                                }
                            }


                        }
                    }
                    ///////////////END OF LAST PACKET
                }


                //If no of Records=total received then..
                if (totalCrntRecdCountNCDpsr >= noOfRecords)
                {
                    // Reaching or passing the header's total ends the download: the counter resets
                    // so the next request counts from zero, and the request id is cleared.
                    totalCrntRecdCountNCDpsr = 0;
                    ReportData.LastCashRequestID = string.Empty;

                    // fCompute is true only for investor C with an empty table; in every other
                    // case each row is recomputed and its scrip is collected for subscription.
                    PrintData(reportDataHelper.Investor == Constants.User.C && !(dtDPSRReport.Rows.Count > Constants.ZERO));

                    // Called after PrintData, so the computed columns are already set when loading
                    // is reported complete.
                    DataLoadingCompleted(ReportData.Current.OnNewsNEventsStore);


                    if (reportDataHelper.Investor == Constants.User.C)
                    {
                        // An empty table for investor C raises the no-data notification; other
                        // investor types get none.
                        if (dtDPSRReport.Rows.Count <= Constants.ZERO)
                        {
                            ShowNotification(ReportData.Current, AppMessages.NODATAAVAILABLECAP, true);
                        }
                    }

                    CMLReceived(ReportData.Current);
                }

                //SendMessage to client only if it's request is from trade tiger
                if (ReportData.IsTradeTigerRequest())
                {
                    // This runs after every packet, not only the last, whenever the request came
                    // from TradeTiger and the investor is C, so DPSRRequest is called again after
                    // each chunk.
                    if (reportDataHelper.Investor == Constants.User.C)
                    {
                        isRequestDownloaded = PreRequest.isRequest.isRequested;
                        ReportData.Current.DPSRRequest();
                    }
                }
            }
            catch (Exception ex)
            {
                // On a parse failure the request id is cleared and, at the end, the running count
                // is reset, so the next packet is counted as the start of a new download.
                ReportData.LastCashRequestID = string.Empty;

                GeneralEvents.Reference.RaiseException(this, " HeaderDetails: " + ((header == null) ? "" : header.ToString()) + " Exception: " + ex.Message + " Stack Trace: " + ex.StackTrace);

                //SendMessage to client only if it's request is from trade tiger
                if (ReportData.IsTradeTigerRequest())
                {
                    // Same re-request as on success, so a failed packet still leads to the next
                    // DPSRRequest for a TradeTiger request by investor C.
                    if (reportDataHelper.Investor == Constants.User.C)
                    {
                        isRequestDownloaded = PreRequest.isRequest.isRequested;
                        ReportData.Current.DPSRRequest();
                    }
                }

                totalCrntRecdCountNCDpsr = 0;
            }
        }

        /// <summary>
        /// This method handles confirmation message from server and adds its record into the report.
        /// </summary>
        /// <param name="inData">List of values from message which we get from server</param>
        protected override void ProcessConfirmation(string[] inData)
        {
            try
            {
                // Errors inside ProcessDPSRMarketFeed are reported there, so this catch sees only
                // what escapes that method.
                ProcessDPSRMarketFeed(inData);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.RaiseException(this, "exception  " + ex.Message);
            }
        }

        /// <summary>
        /// Fetches the local DPSR scrips for the rows of the report.
        /// </summary>
        public void getDPScrips()
        {
            try
            {
                // Runs only when the table has rows and passes the row count to
                // GetLocalDPSRScrips; errors are reported through RaiseException rather than
                // thrown.
                if (dtDPSRReport.Rows.Count > Constants.ZERO)
                {
                    List<MarketWatchItem> scrips = reportDataHelper.GetLocalDPSRScrips(dtDPSRReport.Rows.Count);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, ex.ToString());
            }
        }

        /// <summary>
        /// Adds the record of a confirmation message of the client into the report and subscribes its scrip.
        /// </summary>
        /// <param name="e">List of values of the message which we get from server</param>
        private void ProcessDPSRMarketFeed(string[] e)
        {
            try
            {
                // Only investor C handles confirmations, and only those whose field 12 equals its
                // own ClientCode; messages for other clients change nothing.
                if (reportDataHelper.Investor == Constants.User.C)
                {
                    if (e[12] == reportDataHelper.ClientCode)
                    {
                        DataTable newData = new DataTable();

                        // LinkJoin joins the message fields from index 12, bounded by
                        // RecievedResponse.Length minus 3, with the backslash separator;
                        // SplitValue below splits them again with empty entries removed, giving
                        // the values for one row.
                        string exchangeScrip = ReportUtil.LinkJoin(Constants.BACKSLASH_SEPARATOR, e, 12, (reportDataHelper.RecievedResponse.Length - 3));

                        // Clone copies the schema, including the primary key, but no rows, so the
                        // new row is built against the same columns and key as dtDPSRReport.
                        newData = dtDPSRReport.Clone();

                        DataRowCollection newDataRows = newData.Rows;

                        //Primary key is ExchangeSegmentName and ScripCode combo..
                        string[] temp = ReportUtil.SplitValue(exchangeScrip, new string[] { Constants.BACKSLASH_SEPARATOR }, StringSplitOptions.RemoveEmptyEntries);
                        DataRow newRow = newDataRows.Add(temp);//add DPSRRow

                        //Remove the existing row of this record
                        DataRow oldRow = dtDPSRReport.Rows.Find(newData.PrimaryKey.Select(c => newRow[c]).ToArray());
                        // The old row is found by the new row's primary-key values; removing it
                        // first means Merge puts the incoming row in its place rather than
                        // combining the two.
                        if (oldRow != null)
                        {
                            dtDPSRReport.Rows.Remove(oldRow);
                        }

                        //Merge DPSRReport rows together
                        dtDPSRReport.Merge(newData);

                        // AcceptChanges commits the removal and the merged row, so the table holds
                        // no pending Added or Deleted rows afterwards.
                        dtDPSRReport.AcceptChanges();

                        // newData holds only the row added above, so Rows[0] is that row, and its
                        // scrip is subscribed next.
                        AddReportScrip(newData.Rows[0]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "DPSRNC failed  " + ex.Message);
            }
        }

        /// <summary>
        /// This method subscribes the scrip of a report row for market data.
        /// </summary>
        /// <param name="dpsrRow">Message Details</param>
        private void AddReportScrip(DataRow dpsrRow)
        {
            try
            {
                // A null row or a row with no columns subscribes nothing.
                if (dpsrRow != null)
                {
                    if (dpsrRow.ItemArray.Count() > Constants.ZERO)
                    {
                        MarketWatchItem tempItemToMarketWatch = new MarketWatchItem();
                        List<MarketWatchItem> items = new List<MarketWatchItem>();

                        string Symbol = Convert.ToString(dpsrRow[OrderReportMarketConstants.NC_AlphaCode]);
                        string Series = Convert.ToString(dpsrRow[OrderReportMarketConstants.NC_ExchSgmentCode]);

                        // Codes come from the row's AlphaCode and exchange segment code:
                        // PelraLixCode is GetCashSrno of the symbol with the segment appended,
                        // KeyPelraLixCode joins the same two parts with LinkJoin, and Key is
                        // GetCashSrno alone; PrintData and CheckNewsModule build PelraLixCode the
                        // same way, so the codes match across them.
                        tempItemToMarketWatch = new MarketWatchItem
                        {
                            PelraLixCode = ReportUtil.GetCashSrno(Symbol) + Series,
                            Symbol = Symbol,
                            Key = ReportUtil.GetCashSrno(Symbol),
                            KeyPelraLixCode = ReportUtil.LinkJoin(ReportUtil.GetCashSrno(Symbol), Series)
                        };

                        if (tempItemToMarketWatch != null)
                        {
                            if (!items.Contains(tempItemToMarketWatch))//No duplicates
                            {
                                items.Add(tempItemToMarketWatch);
                            }
                        }

                        // The list holds this one item, so one confirmation subscribes one scrip.
                        ReportData.Current.SubscribeMarketData(items);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, " AddReportScrip: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        protected override void ProcessUpdatePrice(Tick tick)
        {

        }

        /// <summary>
        /// This method updates Change,%Change,UnrealisePAndL and %Unrealise of message.
        /// </summary>
        /// <param name="scripCode">Scrip Code</param>
        /// <param name="LTP">Last Traded Price(LTP), To update Change, %Change, UnrealisePAndL and %Unrealise.</param>
        /// <param name="exchange">Exchange Name</param>
        /// <param name="exchangeSht">Exchange Short Name, To filter message(here it's only either NSE or BSE)</param>
        public void UpdateDpsrValue(string scripCode, string LTP, string exchange, string exchangeSht)
        {
            try
            {
                // An empty table has nothing to update, so no scrip lookup is made.
                if (dtDPSRReport.Rows.Count == 0)
                {
                    return;
                }

                if (exchangeSht != null)
                {
                    // Only a short exchange name of NSE or BSE is looked up; a null name or any
                    // other exchange is ignored.
                    if ((exchangeSht == Constants.NSE) || (exchangeSht == Constants.BSE))
                    {
                        // The lookup result is cast to CashScripMaster; a result of another type
                        // throws InvalidCastException, which the catch reports.
                        CashScripMaster scrip = (CashScripMaster)ReportData.GetScripDetailsFrmScripDll(exchangeSht, scripCode);

                        if (scrip != null)
                        {
                            // The report's scrip code is derived from the scrip details, and
                            // exchange is passed on unchanged to match the ExchangeSegmentName
                            // column.
                            UpdateReport(ReportUtil.GetPelraLixScripCode(scrip), LTP, exchange);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "UpdateDpsrValue Error: " + ex.Message);
            }
        }

        /// <summary>
        /// This method recomputes the value columns of every row and subscribes the scrips for market data.
        /// </summary>
        /// <param name="fCompute">When true, the scrips are not subscribed.</param>
        private void PrintData(bool fCompute)
        {
            try
            {
                // Items are collected under the lock and subscribed after it is released, so
                // SubscribeMarketData runs without holding the table.
                List<MarketWatchItem> items = new List<MarketWatchItem>();
                MarketWatchItem temp;
                #region DataTable Read Operation
                lock (dtDPSRReport)
                {
                    // Each row has its own try, so a row whose values fail to convert is reported
                    // and the remaining rows are still processed.
                    foreach (DataRow dr in dtDPSRReport.AsEnumerable())
                    {
                        try
                        {
                            #region UnrealisedPandL and Change
                            // Worked example: LTP 110 and NetPos 10 give Unrealised P & L 1100;
                            // NetQty 100 and NetPos 10 set NC_AvgPrice to 1000; Change is 1100
                            // minus 1000, which is 100. Each value is rounded to two places and
                            // stored as a display string, which later steps convert back with
                            // Convert.ToSingle.
                            dr.SetField("Unrealised P & L", ReportUtil.RoundTo(ReportUtil.ExtractDouble(dr[OrderReportMarketConstants.LTP].ToString())
                                * ReportUtil.ExtractDouble(dr[OrderReportMarketConstants.NC_NetPos].ToString()), 2).ToDoubleDisplayString());

                            dr.SetField(OrderReportMarketConstants.NC_AvgPrice, ReportUtil.RoundTo(Convert.ToSingle(dr[OrderReportMarketConstants.NC_NetQty].ToString())
                                * ReportUtil.ExtractDouble(dr[OrderReportMarketConstants.NC_NetPos].ToString()), 2).ToDoubleDisplayString());


                            dr.SetField("Change", ReportUtil.RoundTo(Convert.ToSingle(dr["Unrealised P & L"].ToString())
                                - Convert.ToSingle(dr[OrderReportMarketConstants.NC_AvgPrice].ToString()), 2).ToDoubleDisplayString());
                            #endregion

                            #region % Change
                            //Avoid Division By Zero
                            if (Convert.ToSingle(dr[OrderReportMarketConstants.NC_AvgPrice].ToString()) > (Constants.ZERO))
                            {
                                // With the numbers above, % Change is 100 times Constants.HUNDRED
                                // divided by 1000; an NC_AvgPrice not above Constants.ZERO gives
                                // Constants.NOT_AVAILABLE instead.
                                dr.SetField("% Change",
                                    ReportUtil.RoundTo(Convert.ToSingle(dr["Change"].ToString())
                                        * Constants.HUNDRED / Convert.ToSingle(dr[OrderReportMarketConstants.NC_AvgPrice].ToString()), 2).ToDoubleDisplayString());
                            }
                            else
                            {
                                dr.SetField("% Change", Constants.NOT_AVAILABLE);
                            }
                            #endregion

                            // With fCompute set the row is recomputed but not subscribed; items
                            // then stays empty and SubscribeMarketData after the loop receives an
                            // empty list.
                            if (fCompute)
                            {
                                continue;
                            }
                            // Add to subscribe list
                            temp = new MarketWatchItem();
                            temp.PelraLixCode = ReportUtil.GetCashSrno(dr[OrderReportMarketConstants.NC_AlphaCode].ToString())
                                + dr[OrderReportMarketConstants.NC_ExchSgmentCode].ToString();
                            temp.KeyPelraLixCode = ReportUtil.LinkJoin(ReportUtil.GetCashSrno(dr[OrderReportMarketConstants.NC_AlphaCode].ToString()),
                                dr[OrderReportMarketConstants.NC_ExchSgmentCode].ToString());

                            // A null joined key leaves the row out of both dicSubscripedList and
                            // the subscription list.
                            if (temp.KeyPelraLixCode == null)
                            {
                                continue;
                            }

                            temp.Symbol = dr[OrderReportMarketConstants.NC_AlphaCode].ToString();
                            //Primary key is ExchangeSegmentName and Key..
                            temp.Key = ReportUtil.GetCashSrno(dr[OrderReportMarketConstants.NC_AlphaCode].ToString());
                            // dicSubscripedList maps KeyPelraLixCode to PelraLixCode. An existing
                            // key keeps its first value.
                            if (!ReportData.Current.dicSubscripedList.ContainsKey(temp.KeyPelraLixCode))
                            {
                                ReportData.Current.dicSubscripedList.Add(temp.KeyPelraLixCode, temp.PelraLixCode);
                            }

                            // Each row passing the null check is added to items, even when its key
                            // was already in dicSubscripedList.
                            items.Add(temp);

                        }
                        catch (System.Exception ex)
                        {
                            GeneralEvents.Reference.RaiseException(this, "Print Data Exception  " + ex.Message + " Stack Trace: " + ex.StackTrace);
                        }
                    }
                }
                #endregion

                //Subscribe Dynamically to other scripts if any
                ReportData.Current.SubscribeMarketData(items);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "Print Data Exception  " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// This method updates Change,%Change,UnrealisePAndL and %Unrealise of message, by using scrip and LTP values.
        /// </summary>
        /// <param name="scripCode">Scrip Code is the primary key source to get annother Keys like ExchangeShtName.</param>
        /// <param name="LTP">Last Traded Price(LTP) updates values chages accordingly.</param>
        /// <param name="exchange">ExchangeName consumed in message updation.</param>
        private void UpdateReport(string scripCode, string LTP, string exchange)
        {
            // NC REPORT CODE
            try
            {
                // Selects rows whose ExchangeSegmentName and ScripCode match; both values are
                // escaped so a quote cannot break the filter, and only the first match is updated.
                DataRow[] drcollection = dtDPSRReport.Select
                    (OrderReportMarketConstants.ExchangeSegmentName + "='" + EscapeFilterValue(exchange) + "' and " +
                    OrderReportMarketConstants.ScripCode + "='" + EscapeFilterValue(scripCode) + "'");

                DataRow print;

                if (drcollection.Length != Constants.ZERO)
                {
                    print = drcollection[0];
                }
                else
                {
                    return;
                }

                // An empty LTP shows Constants.NOT_AVAILABLE in the LTP column, while the P & L
                // below is still computed from ExtractDouble of the same LTP string.
                if (ReportUtil.IsEmpty(LTP))
                {
                    print.SetField(OrderReportMarketConstants.LTP, Constants.NOT_AVAILABLE);
                }
                else
                {
                    print.SetField(OrderReportMarketConstants.LTP, ReportUtil.ExtractDouble(LTP).ToDoubleDisplayString());
                }

                // The recompute follows PrintData's formulas but takes LTP from the argument
                // rather than the row, so the row's LTP cell and its P & L come from the same
                // tick.
                print.SetField("Unrealised P & L", ReportUtil.RoundTo(((ReportUtil.ExtractDouble(LTP)) * (ReportUtil.ExtractDouble(print[
                                OrderReportMarketConstants.NC_NetPos].ToString())))
                                , 2).ToDoubleDisplayString());


                print.SetField(OrderReportMarketConstants.NC_AvgPrice, ReportUtil.RoundTo(Convert.ToSingle(print[OrderReportMarketConstants.NC_NetQty].ToString())
                                * ReportUtil.ExtractDouble(print[OrderReportMarketConstants.NC_NetPos].ToString())
                                , 2).ToDoubleDisplayString());


                print.SetField("Change", ReportUtil.RoundTo(Convert.ToSingle(print["Unrealised P & L"].ToString())
                                - Convert.ToSingle(print[OrderReportMarketConstants.NC_AvgPrice].ToString()), 2).ToDoubleDisplayString());


                // % Change is written only when NC_AvgPrice is positive; otherwise the cell shows
                // Constants.NOT_AVAILABLE.
                if (Convert.ToSingle(print[OrderReportMarketConstants.NC_AvgPrice].ToString()) > 0)
                {
                    print.SetField("% Change", ReportUtil.RoundTo(Convert.ToSingle(print["Change"].ToString())
                                    * Constants.HUNDRED / Convert.ToSingle(print[OrderReportMarketConstants.NC_AvgPrice].ToString()), 2).ToDoubleDisplayString());
                }
                else
                {
                    print.SetField("% Change", Constants.NOT_AVAILABLE);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "Print Data Exception  " + ex.ToString());
            }
            // END NC REPORT CODE
        }

        /// <summary>
        /// It will returns data table.
        /// </summary>
        /// <returns></returns>
        public override DataTable GetReport(int indx)
        {
            // Returns the same table for any indx; callers share the live object, so changes made
            // through it show in the report.
            return dtDPSRReport;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted DataTable filter literal;
        /// for example A'B becomes A''B, and null becomes an empty string.
        /// </summary>
        private static string EscapeFilterValue(string value)
        {
            return (value ?? string.Empty).Replace("'", "''");
        }

        private void UpdateNewsHash(Dictionary<string, List<MarketWatchItem>> hashTableObject)
        {
            try
            {
                // Each recognised key replaces one stored list; keys matching none of the four
                // module types are ignored, and a module missing from the dictionary keeps its
                // earlier list.
                foreach (KeyValuePair<string, List<MarketWatchItem>> kvp in hashTableObject)
                {
                    if (kvp.Key.ToString() == Constants.NewsNeventsModuleType.mKTnEWS.ToString())
                    {
                        marketNewsMarketWatchItems = kvp.Value;
                    }
                    else if (kvp.Key.ToString() == Constants.NewsNeventsModuleType.highLow.ToString())
                    {
                        highLowMarketWatchItems = kvp.Value;
                    }
                    else if (kvp.Key.ToString() == Constants.NewsNeventsModuleType.priceFreeze.ToString())
                    {
                        priceshockersPriceFreezeMarketWatchItems = kvp.Value;
                    }
                    else if (kvp.Key.ToString() == Constants.NewsNeventsModuleType.valueAtRiskPFCircuit.ToString())
                    {
                        fullRangePriceRangeMarketWatchItems = kvp.Value;
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "DPSR Failed " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Stores the news lists and sets the news indicator of every row of the report.
        /// </summary>
        public void UpdateMKTNews(Dictionary<string, List<MarketWatchItem>> NewsDataStore)
        {
            try
            {
                // A null store changes nothing: neither the lists nor the row indicators are
                // touched.
                if (NewsDataStore != null)
                {
                    try
                    {
                        //Update MKT News Dicitonary..
                        UpdateNewsHash(NewsDataStore);
                        //Add or Assign that Value at MKT columns...
                        if (dtDPSRReport.Rows.Count > Constants.ZERO)
                        {
                            // Each row's newsIndicator is rebuilt from all four stored lists, not
                            // only the ones this call replaced.
                            foreach (DataRow item in dtDPSRReport.Rows)
                            {
                                string compileStatus = null;
                                compileStatus = this.CheckNewsModule(item[OrderReportMarketConstants.NC_AlphaCode].ToString(),
                                    item[OrderReportMarketConstants.NC_ExchSgmentCode].ToString());
                                item.SetField(OrderReportMarketConstants.newsIndicator, compileStatus);
                            }
                        }
                    }
                    catch (Exception ex
                        )
                    {
                        GeneralEvents.Reference.RaiseException(this, "UpdateMktNews  Failed: " + ex.Message);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "UpdateMktNews  Failed: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        private string CheckNewsModule(string scripcode, string exchange)
        {
            try
            {
                string compiledStatus = null;
                if (!ReportUtil.IsEmpty(scripcode))
                {
                    if (!ReportUtil.IsEmpty(exchange))
                    {
                        // The code is GetCashSrno of the scrip plus the exchange, the same form as
                        // PelraLixCode in AddReportScrip and PrintData, so list items compare
                        // directly.
                        string pelraLixCode = ReportUtil.GetCashSrno(scripcode) + exchange;
                        //presence check on who's present
                        compiledStatus = marketNewsMarketWatchItems != null ? (marketNewsMarketWatchItems.Any(item => item.PelraLixCode == pelraLixCode)) ? Constants.M : "" : null;
                        // One letter constant is appended per list that holds the code, in the
                        // order M, H, F, V; a null list contributes null, which string
                        // concatenation treats as empty. Example: a code in the market news and
                        // price freeze lists gives Constants.M followed by Constants.F.
                        compiledStatus = compiledStatus + (highLowMarketWatchItems != null ? (highLowMarketWatchItems.Any(item => item.PelraLixCode == pelraLixCode)) ? Constants.H : "" : null);
                        compiledStatus = compiledStatus + (priceshockersPriceFreezeMarketWatchItems != null ? (priceshockersPriceFreezeMarketWatchItems.Any(item => item.PelraLixCode == pelraLixCode)) ? Constants.F : "" : null);
                        compiledStatus = compiledStatus + (fullRangePriceRangeMarketWatchItems != null ? (fullRangePriceRangeMarketWatchItems.Any(item => item.PelraLixCode == pelraLixCode)) ? Constants.V : "" : null);

                        //Returns the Status of which type of news it is from..
                    }
                }

                // A non-empty status gets the backslash separator at its end, e.g. Constants.M,
                // Constants.F, separator; an empty scrip code or exchange leaves the status null.
                if (!ReportUtil.IsEmpty(compiledStatus))
                {
                    compiledStatus += Constants.BACKSLASH_SEPARATOR;//combo ...                
                }
                return compiledStatus;
            }
            catch (Exception ex)
            {
                // Failures are reported with the text ReportData as source, and the null returned
                // is then stored as the row's indicator.
                GeneralEvents.Reference.RaiseException("ReportData", ex.Message + " Stack Trace: " + ex.StackTrace);
                return null;
            }
        }

        /// <summary>
        /// This will be called when the mkt placed in update tracker packet enters..
        /// Checks in the dictionary and flags..
        /// </summary>
        private void UpdateSignalsForMKTNews(object obj)
        {
            try
            {
                // Any object that is not this tuple type gives null, and no row is updated.
                Tuple<Constants.NewsNeventsModuleType, List<MarketWatchItem>> mkts = obj as Tuple<Constants.NewsNeventsModuleType, List<MarketWatchItem>>;
                if (mkts != null)
                {
                    foreach (MarketWatchItem mkt in mkts.Item2)//check for mkts items..
                    {
                        string compileStatus = null;

                        //To search for that particular scrip and update with that type of news and mark with that type only
                        if (dtDPSRReport.Rows.Count > Constants.ZERO)
                        {
                            // Rows are found by ScripCode equal to the item's PelraLixCode and
                            // segment equal to its ExchangeKey. Quotes are escaped so the filter
                            // stays well formed.
                            DataRow[] drcollection = dtDPSRReport.Select
                                        (OrderReportMarketConstants.ScripCode + "='"
                                        + EscapeFilterValue(mkt.PelraLixCode) + "' and " + OrderReportMarketConstants.ExchangeSegmentName + "='"
                                        + EscapeFilterValue(mkt.ExchangeKey) + "'");
                            // Only the first matching row gets the indicator. CheckNewsModule
                            // reads only the lists stored by UpdateNewsHash, not the incoming
                            // items, so a scrip gets a letter here only if it is already in one of
                            // those stored lists.
                            if (drcollection.Length > Constants.ZERO)//check for valid availabilty of orders...
                            {
                                compileStatus = CheckNewsModule(drcollection[Constants.ZERO][OrderReportMarketConstants.NC_AlphaCode].ToString(),
                                        drcollection[Constants.ZERO][OrderReportMarketConstants.NC_ExchSgmentCode].ToString()); //Primary stock row to update ...
                                drcollection[Constants.ZERO].SetField(OrderReportMarketConstants.newsIndicator, compileStatus);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "UpdateNewsIndicator  Failed: " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }

        public void DynamicUpdateMKTNews(Constants.NewsNeventsModuleType newsType,
             Constants.DownloadType downloadType, List<MarketWatchItem> mktitems)
        {
            try
            {
                // The arguments are packed into one tuple because UpdateSignalsForMKTNews takes a
                // single object; a null mktitems makes its foreach throw, and that method reports
                // the error itself.
                this.UpdateSignalsForMKTNews(Tuple.Create<Constants.NewsNeventsModuleType, List<MarketWatchItem>>(newsType,
                     mktitems));
            }
            catch (System.Exception ex)
            {
                GeneralEvents.Reference.RaiseException(this, "DynamicUpdateMKTNews Exception  " + ex.Message + " Stack Trace: " + ex.StackTrace);
            }
        }
    }
}
