/*
 * Keeps process-wide static collections of market-watch scrips in four lists (bullish, bearish,
 * bullish-reversal and bearish-reversal), a map from user-defined index names to scrip lists, and
 * a cache of RS data keyed by index. The Add overloads that take a list merge incoming scrips into
 * a shared list while holding a lock on that list. They match scrips on exchange plus scrip code
 * and join their ScripMF values. The two list-manipulation methods make a main list mirror a fresh
 * list. Static lookup methods read the RS cache, and instance methods on the single instance from
 * OBJBullBearScrips fill it; each fill rewrites the whole cache to a day-stamped file, which is
 * then zipped with WinZip AES encryption. DeSerializeRsData restores the cache from today's zip,
 * so it must run before lookups can find saved data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.Serialization;
using System.Windows.Threading;
using System.Windows.Media.Effects;
using System.Windows;
using Pelralix.TradeTiger.Global;
using System.Collections;
using Xceed.Zip;

namespace Pelralix.TradeTiger.Global
{
   /// <summary>
   /// The private constructor and the static instance make this a single-instance class; most state
   /// is static, and the instance exists to carry the file-name fields and the methods that save
   /// and load the RS cache.
   /// </summary>
   public class TradeCalc
   {
        /// <summary>
        /// Created eagerly during static initialization, so OBJBullBearScrips never returns null.
        /// </summary>
        private static TradeCalc _objBullBearScrips = new TradeCalc();
        /// <summary>
        /// Every caller shares these four lists; the merging Add overloads lock on the list object
        /// itself, so other code touching a list has to lock that same object to be excluded.
        /// </summary>
        private static List<MarketWatchItem> _BullishScrips = new List<MarketWatchItem>();
        private static List<MarketWatchItem> _BearishScrips = new List<MarketWatchItem>();
        private static List<MarketWatchItem> _BullishRevScrips = new List<MarketWatchItem>();
        private static List<MarketWatchItem> _BearishRevScrips = new List<MarketWatchItem>();
        /// <summary>
        /// Maps a user-defined index name to its scrip list; LoadUserDefDicForRS fills it and
        /// GetScripsFromIndex reads it.
        /// </summary>
        private static Dictionary<string,List<MarketWatchItem>> _dicForIndex = new Dictionary<string, List<MarketWatchItem>>();
        /// <summary>
        /// RS cache: the outer key is an index key, and each RSData holds a period list
        /// (RsiDataList) and a per-stock map (RsiSubDictionary) from a second key to a list of
        /// RSIDataSelective values. Serialize writes this content and DeSerializeRsData restores
        /// it.
        /// </summary>
        private static Dictionary<string, RSData> dicRSFromSaveFile = new Dictionary<string, RSData>();
        /// <summary>
        /// Sub-folder under Constants.ProgramPath that holds the serialized RS file and its zip; it
        /// is trimmed before use.
        /// </summary>
        string ProgramPath = "Data\\";
        /// <summary>
        /// Suffix placed after the ddMMyyyy day stamp in the file name, so each exchange day gets
        /// its own file.
        /// </summary>
        public string partFileName = "RSIData.ser";
        public string DicAllPeriodFileName = "DicAllPeriodValues.txt";
        private TradeCalc()
        {

        }

        public static TradeCalc OBJBullBearScrips
        {
            get
            {
                return _objBullBearScrips;
            }
        }
        /// <summary>
        /// Returns the live shared list, not a copy, so changes made by callers go straight into
        /// the shared state.
        /// </summary>
        public static List<MarketWatchItem> GetBullishScrip
        {
            get
            {
                return _BullishScrips;
            }
        }

        /// <summary>
        /// Call this before reloading the index map, because LoadUserDefDicForRS uses
        /// Dictionary.Add, which throws on a key that is already present.
        /// </summary>
        public static void ClearUserDefDicForRS()
        {
            _dicForIndex.Clear();
        }

        /// <summary>
        /// Registers one index name with its scrip list; the list object is stored as given, so
        /// later edits by the caller show up in GetScripsFromIndex.
        /// </summary>
        public static void LoadUserDefDicForRS(string key, List<MarketWatchItem> lstMarketWatchItems)
        {
            _dicForIndex.Add(key, lstMarketWatchItems);
        }

        /// <summary>
        /// Builds a new list of the keys on each call, so the result does not change when the map
        /// is edited later.
        /// </summary>
        public static List<string> GetuserDefinedIndexForRS
        {
            get
            {
                return _dicForIndex.Keys.ToList();
            }
        }

        /// <summary>
        /// For a known key, returns a new list of that index's scrips whose ScripExchange is one of
        /// the given exchanges, and calling with no exchanges yields an empty list. An unknown key
        /// yields null rather than an empty list, so callers must check for null.
        /// </summary>
        public static IEnumerable<MarketWatchItem> GetScripsFromIndex(string KeyName,params string[] exchange)
        {
            if (_dicForIndex.ContainsKey(KeyName))
                return _dicForIndex[KeyName].Where(item => exchange.Contains(item.ScripExchange)).ToList();
            else
                return null;
        }

        /// <summary>
        /// The Load methods append in bulk with no lock and no duplicate check, unlike the
        /// list-taking Add overloads, which merge.
        /// </summary>
        public static void LoadBullishScrips(List<MarketWatchItem> marketwatchItems)
        {
            _BullishScrips.AddRange(marketwatchItems);
        }

        public static void LoadBearishScrips(List<MarketWatchItem> marketwatchItems)
        {
            _BearishScrips.AddRange(marketwatchItems);
        }

        public static void LoadBullishReversalScrips(List<MarketWatchItem> marketwatchItems)
        {
            _BullishRevScrips.AddRange(marketwatchItems);
        }

        public static void LoadBearishReversalScrips(List<MarketWatchItem> marketwatchItems)
        {
            _BearishRevScrips.AddRange(marketwatchItems);
        }

        /// <summary>
        /// Appends one item with no duplicate check and no lock.
        /// </summary>
        public static void AddBullishScrip(MarketWatchItem marketwatchItem)
        {
                _BullishScrips.Add(marketwatchItem);
        }

        /// <summary>
        /// Merges a batch into the bullish list: a scrip that matches an existing entry on
        /// ScripExchange and ScrpCode is not added again, and only its ScripMF text is combined
        /// into the existing entry.
        /// </summary>
        public static void AddBullishScrip(List<MarketWatchItem> marketwatchItems)
        {
            try
            {
                lock (_BullishScrips)
                {
                    for (int i = 0; i < marketwatchItems.Count; i++)
                    {
                        // Turns a null ScripMF into an empty string, so the comparisons below and
                        // the joined text never carry null.
                        marketwatchItems[i].ScripMF = marketwatchItems[i].ScripMF == "" || marketwatchItems[i].ScripMF == null ? "" : marketwatchItems[i].ScripMF;
                        MarketWatchItem tempMarketItem = _BullishScrips.FirstOrDefault(item => item.ScripExchange == marketwatchItems[i].ScripExchange && item.ScrpCode == marketwatchItems[i].ScrpCode);
                        if (tempMarketItem != null)
                        {
                            // Example: an empty existing ScripMF with incoming "X" gives "X";
                            // existing "X" with incoming "Y" gives "X,Y"; existing "X" with
                            // incoming "X" stays "X".
                            if (String.IsNullOrEmpty(tempMarketItem.ScripMF))
                            {
                                tempMarketItem.ScripMF = marketwatchItems[i].ScripMF;
                            }
                            else if (tempMarketItem.ScripMF != marketwatchItems[i].ScripMF)
                            {
                                tempMarketItem.ScripMF = string.Format("{0},{1}", tempMarketItem.ScripMF, marketwatchItems[i].ScripMF);
                            }
                        }
                        else
                        {
                            // A new scrip is stored as the same object passed in, with its ScripMF
                            // already normalized.
                            _BullishScrips.Add(marketwatchItems[i]);
                        }
                    }


                }
            }
            catch (Exception ex)
            {
                // An exception stops the batch part-way; items already merged stay in the list and
                // the error is only logged.
                CLogger.Log(GeneralEvents.Reference, "AddBullishScrip-JITF", ex);
            }
        }

        public static List<MarketWatchItem> GetBearishScrip
        {
            get
            {
                return _BearishScrips;
            }
        }

        public static void AddBearishScrip(MarketWatchItem marketwatchItem)
        {
                _BearishScrips.Add(marketwatchItem);
        }
        /// <summary>
        /// Applies the same merge as the bullish overload to the bearish list, under that list's
        /// own lock.
        /// </summary>
        public static void AddBearishScrip(List<MarketWatchItem> marketwatchItems)
        {
            try
            {
                lock (_BearishScrips)
                {
                    for (int i = 0; i < marketwatchItems.Count; i++)
                    {
                        marketwatchItems[i].ScripMF = marketwatchItems[i].ScripMF == "" || marketwatchItems[i].ScripMF == null ? "" : marketwatchItems[i].ScripMF;
                        MarketWatchItem tempMarketItem = _BearishScrips.FirstOrDefault(item => item.ScripExchange == marketwatchItems[i].ScripExchange && item.ScrpCode == marketwatchItems[i].ScrpCode);
                        if (tempMarketItem != null)
                        {
                            if (String.IsNullOrEmpty(tempMarketItem.ScripMF))
                            {
                                tempMarketItem.ScripMF = marketwatchItems[i].ScripMF;
                            }
                            else if (tempMarketItem.ScripMF != marketwatchItems[i].ScripMF)
                            {
                                tempMarketItem.ScripMF = string.Format("{0},{1}", tempMarketItem.ScripMF, marketwatchItems[i].ScripMF);
                            }
                        }
                        else
                        {
                            _BearishScrips.Add(marketwatchItems[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "AddBullishScrip-JITF", ex);
            }
        }

        public static List<MarketWatchItem> GetBullishRevScrip
        {
            get
            {
                return _BullishRevScrips;
            }
        }

        public static void AddBullishRevScrip(MarketWatchItem marketwatchItem)
        {
                _BullishRevScrips.Add(marketwatchItem);
        }
        /// <summary>
        /// Applies the same merge as the bullish overload to the bullish-reversal list, under that
        /// list's own lock.
        /// </summary>
        public static void AddBullishRevScrip(List<MarketWatchItem> marketwatchItems)
        {
            try
            {
                lock (_BullishRevScrips)
                {
                    for (int i = 0; i < marketwatchItems.Count; i++)
                    {
                        marketwatchItems[i].ScripMF = marketwatchItems[i].ScripMF == "" || marketwatchItems[i].ScripMF == null ? "" : marketwatchItems[i].ScripMF;
                        MarketWatchItem tempMarketItem = _BullishRevScrips.FirstOrDefault(item => item.ScripExchange == marketwatchItems[i].ScripExchange && item.ScrpCode == marketwatchItems[i].ScrpCode);
                        if (tempMarketItem != null)
                        {
                            if (String.IsNullOrEmpty(tempMarketItem.ScripMF))
                            {
                                tempMarketItem.ScripMF = marketwatchItems[i].ScripMF;
                            }
                            else if (tempMarketItem.ScripMF != marketwatchItems[i].ScripMF)
                            {
                                tempMarketItem.ScripMF = string.Format("{0},{1}", tempMarketItem.ScripMF, marketwatchItems[i].ScripMF);
                            }
                        }
                        else
                        {
                            _BullishRevScrips.Add(marketwatchItems[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "AddBullishScrip-JITF", ex);
            }
        }
        public static List<MarketWatchItem> GetBearishRevScrip
        {
            get
            {
                return _BearishRevScrips;
            }
        }

        public static void AddBearishRevScrip(MarketWatchItem marketwatchItem)
        {
                _BearishRevScrips.Add(marketwatchItem);
        }
        /// <summary>
        /// Applies the same merge as the bullish overload to the bearish-reversal list, under that
        /// list's own lock.
        /// </summary>
        public static void AddBearishRevScrip(List<MarketWatchItem> marketwatchItems)
        {
            try
            {
                lock (_BearishRevScrips)
                {
                    for (int i = 0; i < marketwatchItems.Count; i++)
                    {
                        marketwatchItems[i].ScripMF = marketwatchItems[i].ScripMF == "" || marketwatchItems[i].ScripMF == null ? "" : marketwatchItems[i].ScripMF;
                        MarketWatchItem tempMarketItem = _BearishRevScrips.FirstOrDefault(item => item.ScripExchange == marketwatchItems[i].ScripExchange && item.ScrpCode == marketwatchItems[i].ScrpCode);
                        if (tempMarketItem != null)
                        {
                            if (String.IsNullOrEmpty(tempMarketItem.ScripMF))
                            {
                                tempMarketItem.ScripMF = marketwatchItems[i].ScripMF;
                            }
                            else if (tempMarketItem.ScripMF != marketwatchItems[i].ScripMF)
                            {
                                tempMarketItem.ScripMF = string.Format("{0},{1}", tempMarketItem.ScripMF, marketwatchItems[i].ScripMF);
                            }
                        }
                        else
                        {
                            _BearishRevScrips.Add(marketwatchItems[i]);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "AddBullishScrip-JITF", ex);
            }
        }
        /// <summary>
        /// Makes lstMain hold the same set of scrips as newList, keyed on ScripExchange and
        /// ScrpCode, while keeping the existing objects for scrips present in both. The method
        /// consumes newList: matched items are removed from it and whatever remains is appended.
        /// Example: lstMain [A, B] with newList [B', C] leaves lstMain [B, C] holding the old B,
        /// and leaves newList as [C].
        /// </summary>
        public void AddOrRemoveScripFromList(List<MarketWatchItem> newList, List<MarketWatchItem> lstMain)
        {
            try
            {
                // Only lstMain is locked; newList is changed without a lock.
                lock (lstMain)
                {
                    for (int i = 0; i < lstMain.Count; i++)
                    {
                        MarketWatchItem tempMarketWatchItem = newList.FirstOrDefault(k => k.ScripExchange == lstMain[i].ScripExchange && k.ScrpCode == lstMain[i].ScrpCode);
                     
                        if (tempMarketWatchItem != null)
                        {
                            // Removing the match leaves only scrips that are new to lstMain by the
                            // end of the loop; if newList holds two entries for the same scrip,
                            // only one is removed and the other is appended.
                            bool tranferRemove = newList.Remove(tempMarketWatchItem);
                        }
                        else
                        {
                            // Stepping i back after RemoveAt makes the loop examine the element
                            // that shifted into slot i; without it that element would be skipped.
                            lstMain.RemoveAt(i);
                            i--;
                        }
                    }
                    // After the loop newList holds only scrips absent from lstMain, and they are
                    // appended in their newList order.
                    if (newList.Count > 0)
                        lstMain.AddRange(newList);

                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, this, "Problem while comparing scrip with GetBullBear Indices-" + ex.ToString());
            }
        }

        /// <summary>
        /// Performs the same synchronization as AddOrRemoveScripFromList, but returns lstMain
        /// itself (the same list object, not a copy) on success, and null once an exception has
        /// been logged.
        /// </summary>
        public List<MarketWatchItem> GetItemsAfterManipulation(List<MarketWatchItem> newList, List<MarketWatchItem> lstMain)
        {
            try
            {
                lock (lstMain)
                {
                    for (int i = 0; i < lstMain.Count; i++)
                    {
                        MarketWatchItem tempMarketWatchItem = newList.FirstOrDefault(k => k.ScripExchange == lstMain[i].ScripExchange && k.ScrpCode == lstMain[i].ScrpCode);

                        if (tempMarketWatchItem != null)
                        {
                            bool tranferRemove = newList.Remove(tempMarketWatchItem);
                        }
                        else
                        {
                            lstMain.RemoveAt(i); 
                            i--; 
                        }
                    }
                    if (newList.Count > 0)
                        lstMain.AddRange(newList);

                }
                return lstMain;
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, this, "Problem while comparing scrip with GetBullBear Indices-" + ex.ToString());
                return null;
            }
        }
        #region RS data
        /// <summary>
        /// Refills the cache entry by entry instead of swapping the field, so the static field
        /// keeps pointing at the same dictionary. The cache is cleared before the copy starts, and
        /// any exception, including a null argument, is rethrown to the caller.
        /// </summary>
        private static void DeSerDic(Dictionary<string, RSData> dicDeser)
        {
            try
            {
                dicRSFromSaveFile.Clear();
                foreach (KeyValuePair<string, RSData> item in dicDeser)
                {
                    dicRSFromSaveFile.Add(item.Key, item.Value);
                }
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns true only when the key exists and its period list holds at least one item; a
        /// missing key gives false, and an exception is logged and also gives false.
        /// </summary>
        public static bool CheckIfPeriodDataExists(string key)
        {
            try
            {
                if (dicRSFromSaveFile.ContainsKey(key)) // Checking for Index Exists
                {
                    if (dicRSFromSaveFile[key].RsiDataList.Count > 0) // Index exists..Check data exists for period
                    {
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: CheckIfPeriodDataExists", ex);
            }
            return false;
        }

        /// <summary>
        /// Returns true only when the index key exists, its per-stock map is present and the list
        /// under Seckey is non-empty; every other path, including a logged exception, returns
        /// false.
        /// </summary>
        public static bool CheckIfTimePeriodForStockDataExists(string key, string Seckey)
        {
            try
            {
                RSData rsdataTemp = new RSData();
                List<RSIDataSelective> lstRSIDataSelective = new List<RSIDataSelective>();
                if (dicRSFromSaveFile.ContainsKey(key)) // Checking for Index Exists
                {
                    rsdataTemp = dicRSFromSaveFile[key];
                    if (rsdataTemp.RsiSubDictionary != null)
                    {
                        if (rsdataTemp.RsiSubDictionary.ContainsKey(Seckey)) // Index exists..Check data exists for Stock
                        {
                            if (rsdataTemp.RsiSubDictionary[Seckey].Count > 0) // Index exists..Check data exists for Stock
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: CheckIfTimePeriodForStockDataExists", ex);
            }
            return false;
        }

        /// <summary>
        /// Returns the stored list for the stock only when its length equals Count exactly. For
        /// example, Count 5 with 4 stored values returns null, as do a missing index, a missing map
        /// or a missing stock. The returned list is the one held in the cache, so changing it
        /// changes the cache.
        /// </summary>
        public static List<RSIDataSelective> CheckForAllPeriodStockDataExists(string IndexKey, string StockKey, int Count)
        {
            try
            {
                RSData rsdataTemp = new RSData();
                List<RSIDataSelective> lstRSIDataSelective = new List<RSIDataSelective>();
                if (dicRSFromSaveFile.ContainsKey(IndexKey)) // Checking for Index Exists
                {
                    rsdataTemp = dicRSFromSaveFile[IndexKey];
                    if (rsdataTemp.RsiSubDictionary != null)
                    {
                        if (rsdataTemp.RsiSubDictionary.ContainsKey(StockKey)) // Index exists..Check data exists for Stock
                        {
                            lstRSIDataSelective = rsdataTemp.RsiSubDictionary[StockKey];
                            if (lstRSIDataSelective.Count == Count) // Index exists..Check data exists for Stock
                            {
                                return lstRSIDataSelective;
                            }
                            else
                            {
                                return null;
                            }
                        }
                        else
                        {
                            return null;
                        }
                    }
                    else
                    {
                        return null;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: CheckIfTimePeriodForStockDataExists", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the cached period list for key when it has items; a missing key and an empty
        /// list both give null.
        /// </summary>
        public static List<RSIDataSelective> GetPeriodValueFromDic(string key)
        {
            try
            {
                RSData temp = null;

                if (dicRSFromSaveFile.TryGetValue(key, out temp))
                {
                    if (temp.RsiDataList.Count > 0)
                    {
                        return temp.RsiDataList;
                    }
                }
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: GetPeriodValueFromDic", ex);
            }
            return null;
        }

        /// <summary>
        /// Returns the per-stock list under key and SecKey only when it is non-empty; a missing
        /// level at any depth, or an empty list, returns null.
        /// </summary>
        public static List<RSIDataSelective> GetDataforTimePeriodFromDic(string key, string SecKey)
        {
            try
            {
                RSData rsdataTemp = new RSData();
                if (dicRSFromSaveFile.ContainsKey(key)) // Checking for Index Exists
                {
                    rsdataTemp = dicRSFromSaveFile[key];
                    if (rsdataTemp.RsiSubDictionary != null)
                    {
                        if (rsdataTemp.RsiSubDictionary.ContainsKey(SecKey))
                        {
                            List<RSIDataSelective> lstRSI = null; 
                            if (rsdataTemp.RsiSubDictionary.TryGetValue(SecKey, out lstRSI))
                            {
                                if (lstRSI.Count > 0)
                                {
                                    return lstRSI;
                                }
                            }
                            else
                                return null;
                        }
                    }
                }
                
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: GetDataforTimePeriodFromDic", ex);
            }
            return null;
        }

        /// <summary>
        /// Sets the period list for key, creating the RSData entry if needed and leaving any
        /// existing per-stock map untouched, then saves the whole cache. Save failures are logged
        /// inside Serialize and never reach this method.
        /// </summary>
        public void AddPeriodValuesToRsDictionary(string key, List<RSIDataSelective> lstPeriodValues)
        {
            try
            {
                if (dicRSFromSaveFile.ContainsKey(key))
                {
                    dicRSFromSaveFile[key].RsiDataList = lstPeriodValues; 
                }
                else
                {
                    RSData rs1 = new RSData();
                    rs1.RsiDataList = lstPeriodValues;
                    dicRSFromSaveFile.Add(key, rs1);
                }
                // Each update rewrites and re-zips the complete cache, so the cost of a call grows
                // with the size of the cache.
                this.Serialize(); 
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: AddPeriodValuesToRsDictionary", ex);
            } 
        }

        /// <summary>
        /// Stores lstScripValues under KeySecond in the per-stock map of key, creating the outer
        /// entry or the map when either is missing and replacing any list already there, then saves
        /// the whole cache.
        /// </summary>
        public void AddScripValuesToRsDictionary(string key, string KeySecond, List<RSIDataSelective> lstScripValues)
        {
            try
            {
                if (dicRSFromSaveFile.ContainsKey(key))
                {
                    // The first else pairs with the inner ContainsKey test and the second pairs
                    // with this null check on the map.
                    if (dicRSFromSaveFile[key].RsiSubDictionary != null)
                        if (dicRSFromSaveFile[key].RsiSubDictionary.ContainsKey(KeySecond))
                            dicRSFromSaveFile[key].RsiSubDictionary[KeySecond] = lstScripValues;
                        else
                            dicRSFromSaveFile[key].RsiSubDictionary.Add(KeySecond, lstScripValues);
                    else
                    {
                        dicRSFromSaveFile[key].RsiSubDictionary = new Dictionary<string, List<RSIDataSelective>>();
                        dicRSFromSaveFile[key].RsiSubDictionary.Add(KeySecond, lstScripValues);
                    }
                }
                else
                {
                    RSData rs1 = new RSData();
                    rs1.RsiSubDictionary = new Dictionary<string, List<RSIDataSelective>>();
                    rs1.RsiSubDictionary.Add(KeySecond, lstScripValues);
                    dicRSFromSaveFile.Add(key, rs1);
                }
                this.Serialize(); 
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: AddScripValuesToRsDictionary", ex);
            } 
        }
        /// <summary>
        /// Clears only the in-memory cache; the saved zip stays until a later Serialize runs with
        /// the cache empty.
        /// </summary>
        public static void ClearDictionary()
        {
            try
            {
                dicRSFromSaveFile.Clear();
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, "TradeCalc: ClearDictionary", ex);
            } 
        }

        /// <summary>
        /// Loads today's RS cache. The file name is built from Constants.ProgramPath, the data
        /// folder, the exchange date as ddMMyyyy and partFileName, ending in .SerD; the zip beside
        /// it has the same stem ending in .zip.
        /// </summary>
        public void DeSerializeRsData()
        {
            try
            {
                string fileName1 = string.Concat(new string[] { Constants.ProgramPath, "\\", ProgramPath.Trim(), "\\", Constants.ExchangeTime.ToString("ddMMyyyy"), partFileName, ".SerD" });
                // Without today's zip nothing is loaded and the current cache is left as it is, so
                // files from other days are never read.
                if (!File.Exists(fileName1.Replace(".SerD", ".zip")))
                {
                    return;
                }
                bool renameFile = false;
                // The zip name is handed to FileRenamer along with its folder and a ".Decompress"
                // tag; loading below continues only if the plain .SerD file exists after this
                // call.
                renameFile = FileUtilities.FileRenamer.GetInstance().AddFileInfo(Path.GetFileNameWithoutExtension(fileName1) + ".zip",
                            Path.GetDirectoryName(fileName1), string.Empty, ".Decompress"); 
                if (File.Exists(fileName1))
                {
                    using (Stream deSerializationStream = new FileStream(fileName1, FileMode.Open, FileAccess.Read))
                    {
                        // Reads the stream as a Dictionary<string, RSData> with
                        // DataContractSerializer and copies it into the cache through DeSerDic.
                        DeSerDic((Dictionary<string, RSData>)new DataContractSerializer(typeof(Dictionary<string, RSData>)).ReadObject(deSerializationStream));
                        deSerializationStream.Close();
                        // Deletes the plain .SerD file after reading, which leaves only the zip on
                        // disk.
                        File.Delete(fileName1);
                    }
                }
            }
            catch (ArgumentNullException e1)
            {
                CLogger.Log(GeneralEvents.Reference, this, "TradeCalc: DeSerializeRsData - File path given is null or Empty" + e1.Message);
            }
            catch (System.Security.SecurityException e2)
            {
                CLogger.Log(GeneralEvents.Reference, this, "TradeCalc: DeSerializeRsData - Security exception - you don't have persmission to access file" + e2.Message);
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, this, "TradeCalc: DeSerializeRsData - Security exception - you don't have persmission to access file" + ex.Message);
            }
        }
        /// <summary>
        /// Writes the whole cache to today's .SerD file, zips it and removes the plain file; with
        /// an empty cache it only removes today's zip.
        /// </summary>
        public void Serialize()
        {
            try
            {
                // CreateDirectory returns the folder whether or not it already existed.
                DirectoryInfo di = Directory.CreateDirectory(string.Concat(Constants.ProgramPath, "\\", ProgramPath.Trim()));
                if (!di.Exists)
                {
                    di.Create();
                }
                var fileName = string.Concat(new string[] { Constants.ProgramPath, "\\", ProgramPath.Trim(), "\\", Constants.ExchangeTime.ToString("ddMMyyyy"), partFileName, ".SerD" });
                // If the dictionary is empty, the existing zip for today is deleted and no new zip
                // follows, so an empty cache also removes the saved file.
                FileInfo[] fileInfo = di.GetFiles();
                for (int i = 0; i < fileInfo.Length; i++)
                {
                    if (dicRSFromSaveFile.Count == 0 && fileInfo[i].Name == Path.GetFileName(fileName).Replace(".SerD", ".zip"))

                        File.Delete(fileInfo[i].FullName);
                }
                var savefileName = string.Empty;
                if (dicRSFromSaveFile.Count > 0)
                {
                    // fileName already ends in .SerD, so ChangeExtension leaves the path
                    // unchanged, and FileMode.Create overwrites a leftover plain file.
                    using (Stream serializationStream = new FileStream(Path.ChangeExtension(fileName, ".SerD"), FileMode.Create, FileAccess.Write))
                    {
                        new DataContractSerializer(typeof(Dictionary<string, RSData>)).WriteObject(serializationStream, dicRSFromSaveFile);
                        serializationStream.Close();
                    }
                    savefileName = fileName;
                    if (File.Exists(savefileName))
                    {
                        string zipName = savefileName.Replace(".SerD", ".zip");
                        // The archive is built under a .tmp name first, so the existing zip is
                        // replaced only once a new archive exists; a .tmp left over from an
                        // earlier run is deleted before zipping.
                        string tempZipName = zipName + ".tmp";
                        if (File.Exists(tempZipName))
                            File.Delete(tempZipName);
                        // Passes the .SerD file to FileUtilities.File.CreateZipFile with a
                        // character-array key and WinZip AES encryption.
                        FileUtilities.File.CreateZipFile(
                            tempZipName,
                            savefileName, string.Empty, false, "ZIP_PASSWORD_PLACEHOLDER".ToCharArray(), EncryptionMethod.WinZipAes);
                        // The plain file is deleted once CreateZipFile returns; if no .tmp was
                        // produced, the previous zip, if any, stays in place.
                        File.Delete(savefileName);
                        if (File.Exists(tempZipName))
                        {
                            // File.Move here does not overwrite an existing target, so the old zip
                            // is deleted first.
                            if (File.Exists(zipName))
                                File.Delete(zipName);
                            File.Move(tempZipName, zipName);
                        }
                    }
                }
            }
            catch (ArgumentNullException e6)
            {
                CLogger.Log(GeneralEvents.Reference, this, "TradeCalc: Serialize - File path given is null or Empty" + e6.Message);
            }
            catch (System.Security.SecurityException e11)
            {
                CLogger.Log(GeneralEvents.Reference, this, "TradeCalc: Serialize - Security exception - you don't have persmission to access file" + e11.Message);
            }
            catch (Exception ex)
            {
                CLogger.Log(GeneralEvents.Reference, this, "TradeCalc: Serialize - Security exception - you don't have persmission to access file" + ex.Message);
            }
        }
        #endregion
    }
}
