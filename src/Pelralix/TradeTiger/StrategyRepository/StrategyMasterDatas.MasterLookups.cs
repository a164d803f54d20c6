/*
 * Holds the strategy module's master data in memory on one lazily created shared instance and
 * answers lookups against it. That data covers ATC entries, best-performing scrips, asset/exchange
 * and trade lists, products, statuses, strategies, square-off orders and acted calls. ATC entries
 * are merged into a keyed dictionary, and the whole dictionary is written below the current
 * directory. The ATC dictionary and the best-scrip list can be reloaded from disk with
 * BinaryFormatter, both gated on the ATC folder holding files. Pipe-delimited rows rebuild the
 * exchange and trade lists that the later lookups read. Many members catch exceptions, log them
 * through GeneralEvents, and return null, zero, false or an empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Pelralix.TradeTiger.DataModel;
using Pelralix.TradeTiger.Global;
using System.Runtime.Serialization.Formatters.Binary;
using System.IO;
using Pelralix.TradeTiger.StrategyRepository.Models;
namespace Pelralix.TradeTiger.StrategyRepository
{
    public partial class StrategyMasterDatas
    {
        /// <summary>
        /// Merges objAtc into the entry stored under key, creating the entry if none exists, then
        /// writes the whole dictionary to disk. Failures are logged and not rethrown, so the caller
        /// cannot tell whether the merge or the write happened.
        /// </summary>
        public void AddAtcMasterData(string key, ATCMaster objAtc)
        {
            try
            {
                if (Constants.IsLogReqRes) GeneralEvents.Reference.LogEvent(this, "Enter ->  AddAtcMasterData" + key);
                ATCMaster Atc = null;
                // Dictionary.TryGetValue throws on a null key, and that exception is caught and
                // logged by the handler below.
                dicATCMaster.TryGetValue(key, out Atc);
                if (Atc == null)
                    Atc = new ATCMaster();
                // Indices are appended, not replaced. If the stored entry holds 3 indices and
                // objAtc brings 2, the stored entry ends with 5, and the date takes objAtc's
                // value.
                Atc.ListATCIndex.AddRange(objAtc.ListATCIndex);
                Atc.AtcDateTime = objAtc.AtcDateTime;
                if (Constants.IsLogReqRes) GeneralEvents.Reference.LogEvent(this, "Call Remove existed key" + key);
                if (key != null)
                {
                    // The indexer adds a missing key or overwrites an existing one, so no separate
                    // remove is needed before storing.
                    dicATCMaster[key] = Atc;
                    if (Constants.IsLogReqRes) GeneralEvents.Reference.LogEvent(this, "Removing exiting key Successfully->" + key);
                }
                else
                {
                    if (Constants.IsLogReqRes) GeneralEvents.Reference.LogEvent(this, "Removing exiting key Failed." + key);
                    return;
                }
                if (dicATCMaster != null)
                {
                    // The whole dictionary is passed, not only this key's entry. The target
                    // becomes CurrentDirectory + "\ATC" + key + "|" + "\catc.dat".
                    SerializeATC(key + "|", dicATCMaster);
                    if (Constants.IsLogReqRes) GeneralEvents.Reference.LogEvent(this, "Adding key Successfully->" + key);
                }
                if (Constants.IsLogReqRes) GeneralEvents.Reference.LogEvent(this, "Exit <-  AddAtcMasterData |" + key);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("AddAtcMasterData<-", ex);
            }

        }

        #region Serialization
        /// <summary>
        /// Returns true only when CurrentDirectory\ATC exists and directly contains at least one
        /// file of any extension. It returns false otherwise, including after a logged exception.
        /// Both deserialize methods use it as their gate.
        /// </summary>
        public bool CheckDirectoryExists()
        {
            try
            {
                string ATCpath = Environment.CurrentDirectory + @"\ATC";
                if (Directory.Exists(ATCpath))
                {
                    string[] strFiles = Directory.GetFiles(ATCpath);
                    if (strFiles.Length > 0)
                        return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("CheckDirectoryExists", ex);
            }
            return false;
        }

        /// <summary>
        /// The target path is CurrentDirectory + "\ATC" + path + "\catc.dat", so path is inserted
        /// between the folder name and the file name. The lock on this also covers
        /// SerializeBestPerformanceScrips, so the two writers never run at once on this instance.
        /// </summary>
        public void SerializeATC(string path, Dictionary<string, ATCMaster> dicATC)
        {
            try
            {
                lock (this)
                {
                    Serializer.Serialize<Dictionary<string, ATCMaster>>(dicATC, Environment.CurrentDirectory + @"\ATC" + path + @"\catc.dat");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("SerializeATC", ex);
            }
           
            
        }
        /// <summary>
        /// path is appended directly to CurrentDirectory, so it must begin with a separator. For
        /// example, "\BestPerformanceScrips" gives CurrentDirectory\BestPerformanceScrips.
        /// </summary>
        public void SerializeBestPerformanceScrips(string path, List<BestStrategyScrips> lstScrips)
        {
            try
            {
                lock (this)
                {
                    BinaryFormatter serialize = new BinaryFormatter();
                    string FilePath = Environment.CurrentDirectory + path;
                    // The parent folder is created when missing, because FileStream cannot create
                    // directories.
                    if (!Directory.Exists(System.IO.Path.GetDirectoryName(FilePath)))
                    {
                        DirectoryInfo di = Directory.CreateDirectory(System.IO.Path.GetDirectoryName(FilePath));
                    }
                    // FileMode.Create truncates an existing file, so each call replaces the
                    // previous list entirely.
                    using (FileStream fs = new FileStream(FilePath, FileMode.Create, FileAccess.Write))
                    {
                        fs.Seek(0, SeekOrigin.Begin);
                        serialize.Serialize(fs, lstScrips);
                    }
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("SerializeATC", ex);
            }
        }
        /// <summary>
        /// Returns the first entry with the given ProductID, or null when none matches. The list
        /// must already be loaded, because Where on a null source throws.
        /// </summary>
        public BestStrategyScrips GetBestPerformScrips(int productID)
        {
            BestStrategyScrips bestScrip = lstBestStrategyScrips.Where(x => x.ProductID == productID).FirstOrDefault();
            return bestScrip;
        }
        /// <summary>
        /// Replaces lstBestStrategyScrips with the contents of
        /// CurrentDirectory\BestPerformanceScrips. The read runs only when the ATC folder holds
        /// files. If the gate fails or the read throws, the previously held list is returned
        /// unchanged, which may be null.
        /// </summary>
        public List<BestStrategyScrips> DeSerializeBestPerformanceScrips()
        {
            try
            {
                if (CheckDirectoryExists())
                {
                    // The stream is opened before the using block but disposed by it.
                    FileStream fs = new FileStream(Environment.CurrentDirectory + @"\BestPerformanceScrips", FileMode.Open, FileAccess.Read);
                        using (fs)
                        {
                            BinaryFormatter serialize = new BinaryFormatter();
                            fs.Seek(0, SeekOrigin.Begin);
                            lstBestStrategyScrips = (List <BestStrategyScrips>)serialize.Deserialize(fs);
                        }
                    
                }

            }
            
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("DeSerializeATC", ex);

            }
            return lstBestStrategyScrips;
        }

        /// <summary>
        /// Reads every *.atc file in the ATC folder, and each file holds a dictionary whose entries
        /// are added to dicATCMaster. It returns the shared dictionary, not a new one.
        /// </summary>
        public Dictionary<string, ATCMaster> DeSerializeATC()
        {
            try
            {
                Dictionary<string, ATCMaster> dicATC=null;
                if (CheckDirectoryExists())
                {
                    DirectoryInfo dirInfo= new DirectoryInfo(Environment.CurrentDirectory + @"\ATC");
                    FileInfo[] fInfo = dirInfo.GetFiles("*.atc");
                    for (int i = 0; i < fInfo.Length; i++)
                    {
                        string s = Environment.CurrentDirectory + @"\ATC\" + fInfo[i].Name;
                        using (FileStream fs = new FileStream(s, FileMode.Open, FileAccess.Read))
                        {
                            BinaryFormatter serialize = new BinaryFormatter();
                            fs.Seek(0, SeekOrigin.Begin);
                            dicATC = (Dictionary<string, ATCMaster>)serialize.Deserialize(fs);
                            if (dicATC != null)
                            {
                                foreach (string key in dicATC.Keys)
                                {
                                    // Add throws when a key already exists, whether from an
                                    // earlier file or an earlier call. The catch then ends the
                                    // loop, so entries read before the duplicate stay and later
                                    // files are skipped.
                                    dicATCMaster.Add(key, dicATC[key]);
                                }
                            }
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("DeSerializeATC", ex);

            }
            return dicATCMaster;
        }

        /// <summary>
        /// Returns the current day of the month as text with no leading zero, for example "7" on
        /// the 7th and "23" on the 23rd.
        /// </summary>
        public static string ATCPath
        {
            get { return ""   + System.DateTime.Now.Day; }
        }
        #endregion
        /// <summary>
        /// Rebuilds AssetExchangeDetails from rows split on '|'. Each row needs at least six
        /// fields: fields 0 and 3 are parsed as int, field 5 as bool, and fields 1, 2 and 4 are
        /// passed as strings. For example, "1|a|b|2|c|true" builds one detail.
        /// </summary>
        private void AddAssetExchangeDetail(string[] result)
        {
            try
            {
                if (AssetExchangeDetails!=null)
                    AssetExchangeDetails.Clear();
                // A malformed row throws and ends processing. Rows before it stay in the list and
                // rows after it are lost.
                for (int i = 0; i < result.Length; i++)
                {
                    string[] s, s1;
                    s = result[i].Split('|');
                    s1 = s;
                   
                     // Convert.ToBoolean accepts "True" or "False" in any case and throws
                     // FormatException for anything else. Fields past index 5 are ignored.
                     AssetExchangeDetails.Add(new AssetExchangeDetail(Convert.ToInt32(s1[0]), s1[1], s1[2], Convert.ToInt32(s1[3]), s1[4], Convert.ToBoolean(s1[5])));
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);

            }
        }
        /// <summary>
        /// Rebuilds Trades from '|'-split rows whose field 0 is an int and field 1 a string, for
        /// example "3|X". A bad row stops processing the same way as for asset exchanges.
        /// </summary>
        private void AddTrades(string[] result)
        {
            try
            {
                if (Trades!=null)
                    Trades.Clear();
                for (int i = 0; i < result.Length; i++)
                {
                    string[] s, s1;
                    s = result[i].Split('|');
                    s1 = s;
                   
                     Trades.Add(new TradeMaster(Convert.ToInt32(s1[0]), s1[1]));
                }

            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);

            }
        }
        /// <summary>
        /// Double-checked locking: the outer check skips the lock once the instance exists. The
        /// inner check stops two threads that both passed the outer check from each creating an
        /// instance.
        /// </summary>
        public static StrategyMasterDatas Reference
        {
            get
            {

                if (reference == null)
                {
                    lock (lockObj)
                    {
                        if (reference == null)
                        {
                            StrategyMasterDatas TempReference = new StrategyMasterDatas();
                            reference = TempReference;
                        }
                    }
                }
                return reference;
            }
        }
        public DisplaySettings StrategyDisplaySettings
        {
            get
            {
                return displaySettings;
            }
            
        }

        /// <summary>
        /// The private setter means only this class can replace the backup copy of the display
        /// settings.
        /// </summary>
        public DisplaySettings StrategyDisplaySettingsBackUp
        {
            get { return originalDisplaySettings; }
            private set { originalDisplaySettings = value; }
        }

        #region  SquareOff
        /// <summary>
        /// Exchange is compared exactly and case-sensitively. Scrip code and order type are
        /// compared against the ToString form of the stored values, so 500325 must be passed as
        /// "500325". Returns the first match or null.
        /// </summary>
        public StrategySquareOff GetSquareOffOrder(string exchange, string scripCode, string orderType)
        {
            return lstStrategySqOff.Where(x => x.Exchange == exchange && x.ScripCode.ToString() == scripCode && x.OrderType.ToString() == orderType).FirstOrDefault();
        }

        /// <summary>
        /// Removes every square-off entry with this id. No match is a no-op, and the removed count
        /// is discarded.
        /// </summary>
        public void DeleteSquareOffOrder(long strategyCallId)
        {
            try
            {
                int result = lstStrategySqOff.RemoveAll(x => x.StrategyCallId == strategyCallId);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);
            }
        }

        /// <summary>
        /// Finds the call by StrategyOrderID, marks it acted, and adds it to ActedStrategyCalls
        /// unless one with that id is already there. It raises OnActedCalls with ADDED even when
        /// the call was already listed. An unknown id leaves strategyCall null, so setting IsActed
        /// throws; that exception is logged, and nothing is added or raised.
        /// </summary>
        public void SetCallAsActed(long strategyCallID)
        {
            try
            {
                 StrategyCall strategyCall = this.StrategyCalls.Where(sc => sc.StrategyOrderID == strategyCallID).FirstOrDefault();
                 
                 strategyCall.IsActed = true;

                bool returnVal = this.ActedStrategyCalls.Where(sc => sc.StrategyOrderID == strategyCallID).Any();

                if (!returnVal)
                    ActedStrategyCalls.Add(strategyCall);

                // The event is raised only when at least one handler is attached.
                if (OnActedCalls != null)
                    OnActedCalls(Constants.eCRUD.ADDED, strategyCall);

            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
            }
        }
        #endregion
        #region Product

        /// <summary>
        /// Linear scan that returns the first product with the id, or null when none matches or the
        /// scan fails.
        /// </summary>
        public ProductMaster GetProductMaster(int productID)
        {
            try
            {
                for (int i = 0; i < Products.Count; i++)
                    if (Products[i].ProductID == productID)
                        return Products[i]; 

                return null;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }

        /// <summary>
        /// The name match ignores case by upper-casing both sides. A null argument or a product
        /// with a null name throws, which is logged and yields null.
        /// </summary>
        public ProductMaster GetProductMaster(string productName)
        {
            try
            {
                for (int i = 0; i < Products.Count; i++)
                   if (Products[i].ProductName.ToUpper() == productName.ToUpper())
                       return Products[i];
                return null;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }

        public IEnumerable<ProductMaster> GetProducts()
        {
            return this.Products;
        }
        #endregion
        #region Strategy Master
        #region Strategy Status
        public IEnumerable<StrategyStatusMaster> GetStrategyStatusues()
        {
            return this.StrategyStatuses;
        }

        /// <summary>
        /// An unknown status id yields an empty string, while null is returned only after an
        /// exception.
        /// </summary>
        public string GetStrategyStatusueName(int statusID)
        {
            try
            {
                StrategyStatusMaster objstatusMaster = StrategyStatuses.Where(x => x.StatusID == statusID).FirstOrDefault();

                return (objstatusMaster == null ? System.String.Empty : objstatusMaster.StatusName);
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }
        #endregion

        #region Trade and Exchange

        /// <summary>
        /// Yields only active rows. The query is deferred, so it reflects the list as it is when
        /// the caller enumerates it.
        /// </summary>
        public IEnumerable<AssetExchangeDetail> GetAssetExchangeDetail()
        {
            return AssetExchangeDetails.Where(x=>x.IsActive==true);
        }

        public TradeMaster GetTradeMaster(int tradeID)
        {
            try
            {
                for (int i = 0; i < Trades.Count; i++)
                    if (Trades[i].TradeID == tradeID)
                        return Trades[i];

                return null;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }

        /// <summary>
        /// The short name is matched ignoring case. 0 means not found or failed, and
        /// GetCallStrategiesbyScripCode treats 0 as an unknown exchange.
        /// </summary>
        public int GetAssetExchangeID(string exchangeShortName)
        {
            try
            {
                AssetExchangeDetail ssetExg = this.AssetExchangeDetails.Where(x => x.ExchangeShortName.ToUpper() == exchangeShortName.ToUpper()).FirstOrDefault();

                if (ssetExg == null)
                    return 0;

                return ssetExg.ExchangeID;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return 0;
            }
        }

        /// <summary>
        /// Returns the ExchangeLong field of the matching row, or an empty string when there is no
        /// match or on failure.
        /// </summary>
        public string GetAssetExchangeName(int exchangeID)
        {
            try
            {
                AssetExchangeDetail ssetExg = this.AssetExchangeDetails.Where(x => x.ExchangeID == exchangeID).FirstOrDefault();

                if (ssetExg == null)
                    return string.Empty;

                return ssetExg.ExchangeLong;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return string.Empty;
            }
        }

        public IEnumerable<TradeMaster> GetTradeMaster()
        {
            return Trades;

        }

        /// <summary>
        /// Returns null both when no trade matches and when the lookup fails.
        /// </summary>
        public string GetTradeName(int tradeId)
        {
            try
            {
                TradeMaster trade = Trades.Where(x => x.TradeID == tradeId).FirstOrDefault();
                if (trade == null)
                    return null;

                return trade.TradeName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }
        /// <summary>
        /// Returns null when the strategy is missing. When the strategy exists, a trade with its
        /// TradeId must exist too, otherwise reading TradeName throws and, with no catch here, the
        /// exception reaches the caller.
        /// </summary>
        public string GetTradeNameByStrategyID(int strategyID)
        {

            StrategyMaster strategy = AllStrategy.Where(x => x.StrategyId == strategyID).FirstOrDefault();

            if (strategy != null)
                return Trades.Where(x => x.TradeID == strategy.TradeId).FirstOrDefault().TradeName;
            return null;
        }

        public IEnumerable<Asset> GetSegment()
        {

            try
            {
                // Projects each active row to an (AssetID, AssetName) Asset, one per exchange,
                // then applies Distinct. The query is deferred, so errors during enumeration
                // surface at the caller, outside this try.
                IEnumerable<Asset> assets = AssetExchangeDetails.Where(x => x.IsActive == true).Select(x => new Asset(x.AssetID, x.AssetName)).Distinct();

                return assets;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }
        public string GetSegmentName(int exchangeID)
        {
            try
            {
                // An exchange id with no row makes FirstOrDefault return null. The property access
                // then throws, and the catch turns that into an empty string.
                return AssetExchangeDetails.Where(ED => ED.ExchangeID == exchangeID).FirstOrDefault().AssetName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);
                return String.Empty;
            }
        }
        public int[] GetExchangeIDs(int assetID)
        {
            try
            {
                // Returns every exchange id for the asset, active or not, and an empty array when
                // none matches.
                return AssetExchangeDetails.Where(ED => ED.AssetID == assetID).Select(x => x.ExchangeID).ToArray();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }

        #endregion
        #region Strategy

        public IEnumerable<StrategyMaster> GetStrategy()
        {
            return this.AllStrategy;
        }

        public StrategyMaster GetStrategybyStrategyID(int strategyId)
        {
            return AllStrategy.Where(x => x.StrategyId == strategyId).FirstOrDefault();
        }

        public IEnumerable<StrategyMaster> GetStrategy(int tradeId, int productID)
        {
            return AllStrategy.Where(x => x.TradeId == tradeId && x.ProductId == productID);
        }

        public int GetMaxStrategyVersionbyProductID(int productId)
        {
            // Returns the highest StrategyVersion among the strategies of the product.
            return AllStrategy.Where(x => x.ProductId == productId).Max(x => x.StrategyVersion);
        }

        /// <summary>
        /// Returns null for an unknown exchange. Otherwise it adds every strategy whose id matches
        /// each call for the scrip, so two calls on the same strategy add that strategy twice.
        /// </summary>
        public IList<StrategyMaster> GetCallStrategiesbyScripCode(string exchangeShortName, int scripCode)
        {
            try
            {
                List<StrategyMaster> StrategiessMaster = new List<StrategyMaster>();
                int exchangeID = GetAssetExchangeID(exchangeShortName);
                if (exchangeID == 0)
                    return null;

                IEnumerable<StrategyCall> strCall = (from StrategyCall s in this.StrategyCalls
                                                     where s.ScripCode == scripCode && s.ExchangeId == exchangeID
                                                     select s);

                foreach (StrategyCall call in strCall)
                {
                    StrategiessMaster.AddRange(AllStrategy.Where(strategy => strategy.StrategyId == call.StrategyId));
                }

                return StrategiessMaster;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }

        }

        public IEnumerable<SubscribedStrategy> GetSubscribeStrategybyScripName(string exchangeShortName, string scripName)
        {
            try
            {
                int exchangeID = GetAssetExchangeID(exchangeShortName);
                // The name is wrapped in quotes and percent signs, so "ABC" becomes "'%ABC%'".
                // Only an AllowedScrips value equal to that exact string matches.
                scripName = "'%" + scripName + "%'";
                IEnumerable<Strategy> sstrategi = SubscriptionList.Where(x => x.ExchangeId == exchangeID && x.AllowedScrips== scripName);
                // Both queries are deferred, so filtering runs, and can throw, when the caller
                // enumerates the result, outside this try.
                IEnumerable<SubscribedStrategy> subscribedStrategies = sstrategi.Select(x => new SubscribedStrategy(x.StrategyId, x.StrategyName));

                return subscribedStrategies;
            }
            catch (Exception ex)
            {

                GeneralEvents.Reference.LogException("", ex);
                return null;
            }
        }
        #endregion
        #endregion

        #region Has Exchange Rights
        /// <summary>
        /// Returns the IsActive flag of the row matching the short name, ignoring case. It returns
        /// false when no row matches or the lookup fails.
        /// </summary>
        public bool HasExchangeRights(string exchangeShortName)
        {
            bool exchangeRights = false;
            try
            {
                AssetExchangeDetail exgDetail = AssetExchangeDetails.Where(x => x.ExchangeShortName.ToUpper() == exchangeShortName.ToUpper()).FirstOrDefault();
                if (exgDetail != null)
                    exchangeRights = exgDetail.IsActive;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.LogException("", ex);
            }
            return exchangeRights;
        }

        /// <summary>
        /// Filters on the given flag, so passing true gives the same rows as the parameterless
        /// overload.
        /// </summary>
        public IEnumerable<AssetExchangeDetail> GetAssetExchangeDetail(bool isActive)
        {
            return AssetExchangeDetails.Where(x => x.IsActive==isActive);
        }
        #endregion
    }
}
