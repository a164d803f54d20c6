/*
 * Holds the XltOption state in memory and moves it between the trade channel, the local auto-save
 * files and the GUI. One instance is reached through Reference, and its constructor hooks
 * RoutedTransaction to the core-completed event. InitializeLoginRequest loads the saved cores and
 * calls, prunes old dropped calls and then asks for the core data. When the first core reply is
 * stored, the event fires and the call request goes out, carrying the newest timestamps held.
 * Incoming calls, zones, trade strategies and log rows are merged into xltOptCalls under its lock,
 * and the changes reach the window, dashboard and pop-ups through static events.
 */
namespace Pelralix.TradeTiger.XltOption
{
    using DataModel;
    using Global;
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Runtime.Serialization;
    using System.Threading;
    using System.Windows;
    using System.Windows.Input;
    using Tools;
    using static Global.Constants;
    using static Global.GeneralEvents;
    using static Global.Serializer;
    using static Global.Utility;
    using static XltOptScripType;

    /// <summary>
    /// Initializes code to access core names and types applicable for Xlt Option window
    /// </summary>
    /// 
    public partial class XltOptBusinessObjects
    {
        /// <summary>
        /// Backing field for Reference; it stays null until the first access creates the instance.
        /// </summary>
        private static XltOptBusinessObjects objXltOpt;

        // Public events
        public static event OnXltOptCompletedArgs OnXltOptCoreCompleted;
        public static event OnCallWatchCompletedargs OnCallWatchCompleted;
        public static event XltOptCallUpdate OnXltOptCallUpdate;
        public static event OnAddRemoveCoreTypesHandler OnAddRemoveCoreTypes;
        public static event OnCallPerformanceCompletedArgs OnCallPerformanceDownloadCompleted;
        public static event OnCallWatchUpdateHandler OnUpdateCallWatch;
        public static event OnXltOptOpenChartHandler OnOpenChart;
        public static event OnOpenChartFromPerfomanceHandler OnOpenChartFromPerf;
        public static event OnLtpRequestHandler OnLtpRequest;
        public static event OnLtpGraphHeaderReqHanlder OnLtpGraphHeaderReq;
        public static event OnLtpGraphHeaderReqHanlder_List OnLtpGraphHeadReq;
        public static event OnLtpGraphHeaderReqUpdateHandler OnLtpGraphHeaderReqUpdate;
        public static event OnManagementDashboardHandler OnMgtDashboardCompleted;
        public static event OnMgtDashboardVMtoViewHandler OnMgtDashboardDataComplete;
        public static event OnUpdatePerfToDashboardHandler OnUpdatePerformance;
        public static event OnDashboardUpdateHandler OnDashboardUpdate;
        public static event OnPopUpShowHandler OnPopUpShow;
        public static event OnShortcutKeyPlaceOrderHandler OnShrtcutKeyPlaceOrder;
        public static event XltOptRequestHandler OnRequestHandler;

        /// <summary>
        /// Lookup lists filled by InitializeBasicValues; the ID getters below search them by name
        /// or by ID.
        /// </summary>
        List<XltOptAssetType> assetTypes = new List<XltOptAssetType>();              // Asset Types              
        List<XltOptProductType> productTypes = new List<XltOptProductType>();          // Product Types
        List<XltOptRecoType> recommendationTypes = new List<XltOptRecoType>();           // Reco Types
        List<XltOptActionName> actionTypes = new List<XltOptActionName>();              // Action Types
        /// <summary>
        /// Not filled anywhere in this class, so GetXltOptRemark depends on a value being assigned
        /// elsewhere.
        /// </summary>
        List<XltOptRemark> remarks;                                                     // Remarks
        /// <summary>
        /// Core entries (status names and other typed names), rebuilt by AddXltOptCoreData and
        /// loaded by DeserializeFile; most getters filter it by TypeId and IsActive.
        /// </summary>
        ObservableCollection<XltOptionsCore> XltOptCores = new ObservableCollection<XltOptionsCore>();
        /// <summary>
        /// Live calls. AddXltOptCalls, AddXltOptZone, AddXltOptTradeStrategy, AddXltOptLogDetail,
        /// RemoveClosedCalls and EmitCMPUpdate lock on this collection while they read or change
        /// it.
        /// </summary>
        ObservableCollectionEx<XltOptCall> xltOptCalls = new ObservableCollectionEx<XltOptCall>();
        /// <summary>
        /// Performance calls, replaced in full by AddXltOptPerformance and updated one call at a
        /// time by RaisePerformanceToDashboardData, both under a lock on this collection.
        /// </summary>
        ObservableCollectionEx<XltOptCall> xltOptPerformanceCalls = new ObservableCollectionEx<XltOptCall>();
        /// <summary>
        /// Returned as the live instance by GetLogHistoryDetails rather than as a copy.
        /// </summary>
        ObservableCollectionEx<XltOptLogDetail> loghistoryDetails = new ObservableCollectionEx<XltOptLogDetail>();
        /// <summary>
        /// Holding list for zone rows that arrive before their call; AddXltOptCalls moves them into
        /// the call when it arrives and removes them from here.
        /// </summary>
        List<XltOptDSZoneDetail> dszones = new List<XltOptDSZoneDetail>();
        /// <summary>
        /// Holding list for trade strategy rows whose call is not loaded yet, drained by
        /// AddXltOptCalls in the same way as dszones.
        /// </summary>
        List<XltOptTradeStrategy> tradeStrategydetails = new List<XltOptTradeStrategy>();
        /// <summary>
        /// Holding list for log rows whose call is not loaded yet, drained by AddXltOptCalls in the
        /// same way as dszones.
        /// </summary>
        List<XltOptLogDetail> logDetails = new List<XltOptLogDetail>();
        /// <summary>
        /// Folder for both auto-save files, set in the constructor from FoldersPath.Reference.
        /// </summary>
        string dataFolder = "";
        /// <summary>
        /// The single dashboard window. SendDataToShowDashboard creates it and DashBoard_Closed
        /// sets it back to null.
        /// </summary>
        public DashBoard wndDashboard;

        /// <summary>
        /// String forms of the integer values of three eAccessModule members, built once when the
        /// type is loaded.
        /// </summary>
        public static string[] visibleMenus = new string[]
        {
                Convert.ToString((int)eAccessModule.CMPriceSpread),
                Convert.ToString((int)eAccessModule.IGCallChart),
                Convert.ToString((int)eAccessModule.MentorChart)
        };

        /// <summary>
        /// Initializes a new instance of the <see cref="XltOptBusinessObjects"/> properties 
        /// </summary>
        XltOptBusinessObjects()
        {
            // The event is static but this subscription runs only here, so RoutedTransaction does
            // not react to core completion until Reference has been read once.
            OnXltOptCoreCompleted += new OnXltOptCompletedArgs(RoutedTransaction);
            dataFolder = FoldersPath.Reference.XltOptionFolderPath;
        }

        // Singleton Object to keep track of current instance.
        public static XltOptBusinessObjects Reference
        {
            // Creates the instance lazily on first read, with no locking around the null check.
            get
            {
                // Later reads return the same object, so the constructor and its event
                // subscription run only once in normal use.
                if (objXltOpt == null)
                    objXltOpt = new XltOptBusinessObjects();
                return objXltOpt;
            }
        }

        /// <summary>
        /// Appends fixed entries without clearing the lists first, so each extra call adds another
        /// copy of every entry, and lookups still return the first match.
        /// </summary>
        public void InitializeBasicValues()
        {
            try
            {
                // The asset IDs 1, 2 and 3 are the values GetXltOptAssetIdbyExchangeID returns.
                assetTypes.Add(new XltOptAssetType() { AssetID = 1, AssetName = "Equity" });
                assetTypes.Add(new XltOptAssetType() { AssetID = 2, AssetName = "Derivatives" });
                assetTypes.Add(new XltOptAssetType() { AssetID = 3, AssetName = "Currency" });

                productTypes.Add(new XltOptProductType() { ProductTypeID = 1, ProductName = "Indices" });

                // Action IDs start at 1, while the recommendation IDs below start at 0 for the
                // same two names.
                actionTypes.Add(new XltOptActionName() { ActionID = 1, ActionName = "Placed" });
                actionTypes.Add(new XltOptActionName() { ActionID = 2, ActionName = "Dropped" });

                // GetXltOptRecoTypebyID resolves these: 0 gives "Placed" and 1 gives "Dropped".
                recommendationTypes.Add(new XltOptRecoType() { RecoID = 0, RecoType = "Placed" });
                recommendationTypes.Add(new XltOptRecoType() { RecoID = 1, RecoType = "Dropped" });

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("InitializeBasicValues ", ex);
            }
        }

        /// <summary> Request Xlt Core via Trade Server </summary>
        /// <param name="isTradeServerRequest">boolean should be true if the requesting to Trade Server
        /// if it is console based request will be forwarded as it is</param>
        /// <param name="transCode">Transcode, should be valid applicable code from TC Side</param>
        /// <param name="actualData">data as string</param>
        public void RequestforXltOption(bool isTradeServerRequest, TradeRequestTranCode transCode, string actualData)
        {
            // Builds the outgoing frame as a header string, then the payload, then a closing "|",
            // and hands it to OnRequestHandler. A handler must be attached first, or the call
            // fails inside the try and only the message box appears.
            try
            {
                string requestString = string.Empty;
                // The session, transaction code and client login make up the header. UserID,
                // DealerID and ClientCode all carry ClientLoginID.
                var reqHeader = new OrderReportHeader
                {
                    SessionId = SessionID.ToString(),
                    MessageID = ((int)transCode).ToString(),
                    UserID = ClientLoginID,
                    DealerID = ClientLoginID,
                    DownloadID = string.Empty,
                    ClientCode = ClientLoginID,
                };

                // True sends the plain header. False, which every request built in this class
                // uses, wraps the same header in a MessengerHeader.
                if (isTradeServerRequest)
                {
                    requestString = reqHeader.ToString();
                    requestString = requestString + actualData + "|";
                    // Example: a header text H and payload "U|7" produce "HU|7|".
                    OnRequestHandler(requestString);
                }
                else
                {
                    // The messenger wrapper always sets its own TransCode to the Login code and
                    // sends the stored password in both password fields. The requested transaction
                    // code travels only inside the inner header's MessageID.
                    var mgReqHeader = new MessengerHeader
                    {
                        Header = reqHeader,
                        UserType = "11",
                        TransCode = ((int)TradeRequestTranCode.Login).ToString(),
                        UserID = ClientLoginID,
                        Password = Utility.ClientPassword,
                        NewPassword = Utility.ClientPassword,
                        SecPassword = string.Empty,
                        MediaType = "Desktop",
                        NetType = GetRemoteAddress(),
                        RemoteAddress = GetRemoteAddress(),
                        Segment = "Desktop",
                        LocalSysIP = GetLocalAddress()
                    };

                    // Same framing as the other branch; only the header text differs.
                    requestString = mgReqHeader.ToString();
                    requestString = requestString + actualData + "|";
                    OnRequestHandler(requestString);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("RequestforXltOption ", ex);
            }
        }

        #region Gets

        public IEnumerable<XltOptAssetType> GetXltOptAssetName()
        {
            // Returns a view over the live list rather than a copy.
            return assetTypes.AsEnumerable();
        }

        public IEnumerable<XltOptRemark> GetXltOptRemark()
        {
            return remarks.AsEnumerable();
        }

        public IEnumerable<XltOptActionName> GetXltOptAction()
        {
            return actionTypes.AsEnumerable();
        }

        public IEnumerable<XltOptProductType> GetXltOptProductType()
        {
            return productTypes.AsEnumerable();
        }

        ////Get Mentor ProductType
        public List<XltOptProductType> GetMentorProducts()
        {
            // A new list is built on each call, so callers may change it freely. It is empty when
            // the user lacks MentorChart access.
            List<XltOptProductType> lstMentorProducts = new List<XltOptProductType>();
            if (UserInfo.HasModuleAccess(eAccessModule.MentorChart))
            {
                // Product 34 lines up with the module id 34 that AddManagementDashboard uses for
                // the mentor dashboard.
                lstMentorProducts.Add(new XltOptProductType { ProductTypeID = 34, ProductName = "Mentor" });
            }

            return lstMentorProducts;
        }

        /// <summary>
        /// With isActive left null, both active and inactive entries of the type are returned. The
        /// result is a new collection, so adding to it or removing from it leaves XltOptCores
        /// unchanged, although the items are the same objects.
        /// </summary>
        public ObservableCollection<XltOptionsCore> GetXltOptCoreData(XltOptCoreType typeid, bool? isActive = null)
        {
            try
            {
                // Example: typeid Status with isActive false returns only the inactive status
                // entries.
                return new ObservableCollection<XltOptionsCore>(from v in XltOptCores where (v.TypeId == typeid) && (!isActive.HasValue || v.IsActive == isActive.Value) select v);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCoreData ", ex);
            }

            return null;
        }
        /// <summary>
        /// Narrows the core entries to those named exactly "CALLED" or "DROPPED", with the given
        /// type and active state, using a case-sensitive match.
        /// </summary>
        public ObservableCollection<XltOptionsCore> GetXltOptCoreData_StatusForNewCall(XltOptCoreType typeid, bool isActive)
        {
            try
            {
                return new ObservableCollection<XltOptionsCore>(from v in XltOptCores where (v.TypeId == typeid) && (v.IsActive == isActive) && (v.Name == "CALLED" || v.Name == "DROPPED") select v);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCoreData_StatusForNewCall ", ex);
            }

            return null;
        }

        /// <summary>
        /// Returns -1 when no asset has that exact name, so callers must test for -1 rather than
        /// for 0.
        /// </summary>
        public int GetXltOptAssetIDbyName(string assetName)
        {
            try
            {
                XltOptAssetType asset = assetTypes.FirstOrDefault(v => v.AssetName == assetName);
                if (asset == null)
                    return -1;
                return asset.AssetID;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptAssetIDbyName ", ex);
            }

            return -1;
        }

        /// <summary>
        /// Returns null when the ID is not among the assets listed by InitializeBasicValues.
        /// </summary>
        public string GetXltOptAssetNamebyID(int assetID)
        {
            try
            {
                XltOptAssetType asset = assetTypes.FirstOrDefault(v => v.AssetID == assetID);
                if (asset == null)
                    return null;
                return asset.AssetName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptAssetNamebyID ", ex);
            }

            return null;
        }

        /// <summary>
        /// Folds exchange ids into asset ids: 1 to 4 give 1 (Equity), 5 and 6 give 2 (Derivatives),
        /// 7 and 8 give 3 (Currency). Any other id gives -1.
        /// </summary>
        public int GetXltOptAssetIdbyExchangeID(int ExchangeId)
        {
            try
            {
                switch (ExchangeId)
                {
                    case 1:
                    case 2:
                    case 3:
                    case 4:
                        return 1;
                    case 5:
                    case 6:
                        return 2;
                    case 7:
                    case 8:
                        return 3;
                }
                // Reached for every id outside 1 to 8, including 0 and negative values.
                return -1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptAssetNamebyID ", ex);
                return -1;
            }
        }

        /// <summary>
        /// Looks up the recommendation list, so 0 gives "Placed", 1 gives "Dropped", and any other
        /// value gives null.
        /// </summary>
        public string GetXltOptRecoTypebyID(int recoId)
        {
            try
            {
                XltOptRecoType recoTypes = recommendationTypes.FirstOrDefault(v => v.RecoID == recoId);
                if (recoTypes == null)
                    return null;
                return recoTypes.RecoType;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptRecoTypebyID ", ex);
            }

            return null;
        }

        /// <summary>
        /// Only product 1 ("Indices") is in productTypes, so the Mentor product 34 from
        /// GetMentorProducts resolves to null here.
        /// </summary>
        public string GetXltOptProductTypebyID(int producttypeId)
        {
            try
            {
                XltOptProductType productType = productTypes.FirstOrDefault(v => v.ProductTypeID == producttypeId);
                if (productType == null)
                    return null;
                return productType.ProductName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptProductTypebyID ", ex);
            }

            return null;
        }

        /// <summary>
        /// Reverse of GetXltOptCoreTypeIDbyName: all three conditions must match, and a null
        /// isActive accepts either state. It returns null when nothing matches.
        /// </summary>
        public string GetXltOptCoreNamebyTypeId(int id, XltOptCoreType typeid, bool? isActive = null)
        {
            try
            {
                XltOptionsCore core = XltOptCores.FirstOrDefault(v => v.TypeId == typeid && (!isActive.HasValue || v.IsActive == isActive.Value) && v.Id == id);
                if (core == null)
                    return null;
                return core.Name;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCoreNamebyTypeId ", ex);
            }

            return null;
        }

        /// <summary>
        /// Matches the core name exactly and returns the Id of the first match, or -1 when none
        /// matches.
        /// </summary>
        public int GetXltOptCoreTypeIDbyName(string name, XltOptCoreType typeid, bool? isActive = null)
        {
            try
            {
                XltOptionsCore core = XltOptCores.FirstOrDefault(v => v.TypeId == typeid && (!isActive.HasValue || v.IsActive == isActive.Value) && v.Name == name);
                if(core == null)
                {
                    return -1; 
                }
                return core.Id;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCoreTypeIDbyName", ex);
            }

            return -1;
        }

        /// <summary>
        /// Parses timestamps in the same "dd-MM-yyyy HH:mm:ss" layout that GetXltOptCallVersions
        /// writes. There is no try block here, so text in any other layout throws to the caller.
        /// </summary>
        public System.DateTime GetDateTime(string actualData)
        {
            return System.DateTime.ParseExact(actualData, "dd-MM-yyyy HH:mm:ss", Global.Utility.CultureInfo);
        }

        /// <summary>
        /// Ignores IsActive, so SendXltOptCoreDataMgtRequest can find inactive entries to update or
        /// delete.
        /// </summary>
        public XltOptionsCore GetXltOptCoreType(string name, XltOptCoreType typeid)
        {
            try
            {
                return XltOptCores.FirstOrDefault(v => v.TypeId == typeid && v.Name == name);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCoreType ", ex);
            }

            return null;
        }

        /// <summary>
        /// Returns a new list copied from the child collection of the first call with that id.
        /// </summary>
        public List<XltOptDSZoneDetail> GetXltOptCallDSZoneByID(long callID)
        {
            try
            {
                return xltOptCalls.FirstOrDefault(v => v.CallId == callID).XltOptDSZoneDetail.ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCallDSZoneByID ", ex);
            }

            return null;
        }

        public List<XltOptTradeStrategy> GetXltOptCallTradeStrategyByID(long callId)
        {
            try
            {
                return xltOptCalls.FirstOrDefault(v => v.CallId == callId).XltOptTradeStrategy.ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCallTradeStrategyByID ", ex);
            }

            return null;
        }

        public List<XltOptLogDetail> GetXltOptCallLogDetailByID(long callId)
        {
            try
            {
                return xltOptCalls.FirstOrDefault(v => v.CallId == callId).XltOptLogDetail.ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCallLogDetailByID ", ex);
            }

            return null;
        }

        /// <summary>
        /// Returns a detached deep copy, so a caller can edit it without changing the call held in
        /// xltOptCalls.
        /// </summary>
        public XltOptCall GetXltOptCloneCallbyID(long callId)
        {
            try
            {
                // Returns null when the id is unknown; otherwise the copy is made through Clone's
                // DataContract round trip.
                XltOptCall resultCall = xltOptCalls.FirstOrDefault(v => v.CallId == callId);
                if (resultCall != null)
                    return Clone(resultCall);
                else
                    return null;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCloneCallbyID ", ex);
            }
            return null;
        }

        /// <summary>
        /// A snapshot list, taken without the xltOptCalls lock that the Add methods hold.
        /// </summary>
        public List<XltOptCall> GetXltCalls()
        {
            try
            {
                return xltOptCalls.ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltCalls ", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the live call object, so changes made to it are seen by every holder of
        /// xltOptCalls.
        /// </summary>
        public XltOptCall GetCallbyID(long CallID)
        {
            try
            {
                return xltOptCalls.FirstOrDefault(v => v.CallId == CallID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetCallbyID ", ex);
            }
            return null;
        }

        /// <summary>
        /// Builds one menu entry per strategy for the scrip, taken from the first Equity or
        /// Commodity call met for that strategy.
        /// </summary>
        public List<XltOptionMenuDetails> GetDistictStrategyName(string scripName)
        {
            List<int> lstStrategyId = new List<int>();
            List<XltOptionMenuDetails> lstXltOptionMenuDetails = new List<XltOptionMenuDetails>();
            // Walks calls in collection order, so the entry's CallId and CallName belong to the
            // earliest qualifying call of each strategy.
            foreach (XltOptCall calls in xltOptCalls)
            {
                if (calls.ScripName == scripName)
                {
                    // The strategy is recorded only when it passes the asset test as well.
                    // Example: if strategy 9's first call is a Currency call and a later one is
                    // Equity, the Equity call still produces the entry.
                    if (!lstStrategyId.Contains(calls.StrategyID))
                    {
                        // Exact, case-sensitive names. Calls with other asset names never produce
                        // menu entries.
                        if (calls.AssetName == "Equity" ||calls.AssetName == "Commodity")
                        {
                            lstStrategyId.Add(calls.StrategyID);
                            lstXltOptionMenuDetails.Add(new XltOptionMenuDetails
                            {
                                CallId=calls.CallId,
                                CallName=calls.CallName,
                               StrategyId= calls.StrategyID,
                               AssetName= calls.AssetName
                            });
                        }
                        

                    }
                }
            }
            return lstXltOptionMenuDetails;
        }

        /// <summary>
        /// Unlike GetDistictStrategyName, this returns every matching call of the strategy, using
        /// the same scrip and asset filter.
        /// </summary>
        public List<XltOptionMenuDetails> GetCallNameByStrategy(int strategyID,string scripName)
        {
            return xltOptCalls.Where(xltoptCalls => xltoptCalls.StrategyID == strategyID && xltoptCalls.ScripName == scripName && (xltoptCalls.AssetName== "Equity" || xltoptCalls.AssetName== "Commodity")).Select(xltoptCalls =>new XltOptionMenuDetails
            {
                CallId = xltoptCalls.CallId,
                CallName = xltoptCalls.CallName,
                StrategyId = xltoptCalls.StrategyID,
                AssetName=xltoptCalls.AssetName
            }).ToList();
        }

        #endregion

        /// <summary> Gets the xlt option core versions. </summary>
        /// <returns>return the version of core types available</returns>
        public long GetXltOptCoreVersions()
        {
            // Returns the static version on XltOptionsCore, which DeserializeFile sets from the
            // saved file. It is 0 only if reading it throws.
            try
            {
                return XltOptionsCore.CoreDataVersion;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCoreVersions ", ex);
            }

            return 0;
        }


        #region Settings

        /// <summary>Generates data for xlt opt call request.</summary>
        private string GetXltOptCallVersions()
        {
            // Builds the call request payload that tells the server what data the client already
            // holds, so only newer data needs to be sent back.
            try
            {
                // With calls present, the fields are UserId, the CallRequest code, the newest
                // InitDateTime, the newest UpdDateTime, the newest zone time in ticks, the newest
                // strategy time in ticks and the newest log time.
                if (xltOptCalls.Count > 0)
                {
                    long maxCallId, maxZoneId;
                    long maxTradeStrategyId;
                    DateTime maxLogDTId;
                    string FromDateTime;
                    string ToDateTime;

                    // The newest creation and update times are formatted in the same layout that
                    // GetDateTime parses.
                    FromDateTime = xltOptCalls.Count <= 0 ? string.Empty : xltOptCalls.Select(v => v.InitDateTime).Max().ToString("dd-MM-yyyy HH:mm:ss");
                    ToDateTime = xltOptCalls.Count <= 0 ? string.Empty : xltOptCalls.Select(v => v.UpdDateTime).Max().ToString("dd-MM-yyyy HH:mm:ss");
                    maxZoneId = 0;
                    // A call with no zones counts as 0 ticks, so the maximum is 0 only when no
                    // call has any zone.
                    maxZoneId = xltOptCalls.Select(v => v.XltOptDSZoneDetail.Count <= 0 ? 0 : v.XltOptDSZoneDetail.Max(d => d.UpdatedDateTime).Ticks).ToArray().Max();
                    maxTradeStrategyId = 0;
                    maxTradeStrategyId = xltOptCalls.Select(v => v.XltOptTradeStrategy.Count <= 0 ? 0 : v.XltOptTradeStrategy.Max(d => d.UpdatedDateTime).Ticks).ToArray().Max();
                    maxLogDTId = new DateTime();
                    // A call without logs counts as the default DateTime, which is formatted as
                    // "01-01-0001 00:00:00" when no call has a log.
                    maxLogDTId = xltOptCalls.Select(v => v.XltOptLogDetail.Count <= 0 ? maxLogDTId : v.XltOptLogDetail.Max(d => d.ExecDateTime)).ToArray().Max();
                    //for FromDateTime and ToDateTime 
                    return string.Concat(Utility.UserId, "|", (int)XltOptProcessHandler.CallRequest, "|", FromDateTime, "|", ToDateTime, "|", maxZoneId, "|", maxTradeStrategyId, "|", maxLogDTId.ToString("dd-MM-yyyy HH:mm:ss")); 
                }
                // With no calls held, the payload carries "EOR" in place of all the timestamp
                // fields.
                return string.Concat(Utility.UserId, "|", (int)XltOptProcessHandler.CallRequest, "|EOR");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetXltOptCallVersions ", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns a new collection built under the lock, so it can be read or changed while
        /// AddXltOptPerformance refills the source.
        /// </summary>
        public ObservableCollection<XltOptCall> GetPerformanceCalls()
        {
            try
            {
                lock (xltOptPerformanceCalls)
                {
                    return new ObservableCollection<XltOptCall>(xltOptPerformanceCalls);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetPerformanceCalls ", ex);
            }
            return null;
        }

        /// <summary>
        /// The lock is held only while the reference is returned. Callers get the live collection
        /// and must coordinate their own access.
        /// </summary>
        public ObservableCollectionEx<XltOptLogDetail> GetLogHistoryDetails()
        {
            try
            {
                lock (loghistoryDetails)
                {
                    return loghistoryDetails;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetLogHistoryDetails ", ex);
            }
            return null;
        }

        /// <summary>
        /// Resolves a scrip type and name to a (token, display name) pair. The token stays 0 when
        /// nothing resolves, and the name stays empty when scriptName is null or empty.
        /// </summary>
        internal Tuple<long, string> GetTokenFromScripName(string scriptType, string scriptName)
        {
            long token = 0;
            string scripname = string.Empty;
            try
            {
                // Stays null for an empty name, so every branch except the FO types then leaves
                // the token at 0.
                object scripCode = null;
                // The code lookup uses the display name, not the raw scriptName.
                if (!string.IsNullOrEmpty(scriptName))
                {
                    scripname = GetScripDisplayName(scriptType, scriptName);
                    scripCode = GetScripCode(scriptType, scripname);
                }

                // A null type skips the switch and returns (0, display name).
                if (scriptType != null)
                {
                    switch (scriptType)
                    {
                        // FO types get token 1 without looking at the scrip master.
                        case NSE_FO:
                        case BSE_FO:
                        case MCX_FO:
                        case CDS_FO:
                            token = 1;
                            break;
                        // Each group reads ScripCode only when the lookup returned the matching
                        // master class. A different class, or null, keeps the token at 0.
                        case BSE_EQUITY:
                        case NSE_EQUITY:
                            if (scripCode != null && scripCode is CashScripMaster cash)
                            {
                                token = Convert.ToInt64(cash.ScripCode);
                            }
                            break;
                        case NSE_OPT:
                        case BSE_OPT:
                        case NSE_FUT:
                        case BSE_FUT:
                            if (scripCode != null && scripCode is DerScripMaster der)
                            {
                                token = Convert.ToInt64(der.ScripCode);
                            }
                            break;
                        case MCX_OPT:
                        case MCX_FUT:
                            if (scripCode != null && scripCode is CommScripMaster comm)
                            {
                                token = Convert.ToInt64(comm.ScripCode);
                            }
                            break;
                        case CDS_OPT:
                        case BSE_CURF:
                        case NSE_CURF:
                        case XltOptScripType.CURRENCY:
                            if (scripCode != null && scripCode is CurrencyScripMaster cur)
                            {
                                token = Convert.ToInt64(cur.ScripCode);
                            }
                            break;
                        // These index-style types expect a CurrencyScripMaster, the same class as
                        // the currency group above.
                        case MCX_STAR:
                        case BSE_SX:
                        case NSE_SX:
                        case CDS_SX:
                            if (scripCode != null && scripCode is CurrencyScripMaster curren)
                            {
                                token = Convert.ToInt64(curren.ScripCode);
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                //Log Error Message
                GeneralEvents.Reference.RaiseShowMessageBox("GetTokenFromScripName ", ex);
            }
            // Every path ends here, including the catch, so the caller always gets a pair and
            // never null.
            return new Tuple<long, string>(token, scripname);
        }

        /// <summary>
        /// Maps a scrip type to its exchange constant, grouped by prefix. The currency-future types
        /// go to NSE or BSE, while CURRENCY and the CDS types go to CDS.
        /// </summary>
        internal string GetExchangeFromScripType(string scriptType)
        {
            try
            {
                string ExchangeName = string.Empty;
                // A null or unknown type falls to the default case, so the method returns null
                // only if something throws.
                switch (scriptType)
                {
                    case NSE_FO:
                    case NSE_EQUITY:
                    case NSE_OPT:
                    case NSE_FUT:
                    case NSE_SX:
                    case NSE_CURF:
                        ExchangeName = NSE;
                        break;
                    case MCX_FO:
                    case MCX_STAR:
                    case MCX_OPT:
                    case MCX_FUT:
                        ExchangeName = MCX;
                        break;
                    case BSE_FO:
                    case BSE_EQUITY:
                    case BSE_OPT:
                    case BSE_FUT:
                    case BSE_SX:
                    case BSE_CURF:
                        ExchangeName = BSE;
                        break;
                    case CDS_FO:
                    case CDS_OPT:
                    case CDS_SX:
                    case XltOptScripType.CURRENCY:
                        ExchangeName = CDS;
                        break;
                    // Any scrip type not listed is reported as NSE.
                    default:
                        ExchangeName = NSE;
                        break;
                }
                return ExchangeName;
            }
            catch (Exception ex)
            {
                //Log Error Message
                GeneralEvents.Reference.RaiseShowMessageBox("GetExchangeFromScripType ", ex);
            }
            return null;
        }
        #endregion

        #region De-Serialize Method

        /// <summary>
        /// De-Serialize auto save data xlt Option Core
        /// </summary>
        public bool DeserializeFile()
        {
            // Loads both auto-save files. The core file holds a Tuple of version and cores, the
            // form AddXltOptCoreData writes, and the calls file holds the call collection.
            try
            {
                // A missing or unreadable core file yields null, and the existing cores and
                // version are then left as they were.
                var oldData = Global.Serializer.Deserialize<Tuple<int, ObservableCollection<XltOptionsCore>>>(Path.Combine(dataFolder, FilesPath.XLTOPTCOREAUTOSAVE));
                if (oldData != null)
                {
                    // Restoring the version here lets GenerateDataForXltOptCoreRequest report what
                    // the client already has.
                    XltOptionsCore.CoreDataVersion = oldData.Item1;
                    XltOptCores = new ObservableCollection<XltOptionsCore>(oldData.Item2);
                }

                // The saved calls replace the in-memory list only when the file yields at least
                // one call; an empty saved list keeps the current collection.
                var oldCalls = Global.Serializer.Deserialize<ObservableCollectionEx<XltOptCall>>(Path.Combine(dataFolder, FilesPath.XLTOPTCALLAUTOSAVE));
                if (oldCalls != null)
                {
                    // Replacing the field swaps the collection object, so a holder of the old
                    // instance stops seeing later changes.
                    if (oldCalls.Count > 0)
                        xltOptCalls = oldCalls;
                }
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GetExchangeFromScripType ", ex);
                return false;
            }
        }

        /// <summary>
        /// Serialize auto save data xlt Option Core
        /// </summary>
        public void SerializeXltOptCore()
        { 
            // Writes the core collection on its own, without the version Tuple, to the same file
            // DeserializeFile reads.
            try
            {
                // The lock keeps AddXltOptCoreData from rebuilding the list while the serializer
                // walks it.
                lock (XltOptCores)
                {
                    var result = Global.Serializer.Serialize(XltOptCores, Path.Combine(dataFolder, FilesPath.XLTOPTCOREAUTOSAVE));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SerializeXltOptCore ", ex);
            }
        }

        /// <summary>
        /// Saves the live call collection without taking its lock.
        /// </summary>
        public void SerializeXltOptCalls()
        {
            try
            {
                var result = Global.Serializer.Serialize(xltOptCalls, Path.Combine(dataFolder, FilesPath.XLTOPTCALLAUTOSAVE));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SerializeXltOptCalls ", ex);
            }
        }
        #endregion

        #region Xlt Option Core Settings Request and Response

        /// <summary>Generates data for xlt opt core request.</summary>
        public string GenerateDataForXltOptCoreRequest()
        {
            // Payload for the core request: the user id and the current core version joined by
            // "|".
            try
            {
                var strResult = string.Empty;
                // Example: user 42 with version 3 produces "42|3".
                strResult = string.Concat(Utility.UserId, "|", GetXltOptCoreVersions().ToString());
                return strResult;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GenerateDataForXltOptCoreRequest ", ex);
            }

            return null;
        }

        /// <summary>Generates data for xlt option request.</summary>
        /// <returns>string format object</returns>
        public string GenerateDataForXltOptRequest(string reqData)
        {
            // Sub users put their login id first, while other users put Constants.RequestMsgLength
            // in that position.
            try
            {
                if (UserInfo.UserType == UserType.Sub)
                {
                    return string.Concat(ClientLoginID, "|", Utility.UserId, "|", reqData);
                }
                else
                {
                    return string.Concat(Constants.RequestMsgLength, "|", Utility.UserId, "|", reqData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("GenerateDataForXltOptRequest ", ex);
            }

            return null;
        }

        /// <summary> Sends the core data management request for XltOption </summary>
        /// <param name="type">core type that user wants to add</param>
        /// <param name="Name">core name  user wants to add</param>
        /// <param name="IsActive">status of the core type</param>
        /// <param name="action">action decides that the request will add or edit existing core type data</param>
        public void SendXltOptCoreDataMgtRequest(XltOptCoreType type, string Name, bool IsActive, XltOptionAction action)
        {
            // Builds one core record for add, update or delete and sends it through the messenger
            // path. Nothing changes locally until the server's reply comes back through
            // AddXltOptCoreData.
            try
            {
                // Other action values skip the switch, and this empty core is then sent as it is.
                XltOptionsCore core = new XltOptionsCore();
                switch (action)
                {
                    // A new entry is always sent as active, whatever the IsActive argument says,
                    // and without an Id.
                    case XltOptionAction.Add:
                        core.Name = Name;
                        core.IsActive = true;
                        core.TypeId = type;
                        break;
                    case XltOptionAction.Update:
                    case XltOptionAction.Delete:
                        // Update and Delete must find an existing entry by name and type. When
                        // none is found, the method returns without sending anything.
                        XltOptionsCore result = GetXltOptCoreType(Name, type);
                        if (result == null)
                            return;
                        core.Name = Name;
                        core.Id = result.Id;
                        core.TypeId = type;
                        // Update reactivates the entry, while Delete only sends it back with
                        // IsActive false.
                        if (action == XltOptionAction.Update)
                            core.IsActive = true;
                        else
                            core.IsActive = false;
                        break;
                    default:
                        break;
                }
                string requestString = string.Empty;

                // The payload is the user id, an "|EOM|" marker, then the core's own text form.
                requestString = string.Concat(Utility.UserId, "|EOM|", core.ToString());
                // Passing false means the request goes out wrapped in the MessengerHeader form.
                RequestforXltOption(false, TradeRequestTranCode.XltOptionCoreUpdate, requestString);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SendXltOptCoreDataMgtRequest ", ex);
            }
        }
        #endregion

        #region Xlt Options Core Add and Xlt Options Call Add

        /// <summary>Adds the xlt option core data.</summary>
        /// <param name="data">string splitted by pipe "|"</param>
        public void AddXltOptCoreData(string data, bool isFirstTime)
        {
            // Parses the core reply "version|EOM|record|EOR|record...", where each record is Id,
            // Name, Type and Active joined by "|". It rebuilds XltOptCores, saves it with the
            // version, and either notifies listeners or starts the call request.
            try
            {
                // An empty reply changes nothing, but on first load the call request below is
                // still raised.
                if (!string.IsNullOrEmpty(data))
                {
                    // The reply must contain "|EOM|"; without it, result[1] is out of range and
                    // the rest of the reply is dropped.
                    string[] result = data.Split(new[] { "|EOM|" }, StringSplitOptions.None);
                    string Data = result[0];
                    string data1 = result[1];

                    XltOptCores.Clear();
                    // Empty entries are removed, so a trailing "|EOR|" does not produce a blank
                    // record.
                    string[] xltCoreResult = data1.Split(new[] { "|EOR|" }, StringSplitOptions.RemoveEmptyEntries);
                    lock (XltOptCores)
                    {
                        foreach (string core in xltCoreResult)
                        {
                            // Empty fields are removed as well, so a record with a blank name
                            // shifts the later fields down by one position.
                            var coreResult = core.Split("|".ToCharArray(), StringSplitOptions.RemoveEmptyEntries);
                            XltOptionsCore result1 = new XltOptionsCore();
                            result1.Id = Convert.ToInt32(coreResult[0]);
                            result1.Name = coreResult[1];
                            // Enum.Parse accepts either the member name or its number as text.
                            result1.TypeId = (XltOptCoreType)Enum.Parse(typeof(XltOptCoreType), coreResult[2]);
                            // The flag arrives as a number: "0" gives false and any other integer
                            // gives true.
                            result1.IsActive = Convert.ToBoolean(Convert.ToInt16(coreResult[3]));
                            XltOptCores.Add(result1);
                        }
                    }

                    // Saves the Tuple of version and cores, the form DeserializeFile expects.
                    bool lastresult = Global.Serializer.Serialize(
                                            new Tuple<int, ObservableCollection<XltOptionsCore>>(
                                                Convert.ToInt32(Data), this.XltOptCores), Path.Combine(dataFolder, FilesPath.XLTOPTCOREAUTOSAVE));

                    // After the first load, listeners receive the rebuilt list so that open views
                    // can refresh their core types.
                    if (!isFirstTime)
                    {
                        OnAddRemoveCoreTypes?.Invoke(XltOptCores);
                    }
                }

                // On first load, this event runs RoutedTransaction, which sends the call request
                // built by GetXltOptCallVersions. This chains core loading into call loading.
                if (isFirstTime && OnXltOptCoreCompleted != null)
                    OnXltOptCoreCompleted(TradeRequestTranCode.XltOptionCallRequest);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddXltOptCoreData ", ex);
            }
        }

        /// <summary>
        /// Performs action on bulk list XltOptCalls Data
        /// </summary>
        /// <param name="data">TDN or FDN</param>
        public void AddXltOptCalls(List<XltOptCall> data)
        {
            // Merges a batch of calls into xltOptCalls, then raises the call-watch and dashboard
            // events with the ids touched, and may queue a pop-up.
            try
            {
                // The batch's TimeFrame is passed on only when every call in it shares one value.
                // Example: frames [5,5] give 5, while [5,15] give 0.
                int TimeFrame = 0;
                var timeframe = data.Select(a => a.TimeFrame).Distinct().ToList();
                if (timeframe.Count() == 1)
                {
                    TimeFrame = timeframe[0].ToInt32();
                }

                // Each id is listed once, in the order first met, and the pop-up uses the last
                // one.
                List<long> lstUpdatedCallIDs = new List<long>();

                // The holding lists are locked inside this lock, the same nesting order the zone,
                // strategy and log methods use.
                lock (xltOptCalls)
                {
                    for (int a = 0; a < data.Count; a++)
                    {
                        // A new call collects any zone, strategy and log rows that arrived before
                        // it, so nothing buffered is lost when the parent shows up late.
                        var resultCall = xltOptCalls.FirstOrDefault(v => v.CallId == data[a].CallId);
                        if (resultCall == null)
                        {
                            // After the rows are copied into the call they are removed from the
                            // holding list, so they are not attached a second time.
                            lock (dszones)
                            {
                                if (dszones.Any(v => v.CallID == data[a].CallId))
                                {
                                    data[a].XltOptDSZoneDetail.AddRange(dszones.Where(v => v.CallID == data[a].CallId));
                                    int retValue = dszones.RemoveAll(x => x.CallID == data[a].CallId);
                                }
                            }
                            lock (tradeStrategydetails)
                            {
                                if (tradeStrategydetails.Any(v => v.CallID == data[a].CallId))
                                {
                                    data[a].XltOptTradeStrategy.AddRange(tradeStrategydetails.Where(v => v.CallID == data[a].CallId));
                                    int retValue1 = tradeStrategydetails.RemoveAll(x => x.CallID == data[a].CallId);
                                }
                            }
                            lock (logDetails)
                            {
                                if (logDetails.Any(v => v.CallID == data[a].CallId))
                                {
                                    data[a].XltOptLogDetail.AddRange(logDetails.Where(v => v.CallID == data[a].CallId));
                                    int retValue2 = logDetails.RemoveAll(x => x.CallID == data[a].CallId);
                                }
                            }
                            xltOptCalls.Add(data[a]);
                        }
                        else
                        {
                            // For a known call, the incoming object takes over the child rows
                            // already held, because a call update arrives without them.
                            data[a].XltOptDSZoneDetail.AddRange(resultCall.XltOptDSZoneDetail.AsEnumerable());
                            data[a].XltOptTradeStrategy.AddRange(resultCall.XltOptTradeStrategy.AsEnumerable());
                            data[a].XltOptLogDetail.AddRange(resultCall.XltOptLogDetail.AsEnumerable());
                            // The replacement keeps the same index, so the collection raises a
                            // replace notification rather than a remove and an add.
                            xltOptCalls[xltOptCalls.IndexOf(resultCall)] = data[a];
                        }
                        if (!lstUpdatedCallIDs.Contains(data[a].CallId))
                            lstUpdatedCallIDs.Add(data[a].CallId);
                    }
                }
                // Insert is passed as the flag for new calls and updated calls alike.
                if (OnCallWatchCompleted != null)
                    OnCallWatchCompleted(lstUpdatedCallIDs, (int)InsertUpdateFlag.Insert, TimeFrame);

                if (OnDashboardUpdate != null)
                    OnDashboardUpdate(lstUpdatedCallIDs);

                // The pop-up is queued when isDisabledXltOptionPopUp is true, and it is given the
                // full collection plus only the last updated id.
                if (IgniteSettings.Reference.isDisabledXltOptionPopUp)
                    SendDataToShowPopUp(xltOptCalls, lstUpdatedCallIDs.Last());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddXltOptCalls ", ex);
            }
        }

        /// <summary>
        /// Performs action on bulk list XltOptZone Call Data
        /// </summary>
        /// <param name="data">TDN or FDN</param>
        public void AddXltOptZone(List<XltOptDSZoneDetail> data)
        {
            // Zone rows for unknown calls are parked in dszones. For a known call, a row with the
            // same ZoneID replaces the old one, otherwise the row is added.
            try
            {
                // Unknown call ids are collected as well, so the pop-up may name a call that is
                // not loaded yet.
                List<long> lstUpdatedCallIDs = new List<long>();

                lock (xltOptCalls)
                {
                    for (int a = 0; a < data.Count; a++)
                    {
                        // The lookup must run under the xltOptCalls lock so that AddXltOptCalls
                        // cannot add the call between this check and the parking below.
                        var resultCall = xltOptCalls.FirstOrDefault(v => v.CallId == data[a].CallID);
                        if (resultCall == null)
                        {
                            lock (dszones)
                            {
                                dszones.Add(data[a]);
                            }
                        }
                        else
                        {
                            // ZoneID is the key within a call. Example: zone 3 arriving twice
                            // leaves one entry holding the later data.
                            var result = resultCall.XltOptDSZoneDetail.FirstOrDefault(v => v.ZoneID == data[a].ZoneID);
                            if (result == null)
                                resultCall.XltOptDSZoneDetail.Add(data[a]);
                            else
                                resultCall.XltOptDSZoneDetail[resultCall.XltOptDSZoneDetail.IndexOf(result)] = data[a];
                            // Raised for each row with its call id, time and the call's Mode, but
                            // only when the call is already loaded.
                            if (OnXltOptCallUpdate != null)
                                OnXltOptCallUpdate(data[a].CallID, data[a].UpdatedDateTime, resultCall.Mode.ToString());
                        }
                        if (!lstUpdatedCallIDs.Contains(data[a].CallID))
                            lstUpdatedCallIDs.Add(data[a].CallID);
                    }

                    // Unlike the other Add methods, this queues the pop-up while still holding the
                    // lock. BeginInvoke only queues the work, so the UI thread does not need this
                    // lock to proceed.
                    if (IgniteSettings.Reference.isDisabledXltOptionPopUp)
                        SendDataToShowPopUp(xltOptCalls, lstUpdatedCallIDs.Last());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddXltOptZone ", ex);
            }
        }

        /// <summary>
        /// Performs action on bulk list XltOptCalls Trade Strategy Data
        /// </summary>
        /// <param name="data">TDN or FDN</param>
        public void AddXltOptTradeStrategy(List<XltOptTradeStrategy> data)
        {
            // Parks strategy rows for unknown calls and updates known calls, then raises the
            // dashboard event and may queue the pop-up.
            try
            {
                List<long> lstUpdatedCallIDs = new List<long>();

                lock (xltOptCalls)
                {
                    for (int a = 0; a < data.Count; a++)
                    {
                        var resultCall = xltOptCalls.FirstOrDefault(v => v.CallId == data[a].CallID);
                        if (resultCall == null)
                        {
                            lock (tradeStrategydetails)
                            {
                                tradeStrategydetails.Add(data[a]);
                            }
                        }
                        else
                        {
                            // A row's UpdatedDateTime is its key within a call, so two rows with
                            // the same timestamp collapse into one entry.
                            var result = resultCall.XltOptTradeStrategy.FirstOrDefault(v => v.UpdatedDateTime == data[a].UpdatedDateTime);
                            if (result == null)
                                resultCall.XltOptTradeStrategy.Add(data[a]);
                            else
                                resultCall.XltOptTradeStrategy[resultCall.XltOptTradeStrategy.IndexOf(result)] = data[a];
                        }

                        if (!lstUpdatedCallIDs.Contains(data[a].CallID))
                            lstUpdatedCallIDs.Add(data[a].CallID);
                    }
                }
                if (OnDashboardUpdate != null)
                    OnDashboardUpdate(lstUpdatedCallIDs);

                if (IgniteSettings.Reference.isDisabledXltOptionPopUp)
                    SendDataToShowPopUp(xltOptCalls, lstUpdatedCallIDs.Last());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddXltOptTradeStrategy ", ex);
            }
        }

        /// <summary>
        /// Performs action on bulk list XltOptCalls Log Detail Data
        /// </summary>
        /// <param name="data">TDN or FDN</param>
        public void AddXltOptLogDetail(List<XltOptLogDetail> data)
        {
            // Parks log rows for unknown calls and appends new ones to known calls, then raises
            // the dashboard event. No pop-up is queued for log rows.
            try
            {
                List<long> lstUpdatedCallIDs = new List<long>();

                lock (xltOptCalls)
                {
                    for (int a = 0; a < data.Count; a++)
                    {
                        var resultCall = xltOptCalls.FirstOrDefault(v => v.CallId == data[a].CallID);
                        if (resultCall == null)
                        {
                            lock (logDetails)
                            {
                                logDetails.Add(data[a]);
                            }
                        }
                        else
                        {
                            // A row is skipped when the call already has a row with the same Log
                            // text. Existing rows are never replaced.
                            var result = resultCall.XltOptLogDetail.Any(v => v.Log == data[a].Log);
                            if (!result)
                                resultCall.XltOptLogDetail.Add(data[a]);
                        }
                        if (!lstUpdatedCallIDs.Contains(data[a].CallID))
                            lstUpdatedCallIDs.Add(data[a].CallID);
                    }
                }
                if (OnDashboardUpdate != null)
                    OnDashboardUpdate(lstUpdatedCallIDs);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddXltOptLogDetail ", ex);
            }
        }

        /// <summary>
        /// Performs action on previous xltoption performance calls data
        /// </summary>
        /// <param name="data">XltOptCall</param>
        public void AddXltOptPerformance(List<XltOptCall> data)
        {
            // Replaces the whole performance list with the batch, then raises the
            // download-completed event once.
            try
            {
                lock (xltOptPerformanceCalls)
                {
                    // Clear and add run under one lock, so GetPerformanceCalls never copies a
                    // half-filled list.
                    xltOptPerformanceCalls.Clear();
                    xltOptPerformanceCalls.AddRange(data);
                }
                // Raised after the lock is released, so handlers can call GetPerformanceCalls
                // without waiting.
                if (OnCallPerformanceDownloadCompleted != null)
                    OnCallPerformanceDownloadCompleted();

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddXltOptPerformance ", ex);
            }
        }

        /// <summary>
        /// Builds the management or mentor dashboard table
        /// </summary>
        /// <param name="data">header row of status ids followed by data rows</param>
        public void AddManagementDashboard(List<string> data, TradeRequestTranCode transCode)
        {
            // Turns the reply rows into a DataTable. The first row is a header whose fields after
            // the first are status ids, and each later row holds a date followed by one value per
            // status column.
            try
            {
                // Set to 35 or 34 below and passed to listeners with the table, so they can tell
                // which dashboard it is for.
                int moduleId = 0;
                // Fixed columns come first (FilterDate, Second, Third), then one column per known
                // status, then AssetName and Counts.
                var dt = new DataTable("TradeHistory");
                var FilterDate = new DataColumn("FilterDate", Type.GetType("System.String"));
                dt.Columns.Add(FilterDate);
                var Second = new DataColumn("Second", Type.GetType("System.Int32"));
                dt.Columns.Add(Second);
                var Third = new DataColumn("Third", Type.GetType("System.Int32"));
                dt.Columns.Add(Third);

                // Both expression strings start with "Year". Each status adds ", COUNT(name) AS "
                // to firstColumns, but only statuses other than 1 and 5 add it to secondColumns.
                string firstColumns = "Year";
                string secondColumns = "Year";
                // Used as the AssetName column's expression.
                string columnNameOne = string.Concat("Year(FilterDate) AS year, ", Third.ColumnName, ", ", Second.ColumnName, string.Empty);
                string columnNameSec = null;
                // The two branches differ only in the module id they set; the column building is
                // the same.
                if (transCode == TradeRequestTranCode.XltOptionMgtDashboard)
                {
                    moduleId = 35; //For Mgt Dashboard
                    // Status 3 must exist among the cores, since a null name here throws and the
                    // whole table is dropped.
                    columnNameSec = string.Concat("Year(FilterDate) AS year, ", GetXltOptCoreNamebyTypeId(3, XltOptCoreType.Status).Replace(' ', '_'), " AS _", Third.ColumnName, string.Empty);
                    // Element 0 is the header row; its first field is skipped and the rest are
                    // read as status ids.
                    var result = data.ElementAt(0).Split('|');
                    // Example: header "x|1|2|5" adds columns for statuses 1, 2 and 5 when all
                    // three names resolve.
                    for (int a = 1; a < result.Length; a++)
                    {
                        int statusId = Convert.ToInt32(result[a]);
                        String UpdatedStatusCore = GetXltOptCoreNamebyTypeId(statusId, XltOptCoreType.Status);
                        // Status ids with no known name add no column. The data row values are
                        // still copied in header order.
                        if (UpdatedStatusCore != null)
                        {
                            var intStatusId = new DataColumn(UpdatedStatusCore.Replace(' ', '_'), Type.GetType("System.Int32"));
                            dt.Columns.Add(intStatusId);
                            // Spaces in status names become underscores so the names can be used
                            // as column names inside the expressions.
                            firstColumns = firstColumns + ", COUNT(" + intStatusId.ColumnName + ") AS ";
                            string newColumnnamese = secondColumns;
                            // CALLED (1) and DROPPED (5) are counted in Second but left out of
                            // Third.
                            switch (statusId)
                            {
                                case 1: //CALLED
                                case 5: //DROPPED
                                    break;
                                default:
                                    newColumnnamese = newColumnnamese + ", COUNT(" + intStatusId.ColumnName + ") AS ";
                                    break;
                            }

                            secondColumns = newColumnnamese;
                        }
                    }
                }
                else
                {
                    // Mentor path, with the same column rules as the management branch.
                    moduleId = 34; //For Mentor Dashboard
                    columnNameSec = string.Concat("Year(FilterDate) AS year, ", GetXltOptCoreNamebyTypeId(3, XltOptCoreType.Status).Replace(' ', '_'), " AS _", Third.ColumnName, string.Empty);
                    var result = data.ElementAt(0).Split('|');
                    for (int a = 1; a < result.Length; a++)
                    {
                        int statusId = Convert.ToInt32(result[a]);
                        string mentorCore = GetXltOptCoreNamebyTypeId(statusId, XltOptCoreType.Status);
                        if (mentorCore != null)
                        {
                            var intMentorId = new DataColumn(mentorCore.Replace(' ', '_'), Type.GetType("System.Int32"));
                            dt.Columns.Add(intMentorId);
                            firstColumns = firstColumns + ", COUNT(" + intMentorId.ColumnName + ") AS ";
                            string newColumnnames = secondColumns;
                            switch (statusId)
                            {
                                case 1:
                                case 5:
                                    break;
                                default:
                                    newColumnnames = newColumnnames + ", COUNT(" + intMentorId.ColumnName + ") AS ";
                                    break;
                            }
                            secondColumns = newColumnnames;
                        }
                    }
                }

                // Added after the status columns, so it follows them in the column order.
                DataColumn AssetType = new DataColumn("AssetName", Type.GetType("System.Int32"));
                dt.Columns.Add(AssetType);
                DataColumn autoIncrement = new DataColumn("Counts", Type.GetType("System.Int32"));
                dt.Columns.Add(autoIncrement);
                // The trailing space of the last " AS " is cut and a quote is added. Example:
                // "Year, COUNT(A) AS " becomes "Year, COUNT(A) AS'".
                Second.Expression = firstColumns.Substring(0, firstColumns.Length - 1) + "'";
                Third.Expression = secondColumns.Substring(0, secondColumns.Length - 1) + "'";
                AssetType.Expression = columnNameOne;
                // Joins a quote, "Third", a quote, columnNameSec and a final quote into the Counts
                // expression.
                autoIncrement.Expression = string.Join(string.Empty, "'", Third.ColumnName, "'", columnNameSec, "'");
                // Starts at 1 to skip the header row.
                for (int a = 1; a < data.Count; a++)
                {
                    object[] Values;
                    object[] result = data.ElementAt(a).Split('|');
                    Values = result;
                    // Each row array is four slots longer than the split row. Slot 0 gets the
                    // date, slots 1 and 2 (Second and Third) stay null, and the last two slots
                    // (AssetName and Counts) stay null.
                    object[] newValues = new object[2 + Values.Length + 2];
                    newValues[0] = Values[0];
                    // Copies the values after the date into the status columns starting at slot 3.
                    // Example: "d|4|7" puts 4 in slot 3 and 7 in slot 4.
                    Array.Copy(Values, 1, newValues, 3, Values.Length - 1);
                    DataRow row = dt.Rows.Add(newValues);
                }

                // Listeners get the finished table together with 35 or 34.
                if (OnMgtDashboardCompleted != null)
                    OnMgtDashboardCompleted(dt, moduleId);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("AddManagementDashboard ", ex);
            }
        }
        #endregion

        #region Remove Closed calls
        /// <summary> Used ot remove the closed calls </summary>
        /// <returns></returns>
        public bool RemoveClosedCalls()
        {
            // Removes every call that is Dropped and whose UpdDateTime is more than seven days
            // before ExchangeTime. It returns true only when at least one call was removed.
            List<long> lstUpdatedCallIDs = new List<long>();
            try
            {
                lock (xltOptCalls)
                {
                    // Strictly more than seven days: a call updated exactly 7.0 days earlier is
                    // kept, and one updated 7.5 days earlier is removed.
                    List<XltOptCall> clearAll =
                        xltOptCalls.Where(
                            v => v.CallStatusID == (int) XltOptState.Dropped &&
                                 ExchangeTime.Subtract(v.UpdDateTime).TotalDays > 7).ToList();

                    if (clearAll != null)
                    {
                        if (clearAll.Count > 0)
                        {
                            foreach (XltOptCall item in clearAll)
                            {
                                // The matches are collected into a separate list first, because
                                // removing items while enumerating xltOptCalls would throw.
                                bool result = xltOptCalls.Remove(item);
                            }
                            return true;
                        }
                    }
                }
                // False when nothing matched, so the caller skips re-saving the file.
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("RemoveClosedCalls ", ex);
                return false;
            }
        }

        #endregion

        #region Send Request for Xlt Options data
        /// <summary>
        /// Initializes the login request.
        /// </summary>
        public void InitializeLoginRequest()
        {
            // Start-up order: load the saved files, prune old dropped calls and re-save only if
            // something was removed, then request cores using the loaded version.
            try
            {
                // Must run before the core request, because that request sends the version this
                // step restores.
                bool savefile = DeserializeFile();
                // Writing the pruned list keeps the removed calls from being loaded again at the
                // next start.
                if (RemoveClosedCalls())
                {
                    SerializeXltOptCalls();
                }
                // The reply is handled by AddXltOptCoreData, which then triggers the call request
                // through RoutedTransaction.
                RequestforXltOption(false, TradeRequestTranCode.XltOptionCoreRequest, GenerateDataForXltOptCoreRequest());
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("InitializeLoginRequest ", ex);
            }
        }

        /// <summary>
        /// Routed the transactions to proper Processors or Methods.
        /// </summary>
        /// <param name="param">TranCode argument passed as event, which identifies the TranCode under specified event raised</param>
        private void RoutedTransaction(TradeRequestTranCode param)
        {
            // Runs when OnXltOptCoreCompleted fires, and turns the finished step into the next
            // request.
            try
            {
                // Only the core and call request codes do anything here; every other code is
                // ignored.
                switch (param)
                {
                    case TradeRequestTranCode.XltOptionCoreRequest:
                        RequestforXltOption(false, TradeRequestTranCode.XltOptionCoreRequest, GenerateDataForXltOptCoreRequest());
                        break;
                    // The version string is built when the request is sent, so it reflects the
                    // calls held right now.
                    case TradeRequestTranCode.XltOptionCallRequest:
                        string callRequestData = GetXltOptCallVersions();
                        RequestforXltOption(false, TradeRequestTranCode.XltOptionCallRequest, callRequestData);
                        break;
                    default:
                        break;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("RoutedTransaction ", ex);
            }
        }

        /// <summary> Raise Update Call Watch Event</summary>
        /// <param name="xltoptUpdateCall"><see cref="XltOptCall"/> call option data</param>
        /// <param name="transCode">transaction code</param>
        public void RaiseUpdateCallWatch(XltOptCall xltoptUpdateCall, TradeRequestTranCode transCode)
        {
            // Passes the call and its code to OnUpdateCallWatch as one Tuple; it does nothing when
            // no handler is attached.
            try
            {
                if (OnUpdateCallWatch != null)
                {
                    OnUpdateCallWatch(Tuple.Create(xltoptUpdateCall, transCode));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("RaiseUpdateCallWatch ", ex);
            }
        }

        /// <summary> Raise Update Call Performance Data into Dashboard</summary>
        public void RaisePerformanceToDashboardData(XltOptCall data, List<XltOptTradeStrategy> TradeStrategydata, List<XltOptLogDetail> logDetailData)
        {
            // Finds the performance call with the same CallId, gives the incoming object the
            // supplied strategy and log rows, and puts it in that slot.
            try
            {
                lock (xltOptPerformanceCalls)
                {
                    // Stops at the first match, so only one entry is replaced if ids repeat.
                    for (int a = 0; a < xltOptPerformanceCalls.Count(); a++)
                    {
                        if (xltOptPerformanceCalls[a].CallId == data.CallId)
                        {
                            // The supplied rows are appended to whatever the incoming object
                            // already holds, and only when a match is found.
                            data.XltOptTradeStrategy.AddRange(TradeStrategydata);
                            data.XltOptLogDetail.AddRange(logDetailData);
                            xltOptPerformanceCalls[a] = data;
                            break;
                        }
                    }

                    // Raised even when no call matched, and while the lock is still held.
                    if (OnUpdatePerformance != null)
                    {
                        OnUpdatePerformance(data);
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("RaisePerformanceToDashboardData ", ex);
            } 
        }
        #region Manangement Dashboard
        /// <summary>
        /// Forwards a finished table to OnMgtDashboardDataComplete; it does nothing when no handler
        /// is attached.
        /// </summary>
        public void RaiseMgtDashboardDataComplete(DataTable dt)
        {
            try
            {
                if (OnMgtDashboardDataComplete != null)
                {
                    OnMgtDashboardDataComplete(dt);
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("RaiseMgtDashboardDataComplete ", ex);
            }
        }

        #endregion
        /// <summary>
        /// Deep-copies an object by writing it with DataContractSerializer and reading it back. The
        /// type must be serializable by that serializer, and any failure returns default(T), which
        /// is null for classes.
        /// </summary>
        internal static T Clone<T>(T obj)
        {
            using (var ms = new MemoryStream())
            {
                try
                {
                    // The serializer is created for the static type T, so a subclass instance
                    // would need known-type registration.
                    var serializer = new DataContractSerializer(typeof(T));
                    serializer.WriteObject(ms, obj);
                    // Rewinds the stream after writing; without this, ReadObject would start at
                    // the end and find no data.
                    ms.Position = 0;
                    return (T)serializer.ReadObject(ms);
                }
                catch (Exception ex)
                {
                    GeneralEvents.Reference.RaiseShowMessageBox("Clone ", ex);
                }

                // Reached only after an exception, so a null result means the copy failed.
                return default(T);
            }
        }

        /// <summary>
        /// Subscribe and Unsubscribe the LTP for specified request.
        /// </summary>
        /// <param name="isSubscribe">should be true for subscription</param>
        /// <param name="mktitem">market watch item object to process LTp request</param>
        public void SubscribeUnSubscribe(bool isSubscribe, MarketWatchItem mktitem)
        {
            // Forwards the subscribe or unsubscribe request to OnLtpRequest; it does nothing when
            // no handler is attached.
            try
            {
                if (OnLtpRequest != null)
                {
                    OnLtpRequest(isSubscribe, mktitem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SubscribeUnSubscribe ", ex);
            }
        }

        #region LTP
        /// <summary>
        /// Updates the CMP for collection of application XltOption Calls collection 
        /// </summary>
        /// <param name="tick">Tick object</param>
        public void UpdateCMP(Tick tick)
        {
            // Entry point for price ticks. A null tick is ignored; otherwise the matching calls
            // get its LTP.
            try
            {
                if (tick == null)
                    return;

                EmitCMPUpdate(tick);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("UpdateCMP ", ex);
            }
        }

        /// <summary>
        /// Finds calls whose ScripCode and Exchange equal the tick's Token and Exchange, comparing
        /// them as strings, and sets their LTPrice on the WPF UI thread.
        /// </summary>
        private void EmitCMPUpdate(Tick tick)
        {
            try
            {
                lock (xltOptCalls)
                {
                    // Comparing as strings lets the values match even when the two sides use
                    // different numeric types.
                    IEnumerable<XltOptCall> result = xltOptCalls.Where(x => Convert.ToString(x.ScripCode) == Convert.ToString(tick.Token) && Convert.ToString(x.Exchange) == Convert.ToString(tick.Exchange));
                    if (result.Count() > 0)
                    {
                        // BeginInvoke queues the update and returns at once. The query in result
                        // is deferred, so the loop inside the delegate evaluates it again on the
                        // UI thread, after this lock is released.
                        var operation = Global.Utility.WPFParent.Dispatcher.BeginInvoke(new Action(() =>
                        {
                            foreach (var item in result)
                            {
                                item.LTPrice = tick.LTP;
                            }
                        }));
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("EmitCMPUpdate", ex);
            }
        }

        /// <summary>
        /// Sends the graph header request.
        /// </summary>
        /// <param name="mktItem">The market item.</param>
        public void SendGraphHeaderRequest(MarketWatchItem mktItem)
        {
            // Single-item form; raises OnLtpGraphHeaderReq when a handler is attached.
            try
            {
                if (OnLtpGraphHeaderReq != null)
                {
                    OnLtpGraphHeaderReq(mktItem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SendGraphHeaderRequest ", ex);
            }
        }

        /// <summary>
        /// Sends the graph header request.
        /// </summary>
        /// <param name="mktItems">The market item.</param>
        public void SendGraphHeaderRequest(List<MarketWatchItem> mktItems)
        {
            // List form; raises the separate OnLtpGraphHeadReq event rather than calling the
            // single-item event once per item.
            try
            {
                if (OnLtpGraphHeadReq != null)
                {
                    OnLtpGraphHeadReq(mktItems);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SendGraphHeaderRequest ", ex);
            }
        }

        /// <summary>
        /// Updates the graph header request.
        /// </summary>
        /// <param name="tick">The tick.</param>
        public void UpdateGraphHeaderReq(Tick tick)
        {
            // Forwards the tick to OnLtpGraphHeaderReqUpdate; unlike the other forwarders, it has
            // no try block.
            if (OnLtpGraphHeaderReqUpdate != null)
            {
                OnLtpGraphHeaderReqUpdate(tick);
            }
        }
        #endregion

        #region Show Chart and Show Dashboard
        /// <summary>
        /// Shows Chart window by specified callid
        /// </summary>
        /// <param name="callID">CallID(Long) from the Xlt Option Call, default is 0, based on change it will emit</param>
        /// <param name="windowtype">Show Chart or Show Dashboard, default is Show Chart, set windowtype as D2D for Showing Dashboard</param>
        public void ShowChart(long callID, string windowtype)
        {
            // Raises one of two chart events for the call with the given id. Only "D2D" selects
            // the performance event; any other text selects the normal one.
            try
            {
                // Always IGCallChart, whichever event is raised.
                eAccessModule pType = eAccessModule.IGCallChart;
                // An unknown id gives null, and that null is passed to the handlers unchanged.
                var call = GetCallbyID(callID);
                if (windowtype == "D2D")
                {
                    if (OnOpenChartFromPerf != null)
                    {
                        OnOpenChartFromPerf(call, pType);
                    }
                }
                else
                {
                    if (OnOpenChart != null)
                    {
                        OnOpenChart(call, pType);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("ShowChart", ex);
            }

        }

        /// <summary>
        /// Raise xltoption data to show dashboard in gui
        /// </summary>
        public void SendDataToShowDashboard(ObservableCollection<XltOptCall> obj , string FilterString, long callId)
        {
            // Opens the dashboard, reusing one window while it stays open, and loads it with the
            // given calls, filter and call id.
            try
            {
                // A closed WPF window cannot be shown again, so DashBoard_Closed clears the field
                // and the next call builds a new window.
                if (wndDashboard == null)
                {
                    wndDashboard = new DashBoard();
                    wndDashboard.Owner = Pelralix.TradeTiger.Global.Utility.WPFParent;
                    // Key handling is attached only when the window is created, so a reused window
                    // does not get duplicate handlers.
                    wndDashboard.PreviewKeyDown += (s, e) =>
                    {
                        if (e.Key == Key.Escape)
                            ((Window)s).Close();
                        if (e.Key == Key.F1 || e.Key == Key.F2)
                        {
                            // F1 and F2 raise the shortcut order event only with no modifier keys
                            // held; Escape closes the window.
                            if (Keyboard.Modifiers == ModifierKeys.None && OnShrtcutKeyPlaceOrder != null)
                                OnShrtcutKeyPlaceOrder(e.Key);
                        }
                    };
                    // Clears wndDashboard when the window closes.
                    wndDashboard.Closed += DashBoard_Closed;
                }
                // The static flag is set before the data is loaded; IsDashboardFocused reads it.
                DashBoard.IsXltOptCallDashboardOpen = true;
                wndDashboard.OnInitiateDashboard(obj, FilterString, callId);
                wndDashboard.Show();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SendDataToShowDashboard", ex);
            }
        }

        /// <summary>
        /// Has no try block and reads wndDashboard directly, so it may only be called while a
        /// dashboard window exists.
        /// </summary>
        public bool IsDashboardFocused()
        {
            // True when the window is active, or when the flag is set and keyboard focus is inside
            // the window.
            return ((DashBoard.IsXltOptCallDashboardOpen && wndDashboard.IsKeyboardFocusWithin) || wndDashboard.IsActive);
        }
        /// <summary>
        /// Raise xltoption data to show popup in gui
        /// </summary>
        public void SendDataToShowPopUp(ObservableCollectionEx<XltOptCall> datas, long callid)
        {
            // Queues the pop-up on the UI thread at Normal priority and returns at once, so
            // callers under a lock do not wait for the pop-up.
            try
            {
                var result = Global.Utility.WPFParent.Dispatcher.BeginInvoke
                          (System.Windows.Threading.DispatcherPriority.Normal,
                          new ThreadStart(delegate ()
                          {
                              XltOptPopUpManager.ShowXltOptCallPopUp(datas, callid);
                          }
                          ));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("SendDataTOShowPopUp", ex);
            }
        }
        #endregion


        /// <summary>
        /// Raise order placement by shortcut key
        /// </summary>
        public void PlaceOrder(Global.PriceDetails pDetails, Global.BuySellType buySellType, Global.Constants.IgOrderType ordTradeTyp, bool isSam)
        {
            // Hands the order straight to OrderServices.OrderTypeRights and only reports errors.
            try
            {
                OrderServices.OrderTypeRights.PlaceOrder(pDetails, buySellType, ordTradeTyp, isSam);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("PlaceOrder", ex);
            }
        }
        #endregion

        #region comparer
        /// <summary>
        /// Compares two objects by reflection. whiteListFields, when not empty, limits the top
        /// level to the named public properties and fields; the recursive calls pass no list, so
        /// nested objects are compared in full.
        /// </summary>
        public static bool IsEqual(object obj1, object obj2, params string[] whiteListFields)
        {
            try
            {
                // Different runtime types are never equal, even when one type derives from the
                // other.
                if (obj1.GetType() != obj2.GetType())
                    return false;
                // Arrays must have the same rank, and their elements are compared one by one by
                // index.
                if (obj1.GetType().IsArray)
                {
                    Array ar = obj1 as Array;
                    Array br = obj2 as Array;
                    if (ar == null || br == null)
                        return false;
                    if (ar.Rank != br.Rank)
                        return false;
                    // The loop length comes from the first array only.
                    for (int i = 0; i < ar.GetLength(0); i++)
                    {
                        var val1 = ar.GetValue(i);
                        var val2 = br.GetValue(i);
                        if (!IsEqual(val1, val2))
                            return false;
                    }
                }
                else if (obj1.GetType().IsClass)
                {
                    // Public instance properties are checked first and public instance fields
                    // after them, both read from obj2's type.
                    foreach (var item in obj2.GetType().GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                    {
                        // With a whitelist, a member whose name is not in it is skipped entirely.
                        if (whiteListFields.Length != 0 && !whiteListFields.Contains(item.Name))
                        {
                            continue;
                        }

                        // Members of reference type other than string are compared recursively
                        // rather than by reference.
                        if (!item.PropertyType.IsValueType && item.PropertyType != typeof(string) && item.PropertyType != typeof(DateTime))
                        {
                            if (!IsEqual(item.GetValue(obj1, null), item.GetValue(obj2, null)))
                                return false;
                            continue;
                        }
                        if (item.PropertyType.IsClass)
                        {
                            if (item.PropertyType != typeof(string) && item.PropertyType != typeof(DateTime))
                            {
                                if (!IsEqual(item.GetValue(obj1, null), item.GetValue(obj2, null)))
                                    return false;
                                continue;
                            }
                        }
                        // String and value-type members use Equals. When obj1's value is null the
                        // member is not compared at all, whatever obj2 holds.
                        if (item.GetValue(obj1, null) != null)
                        {
                            if (!(item.GetValue(obj1, null)).Equals(item.GetValue(obj2, null)))
                                return false;
                        }
                    }

                    // Fields follow the same rules as the properties above.
                    foreach (var item in obj2.GetType().GetFields(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
                    {
                        if (whiteListFields.Length != 0 && !whiteListFields.Contains(item.Name))
                        {
                            continue;
                        }
                        if (!item.FieldType.IsValueType && item.FieldType != typeof(string) && item.FieldType != typeof(DateTime))
                        {
                            if (!IsEqual(item.GetValue(obj1), item.GetValue(obj2)))
                                return false;
                            continue;
                        }
                        if (item.FieldType.IsClass)
                        {
                            if (item.FieldType != typeof(string) && item.FieldType != typeof(DateTime))
                            {
                                if (!IsEqual(item.GetValue(obj1), item.GetValue(obj2)))
                                    return false;
                                continue;
                            }
                        }
                        if (item.GetValue(obj1) != null)
                        {
                            if (!(item.GetValue(obj1)).Equals(item.GetValue(obj2)))
                                return false;
                        }
                    }
                }
                else
                {
                    // Value types that are not arrays, such as numbers and structs, are compared
                    // with their own Equals.
                    return obj1.Equals(obj2);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.RaiseShowMessageBox("IsEqual", ex);
            }
            // Reached when no member differed; any exception is reported and also ends here, so
            // the result is then true.
            return true;
        }

        #endregion

        /// <summary>
        /// Dropping the reference lets SendDataToShowDashboard create a fresh window next time.
        /// </summary>
        private void DashBoard_Closed(object sender, EventArgs e)
        {
            wndDashboard = null;
        }

        #region class List and Delegates
        // Xlt Option Delegates

        /// <summary>
        /// This method is used to close form window onself
        /// </summary>
        /// <param name="toolWndName">This is the class name to identify the window which is closed</param>
        public delegate void OnCloseHandler(string toolWndName);

        /// <summary>
        /// Receives the rebuilt core list after a core reply that is not the first one.
        /// </summary>
        public delegate void OnAddRemoveCoreTypesHandler(ObservableCollection<XltOptionsCore> core);

        public delegate void OnXltOptCompletedArgs(TradeRequestTranCode transCode);

        /// <summary>
        /// AddXltOptCalls passes the updated ids, InsertUpdateFlag.Insert and the batch's shared
        /// TimeFrame (or 0) as moduleId.
        /// </summary>
        public delegate void OnCallWatchCompletedargs(List<long> lstCallId, int updateFlag, int moduleId);

        public delegate void OnCallPerformanceCompletedArgs();

        /// <summary>
        /// The call and the transaction code arrive together in one Tuple.
        /// </summary>
        public delegate void OnCallWatchUpdateHandler(Tuple<XltOptCall, TradeRequestTranCode> tupleUpdateCall);

        public delegate void OnXltOptOpenChartHandler(XltOptCall call, eAccessModule pType);

        public delegate void OnOpenChartFromPerfomanceHandler(XltOptCall call, eAccessModule pType);

        public delegate void OnLtpRequestHandler(bool isSubscribe, MarketWatchItem mktItem);

        public delegate void OnLtpGraphHeaderReqHanlder(MarketWatchItem mktItem);

        public delegate void OnLtpGraphHeaderReqHanlder_List(List<MarketWatchItem> mktItems);

        public delegate void OnLtpGraphHeaderReqUpdateHandler(Tick tick);

        /// <summary>
        /// The int is 35 for the management dashboard or 34 for the mentor dashboard.
        /// </summary>
        public delegate void OnManagementDashboardHandler(DataTable tablename, int moduleId);

        public delegate void OnMgtDashboardVMtoViewHandler(DataTable tablename);

        public delegate void OnUpdatePerfToDashboardHandler(XltOptCall call);

        public delegate void OnDashboardUpdateHandler(List<long> lstCallID);

        /// <summary>
        /// Carries a collection of calls and a list of call ids.
        /// </summary>
        public delegate void OnPopUpShowHandler(ObservableCollectionEx<XltOptCall> lstXltOptCalls, List<long> lstCallId);

        public delegate void OnShortcutKeyPlaceOrderHandler(Key key);

        /// <summary>
        /// Receives the fully framed request text built by RequestforXltOption.
        /// </summary>
        public delegate void XltOptRequestHandler(string datatosend);

        public delegate void XltOptAddRemoveHandler(string newData);

        /// <summary>
        /// Raised by AddXltOptZone for each zone row of a loaded call, with that row's time and the
        /// call's Mode as text.
        /// </summary>
        public delegate void XltOptCallUpdate(long XltOptCallID, DateTime updatedTime, string Mode);

        #endregion
    }
}
