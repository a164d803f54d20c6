/*
 * Parses caret- and pipe-delimited master-data messages into the in-memory lookup lists of
 * StockViewCoreData, answers id-to-name lookups from those lists, and writes the lists to the
 * user-defined stock view folder through Serializer. AddStockViewCoreData sends each message, by
 * its leading kind, to one Add method, and after every seventh parsed message it saves seven
 * collections, reloads the dashboard and raises OnStockViewCoreCompleted. Scrip master and news
 * colour keyword batches are merged record by record using a version and an active flag. Price
 * deltas update the dashboards in _library and recompute their ranks. A null batch acts as the end
 * marker on the core data and scrip master paths, and most methods log exceptions through
 * GeneralEvents instead of throwing them.
 */
using Pelralix.TradeTiger.Global;
using Pelralix.TradeTiger.Tools;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading;
using System.Windows.Threading;

namespace Pelralix.TradeTiger.StockBoard
{
    public partial class StockViewCoreData : Notifier, IDisposable
    {

        #region Handle Which Officescrip message request....
        /// <summary>
        /// Drops the entry for transcode from _subscriptionMap. An unknown transcode is ignored, so
        /// calling this twice for the same code has no further effect.
        /// </summary>
        public void ProcessStockRequest(int transcode)
        {
            try
            {
                if (_subscriptionMap.ContainsKey(transcode))
                {
                    _subscriptionMap.Remove(transcode);
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }

        /// <summary>
        /// Returns true only while _subscriptionMap holds an entry for transcode, so the result
        /// turns false once ProcessStockRequest has removed that entry. The value found is
        /// discarded, and the method returns false when the lookup throws.
        /// </summary>
        public bool IsStockRequestSend(int transcode, List<string> responseData)
        {
            try
            {
                List<string> data = null;
                return _subscriptionMap.TryGetValue(transcode, out data);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
            return false;
        }
        #endregion
        #region Attributes....
        /// <summary>
        /// Reads the folder path from FoldersPath on every access, so a change to the configured
        /// folder is seen at once.
        /// </summary>
        private static string StockViewPath
        {
            get
            {
                return FoldersPath.Reference.StockViewsUserDefinedFolderPath;
            }
        }
        #endregion

        #region VIEW....
        #endregion
        #region StockExchange........
        /// <summary>
        /// Returns the ExchangeName of the first _stockExchangeMaster entry whose ExchangeId equals
        /// id. It returns null when nothing matches or when the query throws, for example while the
        /// list is null. The Where query is enumerated twice, once by Count and once by ElementAt,
        /// and with duplicate ids the first entry in list order wins.
        /// </summary>
        internal string GetStockExchangeFromStockExchangeId(int id)
        {
            try
            {
                var templst = _stockExchangeMaster.Where(item => item.ExchangeId == id);
                // An empty match returns null rather than throwing, so callers must handle a
                // missing name.
                if (templst.Count() == 0)
                {
                    return null;
                }
                return templst.ElementAt(0).ExchangeName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }
        #endregion
        #region News Type....
        /// <summary>
        /// Uses the same first-match lookup over _newstypeList. Id 0 resolves to "ALL" because
        /// AddNewsTypeMaster inserts that entry ahead of the server records, and a server record
        /// with id 0 would come later and be shadowed.
        /// </summary>
        internal string GetNewsTypeFromNewsTypeId(int newsTypeId)
        {
            try
            {
                var templst = _newstypeList.Where(item => item.NewsTypeId == newsTypeId);
                if (templst.Count() == 0)
                {
                    return null;
                }
                return templst.ElementAt(0).NewsTypeName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }
        #endregion
        #region StockRecoType...
        /// <summary>
        /// Maps a recommendation type id to the RecoName in _stockRecoTypeList, which
        /// AddStockRecoMapping fills. Returns null for an unknown id or on error, and the third
        /// field of each mapping is not consulted here.
        /// </summary>
        internal string GetStockRecoTypeFromStockRecoTypeId(int stockRecommendation)
        {
            try
            {
                var templst = _stockRecoTypeList.Where(item => item.RecoTypeId == stockRecommendation);
                if (templst.Count() == 0)
                {
                    return null;
                }
                return templst.ElementAt(0).RecoName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }
        #endregion
        /// <summary>
        /// Wraps _newstypeList in a ReadOnlyCollection, which is a view rather than a copy. A later
        /// Clear and refill by AddNewsTypeMaster therefore shows through to anyone holding the
        /// returned object, including the leading "ALL" entry. A null list makes the constructor
        /// throw, and that is logged and turned into a null result.
        /// </summary>
        public ReadOnlyCollection<NewsTypeMaster> GetNewsType()
        {
            try
            {
                return new ReadOnlyCollection<NewsTypeMaster>(_newstypeList);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }
        /// <summary>
        /// Uses the same read-only wrapper over _trendList, so callers see each refill by
        /// AddTrendMaster live but cannot add or remove entries themselves.
        /// </summary>
        internal ReadOnlyCollection<TrendMaster> GetTrends()
        {
            try
            {
                return new ReadOnlyCollection<TrendMaster>(_trendList);
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }
        #region getting trend master
        /// <summary>
        /// Looks up a TrendId from a trend name using case-sensitive ordinal string Equals. Entries
        /// with a null TrendName are skipped, so Equals is never called on null. Returns 0 when no
        /// name matches and on error. Example: with entries (4, "Up") and (5, "Down"), "Down" gives
        /// 5 and "down" gives 0.
        /// </summary>
        internal int GetTrendHeaderIdFromTrendValue(string trendValue)
        {
            try
            {
                var templst = _trendList.Where(item => item.TrendName != null && item.TrendName.Equals(trendValue));
                if (templst.Count() == 0)
                {
                    return 0;
                }
                return templst.ElementAt(0).TrendId;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return 0;
            }
        }
        /// <summary>
        /// Looks up a TrendName from a TrendId, the reverse of GetTrendHeaderIdFromTrendValue, and
        /// returns null when the id is absent. The parameter carries an id despite its name.
        /// </summary>
        internal string GetTrendValueFromTrendId(int trendValue)
        {
            try
            {
                var templst = _trendList.Where(item => item.TrendId == trendValue);
                if (templst.Count() == 0)
                {
                    return null;
                }
                return templst.ElementAt(0).TrendName;
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
                return null;
            }
        }
        #endregion
        #region ViewMaster...
        /// <summary>
        /// Replaces the contents of _viewList with the records of one ViewMaster message. Each
        /// record is "id|name", so "3|Growth" becomes ViewMaster(3, "Growth"). The list is cleared
        /// in place rather than replaced, so references handed out earlier see the new contents. A
        /// record without a '|' or with a non-numeric id throws, and the catch logs it with only
        /// the earlier records loaded.
        /// </summary>
        private void AddViewMaster(string[] data)
        {
            try
            {
                if (_viewList != null)
                {
                    _viewList.Clear();
                }
                for (int i = 0; i < data.Length; i++)
                {
                    string[] value = data[i].Split('|');
                    _viewList.Add(new ViewMaster(Convert.ToInt32(value[0]), value[1]));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }


        #endregion

        #region NewsTypeMaster...
        /// <summary>
        /// Rebuilds _newstypeList from "id|name" records and always puts NewsTypeMaster(0, "ALL")
        /// first. Index 0 therefore holds that entry even when data is empty.
        /// </summary>
        private void AddNewsTypeMaster(string[] data)
        {
            try
            {
                if (_newstypeList != null)
                {
                    _newstypeList.Clear();
                }
                // The "ALL" entry is added before parsing starts, so a failure part-way still
                // leaves it in place along with the records that parsed.
                _newstypeList.Add(new NewsTypeMaster(0, "ALL"));
                for (int i = 0; i < data.Length; i++)
                {
                    string[] value = data[i].Split('|');
                    _newstypeList.Add(new NewsTypeMaster(Convert.ToInt32(value[0]), value[1]));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }


        #endregion

        #region Trendmaster...........

        /// <summary>
        /// Rebuilds _trendList from "id|name" records in arrival order. Duplicate ids or names are
        /// kept, and the first one wins in both trend lookups.
        /// </summary>
        private void AddTrendMaster(string[] data)
        {
            try
            {
                if (_trendList != null)
                {
                    _trendList.Clear();
                }
                for (int i = 0; i < data.Length; i++)
                {
                    string[] value = data[i].Split('|');
                    _trendList.Add(new TrendMaster(Convert.ToInt32(value[0]), value[1]));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }


        #endregion

        #region FinancialHeader.........
        /// <summary>
        /// Parses six '|' fields per header: name, display order, the ShowStockViewCore value,
        /// alias, financial category and trend type. DisplayOrder and TrendType go through
        /// Convert.ToByte, so values outside 0 to 255 throw OverflowException and abort the rest of
        /// the message. After sorting, LoadStockViewDashBoard runs, and a failure before that point
        /// skips the reload.
        /// </summary>
        private void AddFinancialHeaders(string[] data)
        {
            try
            {
                if (FinancialViewHeadersList != null)
                {
                    FinancialViewHeadersList.Clear();
                }
                for (int i = 0; i < data.Length; i++)
                {
                    string[] value = data[i].Split('|');
                    FinancialViewHeaders objHeader = new FinancialViewHeaders();
                    objHeader.HeaderName = value[0];
                    // Parsing as Int32 first and then narrowing means "12" and "+12" both work,
                    // but "12.0" throws FormatException.
                    objHeader.DisplayOrder = Convert.ToByte(Convert.ToInt32(value[1]));
                    objHeader.ShowStockViewCore = Convert.ToInt32(value[2]);
                    objHeader.AliasName = value[3];
                    objHeader.FinancialCategory = Convert.ToInt32(value[4]);
                    objHeader.TrendType = Convert.ToByte(Convert.ToInt32(value[5]));
                    FinancialViewHeadersList.Add(objHeader);
                }
                // Headers are re-sorted by DisplayOrder before the dashboard is loaded, so the
                // server can send them in any order. OrderBy is stable, so rows with equal indexes
                // keep their arrival order.
                FinancialViewHeadersList = FinancialViewHeadersList.OrderBy(item => item.DisplayOrder).ToList();
                // The reload runs only after the property points at the sorted copy. Any reference
                // to the previous list taken before this call keeps the cleared and refilled but
                // unsorted contents.
                LoadStockViewDashBoard();
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, exception.GetFullException());
            }
        }
        #endregion
        #region 202055....
        /// <summary>
        /// Rebuilds _stockRecoTypeList from "id|name|value" records, with the first and third
        /// fields parsed as Int32 into StockRecoTypeMapping. Any bad field aborts the remaining
        /// records after the catch logs it.
        /// </summary>
        private void AddStockRecoMapping(string[] data)
        {
            try
            {
                if (_stockRecoTypeList != null)
                {
                    _stockRecoTypeList.Clear();
                }
                for (int i = 0; i < data.Length; i++)
                {
                    string[] value = data[i].Split('|');
                    _stockRecoTypeList.Add(new StockRecoTypeMapping(Convert.ToInt32(value[0]), value[1], Convert.ToInt32(value[2])));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }
        #endregion
        #region 202056....
        /// <summary>
        /// Rebuilds _stockExchangeMaster from three-field records. Only the first field is numeric
        /// and the other two are stored as given, so the record "1|X|Y" gives
        /// StockExchangeMaster(1, "X", "Y").
        /// </summary>
        private void AddStockExchange(string[] data)
        {
            try
            {
                if (_stockExchangeMaster != null)
                {
                    _stockExchangeMaster.Clear();
                }
                for (int i = 0; i < data.Length; i++)
                {
                    string[] value = data[i].Split('|');
                    _stockExchangeMaster.Add(new StockExchangeMaster(Convert.ToInt32(value[0]), value[1], value[2]));
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }
        #endregion
        #region .............Data Archival
        /// <summary>
        /// Clears the cached files and in-memory state and resets request counts, then notifies the
        /// OnStockViewNewsUpdate listener with null. The dashboard-shown flag is cleared first, so nothing renders
        /// half-reset data.
        /// </summary>
        public void InitiateStockViewDataArchival()
        {
            // clear all data here
            Constants.IsShowStockViewDashBoard = false;
            // The files are cleared first, then the scrip list and the request counts. Only
            // _scripList is cleared here; the master lists filled by the Add methods stay in
            // memory until their next message arrives.
            ClearAllStockViewFilesFromDirectory();
            _scripList.Clear();
            ResetDataValueRequestSendCount();
            if (OnStockViewNewsUpdate != null)
            {
                OnStockViewNewsUpdate(null);
            }
        }


        /// <summary>
        /// Handles one core master-data message of the form "Kind^payload", where Kind is the name
        /// of an eStockViewCore member and the payload holds records split by
        /// Constants.RecordDelimiter. A null message is the end marker: it raises
        /// OnStockViewCoreCompleted with DataUpdationTimeStamp and returns without touching the
        /// lists or the counter. Every seventh message that parses saves the collections and
        /// reloads the dashboard.
        /// </summary>
        public void AddStockViewCoreData(string data)
        {

            try
            {
                // Completion is signalled here even when fewer than seven messages arrived.
                // Listeners can therefore receive it twice in one cycle: once at the seventh
                // message and once at the marker.
                if (data == null)
                {
                    if (OnStockViewCoreCompleted != null)
                    {
                        OnStockViewCoreCompleted.Invoke(Constants.TradeRequestTranCode.DataUpdationTimeStamp);
                    }
                    if (GeneralEvents.Reference.IsLog)
                    {
                        GeneralEvents.Reference.GeneralLog(Constants.Log_Debug, null, "A190");
                    }
                    return;
                }
                // Parsing, the counter and the saving all run under one lock. Two callers of this
                // method therefore cannot interleave one message's Clear with another's Add, or
                // both reach the save for the same count.
                lock (di)
                {
                    // Only dataArray[0] and dataArray[1] are read, and any text after a second '^'
                    // is ignored. A message with no '^' throws IndexOutOfRangeException in every
                    // case, because every case reads the payload.
                    string[] dataArray = data.Split('^');
                    // Enum.Parse here is case-sensitive and also accepts a numeric string. An
                    // unknown name throws ArgumentException, which is caught below, and that
                    // message then does not count toward the seven. A parsed value with no
                    // matching case falls through and does count.
                    switch ((eStockViewCore) Enum.Parse(typeof (eStockViewCore), dataArray[0]))
                    {
                        case eStockViewCore.CoreVersion:
                            // Stores the payload number as the cycle value under the
                            // DataUpdationTimeStamp key, adding the key the first time and
                            // overwriting it afterwards. For example, "42|" is trimmed to "42" and
                            // stored as 42. A non-numeric payload throws before the counter moves.
                            if (_coreCallCycleRef.ContainsKey(Constants.TradeRequestTranCode.DataUpdationTimeStamp))
                            {
                                _coreCallCycleRef[Constants.TradeRequestTranCode.DataUpdationTimeStamp] =
                                    Convert.ToInt32(dataArray[1].TrimEnd('|'));
                            } else
                            {
                                _coreCallCycleRef.Add(Constants.TradeRequestTranCode.DataUpdationTimeStamp,
                                              Convert.ToInt32(dataArray[1].TrimEnd('|')));
                            }
                            break;

                        case eStockViewCore.ViewMaster:
                            // RemoveEmptyEntries drops empty records, so a trailing delimiter adds
                            // nothing. An empty payload gives zero records, which still clears the
                            // target list.
                            AddViewMaster(dataArray[1].Split(Constants.RecordDelimiter,
                                                             StringSplitOptions.RemoveEmptyEntries));
                            break;

                        case eStockViewCore.NewsTypeMaster:
                            // With zero records, the news type list ends up holding just the "ALL"
                            // entry.
                            AddNewsTypeMaster(dataArray[1].Split(Constants.RecordDelimiter,
                                                                 StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case eStockViewCore.TrendMaster:
                            AddTrendMaster(dataArray[1].Split(Constants.RecordDelimiter,
                                                              StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case eStockViewCore.FinancialHeaders:
                            // Header messages trigger a dashboard reload of their own inside
                            // AddFinancialHeaders, in addition to the reload after the seventh
                            // message.
                            AddFinancialHeaders(dataArray[1].Split(Constants.RecordDelimiter,
                                                                   StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case eStockViewCore.StockRecoMapping:
                            AddStockRecoMapping(dataArray[1].Split(Constants.RecordDelimiter,
                                                                   StringSplitOptions.RemoveEmptyEntries));
                            break;
                        case eStockViewCore.StockExchange:
                            AddStockExchange(dataArray[1].Split(Constants.RecordDelimiter,
                                                                StringSplitOptions.RemoveEmptyEntries));
                            break;
                    }
                    // The counter moves even when the Add method failed, because each Add method
                    // logs its own exceptions. A cycle of seven therefore counts messages rather
                    // than successful loads, and it does not check that each kind arrived once.
                    fn++;
                    // Example: ViewMaster, NewsTypeMaster, TrendMaster, FinancialHeaders,
                    // StockRecoMapping, StockExchange and CoreVersion arriving in any order bring
                    // the count to 7 on the last one. That message resets the count to 0 and
                    // triggers the save.
                    if (fn >= 7)
                    {
                        fn = 0;
                        // Each collection is written to the same folder. Each Serialize result
                        // replaces the previous one in isSucccess and nothing branches on it, so a
                        // failed write does not stop the later ones.
                        bool isSucccess = Serializer.Serialize(_coreCallCycleRef,
                                                               FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        isSucccess = Serializer.Serialize(_viewList,
                                                          FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        isSucccess = Serializer.Serialize(_newstypeList,
                                                          FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        isSucccess = Serializer.Serialize(_trendList,
                                                          FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        isSucccess = Serializer.Serialize(FinancialViewHeadersList,
                                                          FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        isSucccess = Serializer.Serialize(_stockRecoTypeList,
                                                          FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        isSucccess = Serializer.Serialize(_stockExchangeMaster,
                                                          FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                        // The reload happens only after all seven writes, and completion is raised
                        // after the reload. Listeners on OnStockViewCoreCompleted therefore run
                        // after both have been made.
                        LoadStockViewDashBoard();
                        if (OnStockViewCoreCompleted != null)
                        {
                            OnStockViewCoreCompleted.Invoke(Constants.TradeRequestTranCode.DataUpdationTimeStamp);
                        }
                        if (GeneralEvents.Reference.IsLog)
                        {
                            GeneralEvents.Reference.GeneralLog(Constants.Log_Debug, null, "C540");
                        }
                    }
                }
            }
            catch (Exception exception)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, exception.GetFullException());
            }
        }
        #endregion
        #region Update Latest StockView DashBoard
        /// <summary>
        /// Applies a batch of "tranCode|price" records to the dashboards in _library. When _library
        /// is empty, the whole batch is serialized to the folder instead. Otherwise each price is
        /// divided by 10,000,000 and set on the first dashboard with that TranCode, ranks are
        /// recomputed and the delta events fire.
        /// </summary>
        public void AddUpdateDeltaValues(List<string> lstData)
        {
            try
            {
                bool IsCalDelta = false;
                StockViewDashBoard Objdb = null;
                if (_library.Count > 0)
                {
                    lock (_library)
                    {
                        // The threshold counts the dashboards in subscribed mode at the start of
                        // the batch. With 50 or more, this batch also sets
                        // IsShowStockViewDashBoard and raises OnDeltaValuesCompleted after the
                        // pause below.
                        if (_library.Where(_ => _.DashboardInSubscribedMode).Count() >= 50)
                        {
                            IsCalDelta = true;
                        }
                        for (int i = 0; i < lstData.Count; i++)
                        {
                            int tranCode = 0;
                            string[] value = lstData[i].Split('|');
                            tranCode = Convert.ToInt32(value[0]);
                            // decimal.Parse uses the current culture. For example, "250000000"
                            // becomes 25 and "123456789" becomes 12.3456789, since decimal
                            // division keeps that fraction exactly.
                            decimal CMPPRICE = (decimal.Parse(value[1])) / 10000000;
                            // A tranCode with no dashboard is ignored. A malformed record throws
                            // and ends the batch once the lock is released, and the ranking and
                            // all events are skipped.
                            Objdb = _library.FirstOrDefault(item => item.TranCode == tranCode);
                            if (Objdb != null)
                            {
                                // Only CMPPrice changes per record. MarketCap, which the ranking
                                // uses, is not touched here, so ranks move only when MarketCap has
                                // changed elsewhere.
                                Objdb.CMPPrice = CMPPRICE;
                            }
                        }
                        // Ranks are recomputed over every dashboard after each batch, highest
                        // MarketCap first. With MarketCap values 900, 500 and 700, the ranks become 1, 3
                        // and 2. Ties keep their list order because OrderByDescending is a stable
                        // sort.
                        var templst = _library.OrderByDescending(item => item.MarketCap); int count = 1;
                        foreach (var item in templst)
                        {
                            item.Rank = count++;
                        }
                    }
                    // This branch runs outside the lock on _library, so the one-second sleep blocks only
                    // the calling thread, not other writers to _library. The flag is set before the OnDeltaValuesCompleted
                    // callback fires, so handlers see the dashboard as showable.
                    if (IsCalDelta)
                    {
                        Thread.Sleep(1000);
                        Constants.IsShowStockViewDashBoard = true;
                        IsCalDelta = false;
                        if (OnDeltaValuesCompleted != null)
                        {
                            OnDeltaValuesCompleted();
                        }
                    }
                    // These two events fire on every call with a non-empty _library, whether or
                    // not the threshold was reached. When it was reached, they fire after
                    // OnDeltaValuesCompleted.
                    if (OnDeltaCalculated != null)
                    {
                        OnDeltaCalculated();
                    }
                    if (OnOnSendStockViewSubscriptionRequest != null)
                    {
                        OnOnSendStockViewSubscriptionRequest();
                    }
                }
                else
                {
                    // With no dashboards yet, the raw records are written out instead of being
                    // applied, and nothing is ranked or raised.
                    Serializer.Serialize(lstData,
                                         FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                }
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }
        #endregion
        #region StockViewScripMaster..........
        /// <summary>
        /// Merges a batch of scrip master records into _scripmaster, keyed by NSESymbol. Each
        /// record has at least seven '|' fields: NSE scrip code, BSE scrip code, NSE symbol,
        /// company name, ISIN, version and an active flag. A null batch is the end marker and runs
        /// the completion, holdings merge and master-data event, then returns. A non-null batch
        /// runs the same three steps after saving _scripmaster.
        /// </summary>
        public void AddStockViewScripMasterData(List<string> data)
        {
            try
            {
                if (data == null)
                {
                    if (OnStockViewCoreCompleted != null)
                    {
                        OnStockViewCoreCompleted.Invoke(Constants.TradeRequestTranCode.StockViewScripMaster);
                    }
                    // Holdings are merged only when _customerScripHolding is non-null and
                    // non-empty, and the master-data event fires in either case.
                    if (_customerScripHolding != null)
                    {
                        if (_customerScripHolding.Count > 0)
                        {
                            MergeScripHolding();
                        }
                    }
                    FireStockViewScripMasterDataEvent();
                    if (GeneralEvents.Reference.IsLog)
                    {
                        GeneralEvents.Reference.GeneralLog(Constants.Log_Debug, null, "A545");
                    }
                    return;
                }

                StockViewScrip scrip = null;
                List<StockViewScrip> lstViewScrips = new List<StockViewScrip>();
                // The merge holds only the lock on _scripmaster, and the logging, saving and
                // events after it run without that lock.
                lock (_scripmaster)
                {
                    int maxBSEVersion = 0;
                    int maxNSEVersion = 0;
                    for (int i = 0; i < data.Count; i++)
                    {
                        string[] value = data[i].Split('|');
                        string symbol = value[2];
                        // The flag is parsed as an integer, so "0" means inactive and any other
                        // number means active; "true" would throw FormatException.
                        Boolean IsActive = (Convert.ToBoolean(int.Parse(value[6])));
                        int LatestVersion = Convert.ToInt32(value[5]);
                        // Matching uses NSESymbol with the case-sensitive == operator, and the
                        // first match wins. Scrip codes are not used to find an existing entry.
                        scrip = _scripmaster.FirstOrDefault(item => item != null && item.NSESymbol == symbol);
                        if (IsActive)
                        {
                            if (scrip == null)
                            {
                                scrip = new StockViewScrip();
                            }
                            int ScripCode = Convert.ToInt32(value[0]);
                            // When a known symbol arrives with a different NSE code and its stored
                            // code is positive, ActivateIsDashBoard is queued with the old and new
                            // codes before the code is overwritten. Example: a stored code of 500
                            // and an incoming 700 queue ActivateIsDashBoard(500, 700). A stored
                            // code of 0 or less skips this step.
                            if (scrip.NseScripcode > 0)
                            {
                                if (scrip.NseScripcode != ScripCode)
                                {
                                    int oldCode = scrip.NseScripcode;
                                    ActivateIsDashBoard(oldCode, ScripCode);
                                }
                            }
                            // Every field is overwritten from the record, so the incoming names
                            // and version replace the stored ones even when the incoming version
                            // is lower.
                            scrip.NseScripcode = ScripCode;
                            scrip.BseScripCode = Convert.ToInt32(value[1]);
                            scrip.NSESymbol = value[2];
                            scrip.CompanyName = value[3];
                            scrip.ISINCode = value[4];
                            scrip.UpdateVersion = LatestVersion;
                            scrip.IsActive = IsActive;
                            _scripmaster.Add(scrip);
                            // As the code uses them, maxBSEVersion collects the highest version
                            // among active records and maxNSEVersion the highest among inactive
                            // ones.
                            if (LatestVersion > maxBSEVersion)
                            {
                                maxBSEVersion = LatestVersion;
                            }
                        }
                        else
                        {
                            if (LatestVersion > maxNSEVersion)
                            {
                                maxNSEVersion = LatestVersion;
                            }
                            // An inactive record for a known symbol marks the scrip inactive and
                            // removes its first occurrence from _scripmaster. An inactive record
                            // for an unknown symbol only counts toward the version.
                            if (scrip != null)
                            {
                                scrip.IsActive = false;
                                bool flag = _scripmaster.Remove(scrip);
                            }
                        }
                        // Both updated and deactivated scrips go into lstViewScrips, so
                        // FireAutoStockViewScripData also receives scrips whose IsActive is now
                        // false.
                        if (scrip != null)
                        {
                            lstViewScrips.Add(scrip);
                        }
                    }
                    // If the highest inactive version exceeds the highest active one, element 0 is
                    // stamped with it. Example: active versions 5 and 7 with an inactive 9 set
                    // _scripmaster[0].UpdateVersion to 9. If _scripmaster is empty at this point,
                    // the indexer throws and the catch skips the save and all events.
                    if (maxNSEVersion > maxBSEVersion)
                    {
                        _scripmaster[0].UpdateVersion = maxNSEVersion;
                    }
                }

                if (GeneralEvents.Reference.IsLog)
                {
                    GeneralEvents.Reference.GeneralLog(Constants.Log_Debug, null, "Total Number of Ofscip : " + data.Count);
                }
                // Listeners receive the changed scrips before the save. The completion, holdings
                // merge and master-data event then follow in the same order as on the end-marker
                // path.
                FireAutoStockViewScripData(lstViewScrips);
                // The save runs after the lock is released and before OnStockViewCoreCompleted, so
                // listeners run after the write.
                Serializer.Serialize(_scripmaster,
                                     FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
                if (OnStockViewCoreCompleted != null)
                {
                    OnStockViewCoreCompleted.Invoke(Constants.TradeRequestTranCode.StockViewScripMaster);
                }
                if (_customerScripHolding != null)
                {
                    if (_customerScripHolding.Count > 0)
                    {
                        MergeScripHolding();
                    }
                }
                FireStockViewScripMasterDataEvent();
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }
        /// <summary>
        /// Queues work on the WPF UI thread through BeginInvoke that calls
        /// RemoveDashBoards(oldCode) on each dashboard view fetched from StockViewController.
        /// BeginInvoke returns at once, so the caller keeps merging while the removal runs later.
        /// The try/catch covers only the queueing; an exception inside the queued work surfaces on
        /// the dispatcher, not here.
        /// </summary>
        private void ActivateIsDashBoard(int oldCode, int ScripCode)
        {
            try
            {
                // Utility.WPFParent supplies the dispatcher, so it must exist before any change of
                // scrip code is merged.
                Dispatcher WPFDispatcher = Utility.WPFParent.Dispatcher;
                DispatcherOperation objDispatcherOperation = WPFDispatcher.BeginInvoke(new Action(() =>
                {
                    // Each view is fetched by its DashboardView id and cast directly. A view of
                    // another type throws InvalidCastException inside the queued work, which ends
                    // the remaining removals for this call.
                    Growth52WeekLow myView52WeekLow = (Growth52WeekLow)StockViewController.Reference.GetViewFromViews((int)DashboardView.GROWTH_52WEEK_LOW);
                    myView52WeekLow.RemoveDashBoards(oldCode);
                    MostActive myViewMostActive = (MostActive)StockViewController.Reference.GetViewFromViews((int)DashboardView.MOST_ACTIVE);
                    myViewMostActive.RemoveDashBoards(oldCode);
                    ProductRating myViewProductRateing = (ProductRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.ProductRating);
                    myViewProductRateing.RemoveDashBoards(oldCode);
                    SignificantDeclineMarketCap mySignificantDeclineMarketCap = (SignificantDeclineMarketCap)StockViewController.Reference.GetViewFromViews((int)DashboardView.SIGNIFICANT_DECLINE_MC);
                    mySignificantDeclineMarketCap.RemoveDashBoards(oldCode);
                    SignificantIncreaseMarketCap mySignificantIncreaseMarketCap = (SignificantIncreaseMarketCap)StockViewController.Reference.GetViewFromViews((int)DashboardView.SIGNIFICANT_INCREASE_MC);
                    mySignificantIncreaseMarketCap.RemoveDashBoards(oldCode);
                    Top52WeekHigh myTop52WeekHigh = (Top52WeekHigh)StockViewController.Reference.GetViewFromViews((int)DashboardView.TOP_52WEEK);
                    myTop52WeekHigh.RemoveDashBoards(oldCode);
                    TopGainers myTopGainers = (TopGainers)StockViewController.Reference.GetViewFromViews((int)DashboardView.TOP_GAINER);
                    myTopGainers.RemoveDashBoards(oldCode);
                    TopLosers myTopLosers = (TopLosers)StockViewController.Reference.GetViewFromViews((int)DashboardView.TOP_LOSERS);
                    myTopLosers.RemoveDashBoards(oldCode);
                    Bottom52WeekLow myBottom52WeekLow = (Bottom52WeekLow)StockViewController.Reference.GetViewFromViews((int)DashboardView.BOTTOM_52WEEKLOW);
                    myBottom52WeekLow.RemoveDashBoards(oldCode);
                    Top52WEEK myTop52WEEK = (Top52WEEK)StockViewController.Reference.GetViewFromViews((int)DashboardView.TOP_52_WEEK);
                    myTop52WEEK.RemoveDashBoards(oldCode);
                    Bottom52WEEK myBottom52WEEK = (Bottom52WEEK)StockViewController.Reference.GetViewFromViews((int)DashboardView.BOTTOM_52_WEEK);
                    myBottom52WEEK.RemoveDashBoards(oldCode);
                    IncreaseOnMCapWithPercentage myIncreaseOnMCapWithPercentage = (IncreaseOnMCapWithPercentage)StockViewController.Reference.GetViewFromViews((int)DashboardView.INCREASE_ON_MCAP_WITH_PERCENTAGE);
                    myIncreaseOnMCapWithPercentage.RemoveDashBoards(oldCode);
                    DecreaseOnMCapWithPercentage myDecreaseOnMCapWith = (DecreaseOnMCapWithPercentage)StockViewController.Reference.GetViewFromViews((int)DashboardView.DECREASE_ON_MCAP_WITH_PERCENTAGE);
                    myDecreaseOnMCapWith.RemoveDashBoards(oldCode);
                    Expensive myExpensive = (Expensive)StockViewController.Reference.GetViewFromViews((int)DashboardView.EXPENSIVE);
                    myExpensive.RemoveDashBoards(oldCode);
                    Cheap myCheap = (Cheap)StockViewController.Reference.GetViewFromViews((int)DashboardView.CHEAP);
                    myCheap.RemoveDashBoards(oldCode);
                    Peg myPeg = (Peg)StockViewController.Reference.GetViewFromViews((int)DashboardView.PEG);
                    myPeg.RemoveDashBoards(oldCode);
                    Dividend myDividend = (Dividend)StockViewController.Reference.GetViewFromViews((int)DashboardView.DIVIDEND);
                    myDividend.RemoveDashBoards(oldCode);
                    ReturnOnNetWorth myReturnOnNetWorth = (ReturnOnNetWorth)StockViewController.Reference.GetViewFromViews((int)DashboardView.RETURN_ON_NET_WORTH);
                    myReturnOnNetWorth.RemoveDashBoards(oldCode);
                    ReturnOn52Week myReturnOn52Week = (ReturnOn52Week)StockViewController.Reference.GetViewFromViews((int)DashboardView.RETURN_ON_52WEEK);
                    myReturnOn52Week.RemoveDashBoards(oldCode);

                    ReturnOnCapital myReturnOnCapital = (ReturnOnCapital)StockViewController.Reference.GetViewFromViews((int)DashboardView.RETURN_ON_CAPITAL);
                    myReturnOnCapital.RemoveDashBoards(oldCode);

                    ReturnOnRevenue myReturnOnRevenue = (ReturnOnRevenue)StockViewController.Reference.GetViewFromViews((int)DashboardView.RETURN_ON_REVENUE);
                    myReturnOnRevenue.RemoveDashBoards(oldCode);

                    ReturnOnAsset myReturnOnAsset = (ReturnOnAsset)StockViewController.Reference.GetViewFromViews((int)DashboardView.RETURN_ON_ASSET);
                    myReturnOnAsset.RemoveDashBoards(oldCode);

                    ROEWithYOYIncreaseInDebt myROEWithYOYIncreaseInDebt = (ROEWithYOYIncreaseInDebt)StockViewController.Reference.GetViewFromViews((int)DashboardView.ROE_WITH_YOY_INCREASE_IN_DEBT);
                    myROEWithYOYIncreaseInDebt.RemoveDashBoards(oldCode);
                    ROEWithYOYDecreaseInDebt myROEWithYOYDecreaseInDebt = (ROEWithYOYDecreaseInDebt)StockViewController.Reference.GetViewFromViews((int)DashboardView.ROE_WITH_YOY_DECREASE_IN_DEBT);
                    myROEWithYOYDecreaseInDebt.RemoveDashBoards(oldCode);
                    MainEconomic myMainEconomic = (MainEconomic)StockViewController.Reference.GetViewFromViews((int)DashboardView.MAIN_ECONOMIC);
                    myMainEconomic.RemoveDashBoards(oldCode);
                    LargeCaps myLargeCaps = (LargeCaps)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP);
                    myLargeCaps.RemoveDashBoards(oldCode);
                    MidCaps myMidCaps = (MidCaps)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP);
                    myMidCaps.RemoveDashBoards(oldCode);
                    SmallCaps mySmallCaps = (SmallCaps)StockViewController.Reference.GetViewFromViews((int)DashboardView.SMALL_CAP);
                    mySmallCaps.RemoveDashBoards(oldCode);
                    LargeCapEquity myLargeCapEquity = (LargeCapEquity)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP_EQUITY);
                    myLargeCapEquity.RemoveDashBoards(oldCode);
                    LargeCapDebt myLargeCapDebt = (LargeCapDebt)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP_DEBT);
                    myLargeCapDebt.RemoveDashBoards(oldCode);
                    LargeCapHybrid myLargeCapHybrid = (LargeCapHybrid)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP_HYBRID);
                    myLargeCapHybrid.RemoveDashBoards(oldCode);
                    LargeCapForeignLinked myLargeCapForeignLinked = (LargeCapForeignLinked)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP_FOREIGN_LINKED_INVESTMENTS);
                    myLargeCapForeignLinked.RemoveDashBoards(oldCode);
                    LargeCapIndexFundsETFs myLargeCapIndexFundsETFs = (LargeCapIndexFundsETFs)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP_INDEX_FUNDS_ETFS);
                    myLargeCapIndexFundsETFs.RemoveDashBoards(oldCode);
                    LargeCapTransparentPricing myLargeCapTransparentPricing = (LargeCapTransparentPricing)StockViewController.Reference.GetViewFromViews((int)DashboardView.LARGE_CAP_TRANSPARENT_PRICING);
                    myLargeCapTransparentPricing.RemoveDashBoards(oldCode);
                    MidCapEquity myMidCapEquity = (MidCapEquity)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_EQUITY);
                    myMidCapEquity.RemoveDashBoards(oldCode);
                    MidCapDebt myMidCapDebt = (MidCapDebt)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_DEBT);
                    myMidCapDebt.RemoveDashBoards(oldCode);
                    MidCapHybrid myMidCapHybrid = (MidCapHybrid)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_HYBRID);
                    myMidCapHybrid.RemoveDashBoards(oldCode);
                    MidCapForeignLinked myMidCapForeignLinked = (MidCapForeignLinked)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_FOREIGN_LINKED_INVESTMENTS);
                    myMidCapForeignLinked.RemoveDashBoards(oldCode);
                    MidCapIndexFundsETFs myMidCapIndexFundsETFs = (MidCapIndexFundsETFs)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_INDEX_FUNDS_ETFS);
                    myMidCapIndexFundsETFs.RemoveDashBoards(oldCode);
                    MidCapTransparentPricing myMidCapTransparentPricing = (MidCapTransparentPricing)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_TRANSPARENT_PRICING);
                    myMidCapTransparentPricing.RemoveDashBoards(oldCode);
                    SmallCapEquity mySmallCapEquity = (SmallCapEquity)StockViewController.Reference.GetViewFromViews((int)DashboardView.SMALL_CAP_EQUITY);
                    mySmallCapEquity.RemoveDashBoards(oldCode);
                    SmallCapDebt mySmallCapDebt = (SmallCapDebt)StockViewController.Reference.GetViewFromViews((int)DashboardView.SMALL_CAP_DEBT);
                    mySmallCapDebt.RemoveDashBoards(oldCode);
                    SmallCapHybrid mySmallCapHybrid = (SmallCapHybrid)StockViewController.Reference.GetViewFromViews((int)DashboardView.SMALL_CAP_HYBRID);
                    mySmallCapHybrid.RemoveDashBoards(oldCode);
                    SmallCapForeignLinked mySmallCapForeignLinked = (SmallCapForeignLinked)StockViewController.Reference.GetViewFromViews((int)DashboardView.SMALL_CAP_FOREIGN_LINKED_INVESTMENTS);
                    mySmallCapForeignLinked.RemoveDashBoards(oldCode);
                    SmallCapIndexFundsETFs mySmallCapIndexFundsETFs = (SmallCapIndexFundsETFs)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_INDEX_FUNDS_ETFS);
                    mySmallCapIndexFundsETFs.RemoveDashBoards(oldCode);
                    SmallCapTransparentPricing mySmallCapTransparentPricing = (SmallCapTransparentPricing)StockViewController.Reference.GetViewFromViews((int)DashboardView.MID_CAP_TRANSPARENT_PRICING);
                    mySmallCapTransparentPricing.RemoveDashBoards(oldCode);
                    // The views are handled strictly in sequence on the UI thread. A failure on an
                    // earlier view leaves every later one, down to the sector stock rating views
                    // at the end, with its dashboards for oldCode still in place.
                    ProductRatingClassTechnology myProductRatingClassTechnology = (ProductRatingClassTechnology)StockViewController.Reference.GetViewFromViews((int)DashboardView.PRODUCT_RATING_CLASS_TECHNOLOGY);
                    myProductRatingClassTechnology.RemoveDashBoards(oldCode);
                    ProductRatingClassPharma myProductRatingClassPharma = (ProductRatingClassPharma)StockViewController.Reference.GetViewFromViews((int)DashboardView.PRODUCT_RATING_CLASS_PHARMA);
                    myProductRatingClassPharma.RemoveDashBoards(oldCode);
                    ProductRatingClassFMCG myProductRatingClassFMCG = (ProductRatingClassFMCG)StockViewController.Reference.GetViewFromViews((int)DashboardView.PRODUCT_RATING_CLASS_FMCG);
                    myProductRatingClassFMCG.RemoveDashBoards(oldCode);
                    ProductRatingClassNBFC myProductRatingClassNBFC = (ProductRatingClassNBFC)StockViewController.Reference.GetViewFromViews((int)DashboardView.PRODUCT_RATING_CLASS_NBFC);
                    myProductRatingClassNBFC.RemoveDashBoards(oldCode);
                    ProductRatingClassBFSI myProductRatingClassBFSI = (ProductRatingClassBFSI)StockViewController.Reference.GetViewFromViews((int)DashboardView.PRODUCT_RATING_CLASS_BFSI);
                    myProductRatingClassBFSI.RemoveDashBoards(oldCode);
                    ProductRatingClassAutomotive myProductRatingClassAutomotive = (ProductRatingClassAutomotive)StockViewController.Reference.GetViewFromViews((int)DashboardView.PRODUCT_RATING_CLASS_AUTOMOTIVE);
                    myProductRatingClassAutomotive.RemoveDashBoards(oldCode);
                    FMCGGrowthStockRating myFMCGGrowthStockRating = (FMCGGrowthStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.FMCG_GROWTH_STOCK_RATING);
                    myFMCGGrowthStockRating.RemoveDashBoards(oldCode);
                    FMCGSafetyStockRating myFMCGSafetyStockRating = (FMCGSafetyStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.FMCG_SAFETY_STOCK_RATING);
                    myFMCGSafetyStockRating.RemoveDashBoards(oldCode);
                    AutomobileGrowthStockRating myAutomobileGrowthStockRating = (AutomobileGrowthStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.AUTOMOBILE_GROWTH_STOCK_RATING);
                    myAutomobileGrowthStockRating.RemoveDashBoards(oldCode);
                    AutomobileSafetyStockRating myAutomobileSafetyStockRating = (AutomobileSafetyStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.AUTOMOBILE_SAFETY_STOCK_RATING);
                    myAutomobileSafetyStockRating.RemoveDashBoards(oldCode);
                    BFSIGrowthStockRating myBFSIGrowthStockRating = (BFSIGrowthStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.BFSI_GROWTH_STOCK_RATING);
                    myBFSIGrowthStockRating.RemoveDashBoards(oldCode);
                    BFSISafetyStockRating myBFSISafetyStockRating = (BFSISafetyStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.BFSI_SAFETY_STOCK_RATING);
                    myBFSISafetyStockRating.RemoveDashBoards(oldCode);
                    PharmaGrowthStockRating myPharmaGrowthStockRating = (PharmaGrowthStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.PHARMA_GROWTH_STOCK_RATING);
                    myPharmaGrowthStockRating.RemoveDashBoards(oldCode);
                    PharmaSafetyStockRating myPharmaSafetyStockRating = (PharmaSafetyStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.PHARMA_SAFETY_STOCK_RATING);
                    myPharmaSafetyStockRating.RemoveDashBoards(oldCode);
                    TechnologyGrowthStockRating myTechnologyGrowthStockRating = (TechnologyGrowthStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.TECHNOLOGY_GROWTH_STOCK_RATING);
                    myTechnologyGrowthStockRating.RemoveDashBoards(oldCode);
                    TechnologySafetyStockRating myTechnologySafetyStockRating = (TechnologySafetyStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.TECHNOLOGY_SAFETY_STOCK_RATING);
                    myTechnologySafetyStockRating.RemoveDashBoards(oldCode);
                    NBFCGrowthStockRating myNBFCGrowthStockRating = (NBFCGrowthStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.NBFC_GROWTH_STOCK_RATING);
                    myNBFCGrowthStockRating.RemoveDashBoards(oldCode);
                    NBFCSafetyStockRating myNBFCSafetyStockRating = (NBFCSafetyStockRating)StockViewController.Reference.GetViewFromViews((int)DashboardView.NBFC_SAFETY_STOCK_RATING);
                    myNBFCSafetyStockRating.RemoveDashBoards(oldCode);
                }));
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }
        #endregion
        #region StockNewsColorKeywords  for 20072
        /// <summary>
        /// Merges news colour keyword records of the form "keyword|colour|version|active" into
        /// _stockNewsColorKeyWords, keyed by the integer keyword. A null batch returns at once
        /// without saving or raising anything. The list is saved after the merge, outside the lock.
        /// </summary>
        public void AddStockNewsColorKeywords(List<string> data)
        {
            try
            {
                if (data == null)
                {
                    return;
                }
                StockNewsColorKeyWords objStockNewsColorKeywords = null;
                List<StockNewsColorKeyWords> lstStockNewsColorKeywords = _stockNewsColorKeyWords;
                // The local variable refers to the same list object, so the lock is on
                // _stockNewsColorKeyWords itself. Other code touching the list must lock that same
                // object to be excluded.
                lock (lstStockNewsColorKeywords)
                {
                    int maxCurrentVersion = 0;
                    int maxOtherVersion = 0;
                    for (int i = 0; i < data.Count; i++)
                    {
                        string[] arrStockNewsColorKeywords = data[i].Split('|');
                        int Keyword = Convert.ToInt32(arrStockNewsColorKeywords[0]);
                        int version = Convert.ToInt32(arrStockNewsColorKeywords[2]);
                        // As with scrips, the active field is an integer: 0 removes the keyword
                        // and any other number adds or updates it.
                        bool IsActive = Convert.ToBoolean(int.Parse(arrStockNewsColorKeywords[3]));
                        objStockNewsColorKeywords = _stockNewsColorKeyWords.FirstOrDefault(item => item != null && item.Keyword == Keyword);
                        if (IsActive)
                        {
                            // A new keyword is appended. A known keyword has its colour, version
                            // and flag overwritten on the stored object.
                            if (objStockNewsColorKeywords == null)
                            {
                                objStockNewsColorKeywords = new StockNewsColorKeyWords();
                                objStockNewsColorKeywords.Keyword = Keyword;
                                objStockNewsColorKeywords.ColorCode = arrStockNewsColorKeywords[1];
                                objStockNewsColorKeywords.ColorVersion = version;
                                objStockNewsColorKeywords.IsActive = IsActive;
                                _stockNewsColorKeyWords.Add(objStockNewsColorKeywords);
                            }
                            else
                            {
                                objStockNewsColorKeywords.Keyword = Keyword;
                                objStockNewsColorKeywords.ColorCode = arrStockNewsColorKeywords[1];
                                objStockNewsColorKeywords.ColorVersion = version;
                                objStockNewsColorKeywords.IsActive = IsActive;
                                int index = _stockNewsColorKeyWords.IndexOf(objStockNewsColorKeywords);
                                this._stockNewsColorKeyWords[index] = objStockNewsColorKeywords;
                            }
                            if (version > maxCurrentVersion)
                            {
                                maxCurrentVersion = version;
                            }
                        }
                        else
                        {
                            // Inactive versions count toward maxOtherVersion even when the keyword
                            // was never stored. A stored keyword is removed by reference.
                            if (version > maxOtherVersion)
                            {
                                maxOtherVersion = version;
                            }
                            if (objStockNewsColorKeywords != null)
                            {
                                bool flag = _stockNewsColorKeyWords.Remove(objStockNewsColorKeywords);
                            }
                        }
                    }
                    // Uses the same version stamp as the scrip merge: if the top inactive version
                    // is higher, element 0's ColorVersion takes it, so active 3 and inactive 6
                    // give 6. An empty list at this point throws, and the catch skips the save.
                    if (maxOtherVersion > maxCurrentVersion)
                    {
                        _stockNewsColorKeyWords[0].ColorVersion = maxOtherVersion;
                    }
                }
                // The list is saved without the lock once the merge is done, so the file holds the
                // list as it stands when Serialize reads it.
                bool isSuccess = Serializer.Serialize(_stockNewsColorKeyWords,
                                                                 FoldersPath.Reference.StockViewsUserDefinedFolderPath + "\\");
            }
            catch (Exception ex)
            {
                GeneralEvents.Reference.GeneralLog(Constants.Log_Exceptions, ex.GetFullException());
            }
        }
        #endregion
    }
}
