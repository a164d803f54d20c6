/*
 * Turns relative strength replies into RSIDataSelective rows and hands them to subscribers of
 * OnRsiDataIn. ProcessData takes a message already split into text fields and ProcessDataByte
 * takes rows already parsed. Both dispatch on reqType to a Set method, which calls an Update
 * method to build or gather rows and then calls RaiseOnRsiDataIn with a type code of 1, 2 or 3.
 * User-defined index replies are also merged into the static DefinedIndicesDB.USER_DEFINED_INDICES
 * dictionary, and per-row ratios and per-name aggregate rows are computed from it against the
 * Nifty or Sensex spot items. When SAConstants.BothUdfPdfFrmServer is set, rows from successive
 * replies pile up in a static cache and each reply's ID is struck from lstReqID. The Set methods,
 * SetRSIAllIndex only under user-defined type 7, raise the event only once that list is empty, and
 * raising the event clears the cache.
 */
namespace Pelralix.TradeTiger.RelativeStrength {
    using Pelralix.TradeTiger.Global;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading;

    /// <summary>
    /// Each instance holds its own subscribers, queue and pending request IDs, but rsiDataCache,
    /// GraphInverted and RSDictionary are static, so every instance shares them.
    /// </summary>
    public class RSIAnalyzer {
        /// <summary>
        /// Gathers rows across replies while SAConstants.BothUdfPdfFrmServer is set. The Update
        /// methods append to this very list and return it, and RaiseOnRsiDataIn clears it after the
        /// handlers run, so it holds only rows not yet delivered.
        /// </summary>
        private static List<RSIDataSelective> rsiDataCache = new List<RSIDataSelective>();
        /// <summary>
        /// Backing delegate for OnRsiDataIn. Only the lock-free accessors below change it.
        /// </summary>
        private EventHandler<RSIDataEventArg> onRsiDataIn;
        /// <summary>
        /// Raw split messages handed to RSIAnanalyser; nothing in this class reads them back.
        /// </summary>
        public CQueue<string[]> queue = new CQueue<string[]>("RSI");
        /// <summary>
        /// Request IDs whose replies are still awaited. The Update methods remove an ID when its
        /// reply arrives under BothUdfPdfFrmServer, and the Set methods hold back the event while
        /// any ID remains, so one reply that never comes keeps every batched row undelivered.
        /// </summary>
        public List<string> lstReqID = new List<string>();
        public static bool GraphInverted;
        /// <summary>
        /// One dictionary shared by all analyzers; writes made through AddOrUpdate are serialized
        /// by a lock on the dictionary itself.
        /// </summary>
        public static readonly RSIDictionary RSDictionary = new RSIDictionary();

        /// <summary>
        /// Custom accessors let subscribing and unsubscribing run without a lock: each builds the
        /// new delegate and retries until it is swapped in atomically.
        /// </summary>
        public event EventHandler<RSIDataEventArg> OnRsiDataIn {
            add {
                EventHandler<RSIDataEventArg> o = this.onRsiDataIn;
                while (true) {
                    EventHandler<RSIDataEventArg> a = o;
                    EventHandler<RSIDataEventArg> b = (EventHandler<RSIDataEventArg>) Delegate.Combine(a, value);
                    // The new combination is stored only if the field still holds the delegate
                    // read into a. If another thread changed the field in the meantime,
                    // CompareExchange returns that newer value, the reference check fails and the
                    // loop retries from it, so neither thread's subscription is lost.
                    o = Interlocked.CompareExchange<EventHandler<RSIDataEventArg>>(ref this.onRsiDataIn, b, a);
                    if (ReferenceEquals(o, a)) {
                        return;
                    }
                }
            }
            remove {
                EventHandler<RSIDataEventArg> o = this.onRsiDataIn;
                while (true) {
                    EventHandler<RSIDataEventArg> a = o;
                    // Same retry loop as add. Delegate.Remove leaves the list unchanged when value
                    // was never subscribed, and it yields null once the last handler is removed,
                    // which RaiseOnRsiDataIn treats as no subscribers.
                    EventHandler<RSIDataEventArg> b = (EventHandler<RSIDataEventArg>) Delegate.Remove(a, value);
                    o = Interlocked.CompareExchange<EventHandler<RSIDataEventArg>>(ref this.onRsiDataIn, b, a);
                    if (ReferenceEquals(o, a)) {
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Entry for text replies. reqType picks one of four handlers, and any other value does
        /// nothing. No exception leaves this method: errors go to GeneralEvents as a report with
        /// the message and stack trace, and a thread abort is reported with no sender and a fixed
        /// message.
        /// </summary>
        public void ProcessData(string[] strData, string reqID, int reqType) {
            try {
                switch (reqType) {
                    case 1:
                        this.SetRSIAllIndex(strData, reqID);
                        break;
                    case 2:
                        this.SetRSIStockData(strData, reqID);
                        break;
                    case 3:
                        this.SetRSIScripData(strData, reqID);
                        break;
                    case 4:
                        this.SetUserDefRSIData(strData, reqID);
                        break;
                }
            } catch (ThreadAbortException) {
                GeneralEvents.Reference.RaiseExceptionHandler(null, "Thread abort ProcessData");
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: ProcessData<br> Error :: " + exception.Message + "<br> StackTrace :: " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Same dispatch as ProcessData for replies already parsed into rows. For reqType 4 outside
        /// user-defined type 0, liData itself is extended with computed rows by
        /// UpdateSingleUserDefinedIndexByte, so the caller's list changes.
        /// </summary>
        public void ProcessDataByte(List<RSIDataSelective> liData, string reqID, int reqType) {
            try {
                switch (reqType) {
                    case 1:
                        this.SetRSIAllIndexByte(liData, reqID);
                        break;
                    case 2:
                        this.SetRSIStockDataByte(liData, reqID);
                        break;
                    case 3:
                        this.SetRSIScripDataByte(liData, reqID);
                        break;
                    case 4:
                        this.SetUserDefRSIDataByte(liData, reqID);
                        break;
                }
            } catch (ThreadAbortException) {
                GeneralEvents.Reference.RaiseExceptionHandler(null, "Thread abort ProcessData");
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: ProcessData<br> Error :: " + exception.Message + "<br> StackTrace :: " + exception.StackTrace);
            }
        }

        /// <summary>
        /// Only enqueues the array. Any exception from Enqueue is reported rather than thrown.
        /// </summary>
        public void RSIAnanalyser(string[] str) {
            try {
                this.queue.Enqueue(str);
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: RSIAnanalyser<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Calls the handlers synchronously on the calling thread. rsi is copied first because it
        /// is often rsiDataCache itself, which is cleared right after the handlers return, and the
        /// copy keeps e.RSIData intact. With no subscriber nothing runs and the cache is not
        /// cleared, so rows keep gathering. A null rsi, which the Update methods return after an
        /// error or for an unhandled type, makes the List constructor throw, and that is reported.
        /// </summary>
        public void RaiseOnRsiDataIn(int rsitype, List<RSIDataSelective> rsi) {
            try {
                if (this.onRsiDataIn != null) {
                    List<RSIDataSelective> list = new List<RSIDataSelective>(rsi);
                    RSIDataEventArg e = new RSIDataEventArg();
                    e.RsiType = rsitype;
                    e.RSIData.AddRange(list);
                    this.onRsiDataIn(this, e);
                    rsiDataCache.Clear();
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: RaiseOnRsiDataIn<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Raises with type 1. Under user-defined type 7 it waits, like the other Set methods,
        /// until lstReqID is empty. For every other type it raises on each reply, even while
        /// request IDs are still pending.
        /// </summary>
        public void SetRSIAllIndex(string[] inStr, string reqID) {
            try {
                List<RSIDataSelective> item = this.UpdateRSIData(inStr, reqID);
                if (SAConstants.UserDefinedType == 7) {
                    if (this.lstReqID.Count == 0) {
                        this.RaiseOnRsiDataIn(1, item);
                    }
                }
                else {
                    this.RaiseOnRsiDataIn(1, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetRSIAllIndex<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Parsed-row twin of SetRSIAllIndex, with the same type 7 rule.
        /// </summary>
        public void SetRSIAllIndexByte(List<RSIDataSelective> liDataSel, string reqID) {
            try {
                List<RSIDataSelective> item = this.UpdateRSIDataByte(liDataSel, reqID);
                if (SAConstants.UserDefinedType == 7) {
                    if (this.lstReqID.Count == 0) {
                        this.RaiseOnRsiDataIn(1, item);
                    }
                }
                else {
                    this.RaiseOnRsiDataIn(1, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetRSIAllIndexByte<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Raises with type 2 only after the last pending request ID is gone. Until then the rows
        /// returned by UpdateRSIData stay in the cache. Without BothUdfPdfFrmServer no ID is
        /// removed, so the event fires only if lstReqID was already empty.
        /// </summary>
        public void SetRSIStockData(string[] inStr, string reqId) {
            try {
                List<RSIDataSelective> item = this.UpdateRSIData(inStr, reqId);
                if (this.lstReqID.Count == 0) {
                    this.RaiseOnRsiDataIn(2, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetRSIStockData<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Parsed-row twin of SetRSIStockData, with the same wait on lstReqID.
        /// </summary>
        public void SetRSIStockDataByte(List<RSIDataSelective> liData, string reqId) {
            try {
                List<RSIDataSelective> item = this.UpdateRSIDataByte(liData, reqId);
                if (this.lstReqID.Count == 0) {
                    this.RaiseOnRsiDataIn(2, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetRSIStockDataByte<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Once no request is pending, raises type 1 for user-defined types 7 and 8 and type 2 for
        /// every other type. The return inside the switch keeps the type 2 raise from also running
        /// for 7 and 8.
        /// </summary>
        public void SetUserDefRSIData(string[] str, string reqId) {
            try {
                List<RSIDataSelective> item = this.UpdateUserDefRSIData(str, reqId);
                if (this.lstReqID.Count == 0) {
                    switch (SAConstants.UserDefinedType) {
                        case 7:
                        case 8:
                            this.RaiseOnRsiDataIn(1, item);
                            return;
                    }
                    this.RaiseOnRsiDataIn(2, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetUserDefRSIData<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Parsed-row twin of SetUserDefRSIData, with the same type 1 or type 2 choice.
        /// </summary>
        public void SetUserDefRSIDataByte(List<RSIDataSelective> lidata, string reqId) {
            try {
                List<RSIDataSelective> item = this.UpdateUserDefRSIDataByte(lidata, reqId);
                if (this.lstReqID.Count == 0) {
                    switch (SAConstants.UserDefinedType) {
                        case 7:
                        case 8:
                            this.RaiseOnRsiDataIn(1, item);
                            return;
                    }
                    this.RaiseOnRsiDataIn(2, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetUserDefRSIDataByte<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Raises with type 3 once lstReqID is empty.
        /// </summary>
        public void SetRSIScripData(string[] inStr, string reqID) {
            try {
                List<RSIDataSelective> item = this.UpdateRSIData(inStr, reqID);
                if (this.lstReqID.Count == 0) {
                    this.RaiseOnRsiDataIn(3, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetRSIScripData<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Parsed-row twin of SetRSIScripData.
        /// </summary>
        public void SetRSIScripDataByte(List<RSIDataSelective> lirsi, string reqID) {
            try {
                List<RSIDataSelective> item = this.UpdateRSIDataByte(lirsi, reqID);
                if (this.lstReqID.Count == 0) {
                    this.RaiseOnRsiDataIn(3, item);
                }
            } catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: SetRSIScripDataByte<br> Error :: " + exception.ToString());
            }
        }

        /// <summary>
        /// Parses str from index 1 in groups of five fields: name, period, old value, new value and
        /// percent change. Index 0 is skipped. Each group is appended to its name's list in the
        /// shared dictionary, which this class only adds to, so later output repeats rows stored by
        /// earlier calls. For every name it then emits one row per stored response plus two
        /// aggregate rows, one for Nifty and one for Sensex. It leaves rsiDataCache and lstReqID
        /// untouched.
        /// </summary>
        public List<RSIDataSelective> UpdateBothUserDefinedIndex(string[] str) {
            Dictionary<string, List<UserDefResponse>> dictionary = DefinedIndicesDB.USER_DEFINED_INDICES;
            List<RSIDataSelective> list = new List<RSIDataSelective>();
            string key = string.Empty;
            string expiryDate = string.Empty;
            decimal num3 = new decimal();
            double rate = 0.0;
            try {
                // A stored response counts toward an index's totals when its PeriodName equals the
                // Token of one of these spot items.
                IEnumerable<MarketWatchItem> source = DataStore.GetSpotMarketItem(DataStore.NiftyToken, new string[] { "0" });
                IEnumerable<MarketWatchItem> enumerable2 = DataStore.GetSpotMarketItem(DataStore.SensexToken, new string[] { "0" });
                List<UserDefResponse> list3 = null;
                // With 11 fields, groups start at 1 and 6. With 9 fields, the second group throws
                // IndexOutOfRangeException at str[9], and the catch returns an empty list,
                // although the first group is already in the dictionary.
                for (int i = 1; i < str.Length; i += 5) {
                    key = str[i];
                    // PeriodName keeps the converted period, and the token comparison and the
                    // output below convert it once more.
                    expiryDate = DataStore.GetExpiryDateFromString(str[i + 1]);
                    decimal nifty = Convert.ToDecimal(str[i + 2]);
                    decimal sensex = Convert.ToDecimal(str[i + 3]);
                    rate = Convert.ToDouble(str[i + 4]);
                    // Both branches leave the name mapped to a list ending with the new response.
                    // The reassignment in the first branch stores the same list object again.
                    if (dictionary.ContainsKey(key)) {
                        list3 = dictionary[key];
                        UserDefResponse item = new UserDefResponse();
                        item.ScripName = key;
                        item.PeriodName = expiryDate;
                        item.OldValue = nifty;
                        item.NewValue = sensex;
                        item.PerChange = rate;
                        list3.Add(item);
                        dictionary[key] = list3;
                    }
                    else {
                        list3 = new List<UserDefResponse>();
                        UserDefResponse response2 = new UserDefResponse();
                        response2.ScripName = key;
                        response2.PeriodName = expiryDate;
                        response2.OldValue = nifty;
                        response2.NewValue = sensex;
                        response2.PerChange = rate;
                        list3.Add(response2);
                        dictionary.Add(key, list3);
                    }
                }
                foreach (KeyValuePair<string, List<UserDefResponse>> pair in dictionary) {
                    // sum and volume total the old and new values of Nifty matches, and num10 and
                    // num11 do the same for Sensex matches. All four restart at zero for each
                    // name.
                    decimal sum = 0.0M;
                    decimal volume = 0.0M;
                    decimal num10 = 0.0M;
                    decimal num11 = 0.0M;
                    foreach (UserDefResponse response3 in pair.Value) {
                        if (source.Any((MarketWatchItem e) => e.Token.Equals(response3.PeriodName))) {
                            sum += response3.OldValue;
                            volume += response3.NewValue;
                        }
                        if (enumerable2.Any((MarketWatchItem e) => e.Token.Equals(response3.PeriodName))) {
                            num10 += response3.OldValue;
                            num11 += response3.NewValue;
                        }
                        // Per-row ratio of new to old times 100, rounded to two places: old 200
                        // and new 210 give 105.00. An OldValue of zero throws
                        // DivideByZeroException, which ends the whole method through the catch
                        // with only the rows added so far.
                        num3 = (response3.NewValue * 100M) / response3.OldValue;
                        RSIDataSelective selective = new RSIDataSelective();
                        selective.ScripName = response3.ScripName;
                        selective.PeriodName = DataStore.GetExpiryDateFromString(response3.PeriodName);
                        selective.RSI = Math.Round(num3, 2);
                        selective.PerChange = Math.Round(response3.PerChange, 2);
                        list.Add(selective);
                    }
                    RSIDataSelective selective2 = new RSIDataSelective();
                    selective2.ScripName = pair.Key;
                    selective2.PeriodName = DataStore.NiftyToken;
                    // Aggregate over the Nifty matches. Olds 200 and 300 with news 210 and 330
                    // give sum 500 and volume 540, so RSI is 108.00 and PerChange is (540 - 500) *
                    // 100 / 500 = 8.00. If nothing matched, sum stays zero and the division throws
                    // as above.
                    selective2.RSI = Math.Round((volume * 100M) / sum, 2);
                    selective2.PerChange = Math.Round((double)(((volume - sum) * 100M) / sum), 2);
                    list.Add(selective2);
                    RSIDataSelective selective3 = new RSIDataSelective();
                    selective3.ScripName = pair.Key;
                    selective3.PeriodName = DataStore.SensexToken;
                    // Same computation over the Sensex totals, with num10 as the old values and
                    // num11 as the new ones.
                    selective3.RSI = Math.Round((num11 * 100M) / num10, 2);
                    selective3.PerChange = Math.Round((double)(((num11 - num10) * 100M) / num10), 2);
                    list.Add(selective3);
                }
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateBothUserDefinedIndex<br> Error :: " + exception.ToString());
            }
            // Reached after success and after any caught exception, so callers get the rows built
            // so far, possibly none, but never null.
            return list;
        }

        /// <summary>
        /// Same parsing and per-row output as UpdateBothUserDefinedIndex, but it compares against
        /// one index chosen by SAConstants.UserDefinedType and emits a single aggregate row per
        /// name. Under BothUdfPdfFrmServer it clears reqId from lstReqID and adds its rows to
        /// rsiDataCache, returning the cache so the caller sees every row since the last raise.
        /// After an exception it returns null.
        /// </summary>
        public List<RSIDataSelective> UpdateSingleUserDefinedIndex(string[] str, string reqId) {
            Dictionary<string, List<UserDefResponse>> dictionary = DefinedIndicesDB.USER_DEFINED_INDICES;
            List<RSIDataSelective> list = new List<RSIDataSelective>();
            string key = string.Empty;
            string expiryDate = string.Empty;
            decimal num3 = new decimal();
            double rate = 0.0;
            IEnumerable<MarketWatchItem> source = null;
            try {
                // Types 2, 3, 7, 8, 14 and 15 compare against Sensex spot items, and types 1 and 4
                // against Nifty. UpdateUserDefRSIData routes only these types here, so source is
                // set on that path.
                switch (SAConstants.UserDefinedType) {
                    case 2:
                    case 3:
                    case 7:
                    case 8:
                    case 14:
                    case 15:
                        source = DataStore.GetSpotMarketItem(DataStore.SensexToken, new string[] { "0" });
                        break;
                    case 1:
                    case 4:
                        source = DataStore.GetSpotMarketItem(DataStore.NiftyToken, new string[] { "0" });
                        break;
                }
                List<UserDefResponse> list3 = null;
                for (int i = 1; i < str.Length; i += 5) {
                    key = str[i];
                    expiryDate = DataStore.GetExpiryDateFromString(str[i + 1]);
                    decimal nifty = Convert.ToDecimal(str[i + 2]);
                    decimal sensex = Convert.ToDecimal(str[i + 3]);
                    rate = Convert.ToDouble(str[i + 4]);
                    if (dictionary.ContainsKey(key)) {
                        list3 = dictionary[key];
                        UserDefResponse item = new UserDefResponse();
                        item.ScripName = key;
                        item.PeriodName = expiryDate;
                        item.OldValue = nifty;
                        item.NewValue = sensex;
                        item.PerChange = rate;
                        list3.Add(item);
                        dictionary[key] = list3;
                    }
                    else {
                        list3 = new List<UserDefResponse>();
                        UserDefResponse response2 = new UserDefResponse();
                        response2.ScripName = key;
                        response2.PeriodName = expiryDate;
                        response2.OldValue = nifty;
                        response2.NewValue = sensex;
                        response2.PerChange = rate;
                        list3.Add(response2);
                        dictionary.Add(key, list3);
                    }
                }
                foreach (KeyValuePair<string, List<UserDefResponse>> pair in dictionary) {
                    decimal sum = 0.0M;
                    decimal volume = 0.0M;
                    foreach (UserDefResponse response3 in pair.Value) {
                        if (source.Any((MarketWatchItem e) => e.Token.Equals(response3.PeriodName))) {
                            sum += response3.OldValue;
                            volume += response3.NewValue;
                        }
                        // Same per-row ratio as in the two-index version: old 200 and new 210 give
                        // 105.00.
                        num3 = (response3.NewValue * 100M) / response3.OldValue;
                        RSIDataSelective selective = new RSIDataSelective();
                        selective.ScripName = response3.ScripName;
                        selective.PeriodName = DataStore.GetExpiryDateFromString(response3.PeriodName);
                        selective.RSI = Math.Round(num3, 2);
                        selective.PerChange = Math.Round(response3.PerChange, 2);
                        list.Add(selective);
                    }
                    // The aggregate row carries the token of the index chosen above, so its
                    // PeriodName names the items whose matches were totalled. The totals work as
                    // in the two-index example: 500 old and 540 new give 108.00 and 8.00.
                    int rsiType = SAConstants.UserDefinedType;
                    if (rsiType == 3 || rsiType == 2 || rsiType == 7 || rsiType == 8 || rsiType == 14 || rsiType == 15) {
                        RSIDataSelective selective2 = new RSIDataSelective();
                        selective2.ScripName = pair.Key;
                        selective2.PeriodName = DataStore.SensexToken;
                        selective2.RSI = Math.Round((volume * 100M) / sum, 2);
                        selective2.PerChange = Math.Round((double)(((volume - sum) * 100M) / sum), 2);
                        list.Add(selective2);
                    }
                    if (rsiType == 4 || rsiType == 1) {
                        RSIDataSelective selective3 = new RSIDataSelective();
                        selective3.ScripName = pair.Key;
                        selective3.PeriodName = DataStore.NiftyToken;
                        selective3.RSI = Math.Round((volume * 100M) / sum, 2);
                        selective3.PerChange = Math.Round((double)(((volume - sum) * 100M) / sum), 2);
                        list.Add(selective3);
                    }
                }
                // Removing reqId marks this reply as received, and the Set methods raise only once
                // lstReqID ends up empty. The cache itself is returned, not a copy, which is why
                // RaiseOnRsiDataIn copies it before clearing.
                if (SAConstants.BothUdfPdfFrmServer) {
                    if (this.lstReqID.Contains(reqId)) {
                        lock (this.lstReqID) {
                            this.lstReqID.Remove(reqId);
                        }
                    }
                    rsiDataCache.AddRange(list);
                    return rsiDataCache;
                }
                return list;
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateSingleUserDefinedIndex<br> Error :: " + exception.ToString());
            }
            // Reached only after a caught exception.
            return null;
        }

        /// <summary>
        /// Routes by SAConstants.UserDefinedType. Type 0 takes the two-index path, types 1 to 4, 7,
        /// 8, 14 and 15 take the single-index path, and any other type yields null, which
        /// RaiseOnRsiDataIn reports as an error when there is a subscriber. The type 0 path never
        /// removes reqId from lstReqID.
        /// </summary>
        public List<RSIDataSelective> UpdateUserDefRSIData(string[] str, string reqId) {
            try {
                switch (SAConstants.UserDefinedType) {
                    case 0:
                        return this.UpdateBothUserDefinedIndex(str);
                    case 3:
                    case 4:
                        return this.UpdateSingleUserDefinedIndex(str, reqId);
                    case 1:
                    case 2:
                    case 7:
                    case 8:
                    case 14:
                    case 15:
                        return this.UpdateSingleUserDefinedIndex(str, reqId);
                    default:
                        return null;
                }
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateUserDefRSIData<br> Error :: " + exception.ToString());
            }
            return null;
        }

        /// <summary>
        /// Two-index path for rows already parsed. Each input row's ScripName, converted
        /// PeriodName, PerChange, OldValue and NewValue become a stored response in the shared
        /// dictionary. Every name then yields its per-row rows and a Nifty and a Sensex aggregate.
        /// The result is a new list, and liData is only read.
        /// </summary>
        public List<RSIDataSelective> UpdateBothUserDefinedIndexByte(List<RSIDataSelective> liData) {
            Dictionary<string, List<UserDefResponse>> dictionary = DefinedIndicesDB.USER_DEFINED_INDICES;
            List<RSIDataSelective> list = new List<RSIDataSelective>();
            try {
                IEnumerable<MarketWatchItem> source = DataStore.GetSpotMarketItem(DataStore.NiftyToken, new string[] { "0" });
                IEnumerable<MarketWatchItem> enumerable2 = DataStore.GetSpotMarketItem(DataStore.SensexToken, new string[] { "0" });
                List<UserDefResponse> list3 = null;
                foreach (RSIDataSelective selective in liData) {
                    decimal nifty = selective.OldValue;
                    decimal sensex = selective.NewValue;
                    if (dictionary.ContainsKey(selective.ScripName)) {
                        list3 = dictionary[selective.ScripName];
                        UserDefResponse item = new UserDefResponse();
                        item.ScripName = selective.ScripName;
                        item.PeriodName = DataStore.GetExpiryDateFromString(selective.PeriodName);
                        item.PerChange = selective.PerChange;
                        item.OldValue = nifty;
                        item.NewValue = sensex;
                        list3.Add(item);
                        dictionary[selective.ScripName] = list3;
                    }
                    else {
                        list3 = new List<UserDefResponse>();
                        UserDefResponse response2 = new UserDefResponse();
                        response2.ScripName = selective.ScripName;
                        response2.PeriodName = DataStore.GetExpiryDateFromString(selective.PeriodName);
                        response2.PerChange = selective.PerChange;
                        response2.OldValue = nifty;
                        response2.NewValue = sensex;
                        list3.Add(response2);
                        dictionary.Add(selective.ScripName, list3);
                    }
                }
                foreach (KeyValuePair<string, List<UserDefResponse>> pair in dictionary) {
                    // Here volume totals the old values and sum the new values of Nifty matches,
                    // the reverse of the text version's names, and num7 and num8 hold the Sensex
                    // old and new totals.
                    decimal volume = 0.0M;
                    decimal sum = 0.0M;
                    decimal num7 = 0.0M;
                    decimal num8 = 0.0M;
                    foreach (UserDefResponse response3 in pair.Value) {
                        if (source.Any((MarketWatchItem e) => e.Token.Equals(response3.PeriodName))) {
                            volume += response3.OldValue;
                            sum += response3.NewValue;
                        }
                        if (enumerable2.Any((MarketWatchItem e) => e.Token.Equals(response3.PeriodName))) {
                            num7 += response3.OldValue;
                            num8 += response3.NewValue;
                        }
                        // Per-row ratio of new to old times 100, as in the text version.
                        decimal rsi = (response3.NewValue * 100M) / response3.OldValue;
                        RSIDataSelective selective2 = new RSIDataSelective();
                        selective2.ScripName = response3.ScripName;
                        selective2.PeriodName = DataStore.GetExpiryDateFromString(response3.PeriodName);
                        selective2.RSI = Math.Round(rsi, 2);
                        selective2.PerChange = Math.Round(response3.PerChange, 2);
                        list.Add(selective2);
                    }
                    RSIDataSelective selective3 = new RSIDataSelective();
                    selective3.ScripName = pair.Key;
                    selective3.PeriodName = DataStore.NiftyToken;
                    // RSI is still new over old: old total 500 and new total 540 give 108.00 and a
                    // PerChange of 8.00.
                    selective3.RSI = Math.Round((sum * 100M) / volume, 2);
                    selective3.PerChange = Math.Round((double)(((sum - volume) * 100M) / volume), 2);
                    list.Add(selective3);
                    RSIDataSelective selective4 = new RSIDataSelective();
                    selective4.ScripName = pair.Key;
                    selective4.PeriodName = DataStore.SensexToken;
                    selective4.RSI = Math.Round((num8 * 100M) / num7, 2);
                    selective4.PerChange = Math.Round((double)(((num8 - num7) * 100M) / num7), 2);
                    list.Add(selective4);
                }
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateBothUserDefinedIndexByte<br> Error :: " + exception.ToString());
            }
            // Returns the rows built so far, even after a caught exception.
            return list;
        }

        /// <summary>
        /// Single-index path for parsed rows. Unlike the text version, computed rows are appended
        /// to liData itself, so the returned list starts with the caller's input rows, then one row
        /// per stored response and one aggregate row per name. Under BothUdfPdfFrmServer that whole
        /// list joins rsiDataCache.
        /// </summary>
        public List<RSIDataSelective> UpdateSingleUserDefinedIndexByte(List<RSIDataSelective> liData, string reqId) {
            Dictionary<string, List<UserDefResponse>> dictionary = DefinedIndicesDB.USER_DEFINED_INDICES;
            IEnumerable<MarketWatchItem> source = null;
            try {
                switch (SAConstants.UserDefinedType) {
                    case 2:
                    case 3:
                    case 7:
                    case 8:
                    case 14:
                    case 15:
                        source = DataStore.GetSpotMarketItem(DataStore.SensexToken, new string[] { "0" });
                        break;
                    case 1:
                    case 4:
                        source = DataStore.GetSpotMarketItem(DataStore.NiftyToken, new string[] { "0" });
                        break;
                }
                List<UserDefResponse> list3 = null;
                foreach (RSIDataSelective selective in liData) {
                    if (dictionary.ContainsKey(selective.ScripName)) {
                        list3 = dictionary[selective.ScripName];
                        UserDefResponse item = new UserDefResponse();
                        item.ScripName = selective.ScripName;
                        item.PeriodName = DataStore.GetExpiryDateFromString(selective.PeriodName);
                        item.PerChange = selective.PerChange;
                        list3.Add(item);
                        dictionary[selective.ScripName] = list3;
                    }
                    else {
                        list3 = new List<UserDefResponse>();
                        UserDefResponse response2 = new UserDefResponse();
                        response2.ScripName = selective.ScripName;
                        response2.PeriodName = DataStore.GetExpiryDateFromString(selective.PeriodName);
                        response2.PerChange = selective.PerChange;
                        list3.Add(response2);
                        dictionary.Add(selective.ScripName, list3);
                    }
                }
                // liData is no longer being enumerated here, so appending to it in this loop does
                // not disturb a running foreach.
                foreach (KeyValuePair<string, List<UserDefResponse>> pair in dictionary) {
                    decimal volume = 0.0M;
                    decimal sum = 0.0M;
                    foreach (UserDefResponse response3 in pair.Value) {
                        if (source.Any((MarketWatchItem e) => e.Token.Equals(response3.PeriodName))) {
                            volume += response3.OldValue;
                            sum += response3.NewValue;
                        }
                        decimal rsi = (response3.NewValue * 100M) / response3.OldValue;
                        RSIDataSelective selective2 = new RSIDataSelective();
                        selective2.ScripName = response3.ScripName;
                        selective2.PeriodName = DataStore.GetExpiryDateFromString(response3.PeriodName);
                        selective2.RSI = Math.Round(rsi, 2);
                        selective2.PerChange = Math.Round(response3.PerChange, 2);
                        liData.Add(selective2);
                    }
                    // The aggregate row is tagged with the same index token that chose source
                    // above.
                    int rsiType = SAConstants.UserDefinedType;
                    if (rsiType == 3 || rsiType == 2 || rsiType == 7 || rsiType == 8 || rsiType == 14 || rsiType == 15) {
                        RSIDataSelective selective3 = new RSIDataSelective();
                        selective3.ScripName = pair.Key;
                        selective3.PeriodName = DataStore.SensexToken;
                        selective3.RSI = Math.Round((sum * 100M) / volume, 2);
                        selective3.PerChange = Math.Round((double)(((sum - volume) * 100M) / volume), 2);
                        liData.Add(selective3);
                    }
                    if (rsiType == 4 || rsiType == 1) {
                        RSIDataSelective selective4 = new RSIDataSelective();
                        selective4.ScripName = pair.Key;
                        selective4.PeriodName = DataStore.NiftyToken;
                        selective4.RSI = Math.Round((sum * 100M) / volume, 2);
                        selective4.PerChange = Math.Round((double)(((sum - volume) * 100M) / volume), 2);
                        liData.Add(selective4);
                    }
                }
                // Same batching as the other Update methods: reqId leaves lstReqID, and the rows,
                // input rows included, join the shared cache, which is returned.
                if (SAConstants.BothUdfPdfFrmServer) {
                    if (this.lstReqID.Contains(reqId)) {
                        lock (this.lstReqID) {
                            this.lstReqID.Remove(reqId);
                        }
                    }
                    rsiDataCache.AddRange(liData);
                    return rsiDataCache;
                }
                return liData;
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateSingleUserDefinedIndexByte<br> Error :: " + exception.ToString());
            }
            // Reached only after a caught exception.
            return null;
        }

        /// <summary>
        /// Same routing as UpdateUserDefRSIData for parsed rows: type 0 goes to the two-index
        /// method, the listed types go to the single-index method, and any other type yields null.
        /// </summary>
        public List<RSIDataSelective> UpdateUserDefRSIDataByte(List<RSIDataSelective> liData, string reqId) {
            try {
                switch (SAConstants.UserDefinedType) {
                    case 0:
                        return this.UpdateBothUserDefinedIndexByte(liData);
                    case 3:
                    case 4:
                        return this.UpdateSingleUserDefinedIndexByte(liData, reqId);
                    case 1:
                    case 2:
                    case 7:
                    case 8:
                    case 14:
                    case 15:
                        return this.UpdateSingleUserDefinedIndexByte(liData, reqId);
                    default:
                        return null;
                }
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateUserDefRSIDataByte<br> Error :: " + exception.ToString());
            }
            return null;
        }

        /// <summary>
        /// Parses str from index 1 in groups of four fields: name, period, RSI and percent change.
        /// RSI is kept as sent rather than computed. For example, fields [x, "ABC", p, "55.5",
        /// "1.2"] give one row ABC with RSI 55.5 and PerChange 1.2. A short final group throws, and
        /// the catch returns null.
        /// </summary>
        public List<RSIDataSelective> UpdateRSIData(string[] str, string reqId) {
            List<RSIDataSelective> list = new List<RSIDataSelective>();
            string key = string.Empty;
            string expiryDate = string.Empty;
            decimal num = new decimal();
            double rate = 0.0;
            try {
                for (int i = 1; i < str.Length; i += 4) {
                    key = str[i];
                    expiryDate = DataStore.GetExpiryDateFromString(str[i + 1]);
                    num = Convert.ToDecimal(str[i + 2]);
                    rate = Convert.ToDouble(str[i + 3]);
                    RSIDataSelective item = new RSIDataSelective();
                    item.ScripName = key;
                    item.PeriodName = expiryDate;
                    item.RSI = num;
                    item.PerChange = rate;
                    list.Add(item);
                }
                // Under batching, the reply's ID is cleared and its rows join the cache, which is
                // returned so the Set method can deliver every reply at once.
                if (SAConstants.BothUdfPdfFrmServer) {
                    if (this.lstReqID.Contains(reqId)) {
                        lock (this.lstReqID) {
                            this.lstReqID.Remove(reqId);
                        }
                    }
                    rsiDataCache.AddRange(list);
                    return rsiDataCache;
                }
                return list;
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateRSIData<br> Error :: " + exception.ToString());
            }
            return null;
        }

        /// <summary>
        /// Rows arrive ready-made, so only batching applies. Without BothUdfPdfFrmServer liData is
        /// returned unchanged. With it, reqId is cleared from lstReqID and the rows are added to
        /// rsiDataCache, which is returned.
        /// </summary>
        public List<RSIDataSelective> UpdateRSIDataByte(List<RSIDataSelective> liData, string reqId) {
            try {
                if (SAConstants.BothUdfPdfFrmServer) {
                    if (this.lstReqID.Contains(reqId)) {
                        lock (this.lstReqID) {
                            this.lstReqID.Remove(reqId);
                        }
                    }
                    rsiDataCache.AddRange(liData);
                    return rsiDataCache;
                }
                return liData;
            }
            catch (Exception exception) {
                GeneralEvents.Reference.RaiseExceptionHandler(this, "Method Name :: UpdateRSIDataByte<br> Error :: " + exception.ToString());
            }
            return null;
        }
    }

    /// <summary>
    /// The relative strength rows received, by index code; a later list replaces the earlier one.
    /// </summary>
    public class RSIDictionary : Dictionary<string, List<RSIDataSelective>> {
        /// <summary>
        /// The indexer assignment overwrites an existing key where Add would throw. The lock
        /// serializes only writers that go through this method.
        /// </summary>
        public void AddOrUpdate(string key, List<RSIDataSelective> value) {
            lock (this) {
                this[key] = value;
            }
        }
    }
}
