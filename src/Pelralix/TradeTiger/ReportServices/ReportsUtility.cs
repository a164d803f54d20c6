/*
 * Holds static shared state and helpers for report requests. It remembers the last request id sent
 * for each report (kept apart for admin reports), maps details requests to their order ids, tracks
 * span-export requests and a request-lock flag, and exposes callback fields that other code
 * assigns and these methods invoke. A reply is matched against the stored ids with
 * IsRptReqIDMatching or its admin form, so AddLastRequestedID has to run before the reply is
 * checked; RemoveLastReportReq or ClearLastReqDictionary drops the entries again. Each dictionary
 * these methods touch is locked on itself, and the lock flag on its own object, so calls from
 * several threads don't interleave on one collection. Other helpers pick customer and S2K ids by
 * user role, map report names to tool-window keys and enum values, and look up scrips or customer
 * rows in report tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using ReportServices;
using ReportRequest = ReportServices.ReportRequest;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.TS.Equity;
using static Pelralix.TradeTiger.AdvanceOptionChain.ExtensionMethods;

namespace Pelralix.TradeTiger.ReportServices
{
    public partial class ReportsUtility
    {
        #region Event
        /// <summary>
        /// Declared as an event, so code outside the class can only add or remove handlers, unlike
        /// the public delegate fields below, which any caller may overwrite.
        /// </summary>
        public static event Action<Constants.TradeRequestTranCode, string> OnOrderReportRequest;
        #endregion

        #region Static fields.

        public static event Action<ReportsName, ReportRequest> OnWCFOrderReportRequest;

        /// <summary>
        /// Public delegate field rather than an event: assigning it replaces every earlier handler.
        /// DataCompleted invokes it with the report and an optional state object.
        /// </summary>
        public static Action<ReportsName, object> OnReportDataCompleted;

        public static Action<ReportsName, string> OnMCastDataCompleted;

        public delegate void OnScripListCompletedHandler(ReportsName reportsName, string scripName = null);
        /// <summary>
        /// The named delegate type lets scripName default to null, which Action&lt;ReportsName,
        /// string&gt; could not express; ScriptListComplted invokes it.
        /// </summary>
        public static OnScripListCompletedHandler OnScripListCompleted;

        /// <summary>
        /// Invoked by UpdateReports with the current and total record counts of a report.
        /// </summary>
        public static Action<ReportsName, int, int> OnUpdateReports;

        public static Action<string, ReportsName, bool> OnDetailsReport;

        public static Action OnChildCreationCompleted;

        public static Action<ReportsName> OnMsgConfirmation;

        public static Action OnNewsNEventsData;

        public static Action<bool, string> OnBracketUpdated;

        public static Action<object, string, string> OnInvokeGraph;

        /// <summary>
        /// Func rather than Action, so a subscriber returns the answer; with several handlers
        /// attached, the caller receives only the last one's result.
        /// </summary>
        public static Func<bool> OnPrimaryPortConnected;

        /// <summary>
        /// Guarded by _ReportsToorReqLockObj; written by SetRptReqStatus and read by
        /// IsRptRequestSend.
        /// </summary>
        private static bool IsRptRequestLocked;

        private static readonly Dictionary<String, String> RptRequestCustIdDict = new Dictionary<String, String>();

        private static readonly Dictionary<String, String> RptDetailsOrderDict = new Dictionary<String, String>();

        /// <summary>
        /// Report to the id of its most recent request; a later request for the same report
        /// overwrites the earlier id, so only the newest reply matches.
        /// </summary>
        private static Dictionary<ReportsName, String> LastRequestedDict = new Dictionary<ReportsName, String>();

        /// <summary>
        /// Same role as LastRequestedDict for admin reports, with its own lock, so admin and normal
        /// ids for one report never collide.
        /// </summary>
        private static Dictionary<ReportsName, String> LastRequestedAdminDict = new Dictionary<ReportsName, String>();

        public static Action<decimal, decimal> OnUpdateFNOReportMTMBPL;
        public static Action OnFetchFNOReportMTMBPL;

        /// <summary>
        /// Details request id to order id for admin reports, mirroring RptDetailsOrderDict.
        /// </summary>
        private static Dictionary<String, String> RptDetailsOrderAdminDict = new Dictionary<String, String>();

        /// <summary>
        /// Lock shared by SetRptReqStatus and IsRptRequestSend for the request-lock flag.
        /// </summary>
        private static object _ReportsToorReqLockObj = new object();

        public static Action<ReportsName, string> OnUpdateRptInSmartSearch;

        private static bool _isNetposRptUpdateDueToDMABUY;
        private static bool _isTurnOverRptRefreshedFromLimitRpt;

        public static bool IsNetPosFromLimitRpt
        {
            get
            {
                // Reads the flag without a lock; the flag is a plain bool, so one read or write
                // can't tear.
                return _isNetposRptUpdateDueToDMABUY;
            }
            set
            {
                // The value is written only when it differs, so setting the current value leaves
                // the field untouched.
                if (_isNetposRptUpdateDueToDMABUY != value)
                {
                    _isNetposRptUpdateDueToDMABUY = value;
                }
            }
        }
        public static bool IsTurnOverFromLimitRpt
        {
            get
            {
                return _isTurnOverRptRefreshedFromLimitRpt;
            }
            set
            {
                if (_isTurnOverRptRefreshedFromLimitRpt != value)
                {
                    _isTurnOverRptRefreshedFromLimitRpt = value;
                }
            }
        }
        #endregion

        #region Method


        #region Sending Reportrequest Common Method
        #endregion

        /// <summary>
        /// Get Customer id from user name
        /// </summary>
        /// <returns></returns>
        public static string GetCustomerId()
        {
            try
            {
                // Chooses the id by the logged-in role. A role not listed falls out of the switch
                // and gets string.Empty, as does any caught exception.
                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        return Constants.CustomerId;

                    case Constants.User.BranchManager:
                        return UserInfo.ClientCustId;

                    case Constants.User.DealerRole:
                        {
                            // For a dealer, the result is null when advance orders are enabled and
                            // Constants.CustomerId otherwise; the three nested checks read the
                            // same setting, so they reduce to that one test.
                            if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                {
                                    if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                    {
                                        return null;
                                    }
                                }
                            }
                            return Constants.CustomerId;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + ex.Message + ex.StackTrace);
            }
            return string.Empty;
        }
        /// <summary>
        /// Get S2KID from user name
        /// </summary>
        /// <returns></returns>
        public static string GetS2KID()
        {
            try
            {
                // Same role switch as GetCustomerId, returning S2K ids instead: the client
                // constant for admin, the login id for a branch manager, and null or the constant
                // for a dealer depending on the advance-order setting.
                switch (UserInfo.UserId)
                {
                    case Constants.User.Admin:
                        return Constants.Client_S2KID;

                    case Constants.User.BranchManager:
                        return UserInfo.LoginId;

                    case Constants.User.DealerRole:
                        {
                            if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                            {
                                if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                {
                                    if (AdminSettings.Reference.IsAdvanceOrderEnabled)
                                    {
                                        return null;
                                    }
                                }
                            }
                            return Constants.Client_S2KID;
                        }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError(null, "Error" + ex.Message + ex.StackTrace);
            }
            return string.Empty;
        }

        /// <summary>
        /// get marketwatch datatable
        /// </summary>
        public static DataTable GetMarketWatchItems(ReportsName reportname)
        {
            try
            {
                // Only three reports have a backing table here. Any other report gets a new, empty
                // DataTable rather than null, so callers can bind it directly; null comes back
                // only when an exception was caught and reported.
                switch (reportname)
                {
                    case ReportsName.NetPosition:// ncorderwatch
                        return RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.GetReport(reportname);
                    case ReportsName.BCNetPosition: // nconlinetrading -> netpos
                        return RequestUtilityNew.ObjRequestUtilityNew.oNetposition.GetReport(reportname);
                    case ReportsName.DPSR:// session -> Dpsr
                        return RequestUtilityNew.ObjRequestUtilityNew.oDPSR.GetReport(reportname);
                    default:// empty datatable
                        return new DataTable();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseError("GetMarketWatchItems", "Error" + ex.Message + ex.StackTrace);
            }
            return null;
        }
        #endregion

        #region events raiing methods

        public static void DataCompleted(ReportsName reportType, object state = null)
        {
            // Copying to a local before the test is absent, so a handler cleared between the check
            // and the call on another thread would throw; callers invoke this from whatever thread
            // completed the report.
            if (OnReportDataCompleted != null)
            {
                OnReportDataCompleted(reportType, state);
            }
        }

        /// <summary>
        /// orderId defaults to an empty string, so subscribers get "" rather than null when no
        /// order applies.
        /// </summary>
        public static void MultiCastDataCompleted(ReportsName reportType, string orderId = "")
        {
            if (OnMCastDataCompleted != null)
                OnMCastDataCompleted(reportType, orderId);
        }

        /// <summary>
        /// Forwards scripName, null by default, to OnScripListCompleted.
        /// </summary>
        public static void ScriptListComplted(ReportsName reportType, string scripName = null)
        {
            if (OnScripListCompleted != null)
                OnScripListCompleted(reportType, scripName);
        }

        /// <summary>
        /// For example, UpdateReports(report, 50, 200) tells subscribers that 50 of 200 records
        /// have arrived for that report.
        /// </summary>
        public static void UpdateReports(ReportsName reportType, int CurrRecords, int TotalRecords)
        {
            if (OnUpdateReports != null)
            {
                OnUpdateReports(reportType, CurrRecords, TotalRecords);
            }
        }


        public static void ChildCreationCompleted()
        {
            if (OnChildCreationCompleted != null)
                OnChildCreationCompleted();
        }

        public static void GetTNewsNEventsData()
        {
            if (OnNewsNEventsData != null)
                OnNewsNEventsData();
        }

        #endregion

        #region public methods.

        #region Normal Report Request with Req and Ids

        /// <summary>
        /// Indexer assignment inserts or overwrites, so a repeated request for one report replaces
        /// its id instead of throwing on a duplicate key.
        /// </summary>
        public static void AddLastRequestedID(string requestID, ReportsName reportType)
        {
            lock (LastRequestedDict)
            {
                LastRequestedDict[reportType] = requestID;
            }

        }

        public static void RemoveLastReportReq(ReportsName reportsName)
        {
            lock (LastRequestedDict)
            {
                // The key is tested first so a missing report is a no-op; Dictionary.Remove alone
                // would also just return false.
                if (LastRequestedDict.ContainsKey(reportsName))
                {
                    LastRequestedDict.Remove(reportsName);
                }
            }
        }

        public static void RemoveLastReportReq(string requestID)
        {
            lock (LastRequestedDict)
            {
                // Finds the first report holding this id and removes it. The loop returns at once
                // after the removal, because enumerating on after changing the dictionary would
                // throw. The nested call takes the same lock again, which Monitor permits on the
                // owning thread.
                foreach (var item in LastRequestedDict)
                {
                    if (item.Value == requestID)
                    {
                        RemoveLastReportReq(item.Key);
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// The column names that the header packet of the derivative order and trade details
        /// reports carries; DerOrderDetails and DerTradeDetails size each row by them. Null until
        /// a header has come.
        /// </summary>
        public static string[] DerivativeOrderDetailFormat { get; private set; }

        /// <summary>
        /// Same role as DerivativeOrderDetailFormat for the trade details header; null until
        /// SetDerivativeTradeDetailFormat runs.
        /// </summary>
        public static string[] DerivativeTradeDetailFormat { get; private set; }

        public static void SetDerivativeOrderDetailFormat(List<string> columns)
        {
            // ToArray copies the columns, so later changes to the caller's list don't alter the
            // stored format. A null list throws here.
            DerivativeOrderDetailFormat = columns.ToArray();
        }

        public static void SetDerivativeTradeDetailFormat(List<string> columns)
        {
            DerivativeTradeDetailFormat = columns.ToArray();
        }

        /// <summary>
        /// The details reports (order and trailing order details) requested for a span export, by
        /// report with the request id; a reply is taken as the export's when its id is the one
        /// held, and the entry goes once that download ends.
        /// </summary>
        private static Dictionary<ReportsName, String> SpanExportDict = new Dictionary<ReportsName, String>();

        public static bool IsSpanExportReport(ReportsName reportsName, string requestID)
        {
            lock (SpanExportDict)
            {
                // True only when the report has a span-export entry and the stored id equals this
                // reply's id; a reply from a normal request for the same report with a different
                // id returns false.
                return SpanExportDict.ContainsKey(reportsName) && SpanExportDict[reportsName] == requestID;
            }
        }

        public static void ExportSpanResetDownloadingStatus(ReportsName reportsName)
        {
            lock (SpanExportDict)
            {
                // Remove on a missing key just returns false, so resetting a report that has no
                // export entry is harmless.
                SpanExportDict.Remove(reportsName);
            }
        }

        public static bool IsReportReqExist(string requestID)
        {
            lock (LastRequestedDict)
            {
                // Linear search over the values, since the dictionary is keyed by report and not
                // by id; returns true if any report's latest request carries this id.
                foreach (var item in LastRequestedDict)
                {
                    if (item.Value == requestID)
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        public static bool IsRptReqIDMatching(ReportsName reportsName, string requestID)
        {
            lock (LastRequestedDict)
            {

                // With nothing recorded, every reply is accepted. For example, with an empty
                // dictionary, (DER, "7") gives true; once DER maps to "9", (DER, "7") gives false;
                // and a report with no entry gives false while others are recorded.
                if (LastRequestedDict.Count == 0)
                {
                    return true;
                }
                else if (LastRequestedDict.ContainsKey(reportsName))
                {
                    return LastRequestedDict[reportsName] == requestID;
                }
                return false;
            }
        }

        public static ReportsName GetReportName(string requestID)
        {
            lock (LastRequestedDict)
            {
                // Returns the report whose latest request has this id. When no report has it, the
                // result is ReportsName.NETPOSITION, so that value cannot by itself tell a real
                // match from no match; check IsReportReqExist first where that matters.
                foreach (var item in LastRequestedDict)
                {
                    if (item.Value == requestID)
                    {
                        return item.Key;
                    }
                }
                return ReportsName.NETPOSITION;
            }
        }

        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        /// <param name="orderId"></param>
        public static void AddDetailsRptId(string requestID, string orderId)
        {
            lock (RptDetailsOrderDict)
            {
                // Overwrites any earlier order id stored for the same request id.
                RptDetailsOrderDict[requestID] = orderId;
            }

        }
        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        public static void RemoveDetailsRptId(string requestID)
        {
            lock (RptDetailsOrderDict)
            {
                if (RptDetailsOrderDict.ContainsKey(requestID))
                {
                    RptDetailsOrderDict.Remove(requestID);
                }
            }
        }
        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        public static string GetRptDetailsOrderId(string requestID)
        {
            string orderid = string.Empty;
            lock (RptDetailsOrderDict)
            {
                // When the id is absent, TryGetValue writes the default, null, into orderid, so
                // the method returns null and not the initial empty string. The found flag is not
                // read.
                bool valueFOund = RptDetailsOrderDict.TryGetValue(requestID, out orderid);
            }
            return orderid;
        }

        public static bool IsReportExist(ReportsName reportsName)
        {
            try
            {
                // Locking the dictionary itself keeps this read consistent with writers in
                // AddLastRequestedID and the Remove methods.
                lock (LastRequestedDict)
                {
                    return LastRequestedDict.ContainsKey(reportsName);
                }

            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("IsReportExist", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        public static bool IsContainsAnyReq()
        {
            lock (LastRequestedDict)
            {
                // True when at least one report request is still recorded.
                if (LastRequestedDict.Count > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }

            }
        }

        public static void ClearLastReqDictionary()
        {
            try
            {
                lock (LastRequestedDict)
                {
                    // Drops every recorded request id. Afterwards IsRptReqIDMatching accepts any
                    // reply again, because it returns true on an empty dictionary.
                    LastRequestedDict.Clear();
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("ClearLastReqDictionary", "Error" + e.Message + e.StackTrace);
            }
        }

        public static bool GetVisiblility(string orderStatus, string childStatus)
        {
            try
            {
                // Order statuses in the first group always give false and the next two always give
                // true. For the last pair, the answer depends on childStatus: true only for the
                // seven child codes listed. Any other order status, including null, gives true,
                // since a switch on a null string goes to default.
                switch (orderStatus)
                {
                    case "STATUS_02":
                    case "STATUS_10":
                    case "STATUS_06":
                    case "STATUS_11":
                    case "STATUS_12":
                    case "STATUS_03":
                    case "STATUS_08":
                        return false;
                    case "STATUS_01":
                    case "STATUS_09":
                        return true;
                    case "STATUS_05":
                    case "STATUS_04":
                        // For example, ("STATUS_05", "STATUS_07") gives true and ("STATUS_05",
                        // "STATUS_03") gives false.
                        switch (childStatus)
                        {
                            case "STATUS_01":
                            case "STATUS_02":
                            case "STATUS_10":
                            case "STATUS_09":
                            case "STATUS_08":
                            case "STATUS_07":
                            case "STATUS_13":
                                return true;
                            default:
                                return false;
                        }
                    default:
                        return true;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("GetVisiblility", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        public static string GetToolWindowKey(ReportsName rptType)
        {
            try
            {
                // Reports not listed, and NC_COMMODITYCLOSEDPOS explicitly, give string.Empty, so
                // callers must treat an empty key as having no tool window.
                switch (rptType)
                {
                    case ReportsName.NetPosition:
                        return "netPositionToolWindowKey";
                    case ReportsName.BCNetPosition:
                        return "bcNetPositionToolWindowKey";
                    case ReportsName.DPSR:
                        return "dpsrToolWindowKey";
                    case ReportsName.DER:
                        return "derToolWindowKey";
                    case ReportsName.DeliveryInstruction:
                        return "deliveryInstructionToolWindowKey";
                    case ReportsName.LimitUtilized:
                        return "limitUtilizedToolWindowKey";
                    case ReportsName.NC_COMMODITYCLOSEDPOS:
                        return string.Empty;
                    case ReportsName.NC_SETTLEMENT_OBLIGATION:
                        return "ncSettlementObligationToolWindowKey";
                    case ReportsName.FO_SETTLEMENT_OBLIGATION:
                        return "foSettlementObligationToolWindowKey";
                    case ReportsName.MF_TRADEDETAILS:
                        return "mfTradeDetailsToolWindowKey";
                    case ReportsName.NC_TRADEDETAILS:
                        return "ncTradeDetailsToolWindowKey";
                    case ReportsName.FO_TRADEDETAILS:
                        return "foTradeDetailsToolWindowKey";
                }
                return string.Empty;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("GetToolWindowKey", "Error" + e.Message + e.StackTrace);
                return string.Empty;
            }
        }

        public static ReportsName GetReportTypeEnum(string reportName)
        {
            // Matching is exact and case-sensitive on the enum member names, so "DER" gives
            // ReportsName.DER but "der" or an unknown name falls back to ReportsName.NetPosition,
            // as does null.
            switch (reportName)
            {
                case "NetPosition":
                    return ReportsName.NetPosition;
                case "BCNetPosition":
                    return ReportsName.BCNetPosition;
                case "DPSR":
                    return ReportsName.DPSR;
                case "LimitUtilized":
                    return ReportsName.LimitUtilized;
                case "NC_SETTLEMENT_OBLIGATION":
                    return ReportsName.NC_SETTLEMENT_OBLIGATION;
                case "FO_SETTLEMENT_OBLIGATION":
                    return ReportsName.FO_SETTLEMENT_OBLIGATION;
                case "NC_TRADEDETAILS":
                    return ReportsName.NC_TRADEDETAILS;
                case "MF_TRADEDETAILS":
                    return ReportsName.MF_TRADEDETAILS;
                case "DeliveryInstruction":
                    return ReportsName.DeliveryInstruction;
                case "DER":
                    return ReportsName.DER;
                case "FO_TRADEDETAILS":
                    return ReportsName.FO_TRADEDETAILS;
            }
            return ReportsName.NetPosition;
        }

        public static void RaiseOnGraphInvoke(object sender, string exchangeName, string scripCode)
        {
            try
            {
                // The graph is raised only when an exchange and a scrip code are both non-empty
                // and a handler is attached. A null exchangeName throws on Length inside the try;
                // that exception is reported through RaiseError and no handler runs.
                if (exchangeName.Length > 0 && scripCode != null && scripCode.Length > 0 && OnInvokeGraph != null)
                {
                    OnInvokeGraph(sender, exchangeName, scripCode);
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("RaiseOnGraphInvoke", "Error" + e.Message + e.StackTrace);
            }
        }

        public static bool IsReportExistForCust(ReportsName reportType, string custId)
        {
            try
            {
                DataRow[] rows = null;
                // Only NetPosition and DematHolding have tables checked here; any other report
                // returns false without a lookup.
                if (reportType == ReportsName.NetPosition)
                {
                    if (RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Rows.Count > 0)
                    {
                        // Single quotes are doubled so the id stays one DataTable filter literal,
                        // for example A'B becomes CustomerId = 'A''B'. A null id is searched as an
                        // empty string.
                        rows = RequestUtilityNew.ObjRequestUtilityNew.oNCOrder.dtOrderReport.Select("CustomerId = '" + (custId ?? string.Empty).Replace("'", "''") + "'");
                    }
                }
                else if (reportType == ReportsName.DematHolding)
                {
                    if (RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Rows.Count > 0)
                    {
                        rows = RequestUtilityNew.ObjRequestUtilityNew.oNFOrders.dtNFOrderReport.Select("CustomerId = '" + (custId ?? string.Empty).Replace("'", "''") + "'");
                    }
                }
                else
                {
                    return false;
                }
                // rows stays null when the table is empty, so the result is false without running
                // Select.
                return rows != null && rows.Length != 0;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("IsReportExistForCust", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        /// <summary>
        /// To set and TO get the status of Report request Lock Status
        /// </summary>
        /// <param name="LockStatus"></param>
        public static void SetRptReqStatus(bool LockStatus)
        {
            try
            {
                lock (_ReportsToorReqLockObj)
                {
                    // The flag is written under the same lock IsRptRequestSend reads it with, so a
                    // reader sees the latest value set here.
                    IsRptRequestLocked = LockStatus;
                }
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("SetRptReqStatus", "Error" + e.Message + e.StackTrace);
            }

        }

        /// <summary>
        /// To set and TO get the status of Report request Lock Status
        /// </summary>
        /// <returns></returns>
        public static bool IsRptRequestSend()
        {
            lock (_ReportsToorReqLockObj)
            {
                return IsRptRequestLocked;
            }
        }

        public static void GetFNOMTM_BPL(decimal mtm, decimal bpl)
        {
            // Forwards the MTM and BPL values to whichever handler is assigned; with none assigned
            // nothing happens.
            if (OnUpdateFNOReportMTMBPL != null)
                OnUpdateFNOReportMTMBPL(mtm, bpl);
        }
        #endregion

        #region Administration report methods


        #region Admin report request with req and Ids

        public static void AddLastRequestedIDAdmin(string requestID, ReportsName reportType)
        {
            lock (LastRequestedAdminDict)
            {
                // Inserts or overwrites, keeping only the newest admin request id for each report.
                LastRequestedAdminDict[reportType] = requestID;
            }
        }

        public static void RemoveLastReportReqAdmin(ReportsName reportsName)
        {
            lock (LastRequestedAdminDict)
            {
                if (LastRequestedAdminDict.ContainsKey(reportsName))
                {
                    LastRequestedAdminDict.Remove(reportsName);
                }
            }
        }
        public static bool IsRptReqIDMatchingAdmin(ReportsName reportsName, string requestID)
        {
            lock (LastRequestedAdminDict)
            {

                // Unlike IsRptReqIDMatching, an empty admin dictionary rejects every reply: (DER,
                // "7") with nothing recorded gives false here but true in the normal form.
                if (LastRequestedAdminDict.Count == 0)
                {
                    return false;
                }
                else if (LastRequestedAdminDict.ContainsKey(reportsName))
                {
                    return LastRequestedAdminDict[reportsName] == requestID;
                }
                return false;
            }

        }

        public static void RemoveLastReportReqAdmin(string requestID)
        {
            lock (LastRequestedAdminDict)
            {
                // Same pattern as the normal form: remove the first report with this id and return
                // before enumeration resumes on the changed dictionary, relying on the re-entrant
                // lock for the nested call.
                foreach (var item in LastRequestedAdminDict)
                {
                    if (item.Value == requestID)
                    {
                        RemoveLastReportReqAdmin(item.Key);
                        return;
                    }
                }
            }
        }

        public static bool IsReportReqExistAdmin(string requestID)
        {
            lock (LastRequestedAdminDict)
            {
                foreach (var item in LastRequestedAdminDict)
                {
                    if (item.Value == requestID)
                    {
                        return true;
                    }
                }
                return false;
            }
        }
        public static ReportsName GetReportNameAdmin(string requestID)
        {
            lock (LastRequestedAdminDict)
            {
                foreach (var item in LastRequestedAdminDict)
                {
                    if (item.Value == requestID)
                    {
                        return item.Key;
                    }
                }
                // Falls back to ReportsName.NETPOSITION when no admin report has this id, as
                // GetReportName does; IsReportReqExistAdmin tells the two cases apart.
                return ReportsName.NETPOSITION;
            }
        }
        public static bool IsReportExistAdmin(ReportsName reportsName)
        {
            try
            {
                lock (LastRequestedAdminDict)
                {
                    return LastRequestedAdminDict.ContainsKey(reportsName);
                }
            }
            catch (Exception e)
            {
                // The error is reported under the name IsReportExist, so log entries from the
                // admin and normal forms share one label.
                GeneralEvents.Reference.RaiseError("IsReportExist", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }
        #endregion

        #region Admin report detail id
        public static void AddDetailsRptIdAdmin(string requestID, string orderId)
        {
            lock (RptDetailsOrderAdminDict)
            {
                // Overwrites any earlier order id for the same admin request id.
                RptDetailsOrderAdminDict[requestID] = orderId;
            }

        }

        public static void RemoveDetailsRptIdAdmin(string requestID)
        {
            lock (RptDetailsOrderAdminDict)
            {
                if (RptDetailsOrderAdminDict.ContainsKey(requestID))
                {
                    RptDetailsOrderAdminDict.Remove(requestID);
                }

            }
        }
        /// <summary>
        /// To handle updated Order Details at BOW
        /// </summary>
        /// <param name="requestID"></param>
        public static string GetRptDetailsOrderIdAdmin(string requestID)
        {
            string orderid = string.Empty;
            lock (RptDetailsOrderAdminDict)
            {
                // As in GetRptDetailsOrderId, an absent id leaves orderid null, so the method
                // returns null and not the initial empty string.
                bool valueFOund = RptDetailsOrderAdminDict.TryGetValue(requestID, out orderid);
            }
            return orderid;
        }

        public static bool IsScripExistinNC(string scripName)
        {
            try
            {
                // With NC trading off, the answer is false without a lookup. Otherwise the scrip
                // name is upper-cased to match the reverse master's keys. A null name throws, is
                // reported, and gives false.
                return UserInfo.NCStatus != Constants.TradeStatus.Off ?
                    MarketData.ReverseNCScripMaster.ContainsKey(scripName.ToUpper())
                    : false;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }

        public static bool IsScripExistinBC(string scripName)
        {
            try
            {
                // Same test against the BC status and the reverse BC scrip master; the name is
                // upper-cased, and a null name is reported and gives false.
                return UserInfo.BCStatus != Constants.TradeStatus.Off ?
                    MarketData.ReverseBCScripMaster.ContainsKey(scripName.ToUpper())
                    : false;
            }
            catch (Exception e)
            {
                GeneralEvents.Reference.RaiseError("", "Error" + e.Message + e.StackTrace);
                return false;
            }
        }
        #endregion

        #endregion
        #endregion
    }
}
