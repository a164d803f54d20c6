/*
 * Turns net-position report packets and trade confirmations into two DataTables inherited from
 * PreRequest. dtNetPostionReport holds one row per position as received. dtNetTurnOverReport holds
 * a BUYQTY row and a SELLQTY row per scrip and exchange, and GetReport hands it out. ProcessReport
 * reads the heading and data packets of one download and counts records across calls; when the
 * count reaches the expected total, it derives the turnover rows, partly through
 * ReportData.ParentDispatcher. ProcessConfirmation refreshes both sides of one scrip for Branch
 * users, and ProcessUpdatePrice rewrites CurrentPrice and MtM on each tick and pushes the summed
 * MtM onward; the turnover columns and key exist only after a heading packet has been processed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.OrderServices;
using System.Data;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.OrderReport
{
    /// <summary>
    /// Report packets, confirmations and ticks enter through the overrides below. The helpers read
    /// from dtNetPostionReport and write to dtNetTurnOverReport, and most of them lock a table on
    /// the table object itself while changing it. The duplicate checks pass two values (record
    /// fields 3 and 2) to dtNetPostionReport.Rows.Contains and three values (ScripCode, Exchange,
    /// BuyOrSell) to dtNetTurnOverReport.Rows.Contains. Those tables therefore need primary keys of
    /// that width and in that order.
    /// </summary>
    public class Netposition : PreRequest
    {
        /// <summary>
        /// The one handler of this report that the order report utility (RequestUtility) registers.
        /// </summary>
        public static readonly Netposition OBJNetPostionMasterHolder = new Netposition();

        public Netposition()
            : base()
        {
        }

        #region Abstract Properties Implementation

        /// <summary>
        /// Handles one packet of a download. From index 9, fetchData holds either a heading, marked
        /// by PosTransType at index 9, or records. Each record ends at the first field that
        /// contains '=', and that field contributes only the three characters starting at the '='.
        /// After the packet's rows are stored, the method checks whether the running record count
        /// has reached RequestRecieved; if it has, it builds the turnover rows and resets the
        /// count.
        /// </summary>
        protected override void ProcessReport(string[] fetchData)
        {
            // Declared outside the try so that the catch can add the header to its log entry when
            // it was built.
            OrderReportHeader orHeader = null;
            try
            {
                // Reset for every packet. The branches below move it past the fields they consume,
                // so that the second loop starts after them.
                dataColumnNunmberStart = 0;

                orHeader = new OrderReportHeader(fetchData);

                // columnNames starts from whatever GetColumnName returns, and the heading names
                // are appended to it, so the offset computed later from its Count includes those
                // entries too.
                List<string> columnNames = ReportColumnName.GetColumnName(); //Get Column Heading For Cash Report

                #region "initilize array"
                object[] obj = null;
                object[] requestObj = null;

                #endregion "initilize array"

                // Both header fields go through Int32.Parse. A non-numeric value throws
                // FormatException, which the outer catch logs before the running count is changed.
                int recordCount = Int32.Parse(orHeader.RecordCount);
                int recievedRecords = Int32.Parse(orHeader.RequestRecieved);
                // Response type 5210 only ends the download. It marks the request as downloaded
                // and returns before the running count or either table is touched.
                if (orHeader.ResponseType.ToString().Equals("5210"))
                {
                    // isRequestDownloaded is set the same way at the end of automatic Branch
                    // packets and on failure.
                    isRequestDownloaded = isRequest.isRequested;
                    ReportData.TradeTigerTT.ShowDataDownloadedMessage();
                    return;
                }

                // This count runs across packets and is reset to zero when it reaches or passes
                // recievedRecords. Because of that, every packet of one download must go through
                // this same instance.
                totalCrntRecdCountNCNet = totalCrntRecdCountNCNet + recordCount;


                // Rows are parsed only while the running count stays within RequestRecieved. With
                // RequestRecieved 25 and packets of 10, 10 and 5 records, the totals 10, 20 and 25
                // all pass, and the third packet also triggers the completion block below. With
                // packets of 10, 10 and 10, the third total of 30 skips parsing but still
                // completes and resets.
                if (totalCrntRecdCountNCNet <= recievedRecords)
                {
                    #region "First time getting reponse"
                    // Heading packet: names are read from index 9 up to and including the first
                    // '=' field, and that field's three-character piece is added as a name as
                    // well.
                    if (fetchData[9].Equals("PosTransType"))
                    {
                        dataColumnNunmberStart = 9;
                        recordcount = 0;
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {

                            if (fetchData[i].IndexOf("=") < 0)
                            {
                                columnNames.Add(fetchData[i].ToString());
                                recordcount += 1;
                            }
                            else
                            {
                                // Substring(index, 3) needs at least two characters after the '='.
                                // A shorter field throws ArgumentOutOfRangeException, which the
                                // outer catch logs.
                                string strDy = fetchData[i].Substring(fetchData[i].IndexOf("="), 3);
                                columnNames.Add(strDy);
                                recordcount += 1;

                                // The heading sequence is set before GetColumnCollections, which
                                // builds the turnover table's columns from it. The data branch and
                                // the second loop also size their row arrays from this sequence.
                                ReportData.SetCashColumnHeading(ReportData.NetPositionColumnHeadingSequence, columnNames);

                                SetReportHeader("NET_POSITION");
                                GetColumnCollections();
                                // Example: if GetColumnName returns no names and the heading
                                // occupies indexes 9 to 12, columnNames has 4 entries, and the
                                // second loop starts at 13, right after the heading.
                                dataColumnNunmberStart = dataColumnNunmberStart + columnNames.Count;
                                // Stops the heading scan at its terminator; any records that
                                // follow in this packet are read by the second loop.
                                break;
                            }
                        }
                    }
                    else if (fetchData[9] != "PosTransType")
                    {
                        int counter = 0;
                        dataColumnNunmberStart = 9;
                        // recordcount is the heading length. It serves as the per-record stride
                        // for dataColumnNunmberStart.
                        recordcount = ReportData.NetPositionColumnHeadingSequence.Strings.Length;
                        obj = new object[ReportData.NetPositionColumnHeadingSequence.Strings.Length];
                        for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                        {

                            // A field without '=' is an ordinary column value; only the terminator
                            // field is cut down to its three-character piece.
                            if (fetchData[i].IndexOf("=") < 0)
                            {
                                if (!string.IsNullOrEmpty(fetchData[i]))
                                {
                                    obj[counter] = fetchData[i].ToString();
                                }
                                else
                                {
                                    // Empty fields are stored as NO_VAL, so every slot up to the
                                    // terminator holds a value.
                                    obj[counter] = ConstantReportData.NO_VAL;
                                }

                                counter++;

                            }
                            else
                            {
                                string strDy = fetchData[i].Substring(fetchData[i].IndexOf("="), 3);
                                if (!string.IsNullOrEmpty(strDy))
                                {
                                    obj[counter] = strDy;
                                }
                                else
                                {
                                    obj[counter] = ConstantReportData.NO_VAL;
                                }
                                counter++;

                                // Resetting counter starts the next record at slot 0 of the same
                                // obj array.
                                counter = 0;
                                // The offset advances by one heading length per record. Example:
                                // with a heading length of 4 and two records at indexes 9 to 16,
                                // it reaches 9 + 8 = 17, the end of the packet, so the second loop
                                // finds nothing left to read.
                                dataColumnNunmberStart = dataColumnNunmberStart + recordcount;
                                // The duplicate check and the insert happen under one lock, so no
                                // other locker can add the same key in between.
                                lock (dtNetPostionReport)
                                {
                                    // A Branch user keeps only records whose field 0 equals
                                    // ReportData.ExchangeMKT; other users keep every record. In
                                    // both cases a record whose key (field 3, field 2) already
                                    // exists is skipped, not merged.
                                    switch (UserInfo.UserId)
                                    {
                                        case Constants.User.Branch:
                                            if (!dtNetPostionReport.Rows.Contains(new object[] { obj[3].ToString(), obj[2].ToString() }))
                                            {
                                                if (ReportData.ExchangeMKT.Equals(obj[0].ToString()))
                                                {
                                                    dtNetPostionReport.Rows.Add(obj);
                                                }
                                            }
                                            break;
                                        default:
                                            if (!dtNetPostionReport.Rows.Contains(new object[] { obj[3].ToString(), obj[2].ToString() }))
                                            {
                                                dtNetPostionReport.Rows.Add(obj);
                                            }
                                            break;
                                    }
                                }
                            }

                        }
                    }
                    #endregion


                    // Second pass: reads the fields from the current offset, such as records that
                    // follow a heading in the same packet. It applies the same record rules and
                    // the same insert conditions as the data branch.
                    recordcount = ReportData.NetPositionColumnHeadingSequence.Strings.Length;
                    requestObj = new object[ReportData.NetPositionColumnHeadingSequence.Strings.Length];
                    int requestCounter = 0;
                    for (int i = dataColumnNunmberStart; i < fetchData.Length; i++)
                    {
                        // As in the data branch, empty values become NO_VAL, and the '=' field
                        // closes the record.
                        if (fetchData[i].IndexOf("=") < 0)
                        {
                            if (!string.IsNullOrEmpty(fetchData[i]))
                            {
                                requestObj[requestCounter] = fetchData[i].ToString();
                            }
                            else
                            {
                                requestObj[requestCounter] = ConstantReportData.NO_VAL;
                            }
                            requestCounter = requestCounter + 1;
                        }
                        else
                        {
                            string strDy = fetchData[i].Substring(fetchData[i].IndexOf("="), 3);
                            if (!string.IsNullOrEmpty(strDy))
                            {
                                requestObj[requestCounter] = strDy;
                            }
                            else
                            {
                                requestObj[requestCounter] = ConstantReportData.NO_VAL;
                            }
                            // The terminator's piece is written to the current slot, and
                            // requestCounter then restarts at 0 for the next record.
                            requestCounter = 0;
                            dataColumnNunmberStart = dataColumnNunmberStart + recordcount;


                            lock (dtNetPostionReport)
                            {
                                switch (UserInfo.UserId)
                                {
                                    case Constants.User.Branch:
                                        // The same key check and Branch exchange filter as in the
                                        // data branch, so a record cannot be added twice through
                                        // either path.
                                        if (!dtNetPostionReport.Rows.Contains(new object[] { requestObj[3].ToString(), requestObj[2].ToString() }))
                                        {
                                            if (ReportData.ExchangeMKT.Equals(requestObj[0].ToString()))
                                            {
                                                dtNetPostionReport.Rows.Add(requestObj);
                                            }
                                        }
                                        break;
                                    default:
                                        if (!dtNetPostionReport.Rows.Contains(new object[] { requestObj[3].ToString(), requestObj[2].ToString() }))
                                        {
                                            dtNetPostionReport.Rows.Add(requestObj);
                                        }
                                        break;
                                }
                            }
                        }
                    }
                }

                // Completion: runs once the running count reaches or passes RequestRecieved,
                // including on a packet that overshoots it.
                if (totalCrntRecdCountNCNet >= recievedRecords)
                {
                    ReportData.LastCashRequestID = string.Empty;

                    // The turnover rows are derived here from the position table gathered over the
                    // whole download, so this must come after the last packet's rows are stored.
                    DumpNETPostion();
                    // Branch users get ActivateDeActivateReportTab with true, and other users get
                    // ActivateReportTab, for the same tab.
                    if (UserInfo.UserId == Constants.User.Branch)
                    {
                        ReportData.TradeTigerTT.ActivateDeActivateReportTab("NET_POS_EW", true);
                    }
                    else
                    {
                        ReportData.TradeTigerTT.ActivateReportTab("NET_POS_EW");
                    }
                    // Reset so that the next download starts counting from zero. The catch below
                    // does not reset it, so a failing packet leaves the count where it was.
                    totalCrntRecdCountNCNet = 0;
                    ReportData.LastCashRequestID = string.Empty;
                }
                // For Branch users on an automatic event, the downloaded message is shown after
                // every packet that reaches this point, not only after the last.
                if (preEvent.AutoEvent)
                {
                    if (UserInfo.UserId == Constants.User.Branch)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        ReportData.TradeTigerTT.ShowDataDownloadedMessage();
                    }
                }
            }
            catch (Exception ex)
            {
                // The request id is cleared on failure, as it is on completion.
                ReportData.LastCashRequestID = string.Empty;
                GeneralEvents.Reference.HandleException(this, "ProcessReport " + ((orHeader == null) ? "" : orHeader.ToString()) + ":" + ex.Message + "," + ex.StackTrace);
                if (preEvent.AutoEvent)
                {
                    if (UserInfo.UserId == Constants.User.Branch)
                    {
                        isRequestDownloaded = isRequest.isRequested;
                        ReportData.TradeTigerTT.ShowDataDownloadedMessage();
                    }
                }
            }
        }


        /// <summary>
        /// Only Branch users handle confirmations, and only when field 12, the first field of the
        /// record, equals ReportData.ExchangeMKT; for everyone else nothing happens.
        /// UpdateNetpositionData refreshes the scrip's BUYQTY turnover row, and
        /// PreCalNetTurnOverSummury refreshes its SELLQTY row; both read the fields from index 12
        /// onward.
        /// </summary>
        protected override void ProcessConfirmation(string[] inData)
        {
            try
            {
                if (UserInfo.UserId == Constants.User.Branch)
                {
                    if (inData[12].ToString().Equals(ReportData.ExchangeMKT))
                    {
                        UpdateNetpositionData(inData);
                        PreCalNetTurnOverSummury(inData);
                        ReportData.TradeTigerTT.ActivateDeActivateReportTab("NET_POS_EW", true);

                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "ProcessConfirmation: " + ex.Message);
            }
        }



        /// <summary>
        /// 
        /// </summary>
        /// <param name="tick"></param>
        protected override void ProcessUpdatePrice(DataModel.Tick tick)
        {
            // The ReportData helpers reduce each tick to a scrip code, market, last traded price
            // and exchange. getModelPrice takes the price by ref and yields the string form that
            // both UpdateLTP and PreCallMtMPL receive.
            string scripCode;
            string market;
            string ltpStr;
            float currentLtp;
            string exchange;

            try
            {
                scripCode = ReportData.NetPostionScripCode(tick);

                market = ReportData.PreCalMarket(tick);

                currentLtp = ReportData.PreCalLtp(tick);

                ltpStr = Utility.getModelPrice(ref currentLtp);

                exchange = ReportData.PreCalExchange(tick);


                string PosTransType = string.Empty;

                // PosTransType stays empty unless the turnover table has rows, the market is BSE
                // or NSE, and Locator returns a scrip master. The cast throws InvalidCastException
                // if Locator returns another type, and the catch logs it.
                if (dtNetTurnOverReport != null)
                {
                    if ((dtNetTurnOverReport.Rows.Count > 0) && (market != null))
                    {
                        if (market.Equals(Constants.BSEMarket) || market.Equals(Constants.NSEMarket))
                        {
                            CashScripMaster currScripMaster = (CashScripMaster)Locator.GetObject(market, scripCode);
                            if (currScripMaster != null)
                            {
                                PosTransType = currScripMaster.PosTransType;
                            }
                        }
                    }
                }

                // UpdateLTP matches turnover rows whose ScripCode equals its first argument. Here
                // that argument is the PosTransType found above, or an empty string.
                UpdateLTP(PosTransType, ltpStr, exchange);

                // PreCallMtMPL receives the tick's own scrip code and runs after the turnover rows
                // have been updated.
                ReportData.TradeTigerTT.oDPSR.PreCallMtMPL(scripCode, ltpStr, exchange, market);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in ProcessUpdatePrice in Netposition: " + ex.Message);
            }
        }

        #endregion "Abstract Properties Implementation"



        /// <summary>
        /// Get ColumnNames
        /// </summary>
        private void GetColumnCollections()
        {
            try
            {
                // Builds one DataColumn per heading column and adds it to the turnover table,
                // typed by code: s and t become String, n becomes Int64 and d becomes Decimal. Any
                // other code keeps the DataColumn default, String.
                ReportData.NetPositionColumnHeadingSequence.Reset();
                DataColumn[] keyColumns;
                for (int i = 0; i < ReportData.NetPositionColumnHeadingSequence.Columns.Length; i++)
                {
                    DataColumn item = new DataColumn(ReportData.NetPositionColumnHeadingSequence.Columns[i].Name);
                    string strColumnType = ReportData.NetPositionColumnHeadingSequence.Columns[i].ColumnType;
                    switch (strColumnType)
                    {
                        case "s": //string
                            item.DataType = System.Type.GetType("System.String");
                            break;
                        case "n": //Int

                            item.DataType = System.Type.GetType("System.Int64");
                            break;
                        case "t": //tickSize
                            item.DataType = System.Type.GetType("System.String");

                            break;
                        case "d":
                            item.DataType = System.Type.GetType("System.Decimal");
                            break;

                    }
                    // Columns already present are skipped, so a later heading packet does not
                    // throw DuplicateNameException; those columns keep the types they were first
                    // created with.
                    lock (dtNetTurnOverReport)
                    {
                        if (!dtNetTurnOverReport.Columns.Contains(ReportData.NetPositionColumnHeadingSequence.Columns[i].Name.ToString()))
                        {
                            dtNetTurnOverReport.Columns.Add(item);
                        }
                    }
                }
                // The key is columns 0, 1 and 3, in that order. Rows are added positionally with
                // ScripCode, Exchange and BuyOrSell at slots 0, 1 and 3, which the key and the
                // three-value Contains calls rely on. Setting the key throws if existing rows
                // already share a key, and fewer than four columns throw IndexOutOfRangeException;
                // both are logged by the catch.
                keyColumns = new DataColumn[3];
                keyColumns[0] = dtNetTurnOverReport.Columns[0];
                keyColumns[1] = dtNetTurnOverReport.Columns[1];
                keyColumns[2] = dtNetTurnOverReport.Columns[3];
                dtNetTurnOverReport.PrimaryKey = keyColumns;

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in GetColumnCollections: " + ex.Message);
            }
        }

        /// <summary>
        /// Holds the position table's lock while queuing LoadNETPosition and running UpdatebKTName.
        /// LoadNETPosition is only queued here, so it runs on the dispatcher's thread without this
        /// lock.
        /// </summary>
        private void DumpNETPostion()
        {
            try
            {

                lock (dtNetPostionReport)
                {
                    UpdateNetPostionCMC();
                    UpdatebKTName();
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in DumpNETPostion: " + ex.Message);
            }
        }

        private void UpdateNetPostionCMC()
        {
            try
            {

                // BeginInvoke only places LoadNETPosition in the dispatcher queue and returns. An
                // exception inside LoadNETPosition is therefore raised on the dispatcher thread,
                // not in this catch.
                ReportData.ParentDispatcher.BeginInvoke(DispatcherPriority.Normal,
                    new ThreadStart(LoadNETPosition));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in UpdateNetPostionCMC: " + ex.Message);
            }
        }

        /// <summary>
        /// Adds a SELLQTY turnover row for every position row whose buy or sell net quantity is not
        /// '0'. A scrip that already has a SELLQTY row keeps it unchanged.
        /// </summary>
        private void UpdatebKTName()
        {
            try
            {
                object[] netposinfo = new object[18];
                // DumpNETPostion already holds this lock. Monitor locks are reentrant on the same
                // thread, so taking it again here does not block.
                lock (dtNetPostionReport)
                {
                    // The filter compares against the string '0', so a row is kept when either net
                    // quantity differs from that text.
                    foreach (DataRow dr in dtNetPostionReport.Select("BuyNetQuantity <> '" + 0 + "' OR SellNetQuantity <> '" + 0 + "'"))
                    {
                        try
                        {
                            netposinfo[0] = dr["ScripCode"].ToString();
                            netposinfo[1] = dr["Exchange"].ToString();


                            // The display name comes from the scrip master found under the
                            // exchange's market and scrip name. 'NA' is used when either the scrip
                            // name or the master's name is empty.
                            if (!string.IsNullOrEmpty(MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString())))
                            {
                                if (!string.IsNullOrEmpty(Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(dr["Exchange"].ToString()), MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString())))))
                                {
                                    netposinfo[2] = Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(dr["Exchange"].ToString()), MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString())));
                                }
                                else
                                {
                                    netposinfo[2] = "NA";
                                }
                            }
                            else
                            {
                                netposinfo[2] = "NA";
                            }

                            // On this side BktQty is copied from the position row, whereas the
                            // BUYQTY rows built in LoadNETPosition get NO_VAL.
                            netposinfo[3] = "SELLQTY";
                            netposinfo[4] = dr["BuyQuantity"].ToString();
                            netposinfo[5] = dr["BuyOpenQuantity"].ToString();
                            netposinfo[6] = dr["BuyNetQuantity"].ToString();
                            netposinfo[7] = dr["BuyOpenAmount"].ToString();
                            netposinfo[8] = dr["BuyNetAmount"].ToString();
                            netposinfo[9] = dr["SellQuantity"].ToString();
                            netposinfo[10] = dr["SellOpenQuantity"].ToString();
                            netposinfo[11] = dr["SellNetQuantity"].ToString();
                            netposinfo[12] = dr["SellOpenAmount"].ToString();
                            netposinfo[13] = dr["SellNetValue"].ToString();
                            netposinfo[14] = dr["AvgPrice"].ToString();
                            netposinfo[15] = dr["BktQty"].ToString();
                            netposinfo[16] = dr["Ltp"].ToString();
                            netposinfo[17] = MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString());
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.HandleException(this, "Error in UpdatebKTName while accessing dr: " + ex.Message);
                        }
                        lock (dtNetTurnOverReport)
                        {
                            // Inserts only when no row with this ScripCode, Exchange and SELLQTY
                            // key exists yet.
                            if (!dtNetTurnOverReport.Rows.Contains(new object[] { netposinfo[0].ToString(), netposinfo[1].ToString(), netposinfo[3].ToString() }))
                            {
                                DataRow drchk = dtNetTurnOverReport.Rows.Add(netposinfo);
                            }
                        }
                    }

                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in UpdateNetPostionCMC: " + ex.Message);
            }

        }


        /// <summary>
        /// Rebuilds one confirmation as a row in a schema copy of the position table, then writes
        /// it to the scrip's BUYQTY turnover row. That row is updated in place when it exists and
        /// added otherwise. Nothing changes when both net quantities are '0'.
        /// </summary>
        private void UpdateNetpositionData(string[] inData)
        {
            try
            {
                DataTable datatble = new DataTable();
                // The joined line is split back on the same separator with empty entries removed,
                // so the temporary row is filled from the non-empty values in order.
                string line = Utility.Concat(ConstantReportData.SEPERATOR_STRING,
                inData, 12, ReportData.NetPositionColumnHeadingSequence.Strings.Length);
                object[] netposinfo;
                DataRow[] NetPositionInfo;
                lock (dtNetPostionReport)
                {
                    // Clone copies only the schema, so the temporary table has the position
                    // table's columns but none of its rows; dtNetPostionReport itself gains no
                    // row.
                    datatble = dtNetPostionReport.Clone();
                    string[] tempInData = line.Split(ConstantReportData.SEPERATOR_STRING.ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                    datatble.Rows.Add(tempInData);
                }
                netposinfo = new object[18];



                // The temporary table holds a single row, so NetPositionInfo[0] is that row
                // whenever it passes the filter.
                NetPositionInfo = datatble.Select("BuyNetQty <> '" + 0 + "' OR SellNetQty <> '" + 0 + "'");

                if (NetPositionInfo.Length > 0)
                {
                    netposinfo[0] = NetPositionInfo[0]["ScripCode"].ToString();
                    netposinfo[1] = NetPositionInfo[0]["Exchange"].ToString();
                    if (!string.IsNullOrEmpty(MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(), NetPositionInfo[0]["ScripCode"].ToString())))
                    {
                        if (!string.IsNullOrEmpty(Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(NetPositionInfo[0]["Exchange"].ToString()), MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(), NetPositionInfo[0]["ScripCode"].ToString())))))
                        {
                            netposinfo[2] = Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(NetPositionInfo[0]["Exchange"].ToString()), MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(), NetPositionInfo[0]["ScripCode"].ToString())));
                        }
                        else
                        {
                            netposinfo[2] = "NA";
                        }
                    }
                    else
                    {
                        netposinfo[2] = "NA";

                    }
                    netposinfo[3] = "BUYQTY";
                    netposinfo[4] = NetPositionInfo[0]["BuyQty"].ToString();
                    netposinfo[5] = NetPositionInfo[0]["BuyOpenQty"].ToString();
                    netposinfo[6] = NetPositionInfo[0]["BuyNetQty"].ToString();
                    netposinfo[7] = NetPositionInfo[0]["BuyOpenValue"].ToString();
                    netposinfo[8] = NetPositionInfo[0]["BuyNetValue"].ToString();
                    netposinfo[9] = NetPositionInfo[0]["SellQty"].ToString();
                    netposinfo[10] = NetPositionInfo[0]["SellOpenQty"].ToString();
                    netposinfo[11] = NetPositionInfo[0]["SellNetQty"].ToString();
                    netposinfo[12] = NetPositionInfo[0]["SellOpenValue"].ToString();
                    netposinfo[13] = NetPositionInfo[0]["SellNetValue"].ToString();
                    netposinfo[14] = NetPositionInfo[0]["AvgPrice"].ToString();
                    // The buy side carries no bucket quantity; BktQty is tracked on the SELLQTY
                    // row.
                    netposinfo[15] = ConstantReportData.NO_VAL;
                    netposinfo[16] = NetPositionInfo[0]["Ltp"].ToString();
                    netposinfo[17] = MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(),
                                                               NetPositionInfo[0]["ScripCode"].ToString());
                    lock (dtNetTurnOverReport)
                    {

                        DataRow[] NetTurnOverReport = dtNetTurnOverReport.Select("ScripCode = '" + netposinfo[0].ToString() + "' AND Exchange ='"
                                            + netposinfo[1].ToString() + "' AND BuyOrSell ='" + netposinfo[3].ToString() + "'");

                        // Updating the found row field by field keeps its key columns and its
                        // place in the table. A new row is added from netposinfo only when no
                        // BUYQTY row exists for this scrip and exchange.
                        if (NetTurnOverReport.Length > 0)
                        {
                            NetTurnOverReport[0]["BuyQty"] = NetPositionInfo[0]["BuyQty"].ToString();
                            NetTurnOverReport[0]["BuyPrice"] = NetPositionInfo[0]["BuyOpenQty"].ToString();
                            NetTurnOverReport[0]["BuyValue"] = NetPositionInfo[0]["BuyNetQty"].ToString();
                            NetTurnOverReport[0]["BuyOpenValue"] = NetPositionInfo[0]["BuyOpenValue"].ToString();
                            NetTurnOverReport[0]["SellPrice"] = NetPositionInfo[0]["BuyNetValue"].ToString();
                            NetTurnOverReport[0]["SellValue"] = NetPositionInfo[0]["SellQty"].ToString();
                            NetTurnOverReport[0]["NetQty"] = NetPositionInfo[0]["SellNetQty"].ToString();
                            NetTurnOverReport[0]["NetValue"] = NetPositionInfo[0]["SellOpenValue"].ToString();
                            NetTurnOverReport[0]["CurrentPrice"] = NetPositionInfo[0]["SellNetValue"].ToString();
                            NetTurnOverReport[0]["MtM"] = NetPositionInfo[0]["AvgPrice"].ToString();
                            NetTurnOverReport[0]["BktQty"] = ConstantReportData.NO_VAL;
                            NetTurnOverReport[0]["OpenQty"] = NetPositionInfo[0]["SellOpenQty"].ToString();
                            NetTurnOverReport[0]["Ltp"] = NetPositionInfo[0]["Ltp"].ToString();
                        }
                        else
                        {
                            DataRow dr = dtNetTurnOverReport.Rows.Add(netposinfo);
                        }

                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in UpdateNetpositionData: " + ex.Message);
            }
        }

        /// <summary>
        ///  NetTurnOverReport
        /// </summary>
        /// <param name="inData"></param>
        private void PreCalNetTurnOverSummury(string[] inData)
        {
            // Same flow as UpdateNetpositionData, but for the SELLQTY row. BktQty is copied from
            // the confirmation instead of being set to NO_VAL, and the position columns are read
            // under their Quantity and Amount names.
            try
            {
                DataTable datatble = new DataTable();

                string line = Utility.Concat(ConstantReportData.SEPERATOR_STRING,
                inData, 12, ReportData.NetPositionColumnHeadingSequence.Strings.Length);
                object[] netposinfo;
                DataRow[] NetPositionInfo;
                lock (dtNetPostionReport)
                {
                    datatble = dtNetPostionReport.Clone();
                    datatble.Rows.Add(line.Split(ConstantReportData.SEPERATOR_STRING.ToCharArray(), StringSplitOptions.RemoveEmptyEntries));
                }

                netposinfo = new object[18];
                NetPositionInfo = datatble.Select("BuyNetQuantity <> '" + 0 + "' OR SellNetQuantity <> '" + 0 + "'");
                if (NetPositionInfo.Length > 0)
                {
                    netposinfo[0] = NetPositionInfo[0]["ScripCode"].ToString();
                    netposinfo[1] = NetPositionInfo[0]["Exchange"].ToString();
                    if (!string.IsNullOrEmpty(MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(), NetPositionInfo[0]["ScripCode"].ToString())))
                    {
                        if (!string.IsNullOrEmpty(Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(NetPositionInfo[0]["Exchange"].ToString()), MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(), NetPositionInfo[0]["ScripCode"].ToString())))))
                        {
                            netposinfo[2] = Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(NetPositionInfo[0]["Exchange"].ToString()), MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(), NetPositionInfo[0]["ScripCode"].ToString())));
                        }
                        else
                        {
                            netposinfo[2] = "NA";
                        }
                    }
                    else
                    {
                        netposinfo[2] = "NA";
                    }
                    netposinfo[3] = "SELLQTY";
                    netposinfo[4] = NetPositionInfo[0]["BuyQuantity"].ToString();
                    netposinfo[5] = NetPositionInfo[0]["BuyOpenQuantity"].ToString();
                    netposinfo[6] = NetPositionInfo[0]["BuyNetQuantity"].ToString();
                    netposinfo[7] = NetPositionInfo[0]["BuyOpenAmount"].ToString();
                    netposinfo[8] = NetPositionInfo[0]["BuyNetAmount"].ToString();
                    netposinfo[9] = NetPositionInfo[0]["SellQuantity"].ToString();
                    netposinfo[10] = NetPositionInfo[0]["SellOpenQuantity"].ToString();
                    netposinfo[11] = NetPositionInfo[0]["SellNetQuantity"].ToString();
                    netposinfo[12] = NetPositionInfo[0]["SellOpenAmount"].ToString();
                    netposinfo[13] = NetPositionInfo[0]["SellNetValue"].ToString();
                    netposinfo[14] = NetPositionInfo[0]["AvgPrice"].ToString();
                    netposinfo[15] = NetPositionInfo[0]["BktQty"].ToString();
                    netposinfo[16] = NetPositionInfo[0]["Ltp"].ToString();
                    netposinfo[17] = MarketData.GetScripName(NetPositionInfo[0]["Exchange"].ToString(),
                                                               NetPositionInfo[0]["ScripCode"].ToString());

                    lock (dtNetTurnOverReport)
                    {
                        DataRow[] NetTurnOverReport = dtNetTurnOverReport.Select("ScripCode = '" + netposinfo[0].ToString() + "' AND Exchange ='"
                                            + netposinfo[1].ToString() + "' AND BuyOrSell ='" + netposinfo[3].ToString() + "'");

                        // An existing SELLQTY row is updated in place, including BktQty; otherwise
                        // the new row is added with the key values in slots 0, 1 and 3.
                        if (NetTurnOverReport.Length > 0)
                        {
                            NetTurnOverReport[0]["BuyQty"] = NetPositionInfo[0]["BuyQuantity"].ToString();
                            NetTurnOverReport[0]["BuyPrice"] = NetPositionInfo[0]["BuyOpenQuantity"].ToString();
                            NetTurnOverReport[0]["BuyValue"] = NetPositionInfo[0]["BuyNetQuantity"].ToString();
                            NetTurnOverReport[0]["BuyOpenValue"] = NetPositionInfo[0]["BuyOpenAmount"].ToString();
                            NetTurnOverReport[0]["SellPrice"] = NetPositionInfo[0]["BuyNetAmount"].ToString();
                            NetTurnOverReport[0]["SellValue"] = NetPositionInfo[0]["SellQuantity"].ToString();
                            NetTurnOverReport[0]["NetQty"] = NetPositionInfo[0]["SellNetQuantity"].ToString();
                            NetTurnOverReport[0]["NetValue"] = NetPositionInfo[0]["SellOpenAmount"].ToString();
                            NetTurnOverReport[0]["CurrentPrice"] = NetPositionInfo[0]["SellNetValue"].ToString();
                            NetTurnOverReport[0]["MtM"] = NetPositionInfo[0]["AvgPrice"].ToString();
                            NetTurnOverReport[0]["Ltp"] = NetPositionInfo[0]["Ltp"].ToString();
                            NetTurnOverReport[0]["BktQty"] = NetPositionInfo[0]["BktQty"].ToString();
                            NetTurnOverReport[0]["OpenQty"] = NetPositionInfo[0]["SellOpenQuantity"].ToString();
                        }
                        else
                        {
                            DataRow dr = dtNetTurnOverReport.Rows.Add(netposinfo);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.HandleException(this, "Error in PreCalNetTurnOverSummury: " + ex.Message);
            }
        }

        /// <summary>
        /// NETPosition
        /// Update LatestLTP
        /// </summary>
        /// <param name="scripCode"></param>
        /// <param name="LTP"></param>
        /// <param name="Exchange"></param>
        private void UpdateLTP(string scripCode, string LTP, string Exchange)
        {
            // Worked example for MtM: LTP 105.50, BuyPrice 100 and NetQty 5 give (105.50 - 100) /
            // 5 = 1.10, stored rounded to two places, and CurrentPrice becomes "105.50".
            decimal totalMtM = 0;
            int BuyNetQty = 0;
            decimal dcDiffValue = 0;
            decimal ltpValue;
            // The whole update, including the sum, runs under the turnover table's lock, so ticks
            // and confirmations do not interleave on that table.
            lock (dtNetTurnOverReport)
            {
                DataRow[] netposinfo = dtNetTurnOverReport.Select("ScripCode ='" + scripCode + "' AND Exchange ='"
                                    + Exchange + "' AND BuyOrSell='BUYQTY'");
                DataRow[] netposinfoSell;
                // The buy and sell sides each have their own try. A failure on one side, such as a
                // NetQty that Int32.Parse rejects, is raised through RaiseException, and the other
                // side and the total still run.
                try
                {
                    if (netposinfo.Length > 0)
                    {
                        // Changes are made to a copy of the row's values and written back with one
                        // ItemArray assignment, so each side's row is changed once.
                        object[] ob = netposinfo[0].ItemArray;
                        BuyNetQty = Int32.Parse(netposinfo[0]["NetQty"].ToString());
                        // A positive NetQty measures the price against BuyPrice, and zero or
                        // negative uses SellPrice. Either way the difference is divided by NetQty.
                        if (BuyNetQty > 0)
                        {
                            ltpValue = LTP.ToDecimal();
                            ob[dtNetTurnOverReport.Columns.IndexOf("CurrentPrice")] = ltpValue.ToString("0.00");
                            dcDiffValue = LTP.ToDecimal() - netposinfo[0]["BuyPrice"].ToString().ToDecimal();
                            ob[dtNetTurnOverReport.Columns.IndexOf("MtM")] = Math.Round(dcDiffValue / BuyNetQty, 2);
                        }
                        else
                        {
                            ltpValue = LTP.ToDecimal();
                            ob[dtNetTurnOverReport.Columns.IndexOf("CurrentPrice")] = ltpValue.ToString("0.00");
                            dcDiffValue = LTP.ToDecimal() - netposinfo[0]["SellPrice"].ToString().ToDecimal();
                            ob[dtNetTurnOverReport.Columns.IndexOf("MtM")] = Math.Round(dcDiffValue / BuyNetQty, 2);
                        }
                        netposinfo[0].ItemArray = ob;
                    }
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseException(null, ex);
                }

                // The SELLQTY row for the same scrip code and exchange gets the same CurrentPrice
                // and MtM treatment.
                netposinfoSell = dtNetTurnOverReport.Select("ScripCode ='" + scripCode + "' AND Exchange ='"
                                    + Exchange + "' AND BuyOrSell='SELLQTY'");
                if (netposinfoSell.Length > 0)
                {
                    try
                    {
                        object[] obSell = netposinfoSell[0].ItemArray;
                        BuyNetQty = Int32.Parse(netposinfoSell[0]["NetQty"].ToString());
                        if (BuyNetQty > 0)
                        {
                            ltpValue = LTP.ToDecimal();
                            obSell[dtNetTurnOverReport.Columns.IndexOf("CurrentPrice")] = ltpValue.ToString("0.00");
                            dcDiffValue = LTP.ToDecimal() - netposinfoSell[0]["BuyPrice"].ToString().ToDecimal();
                            obSell[dtNetTurnOverReport.Columns.IndexOf("MtM")] = Math.Round(dcDiffValue / BuyNetQty, 2);
                        }
                        else
                        {
                            ltpValue = LTP.ToDecimal();
                            obSell[dtNetTurnOverReport.Columns.IndexOf("CurrentPrice")] = ltpValue.ToString("0.00");
                            dcDiffValue = LTP.ToDecimal() - netposinfoSell[0]["SellPrice"].ToString().ToDecimal();
                            obSell[dtNetTurnOverReport.Columns.IndexOf("MtM")] = Math.Round(dcDiffValue / BuyNetQty, 2);
                        }
                        netposinfoSell[0].ItemArray = obSell;
                    }
                    catch (Exception ex)
                    {
                        GeneralEvents.Reference.RaiseException(null, ex);
                    }
                }

                // Compute with an empty filter sums MtM over every turnover row, both sides of all
                // scrips. If the result does not parse, TryParse leaves totalMtM at zero, and zero
                // is sent.
                decimal.TryParse(dtNetTurnOverReport.Compute("Sum(MtM)", "").ToString(), out totalMtM);
                ReportData.TradeTigerTT.oLimitstatement.UpdateAccountPosition(totalMtM, "PNL", decimal.Zero);
            }
        }

        /// <summary>
        /// NET POSITION Report
        /// </summary>
        private void LoadNETPosition()
        {
            // Runs on the dispatcher thread, queued by UpdateNetPostionCMC. It adds a BUYQTY
            // turnover row, with BktQty set to NO_VAL, for every position row whose buy or sell
            // net quantity is not '0', and skips scrips that already have one. It locks only the
            // turnover table.
            object[] netposinfo = new object[18];
            foreach (DataRow dr in dtNetPostionReport.Select("BuyNetQty <> '" + 0 + "' OR SellNetQty <> '" + 0 + "'"))
            {
                // The row's values are copied before they are read and assigned back at the end,
                // so the row's contents are the same afterwards.
                object[] data = dr.ItemArray;
                try
                {
                    netposinfo[0] = dr["ScripCode"].ToString();
                    netposinfo[1] = dr["Exchange"].ToString();
                    if (!string.IsNullOrEmpty(MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString())))
                    {
                        if (!string.IsNullOrEmpty(Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(dr["Exchange"].ToString()), MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString())))))
                        {
                            netposinfo[2] = Utility.RetrieveScripNamefromProxy((CashScripMaster)Locator.GetObject(Utility.GetMarket(dr["Exchange"].ToString()), MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString())));
                        }
                        else
                        {
                            netposinfo[2] = "NA";
                        }
                    }
                    else
                    {
                        netposinfo[2] = "NA";
                    }
                    netposinfo[3] = "BUYQTY";
                    netposinfo[4] = dr["BuyQty"].ToString();
                    netposinfo[5] = dr["BuyOpenQty"].ToString();
                    netposinfo[6] = dr["BuyNetQty"].ToString();
                    netposinfo[7] = dr["BuyOpenValue"].ToString();
                    netposinfo[8] = dr["BuyNetValue"].ToString();
                    netposinfo[9] = dr["SellQty"].ToString();
                    netposinfo[10] = dr["SellOpenQty"].ToString();
                    netposinfo[11] = dr["SellNetQty"].ToString();
                    netposinfo[12] = dr["SellOpenValue"].ToString();
                    netposinfo[13] = dr["SellNetValue"].ToString();
                    netposinfo[14] = dr["AvgPrice"].ToString();
                    netposinfo[15] = ConstantReportData.NO_VAL;
                    netposinfo[16] = dr["Ltp"].ToString();
                    netposinfo[17] = MarketData.GetScripName(dr["Exchange"].ToString(), dr["ScripCode"].ToString());
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseMessage(null, "Error in LoadNETPosition while accessing dr: " + ex.Message + "," + ex.StackTrace);
                }
                lock (dtNetTurnOverReport)
                {
                    // Inserts only when no row with this ScripCode, Exchange and BUYQTY key exists
                    // yet; existing rows are left unchanged.
                    if (!dtNetTurnOverReport.Rows.Contains(new object[] { netposinfo[0].ToString(), netposinfo[1].ToString(), netposinfo[3].ToString() }))
                    {
                        DataRow drchk = dtNetTurnOverReport.Rows.Add(netposinfo);
                    }
                }
                dr.ItemArray = data;
            }
        }

        #region IReportInterface Members

        /// <summary>
        /// Method to Get Report Data
        /// </summary>
        /// <returns>DataTable</returns>
        public override DataTable GetReport(int indx)
        {
            // Every index returns the same live turnover table, not a copy, so callers see later
            // updates.
            return dtNetTurnOverReport;
        }

        /// <summary>
        /// To update BktQty of NTO Summry on click of refresh button
        /// If not updated then on setting the BktQty = "0"(Set As None) Net Postioin will not be in sync from NTO
        /// If NetPos is not refreshed
        /// </summary>
        public void UpdateBktQtyValue(string exchange, string scripCode, string orderQty)
        {
            // Subtracts orderQty from BktQty on each SELLQTY row for the scrip and exchange; with
            // BktQty 100 and orderQty 40, the row then holds 60. BUYQTY rows are not touched, and
            // no lock is taken on the table.
            foreach (DataRow dr in dtNetTurnOverReport.Select("ScripCode ='" + scripCode + "' AND Exchange ='"
                    + exchange + "' AND BuyOrSell='SELLQTY'"))
            {
                dr["BktQty"] = Utility.GetInt(dr["BktQty"]) - Utility.GetInt(orderQty);
            }
        }

        #endregion

    }
}
