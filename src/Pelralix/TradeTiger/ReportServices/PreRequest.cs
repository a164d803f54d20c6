/*
 * Keeps the in-memory DataTables behind a set of trading reports and builds the request text that
 * asks the server for each report. A caller runs Init for a report to create its tables, then
 * GridViewFormation to give them columns and keys, then PreRequestToServer to get the request
 * string, which also registers the new request id against the report. Replies, confirmations and
 * price ticks enter through public wrappers that forward to abstract hooks a subclass implements.
 * Order records queued with EnQFOChildOrder are handled one at a time on a background thread,
 * which rewrites each record into a buy row and a sell row in dtNFOrderReportChild, while the
 * scrip name lists are changed on the WPF dispatcher thread.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Pelralix.TradeTiger.Global;
using System.Windows.Threading;
using Pelralix.TradeTiger.DataModel;
using System.Threading;
using System.Collections.ObjectModel;

namespace Pelralix.TradeTiger.ReportServices
{
    /// <summary>
    /// Base for report handlers: it owns the shared tables, counters and scrip lists, while reading
    /// server data into rows is left to the abstract hooks that subclasses supply.
    /// </summary>
    public abstract class PreRequest
    {
        public ReportRequest isRequestDownloaded;
        #region Datatables
        /// <summary>
        /// Every table here stays null until Init creates the ones for a given report; the string
        /// passed to each constructor is only the table name, and GridViewFormation adds the
        /// columns and keys afterwards.
        /// </summary>
        public DataTable dtOrderReport;
        /// <summary>
        /// Replaced at the end of the EOrder branch of GridViewFormation by a full copy of
        /// dtOrderReport, taken under its lock, so it carries the same columns, key, expressions
        /// and current rows.
        /// </summary>
        public DataTable dtOrderReportTemp;
        public DataTable dtOrderDetail;
        public DataTable dtTradeDetail;
        public DataTable dtBktDetails;
        public DataTable dtTrlDetails;
        public DataTable dtNewOrderDetails;
        public DataTable dtDPSRReport;
        public DataTable dtNetTurnOverReport;
        public DataTable dtNetPostionReport;
        /// <summary>
        /// Replaced in the ENet branch of GridViewFormation by a copy of dtNetPostionReport that
        /// keeps the Exchange and SecurityAlias key.
        /// </summary>
        public DataTable dtNetPostionReportTemp;
        public DataTable dtLimitReport;
        public DataTable dtIntradayLimit;
        public DataTable dtUnSettledPos;
        public DataTable dtIntradayLimitDetails;
        public DataTable dtNFOrderReport;
        /// <summary>
        /// Filled by the order queue thread with two rows per parent OrderRefNo, a buy row and a
        /// sell row; GridViewFormation copies the order book schema into it and then drops the key,
        /// so the two rows of a pair can share a ClOrdId.
        /// </summary>
        public DataTable dtNFOrderReportChild;
        /// <summary>
        /// Holds the latest raw record per OrderRefNo as written by the array overload of
        /// ProcessFOChild; unlike dtNFOrderReportChild it keeps the ClOrdId primary key.
        /// </summary>
        public DataTable dtNFOrderReportChild_Single;
        public DataTable dtNFOrderDetail;
        public DataTable dtNFTradeDetail;
        public DataTable dtMXOrderDetail;
        public DataTable dtMXTradeDetail;
        public DataTable dtNFNetPostionReport;
        public DataTable dtNFULWiseMarginReport;
        public DataTable dtMXLimitStatement;
        public DataTable dtNCCurLimitStatement;
        public DataTable dtNCTradeReport;
        public DataTable dtClientavalLmtReport;
        #endregion

        #region count variables
        /// <summary>
        /// Set by PreRequestToServer to the code of the report being requested and sent as the
        /// request's PType; it keeps the code of the last request built, and is empty for reports
        /// that have no code.
        /// </summary>
        public string Ptype;
        public string ReportName;
        /// <summary>
        /// PreRequestToServer sets the counter that belongs to the requested report back to zero
        /// before it builds the request, so a new fetch starts its count again.
        /// </summary>
        public int totalCrntRecdCountNCOrder;
        public int TemptotalCrntRecdCountNCOrder;
        public int TemptotalCrntRecdCountNetPos;
        public int TemptotalCrntRecdCountDpsr;
        public int totalCrntRecdCountNCNet;
        public int totalCrntRecdCountNCDpsr;
        public int totalCrntRecdCountNCLmt;
        public int totalCrntRecdCountNCEMFLmt;
        public int totalCrntRecdCountNCIntrLmt;
        public int totalCrntRecdCountNCUnset;
        public int totalCrntRecdCountNFOrder;
        public int totalCrntRecdCountNFNet;
        public int totalCrntRecdCountNFUlwise;
        public int totalCrntRecdCountComLmt;
        public int totalCrntRecdCountNCCurrLmt;
        public int totalCrntRecdCountNCOrdDet;
        public int totalCrntRecdCountNCTradeDet;
        public int totalCrntRecdCountNCTrailDet;
        public int totalCrntRecdCountClientavalLmt;
        public int recordcount;
        public int totalCrntRecdCountNFOrdDet;
        public int totalCrntRecdCountNFTradeDet;
        #endregion
        public int dataColumnNunmberStart;

        #region Variables
        public List<string> rowData = new List<string>();
        /// <summary>
        /// Created by Init for FOrder or NCFOOrderReport as a background thread, so it does not
        /// keep the process alive, and runs the parameterless ProcessFOChild loop.
        /// </summary>
        private System.Threading.Thread childOrderThread;
        /// <summary>
        /// Carries copies of order records paired with a flag: true sends the record to
        /// ProcessFOParent, false to the array overload of ProcessFOChild. It stays null until Init
        /// runs for FOrder or NCFOOrderReport.
        /// </summary>
        private CQueue<Tuple<object[], bool>> childOrderQueue;
        /// <summary>
        /// Records which limit reports have been marked as requested. Only the presence of a key is
        /// read, never the stored value, and every access locks the dictionary itself.
        /// </summary>
        protected Dictionary<ReportsName, bool> dicIsRequested = new Dictionary<ReportsName, bool>();
        public DataTable dtReportChild;
        public DataTable dtReportChildTemp;
        /// <summary>
        /// Replaced in the EDPSR branch of GridViewFormation by a copy of dtDPSRReport with its
        /// Exchange and SecurityAlias key and the Quantity default.
        /// </summary>
        public DataTable dtDPSRReportTemp;

        /// <summary>
        /// Distinct scrip or exchange names per report. In this class they change only inside
        /// dispatcher delegates in UpdateScripListOnMCast and UpdateScripList, and the Get methods
        /// below return these same instances, so holders of a list see every later change.
        /// </summary>
        private ObservableCollection<string> scripNameList = new ObservableCollection<string>();
        private ObservableCollection<string> scripNameListNetPosition = new ObservableCollection<string>();
        private ObservableCollection<string> scripNameListDPSR = new ObservableCollection<string>();
        private ObservableCollection<string> scripNameListNF = new ObservableCollection<string>();
        private ObservableCollection<string> scripNameListTOR = new ObservableCollection<string>();
        private ObservableCollection<string> scripNameListULMarginWise = new ObservableCollection<string>();
        #endregion

        protected PreRequest()
        {

        }

        /// <summary>
        /// Answers for the two limit reports only: a report counts as pending until
        /// SetLimitReportRequested has marked it. The check runs under the dictionary lock so it
        /// cannot interleave with a mark or a clear.
        /// </summary>
        public bool IsLimitReportRequestPending(ReportsName reportsName)
        {
            lock (dicIsRequested)
            {
                if (reportsName == ReportsName.EquityCommodityLimit)
                {
                    return !dicIsRequested.ContainsKey(ReportsName.EquityCommodityLimit);

                }
                else if (reportsName == ReportsName.EquityDerivativesLimit)
                {
                    return !dicIsRequested.ContainsKey(ReportsName.EquityDerivativesLimit);
                }
            }
            // Any other report name is reported as not pending, because only the two limit reports
            // are checked.
            return false;
        }

        /// <summary>
        /// Marks a report as requested. The indexer overwrites an existing entry instead of
        /// throwing the way Add would, so marking the same report twice leaves one entry.
        /// </summary>
        public void SetLimitReportRequested(ReportsName reportsName)
        {
            lock (dicIsRequested)
            {
                dicIsRequested[reportsName] = true;
            }
        }

        /// <summary>
        /// True only while no report at all has been marked, so marking either limit report, or any
        /// other name, makes this false.
        /// </summary>
        public bool IsLimitReportRequestPending()
        {
            lock (dicIsRequested)
            {
                return dicIsRequested.Count == 0;
            }
        }

        /// <summary>
        /// Removes every mark, after which both limit reports count as pending again and the
        /// parameterless overload returns true.
        /// </summary>
        public void ClearLimitReportRequested()
        {
            lock (dicIsRequested)
            {
                dicIsRequested.Clear();
            }
        }

        /// <summary>
        /// Subclass hook that turns a fetched reply, already split into string fields, into rows;
        /// PreRexponceFromServer is its only caller here.
        /// </summary>
        protected abstract void ProcessReport(string[] fetchData, ReportsName reportsName = ReportsName.None);

        /// <summary>
        /// Subclass hook for confirmation messages, reached through
        /// ProcessUpdateReportFromConfirmationRep.
        /// </summary>
        protected abstract void ProcessConfirmation(string[] fetchData, ReportsName reportsName = ReportsName.None);

        /// <summary>
        /// Subclass hook that hands back the table for a report; which of the fields above it
        /// returns is up to the subclass.
        /// </summary>
        public abstract DataTable GetReport(ReportsName reportName);

        /// <summary>
        /// Subclass hook for a price tick, reached through ProcessUpdatePriceValue.
        /// </summary>
        protected abstract void ProcessUpdatePrice(Tick tick);

        /// <summary>
        /// Creates fresh, empty tables for one report and replaces any earlier instances with them,
        /// so rows and columns from before are gone. It must run before GridViewFormation, which
        /// locks these tables and fails on a null one. Several names share a branch and so share
        /// tables, for example NCFOOrderReport and FOrder. Names with no case leave every field
        /// unchanged.
        /// </summary>
        public void Init(ReportsName report)
        {
            switch (report)
            {
                case ReportsName.EOrder:
                    dtOrderReport = new DataTable("ClOrdId");

                    dtOrderReportTemp = new DataTable("ClOrdIdTemp");
                    dtBktDetails = new DataTable("BktClOrdId");
                    dtTrlDetails = new DataTable("followerClOrdId");
                    // The EOrder branch also creates the bracket and follower tables, so a later
                    // ETwoLeg Init replaces the same dtTrlDetails instance.
                    dtReportChild = new DataTable("BracketOrderNumber");
                    dtReportChildTemp = new DataTable("BracketOrderNumberTemp");
                    break;

                case ReportsName.ENet:
                    dtNetTurnOverReport = new DataTable();
                    dtNetPostionReportTemp = new DataTable("Scrip_CdTemp");
                    dtNetPostionReport = new DataTable("Scrip_Cd");
                    break;

                case ReportsName.EquityCommodityLimit:
                    dtLimitReport = new DataTable("Exchange");
                    break;

                case ReportsName.EDPSR:
                    dtDPSRReportTemp = new DataTable();
                    dtDPSRReport = new DataTable();
                    break;
                case ReportsName.EUnSet:
                    dtUnSettledPos = new DataTable("UnSettled_Scrip_Cd");
                    break;
                case ReportsName.EquityIntradayLimits:
                    dtIntradayLimit = new DataTable();
                    dtIntradayLimitDetails = new DataTable();
                    break;

                case ReportsName.NCFOOrderReport:
                case ReportsName.FOrder:
                    dtNFOrderReport = new DataTable("NFClOrdId");
                    dtNFOrderReportChild = new DataTable("NFBracketOrderNumber");
                    dtNFOrderReportChild_Single = new DataTable("NFBracketOrderNumberSingle");
                    dtMXOrderDetail = new DataTable("MXCommonOrderNumber");
                    dtMXTradeDetail = new DataTable("MXTradeCommonOrderNumber");
                    // Each call for these two names builds a new queue and starts one more thread
                    // running ProcessFOChild(). That loop reads the childOrderQueue field on every
                    // pass, so it always works on whichever queue is current.
                    childOrderQueue = new CQueue<Tuple<object[], bool>>("childOrderQueue");
                    childOrderThread = null;
                    childOrderThread = new System.Threading.Thread(ProcessFOChild);
                    childOrderThread.Name = "ChildOrderThread";
                    childOrderThread.IsBackground = true;
                    childOrderThread.Start();
                    break;

                case ReportsName.NCFONetPositionRpt:
                case ReportsName.FDNet:
                    // NCFONetPositionRpt and FDNet share this one table; GridViewFormation builds
                    // its columns for FDNet or NFNetPosition.
                    dtNFNetPostionReport = new DataTable();
                    break;

                case ReportsName.FOULWiseMarginRpt:
                case ReportsName.FUlTotMarginInUl:
                    dtNFULWiseMarginReport = new DataTable();
                    break;

                case ReportsName.FOMarginCalcRpt:
                case ReportsName.MocLimitStatement:
                    dtMXLimitStatement = new DataTable("MXExchange");
                    break;
                case ReportsName.ETwoLeg:
                    // Only the follower table is created here, without the order tables that the
                    // EOrder branch adds.
                    dtTrlDetails = new DataTable("followerClOrdId");
                    break;
                case ReportsName.ENewOrder:
                    dtNewOrderDetails = new DataTable("ConfClOrdId");
                    break;
                case ReportsName.ETradeConfirm:
                    dtTradeDetail = new DataTable("RequestId");
                    break;
                case ReportsName.FOrderDetails:
                    dtNFOrderDetail = new DataTable("NFOrderDetail");
                    break;
                case ReportsName.FTradeDetails:
                    dtNFTradeDetail = new DataTable("AvgTrdPrc");
                    break;
                case ReportsName.NCCurrencyLimitRpt:
                case ReportsName.CurrencyLimitStatement:
                    dtNCCurLimitStatement = new DataTable("CurExchange");
                    break;

                case ReportsName.ETradeConfirmReport:
                    dtNCTradeReport = new DataTable("NSEExchangeTradeNo");
                    break;

                case ReportsName.ClientavalLimit:
                    dtClientavalLmtReport = new DataTable("ClientavalExchange");
                    break;

            }
        }


        private void OnDataColumnChanged(object sender, DataColumnChangeEventArgs e)
        {

        }

        public delegate void OnLoggerHandler(object sender, string s);

        public event OnLoggerHandler OnLogger;

        public void RaiseOnLogger(string msg)
        {
            GeneralEvents.Reference.RaiseOnLogger(this, msg);
        }

        /// <summary>
        /// Builds the request text for one report code. It fills an OrderReportHeader with the
        /// session id and fixed fetch settings, wraps it in a DynaPreRequestHeader with the user id
        /// and the code, registers the new request id against reportName, and returns the wrapper's
        /// ToString output.
        /// </summary>
        private string GetMXRepRequest(string reportType, ReportsName reportName)
        {
            try
            {
                // An empty or null code returns an empty string at once, before any request id is
                // made or registered.
                if (String.IsNullOrEmpty(reportType))
                {
                    return string.Empty;
                }
                OrderReportHeader fetchDataHdr = new OrderReportHeader();
                fetchDataHdr.FetchSessionId = Constants.SessionID.ToString();
                OrderReportHeader orderReportHeader = fetchDataHdr;
                // The connectivity code is the text of 1880, and the terminal id appends 1800 to
                // that text, giving 18801800. fetchDataHdr, orderReportHeader and
                // orderReportHeader1 all refer to the same header object.
                int connectivityCode = 1880;
                orderReportHeader.ConnectivityCode = connectivityCode.ToString();
                OrderReportHeader orderReportHeader1 = fetchDataHdr;
                connectivityCode = 1880;
                orderReportHeader1.TerminalId = connectivityCode.ToString() + "1800";
                // The segment N, the empty timestamps, the empty last record id and the record
                // count text 1800 are the same in every request built here.
                fetchDataHdr.ReportSegment = "N";
                fetchDataHdr.TstampFrom = "";
                fetchDataHdr.TstampTo = "";
                fetchDataHdr.LastRecordId = "";
                fetchDataHdr.NoOfRecord = "1800";
                // A new request id, which the reply carries back and oReqId maps to the report.
                fetchDataHdr.RequestId = RequestIDGen.RequestID(reportType, fetchDataHdr.ReportSegment);
                DynaPreRequestHeader fetchData = new DynaPreRequestHeader();
                fetchData.Header = fetchDataHdr;
                fetchData.ClientID = String.Empty;
                fetchData.BranchCode = String.Empty;
                fetchData.PLoginId = Constants.UserID;
                fetchData.PScrip = String.Empty;
                fetchData.Segment = String.Empty;
                fetchData.PType = reportType;
                // Registration comes before serialising. An exception here or in ToString is
                // logged by the catch below and the caller gets an empty string, the same result
                // as for an empty code.
                RequestUtilityNew.ObjRequestUtilityNew.oReqId.Add(fetchDataHdr.RequestId, reportName);

                return fetchData.ToString();
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger("Exception in GoForMXOrderRep() , ex - " + ex.Message + ", Stack trace : " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Adds columns, and for most reports a primary key, to the tables Init created, taking
        /// column ids and type tags from the matching column definition singleton. A tag that
        /// matches none of the known constants leaves the column at DataColumn's default type,
        /// string. A column whose name already exists is skipped, so a repeated call adds nothing,
        /// except for FOrder, which rebuilds its table. An exception, such as a null table or a
        /// named column that is absent, is logged and the rest of that branch is skipped.
        /// </summary>
        public void GridViewFormation(ReportsName ReportName)
        {
            try
            {
                switch (ReportName)
                {
                    case ReportsName.EOrder:
                        {
                            for (int i = 0; i < ColOrderBook.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColOrderBook.Instance.Get()[i].ID);

                                var columnType = ColOrderBook.Instance.Get()[i].Type;
                                // A null type tag leaves the column as string. For TypeBool the
                                // column also gets false as its default, so new rows hold false
                                // rather than DBNull.
                                if (columnType != null)
                                {
                                    if (columnType.Equals(Constants.TypeCharDate))
                                    {
                                        dcHd.DataType = typeof(string);
                                    }
                                    else if (columnType.Equals(Constants.TypeInt))
                                    {
                                        dcHd.DataType = typeof(int);
                                    }
                                    else if (columnType.Equals(Constants.TypeDouble))
                                    {
                                        dcHd.DataType = typeof(double);
                                    }
                                    else if (columnType.Equals(Constants.TypeTime))
                                    {
                                        dcHd.DataType = typeof(DateTime);
                                    }
                                    else if (columnType.Equals(Constants.TypeBool))
                                    {
                                        dcHd.DefaultValue = false;
                                        dcHd.DataType = typeof(bool);//to show as combo box
                                    }
                                }

                                // The lock is taken per column, so the check for an existing name
                                // and the Add happen together.
                                lock (dtOrderReport)
                                {
                                    if (!dtOrderReport.Columns.Contains(ColOrderBook.Instance.Get()[i].ID))
                                    {
                                        dtOrderReport.Columns.Add(dcHd);
                                    }
                                }

                            }

                            // The expression turns OrderStatus into a rank: '4' gives 0, '8' gives
                            // 1, 'X' gives 2, '3' gives 3, '23' gives 4, '0' gives 5, 'R' gives 6
                            // and anything else 7. A row with OrderStatus '8' therefore gets
                            // StatusOrder 1, so sorting on StatusOrder follows these ranks instead
                            // of the raw codes.
                            string strStatus = "iif(OrderStatus='23', 4, iif(OrderStatus='0', 5, iif(OrderStatus='R', 6, " +
                                  "iif(OrderStatus='8', 1, iif(OrderStatus='4', 0, iif(OrderStatus='X', 2, iif(OrderStatus='3', 3, 7)))))))";
                            lock (dtOrderReport)
                            {
                                // ExchOrderId and OrderStatusCode become computed copies of
                                // ClOrdId and OrderStatus, so they are read-only and change
                                // whenever the source column changes. All four named columns must
                                // come from ColOrderBook, otherwise the indexer returns null and
                                // the branch throws.
                                dtOrderReport.Columns["ExchOrderId"].Expression = "ClOrdId";
                                dtOrderReport.Columns["OrderStatusCode"].Expression = "OrderStatus";
                                dtOrderReport.Columns["StatusOrder"].Expression = strStatus;
                                dtOrderReport.Columns["OrderStatus"].AllowDBNull = true;
                                // ClOrdId becomes the key, so adding a second row with the same
                                // ClOrdId throws. The temp table is copied only after that, so it
                                // gets the key as well.
                                dtOrderReport.PrimaryKey = new DataColumn[] { dtOrderReport.Columns["ClOrdId"] };
                                dtOrderReportTemp = dtOrderReport.Copy();
                            }
                        }
                        break;

                    case ReportsName.ENet:
                        {
                            // Unlike EOrder, the whole build here runs under one lock on
                            // dtNetPostionReport, which also covers the copy into the temp table.
                            lock (dtNetPostionReport)
                            {
                                for (int i = 0; i < ColEquityNetPosition.Instance.Get().Length; i++)
                                {
                                    DataColumn dcHd = new DataColumn(ColEquityNetPosition.Instance.Get()[i].ID);

                                    switch (ColEquityNetPosition.Instance.Get()[i].Type)
                                    {
                                        case Constants.TypeCharDate:
                                            dcHd.DataType = typeof(string);
                                            break;
                                        case Constants.TypeInt:
                                            dcHd.DataType = typeof(int);
                                            break;
                                        case Constants.TypeDouble:
                                            dcHd.DataType = typeof(double);
                                            break;
                                        case Constants.TypeTime:
                                            dcHd.DataType = typeof(DateTime);
                                            break;
                                    }

                                    if (!dtNetPostionReport.Columns.Contains(ColEquityNetPosition.Instance.Get()[i].ID))
                                    {
                                        dtNetPostionReport.Columns.Add(dcHd);
                                    }
                                }

                                // Rows are keyed on the pair Exchange and SecurityAlias, so a
                                // scrip code can appear once per exchange. The copy made next
                                // carries this key and the current rows.
                                DataColumn[] pkCols = new DataColumn[2];
                                pkCols[0] = dtNetPostionReport.Columns["Exchange"];
                                pkCols[1] = dtNetPostionReport.Columns["SecurityAlias"];
                                dtNetPostionReport.PrimaryKey = pkCols;
                                dtNetPostionReportTemp = dtNetPostionReport.Copy();
                            }
                        }
                        break;

                    case ReportsName.EquityCommodityLimit:
                        // The limit table gets only its two fixed columns here, plus one that
                        // depends on the commodity flag; no primary key is set.
                        lock (dtLimitReport)
                        {
                            DataColumn dc = new DataColumn("Exchange", typeof(string));
                            if (!dtLimitReport.Columns.Contains("Exchange"))
                            {
                                dtLimitReport.Columns.Add(dc);
                            }
                            DataColumn dc2 = new DataColumn("SecurityAlias", typeof(int));
                            if (!dtLimitReport.Columns.Contains("SecurityAlias"))
                            {
                                dtLimitReport.Columns.Add(dc2);
                            }
                            // When the flag is off, the column is removed if it exists, so calling
                            // this again after the flag changes brings the schema back in line
                            // with it.
                            if (Constants.IsCommodityNewVertion)
                            {
                                dc2 = new DataColumn("BseExchangeSegment", typeof(int));
                                if (!dtLimitReport.Columns.Contains("BseExchangeSegment"))
                                {
                                    dtLimitReport.Columns.Add(dc2);
                                }

                            }
                            else
                            {
                                if (dtLimitReport.Columns.Contains("BseExchangeSegment"))
                                {
                                    dtLimitReport.Columns.Remove("BseExchangeSegment");
                                }
                            }


                        }
                        break;

                    case ReportsName.EUnSet:
                        {
                            // Here the check for an existing name comes before the column is
                            // built, and no primary key is set for unsettled positions.
                            for (int i = 0; i < ColUnSettledPos.Instance.Get().Length; i++)
                            {
                                if (!dtUnSettledPos.Columns.Contains(ColUnSettledPos.Instance.Get()[i].ID))
                                {
                                    DataColumn dcHd = new DataColumn(ColUnSettledPos.Instance.Get()[i].ID);

                                    switch (ColUnSettledPos.Instance.Get()[i].Type)
                                    {
                                        case Constants.TypeCharDate:
                                            dcHd.DataType = typeof(string);
                                            break;
                                        case Constants.TypeInt:
                                            dcHd.DataType = typeof(int);
                                            break;
                                        case Constants.TypeDouble:
                                            dcHd.DataType = typeof(double);
                                            break;
                                        case Constants.TypeTime:
                                            dcHd.DataType = typeof(DateTime);
                                            break;
                                    }

                                    lock (dtUnSettledPos)
                                    {
                                        dtUnSettledPos.Columns.Add(dcHd);
                                    }
                                }
                            }
                        }
                        break;

                    case ReportsName.EquityIntradayLimits:
                        {
                            for (int i = 0; i < ColIntradayLimits.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColIntradayLimits.Instance.Get()[i].ID);

                                switch (ColIntradayLimits.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }

                                lock (dtIntradayLimit)
                                {
                                    if (!dtIntradayLimit.Columns.Contains(ColIntradayLimits.Instance.Get()[i].ID))
                                    {
                                        dtIntradayLimit.Columns.Add(dcHd);
                                    }
                                }
                            }

                            // The key is made of the first two columns by position, so the order
                            // of the ColIntradayLimits definitions decides which columns form it.
                            DataColumn[] pkCols = new DataColumn[2];
                            pkCols[0] = dtIntradayLimit.Columns[0];
                            pkCols[1] = dtIntradayLimit.Columns[1];
                            dtIntradayLimit.PrimaryKey = pkCols;
                        }
                        break;

                    case ReportsName.EDPSR:
                        lock (dtDPSRReport)
                        {
                            for (int i = 0; i < ColEquityDpsr.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColEquityDpsr.Instance.Get()[i].ID);

                                switch (ColEquityDpsr.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;

                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;

                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;

                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }
                                if (!dtDPSRReport.Columns.Contains(ColEquityDpsr.Instance.Get()[i].ID))
                                {
                                    dtDPSRReport.Columns.Add(dcHd);
                                }
                            }
                            // Quantity accepts null and defaults to 0, so a new row with no
                            // quantity holds 0 instead of DBNull.
                            dtDPSRReport.Columns["Quantity"].AllowDBNull = true;
                            dtDPSRReport.Columns["Quantity"].DefaultValue = 0;
                            DataColumn[] pkCols1 = new DataColumn[2];
                            pkCols1[0] = dtDPSRReport.Columns["Exchange"];
                            pkCols1[1] = dtDPSRReport.Columns["SecurityAlias"];
                            dtDPSRReport.PrimaryKey = pkCols1;
                            dtDPSRReportTemp = dtDPSRReport.Copy();
                        }
                        break;

                    case ReportsName.FOrder:
                        lock (dtNFOrderReport)
                        {
                            // FOrder drops the key, the rows and the columns before it rebuilds,
                            // so unlike the other branches every call starts from an empty table
                            // and existing order rows are lost.
                            dtNFOrderReport.PrimaryKey = null;
                            dtNFOrderReport.Rows.Clear();
                            dtNFOrderReport.Columns.Clear();
                            for (int i = 0; i < ColOrderBookNF.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColOrderBookNF.Instance.Get()[i].ID);

                                switch (ColOrderBookNF.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                    case Constants.TypeBool:
                                        break;
                                    default:
                                        break;
                                }

                                if (!dtNFOrderReport.Columns.Contains(ColOrderBookNF.Instance.Get()[i].ID))
                                {
                                    dtNFOrderReport.Columns.Add(dcHd);
                                }
                            }
                            dtNFOrderReport.PrimaryKey = new DataColumn[] { dtNFOrderReport.Columns["ClOrdId"] };
                            // The child table is a copy of the schema with the key removed, so the
                            // buy and sell rows built from one record can both be stored. The
                            // single table keeps ClOrdId as its key, and the check below sets it
                            // again if the copy reports no key.
                            dtNFOrderReportChild = dtNFOrderReport.Copy();
                            dtNFOrderReportChild.PrimaryKey = null;
                            dtNFOrderReportChild_Single = dtNFOrderReport.Copy();
                            if (dtNFOrderReportChild_Single.PrimaryKey == null)
                            {
                                dtNFOrderReportChild_Single.PrimaryKey = new DataColumn[] { dtNFOrderReportChild_Single.Columns["ClOrdId"] };
                            }
                        }
                        break;

                    case ReportsName.FUlTotMarginInUl:
                        {
                            for (int i = 0; i < ColUnderlyingLimit.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColUnderlyingLimit.Instance.Get()[i].ID);

                                switch (ColUnderlyingLimit.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }

                                lock (dtNFULWiseMarginReport)
                                {
                                    if (!dtNFULWiseMarginReport.Columns.Contains(ColUnderlyingLimit.Instance.Get()[i].ID))
                                    {
                                        dtNFULWiseMarginReport.Columns.Add(dcHd);
                                    }
                                }
                            }

                            // The key has four columns: UnderlyingName, Exchange, SecurityAlias
                            // and a fourth that depends on which optional column exists.
                            DataColumn[] pkCols = new DataColumn[4];
                            pkCols[0] = dtNFULWiseMarginReport.Columns["UnderlyingName"];
                            pkCols[1] = dtNFULWiseMarginReport.Columns["Exchange"];
                            pkCols[2] = dtNFULWiseMarginReport.Columns["SecurityAlias"];
                            // AccountNnumber is assigned after ExpiryDate, so when both columns
                            // exist the key uses AccountNnumber.
                            if (dtNFULWiseMarginReport.Columns["ExpiryDate"] != null)
                                pkCols[3] = dtNFULWiseMarginReport.Columns["ExpiryDate"];
                            if (dtNFULWiseMarginReport.Columns["AccountNnumber"] != null)
                                pkCols[3] = dtNFULWiseMarginReport.Columns["AccountNnumber"];
                            dtNFULWiseMarginReport.PrimaryKey = pkCols;
                        }
                        break;

                    case ReportsName.FDNet:
                    case ReportsName.NFNetPosition:
                        {
                            for (int i = 0; i < ColFONetPosition.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColFONetPosition.Instance.Get()[i].ID);

                                switch (ColFONetPosition.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:

                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }

                                lock (dtNFNetPostionReport)
                                {
                                    if (!dtNFNetPostionReport.Columns.Contains(ColFONetPosition.Instance.Get()[i].ID))
                                    {
                                        dtNFNetPostionReport.Columns.Add(dcHd);
                                    }
                                }
                            }

                            // The break-even columns are added before the key is set, between the
                            // two locks, and are skipped when a previous call already added them.
                            CreateNetAvgPriceColumns();

                            lock (dtNFNetPostionReport)
                            {
                                // Net positions are keyed on ContractSymbol and ExpiryDate, so the
                                // same contract can appear once per expiry.
                                DataColumn[] pkCols = new DataColumn[2];
                                pkCols[0] = dtNFNetPostionReport.Columns["ContractSymbol"];
                                pkCols[1] = dtNFNetPostionReport.Columns["ExpiryDate"];
                                dtNFNetPostionReport.PrimaryKey = pkCols;
                            }
                        }
                        break;

                    case ReportsName.MocLimitStatement:
                        {
                            // Only Exchange and SecurityAlias are ensured here; no other column
                            // and no key are set for this statement.
                            lock (dtMXLimitStatement)
                            {
                                if (!dtMXLimitStatement.Columns.Contains("Exchange"))
                                {
                                    DataColumn dcExchange = new DataColumn("Exchange", typeof(string));
                                    dtMXLimitStatement.Columns.Add(dcExchange);
                                }
                                if (!dtMXLimitStatement.Columns.Contains("SecurityAlias"))
                                {
                                    DataColumn dcScripCode = new DataColumn("SecurityAlias", typeof(int));
                                    dtMXLimitStatement.Columns.Add(dcScripCode);
                                }
                            }
                        }
                        break;

                    case ReportsName.ETwoLeg:
                        {
                            for (int i = 0; i < ColTrailingConf.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColTrailingConf.Instance.Get()[i].ID);

                                switch (ColTrailingConf.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;

                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;

                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;

                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }

                                lock (dtTrlDetails)
                                {
                                    if (!dtTrlDetails.Columns.Contains(ColTrailingConf.Instance.Get()[i].ID))
                                    {
                                        dtTrlDetails.Columns.Add(dcHd);
                                    }
                                }
                            }
                            // Follower rows are keyed on the pair BracketOrderNumber and
                            // followerClOrdId, so one bracket order can hold several followers.
                            DataColumn[] pkCols = new DataColumn[2];
                            pkCols[0] = dtTrlDetails.Columns["BracketOrderNumber"];
                            pkCols[1] = dtTrlDetails.Columns["followerClOrdId"];
                            dtTrlDetails.PrimaryKey = pkCols;
                        }
                        break;

                    // New order details get their columns but no primary key, so rows with equal
                    // values can be added again.
                    case ReportsName.ENewOrder:
                        {
                            for (int i = 0; i < ColNewOrderBook.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColNewOrderBook.Instance.Get()[i].ID);

                                switch (ColNewOrderBook.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;

                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;

                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;

                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }

                                lock (dtNewOrderDetails)
                                {
                                    if (!dtNewOrderDetails.Columns.Contains(ColNewOrderBook.Instance.Get()[i].ID))
                                    {
                                        dtNewOrderDetails.Columns.Add(dcHd);
                                    }
                                }
                            }
                        }
                        break;

                    // Trade confirmations use the same ColTradeConfirm definitions as
                    // ETradeConfirmReport, but this table gets no key.
                    case ReportsName.ETradeConfirm:
                        {
                            for (int i = 0; i < ColTradeConfirm.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColTradeConfirm.Instance.Get()[i].ID);

                                switch (ColTradeConfirm.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;

                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;

                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;

                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                }

                                lock (dtTradeDetail)
                                {
                                    if (!dtTradeDetail.Columns.Contains(ColTradeConfirm.Instance.Get()[i].ID))
                                    {
                                        dtTradeDetail.Columns.Add(dcHd);
                                    }
                                }
                            }
                        }
                        break;

                    case ReportsName.FOrderDetails:
                        {
                            for (int i = 0; i < ColOrderDetails.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColOrderDetails.Instance.Get()[i].ID);

                                switch (ColOrderDetails.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                    default:
                                        break;
                                }

                                lock (dtNFOrderDetail)
                                {
                                    if (!dtNFOrderDetail.Columns.Contains(ColOrderDetails.Instance.Get()[i].ID))
                                    {
                                        dtNFOrderDetail.Columns.Add(dcHd);
                                    }
                                }
                            }
                        }
                        break;

                    case ReportsName.FTradeDetails:
                        {
                            for (int i = 0; i < ColTradeDetailsNF.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColTradeDetailsNF.Instance.Get()[i].ID);

                                switch (ColTradeDetailsNF.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                    default:
                                        break;
                                }

                                lock (dtNFTradeDetail)
                                {
                                    if (!dtNFTradeDetail.Columns.Contains(ColTradeDetailsNF.Instance.Get()[i].ID))
                                    {
                                        dtNFTradeDetail.Columns.Add(dcHd);
                                    }
                                }
                            }

                            // Trade detail rows are keyed on NSEExchangeTradeNo, so the same trade
                            // number cannot be added twice.
                            dtNFTradeDetail.PrimaryKey = new DataColumn[] { dtNFTradeDetail.Columns["NSEExchangeTradeNo"] };
                        }
                        break;

                    case ReportsName.CurrencyLimitStatement:
                        {
                            // Only Exchange and SecurityAlias are ensured for the currency
                            // statement; no key is set.
                            lock (dtNCCurLimitStatement)
                            {
                                if (!dtNCCurLimitStatement.Columns.Contains("Exchange"))
                                {
                                    DataColumn dcExchange = new DataColumn("Exchange", typeof(string));
                                    dtNCCurLimitStatement.Columns.Add(dcExchange);
                                }
                                if (!dtNCCurLimitStatement.Columns.Contains("SecurityAlias"))
                                {
                                    DataColumn dcScripCode = new DataColumn("SecurityAlias", typeof(int));
                                    dtNCCurLimitStatement.Columns.Add(dcScripCode);
                                }
                            }
                        }
                        break;

                    case ReportsName.ETradeConfirmReport:
                        {
                            // This builds the same columns as ETradeConfirm, into dtNCTradeReport,
                            // and keys that table on NSEExchangeTradeNo.
                            for (int i = 0; i < ColTradeConfirm.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColTradeConfirm.Instance.Get()[i].ID);

                                switch (ColTradeConfirm.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;

                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;

                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                    default:
                                        break;
                                }

                                lock (dtNCTradeReport)
                                {
                                    if (!dtNCTradeReport.Columns.Contains(ColTradeConfirm.Instance.Get()[i].ID))
                                    {
                                        dtNCTradeReport.Columns.Add(dcHd);
                                    }
                                }

                                dtNCTradeReport.PrimaryKey = new DataColumn[] { dtNCTradeReport.Columns["NSEExchangeTradeNo"] };
                            }
                        }
                        break;

                    case ReportsName.ClientavalLimit:
                        {
                            // Client limit columns are added without a key.
                            for (int i = 0; i < ColClientavailableLimit.Instance.Get().Length; i++)
                            {
                                DataColumn dcHd = new DataColumn(ColClientavailableLimit.Instance.Get()[i].ID);

                                switch (ColClientavailableLimit.Instance.Get()[i].Type)
                                {
                                    case Constants.TypeCharDate:
                                        dcHd.DataType = typeof(string);
                                        break;
                                    case Constants.TypeInt:
                                        dcHd.DataType = typeof(int);
                                        break;
                                    case Constants.TypeDouble:
                                        dcHd.DataType = typeof(double);
                                        break;
                                    case Constants.TypeTime:
                                        dcHd.DataType = typeof(DateTime);
                                        break;
                                    default:
                                        break;
                                }

                                lock (dtClientavalLmtReport)
                                {
                                    if (!dtClientavalLmtReport.Columns.Contains(ColClientavailableLimit.Instance.Get()[i].ID))
                                    {
                                        dtClientavalLmtReport.Columns.Add(dcHd);
                                    }
                                }
                            }
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                // The error is logged and swallowed, so the caller cannot tell a finished schema
                // from one left partly built.
                this.RaiseOnLogger("Exception in GridViewFormation() : " + ex.Message + ", Stack trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Adds the two break-even price columns as double if they are missing, so a repeated call
        /// leaves the table unchanged.
        /// </summary>
        private void CreateNetAvgPriceColumns()
        {
            try
            {
                // The column names contain spaces, so any DataColumn expression or Select filter
                // that uses them has to put them in square brackets.
                DataColumn dcAvgPrice = new DataColumn("NetAvgBreakEvenPrice NSE");
                dcAvgPrice.DataType = typeof(double);
                lock (dtNFNetPostionReport)
                {
                    if (!dtNFNetPostionReport.Columns.Contains("NetAvgBreakEvenPrice NSE"))
                    {
                        dtNFNetPostionReport.Columns.Add(dcAvgPrice);
                    }
                }

                dcAvgPrice = new DataColumn("NetAvgBreakEvenPrice NSE Others");
                dcAvgPrice.DataType = typeof(double);
                lock (dtNFNetPostionReport)
                {
                    if (!dtNFNetPostionReport.Columns.Contains("NetAvgBreakEvenPrice NSE Others"))
                    {
                        dtNFNetPostionReport.Columns.Add(dcAvgPrice);
                    }
                }
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger("Exception in CreateNetAvgPriceColumns() : " + ex.Message + ", Stack trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Picks the report code for the name, resets that report's record counter, and passes the
        /// code to GetMXRepRequest. Names that have no code end up with an empty Ptype, which makes
        /// the result an empty string with no request registered.
        /// </summary>
        public string PreRequestToServer(ReportsName reportName)
        {
            try
            {
                switch (reportName)
                {

                    case ReportsName.EOrder:
                        totalCrntRecdCountNCOrder = 0;

                        Ptype = "901";
                        break;

                    case ReportsName.ENet:
                        Ptype = "902";
                        totalCrntRecdCountNCNet = 0;
                        break;

                    case ReportsName.EDPSR:
                        Ptype = "905";
                        totalCrntRecdCountNCDpsr = 0;
                        break;

                    case ReportsName.EUnSet:
                        totalCrntRecdCountNCUnset = 0;
                        Ptype = "906";
                        break;

                    case ReportsName.EquityIntradayLimits:
                        totalCrntRecdCountNCIntrLmt = 0;
                        Ptype = "908";
                        break;

                    case ReportsName.ETwoLeg:
                        totalCrntRecdCountNCTrailDet = 0;
                        // ETwoLeg and ENewOrder reset their counters but get an empty code, so no
                        // request text is built for them.
                        Ptype = string.Empty;
                        break;

                    case ReportsName.ENewOrder:
                        totalCrntRecdCountNCOrdDet = 0;
                        Ptype = string.Empty;
                        break;

                    case ReportsName.EquityCommodityLimit:
                        totalCrntRecdCountNCLmt = 0;
                        // The commodity limit code depends on Constants.IsCommodityNewVertion, the
                        // same flag that decides whether GridViewFormation adds
                        // BseExchangeSegment.
                        if (Constants.IsCommodityNewVertion == true)
                        {
                            Ptype = "9079";
                        }
                        else
                        {
                            Ptype = "907";
                        }
                        break;
                    case ReportsName.EquityDerivativesLimit:
                        totalCrntRecdCountNCEMFLmt = 0;
                        Ptype = "9078";
                        break;

                    case ReportsName.NCFOOrderReport:
                    case ReportsName.FOrder:
                        totalCrntRecdCountNFOrder = 0;
                        Ptype = "903";
                        break;

                    case ReportsName.NCFONetPositionRpt:
                    case ReportsName.FDNet:
                        totalCrntRecdCountNFNet = 0;
                        Ptype = "904";
                        break;

                    case ReportsName.FOULWiseMarginRpt:
                    case ReportsName.FUlTotMarginInUl:
                        totalCrntRecdCountNFUlwise = 0;
                        Ptype = "909";
                        break;

                    case ReportsName.FOMarginCalcRpt:
                    case ReportsName.MocLimitStatement:
                        totalCrntRecdCountComLmt = 0;
                        Ptype = "9073";
                        break;


                    case ReportsName.NCCurrencyLimitRpt:
                    case ReportsName.CurrencyLimitStatement:
                        totalCrntRecdCountNCCurrLmt = 0;
                        Ptype = "1010";
                        break;

                    default :
                        // Any other name clears Ptype, so an earlier code is not sent again by
                        // mistake.
                        Ptype = string.Empty;

                    break;
                }
                // GetMXRepRequest catches its own exceptions, so the catch below only covers the
                // switch.
                return GetMXRepRequest(Ptype, reportName);
            }
            catch (Exception ex)
            {
                this.RaiseOnLogger("Exception in PreRequestToServer() : " + ex.Message + ", Stack trace : " + ex.StackTrace);
                return string.Empty;
            }
        }

        /// <summary>
        /// Takes an object so it can be handed a single argument; anything other than a tuple of
        /// scrip name and report is ignored. The add runs synchronously on the WPF dispatcher, so
        /// the collections are changed on the dispatcher thread, and a name already in the list is
        /// not added a second time.
        /// </summary>
        public void UpdateScripListOnMCast(object obj) //API
        {
            Tuple<string, ReportsName> tup = obj as Tuple<string, ReportsName>;
            if (tup == null) return;
            string scripName = tup.Item1;
            ReportsName reportName = tup.Item2;
            try
            {
                // Invoke blocks the calling thread until the dispatcher has run the delegate.
                Utility.WPFParent.Dispatcher.Invoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    switch (reportName)
                    {
                        case ReportsName.EDPSR:
                            if (!scripNameListDPSR.Contains(scripName))
                            {
                                scripNameListDPSR.Add(scripName);
                            }
                            break;

                        case ReportsName.EOrder:
                            if (!scripNameList.Contains(scripName))
                            {
                                scripNameList.Add(scripName);
                            }
                            break;
                        case ReportsName.ENet:
                            if (!scripNameListNetPosition.Contains(scripName))
                            {
                                scripNameListNetPosition.Add(scripName);
                            }
                            break;
                        case ReportsName.FOrder:
                            if (!scripNameListNF.Contains(scripName))
                            {
                                scripNameListNF.Add(scripName);
                            }
                            break;
                        case ReportsName.FDNet:
                            if (!scripNameListTOR.Contains(scripName))
                            {
                                scripNameListTOR.Add(scripName);
                            }
                            break;
                        case ReportsName.FUlTotMarginInUl:
                            if (!scripNameListULMarginWise.Contains(scripName))
                            {
                                scripNameListULMarginWise.Add(scripName);
                            }
                            break;
                    }
                    // The add-scrip event fires even when the name was already present or the
                    // report has no list here.
                    GeneralEvents.RaiseAddScripEvent(reportName, scripName);
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseOnLogger("Exception in HandleAddScrip", ex.Message + ", Stack trace : " + ex.StackTrace);
            }
        }

        /// <summary>
        /// Rebuilds one report's scrip list from a table: the list is cleared, then each distinct
        /// value is added in row order. A null tuple throws before the try block is reached.
        /// </summary>
        public void UpdateScripList(Tuple<DataTable, ReportsName> tup)//called from API
        {
            DataTable dt = tup.Item1; ReportsName reportName = tup.Item2;
            try
            {
                // BeginInvoke only queues the work, so the catch below covers scheduling only, and
                // the table is read later on the dispatcher thread under its own lock.
                Utility.WPFParent.Dispatcher.BeginInvoke(DispatcherPriority.Normal, (ThreadStart)delegate
                {
                    lock (dt)
                    {
                        // Select() with no filter returns every row as a snapshot array, so the
                        // loop is not affected if rows are added afterwards.
                        DataRow[] dtTempResp = dt.Select();
                        switch (reportName)
                        {
                            case ReportsName.EDPSR:
                                scripNameListDPSR.Clear();
                                foreach (DataRow dr in dtTempResp)
                                {
                                    // Only the DPSR branch skips null rows.
                                    if (dr != null)
                                    {
                                        if (!scripNameListDPSR.Contains(dr["Exchange"].ToString()))
                                        {
                                            scripNameListDPSR.Add(dr["Exchange"].ToString());
                                        }
                                    }
                                }
                                break;
                            case ReportsName.EOrder:
                                scripNameList.Clear();
                                foreach (DataRow dr in dtTempResp)
                                {
                                    if (!scripNameList.Contains(dr["Exchange"].ToString()))
                                    {
                                        scripNameList.Add(dr["Exchange"].ToString());
                                    }
                                }
                                break;
                            // Net position lists are built from ScripName, while every other
                            // branch uses Exchange.
                            case ReportsName.ENet:
                                scripNameListNetPosition.Clear();
                                foreach (DataRow dr in dtTempResp)
                                {
                                    if (!scripNameListNetPosition.Contains(dr["ScripName"].ToString()))
                                    {
                                        scripNameListNetPosition.Add(dr["ScripName"].ToString());
                                    }
                                }
                                break;
                            case ReportsName.FOrder:
                                scripNameListNF.Clear();
                                foreach (DataRow dr in dtTempResp)
                                {
                                    if (!scripNameListNF.Contains(dr["Exchange"].ToString()))
                                    {
                                        scripNameListNF.Add(dr["Exchange"].ToString());
                                    }
                                }
                                break;
                            case ReportsName.FDNet:
                                scripNameListTOR.Clear();
                                foreach (DataRow dr in dtTempResp)
                                {
                                    if (!scripNameListTOR.Contains(dr["Exchange"].ToString()))
                                    {
                                        scripNameListTOR.Add(dr["Exchange"].ToString());
                                    }
                                }
                                break;
                            case ReportsName.FUlTotMarginInUl:
                                scripNameListULMarginWise.Clear();
                                foreach (DataRow dr in dtTempResp)
                                {
                                    if (!scripNameListULMarginWise.Contains(dr["Exchange"].ToString()))
                                    {
                                        scripNameListULMarginWise.Add(dr["Exchange"].ToString());
                                    }
                                }
                                break;
                        }
                    }
                    // The event carries a null scrip name, which marks a full rebuild rather than
                    // a single add.
                    GeneralEvents.RaiseAddScripEvent(reportName, null);
                });
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.RaiseOnLogger("Exception in RefreshScripList()", exception.Message + ", Stack trace : " + exception.StackTrace);
            }
        }

        /// <summary>
        /// A list with items is cleared and left with ALL as its only entry; an empty list is
        /// returned unchanged, without ALL.
        /// </summary>
        private ObservableCollection<string> EmptyList(ObservableCollection<string> viewScriptList)
        {
            if (viewScriptList.Count > 0)
            {
                viewScriptList.Clear();
                viewScriptList.Insert(0, "ALL");
            }
            return viewScriptList;
        }

        /// <summary>
        /// Returns the live list rather than a copy, and dispatcher updates keep changing it
        /// afterwards.
        /// </summary>
        public ObservableCollection<string> GetScripList()
        {
            return scripNameList;
        }

        public ObservableCollection<string> GetNetPositionScripList()
        {
            return scripNameListNetPosition;
        }

        public ObservableCollection<string> GetDPSRScripList()
        {
            return scripNameListDPSR;
        }

        public ObservableCollection<string> GetTurnOverScripList()
        {
            return scripNameListTOR;
        }

        public ObservableCollection<string> GetScripListNF()
        {
            return scripNameListNF;
        }

        public ObservableCollection<string> GetULMarginScripList()
        {
            return scripNameListULMarginWise;
        }

        /// <summary>
        /// Hands a fetched reply to the subclass's ProcessReport with the same report name.
        /// </summary>
        public void PreRexponceFromServer(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            ProcessReport(inData, reportsName);
        }

        public void ProcessUpdateReportFromConfirmationRep(string[] inData, ReportsName reportsName = ReportsName.None)
        {
            ProcessConfirmation(inData, reportsName);
        }

        public void ProcessUpdatePriceValue(Tick tick)
        {
            ProcessUpdatePrice(tick);
        }

        /// <summary>
        /// Copies the array first, so the caller can reuse its buffer once this returns; the copy
        /// is shallow. Init must have run for FOrder or NCFOOrderReport, otherwise childOrderQueue
        /// is still null.
        /// </summary>
        protected void EnQFOChildOrder(object[] obj, bool isChild)
        {
            var tempArr = new object[obj.Length];
            Array.Copy(obj, tempArr, obj.Length);
            childOrderQueue.Enqueue(Tuple.Create(tempArr, isChild));
        }

        /// <summary>
        /// Runs without end on the background thread and takes each queued tuple in order, so
        /// parent and child records never update the child table at the same time. An exception
        /// from one record is logged and the loop goes on with the next.
        /// </summary>
        public void ProcessFOChild()//child Order Queue
        {
            while (true)
            {
                try
                {
                    var tuple = childOrderQueue.Dequeue();
                    // A true flag goes to ProcessFOParent, even though EnQFOChildOrder names the
                    // flag isChild; false goes to the array overload below.
                    if (tuple.Item2)
                    {
                        ProcessFOParent(tuple.Item1);
                    }
                    else
                    {
                        ProcessFOChild(tuple.Item1);
                    }
                }
                catch (Exception ex)
                {
                    this.RaiseOnLogger("ProcessFOChild() : " + ex.Message + ", Stack trace : " + ex.StackTrace);
                }
            }
        }

        /// <summary>
        /// Turns one order record into a buy row and a sell row. It first replaces the raw record
        /// in dtNFOrderReportChild_Single, then edits two string copies of it by position, setting
        /// side, price and status slots from the record's executed flag, side and status, and
        /// finally swaps the previous pair for the new rows in dtNFOrderReportChild. Any failure is
        /// logged, and the tables keep whatever steps had finished.
        /// </summary>
        private void ProcessFOChild(object[] inData)
        {
            FOColumns foOrderColumns = new FOColumns();
            try
            {
                foOrderColumns = new FOColumns(inData);
                // Array.Copy into a string array needs every element to be a string or null; any
                // other element type throws and ends up in the catch.
                string[] buy = new string[inData.Length];
                Array.Copy(inData, buy, buy.Length);
                string[] sell = new string[inData.Length];
                Array.Copy(inData, sell, sell.Length);

                // The previous raw record for the same OrderRefNo is removed before the new one is
                // added, so the table keeps one row per parent. Rows.Add fills the columns in
                // order from the array.
                DataRow[] dtEditor = dtNFOrderReportChild_Single.Select("OrderRefNo= '" + foOrderColumns.parentOrderId + "'");
                if (dtEditor.Length > 0)
                {
                    dtNFOrderReportChild_Single.Rows.Remove(dtEditor[0]);
                }
                var exOrdId = dtNFOrderReportChild_Single.Rows.Add(inData);
                // Slot 60 tells the two copies apart, B for the buy row and S for the sell row,
                // and slot 44 is copied as text from the record.
                buy[60] = "B";
                sell[60] = "S";

                buy[44] = inData[44].ToString();
                sell[44] = inData[44].ToString();

                // OPN and NEW set both rows to REJECTED and CAN sets both to CANCELLED. The status
                // checks further down skip these three codes, so these labels stay.
                if (Convert.ToString(foOrderColumns.orderStatus) == "OPN")
                {
                    buy[10] = "REJECTED";
                    sell[10] = "REJECTED";
                }
                else if (Convert.ToString(foOrderColumns.orderStatus) == "NEW")
                {
                    buy[10] = "REJECTED";
                    sell[10] = "REJECTED";
                }
                else if (Convert.ToString(foOrderColumns.orderStatus) == "CAN")
                {
                    buy[10] = "CANCELLED";
                    sell[10] = "CANCELLED";
                }
                // When the executed flag is Y, the buy row's slot 1 becomes 0 and the sell row
                // takes the record's orderId.
                if (Convert.ToString(foOrderColumns.isSLExecuted) == "Y")
                {
                    buy[1] = "0";
                    sell[1] = foOrderColumns.orderId;
                    // Band prices are divided by 100 and each side takes them crosswise. With
                    // buySellType 1, lowerPrice 10050 and upperPrice 10425, the sell row gets
                    // 100.5 in slot 47 and 104.25 in slot 48, and the buy row the reverse; the
                    // other side swaps which price goes where.
                    if (Convert.ToString(foOrderColumns.buySellType) == "1")
                    {
                        sell[47] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                        sell[48] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                        buy[47] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                        buy[48] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                        // The trigger price goes into buy slots 49 and 7 without the division by
                        // 100 that the band prices get, and sell slot 49 is set to 0.
                        buy[49] = Convert.ToDecimal(foOrderColumns.orderTriggerPrice).ToString("");
                        buy[7] = Convert.ToDecimal(foOrderColumns.orderTriggerPrice).ToString("");
                        sell[49] = "0";
                    }
                    else
                    {
                        sell[47] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                        sell[48] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                        buy[47] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                        buy[48] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                        buy[49] = Convert.ToDecimal(foOrderColumns.orderTriggerPrice).ToString("");
                        buy[7] = Convert.ToDecimal(foOrderColumns.orderTriggerPrice).ToString("");
                        sell[49] = "0";
                    }

                    // The nested checks let this block run only when the status is not OPN, NEW or
                    // CAN.
                    if ((Convert.ToString(foOrderColumns.orderStatus) != "OPN"))
                    {
                        if ((Convert.ToString(foOrderColumns.orderStatus) != "NEW"))
                        {
                            if ((Convert.ToString(foOrderColumns.orderStatus) != "CAN"))
                            {
                                // EXE marks only the buy row REJECTED and clears its slots 7, 9,
                                // 14 and 15; the sell row keeps the values set above.
                                if ((Convert.ToString(foOrderColumns.orderStatus) == "EXE"))
                                {
                                    buy[7] = "";
                                    buy[10] = "REJECTED";
                                    buy[9] = "";
                                    buy[14] = "";
                                    buy[15] = "";
                                }
                                else if ((Convert.ToString(foOrderColumns.orderStatus) == "RCV") || (Convert.ToString(foOrderColumns.orderStatus) == "PEN"))
                                {
                                    // For RCV or PEN the buy row is OPEN only when the trigger
                                    // price is zero; buy slot 49 then takes childSLPrice divided
                                    // by 100, for example 9975 gives 99.75.
                                    if (Convert.ToDecimal(foOrderColumns.orderTriggerPrice) == 0)
                                    {
                                        buy[10] = "OPEN";
                                    }
                                    else
                                    {
                                        buy[10] = "REJECTED";
                                    }
                                    buy[49] = (Convert.ToDecimal(foOrderColumns.childSLPrice) / 100).ToString("");
                                    buy[9] = "";
                                    buy[14] = "";
                                    buy[15] = "";
                                }
                                else if ((Convert.ToString(foOrderColumns.orderStatus) == "SPD") || (Convert.ToString(foOrderColumns.orderStatus).ToUpper() == "REV"))
                                {
                                    // SPD matches exactly, but REV matches in any letter case
                                    // because only that comparison upper-cases the status.
                                    buy[10] = "REJECTED";
                                    buy[49] = "";
                                    buy[9] = "";
                                    buy[14] = "";
                                    buy[15] = "";
                                }
                                else
                                {
                                    // Any status not named above opens both rows and clears slots
                                    // 49, 9, 14 and 15 on both.
                                    buy[10] = "OPEN";
                                    sell[10] = "OPEN";
                                    buy[49] = "";
                                    sell[49] = "";
                                    buy[9] = "";
                                    buy[14] = "";
                                    buy[15] = "";
                                    sell[9] = "";
                                    sell[14] = "";
                                    sell[15] = "";
                                }
                            }
                        }
                    }

                }
                else
                {
                    // When the executed flag is anything but Y, sell slot 1 and buy slot 47 become
                    // 0 and the sell row carries the band prices.
                    sell[1] = "0";
                    buy[47] = "0";

                    if (Convert.ToString(foOrderColumns.buySellType) == "1")
                    {
                        sell[47] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                        sell[48] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                        // The sell row's slot 7 repeats its slot 47, so with buySellType 1 and
                        // lowerPrice 10050 both hold 100.5.
                        sell[7] = sell[47];
                    }
                    else
                    {
                        sell[47] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                        sell[48] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                        sell[7] = sell[47];
                    }
                    // The buy row takes the order price and the trigger price as they are, without
                    // dividing by 100.
                    buy[7] = Convert.ToDecimal(foOrderColumns.orderPrice).ToString("");
                    buy[49] = Convert.ToDecimal(foOrderColumns.orderTriggerPrice).ToString("");
                    sell[49] = "0";

                    // This status cascade mirrors the one in the executed branch, but EXE, RCV,
                    // PEN, SPD and REV now change the sell row and leave the buy row as it is.
                    if ((Convert.ToString(foOrderColumns.orderStatus) != "OPN"))
                    {
                        if (Convert.ToString(foOrderColumns.orderStatus) != "NEW")
                        {
                            if ((Convert.ToString(foOrderColumns.orderStatus) != "CAN"))
                            {
                                if ((Convert.ToString(foOrderColumns.orderStatus) == "EXE"))
                                {
                                    sell[10] = "REJECTED";
                                    sell[9] = "";
                                    sell[14] = "";
                                    sell[15] = "";
                                }
                                else if ((Convert.ToString(foOrderColumns.orderStatus) == "RCV") || (Convert.ToString(foOrderColumns.orderStatus) == "PEN"))
                                {
                                    // For RCV or PEN the sell row is OPEN only when the trigger
                                    // price is zero, and its slots 49, 9, 14 and 15 are cleared
                                    // either way.
                                    if (Convert.ToDecimal(foOrderColumns.orderTriggerPrice) == 0)
                                    {
                                        sell[10] = "OPEN";
                                    }
                                    else
                                    {
                                        sell[10] = "REJECTED";
                                    }
                                    sell[49] = "";
                                    sell[9] = "";
                                    sell[14] = "";
                                    sell[15] = "";
                                }
                                else if ((Convert.ToString(foOrderColumns.orderStatus) == "SPD") || (Convert.ToString(foOrderColumns.orderStatus).ToUpper() == "REV"))
                                {
                                    sell[10] = "REJECTED";
                                    sell[49] = "";
                                    sell[9] = "";
                                    sell[14] = "";
                                    sell[15] = "";
                                }
                                else
                                {
                                    // As in the executed branch, any other status opens both rows
                                    // and clears the same slots on both.
                                    buy[10] = "OPEN";
                                    sell[10] = "OPEN";
                                    buy[49] = "";
                                    sell[49] = "";
                                    buy[9] = "";
                                    buy[14] = "";
                                    buy[15] = "";
                                    sell[9] = "";
                                    sell[14] = "";
                                    sell[15] = "";
                                }
                            }
                        }
                    }
                }

                // At most the first two rows with this OrderRefNo, the previous buy and sell pair,
                // are removed before the new pair is added; any further matches stay.
                var rows = dtNFOrderReportChild.Select("OrderRefNo= '" + foOrderColumns.parentOrderId + "'");
                if (rows.Length > 0)
                {
                    dtNFOrderReportChild.Rows.Remove(rows[0]);
                    if (rows.Length > 1)
                    {
                        dtNFOrderReportChild.Rows.Remove(rows[1]);
                    }
                }

                // The buy row is added before the sell row, so each pair appears in that order in
                // the table.
                var exBuyConfOrdId = dtNFOrderReportChild.Rows.Add(buy);
                var exSellConfOrdId = dtNFOrderReportChild.Rows.Add(sell);
            }
            catch (Exception ex)
            {
                // Errors are logged with the whole exception text, and the loop in
                // ProcessFOChild() goes on to the next record.
                GeneralEvents.Reference.RaiseOnLogger(this, "Confirmation thread error :" + ex);
            }
        }

        /// <summary>
        /// Turns a parent order record into a buy row and a sell row in dtNFOrderReportChild.
        /// Unlike ProcessFOChild, it does not touch dtNFOrderReportChild_Single, and it sets slot 5
        /// and the status from the record's side and status before swapping the pair.
        /// </summary>
        private void ProcessFOParent(object[] inData)
        {
            FOColumns foOrderColumns = new FOColumns();
            try
            {
                foOrderColumns = new FOColumns(inData);
                string[] buy = new string[inData.Length];
                Array.Copy(inData, buy, buy.Length);
                string[] sell = new string[inData.Length];
                Array.Copy(inData, sell, sell.Length);

                buy[60] = "B";
                sell[60] = "S";

                // Both rows get 0 in slot 1, and slot 44 takes the record's slot 1 as text.
                buy[1] = "0";
                sell[1] = "0";

                buy[44] = inData[1].ToString();
                sell[44] = inData[1].ToString();

                // The buy row's slot 7 is emptied, while the sell row's slot 7 takes a band price
                // below.
                buy[7] = "";

                // With buySellType 1 both rows get 2 in slot 5; the sell row takes upperPrice
                // divided by 100 in slots 7, 47 and 48, the buy row lowerPrice divided by 100 in
                // slots 47 and 48. With upperPrice 10425 the sell slots hold 104.25. The other
                // side sets slot 5 to 1 and swaps the prices.
                if (Convert.ToString(foOrderColumns.buySellType) == "1")
                {
                    sell[5] = "2";
                    buy[5] = "2";
                    sell[7] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                    sell[47] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                    sell[48] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                    buy[47] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                    buy[48] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                    // Buy slot 49 takes childSLPrice divided by 100 on both sides, and sell slot
                    // 49 is set to 0.
                    buy[49] = (Convert.ToDecimal(foOrderColumns.childSLPrice) / 100).ToString("");
                    sell[49] = "0";
                }
                else
                {
                    sell[5] = "1";
                    buy[5] = "1";
                    sell[7] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                    sell[47] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                    sell[48] = (Convert.ToDecimal(foOrderColumns.lowerPrice) / 100).ToString("");
                    buy[47] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                    buy[48] = (Convert.ToDecimal(foOrderColumns.upperPrice) / 100).ToString("");
                    buy[49] = (Convert.ToDecimal(foOrderColumns.childSLPrice) / 100).ToString("");
                    sell[49] = "0";
                }

                // Status labels: OPN and CAN both become OPN, ACK and NEW become NEW, CMP keeps
                // the status copied from the record, and any other code becomes OPEN. A null
                // status throws here and the catch logs it.
                string orderStatus = Convert.ToString(foOrderColumns.orderStatus.ToString());
                if (orderStatus == "OPN" || orderStatus == "CAN")
                {
                    buy[10] = "OPN";
                    sell[10] = "OPN";
                }
                else if (orderStatus == "ACK" || orderStatus == "NEW")
                {
                    buy[10] = "NEW";
                    sell[10] = "NEW";
                }
                else if (orderStatus != "CMP")
                {
                    buy[10] = "OPEN";
                    sell[10] = "OPEN";
                }

                // Slots 9, 14 and 15 are cleared on both rows whatever the status.
                buy[9] = "";
                buy[14] = "";
                buy[15] = "";
                sell[9] = "";
                sell[14] = "";
                sell[15] = "";

                // As in ProcessFOChild, up to two earlier rows for the same OrderRefNo are
                // removed, then the new buy row and sell row are added.
                DataRow[] rows = dtNFOrderReportChild.Select("OrderRefNo= '" + foOrderColumns.parentOrderId + "'");
                if (rows.Length > 0)
                {
                    dtNFOrderReportChild.Rows.Remove(rows[0]);
                    if (rows.Length > 1)
                    {
                        dtNFOrderReportChild.Rows.Remove(rows[1]);
                    }
                }
                var exBuyConfOrdId = dtNFOrderReportChild.Rows.Add(buy);
                var exSellConfOrdId = dtNFOrderReportChild.Rows.Add(sell);
            }
            catch (Exception ex)
            {
                // The exception is logged and the queue loop goes on; rows removed before the
                // failure stay removed.
                GeneralEvents.Reference.RaiseOnLogger(this, "Confirmation thread error :" + ex);
            }
        }
    }
}
