/*
 * Keeps the TradeHunter data in one shared instance: core master entries, trade types, chart time
 * frames, call-watch calls, level-watch zones, performance calls, strategy scanner rows and DATR
 * rows. Server rows enter through the Add methods, which merge them into these collections, write
 * most of them to files under the TradeHunter data folder and raise static events for the views.
 * Requests are built by the Generate…ReqParams methods and wrapped by RequestforTradeHunter for
 * OnRequestHandler subscribers. Price ticks reach the UpdateCMP methods, which match rows by token
 * and exchange and write prices on the WPF dispatcher thread. Most methods lock the collection
 * they touch.
 */
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.ReportServices;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Threading;              
using System.Windows;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.TradeHunter
{
    /// <summary>
    /// Reached only through Reference because the constructor is private. Every event is static, so
    /// a handler stays attached no matter where it subscribed.
    /// </summary>
    public class TradeHunterBusinessObjects
    {
       
        /// <summary>
        /// Master entries told apart by intMasterType and intID. AddTradeHunterCoreData replaces
        /// them as a whole, and ProcessSelectedValues may swap in the copy loaded from the cached
        /// file.
        /// </summary>
        private ObservableCollection<TradeHunterCore> coreDatas = new ObservableCollection<TradeHunterCore>();
        /// <summary>
        /// Trade definitions parsed from the second section of the core-data string. Lookups by
        /// intID or strName return the first match, so with duplicate ids the earlier row wins.
        /// </summary>
        private ObservableCollection<THTradeDetails> tradeType = new ObservableCollection<THTradeDetails>();
        public ObservableCollection<THZoneDetails> lstZoneDetails = new ObservableCollection<THZoneDetails>();
        /// <summary>
        /// Call-watch calls keyed by CallID. AddTradeHunterCalls merges into it, RemoveClosedCalls
        /// prunes it and UpdateCMPData prices it. ProcessSelectedValues can assign a new instance,
        /// and code that captured the old instance keeps reading that one.
        /// </summary>
        public ObservableCollection<THCallDetails> lstCallDetails = new ObservableCollection<THCallDetails>();
        /// <summary>
        /// One ZoneDataItem per trade type, scrip code and zone master id. Each item keeps its
        /// levels in zoneList and is removed once the first four slots are all null.
        /// </summary>
        public ObservableCollection<ZoneDataItem> lstZoneList = new ObservableCollection<ZoneDataItem>();
        /// <summary>
        /// Replaced as a whole on each performance download through the AddRange of
        /// ObservableCollectionEx.
        /// </summary>
        public ObservableCollectionEx<THCallDetails> lstTradeHunterCallPerformance = new ObservableCollectionEx<THCallDetails>();
        /// <summary>
        /// Seeded with three entries by InitializeBasicValues and never cleared in this class.
        /// </summary>
        private List<THAssetType> assetTypes = new List<THAssetType>();
        /// <summary>
        /// Strategy (caveat) scanner rows, matched by ScannerId in AddTradeHunterStrategyCall and
        /// by StrategyId plus ScannerId in AddData.
        /// </summary>
        public ObservableCollection<THStrategyCallDetails> lstTHStrategyCall = new ObservableCollection<THStrategyCallDetails>();
        /// <summary>
        /// Built from trade names while core data is parsed; each entry pairs a number taken from
        /// the name with the trade's strTimeframe.
        /// </summary>
        private ObservableCollection<ChartTimeFrames> timeFrames = new ObservableCollection<ChartTimeFrames>();
        /// <summary>
        /// DATR scanner rows, matched by intSeriesID plus strScripName. Unlike the other lists,
        /// this one is never written to a file here.
        /// </summary>
        public ObservableCollection<THDATRCalls> lstTHDATRCalls = new ObservableCollection<THDATRCalls>();
        /// <summary>
        /// Folder for every serialized TradeHunter file. File names from FileEncryptionExtension
        /// are appended directly, so the trailing backslash is what separates folder and file.
        /// </summary>
        private string TradeHunterFilePath = FoldersPath.Reference.ApplicationDataPath + "TradeHunter\\";

        /// <summary>
        /// Instruments that ProcessSubUnsubscription subscribes on its next subscribe pass and
        /// unsubscribes and empties on an unsubscribe pass.
        /// </summary>
        public List<MarketWatchItem> lstSubscribe = new List<MarketWatchItem>();
        /// <summary>
        /// Instruments subscribed earlier. On a subscribe pass, those whose Token is absent from
        /// lstSubscribe are unsubscribed first.
        /// </summary>
        public List<MarketWatchItem> DashBoardSubscribeExisting = new List<MarketWatchItem>();



        #region Events
        public delegate void OnCallPerformanceCompletedArgs();
        public static event OnCallPerformanceCompletedArgs OnCallPerformanceDownloadCompleted;

        /// <summary>
        /// updateFlag receives the number of incoming rows when AddTradeHunterLevelWatch raises
        /// this event.
        /// </summary>
        public delegate void OnTHLevelWatchCompletedArgs(List<THZoneDetails> lstLevelWatch, int updateFlag);
        public static event OnTHLevelWatchCompletedArgs OnLevelWatchCompleted;

        /// <summary>
        /// Raised with true to subscribe or false to unsubscribe a list of price feeds. With no
        /// handler attached, nothing is requested.
        /// </summary>
        public delegate void OnLtpRequestHandler(bool isSubscribe, List<MarketWatchItem> mktItem);
        public static event OnLtpRequestHandler OnLtpRequest;

        /// <summary>
        /// AddTradeHunterCalls raises this with the incoming rows, not the merged list, and with
        /// eUpdateCallWatch.Initial as updateFlag.
        /// </summary>
        public delegate void OnTHCallWatchCompletedArgs(List<THCallDetails> data, int updateFlag);
        public static event OnTHCallWatchCompletedArgs OnCallWatchCompleted;

        public delegate void OnSendSubscriptionArgs();
        public static event OnSendSubscriptionArgs OnSendSubscriptionCompleted;

        public delegate void OnLtpSingleRequestHandler(bool isSubscribe, MarketWatchItem mktItem);
        public static event OnLtpSingleRequestHandler OnLtpSingleRequest;

        public delegate void OnShowBtnHandler();
        public static event OnShowBtnHandler OnShowBtn;
        
        /// <summary>
        /// module tells handlers which scanner changed: TradeHunterCeveatScan for strategy rows and
        /// TradeHunterScanner for DATR rows.
        /// </summary>
        public delegate void OnTHScannerDataCompletedArgs(Constants.eAccessModule module);
        public static event OnTHScannerDataCompletedArgs OnTHScannerDataCompleted;
        #endregion

        #region Initialization
        /// <summary>
        /// Created lazily by the first read of Reference.
        /// </summary>
        private static TradeHunterBusinessObjects singleton;

        /// <summary>
        /// Seeds the asset types, so GetTHAssetName has entries as soon as the instance exists.
        /// </summary>
        private TradeHunterBusinessObjects()
        {
            this.InitializeBasicValues();
        }

        public static TradeHunterBusinessObjects Reference
        {
            get
            {
                if (singleton == null)
                {
                    singleton = new TradeHunterBusinessObjects();
                }
                return singleton;
            }
        }
        

        /// <summary>
        /// Public and additive: each call appends the three asset entries again, so a second call
        /// leaves duplicates, and name lookups then hit the first copy. The names come from
        /// localized resources, so GetTHAssetIDbyName only matches text from the current resource
        /// set.
        /// </summary>
        public void InitializeBasicValues()
        {
            try
            {
                lock (assetTypes)
                {
                    assetTypes.Add(new THAssetType
                    {
                        intID = (int)eTHAssetType.Equity,
                        strName = (string)AppSettings.GetResourceValue(ResourceLiterals.TH_Equity)
                    });
                    assetTypes.Add(new THAssetType
                    {
                        intID = (int)eTHAssetType.Future,
                        strName = (string)AppSettings.GetResourceValue(ResourceLiterals.TH_Future)
                    });
                    assetTypes.Add(new THAssetType
                    {
                        intID = (int)eTHAssetType.Options,
                        strName = (string)AppSettings.GetResourceValue(ResourceLiterals.TH_Option)
                    });
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Copies the list while holding its lock, so callers can enumerate the result while a new
        /// download replaces the contents. The rows themselves are shared. On failure it reports
        /// through ExceptionHandler and returns null.
        /// </summary>
        public ObservableCollection<THCallDetails> GetTHPerformanceCalls()
        {
            try
            {
                lock(lstTradeHunterCallPerformance)
                    return new ObservableCollection<THCallDetails>(lstTradeHunterCallPerformance);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }
        
        /// <summary>
        /// Same locked copy as GetTHPerformanceCalls. It differs only in sending failures to
        /// InformationHandler instead of ExceptionHandler.
        /// </summary>
        public ObservableCollection<THCallDetails> GetTradeHunterPerformanceCalls()
        {
            try
            {
                lock (lstTradeHunterCallPerformance)
                    return new ObservableCollection<THCallDetails>(lstTradeHunterCallPerformance);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InformationHandler(this, ex.ToString());
                return null;
            }
        }

        /// <summary>
        /// A null isActive matches active and inactive entries alike; a value matches only entries
        /// whose flag equals it. An unknown type gives an empty collection, not null.
        /// </summary>
        public ObservableCollection<TradeHunterCore> GetTradeHunterCoreData(TradeHunterCoreType typeid, bool? isActive = null)
        {
            try
            {
                return new ObservableCollection<TradeHunterCore>(coreDatas.Where(r => r.intMasterType == typeid && (isActive != null ? r.isActive == (bool)isActive : true)));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Shallow copy taken without a lock: the collection is new, but the rows are the stored
        /// objects, so later price updates show in it.
        /// </summary>
        public ObservableCollection<THStrategyCallDetails> GetTHStrategyCalls()
        {
            return new ObservableCollection<THStrategyCallDetails>(lstTHStrategyCall);
        }

        public ObservableCollection<THDATRCalls> GetTHDATRCalls()
        {
            return new ObservableCollection<THDATRCalls>(lstTHDATRCalls);
        }

        /// <summary>
        /// Collects every comma-separated name found in the scrip master's Symbol values, joins
        /// them to the index master on IndexCode, and keeps only codes containing "NIFTY". The
        /// result has one IndexCodeName per matching index, and it is null on any failure.
        /// </summary>
        public ObservableCollection<IndexCodeName> GetTHDATRCallIndexes()
        {
            List<IndexCodeName> lstIndex = null;
            try
            {
                List<string> indexNames = new List<string>();
                var lstSymbols = MarketData.NCScripmaster.Values.Select(r => r.Symbol).Distinct().ToList();

                foreach (var lstSymbol in lstSymbols)
                {
                    // A symbol may list several names. For example, "A,B" yields "A" and "B", and
                    // RemoveEmptyEntries drops the empty piece of "A,,B". The Contains check keeps
                    // each name once across all symbols.
                    string[] names = lstSymbol.Split(new[] { Convert.ToChar(",") }, StringSplitOptions.RemoveEmptyEntries);

                    for (int index = 0; index < names.Length; index++)
                    {
                        if (!indexNames.Contains(names[index]))
                            indexNames.Add(names[index]);
                    }
                }

                // The join pairs each index with every equal name. Since indexNames holds no
                // duplicates, each index appears at most once before Distinct runs.
                lstIndex = MarketData.NCIndexMaster.Values.Join(indexNames, r => r.IndexCode, name => name, (key, name) => new { key, name }).Where(r => r.key.IndexCode.Contains("NIFTY"))
                    .Select(r => new IndexCodeName { IndexCode = r.key.IndexCode, IndexName = r.key.IndexName }).Distinct().ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
            // Reached only when the try block finished, so lstIndex is set here.
            return new ObservableCollection<IndexCodeName>(lstIndex);
        }

        /// <summary>
        /// types is an exclusion list: null returns every eStrategyType member with its name as
        /// text, and passing one member returns all the others. Duplicate or unknown entries in
        /// types change nothing.
        /// </summary>
        public Dictionary<eStrategyType, string> GetTHStrategyType(eStrategyType[] types)
        {
            try
            {                
                List<eStrategyType> lstStrategyTypes = types != null ? types.ToList() : null;

                Dictionary<eStrategyType, string> dictStrategyType = new Dictionary<eStrategyType, string>();
                foreach (var val in Enum.GetValues(typeof(eStrategyType)))
                {
                    eStrategyType? typeval = (eStrategyType)val;

                    if (typeval != null)
                    {
                        // A member is added when there is no exclusion list or the list does not
                        // contain it.
                        if(lstStrategyTypes == null || !lstStrategyTypes.Contains((eStrategyType)typeval))
                            dictStrategyType.Add((eStrategyType)typeval, ((eStrategyType)typeval).ToString()); 
                    }
                }
                return dictStrategyType;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Returns every CeveatType member mapped to its own name, in the order Enum.GetValues
        /// gives.
        /// </summary>
        public Dictionary<CeveatType, string> GetTHCaveatType()
        {
            try
            {
                Dictionary<CeveatType, string> dictCaveatTypes = new Dictionary<CeveatType, string>();
                foreach (var val in Enum.GetValues(typeof(CeveatType)))
                {
                    CeveatType? typeval = (CeveatType)val;

                    if (typeval != null)
                    {
                        dictCaveatTypes.Add((CeveatType)typeval, ((CeveatType)typeval).ToString());
                    }
                }
                return dictCaveatTypes;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Only trades with blnIsActive set. The list is built inside the lock, so it is a separate
        /// list of the stored objects.
        /// </summary>
        public List<THTradeDetails> GetTradeType()
        {
            try
            {                
                lock (tradeType)
                    return tradeType.Where(a => a.blnIsActive).ToList();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Live calls of one trade type, newest CallLastUpdatedTime first, reshaped for display.
        /// CallType goes to strCallType, contractToken to strPerStatus and Symbol to
        /// strCompanyName. The byte cast keeps only the low eight bits of tradeTypeID in the
        /// default unchecked context, so an id of 300 becomes 44.
        /// </summary>
        public List<TradeHunterCallTemp> GetCallTradeWise(int tradeTypeId)
        {
            try
            {
                lock (lstCallDetails)
                {
                    var lstCalls = lstCallDetails
                        .Where(g => g.tradeTypeID == tradeTypeId && g.IsLive)
                        .OrderByDescending(O => O.CallLastUpdatedTime).Select(a => new TradeHunterCallTemp()
                    {
                        strCallType = a.CallType,
                        strPerStatus = a.contractToken,
                        strCompanyName = a.Symbol,
                        strCompanyCode = (byte)a.tradeTypeID,
                        CreatedDateTime = a.SubscriptionDateTime,
                        Remarks = a.Remarks
                    }).ToList();
                    return lstCalls;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }
      
        /// <summary>
        /// Zones of one trade type that are live and whose zoneValid_TillTime is later than the
        /// local clock, newest dtUpdate first. The exchange goes to strCallType and the scrip code
        /// to strPerStatus.
        /// </summary>
        public List<TradeHunterCallTemp> GetLevelCallTradeWise(int tradeTypeId)
        {
            try
            {
                lock (lstZoneList)
                {
                    var lstCalls = lstZoneList
                        .Where(g => g.tradeTypeID == tradeTypeId && g.zoneValid_TillTime > DateTime.Now && g.IsLive)
                        .OrderByDescending(O => O.dtUpdate).Select(a => new TradeHunterCallTemp()
                    {
                        strCallType = a.strExchange,
                        strPerStatus = a.ScripCode,
                        strCompanyName = a.strScripName,
                        strCompanyCode = (byte)a.tradeTypeID,
                    }).ToList();
                    return lstCalls;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Returns a snapshot of the first call whose Symbol contains scripName as a substring, so
        /// "ABC" also matches "ABCD". It is null when nothing matches.
        /// </summary>
        public THCallDetails GetTHCallTradeWise(string scripName, int tradeTypeId, string exchange = "NA")
        {
            try
            {
                lock (lstCallDetails)
                {
                    var call = lstCallDetails.FirstOrDefault(g => g.Symbol.Contains(scripName) && g.tradeTypeID == tradeTypeId);
                    if(call != null)
                        return call.CreateSnapShot();
                    return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Same substring match on strScripName, limited to live zones still valid at the current
        /// local time. The result is a snapshot, so editing it does not touch lstZoneList.
        /// </summary>
        public ZoneDataItem GetTHLevelWatchTradeWise(string scripName, int tradeTypeId, string exchange = "NA")
        {
            try
            {
                lock (lstCallDetails)
                {
                    // The default exchange "NA" turns off the exchange filter; any other value
                    // must equal strExchange exactly.
                    var call = lstZoneList.FirstOrDefault(g => g.strScripName.Contains(scripName) && (g.strExchange == exchange || exchange == "NA") && g.tradeTypeID == tradeTypeId && g.zoneValid_TillTime > DateTime.Now && g.IsLive);
                    if (call != null)
                        return call.CreateSnapShot();
                    return null;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Returns the stored object itself, not a snapshot, and takes no lock, so changes made
        /// through the result change the shared list.
        /// </summary>
        public THCallDetails GetCallbyID(long CallID)
        {
            try
            {
                return lstCallDetails.FirstOrDefault(g => g.CallID == CallID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Looks in the performance list, not call watch. The result is the stored row, which the
        /// next AddTradeHunterCallPerformance drops from the list.
        /// </summary>
        public THCallDetails GetPerfCallbyID(long CallID)
        {
            try
            {
                return lstTradeHunterCallPerformance.FirstOrDefault(g => g.CallID == CallID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }
        
        /// <summary>
        /// Matches ZoneDataItem.ID, the item id, not the zone master id that
        /// AddTradeHunterLevelWatch merges on.
        /// </summary>
        public ZoneDataItem GetZoneDetailsbyID(long zonedataItemID)
        {
            try
            {
                return lstZoneList.FirstOrDefault(g => g.ID == zonedataItemID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }
              
        /// <summary>
        /// Looks in the call-watch list by ZoneID and returns the first call linked to that zone.
        /// </summary>
        public THCallDetails GetTHZoneDetailsbyZoneID(long zoneID)
        {
            try
            {
                return lstCallDetails.FirstOrDefault(g => g.ZoneID == zoneID);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return null;
            }
        }

        /// <summary>
        /// Name and type must both match exactly; the active flag is ignored. Returns null when
        /// nothing matches or the search fails.
        /// </summary>
        public TradeHunterCore GetTradeHunterCoreType(string name, TradeHunterCoreType typeid)
        {
            try
            {
                return coreDatas.FirstOrDefault(r => r.intMasterType == typeid  && r.strName == name);
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
            return null;
        }

        /// <summary>
        /// The source is the tradeType instance current at call time, but filtering runs when the
        /// result is enumerated. Rows added to that instance before enumeration are therefore
        /// included.
        /// </summary>
        public IEnumerable<THTradeDetails> GetAllTradeName(eStrategyType startegyType)
        {
            return tradeType.Where(a => a.intStrategyType == (int)startegyType).AsEnumerable();
        }

        /// <summary>
        /// These getters hand out the live collections, not copies. AsEnumerable only changes the
        /// static type.
        /// </summary>
        public IEnumerable<ZoneDataItem> GetZoneDetails()
        {
            return lstZoneList.AsEnumerable();
        }

        public IEnumerable<THAssetType> GetTHAssetName()
        {
            return assetTypes.AsEnumerable();
        }

        public IEnumerable<THCallDetails> GetThCalls()
        {
            return lstCallDetails.AsEnumerable();
        }

        public IEnumerable<ChartTimeFrames> GetAllTimeFrame()
        {
            return timeFrames.AsEnumerable();
        }

        /// <summary>
        /// Returns -1 when no entry matches or the search fails; callers must test for it before
        /// using the id.
        /// </summary>
        public int GetTradeHunterCoreTypeIDbyName(string name, TradeHunterCoreType typeid, bool? isActive = null)
        {
            try
            {
                var res = coreDatas.FirstOrDefault(r => r.intMasterType == typeid && (isActive != null ? r.isActive == (bool)isActive : true) && r.strName == name);
                if (res != null)
                    return res.intID;
                return -1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return -1;
            }
        }
  
        /// <summary>
        /// Exact, case-sensitive match against the localized names loaded in InitializeBasicValues;
        /// -1 when not found.
        /// </summary>
        public int GetTHAssetIDbyName(string assetName)
        {
            try
            {
                var res = assetTypes.FirstOrDefault(r => r.strName == assetName);
                if (res != null)
                    return res.intID;
                return -1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return -1;
            }
        }

        /// <summary>
        /// Inactive trades are matched too; -1 when the name is unknown.
        /// </summary>
        public int GetTradeIdbyName(string tradeName)
        {
            try
            {
                var res = tradeType.FirstOrDefault(r => r.strName == tradeName);
                if (res != null)
                    return res.intID;
                return -1;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return -1;
            }
        }
 
        /// <summary>
        /// The byte and int overloads give the same result. A byte argument binds to this overload,
        /// and an int argument binds to the one below.
        /// </summary>
        public string GetTradeHunterCoreNamebyTypeId(byte id, TradeHunterCoreType typeid, bool? isActive = null)
        {
            try
            {
                var core = coreDatas.FirstOrDefault(r => r.intMasterType == typeid && (isActive != null ? r.isActive == (bool)isActive : true) && r.intID == id);
                if (core != null)
                    return core.strName;
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        public string GetTradeHunterCoreNamebyTypeId(int id, TradeHunterCoreType typeid, bool? isActive = null)
        {
            try
            {
                var core = coreDatas.FirstOrDefault(r => r.intMasterType == typeid && (isActive != null ? r.isActive == (bool)isActive : true) && r.intID == id);
                if (core != null)
                    return core.strName;
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Same lookup as GetTradeNamebyID but done under the tradeType lock.
        /// </summary>
        public string GetTradeTypebyID(int tradetypeID)
        {
            try
            {
                lock (tradeType)
                {
                    var trade = tradeType.FirstOrDefault(r => r.intID == tradetypeID);
                    if (trade != null)
                        return trade.strName;
                    else
                        return string.Empty;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// A name ending in eZoneType.DynamicLonglabel maps to the text "Long", and any other
        /// non-empty name maps to "Short". A name for which IsNullOrEmpty is true gives an empty
        /// string.
        /// </summary>
        public string GetRecoTypebyZoneName(string ZoneName)
        {
            try
            {
                if (!ZoneName.IsNullOrEmpty())
                {
                    return ZoneName.EndsWith(eZoneType.DynamicLonglabel) ? THRecotype.Long.ToString() : THRecotype.Short.ToString();
                }
                else
                    return string.Empty;
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Empty string when the trade id is unknown, so callers cannot tell that from a trade with
        /// no chart type.
        /// </summary>
        public string GetChartTypebyID(int tradeID)
        {
            try
            {
                var trade = tradeType.FirstOrDefault(r => r.intID == tradeID);
                if (trade != null)
                {
                    return trade.strChartType;
                }
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        public string GetTimeFramebyID(int tradeID)
        {
            try
            {
                var trade = tradeType.FirstOrDefault(r => r.intID == tradeID);
                if (trade != null)
                {
                    return trade.strTimeframe;
                }
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        public string GetTHAssetNamebyID(int assetID)
        {
            try
            {
                var asset = assetTypes.FirstOrDefault(r => r.intID == assetID);
                if (asset != null)
                    return asset.strName;
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        public string GetTradeNamebyID(int tradeID)
        {
            try
            {
                var trade = tradeType.FirstOrDefault(r => r.intID == tradeID);
                if (trade != null)
                    return trade.strName;
                else
                    return string.Empty;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest dtUpdate as fourteen digits, year first down to seconds. "0" means the list is
        /// empty, and an empty string means the read failed.
        /// </summary>
        public string GetLevelWatchMaxUpdatedDateTime()
        {
            try
            {
                lock (lstZoneList)
                {
                    if (lstZoneList.Count() > 0)
                    {
                        DateTime dateTime = lstZoneList.Max(d => d.dtUpdate);
                        return dateTime.ToString("yyyyMMddHHmmss");
                    }
                    else
                        return "0";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InformationHandler(this, ex.ToString());
                return string.Empty;
            }
        }
        
        /// <summary>
        /// Latest CallLastUpdatedTime in the same fourteen-digit form. It feeds the last field of
        /// GenerateTHCallWatchReqParams, and because UpdateCMPData writes tick times into that
        /// field, price ticks move this value too.
        /// </summary>
        public string GetCallWatchMaxUpdatedDateTime()
        {
            try
            {
                lock (lstCallDetails)
                {
                    if (lstCallDetails.Count() > 0)
                    {
                        DateTime dateTime = lstCallDetails.Max(d => d.CallLastUpdatedTime);
                        return dateTime.ToString("yyyyMMddHHmmss");
                    }
                    else
                        return "0";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InformationHandler(this, ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest CallInitiatedDateTime, or "0" for an empty list. It is the middle field of the
        /// call-watch request.
        /// </summary>
        public string GetCallWatchMaxInitDateTime()
        {
            try
            {
                lock (lstCallDetails)
                {
                    if (lstCallDetails.Count() > 0)
                    {
                        DateTime dateTime = lstCallDetails.Max(d => d.CallInitiatedDateTime);
                        return dateTime.ToString("yyyyMMddHHmmss");
                    }
                    else
                        return "0";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InformationHandler(this, ex.ToString());
                return string.Empty;
            }
        }

        /// <summary>
        /// Latest zoneValidFromDateTime, or "0" for an empty list, in the same format as the other
        /// timestamp helpers.
        /// </summary>
        public string GetLevelWatchMaxInitDateTime()
        {
            try
            {
                lock (lstZoneList)
                {
                    if (lstZoneList.Count() > 0)
                    {
                        DateTime dateTime = lstZoneList.Max(d => d.zoneValidFromDateTime);
                        return dateTime.ToString("yyyyMMddHHmmss");
                    }
                    else
                        return "0";
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.InformationHandler(this, ex.ToString());
                return string.Empty;
            }
        }

        #endregion

        /// <summary>
        /// Parses the core-data download and replaces the core entries, trades and time frames with
        /// it. Sections are split on DollarSeperator, records on CaratSeperator and fields on
        /// PipeSeperator. An empty string leaves everything unchanged and writes nothing.
        /// </summary>
        public void AddTradeHunterCoreData(string data)
        {
            try
            {
                if (!data.IsNullOrEmpty())
                {
                    // The clear happens before the lock is taken, so a reader holding the
                    // coreDatas lock can see the list empty.
                    coreDatas.Clear();
                    // At least two sections are needed. With only one, values[1] throws after
                    // coreDatas has been rebuilt and tradeType and timeFrames cleared; the catch
                    // reports it and nothing is written to file.
                    string[] values = data.Split(Constants.DollarSeperator, StringSplitOptions.RemoveEmptyEntries);
                    string[] corevalues = values[0].Split(Constants.CaratSeperator, StringSplitOptions.RemoveEmptyEntries);
                    lock (coreDatas)
                    {
                        foreach (var core in corevalues)
                        {
                            // Convert.ToChar on a string needs exactly one character, so
                            // PipeSeperator must be one character long. A record with fields "3",
                            // "Intraday", "1", "1" gives intID 3, strName "Intraday", master type
                            // 1 and isActive true.
                            string[] cv = core.Split(new[] { Convert.ToChar(Constants.PipeSeperator) }, StringSplitOptions.RemoveEmptyEntries);
                            TradeHunterCore coreData = new TradeHunterCore();
                            coreData.intID = Convert.ToInt32(cv[0]);
                            coreData.strName = cv[1];
                            // Enum.Parse also accepts the numeric text of a member, so the type
                            // field may be a number or a member name.
                            coreData.intMasterType = (TradeHunterCoreType)Enum.Parse(typeof(TradeHunterCoreType), cv[2]);
                            // The flag field is numeric: "0" gives false and any other integer
                            // gives true. Non-numeric text throws and stops the whole parse.
                            coreData.isActive = Convert.ToBoolean(Convert.ToInt32(cv[3]));
                            coreDatas.Add(coreData);
                        }
                        tradeType.Clear();
                        timeFrames.Clear();

                        corevalues = values[1].Split(Constants.CaratSeperator, StringSplitOptions.RemoveEmptyEntries);
           
                        foreach (var td in corevalues)
                        {
                            // A record that starts with a pipe has that one character removed, so
                            // field positions still start at the id.
                            string tdStr = td;
                            
                            if (td.IndexOf(Constants.PipeSeperator) == 0)
                            {
                                tdStr = td.Substring(1);
                            }

                            // This split keeps empty fields so every value stays at its position.
                            // Records need at least nine fields, or the indexer throws and aborts
                            // the parse.
                            string[] tdv = tdStr.Split(Convert.ToChar(Constants.PipeSeperator));
                            THTradeDetails trade = new THTradeDetails();
                            trade.intID = Convert.ToInt32(tdv[0]);
                            trade.strName = tdv[1];
                            trade.intStrategyType = Convert.ToInt32(tdv[2]);
                            trade.strChartType = tdv[3];
                            trade.strTimeframe = tdv[4];
                            trade.strShortDescp = tdv[5];
                            trade.strColorCode = tdv[6];
                            trade.strSatelliteRecommendation = tdv[7];
                            trade.blnIsActive = Convert.ToBoolean(Convert.ToInt32(tdv[8]));
                            // A non-empty tenth field sets intRecoId and allows time-frame
                            // extraction. Without one, intRecoId defaults to THRecotype.Short and
                            // no time frame is recorded.
                            if (tdv.Length > 9 && !tdv[9].IsNullOrEmpty())
                            {
                                trade.intRecoId = Convert.ToInt32(tdv[9]);

                                // The part after the first '-' is taken as the time-frame number.
                                // For example, name "Swing-15" with strTimeframe "MIN" adds {15,
                                // "MIN"} once, and later trades with the same pair add nothing.
                                // Parts after a second '-' are ignored.
                                if (trade.strName.Contains('-'))
                                {
                                    string[] values1 = trade.strName.Split('-');

                                    if (values1.Length > 1)
                                    {
                                        var timeFrameData = timeFrames.Where(r => r.TimeFrameData == trade.strTimeframe && r.TimeFrameValue == values1[1].ToInt32());
                                        if (timeFrameData == null || timeFrameData.Count() == 0)
                                        {
                                            timeFrames.Add(new ChartTimeFrames { TimeFrameValue = values1[1].ToInt32(), TimeFrameData = trade.strTimeframe });
                                        }
                                    }
                                }
                            }
                            else
                                trade.intRecoId = (int)THRecotype.Short;

                            tradeType.Add(trade);
                        }
                    }

                    //Serializing
                    bool blnRes = Serializer.Serialize<ObservableCollection<TradeHunterCore>>(coreDatas, TradeHunterFilePath + Pelralix.TradeTiger.Global.FileEncryptionExtension.TradeHunterCoreDataFileName);
                    // The core and trade files are always rewritten, but the time-frame file only
                    // when at least one frame was found, so a download without frames leaves the
                    // older file in place.
                    bool blnresult = Serializer.Serialize<ObservableCollection<THTradeDetails>>(tradeType, TradeHunterFilePath + Pelralix.TradeTiger.Global.FileEncryptionExtension.TradeHunterTradeDataFileName);
                    if (timeFrames.Count() > 0)
                    {
                        bool blnRes1 = Serializer.Serialize<ObservableCollection<ChartTimeFrames>>(timeFrames, TradeHunterFilePath + Pelralix.TradeTiger.Global.FileEncryptionExtension.TradeHunterChartTimeFrameFileName);
                    }
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Replaces the whole performance list, then tells listeners in order: download completed,
        /// show button, log line. A null lstData throws inside AddRange after the list was cleared,
        /// leaving it empty.
        /// </summary>
        public void AddTradeHunterCallPerformance(List<THCallDetails> lstData)
        {
            try
            {
                lock (lstTradeHunterCallPerformance)
                {
                    lstTradeHunterCallPerformance.Clear();
                    lstTradeHunterCallPerformance.AddRange(lstData);
                }
                if (OnCallPerformanceDownloadCompleted != null)
                    OnCallPerformanceDownloadCompleted();
                
                if (OnShowBtn != null)
                    OnShowBtn();

                GeneralEvents.Reference.InformationHandler(null, "Performance report Live Refresh Done.");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Merges incoming call-watch rows into lstCallDetails by CallID, writes the list to file,
        /// raises OnCallWatchCompleted, may show a pop-up, and finally raises
        /// OnSendSubscriptionCompleted so handlers can subscribe prices for the new calls.
        /// </summary>
        public void AddTradeHunterCalls(List<THCallDetails> data)
        {
            try
            {
                List<long> id = new List<long>();

                lock (lstCallDetails)
                {
                    // Rows are applied in order, so when one download carries the same CallID
                    // twice, the later row decides the stored entry.
                    for (int a = 0; a < data.Count; a++)
                    {
                        // With an empty list, the inner scan would never run and the row could not
                        // be added, so this branch adds it directly.
                        if (lstCallDetails.Count == 0)
                        {
                            lstCallDetails.Add(data[a]); 
                        }
                        else
                        {
                            for (int b = 0; b < lstCallDetails.Count; b++)
                            {
                                // A status above Open_Ideas removes the stored entry with the same
                                // CallID, and the scan then moves on to the next index.
                                if (data[a].CallStatus > (int)CallStatuses.Open_Ideas)
                                {
                                    if (lstCallDetails[b].CallID == data[a].CallID)
                                    {
                                        lstCallDetails.RemoveAt(b);
                                        continue;
                                    }
                                }

                                // A matching CallID is replaced in place and the scan stops. A row
                                // that reaches the last index without a match is appended.
                                if (lstCallDetails[b].CallID == data[a].CallID)
                                {
                                    lstCallDetails[b] = data[a];
                                    break;
                                }
                                else if (b == lstCallDetails.Count - 1)
                                {                                   
                                    lstCallDetails.Add(data[a]);
                                }                                                 
                            }
                        }
                        // Only calls still below Closed_for_Profit are collected, each once. The
                        // last one collected is the call the pop-up is shown for.
                        if (!id.Contains(data[a].CallID))
                        {
                            if (data[a].CallStatus < (int)CallStatuses.Closed_for_Profit)
                                id.Add(data[a].CallID);
                        }
                    }
                }

                // Written outside the lock, after the merge, to the call-watch file that
                // ProcessSelectedValues loads on the next core delta download.
                bool blnValues = Serializer.Serialize<ObservableCollection<THCallDetails>>(lstCallDetails, TradeHunterFilePath + FileEncryptionExtension.TradeHunterCallWatchDataFileName);

                if (OnCallWatchCompleted != null)
                    OnCallWatchCompleted(data, (int)eUpdateCallWatch.Initial);

                // The pop-up is sent only when isDisabledTradeHunterPopUp is true and at least one
                // open call came in. It receives the whole stored list plus that call id.
                if (IgniteSettings.Reference.isDisabledTradeHunterPopUp == true && id.Count > 0)
                    SendDataToShowPopUp(lstCallDetails, id.Last());

                if (OnSendSubscriptionCompleted != null)
                    OnSendSubscriptionCompleted();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Merges level-watch rows into per-scrip ZoneDataItem entries keyed by trade type, scrip
        /// code and zone master id. Active pending, live or watch-list rows set a level; any other
        /// row removes one. The list is written to file, a pop-up may be shown, and the event
        /// fires, all inside the lock.
        /// </summary>
        public void AddTradeHunterLevelWatch(List<THZoneDetails> data, bool isDeltaDownload)
        {
            try
            {
                List<long> id = new List<long>();

                lock (lstZoneList)
                {
                    for (int j = 0; j < data.Count; j++)
                    {
                        // Looked up before the status check, so a removal row can find the item
                        // that an earlier row in the same batch created.
                        ZoneDataItem levelwatch = lstZoneList.FirstOrDefault(r => r.intTradeType == (int)data[j].intTradeType && r.ScripCode == data[j].ScripCode && r.intZoneMasterID == data[j].intZoneMasterID);

                        // A row counts as an active level only when it is flagged active and its
                        // status is PENDING, LIVE or WATCHLIST. A row with one of those statuses
                        // but isActive false goes down the removal path.
                        if ((data[j].intStatus == (int)LWCALLSTATUSTYPE.PENDING || data[j].intStatus == (int)LWCALLSTATUSTYPE.LIVE || data[j].intStatus == (int)LWCALLSTATUSTYPE.WATCHLIST) && data[j].isActive)
                        {
                            if (levelwatch == null)
                            {
                                levelwatch = new ZoneDataItem(data[j]) ;
                                lstZoneList.Add(levelwatch);
                            }

                            // SetData also runs right after construction, so a new item receives
                            // the row through both its constructor and SetData.
                            levelwatch.SetData(data[j]);
                        }
                        else if (levelwatch != null)
                        {
                            // RemoveLevel clears this row's level inside the item. If the first
                            // four zoneList slots are then all null, the whole item leaves the
                            // list. The indexer assumes zoneList has at least four slots.
                            levelwatch.RemoveLevel(data[j]);

                            if (levelwatch.zoneList[0] == null && levelwatch.zoneList[1] == null && levelwatch.zoneList[2] == null && levelwatch.zoneList[3] == null)
                            {
                                bool res = lstZoneList.Remove(levelwatch);
                            }
                        }
                        
                        // Every row id is collected, removals included, so the pop-up targets the
                        // id of the last row in the batch.
                        if (!id.Contains(data[j].ID))
                        {
                            id.Add(data[j].ID);
                        }                        
                    }                   

                    bool results = Serializer.Serialize<ObservableCollection<ZoneDataItem>>(lstZoneList, TradeHunterFilePath + FileEncryptionExtension.TradeHunterLevelWatchDataFileName);

                    if(IgniteSettings.Reference != null)
                    {
                        if (IgniteSettings.Reference.isDisabledTradeHunterPopUp == true && id.Count > 0)
                            SendDataToShowPopUpInLevelWatch(lstZoneList, id.Last());
                    }

                    // updateFlag carries data.Count, the number of incoming rows, not the size of
                    // the merged list.
                    if (OnLevelWatchCompleted != null)
                        OnLevelWatchCompleted(data, data.Count);
                }
            }
            catch(Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Client login id, latest initiation time and latest update time, joined by PipeSeperator.
        /// With no stored calls this is the login id, then "0", then "0", which asks for
        /// everything; a failed timestamp read gives an empty field instead.
        /// </summary>
        public string GenerateTHCallWatchReqParams()
        {
            try
            {
                string reqParams = string.Empty;

                reqParams = string.Concat(Utility.ClientLoginID, Constants.PipeSeperator, GetCallWatchMaxInitDateTime(), Constants.PipeSeperator, GetCallWatchMaxUpdatedDateTime());
                return reqParams;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);                    
            }
            return string.Empty;
        }

        /// <summary>
        /// Always the login id, StarSeperator and a fixed "0"; stored zone timestamps are not sent.
        /// </summary>
        public string GenerateTHLevelWatchReqParams()
        {
            try
            {
                string reqParams = string.Empty;
                reqParams = Utility.ClientLoginID + Constants.StarSeperator + "0";
                return reqParams;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Login id, PipeSeperator, "0", StarSeperator and "0". The star and its zero are joined
        /// first and passed as one argument, so the order is unchanged.
        /// </summary>
        public string GenerateTHCoreDataReqParams()
        {
            try
            {
                string reqParams = string.Empty;
                int value = 0;
                reqParams = string.Concat(Utility.ClientLoginID, Constants.PipeSeperator, value.ToString(), Constants.StarSeperator + "0");
                return reqParams;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
            return string.Empty;
        }

        /// <summary>
        /// Loads the cached files into memory first, then asks the server for the core delta
        /// download through the messenger path (isTradeServerRequest false). A failed load is
        /// reported inside ProcessSelectedValues and the request is still sent.
        /// </summary>
        public void SendTHDeltaDownloadCoreRequest()
        {
            try
            {
                bool res = ProcessSelectedValues();
                GeneralEvents.Reference.InformationHandler(null, "Delta Download of Core Request Sent!");
                RequestforTradeHunter(false, Constants.TradeRequestTranCode.CodeDeltaDownload, GenerateTHCoreDataReqParams());
                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);                
            }
        }

        /// <summary>
        /// A module missing from DicModule counts as not allowed, the same as an entry set to
        /// false.
        /// </summary>
        public bool IsLevelUser()
        {
            if (Global.UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TradeHunterLevelWatch))
                return Global.UserInfo.DicModule[Constants.eAccessModule.TradeHunterLevelWatch];
            return false;
        }

        /// <summary>
        /// The call-watch request is sent only when both the call-watch and performance-report
        /// modules are present and enabled. The level-watch request depends only on IsLevelUser.
        /// Each list is pruned before its request, so the timestamps sent describe only what
        /// remains.
        /// </summary>
        public void SendTHDeltaDownloadCallZoneRequest()
        {
            try
            {
                if (Global.UserInfo.DicModule.ContainsKey(Constants.eAccessModule.TradeHunterCallWatch))
                {
                    if (Global.UserInfo.DicModule[Constants.eAccessModule.TradeHunterCallWatch])
                    {
                        if (Global.UserInfo.DicModule.ContainsKey(Constants.eAccessModule.PerformanceReport))
                        {
                            if (Global.UserInfo.DicModule[Constants.eAccessModule.PerformanceReport])
                            {
                                // The file is rewritten only when something was removed, so it
                                // matches memory before the request goes out.
                                if (RemoveClosedCalls())
                                {
                                    bool blnValues = Serializer.Serialize<ObservableCollection<THCallDetails>>(lstCallDetails, TradeHunterFilePath + FileEncryptionExtension.TradeHunterCallWatchDataFileName);
                                }

                                RequestforTradeHunter(false, Constants.TradeRequestTranCode.TradeHunterCallWatch, GenerateTHCallWatchReqParams());
                            }
                        }
                    }

                }
                if (IsLevelUser())
                {
                    RemoveClosedLevelWatch();
                    RequestforTradeHunter(false,Constants.TradeRequestTranCode.TradeHunterLevelWatch, GenerateTHLevelWatchReqParams());
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Pruning is done by RemoveClosedLevels on the collection, run while holding the list's
        /// lock. Unlike the call-watch path, the list is not rewritten to file afterwards.
        /// </summary>
        public void RemoveClosedLevelWatch()
        {
            try
            {
                lock (lstZoneList)
                {
                    lstZoneList.RemoveClosedLevels();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Removes calls that are not live and whose CallLastUpdatedTime is before
        /// Constants.ExchangeTime. Returns true only when at least one call was removed, which
        /// tells the caller to rewrite the file.
        /// </summary>
        public bool RemoveClosedCalls()
        {
            try
            {
                lock(lstCallDetails)
                {
                    // The matches are copied into a list first, because removing while enumerating
                    // the observable collection itself would throw.
                    List<THCallDetails> data = lstCallDetails.Where(g => !g.IsLive && g.CallLastUpdatedTime < Constants.ExchangeTime).ToList();

                    if (data != null)
                    {
                        if (data.Count() > 0)
                        {
                            foreach (var calldata in data)
                            {
                                bool res = lstCallDetails.Remove(calldata);
                            }
                            return true;
                        }
                    }
                    return false;
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                return false;
            }
        }

        /// <summary>
        /// Reloads core entries, trades, call-watch calls, time frames and strategy rows from their
        /// files. Each field is replaced only when its file yields a non-empty collection, so a
        /// missing or empty file keeps what memory already holds. Returns false only if an
        /// exception escapes.
        /// </summary>
        private bool ProcessSelectedValues()
        {
            try
            {
                ObservableCollection<TradeHunterCore> lstData = Serializer.Deserialize<ObservableCollection<TradeHunterCore>>(TradeHunterFilePath + FileEncryptionExtension.TradeHunterCoreDataFileName);

                // Replacing the field gives it a new collection instance; references taken earlier
                // from the GetTradeHunterCoreData family stay on the old one.
                if (lstData != null)
                {
                    if (lstData.Count() > 0)
                        coreDatas = lstData;
                }
                ObservableCollection<THTradeDetails> lstTradeDetails = Serializer.Deserialize<ObservableCollection<THTradeDetails>>(TradeHunterFilePath + FileEncryptionExtension.TradeHunterTradeDataFileName);
                if (lstTradeDetails != null)
                {
                    if (lstTradeDetails.Count() > 0)
                        tradeType = lstTradeDetails;
                }
                ObservableCollection<THCallDetails> lstCallData = Serializer.Deserialize<ObservableCollection<THCallDetails>>(TradeHunterFilePath + FileEncryptionExtension.TradeHunterCallWatchDataFileName);
                if (lstCallData != null)
                {
                    if (lstCallData.Count() > 0)
                        lstCallDetails = lstCallData;
                }
                ObservableCollection<ChartTimeFrames> lstTimeFrames = Serializer.Deserialize<ObservableCollection<ChartTimeFrames>>(TradeHunterFilePath + FileEncryptionExtension.TradeHunterChartTimeFrameFileName);
                if (lstTimeFrames != null)
                {
                    if (lstTimeFrames.Count() > 0)
                        timeFrames = lstTimeFrames;
                }
                // Only the strategy file is checked with File.Exists first, and each outcome is
                // logged: file absent, loaded, or present but empty or unreadable.
                string filePathTHStrategy = this.TradeHunterFilePath + FileEncryptionExtension.TradeHunterStrategyFileName;
                if (File.Exists(filePathTHStrategy))
                {
                    GeneralEvents.Reference.InformationHandler(this, "TH Strategy Call File Exists in Hard Disk.");
                    ObservableCollection<THStrategyCallDetails> lstStrategyData = Serializer.Deserialize<ObservableCollection<THStrategyCallDetails>>(filePathTHStrategy);
                    if (lstStrategyData != null && lstStrategyData.Count() > 0)
                    {
                        lstTHStrategyCall = lstStrategyData;
                        GeneralEvents.Reference.InformationHandler(this, "TH Strategy Call File Exists in Hard Disk & Loding Successfully.");
                    }
                    else GeneralEvents.Reference.InformationHandler(this, "TH Strategy Call File Exists in Hard Disk But Failed to Load.");
                }
                else GeneralEvents.Reference.InformationHandler(this, "TH Strategy Call File Not Exists in Hard Disk.");
                return true;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);                
                return false;
            }
        }
       
        /// <summary>
        /// Applies strategy rows by ScannerId. An unknown id is added. An existing id with an
        /// active incoming row is removed, and that row is not added. An existing id with an
        /// inactive row is left as it is. Then OnTHScannerDataCompleted fires and the list is
        /// written to file, both inside the lock.
        /// </summary>
        public void AddTradeHunterStrategyCall(List<THStrategyCallDetails> data, bool isDeltaDownload)
        {
            try
            {
                lock (lstTHStrategyCall)
                {                    
                    for (int i = 0; i < data.Count; i++)
                    {
                        // Only ScannerId is compared here, while AddData also compares StrategyId,
                        // so two strategies sharing a scanner id collapse into one entry on this
                        // path.
                        THStrategyCallDetails call = lstTHStrategyCall.FirstOrDefault(r => r.ScannerId == data[i].ScannerId);
                        
                        if (call == null)
                        {
                            lstTHStrategyCall.Add(data[i]);
                            continue;
                        }
                        if (data[i].IsActive)
                        {
                            bool res = lstTHStrategyCall.Remove(call);
                        }
                    }

                    if (OnTHScannerDataCompleted != null)   
                        OnTHScannerDataCompleted(Constants.eAccessModule.TradeHunterCeveatScan);
                    
                    bool blnRes = Global.Serializer.Serialize<ObservableCollection<THStrategyCallDetails>>(lstTHStrategyCall, this.TradeHunterFilePath + FileEncryptionExtension.TradeHunterStrategyFileName);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Upserts DATR rows by series id and scrip name through remove then add, so an updated row
        /// moves to the end of the list. No event is raised and nothing is written to file.
        /// </summary>
        public void AddTradeHunterDATRCall(List<THDATRCalls> data, bool isDeltaDownload)
        {
            try
            {
                lock(lstTHDATRCalls)
                {
                    for (int i = 0; i < data.Count; i++)
                    {
                        THDATRCalls call = lstTHDATRCalls.FirstOrDefault(r => r.intSeriesID == data[i].intSeriesID && r.strScripName == data[i].strScripName);
                        if (call != null)
                        {
                            bool res = lstTHDATRCalls.Remove(call);
                        }

                        lstTHDATRCalls.Add(data[i]);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }
        

        /// <summary>
        /// Parses pipe-separated text rows for the strategy or DATR scanners according to
        /// requestTranCode. Each row either updates the stored match or becomes a new row. One
        /// OnTHScannerDataCompleted fires after all rows, naming the module of the last handled
        /// case. Other codes change nothing and raise no event.
        /// </summary>
        public void AddData(string[] data, Constants.TradeRequestTranCode requestTranCode)
        {
            try
            {
                Constants.eAccessModule? updatedModule = null;

                foreach (string strValues in data)
                {
                    // A literal '|' is used here rather than PipeSeperator; String.Split never
                    // returns null, so the following check never stops the loop.
                    string[] values = strValues.Split('|');
                    if (values == null)
                        break;

                    switch (requestTranCode)
                    {
                        case Constants.TradeRequestTranCode.SPTHStrategyCall:
                        case Constants.TradeRequestTranCode.TradeHunterStrategyCallDeltaDownload:
                            {
                                updatedModule = Constants.eAccessModule.TradeHunterCeveatScan;
                                THStrategyCallDetails lstCall = null;

                                // A match needs more than six fields: field 6 is the caveat
                                // (strategy) id and field 2 is the scanner id. Shorter rows never
                                // match and are always added as new rows.
                                if (values.Count() > 6)
                                {
                                    int intCaveatID = Convert.ToInt32(values[6]);
                                    int intCallId = Convert.ToInt32(values[2]);

                                    lstCall = lstTHStrategyCall.FirstOrDefault(r => r.StrategyId == intCaveatID && r.ScannerId == intCallId);
                                }

                                if (lstCall == null)
                                {
                                    lstTHStrategyCall.Add(new THStrategyCallDetails(values));
                                    // This break leaves the switch, which skips UpdateData for the
                                    // row just created.
                                    break;
                                }
                                lstCall.UpdateData(values);
                            }
                            break;
                        case Constants.TradeRequestTranCode.SPTradeHunterDeltaDownload:
                        case Constants.TradeRequestTranCode.ForwardingDATRRequest:
                            {
                                updatedModule = Constants.eAccessModule.TradeHunterScanner;
                                THDATRCalls lstCall = null;

                                // A DATR match needs more than three fields: field 3 is the series
                                // id and field 0 the scrip name. Rows of three fields or fewer are
                                // always added.
                                if (values.Count() > 3)
                                {
                                    int intSeriesID = Convert.ToInt32(values[3]);
                                    string scripName = Convert.ToString(values[0]);

                                    lstCall = lstTHDATRCalls.FirstOrDefault(r => r.intSeriesID == intSeriesID && r.strScripName == scripName);
                                }

                                if (lstCall == null)
                                    lstTHDATRCalls.Add(new THDATRCalls(values));
                                else
                                    lstCall.ApplyValues(values);
                            }
                            break;
                    }
                }
                if (updatedModule.HasValue)
                {
                    // The delegate is copied to a local first, so a handler removed by another
                    // thread between the null check and the call cannot cause a null invocation.
                    OnTHScannerDataCompletedArgs eventobj = OnTHScannerDataCompleted;
                    if (eventobj != null)
                        eventobj(updatedModule.Value);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        #region Request Manager

        public delegate void TradeHunterRequestHandler(string datatosend);
        public static event TradeHunterRequestHandler OnRequestHandler;

        /// <summary>
        /// Builds the order-report header for transCode and sends the header text, the payload and
        /// a trailing PipeSeperator through OnRequestHandler. With isTradeServerRequest true the
        /// bare header is used; otherwise it is wrapped in a MessengerHeader for the TradeHunter
        /// processor. Without a handler nothing is sent.
        /// </summary>
        public void RequestforTradeHunter(bool isTradeServerRequest, Constants.TradeRequestTranCode transCode, string actualData)
        {
            try
            {
                string transmittingData = string.Empty;

                OrderReportHeader orderHeader = new OrderReportHeader();
                orderHeader.LoggedInSessionID = Global.Constants.SessionID.ToString();
                orderHeader.TransactionCode = ((int)transCode).ToString();
                // SessionID is the logged-in session id with "001" appended, so the two header ids
                // differ only by that suffix.
                orderHeader.SessionID = orderHeader.LoggedInSessionID + "001";
                orderHeader.OrderStatus = "-";
                orderHeader.DownloadRange = string.Empty;
                orderHeader.Filter = "001";

                if (isTradeServerRequest)
                {
                    transmittingData = orderHeader.ToString();
                    transmittingData = string.Concat(transmittingData, actualData, Constants.PipeSeperator);

                    if (OnRequestHandler != null)
                        OnRequestHandler(transmittingData);
                }
                else
                {

                    // The messenger header names this session as its source queue and leaves the
                    // destination empty with AppActionType.None; the unit and packet fields get
                    // the library defaults.
                    MessengerHeader tradeHunterMessangerHeader = new MessengerHeader();
                    tradeHunterMessangerHeader.Header = orderHeader;
                    tradeHunterMessangerHeader.SourceType = Constants.RequestMessageProcessorType.TradeHunter;
                    tradeHunterMessangerHeader.SourceQueue = orderHeader.LoggedInSessionID;
                    tradeHunterMessangerHeader.LoginID = Utility.ClientLoginID;
                    tradeHunterMessangerHeader.DestType = Constants.AppActionType.None;
                    tradeHunterMessangerHeader.TargetDestinationDefination = Constants.AppActionType.None;
                    tradeHunterMessangerHeader.DestQueue = string.Empty;
                    tradeHunterMessangerHeader.SourceUnits = Constants.DefaultUnitKnown;
                    tradeHunterMessangerHeader.DestUnits = Constants.DefaultUnitUnKnown;
                    tradeHunterMessangerHeader.PacketNumber = Constants.DefaultUnitNA;
                    tradeHunterMessangerHeader.NoOfPackets = Constants.DefaultUnitNA;

                    transmittingData = tradeHunterMessangerHeader.ToString();
                    transmittingData = string.Concat(transmittingData, actualData, Constants.PipeSeperator);

                    if (OnRequestHandler != null)
                        OnRequestHandler(transmittingData);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        #endregion

        /// <summary>
        /// Thin relays to the price-feed events. No handler means no effect, and exceptions thrown
        /// by handlers are caught and reported here.
        /// </summary>
        public void SubscribeUnSubscribe(bool isSubscribe, List<MarketWatchItem> mktitem)
        {
            try
            {
                if (OnLtpRequest != null)
                {
                    OnLtpRequest(isSubscribe, mktitem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        public void SubscribeUnSubscribe(bool isSubscribe, MarketWatchItem mktitem)
        {
            try
            {
                if (OnLtpSingleRequest != null)
                {
                    OnLtpSingleRequest(isSubscribe, mktitem);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Null ticks are ignored before reaching UpdateCMPData.
        /// </summary>
        public void UpdateCMP(Tick tick)
        {
            try
            {
                if (tick == null)
                    return;

                UpdateCMPData(tick);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);                
            }            
        }

        /// <summary>
        /// Prices every call-watch call whose contract token and CallType text equal the tick's
        /// Token and Exchange. The properties are set on the UI thread because the collection feeds
        /// WPF bindings.
        /// </summary>
        private void UpdateCMPData(Tick tick)
        {
            try
            {
                lock (lstCallDetails)
                {
                    // Matching compares text: contractToken and CallType are turned into strings
                    // and compared exactly with the tick's values, so formats must line up.
                    List<THCallDetails> lstCalls = lstCallDetails.Where(g => g.contractToken.ToString().Equals(tick.Token) && g.CallType.ToString().Equals(tick.Exchange)).ToList();
                    if (lstCalls.Count() > 0)
                    {
                        // Dispatcher.Invoke waits until the UI thread has run the update, so the
                        // lstCallDetails lock stays held for that whole time.
                        Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                        {
                            foreach (var call in lstCalls)
                            {
                                call.CurrentMarketPrice = tick.LastTradedPrice;
                                // Writing the tick time into CallLastUpdatedTime moves the call up
                                // in GetCallTradeWise and feeds GetCallWatchMaxUpdatedDateTime and
                                // RemoveClosedCalls.
                                call.CallLastUpdatedTime = tick.LTDate;
                            }
                        })
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Applies a tick to level-watch zones matched by scrip code and exchange text. Null ticks
        /// are ignored.
        /// </summary>
        public void UpdateCMP_LevelWatch(Tick tick)
        {
            try
            {
                if (tick == null)
                    return;

                lock (lstZoneList)
                {
                    List<ZoneDataItem> lstCalls = lstZoneList.Where(g => g.ScripCode.ToString().Equals(tick.Token) && g.strExchange.ToString().Equals(tick.Exchange)).ToList();
                    if (lstCalls.Count() > 0)
                    {
                        Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                        {
                            foreach (var call in lstCalls)
                            {
                                // The last traded price goes into NetChangeInPer and the tick time
                                // into dtUpdate. That time then drives the ordering in
                                // GetLevelCallTradeWise and GetLevelWatchMaxUpdatedDateTime.
                                call.NetChangeInPer = tick.LastTradedPrice;
                                call.dtUpdate = tick.LTDate;                              
                            }
                        })
                        );
                    }
                }                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Applies a tick to performance rows matched on contract token and CallType. The lock
        /// taken is lstZoneList's, so it does not exclude AddTradeHunterCallPerformance, which
        /// locks the performance list.
        /// </summary>
        public void UpdateCMP_Performance(Tick tick)
        {
            try
            {
                if (tick == null)
                    return;

                lock (lstZoneList)
                {
                    List<THCallDetails> lstCalls = lstTradeHunterCallPerformance.Where(g => g.contractToken.ToString().Equals(tick.Token) && g.CallType.ToString().Equals(tick.Exchange)).ToList();
                    if (lstCalls.Count() > 0)
                    {
                        Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                        {
                            foreach (var call in lstCalls)
                            {
                                call.CurrentMarketPrice = tick.LastTradedPrice;
                                call.CallLastUpdatedTime = tick.LTDate;
                            }
                        })
                        );
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Skips the work when there is no tick or no strategy rows. Otherwise it matches rows by
        /// ScripCode and ExchangeId text and sets LTPrice and UpdateDateTime on the UI thread.
        /// </summary>
        public void UpdateCMPInCeveatScanner(Tick tick) 
        {
            try
            {
                if ((tick != null) && (this.lstTHStrategyCall != null) && (this.lstTHStrategyCall.Count != 0))
                {
                    lock (this.lstTHStrategyCall)
                    {
                        List<THStrategyCallDetails> lstCalls = lstTHStrategyCall.Where(g => g.ScripCode.ToString().Equals(tick.Token) && g.ExchangeId.ToString().Equals(tick.Exchange)).ToList();

                        if (lstCalls.Count() > 0)
                        {
                            Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                            {
                                foreach (var call in lstCalls)
                                {
                                    call.LTPrice = tick.LastTradedPrice;
                                    call.UpdateDateTime = tick.LTDate;
                                }
                            })
                            );
                        }
                    }
                }                
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }
       
        /// <summary>
        /// Unlike the other tick handlers, this one takes the DATR lock on the UI thread inside the
        /// dispatched delegate. The inner handler reports failures raised while that delegate runs.
        /// </summary>
        public void UpdateCMPInDatrScanner(Tick tick)
        {
            try
            {
                if ((tick != null) && (this.lstTHDATRCalls != null) && (this.lstTHDATRCalls.Count != 0))
                {
                    Utility.WPFParent.Dispatcher.Invoke(new Action(() =>
                    {
                        try
                        {
                            lock (this.lstTHDATRCalls)
                            {
                                // intExchangeID is compared with Equals, not as text, so a match
                                // needs the same type and value as tick.Exchange.
                                List<THDATRCalls> lstCalls = lstTHDATRCalls.Where(g => g.contractToken.ToString().Equals(tick.Token) && g.intExchangeID.Equals(tick.Exchange)).ToList();
                                if (lstCalls.Count() > 0)
                                {
                                    foreach (var call in lstCalls)
                                    {
                                        call.LTP = tick.LastTradedPrice;
                                        call.UpdatedDateTime = tick.LTDate;
                                    }
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
                        }
                    }));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }
       
        /// <summary>
        /// Subscribing unsubscribes earlier dashboard instruments that lstSubscribe no longer
        /// lists, then subscribes everything in lstSubscribe. Unsubscribing releases all of
        /// lstSubscribe and empties both lists.
        /// </summary>
        public void ProcessSubUnsubscription(bool isSubscribe)
        {
            List<MarketWatchItem> UnSub = null;
            
            try
            {
                if (isSubscribe)
                {
                    if (this.lstSubscribe != null)
                    {
                        lock (this.lstSubscribe)
                        {
                            UnSub = new List<MarketWatchItem>();
                            // The snapshot is taken under the lock so the subscribe request below
                            // goes out with a fixed set even if lstSubscribe changes later.
                            MarketWatchItem[] NewArray = new MarketWatchItem[this.lstSubscribe.Count];
                            lstSubscribe.CopyTo(NewArray);
                            List<MarketWatchItem> l1 = new List<MarketWatchItem>(NewArray);

                            if (DashBoardSubscribeExisting.Count > 0)
                            {
                                // Compared by Token only. For example, existing {A, B} and
                                // lstSubscribe {B, C} unsubscribe A, then subscribe B and C; B is
                                // requested again.
                                var exist = DashBoardSubscribeExisting.Where(k => !this.lstSubscribe.Any(k2 => k2.Token == k.Token)).ToList();

                                if (exist != null)
                                    UnSub.AddRange(exist);

                                if (UnSub.Count > 0)
                                {
                                    if (OnLtpRequest != null)
                                        OnLtpRequest(false, UnSub);

                                    // UnSub is emptied after the unsubscribe call so it can be
                                    // reused to collect the subscribe list.
                                    UnSub.Clear();
                                }
                            }

                            if (l1.Count > 0)
                            {
                                foreach (var marketwatchItem in l1)
                                    UnSub.Add(marketwatchItem);
                            }
                        }


                        // Sent outside the lock, and only when lstSubscribe had entries.
                        // DashBoardSubscribeExisting is not updated here.
                        if (UnSub.Count > 0)
                        {
                            if (OnLtpRequest != null)
                                OnLtpRequest(true, UnSub);
                        }
                    }
                }
                else
                {                
                    // Handlers receive the lstSubscribe instance itself, which is cleared right
                    // after they return. A handler that keeps the reference will find it empty.
                    if (OnLtpRequest != null)
                        OnLtpRequest(false, lstSubscribe);

                    lstSubscribe.Clear();
                    DashBoardSubscribeExisting.Clear();
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        #region Show Pop up
        /// <summary>
        /// Runs the pop-up call synchronously on the UI thread at Normal priority, passing the live
        /// call list and the chosen call id.
        /// </summary>
        public void SendDataToShowPopUp(ObservableCollection<THCallDetails> datas, long callid)
        {
            try
            {
                Utility.WPFParent.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate()
                {
                    YBShowPopUps.Reference.ShowTradeHunterPopUps(datas, callid);
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }

        /// <summary>
        /// Same dispatch for level watch, passing the live zone list and zone id. It is called
        /// while AddTradeHunterLevelWatch still holds the lstZoneList lock.
        /// </summary>
        public void SendDataToShowPopUpInLevelWatch(ObservableCollection<ZoneDataItem> datas, long zoneid)
        {
            try
            {
                Utility.WPFParent.Dispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Normal, (ThreadStart)delegate ()
                {
                    ZBShowPopUps.Reference.ShowTradeHunterPopUps(datas, zoneid);
                });
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.ExceptionHandler((string)AppSettings.GetResourceValue(ResourceLiterals.ResourceDictionary_Exceptions), ex);
            }
        }
        #endregion
    }
}
